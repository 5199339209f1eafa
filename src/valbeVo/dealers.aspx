<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.admindealers" %>
<html>
<head><title>Dealers</title></head>
<body>
<form id="Form1" method="post" runat="server">
<a href="add_member.aspx?nav=UDL&amp;type=d">Add dealer</a><br>
Search: <asp:TextBox id="txtKeyWord" runat="server" MaxLength="25"></asp:TextBox>
<asp:ImageButton id="ibtnGo" runat="server" AlternateText="Go"></asp:ImageButton><br>
<asp:Label id="lblMessage" runat="server"></asp:Label>
<asp:DataGrid id="dgMembers" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" AllowSorting="true">
<Columns>
<asp:BoundColumn DataField="intMemberId" HeaderText="Id"></asp:BoundColumn>
<asp:BoundColumn DataField="intStatus" HeaderText="Status"></asp:BoundColumn>
<asp:BoundColumn DataField="vcUsername" HeaderText="User name" SortExpression="vcUsername"></asp:BoundColumn>
<asp:BoundColumn DataField="vcFirstName" HeaderText="First name" SortExpression="vcFirstName"></asp:BoundColumn>
<asp:BoundColumn DataField="vcLastName" HeaderText="Last name" SortExpression="vcLastName"></asp:BoundColumn>
<asp:BoundColumn DataField="vcEmail" HeaderText="E-mail" SortExpression="vcEmail"></asp:BoundColumn>
<asp:BoundColumn DataField="intPlantype" HeaderText="Plan"></asp:BoundColumn>
<asp:HyperLinkColumn Text="Edit" DataNavigateUrlField="intMemberId" DataNavigateUrlFormatString="edit_member.aspx?nav=UDL&amp;mid={0}"></asp:HyperLinkColumn>
<asp:TemplateColumn HeaderText="Upgrade">
<ItemTemplate><asp:HyperLink id="lnkUpgrade" runat="server" Text="Upgrade" NavigateUrl='<%# "upgrade_dealer_payment.aspx?mid=" + DataBinder.Eval(Container.DataItem, "intMemberId") + "&uname=" + Server.UrlEncode(DataBinder.Eval(Container.DataItem, "vcUsername").ToString()) %>'></asp:HyperLink></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="Status">
<ItemTemplate><asp:ImageButton id="ibtnActive" runat="server" CommandName="Active" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "intMemberId") %>' AlternateText="Change status"></asp:ImageButton></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="Delete">
<ItemTemplate><asp:ImageButton id="ibtnDelete" runat="server" CommandName="Delete" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "intMemberId") %>' ImageUrl="../images/blank.gif" AlternateText="Delete"></asp:ImageButton></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
