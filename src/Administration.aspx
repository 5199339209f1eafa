<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.administration" %>
<html>
<head><title>Administration</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1>Administration</h1>
</form>
</body>
</html>
