<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ArticleList_3G.aspx.cs" Inherits="CYNONIA.Web.ArticleList_3G" %>
