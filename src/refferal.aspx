<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.refferal" %>
<html>
<head><title>Referral</title></head>
<body>
<form id="Form1" method="post" runat="server">
</form>
</body>
</html>
