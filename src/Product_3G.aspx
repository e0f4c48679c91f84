<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Product_3G.aspx.cs" Inherits="CYNONIA.Web.Product_3G" %>
