<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.forum_category" %>
<html>
<head><title>Forum categories</title></head>
<body>
<form id="Form1" method="post" runat="server">
<a href="add_forum_category.aspx">Add category</a>
<a href="forum_moderation.aspx?nav=FMS">Forums</a><br>
<asp:Label id="lblMessage" runat="server"></asp:Label>
<asp:DataGrid id="dgCategory" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:BoundColumn DataField="vcCatName" HeaderText="Category"></asp:BoundColumn>
<asp:HyperLinkColumn Text="Edit" DataNavigateUrlField="intCatId" DataNavigateUrlFormatString="edit_forum_category.aspx?intCatId={0}"></asp:HyperLinkColumn>
<asp:TemplateColumn HeaderText="Delete">
<ItemTemplate><asp:ImageButton id="ibtnDelete" runat="server" CommandName="Delete" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "intCatId") %>' ImageUrl="../images/blank.gif" AlternateText="Delete"></asp:ImageButton></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
