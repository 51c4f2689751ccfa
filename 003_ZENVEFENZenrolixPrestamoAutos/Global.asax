<%@ Application Codebehind="Global.asax.cs" Inherits="ZENVEFEN.Zenrolix.PrestamoAutos.MvcApplication" Language="C#" %>
