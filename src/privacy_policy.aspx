<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.privacy_policy" %>
<html>
<head><title>privacy policy</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1>privacy policy</h1>
</form>
</body>
</html>
