<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.dealers_my_friends" %>
<%@ Register TagPrefix="uc1" TagName="toppart_dealers" Src="toppart_dealers.ascx" %>
<html>
<head><title>My friends</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:toppart_dealers id="toppart_dealers1" runat="server"></uc1:toppart_dealers>
<h1>My friends</h1>
<input type="hidden" id="hdnSort" runat="server"><input type="hidden" id="hdnSortOrder" runat="server">
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
Sort by: <asp:LinkButton id="lnkName" runat="server" OnClick="Sort_Name">Name</asp:LinkButton>
<asp:LinkButton id="lnkLocation" runat="server" OnClick="Sort_Location">Location</asp:LinkButton>
<asp:LinkButton id="lnkMembership" runat="server" OnClick="Sort_Membership">Club</asp:LinkButton>
<asp:DataGrid id="dgFriends" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:BoundColumn DataField="intMemberId" HeaderText="Friend"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="Name">
<ItemTemplate><a href='members_profile.aspx?prfid=<%# DataBinder.Eval(Container.DataItem, "intMemberId") %>'><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcUsername").ToString()) %></a></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="Location">
<ItemTemplate><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcState").ToString()) %></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="Club">
<ItemTemplate><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcClub").ToString()) %></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="Select">
<ItemTemplate><asp:CheckBox id="chkDelFrd" runat="server"></asp:CheckBox> <asp:LinkButton id="lbnDelete" runat="server" CommandName="cmdDelete" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "intMemberId") %>'>Delete</asp:LinkButton></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:ImageButton id="ibtnDelFrd" runat="server" AlternateText="Delete selected friends"></asp:ImageButton>
</form>
</body>
</html>
