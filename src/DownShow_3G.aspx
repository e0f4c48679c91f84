<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DownShow_3G.aspx.cs" Inherits="CYNONIA.Web.DownShow_3G" %>
<!DOCTYPE html>
<html lang="zh-CN">
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>下载详情</title></head>
<body>
<form id="form1" runat="server">
<h2>下载详情</h2>
<p><a href="/Index_3G.aspx">返回首页</a></p>
</form>
</body>
</html>
