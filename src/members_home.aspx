<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.members_home" %>
<%@ Register TagPrefix="uc1" TagName="toppart_members" Src="toppart_members.ascx" %>
<%@ Register TagPrefix="uc1" TagName="rightbannerad" Src="rightbannerad.ascx" %>
<html>
<head><title>Member console</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:toppart_members id="toppart_members1" runat="server"></uc1:toppart_members>
<h1>Member console</h1>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
<asp:Label id="lblUsername" runat="server"></asp:Label><br>
<asp:Label id="lblAddress" runat="server"></asp:Label><br>
<asp:Label id="lblEmail" runat="server"></asp:Label><br>
<h2>My ads</h2>
<asp:DataGrid id="dgMyAds" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="5">
<Columns>
<asp:BoundColumn DataField="intAdTitle" HeaderText="Ad"></asp:BoundColumn>
<asp:BoundColumn DataField="exDate" HeaderText="Expires"></asp:BoundColumn>
<asp:BoundColumn DataField="intAdPlan" HeaderText="Plan"></asp:BoundColumn>
<asp:BoundColumn DataField="vcTitle" HeaderText="Title"></asp:BoundColumn>
<asp:TemplateColumn>
<ItemTemplate>
<asp:CheckBox id="chkDelete" runat="server"></asp:CheckBox>
<asp:LinkButton id="lbnRenew" runat="server" CommandName="Renew" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "intAdType") %>'>Renew</asp:LinkButton>
</ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:ImageButton id="ibtnRemove" runat="server" AlternateText="Remove ads"></asp:ImageButton>
<h2>My garage</h2>
<asp:DataGrid id="dgMyGarage" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="5">
<Columns>
<asp:BoundColumn DataField="intAdTitle" HeaderText="Ad"></asp:BoundColumn>
<asp:BoundColumn DataField="vcTitle" HeaderText="Title"></asp:BoundColumn>
<asp:TemplateColumn>
<ItemTemplate><asp:CheckBox id="chkDelGrg" runat="server"></asp:CheckBox></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:ImageButton id="ibtnRemoveGarage" runat="server" AlternateText="Remove vehicles"></asp:ImageButton>
<h2>My friends</h2>
<asp:DataGrid id="dgMyFriends" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="5">
<Columns>
<asp:BoundColumn DataField="intMemberId" HeaderText="Member"></asp:BoundColumn>
<asp:BoundColumn DataField="vcUsername" HeaderText="User name"></asp:BoundColumn>
<asp:TemplateColumn>
<ItemTemplate><asp:CheckBox id="chkDelFrd" runat="server"></asp:CheckBox></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:ImageButton id="ibtnDelFrd" runat="server" AlternateText="Remove friends"></asp:ImageButton>
<uc1:rightbannerad id="Rightbannerad1" runat="server"></uc1:rightbannerad>
</form>
</body>
</html>
