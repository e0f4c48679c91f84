<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ProductDetail.aspx.cs" Inherits="CYNONIA.Web.ProductDetail_3G" %>
