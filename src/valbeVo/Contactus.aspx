<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.Contactus" %>
<html>
<head><title>Contact us list</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1>Contacts</h1>
<asp:Label id="lblMessage" runat="server"></asp:Label>
<asp:DataGrid id="dgContacts" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20">
<Columns>
<asp:TemplateColumn HeaderText="Name">
<ItemTemplate><a href='view_contactus.aspx?id=<%# DataBinder.Eval(Container.DataItem, "intContactID") %>'><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcName").ToString()) %></a></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="E-mail">
<ItemTemplate><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcEmail").ToString()) %></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="Delete">
<ItemTemplate><asp:ImageButton id="ibtnDelete" runat="server" AlternateText="Delete" CommandName="Delete" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "intContactID") %>'></asp:ImageButton></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
