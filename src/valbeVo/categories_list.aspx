<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.view_category" %>
<html>
<head><title>Categories</title></head>
<body>
<form id="Form1" method="post" runat="server">
<a href="add_category.aspx?nav=CAM">Add category</a><br>
Search: <asp:TextBox id="txtSearch" runat="server" MaxLength="8"></asp:TextBox>
<asp:ImageButton id="ibtnSearch" runat="server" AlternateText="Search"></asp:ImageButton><br>
<asp:Label id="lblMessage" runat="server"></asp:Label>
<asp:DataGrid id="dgCategories" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:BoundColumn DataField="intCategoryId" HeaderText="Id"></asp:BoundColumn>
<asp:BoundColumn DataField="vcCategory" HeaderText="Category"></asp:BoundColumn>
<asp:BoundColumn DataField="intType" HeaderText="Type"></asp:BoundColumn>
<asp:BoundColumn DataField="vcImage" HeaderText="Image"></asp:BoundColumn>
<asp:HyperLinkColumn Text="Edit" DataNavigateUrlField="intCategoryId" DataNavigateUrlFormatString="edit_category.aspx?nav=CAM&amp;cid={0}"></asp:HyperLinkColumn>
<asp:TemplateColumn HeaderText="Delete">
<ItemTemplate><asp:ImageButton id="ibtnDelete" runat="server" CommandName="Delete" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "intCategoryId") %>' ImageUrl="../images/blank.gif" AlternateText="Delete"></asp:ImageButton></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
