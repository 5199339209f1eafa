<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.dealers_refferal_layout" %>
<html>
<head><title>Our referrals</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1>Our referrals</h1>
Referral amount: $<asp:Label id="lblRefAmt" runat="server"></asp:Label><br>
<a href="dealers_referral_memberlist.aspx">Members who used our referral</a>
</form>
</body>
</html>
