<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.clubs_list" %>
<html>
<head><title>Clubs</title></head>
<body>
<form id="Form1" method="post" runat="server">
<a href="add_club.aspx">Add a club</a><br>
<asp:Label id="lblMessage" runat="server"></asp:Label>
<asp:DataGrid id="dgClubs" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:BoundColumn DataField="intClub" HeaderText="Id"></asp:BoundColumn>
<asp:BoundColumn DataField="bFeatured" HeaderText="Featured"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="Club">
<ItemTemplate><asp:HyperLink id="hlnkView" runat="server" NavigateUrl='<%# "view_club.aspx?clid=" + DataBinder.Eval(Container.DataItem, "intClub") %>'><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcClub").ToString()) %></asp:HyperLink></ItemTemplate>
</asp:TemplateColumn>
<asp:BoundColumn DataField="vcReferralCode" HeaderText="Referral code"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="Actions">
<ItemTemplate><asp:HyperLink id="hlnkEdit" runat="server" NavigateUrl='<%# "edit_club.aspx?clid=" + DataBinder.Eval(Container.DataItem, "intClub") %>'>Edit</asp:HyperLink>
<asp:ImageButton id="ibtnFeatured" runat="server" CommandName="Featured" AlternateText="Featured"></asp:ImageButton>
<asp:ImageButton id="ibtnDelete" runat="server" CommandName="Delete" AlternateText="Delete"></asp:ImageButton></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
