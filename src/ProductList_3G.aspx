<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ProductList_3G.aspx.cs" Inherits="CYNONIA.Web.ProductList_3G" %>
