<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.valbeVo.dealers_refferal" %>
<html>
<head><title>Dealer referrals</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
Next payout: <asp:Label id="lblNextPayout" runat="server"></asp:Label>
<asp:TextBox id="txtNextPayout" runat="server"></asp:TextBox>
<asp:ImageButton id="ibtnUpdate" runat="server" AlternateText="Update"></asp:ImageButton><br>
Keyword: <asp:TextBox id="txtKeyWord" runat="server" MaxLength="25"></asp:TextBox>
<asp:ImageButton id="ibtnGo" runat="server" AlternateText="Go"></asp:ImageButton>
<asp:DataGrid id="dgMembers" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" AllowSorting="true">
<Columns>
<asp:BoundColumn DataField="vcUsername" HeaderText="User name" SortExpression="vcUsername"></asp:BoundColumn>
<asp:BoundColumn DataField="vcEmail" HeaderText="Email" SortExpression="vcEmail"></asp:BoundColumn>
<asp:HyperLinkColumn HeaderText="Ads" DataTextField="intAd" DataNavigateUrlField="intMemberId" DataNavigateUrlFormatString="dealers_refferal_memberslist.aspx?mid={0}&amp;type=1" SortExpression="intAd"></asp:HyperLinkColumn>
<asp:HyperLinkColumn HeaderText="Sign ups" DataTextField="intSignUp" DataNavigateUrlField="intMemberId" DataNavigateUrlFormatString="dealers_refferal_memberslist.aspx?mid={0}&amp;type=2" SortExpression="intSignUp"></asp:HyperLinkColumn>
<asp:HyperLinkColumn HeaderText="HVT" DataTextField="intHvt" DataNavigateUrlField="intMemberId" DataNavigateUrlFormatString="dealers_refferal_memberslist.aspx?mid={0}&amp;type=3" SortExpression="intHvt"></asp:HyperLinkColumn>
<asp:TemplateColumn HeaderText="Total" SortExpression="intTotal">
<ItemTemplate><asp:HyperLink id="hlnkTotalRef" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "intTotal") %>' NavigateUrl='<%# "dealers_refferal_memberslist.aspx?mid=" + DataBinder.Eval(Container.DataItem, "intMemberId") %>'></asp:HyperLink></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="Amount" SortExpression="intAmount">
<ItemTemplate><asp:Label id="lblAmount" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "intAmount") %>'></asp:Label></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="Payout">
<ItemTemplate><asp:ImageButton id="ibtnDelete" runat="server" CommandName="Clear" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "intMemberId") %>' ImageUrl="../images/blank.gif" AlternateText="Clear"></asp:ImageButton></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
