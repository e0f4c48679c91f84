<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Index.aspx.cs" Inherits="CYNONIA.Web.Manage.Down.Index" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>下载管理</title>
<script type="text/javascript">function del() { return confirm('确定要删除吗？'); }</script>
</head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<div id="sList" runat="server">
<p><a href="Index.aspx?Action=Add">添加下载</a></p>
<table>
<tr><th>名称</th><th>版本</th><th>添加时间</th><th>下载次数</th><th>操作</th></tr>
<%= strList %>
<tr><td colspan="5" id="Pager" runat="server"></td></tr>
</table>
</div>
<div id="sEdit" runat="server">
<p>名称：<input type="text" name="DownName" value="<%= HttpUtility.HtmlAttributeEncode(DownName) %>" /></p>
<p>分类：<%= LibHelper.ClassControl.getclsHtml("AllClass", LibHelper.ClassType.Down, "DownClassType", DownClassType, "span") %></p>
<p>版本：<input type="text" name="DownVer" value="<%= HttpUtility.HtmlAttributeEncode(DownVer) %>" /></p>
<p>运行环境：<input type="text" name="DownMust" value="<%= HttpUtility.HtmlAttributeEncode(DownMust) %>" /></p>
<p>大小：<input type="text" name="DownSpace" value="<%= HttpUtility.HtmlAttributeEncode(DownSpace) %>" /></p>
<p>添加时间：<input type="text" name="AddTime" value="<%= AddTime.ToString("yyyy-MM-dd") %>" /></p>
<p>下载次数：<input type="text" name="DownNum" value="<%= DownNum %>" /></p>
<p>下载地址：<input type="text" name="DownUrl" value="<%= HttpUtility.HtmlAttributeEncode(DownUrl) %>" /></p>
<p>缩略图：<asp:FileUpload ID="FacePic" runat="server" /> <%= li_careful %></p>
<p>介绍：<br /><textarea name="ArtContent" rows="10" cols="80"><%= HttpUtility.HtmlEncode(DownInfo) %></textarea></p>
<p><input type="submit" value="保存" /> <a href="Index.aspx">返回列表</a></p>
</div>
</form>
</body>
</html>
