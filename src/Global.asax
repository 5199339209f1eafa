<%@ Application Inherits="Classic.Global" Language="C#" %>
