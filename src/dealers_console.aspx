<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.dealers_console" %>
<%@ Register TagPrefix="uc1" TagName="toppart_dealers" Src="toppart_dealers.ascx" %>
<%@ Register TagPrefix="uc1" TagName="rightbannerad" Src="rightbannerad.ascx" %>
<html>
<head><title>Dealer console</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:toppart_dealers id="toppart_dealers1" runat="server"></uc1:toppart_dealers>
<h1>Dealer console</h1>
<asp:Label id="lblUsername" runat="server"></asp:Label><br>
<asp:Label id="lblEmail" runat="server"></asp:Label><br>
<asp:Label id="lblAddress" runat="server"></asp:Label><br>
<asp:Label id="lblMessage" runat="server"></asp:Label>
<h2>Our ads</h2>
<asp:DataGrid id="dgMyAds" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:BoundColumn DataField="intAdTitle" HeaderText="Ad"></asp:BoundColumn>
<asp:BoundColumn DataField="exDate" HeaderText="Expires"></asp:BoundColumn>
<asp:BoundColumn DataField="intAdPlan" HeaderText="Plan"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="Title">
<ItemTemplate><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcTitle").ToString()) %></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="Select">
<ItemTemplate><asp:CheckBox id="chkSold" runat="server"></asp:CheckBox></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="Renew">
<ItemTemplate><asp:LinkButton id="lbnRenew" runat="server" CommandName="Renew" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "intAdType") %>'>Renew</asp:LinkButton></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:ImageButton id="ibtnSold" runat="server" AlternateText="Mark as sold"></asp:ImageButton>
<asp:ImageButton id="ibtnRemove" runat="server" AlternateText="Remove"></asp:ImageButton>
<h2>My garage</h2>
<asp:DataGrid id="dgMyGarage" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:BoundColumn DataField="intAdTitle" HeaderText="Ad"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="Vehicle">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "vcYear") %> <%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcMake2").ToString()) %> <%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcModel2").ToString()) %></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="Select">
<ItemTemplate><asp:CheckBox id="chkDelGrg" runat="server"></asp:CheckBox></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:ImageButton id="ibtnRemoveGarage" runat="server" AlternateText="Remove from garage"></asp:ImageButton>
<uc1:rightbannerad id="Rightbannerad1" runat="server"></uc1:rightbannerad>
</form>
</body>
</html>
