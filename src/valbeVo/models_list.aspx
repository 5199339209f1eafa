<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.models_list" %>
<html>
<head><title>Models</title></head>
<body>
<form id="Form1" method="post" runat="server">
<a href="add_model.aspx?nav=MOM">Add model</a><br>
<asp:Label id="lblMessage" runat="server"></asp:Label>
<asp:DataGrid id="dgModels" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:BoundColumn DataField="intModel" HeaderText="Id"></asp:BoundColumn>
<asp:BoundColumn DataField="vcMake" HeaderText="Make"></asp:BoundColumn>
<asp:BoundColumn DataField="vcModel" HeaderText="Model"></asp:BoundColumn>
<asp:HyperLinkColumn Text="Edit" DataNavigateUrlField="intModel" DataNavigateUrlFormatString="edit_model.aspx?nav=MOM&amp;mid={0}"></asp:HyperLinkColumn>
<asp:TemplateColumn HeaderText="Delete">
<ItemTemplate><asp:ImageButton id="ibtnDelete" runat="server" CommandName="Delete" AlternateText="Delete"></asp:ImageButton></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
