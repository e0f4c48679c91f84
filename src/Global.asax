<%@ Application Codebehind="Global.asax.cs" Inherits="CYNONIA.Web.Global" Language="C#" %>
