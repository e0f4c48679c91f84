<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Login.aspx.cs" Inherits="CYNONIA.Web.Login" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>管理员登录</title></head>
<body>
<form method="post" action="/Login.aspx">
<p>用户名：<input type="text" name="UserName" /></p>
<p>密　码：<input type="password" name="PassWord" /></p>
<p><input type="submit" value="登录" /></p>
</form>
</body>
</html>
