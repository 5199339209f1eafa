<%@ Control Language="C#" AutoEventWireup="false" Inherits="Classic.toppart_dealers" %>
<asp:Panel id="pnlProfile" runat="server">
<a href="dealers_console.aspx">Dealer console</a> | <a href="dealers_update_profile.aspx">Update dealer profile</a>
</asp:Panel>
