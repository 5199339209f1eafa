<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.forumthankyou" %>
<html>
<head><title>Thank you</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblMessage" runat="server"></asp:Label>
</form>
</body>
</html>
