<%@ Application Inherits="TESTPROJ7.MvcApplication" Language="C#" %>
