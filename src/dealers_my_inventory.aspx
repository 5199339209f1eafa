<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.dealers_my_inventory" %>
<%@ Register TagPrefix="uc1" TagName="toppart_dealers" Src="toppart_dealers.ascx" %>
<html>
<head><title>My inventory</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:toppart_dealers id="toppart_dealers1" runat="server"></uc1:toppart_dealers>
<h1>My inventory</h1>
<a href="dealers_add_vehicle_to_inventory.aspx">Add a vehicle</a><br>
<asp:Label id="lblMessage" runat="server"></asp:Label>
<asp:DataGrid id="dgMyInventory" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:BoundColumn DataField="intAdTitle" HeaderText="Vehicle"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="Title">
<ItemTemplate><a href='dealers_edit_inventory.aspx?aid=<%# DataBinder.Eval(Container.DataItem, "intAdTitle") %>'><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcTitle").ToString()) %></a> <%# DataBinder.Eval(Container.DataItem, "vcYear") %> <%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcMake2").ToString()) %> <%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcModel2").ToString()) %></ItemTemplate>
</asp:TemplateColumn>
<asp:BoundColumn DataField="mPrice" HeaderText="Price" DataFormatString="{0:c}"></asp:BoundColumn>
<asp:BoundColumn DataField="exDate" HeaderText="Auction date value" DataFormatString="{0:MM/dd/yyyy}"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="Auction date">
<ItemTemplate><asp:Label id="lblExDate" runat="server"></asp:Label></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="Sold">
<ItemTemplate><asp:CheckBox id="chkSold" runat="server"></asp:CheckBox></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="Delete">
<ItemTemplate><asp:LinkButton id="lbnDelete" runat="server" CommandName="Delete" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "intAdTitle") %>'>Delete</asp:LinkButton></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:LinkButton id="lbnSold" runat="server">Mark selected as sold</asp:LinkButton>
</form>
</body>
</html>
