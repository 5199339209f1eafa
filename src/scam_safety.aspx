<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.scam_safety" %>
<html>
<head><title>scam safety</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1>scam safety</h1>
</form>
</body>
</html>
