<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Articles.cs" Inherits="CYNONIA.Web.Manage.Articles" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>文章管理</title>
<script type="text/javascript">function del() { return confirm('确定要删除吗？'); }</script>
</head>
<body>
<form id="form1" runat="server">
<div id="div_show" runat="server">
<p><a href="Articles.aspx?Action=Add">添加文章</a></p>
<p>关键词：<input type="text" name="sKey" /> 分类：<%= articleClass %> <input type="submit" value="搜索" /></p>
<table>
<tr><th>编号</th><th>标题</th><th>分类</th><th>添加时间</th><th>操作</th></tr>
<%= GetArticleList() %>
<tr><td colspan="5" id="Pager" runat="server"></td></tr>
</table>
</div>
<div id="div_edit" runat="server">
<p>标题：<input type="text" name="title" size="60" value="<%= HttpUtility.HtmlAttributeEncode(title) %>" /></p>
<p>分类：<%= articleClass %></p>
<p>内容：<br /><textarea name="ArtContent" rows="15" cols="80"><%= HttpUtility.HtmlEncode(articlecontent) %></textarea></p>
<p>相关商品：<select multiple="multiple" size="5"><%= products[0] %></select> 已选：<select multiple="multiple" size="5"><%= products[1] %></select></p>
<p><input type="submit" value="保存" /> <a href="Articles.aspx">返回列表</a></p>
</div>
</form>
</body>
</html>
