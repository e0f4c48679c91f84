<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Contact.aspx.cs" Inherits="CYNONIA.Web.Manage.Setting.Contact" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>联系方式</title>
<script type="text/javascript">
function addService() {
    var row = document.getElementById("services").insertRow(-1);
    row.innerHTML = '<td class="tit talc" style="width: 100px;">客服名称： </td><td><input type="text" name="ServiceTelName" />电话：<input type="text" name="ServiceTel" /><input type="button" value="删除" class="delService"></td>';
}
document.onclick = function (e) {
    if (e.target.className == "delService") { var row = e.target.parentNode.parentNode; row.parentNode.removeChild(row); }
};
</script>
</head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<table>
<tr><td>电话：</td><td><input type="text" name="Tel" value="<%= HttpUtility.HtmlAttributeEncode(mc.Tel) %>" /></td></tr>
<tr><td>传真：</td><td><input type="text" name="Fax" value="<%= HttpUtility.HtmlAttributeEncode(mc.Fax) %>" /></td></tr>
<tr><td>QQ：</td><td><input type="text" name="QQ" value="<%= HttpUtility.HtmlAttributeEncode(mc.QQ) %>" /></td></tr>
<tr><td>邮箱：</td><td><input type="text" name="Mail" value="<%= HttpUtility.HtmlAttributeEncode(mc.Mail) %>" /></td></tr>
<tr><td>地址：</td><td><input type="text" name="Address" value="<%= HttpUtility.HtmlAttributeEncode(mc.Address) %>" /></td></tr>
<tr><td>3G标志：</td><td><asp:FileUpload ID="SiteLogo" runat="server" /> <img height="40" src="/uploads/<%= mc.Logo %>" /></td></tr>
</table>
<table id="services">
<%= TelStr %>
</table>
<p><input type="button" value="添加客服" onclick="addService()" /></p>
<p><asp:Button ID="btn_save" runat="server" Text="保存" /></p>
</form>
</body>
</html>
