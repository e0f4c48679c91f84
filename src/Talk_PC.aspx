<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Talk_PC.aspx.cs" Inherits="CYNONIA.Web.Talk_PC" %>
