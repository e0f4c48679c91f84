<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Article_3G.aspx.cs" Inherits="CYNONIA.Web.Article_3G" %>
