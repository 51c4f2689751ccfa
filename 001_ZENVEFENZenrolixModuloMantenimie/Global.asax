<%@ Application Codebehind="Global.asax.cs" Inherits="ZENVEFEN.Zenrolix.ModuloMantenimiento.MvcApplication" Language="C#" %>
