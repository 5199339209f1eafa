<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.Quick_Valuation_Lookup" %>
<html>
<head><title>Quick valuation lookup</title><script src="valuation_guide.js"></script></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:PlaceHolder id="Toppart_members2" runat="server"></asp:PlaceHolder>
<h1>Quick valuation lookup</h1>
<asp:Label id="lblMsg" runat="server"></asp:Label>
<asp:Panel id="pnlQuickValuation" runat="server" Visible="false">
<table><tr>
<td valign="top">
<asp:DataGrid id="dgQuickValuation1" runat="server" AutoGenerateColumns="false" AllowPaging="true" PagerStyle-Visible="false">
<Columns>
<asp:BoundColumn DataField="vcYear"></asp:BoundColumn>
<asp:BoundColumn DataField="vcMake"></asp:BoundColumn>
<asp:BoundColumn DataField="vcModel"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="Condition"><ItemTemplate><asp:Label id="lblQVCond" runat="server"></asp:Label></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</td>
<td valign="top"><div id="Div1" runat="server">
<asp:DataGrid id="dgQuickValuation2" runat="server" AutoGenerateColumns="true" AllowPaging="true" PagerStyle-Visible="false"></asp:DataGrid>
</div></td>
<td valign="top">
<asp:DataGrid id="dgQuickValuation3" runat="server" AutoGenerateColumns="false" AllowPaging="true">
<Columns>
<asp:TemplateColumn><ItemTemplate><asp:Label id="lblChange" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "Per") %>'></asp:Label></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="lbtnAdd" runat="server" CommandName="Add">Add to portfolio</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="lbtnChart" runat="server" CommandName="Chart">Graph</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</td>
</tr></table>
</asp:Panel>
<asp:Label id="lblCopyRight" runat="server">Values are historical valuations, not offers.</asp:Label><br>
<asp:ImageButton id="ibtnBack" runat="server" AlternateText="Back"></asp:ImageButton>
</form>
</body>
</html>
