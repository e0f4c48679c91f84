<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="CYNONIA.Web.URL.Default" %>
<html><body><form id="form1" runat="server"></form></body></html>
