<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.browse_cars" %>
<html>
<head><title>Browse cars</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1>Browse cars by category</h1>
<asp:DataList id="dlCategories" runat="server">
<ItemTemplate><asp:Label id="lblCategory" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "vcCategory") %>'></asp:Label>
<asp:LinkButton id="lbnSearch" runat="server" CommandName="Search" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "vcCategory") %>'>Search</asp:LinkButton></ItemTemplate>
</asp:DataList>
</form>
</body>
</html>
