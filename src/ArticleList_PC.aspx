<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ArticleList_PC.aspx.cs" Inherits="CYNONIA.Web.ArticleList_PC" %>
