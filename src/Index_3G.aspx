<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Index_3G.aspx.cs" Inherits="CYNONIA.Web.Index_3G" %>
