<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.dealers_help" %>
<%@ Register TagPrefix="uc1" TagName="rightbannerad" Src="rightbannerad.ascx" %>
<html>
<head><title>dealers help</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1>dealers help</h1>
<uc1:rightbannerad id="Rightbannerad1" runat="server"></uc1:rightbannerad>
</form>
</body>
</html>
