<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.members_search_result" %>
<html>
<head><title>Members with similar interests</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1>Members with similar interests</h1>
<asp:Label id="lblMsg" runat="server"></asp:Label><br>
<input type="hidden" id="hdnSort" runat="server">
<input type="hidden" id="hdnSortOrder" runat="server">
Sort by:
<asp:LinkButton id="lbtnMember" runat="server" OnClick="SortMembers_Click">Member</asp:LinkButton>
<asp:LinkButton id="lbtnClub" runat="server" OnClick="SortClub_Click">Club</asp:LinkButton>
<asp:LinkButton id="lbtnLocation" runat="server" OnClick="SortLocation_Click">Location</asp:LinkButton>
<asp:DataGrid id="dgResults" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" OnPageIndexChanged="dgResults_PageChanged">
<Columns>
<asp:HyperLinkColumn DataTextField="vcUserName" DataNavigateUrlField="intMemberId" DataNavigateUrlFormatString="members_profile.aspx?prfid={0}" HeaderText="Member"></asp:HyperLinkColumn>
<asp:BoundColumn DataField="vcClub" HeaderText="Club"></asp:BoundColumn>
<asp:BoundColumn DataField="vcCity" HeaderText="Location"></asp:BoundColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
