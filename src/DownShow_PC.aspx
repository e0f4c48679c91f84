<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DownShow_PC.aspx.cs" Inherits="CYNONIA.Web.DownShow_PC" %>
