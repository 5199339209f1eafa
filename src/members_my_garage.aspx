<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.members_my_garage" %>
<%@ Register TagPrefix="uc1" TagName="toppart_members" Src="toppart_members.ascx" %>
<html>
<head><title>My garage</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:toppart_members id="toppart_members1" runat="server"></uc1:toppart_members>
<h1>My garage</h1>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
<input type="hidden" id="hdnSort" runat="server">
<input type="hidden" id="hdnSortOrder" runat="server">
Sort by:
<asp:LinkButton id="lnkDate" runat="server" OnClick="Sort_Date">Date listed</asp:LinkButton>
<asp:LinkButton id="lnkMake" runat="server" OnClick="Sort_Make">Make</asp:LinkButton>
<asp:LinkButton id="lnkModel" runat="server" OnClick="Sort_Model">Model</asp:LinkButton>
<asp:LinkButton id="lnkYear" runat="server" OnClick="Sort_Year">Year</asp:LinkButton>
<asp:LinkButton id="lnkPrice" runat="server" OnClick="Sort_Price">Price</asp:LinkButton>
<asp:LinkButton id="lnkLocation" runat="server" OnClick="Sort_Location">Location</asp:LinkButton>
<asp:DataGrid id="dgMyGarage" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:BoundColumn DataField="intAdTitle" HeaderText="Ad"></asp:BoundColumn>
<asp:BoundColumn DataField="intCommunity" HeaderText="Community"></asp:BoundColumn>
<asp:BoundColumn DataField="intAdType" HeaderText="Type"></asp:BoundColumn>
<asp:BoundColumn DataField="mPrice" HeaderText="Price"></asp:BoundColumn>
<asp:BoundColumn DataField="vcTitle" HeaderText="Title"></asp:BoundColumn>
<asp:BoundColumn DataField="vcYear" HeaderText="Year"></asp:BoundColumn>
<asp:BoundColumn DataField="vcMake2" HeaderText="Make"></asp:BoundColumn>
<asp:BoundColumn DataField="vcModel2" HeaderText="Model"></asp:BoundColumn>
<asp:BoundColumn DataField="vcState" HeaderText="Location"></asp:BoundColumn>
<asp:TemplateColumn>
<ItemTemplate>
<asp:Label id="lblPrice" runat="server"></asp:Label>
<asp:CheckBox id="chkCommunity" runat="server" AutoPostBack="true" OnCheckedChanged="Check_Clicked" Text="Show in community"></asp:CheckBox>
<asp:LinkButton id="lbnDelete" runat="server" CommandName="Delete" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "intAdTitle") %>'>Delete</asp:LinkButton>
</ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
