<%@ Application Inherits="CALMEMEX.MvcApplication" Language="C#" %>
