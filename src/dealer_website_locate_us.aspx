<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.dealer_website_locate_us" %>
<html>
<head><title>Locate us</title><asp:Literal id="ltStyleSheet" runat="server"></asp:Literal></head>
<body>
<form id="Form1" method="post" runat="server">
<a href="dealer_website.aspx">Home</a> <a href="dealer_website_inventory.aspx">Inventory</a> <a href="dealer_website_locate_us.aspx">Locate us</a> <a href="dealer_website_contact_us.aspx">Contact us</a><br>
<asp:Label id="lblLocateUs" runat="server"></asp:Label>
</form>
</body>
</html>
