<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.valbeVo.bugreport_list" %>
<html>
<head><title>Bug reports</title></head>
<body>
<form id="Form1" method="post" runat="server">
<a href="bugreport_list.aspx?type=1">Open</a> <a href="bugreport_list.aspx?type=2">Closed</a><br>
<asp:Label id="lblMessage" runat="server"></asp:Label>
<asp:DataGrid id="dgBugs" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:BoundColumn DataField="intBugReport" HeaderText="Id"></asp:BoundColumn>
<asp:BoundColumn DataField="intStatus" HeaderText="Status"></asp:BoundColumn>
<asp:BoundColumn DataField="vcName" HeaderText="Name"></asp:BoundColumn>
<asp:BoundColumn DataField="vcEmail" HeaderText="Email"></asp:BoundColumn>
<asp:HyperLinkColumn Text="View" DataNavigateUrlField="intBugReport" DataNavigateUrlFormatString="view_bug.aspx?bid={0}"></asp:HyperLinkColumn>
<asp:TemplateColumn HeaderText="Close">
<ItemTemplate><asp:ImageButton id="ibtnFeatured" runat="server" CommandName="BugReported" ImageUrl="../images/blank.gif" AlternateText="Close"></asp:ImageButton></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="Delete">
<ItemTemplate><asp:ImageButton id="ibtnDelete" runat="server" CommandName="Delete" AlternateText="Delete"></asp:ImageButton></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
