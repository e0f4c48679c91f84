<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Item3G.aspx.cs" Inherits="CYNONIA.Web.Manage.Setting.Item3G" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>3G栏目</title>
<script type="text/javascript">
//显示一组选项卡中的一个
function show_tab(ids, id) {
    for (var i = 0; i < ids.length; i++)
        document.getElementById(ids[i]).style.display = ids[i] == id ? "" : "none";
}
var art_tabs = ["div_Art_ClassType", "div_Art_List", "div_Art_Seach"];
var pro_tabs = ["div_Pro_ClassType", "div_Pro_List", "div_Pro_Seach"];
function func_body() { show_tab(art_tabs, "div_Art_ClassType"); show_tab(pro_tabs, "div_Pro_ClassType"); }
function func_Art_List() { show_tab(art_tabs, "div_Art_List"); }
function func_Art_Seach() { show_tab(art_tabs, "div_Art_Seach"); }
function func_Pro_List() { show_tab(pro_tabs, "div_Pro_List"); }
function func_Pro_Seach() { show_tab(pro_tabs, "div_Pro_Seach"); }
//每个栏目加“保存”按钮
function func_save() {
    var chks = document.getElementsByName("chks");
    for (var i = 0; i < chks.length; i++) {
        var b = document.createElement("input");
        b.type = "submit";
        b.value = "保存";
        b.setAttribute("onclick", "form1.action='Item3G.aspx?Action=Save&Id=" + chks[i].value + "'");
        chks[i].parentNode.parentNode.lastChild.appendChild(b);
    }
}
</script>
</head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<h2>文章栏目</h2>
<p>栏目名称：<input type="text" name="ItemName" /> 图标：<asp:FileUpload ID="Pic_Art" runat="server" /></p>
<p><a href="javascript:func_body()">按分类</a> | <a href="javascript:func_Art_List()">按文章</a> | <a href="javascript:func_Art_Seach()">搜索文章</a></p>
<div id="div_Art_ClassType" runat="server">
<%= Art_Type %>
<p><label><input type="checkbox" name="ckb_all_Art" value="1" />全部文章</label></p>
<input type="submit" value="添加" onclick="form1.action='Item3G.aspx?Action=Art_Add_Type'" />
</div>
<div id="div_Art_List" runat="server" style="display:none">
<%= Art_List %>
<div id="Pager" runat="server"></div>
<input type="submit" value="添加" onclick="form1.action='Item3G.aspx?Action=Art_Add_List'" />
</div>
<div id="div_Art_Seach" runat="server" style="display:none">
<input type="text" name="txt_seach" />
<input type="submit" value="搜索" onclick="form1.action='Item3G.aspx?Action=Art_Seach'" />
<%= Art_Seach %>
<input type="submit" value="添加" onclick="form1.action='Item3G.aspx?Action=Art_Add_Seach'" />
</div>

<h2>产品栏目</h2>
<p>栏目名称：<input type="text" name="ItemName_Pro" /> 图标：<asp:FileUpload ID="Pic_Pro" runat="server" /></p>
<p><a href="javascript:func_body()">按分类</a> | <a href="javascript:func_Pro_List()">按产品</a> | <a href="javascript:func_Pro_Seach()">搜索产品</a></p>
<div id="div_Pro_ClassType" runat="server">
<%= Pro_Type %>
<p><label><input type="checkbox" name="ckb_all_Pro" value="1" />全部产品</label></p>
<input type="submit" value="添加" onclick="form1.action='Item3G.aspx?Action=Pro_Add_Type'" />
</div>
<div id="div_Pro_List" runat="server" style="display:none">
<%= Pro_List %>
<div id="Pager_Pro" runat="server"></div>
<input type="submit" value="添加" onclick="form1.action='Item3G.aspx?Action=Pro_Add_List'" />
</div>
<div id="div_Pro_Seach" runat="server" style="display:none">
<input type="text" name="txt_seach_Pro" />
<input type="submit" value="搜索" onclick="form1.action='Item3G.aspx?Action=Pro_Seach'" />
<%= Pro_Seach %>
<input type="submit" value="添加" onclick="form1.action='Item3G.aspx?Action=Pro_Add_Seach'" />
</div>

<h2>链接栏目</h2>
<p>栏目名称：<input type="text" name="txt_URL" /> 链接地址：<input type="text" name="OutLinkUrl" /> 图标：<asp:FileUpload ID="Pic_URL" runat="server" /></p>
<input type="submit" value="添加" onclick="form1.action='Item3G.aspx?Action=Url_Add'" />

<h2>已有栏目</h2>
<table>
<tr><th style="display:none"></th><th>栏目名称</th><th>排序</th><th>操作</th></tr>
<%= GetItem() %>
</table>
<input type="submit" value="全部保存" onclick="form1.action='Item3G.aspx?Action=SaveAll'" />
<script type="text/javascript">func_save();</script>
<div id="bodyui_script" runat="server"></div>
<div id="ui_script" runat="server"></div>
</form>
</body>
</html>
