<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.card_verification" %>
<html>
<head><title>card verification</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1>card verification</h1>
</form>
</body>
</html>
