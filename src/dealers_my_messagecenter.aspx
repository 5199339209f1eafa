<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.dealers_my_messagecenter" %>
<%@ Register TagPrefix="uc1" TagName="toppart_dealers" Src="toppart_dealers.ascx" %>
<html>
<head><title>My message center</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:toppart_dealers id="toppart_dealers1" runat="server"></uc1:toppart_dealers>
<h1>My message center</h1>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
<input type="hidden" id="hidSortField" runat="server">
<input type="hidden" id="hidSortOrder" runat="server">
<asp:DataGrid id="dgMessages" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" AllowSorting="true">
<Columns>
<asp:BoundColumn DataField="vcUsername" HeaderText="From" SortExpression="B.vcUsername"></asp:BoundColumn>
<asp:HyperLinkColumn DataTextField="vcSubject" DataNavigateUrlField="intMessageId" DataNavigateUrlFormatString="dealers_reply_message.aspx?msgid={0}" HeaderText="Subject" SortExpression="A.vcSubject"></asp:HyperLinkColumn>
<asp:BoundColumn DataField="vcMessage" HeaderText="Message"></asp:BoundColumn>
<asp:BoundColumn DataField="dtDate" HeaderText="Date" SortExpression="A.dtDate"></asp:BoundColumn>
<asp:TemplateColumn>
<ItemTemplate><asp:LinkButton id="lbnDelete" runat="server" CommandName="Delete" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "intMessageId") %>'>Delete</asp:LinkButton></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
