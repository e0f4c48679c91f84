<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ShowList_PC.aspx.cs" Inherits="CYNONIA.Web.ShowList_PC" %>
