<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.dealer_website_inventory" %>
<html>
<head><title>Inventory</title><asp:Literal id="ltStyleSheet" runat="server"></asp:Literal></head>
<body>
<form id="Form1" method="post" runat="server">
<a href="dealer_website.aspx">Home</a> <a href="dealer_website_inventory.aspx">Inventory</a> <a href="dealer_website_locate_us.aspx">Locate us</a> <a href="dealer_website_contact_us.aspx">Contact us</a><br>
<asp:DataGrid id="dgMyInventory" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="intAdTitle" HeaderText="Vehicle"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="Title">
<ItemTemplate><a href='dealer_website_details.aspx?aid=<%# DataBinder.Eval(Container.DataItem, "intAdTitle") %>'><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcTitle").ToString()) %></a> <%# DataBinder.Eval(Container.DataItem, "vcYear") %> <%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcMake2").ToString()) %> <%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcModel2").ToString()) %></ItemTemplate>
</asp:TemplateColumn>
<asp:BoundColumn DataField="mPrice" HeaderText="Price" DataFormatString="{0:c}"></asp:BoundColumn>
<asp:BoundColumn DataField="exDate" HeaderText="Auction date value" DataFormatString="{0:MM/dd/yyyy}"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="Auction date">
<ItemTemplate><asp:Label id="lblExDate" runat="server"></asp:Label></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
