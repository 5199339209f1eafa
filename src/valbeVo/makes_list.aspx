<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.makes_list" %>
<html>
<head><title>Makes</title></head>
<body>
<form id="Form1" method="post" runat="server">
<a href="add_make.aspx?nav=MAM">Add make</a><br>
<asp:Label id="lblMessage" runat="server"></asp:Label>
<asp:DataGrid id="dgMakes" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:BoundColumn DataField="intMake" HeaderText="Id"></asp:BoundColumn>
<asp:BoundColumn DataField="vcMake" HeaderText="Make"></asp:BoundColumn>
<asp:HyperLinkColumn Text="Edit" DataNavigateUrlField="intMake" DataNavigateUrlFormatString="edit_Make.aspx?nav=MAM&amp;mid={0}"></asp:HyperLinkColumn>
<asp:TemplateColumn HeaderText="Delete">
<ItemTemplate><asp:ImageButton id="ibtnDelete" runat="server" CommandName="Delete" AlternateText="Delete"></asp:ImageButton></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
