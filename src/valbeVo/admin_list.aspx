<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.admin_list" %>
<html>
<head><title>Admins</title></head>
<body>
<form id="Form1" method="post" runat="server">
<a href="add_admin.aspx?nav=ADL">Add admin</a><br>
<asp:Label id="lblMessage" runat="server"></asp:Label>
<asp:DataGrid id="dgAdmins" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:BoundColumn DataField="intAdmin" HeaderText="Id"></asp:BoundColumn>
<asp:BoundColumn DataField="vcUsername" HeaderText="User name"></asp:BoundColumn>
<asp:BoundColumn DataField="vcEmail" HeaderText="E-mail"></asp:BoundColumn>
<asp:HyperLinkColumn Text="Edit" DataNavigateUrlField="intAdmin" DataNavigateUrlFormatString="edit_admin.aspx?nav=ADL&amp;id={0}"></asp:HyperLinkColumn>
<asp:TemplateColumn HeaderText="Delete">
<ItemTemplate><asp:ImageButton id="ibtnDelete" runat="server" CommandName="Delete" AlternateText="Delete"></asp:ImageButton></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
