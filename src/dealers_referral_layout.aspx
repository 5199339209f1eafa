<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.dealers_referral_layout" %>
<%@ Register TagPrefix="uc1" TagName="toppart_dealers" Src="toppart_dealers.ascx" %>
<html>
<head><title>Our referrals</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:toppart_dealers id="toppart_dealers1" runat="server"></uc1:toppart_dealers>
<h1>Our referrals</h1>
Referral amount: $<asp:Label id="lblRefAmt" runat="server"></asp:Label><br>
Next payout: <asp:Label id="lblNextPayout" runat="server"></asp:Label><br>
<a href="dealers_referral_memberlist.aspx">Members who used our referral</a><br>
<a href="dealers_email_examples.aspx?e=1">Ad program e-mail</a>
<a href="dealers_email_examples.aspx?e=2">Valuation guide e-mail</a>
<a href="dealers_email_examples.aspx?e=3">Dealer program e-mail</a>
<a href="dealers_email_examples.aspx?e=4">Car club e-mail</a>
</form>
</body>
</html>
