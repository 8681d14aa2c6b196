<%@ Application Inherits="jQuery.Validation.Web.MvcApplication" Language="C#" %>
