<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.advertise" %>
<html>
<head><title>advertise</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1>advertise</h1>
</form>
</body>
</html>
