<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.testimonials" %>
<html>
<head><title>Testimonials</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1>Testimonials</h1>
<asp:Label id="lblMessage" runat="server"></asp:Label>
<asp:DataGrid id="dgTestimonials" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" ShowHeader="false">
<Columns>
<asp:TemplateColumn>
<ItemTemplate>
<p><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcDescription").ToString()) %></p>
<b><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcName").ToString()) %></b>,
<%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcLocation").ToString()) %>
<%# DataBinder.Eval(Container.DataItem, "dtPost", "{0:d}") %>
</ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
