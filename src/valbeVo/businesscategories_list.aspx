<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.view_Business_category" %>
<html>
<head><title>Business categories</title></head>
<body>
<form id="Form1" method="post" runat="server">
<a href="add_business_category.aspx?nav=BCM">Add business category</a><br>
<asp:Label id="lblMessage" runat="server"></asp:Label>
<asp:DataGrid id="dgBusinessCategories" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:BoundColumn DataField="intBusinessId" HeaderText="Id"></asp:BoundColumn>
<asp:BoundColumn DataField="vcName" HeaderText="Business category"></asp:BoundColumn>
<asp:HyperLinkColumn Text="Edit" DataNavigateUrlField="intBusinessId" DataNavigateUrlFormatString="edit_Business_category.aspx?nav=BCM&amp;bcid={0}"></asp:HyperLinkColumn>
<asp:TemplateColumn HeaderText="Delete">
<ItemTemplate><asp:ImageButton id="ibtnDelete" runat="server" CommandName="Delete" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "intBusinessId") %>' ImageUrl="../images/blank.gif" AlternateText="Delete"></asp:ImageButton></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
