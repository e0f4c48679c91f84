<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Article_PC.aspx.cs" Inherits="CYNONIA.Web.Article_PC" %>
