<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SiteMap_PC.aspx.cs" Inherits="CYNONIA.Web.SiteMap_PC" %>
