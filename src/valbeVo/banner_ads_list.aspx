<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.banner_ads_list" %>
<html>
<head><title>Banner ads</title></head>
<body>
<form id="Form1" method="post" runat="server">
<a href="add_banner_ad.aspx?nav=BNM">Add banner ad</a><br>
Page: <asp:DropDownList id="ddlPage" runat="server"></asp:DropDownList>
Advertiser: <asp:DropDownList id="ddlMember" runat="server"></asp:DropDownList>
Banner: <asp:DropDownList id="ddlBannerName" runat="server"></asp:DropDownList>
<asp:ImageButton id="ibtnSearch" runat="server" AlternateText="Search"></asp:ImageButton><br>
<asp:Label id="lblMessage" runat="server"></asp:Label>
<asp:DataGrid id="dgBannerAds" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:BoundColumn DataField="vcBannerName" HeaderText="Banner"></asp:BoundColumn>
<asp:BoundColumn DataField="vcName" HeaderText="Advertiser"></asp:BoundColumn>
<asp:BoundColumn DataField="vcPageDesc" HeaderText="Page"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="Email">
<ItemTemplate><asp:Label id="lblEmailAddress" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "vcEmailAddress") %>'></asp:Label></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="Hits">
<ItemTemplate><asp:Label id="lblHits" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "intHits") %>'></asp:Label></ItemTemplate>
</asp:TemplateColumn>
<asp:BoundColumn DataField="intStatus" HeaderText="Status"></asp:BoundColumn>
<asp:TemplateColumn>
<ItemTemplate>
<asp:ImageButton id="ibtnInvoice" runat="server" CommandName="Invoice" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "intBannerId") %>' ImageUrl="../images/blank.gif" AlternateText="Invoice"></asp:ImageButton>
<asp:ImageButton id="ibtnReassign" runat="server" CommandName="Reassign" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "intBannerId") %>' ImageUrl="../images/blank.gif" AlternateText="Reassign"></asp:ImageButton>
<asp:ImageButton id="ibtnClose" runat="server" CommandName="Close" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "intBannerId") %>' ImageUrl="../images/blank.gif" AlternateText="Close"></asp:ImageButton>
<asp:ImageButton id="ibtnDelete" runat="server" CommandName="Delete" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "intBannerId") %>' ImageUrl="../images/blank.gif" AlternateText="Delete"></asp:ImageButton>
</ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
