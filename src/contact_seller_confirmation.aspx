<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.contact_seller_confirmation" %>
<html>
<head><title>Message sent</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1>Your message has been sent to the seller</h1>
<a href="Default.aspx">Home</a>
</form>
</body>
</html>
