<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.dealers_referral_memberlist" %>
<%@ Register TagPrefix="uc1" TagName="toppart_dealers" Src="toppart_dealers.ascx" %>
<html>
<head><title>Members who used our referral</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:toppart_dealers id="toppart_dealers1" runat="server"></uc1:toppart_dealers>
<h1>Members who used our referral</h1>
<asp:Label id="lblMsg" runat="server"></asp:Label><br>
<input type="hidden" id="hdnSort" runat="server">
<input type="hidden" id="hdnSortOrder" runat="server">
Sort by:
<asp:LinkButton id="lbnSortMember" runat="server" OnClick="SortMember_Click">Member</asp:LinkButton>
<asp:LinkButton id="lbnSortLocation" runat="server" OnClick="SortLocation_Click">Location</asp:LinkButton>
<asp:LinkButton id="lbnSortUsed" runat="server" OnClick="SortUsed_Click">Used for</asp:LinkButton>
<asp:LinkButton id="lbnSortDate" runat="server" OnClick="SortDate_Click">Date</asp:LinkButton>
<asp:LinkButton id="lbnSortAmount" runat="server" OnClick="SortAmount_Click">Amount</asp:LinkButton>
<asp:DataGrid id="dgResults" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:BoundColumn DataField="vcFirstName" HeaderText="Member"></asp:BoundColumn>
<asp:BoundColumn DataField="vcCity" HeaderText="Location"></asp:BoundColumn>
<asp:BoundColumn DataField="UsedFor" HeaderText="Used for"></asp:BoundColumn>
<asp:BoundColumn DataField="dtDate" HeaderText="Date"></asp:BoundColumn>
<asp:BoundColumn DataField="Amount" HeaderText="Amount"></asp:BoundColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
