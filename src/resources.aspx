<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.resources" %>
<html>
<head><title>resources</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1>resources</h1>
</form>
</body>
</html>
