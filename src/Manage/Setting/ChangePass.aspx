<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ChangePass.aspx.cs" Inherits="CYNONIA.Web.Manage.Setting.ChangePass" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>修改密码</title></head>
<body>
<form id="form1" runat="server">
<p>用户名：<asp:TextBox ID="txt_usn" runat="server" /></p>
<p>新密码：<asp:TextBox ID="txt_pwd" runat="server" TextMode="Password" /></p>
<p>确认密码：<asp:TextBox ID="txt_pwd1" runat="server" TextMode="Password" /></p>
<p><asp:Button ID="btn_save" runat="server" Text="保存" OnClick="btn_save_Click" /></p>
</form>
</body>
</html>
