<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.members_my_friends" %>
<%@ Register TagPrefix="uc1" TagName="toppart_members" Src="toppart_members.ascx" %>
<html>
<head><title>My friends</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:toppart_members id="toppart_members1" runat="server"></uc1:toppart_members>
<h1>My friends</h1>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
<input type="hidden" id="hdnSort" runat="server">
<input type="hidden" id="hdnSortOrder" runat="server">
Sort by:
<asp:LinkButton id="lnkName" runat="server" OnClick="Sort_Name">Member</asp:LinkButton>
<asp:LinkButton id="lnkLocation" runat="server" OnClick="Sort_Location">Location</asp:LinkButton>
<asp:LinkButton id="lnkMembership" runat="server" OnClick="Sort_Membership">Club</asp:LinkButton>
<asp:DataGrid id="dgFriends" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:BoundColumn DataField="intMemberId" HeaderText="Member"></asp:BoundColumn>
<asp:HyperLinkColumn DataTextField="vcUsername" DataNavigateUrlField="intMemberId" DataNavigateUrlFormatString="members_profile.aspx?prfid={0}" HeaderText="User name"></asp:HyperLinkColumn>
<asp:BoundColumn DataField="vcState" HeaderText="Location"></asp:BoundColumn>
<asp:BoundColumn DataField="vcClub" HeaderText="Club"></asp:BoundColumn>
<asp:TemplateColumn>
<ItemTemplate>
<asp:LinkButton id="chkDelFrd" runat="server" CommandName="cmdDelete" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "intMemberId") %>'>Delete</asp:LinkButton>
</ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
