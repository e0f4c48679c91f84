<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TemplateManage.aspx.cs" Inherits="CYNONIA.Web.Manage.ManTemplate.TemplateManage" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>模板管理</title>
<script type="text/javascript">
function del() { return confirm("确定删除该模板吗？"); }
</script>
</head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<p><a href="TemplateManage.aspx">模板列表</a> | <a href="TemplateManage.aspx?Action=Add">从模板市场添加</a></p>
<div id="ui_TempSelect" runat="server"></div>
<div id="div_addtem" runat="server">
<p>模板图标：<asp:FileUpload ID="ICO" runat="server" /></p>
</div>
<div id="div_show" runat="server">
<table>
<tr><th>模板名称</th><th>图标</th><th>LOGO尺寸</th><th>状态</th><th>操作</th></tr>
<%= GetTemList() %>
<tr><td id="Pager" runat="server" colspan="5"></td></tr>
</table>
</div>
</form>
</body>
</html>
