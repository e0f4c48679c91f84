<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DownList_PC.aspx.cs" Inherits="CYNONIA.Web.DownList_PC" %>
