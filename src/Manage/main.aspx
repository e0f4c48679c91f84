<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="main.aspx.cs" Inherits="CYNONIA.Web.Manage.main" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>管理首页</title></head>
<body>
<h1>欢迎使用网站管理系统</h1>
<p>请从左侧菜单选择要管理的内容。</p>
</body>
</html>
