<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CYNONIA/Manage/Setting/Sys.aspx.cs" Inherits="CYNONIA.Manage.Setting.Sys" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>系统设置</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<h2>网站信息</h2>
<p>网站名称：<%: SiteName %></p>
<p>网站地址：<input type="text" name="SiteUrl" value="<%: SiteUrl %>" /></p>
<p>网站标题：<input type="text" name="SiteTitle" value="<%: SiteTitle %>" /></p>
<p>备案号：<input type="text" name="Sitemii" value="<%: Sitemii %>" /></p>
<p>公司名称：<input type="text" name="CompanyName" value="<%: CompanyName %>" /></p>
<p>关键字：<input type="text" name="keywords" value="<%: keywords %>" /></p>
<p>描述：<textarea name="description"><%: description %></textarea></p>
<p>LOGO：<img src="/uploads/<%: Logo %>" alt="" /> <asp:FileUpload ID="SiteLogo" runat="server" /></p>
<p>分享代码：<textarea name="ShareCode"><%: ShareCode %></textarea></p>
<p>统计代码：<textarea name="StatisticalCode"><%: StatisticalCode %></textarea></p>
<h2>联系方式</h2>
<p>联系人：<%: ContactName %></p>
<p>地址：<input type="text" name="ContactAddress" value="<%: ContactAddress %>" /></p>
<p>电话：<input type="text" name="ContactTel" value="<%: ContactTel %>" /></p>
<p>传真：<%: ContactFax %></p>
<p>邮箱：<input type="text" name="ContactMail" value="<%: ContactMail %>" /></p>
<p>邮编：<%: ContactZip %></p>
<p>QQ：<input type="text" name="ContactQQ" value="<%: ContactQQ %>" /></p>
<h2>授权注册</h2>
<p>用户名：<input type="text" name="CYNONIA_UserName" value="<%: CYNONIA_UserName %>" /></p>
<p>密码：<input type="password" name="CYNONIA_PassWord" /></p>
<p>授权号：<input type="text" name="CYNONIA_SN" value="<%: CYNONIA_SN %>" /></p>
<p><input type="submit" value="保存" /></p>
</form>
</body>
</html>
