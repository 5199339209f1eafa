<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.members_referral_layout" %>
<%@ Register TagPrefix="uc1" TagName="toppart_members" Src="toppart_members.ascx" %>
<html>
<head><title>My referrals</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:toppart_members id="toppart_members1" runat="server"></uc1:toppart_members>
<h1>My referrals</h1>
Referral amount: $<asp:Label id="lblRefAmt" runat="server"></asp:Label><br>
Next payout: <asp:Label id="lblNextPayout" runat="server"></asp:Label><br>
<a href="members_referral_memberlist.aspx">Members who used my referral</a>
</form>
</body>
</html>
