<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Show_PC.aspx.cs" Inherits="CYNONIA.Web.Show_PC" %>
