<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.car_clubs" %>
<html>
<head><title>Car clubs</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblMsg" runat="server"></asp:Label><br>
National club: <asp:DropDownList id="drpClubs" runat="server" AutoPostBack="true"></asp:DropDownList><br>
Affiliate: <asp:DropDownList id="drpAffiliates" runat="server"></asp:DropDownList><br>
Category: <asp:DropDownList id="drpCategories" runat="server"></asp:DropDownList><br>
Make: <asp:DropDownList id="drpMake" runat="server" AutoPostBack="true"></asp:DropDownList>
Model: <asp:DropDownList id="drpModel" runat="server"></asp:DropDownList><br>
Years: <asp:DropDownList id="drpYears1" runat="server"></asp:DropDownList> to <asp:DropDownList id="drpYears2" runat="server"></asp:DropDownList><br>
Country: <asp:DropDownList id="drpCountry" runat="server" AutoPostBack="true"></asp:DropDownList><br>
State: <asp:DropDownList id="drpState" runat="server"></asp:DropDownList><asp:TextBox id="txtState" runat="server" Visible="false"></asp:TextBox><br>
Keyword: <asp:TextBox id="txtKeySearch" runat="server"></asp:TextBox><br>
<asp:ImageButton id="ibtnSearch" runat="server" AlternateText="Search"></asp:ImageButton>
<h2>Featured club</h2>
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
<asp:HyperLink id="hlnkViewAll" runat="server" NavigateUrl="featured_clubs.aspx">View all featured clubs</asp:HyperLink><br>
<a href="submit_car_club.aspx">Submit a club</a>
</form>
</body>
</html>
