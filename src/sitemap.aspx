<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.sitemap" %>
<html>
<head><title>sitemap</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1>sitemap</h1>
</form>
</body>
</html>
