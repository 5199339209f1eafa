<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.view_ads" %>
<html>
<head><title>Members' ads</title></head>
<body>
<form id="Form1" method="post" runat="server">
<a href="post_ad_plan.aspx?nav=ADM">Post an ad</a><br>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
Member/dealer: <asp:DropDownList id="ddlMember" runat="server" AutoPostBack="true"></asp:DropDownList>
<asp:Panel id="pnlItems" runat="server">
<asp:DataGrid id="dgMyAds" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:BoundColumn DataField="bFeatured" HeaderText="Featured"></asp:BoundColumn>
<asp:BoundColumn DataField="intAdType" HeaderText="Type"></asp:BoundColumn>
<asp:BoundColumn DataField="mPrice" HeaderText="Price value" DataFormatString="{0:0.00}"></asp:BoundColumn>
<asp:BoundColumn DataField="vcTitle" HeaderText="Title"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="Price">
<ItemTemplate><asp:Label id="lblCurrency" runat="server">$</asp:Label><asp:Label id="lblPrice" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "mPrice", "{0:0.00}") %>'></asp:Label></ItemTemplate>
</asp:TemplateColumn>
<asp:BoundColumn DataField="exDate" HeaderText="Expires" DataFormatString="{0:d}"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="Featured">
<ItemTemplate><asp:ImageButton id="ibtnFeatured" runat="server" CommandName="Featured" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "intAdTitle") %>' AlternateText="Featured"></asp:ImageButton></ItemTemplate>
</asp:TemplateColumn>
<asp:HyperLinkColumn Text="View" DataNavigateUrlField="intAdTitle" DataNavigateUrlFormatString="view_ad.aspx?aid={0}"></asp:HyperLinkColumn>
<asp:HyperLinkColumn Text="Edit" DataNavigateUrlField="intAdTitle" DataNavigateUrlFormatString="post_ad_edit.aspx?nav=ADM&amp;aid={0}"></asp:HyperLinkColumn>
<asp:HyperLinkColumn Text="Expiry date" DataNavigateUrlField="intAdTitle" DataNavigateUrlFormatString="post_ad_edit_exp_date.aspx?nav=ADM&amp;aid={0}"></asp:HyperLinkColumn>
<asp:TemplateColumn HeaderText="Photos">
<ItemTemplate><asp:HyperLink id="hlnkPhotos" runat="server" Text="Photos" NavigateUrl='<%# "members_edit_ads_photos.aspx?nav=ADM&aid=" + DataBinder.Eval(Container.DataItem, "intAdTitle") + "&plan=" + DataBinder.Eval(Container.DataItem, "intAdPlan") + "&mid=" + DataBinder.Eval(Container.DataItem, "intMemberId") %>'></asp:HyperLink></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</asp:Panel>
</form>
</body>
</html>
