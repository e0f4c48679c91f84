<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AdManagement.aspx.cs" Inherits="CYNONIA.Web.Manage.Setting.AdManagement" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>广告管理</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<div id="AD" runat="server">
<p><a href="AdManagement.aspx?Action=Add">添加广告</a></p>
<table>
<tr><th>编号</th><th>图片</th><th>位置</th><th>操作</th></tr>
<%= GetAD() %>
<tr><td colspan="4" id="Pager" runat="server"></td></tr>
</table>
</div>
<div id="Edit" runat="server">
<p>位置：<select name="AdType">
<% foreach (LibHelper.AdType t in Enum.GetValues(typeof(LibHelper.AdType))) { %><option value="<%= (int)t %>"<%= (int)t == AdType ? " selected=\"selected\"" : "" %>><%= t %></option><% } %>
</select></p>
<p>显示方式：<label><input type="radio" name="AdShowType" value="1"<%= AdShowType == 1 ? " checked=\"checked\"" : "" %> />图片</label>
<label><input type="radio" name="AdShowType" value="2"<%= AdShowType != 1 ? " checked=\"checked\"" : "" %> />代码</label></p>
<p>图片：<asp:FileUpload ID="fLinkUrl" runat="server" /> <%= string.IsNullOrEmpty(PicUrl) || PicUrl == " " ? "" : "<img width=\"100\" src=\"/uploads/ShowUrl/" + PicUrl + "\" />" %></p>
<p>链接：<input type="text" name="LinkUrl" value="<%= HttpUtility.HtmlAttributeEncode(LinkUrl) %>" /></p>
<p>说明：<input type="text" name="PicAlt" value="<%= HttpUtility.HtmlAttributeEncode(PicAlt) %>" /></p>
<p>代码：<br /><textarea name="Code" rows="5" cols="80"><%= HttpUtility.HtmlEncode(Code) %></textarea></p>
<p><input type="submit" value="保存" /> <a href="AdManagement.aspx">返回列表</a></p>
</div>
</form>
</body>
</html>
