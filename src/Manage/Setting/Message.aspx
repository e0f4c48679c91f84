<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Message.aspx.cs" Inherits="CYNONIA.Web.Manage.Setting.Message" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>留言管理</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><th>留言人</th><th>联系方式</th><th>内容</th><th>操作</th></tr>
<%= GetMessage() %>
<tr><td colspan="4" id="Pager" runat="server"></td></tr>
</table>
</form>
</body>
</html>
