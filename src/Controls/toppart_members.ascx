<%@ Control Language="C#" AutoEventWireup="false" Inherits="Classic.toppart_members" %>
<asp:Panel id="pnlProfile" runat="server">
<a href="members_home.aspx">My console</a> | <a href="members_update_profile.aspx">Update my profile</a>
</asp:Panel>
