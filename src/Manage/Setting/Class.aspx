<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Class.cs" Inherits="CYNONIA.Web.Manage.Setting.Class" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>分类管理</title>
<script type="text/javascript">function del() { return confirm('确定要删除吗？'); }</script>
</head>
<body>
<form id="form1" runat="server">
<p><a href="Class.aspx?Class=<%= GetClassType() %>">分类列表</a> | <a href="Class.aspx?Action=Add&amp;Class=<%= GetClassType() %>">添加分类</a> | <a href="Class.aspx?Action=classOrders&amp;Class=<%= GetClassType() %>">分类排序</a></p>
<div id="show_MSG" runat="server"></div>
<div id="classList" runat="server">
<table>
<tr><th>编号</th><th>顶级排序</th><th>分类名称</th><th>操作</th></tr>
<%= strList %>
<tr><td colspan="4" id="Pager" runat="server"></td></tr>
</table>
<p><asp:Button ID="btn_SaveTopOrders" runat="server" Text="保存顶级分类排序" OnClick="btn_SaveTopOrders_Click" /></p>
</div>
<div id="newOrders" runat="server" visible="false"><ul><% classOrders(); %></ul></div>
<div id="addForm" runat="server">
<p>分类名称：<asp:TextBox ID="txt_clsName" runat="server" /><asp:RequiredFieldValidator ID="ref_add_clsName" runat="server" ControlToValidate="txt_clsName" ErrorMessage="请填写分类名称" /></p>
<p>所属分类：<asp:DropDownList ID="ddl_cls" runat="server" /></p>
<p><asp:Label ID="Label1" runat="server" Text="别名：" /><asp:TextBox ID="txt_Alias" runat="server" /><asp:Label ID="Labeledits" runat="server" Text="（用于地址，不能为数字）" /></p>
<p>页面标题：<asp:TextBox ID="txt_Page_title" runat="server" /></p>
<p>页面关键字：<asp:TextBox ID="txt_Page_key" runat="server" /></p>
<p>页面描述：<asp:TextBox ID="txt_Page_directions" runat="server" /></p>
<p><asp:Button ID="btn_Add" runat="server" Text="添加" OnClick="btn_Add_Click" /></p>
</div>
<div id="editForm" runat="server">
<p>分类名称：<asp:TextBox ID="txt_edit_clsName" runat="server" /><asp:RequiredFieldValidator ID="ref_edit_clsName" runat="server" ControlToValidate="txt_edit_clsName" ErrorMessage="请填写分类名称" /></p>
<p>所属分类：<asp:DropDownList ID="ddl_edit_cls" runat="server" /></p>
<p><asp:Label ID="Labeledit" runat="server" Text="别名：" /><asp:TextBox ID="txt_Alias_edit" runat="server" /></p>
<p>页面标题：<asp:TextBox ID="txt_Page_title_edit" runat="server" /></p>
<p>页面关键字：<asp:TextBox ID="txt_Page_key_edit" runat="server" /></p>
<p>页面描述：<asp:TextBox ID="txt_Page_directions_edit" runat="server" /></p>
<p><asp:Button ID="btn_Edit" runat="server" Text="修改" /></p>
</div>
</form>
</body>
</html>
