<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.valbeVo.dealers_refferal_memberslist" %>
<html>
<head><title>Referred members</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblMessage" runat="server"></asp:Label>
<asp:DataGrid id="dgMembers" runat="server" AutoGenerateColumns="true" AllowPaging="true" PageSize="10" AllowSorting="true">
<Columns>
<asp:TemplateColumn HeaderText="Payout">
<ItemTemplate><asp:ImageButton id="ibtnClear" runat="server" CommandName="Clear" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "intMemberId") %>' ImageUrl="../images/blank.gif" AlternateText="Clear"></asp:ImageButton></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
