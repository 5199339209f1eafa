<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.valbeVo.clubs_referral" %>
<html>
<head><title>Club referrals</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblMessage" runat="server"></asp:Label>
<asp:DataGrid id="dgClub" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:BoundColumn DataField="vcClub" HeaderText="Club"></asp:BoundColumn>
<asp:BoundColumn DataField="vcReferralCode" HeaderText="Referral code"></asp:BoundColumn>
<asp:HyperLinkColumn HeaderText="Ads" DataTextField="intAd" DataNavigateUrlField="intClub" DataNavigateUrlFormatString="clubs_referral_memberslist.aspx?cid={0}&amp;type=1"></asp:HyperLinkColumn>
<asp:HyperLinkColumn HeaderText="HVT" DataTextField="intHVT" DataNavigateUrlField="intClub" DataNavigateUrlFormatString="clubs_referral_memberslist.aspx?cid={0}&amp;type=2"></asp:HyperLinkColumn>
<asp:HyperLinkColumn HeaderText="Sign ups" DataTextField="intSignUp" DataNavigateUrlField="intClub" DataNavigateUrlFormatString="clubs_referral_memberslist.aspx?cid={0}&amp;type=3"></asp:HyperLinkColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
