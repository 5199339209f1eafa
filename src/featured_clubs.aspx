<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.featured_clubs" %>
<html>
<head><title>Featured car clubs</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblMsg" runat="server"></asp:Label>
<asp:DataGrid id="dgResults" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:TemplateColumn HeaderText="Club">
<ItemTemplate><asp:HyperLink id="hlnkClub" runat="server" NavigateUrl='<%# "view_car_club.aspx?clid=" + DataBinder.Eval(Container.DataItem, "intClub") %>'><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcClub").ToString()) %></asp:HyperLink></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="Location">
<ItemTemplate><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcCity").ToString()) %> <%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcState").ToString()) %></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
