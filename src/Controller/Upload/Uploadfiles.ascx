<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="Uploadfiles.cs" Inherits="CYNONIA.Controller.Upload.Uploadfiles" %>
<%= GetActiveJavaScript() %>
