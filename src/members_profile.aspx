<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.members_profile" %>
<html>
<head><title>Member profile</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1>Member profile</h1>
<asp:Label id="lblMsg" runat="server"></asp:Label><br>
<asp:Image id="imgPhoto" runat="server"></asp:Image><br>
Member: <asp:Label id="lblName" runat="server"></asp:Label><br>
Member since: <asp:Label id="lblMemberSince" runat="server"></asp:Label><br>
Location: <asp:Label id="lblLocation" runat="server"></asp:Label> <asp:Label id="lblCountry" runat="server"></asp:Label><br>
Club: <asp:Label id="lblClubName" runat="server"></asp:Label><br>
Category: <asp:Label id="lblCategory" runat="server"></asp:Label><br>
Years: <asp:Label id="lblYears" runat="server"></asp:Label><br>
Makes: <asp:Label id="lblMakes" runat="server"></asp:Label><br>
Models: <asp:Label id="lblModels" runat="server"></asp:Label><br>
Interests: <asp:Label id="lblIntrests" runat="server"></asp:Label><br>
<asp:ImageButton id="ibtnATFL" runat="server" AlternateText="Add to friends list"></asp:ImageButton>
<asp:ImageButton id="ibtnContactme" runat="server" AlternateText="Contact me"></asp:ImageButton>
<asp:ImageButton id="ibtnSMF" runat="server" AlternateText="Show my friends"></asp:ImageButton>
<asp:ImageButton id="ibtnSMG" runat="server" AlternateText="Show my garage"></asp:ImageButton>
<asp:Panel id="pnlFriends" runat="server">
Sort by:
<asp:LinkButton runat="server" OnClick="SortUser_Click">Member</asp:LinkButton>
<asp:LinkButton runat="server" OnClick="SortMembers_Click">Membership</asp:LinkButton>
<asp:LinkButton runat="server" OnClick="SortLocation_Click">Location</asp:LinkButton>
<asp:DataGrid id="dgFriends" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:HyperLinkColumn DataTextField="vcUsername" DataNavigateUrlField="intMemberId" DataNavigateUrlFormatString="members_profile.aspx?prfid={0}" HeaderText="Member"></asp:HyperLinkColumn>
<asp:BoundColumn DataField="cUserType" HeaderText="Membership"></asp:BoundColumn>
<asp:BoundColumn DataField="vcState" HeaderText="Location"></asp:BoundColumn>
</Columns>
</asp:DataGrid>
</asp:Panel>
Sort by:
<asp:LinkButton id="lbtnDateListed" runat="server" OnClick="SortDateListed">Date listed</asp:LinkButton>
<asp:LinkButton id="lbtnMake" runat="server" OnClick="SortMake">Make</asp:LinkButton>
<asp:LinkButton id="lbtnmodel" runat="server" OnClick="SortModel">Model</asp:LinkButton>
<asp:LinkButton id="lbtnYear" runat="server" OnClick="SortYear">Year</asp:LinkButton>
<asp:LinkButton id="lbtnPrice" runat="server" OnClick="SortPrice">Price</asp:LinkButton>
<asp:LinkButton id="lbtnLocation" runat="server" OnClick="SortLocation">Location</asp:LinkButton>
<asp:DataGrid id="dgGarage" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:BoundColumn DataField="intAdType" HeaderText="Type"></asp:BoundColumn>
<asp:BoundColumn DataField="mPrice" HeaderText="Price"></asp:BoundColumn>
<asp:HyperLinkColumn DataTextField="vcTitle" DataNavigateUrlField="intAdTitle" DataNavigateUrlFormatString="search_results_details.aspx?aid={0}" HeaderText="Vehicle"></asp:HyperLinkColumn>
<asp:BoundColumn DataField="vcYear" HeaderText="Year"></asp:BoundColumn>
<asp:BoundColumn DataField="vcMake2" HeaderText="Make"></asp:BoundColumn>
<asp:BoundColumn DataField="vcModel2" HeaderText="Model"></asp:BoundColumn>
<asp:BoundColumn DataField="vcState" HeaderText="Location"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="Price">
<ItemTemplate><asp:Label id="lblPrice" runat="server"><%# DataBinder.Eval(Container.DataItem, "mPrice") %></asp:Label></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
