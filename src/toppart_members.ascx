<%@ Control Language="C#" AutoEventWireup="false" Inherits="Classic.toppart_members" %>
<a href="members_home.aspx">My console</a> | <a href="members_my_ads.aspx">My ads</a> | <a href="members_my_garage.aspx">My garage</a> | <a href="members_my_friends.aspx">My friends</a> | <a href="members_my_messagecenter.aspx">Message center</a> | <a href="members_my_saved_searches.aspx">Saved searches</a> | <a href="members_referral_layout.aspx">Referral</a> | <a href="members_my_valuation_guide.aspx">Valuation console</a> | <a href="members_update_profile.aspx?type=nav">My profile</a> | <a href="logout.aspx">Log out</a><br>
<asp:Panel id="pnlProfile" runat="server">
<a href="members_update_profile.aspx?type=nav">Update my profile</a> | <a href="members_update_community_profile.aspx?type=nav">Community profile</a> | <a href="members_update_business_profile.aspx?type=nav">Business profile</a>
</asp:Panel>
