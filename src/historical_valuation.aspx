<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.historical_valuation" %>
<html>
<head><title>Historical valuation</title><script src="valuation_guide.js"></script></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Panel id="pnlTop" runat="server"><h1>Place an ad</h1></asp:Panel>
<asp:Panel id="pnlStep" runat="server"><b>Step 2 of 6</b></asp:Panel>
<asp:Panel id="pnlHVImage" runat="server" Visible="false"><h1>Historical valuation</h1></asp:Panel>
<asp:ValidationSummary id="ValidationSummary" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMsg" runat="server"></asp:Label><br>
Year: <asp:DropDownList id="drpYears" runat="server"></asp:DropDownList>
Make: <asp:DropDownList id="drpMake" runat="server" AutoPostBack="true"></asp:DropDownList>
Model: <asp:DropDownList id="drpModel" runat="server"></asp:DropDownList>
Condition: <asp:DropDownList id="drpCondition" runat="server">
<asp:ListItem Value="0">Select.....</asp:ListItem>
<asp:ListItem Value="Excellent">Excellent</asp:ListItem>
<asp:ListItem Value="Good">Good</asp:ListItem>
<asp:ListItem Value="Fair">Fair</asp:ListItem>
</asp:DropDownList>
<asp:RequiredFieldValidator id="valrCondition" runat="server" ControlToValidate="drpCondition" InitialValue="0" ErrorMessage="Please select the condition">*</asp:RequiredFieldValidator>
<asp:ImageButton id="ibtnViewResults" runat="server" AlternateText="View results"></asp:ImageButton>
<asp:Panel id="pnlHVT" runat="server" Visible="false">
<table><tr>
<td valign="top">
<asp:DataGrid id="dgQuickValuation1" runat="server" AutoGenerateColumns="false" AllowPaging="true" PagerStyle-Visible="false">
<Columns>
<asp:BoundColumn DataField="vcYear" HeaderText="Year"></asp:BoundColumn>
<asp:BoundColumn DataField="vcMake" HeaderText="Make"></asp:BoundColumn>
<asp:BoundColumn DataField="vcModel" HeaderText="Model"></asp:BoundColumn>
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
<asp:TemplateColumn HeaderText="Rank"><ItemTemplate><asp:Label id="lblRank" runat="server"></asp:Label></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="lbtnChart" runat="server" CommandName="Chart" CausesValidation="false">Graph</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</td>
</tr></table>
</asp:Panel>
<asp:Panel id="pnlPlaceAd" runat="server">
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Continue" CausesValidation="false"></asp:ImageButton>
</asp:Panel>
</form>
</body>
</html>
