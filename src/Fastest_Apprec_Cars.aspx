<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.Fastest_Apprec_Cars" %>
<html>
<head><title>Fastest appreciating cars</title><script src="valuation_guide.js"></script></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:PlaceHolder id="Toppart_members2" runat="server"></asp:PlaceHolder>
<h1>Fastest appreciating cars</h1>
<asp:Label id="lblMsg" runat="server"></asp:Label>
<asp:Panel id="pnlFastest" runat="server" Visible="false">
<table><tr>
<td valign="top">
<asp:DataGrid id="dgFastest1" runat="server" AutoGenerateColumns="false" AllowPaging="true" PagerStyle-Visible="false">
<Columns>
<asp:BoundColumn DataField="vcYear" HeaderText="Year"></asp:BoundColumn>
<asp:BoundColumn DataField="vcMake" HeaderText="Make"></asp:BoundColumn>
<asp:BoundColumn DataField="vcModel" HeaderText="Model"></asp:BoundColumn>
<asp:TemplateColumn>
<HeaderTemplate>Sort by <asp:LinkButton id="lbtnSortYear" runat="server" CommandName="vcYear">year</asp:LinkButton> <asp:LinkButton id="lbtnSortMake" runat="server" CommandName="vcMake">make</asp:LinkButton> <asp:LinkButton id="lbtnSortModel" runat="server" CommandName="vcModel">model</asp:LinkButton> <asp:LinkButton id="lbtnSortPer" runat="server" CommandName="Per">change</asp:LinkButton></HeaderTemplate>
<ItemTemplate><asp:Label id="lblFCond" runat="server"></asp:Label> <asp:LinkButton id="lbtnModelVal" runat="server" CommandName="FAVModelVal">Ads for this model</asp:LinkButton></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</td>
<td valign="top"><div id="Div2" runat="server">
<asp:DataGrid id="dgFastest2" runat="server" AutoGenerateColumns="true" AllowPaging="true" PagerStyle-Visible="false"></asp:DataGrid>
</div></td>
<td valign="top">
<asp:DataGrid id="dgFastest3" runat="server" AutoGenerateColumns="false" AllowPaging="true">
<Columns>
<asp:TemplateColumn><ItemTemplate><asp:Label id="lblFChange" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "Per") %>'></asp:Label></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="Rank"><ItemTemplate><asp:Label id="lblFRank" runat="server"></asp:Label></ItemTemplate></asp:TemplateColumn>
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
