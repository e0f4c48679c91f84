<%@ WebHandler Language="C#" CodeBehind="UploadHandler.cs" Class="CYNONIA.Controller.Upload.UploadHandler" %>
