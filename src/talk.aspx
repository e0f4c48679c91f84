<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="talk.aspx.cs" Inherits="CYNONIA.Web.talk" %>
