<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="left.aspx.cs" Inherits="CYNONIA.Web.left" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>管理菜单</title></head>
<body>
<ul>
<li><a href="/Manage/main.aspx" target="main">管理首页</a></li>
<li><a href="/Manage/Articles.aspx" target="main">文章管理</a></li>
<li><a href="/Manage/Setting/Class.aspx?Class=1" target="main">文章分类</a></li>
<li><a href="/Manage/Setting/Class.aspx?Class=2" target="main">产品分类</a></li>
<li><a href="/Manage/Setting/Class.aspx?Class=3" target="main">下载分类</a></li>
<li><a href="/Manage/Down/Index.aspx" target="main">下载管理</a></li>
<li><a href="/Manage/Setting/AdManagement.aspx" target="main">广告管理</a></li>
<li><a href="/Manage/Setting/NewItem.aspx" target="main">电脑版栏目</a></li>
<li><a href="/Manage/Setting/Item3G.aspx" target="main">3G栏目</a></li>
<li><a href="/Manage/Setting/Contact.aspx" target="main">联系方式</a></li>
<li><a href="/Manage/Setting/Message.aspx" target="main">留言管理</a></li>
<li><a href="/Manage/ManTemplate/TemplateManage.aspx" target="main">模板管理</a></li>
<li><a href="/Sys.aspx" target="main">系统设置</a></li>
<li><a href="/Manage/Setting/ChangePass.aspx" target="main">修改密码</a></li>
</ul>
</body>
</html>
