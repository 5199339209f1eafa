<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.members_my_valuation_guide_old" %>
<html>
<head><title>Valuation guide</title><script src="valuation_guide.js"></script></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblMsg" runat="server"></asp:Label>
<table id="Table117" runat="server"><tr><td>
<h2>Quick valuation lookup</h2>
Year: <asp:DropDownList id="drpYears" runat="server" AutoPostBack="true"></asp:DropDownList>
Make: <asp:DropDownList id="drpMake" runat="server" AutoPostBack="true"></asp:DropDownList>
Model: <asp:DropDownList id="drpModel" runat="server" AutoPostBack="true"></asp:DropDownList>
Condition: <asp:DropDownList id="drpCondition" runat="server"></asp:DropDownList><br>
From: <asp:DropDownList id="ddlFMonth" runat="server"><asp:ListItem Value="0">Month</asp:ListItem><asp:ListItem Value="1">Jan</asp:ListItem><asp:ListItem Value="2">Feb</asp:ListItem><asp:ListItem Value="3">Mar</asp:ListItem><asp:ListItem Value="4">Apr</asp:ListItem><asp:ListItem Value="5">May</asp:ListItem><asp:ListItem Value="6">Jun</asp:ListItem><asp:ListItem Value="7">Jul</asp:ListItem><asp:ListItem Value="8">Aug</asp:ListItem><asp:ListItem Value="9">Sep</asp:ListItem><asp:ListItem Value="10">Oct</asp:ListItem><asp:ListItem Value="11">Nov</asp:ListItem><asp:ListItem Value="12">Dec</asp:ListItem></asp:DropDownList> <asp:DropDownList id="ddlFYear" runat="server"></asp:DropDownList>
To: <asp:DropDownList id="ddlTMonth" runat="server"><asp:ListItem Value="0">Month</asp:ListItem><asp:ListItem Value="1">Jan</asp:ListItem><asp:ListItem Value="2">Feb</asp:ListItem><asp:ListItem Value="3">Mar</asp:ListItem><asp:ListItem Value="4">Apr</asp:ListItem><asp:ListItem Value="5">May</asp:ListItem><asp:ListItem Value="6">Jun</asp:ListItem><asp:ListItem Value="7">Jul</asp:ListItem><asp:ListItem Value="8">Aug</asp:ListItem><asp:ListItem Value="9">Sep</asp:ListItem><asp:ListItem Value="10">Oct</asp:ListItem><asp:ListItem Value="11">Nov</asp:ListItem><asp:ListItem Value="12">Dec</asp:ListItem></asp:DropDownList> <asp:DropDownList id="ddlTYear" runat="server"></asp:DropDownList>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Show values"></asp:ImageButton>
<h2>Saved valuation portfolio</h2>
Model: <asp:DropDownList id="ddlVProModel" runat="server"></asp:DropDownList>
From: <asp:DropDownList id="ddlVProFMonth" runat="server"><asp:ListItem Value="0">Month</asp:ListItem><asp:ListItem Value="1">Jan</asp:ListItem><asp:ListItem Value="2">Feb</asp:ListItem><asp:ListItem Value="3">Mar</asp:ListItem><asp:ListItem Value="4">Apr</asp:ListItem><asp:ListItem Value="5">May</asp:ListItem><asp:ListItem Value="6">Jun</asp:ListItem><asp:ListItem Value="7">Jul</asp:ListItem><asp:ListItem Value="8">Aug</asp:ListItem><asp:ListItem Value="9">Sep</asp:ListItem><asp:ListItem Value="10">Oct</asp:ListItem><asp:ListItem Value="11">Nov</asp:ListItem><asp:ListItem Value="12">Dec</asp:ListItem></asp:DropDownList> <asp:DropDownList id="ddlVProFYear" runat="server"></asp:DropDownList>
To: <asp:DropDownList id="ddlVProTMonth" runat="server"><asp:ListItem Value="0">Month</asp:ListItem><asp:ListItem Value="1">Jan</asp:ListItem><asp:ListItem Value="2">Feb</asp:ListItem><asp:ListItem Value="3">Mar</asp:ListItem><asp:ListItem Value="4">Apr</asp:ListItem><asp:ListItem Value="5">May</asp:ListItem><asp:ListItem Value="6">Jun</asp:ListItem><asp:ListItem Value="7">Jul</asp:ListItem><asp:ListItem Value="8">Aug</asp:ListItem><asp:ListItem Value="9">Sep</asp:ListItem><asp:ListItem Value="10">Oct</asp:ListItem><asp:ListItem Value="11">Nov</asp:ListItem><asp:ListItem Value="12">Dec</asp:ListItem></asp:DropDownList> <asp:DropDownList id="ddlVProTYear" runat="server"></asp:DropDownList>
<asp:ImageButton id="ibtnShowValues" runat="server" AlternateText="Show portfolio" CausesValidation="false"></asp:ImageButton>
<h2>Fastest appreciating cars</h2>
Years: <asp:DropDownList id="ddlFFVcYear" runat="server" AutoPostBack="true"></asp:DropDownList> to <asp:DropDownList id="ddlFTVcYear" runat="server" AutoPostBack="true"></asp:DropDownList>
Make: <asp:DropDownList id="drpFMake" runat="server" AutoPostBack="true"></asp:DropDownList>
Model: <asp:DropDownList id="drpFModel" runat="server"></asp:DropDownList>
Condition: <asp:DropDownList id="drpFCondition" runat="server"></asp:DropDownList><br>
From: <asp:DropDownList id="ddlFFMonth" runat="server"><asp:ListItem Value="0">Month</asp:ListItem><asp:ListItem Value="1">Jan</asp:ListItem><asp:ListItem Value="2">Feb</asp:ListItem><asp:ListItem Value="3">Mar</asp:ListItem><asp:ListItem Value="4">Apr</asp:ListItem><asp:ListItem Value="5">May</asp:ListItem><asp:ListItem Value="6">Jun</asp:ListItem><asp:ListItem Value="7">Jul</asp:ListItem><asp:ListItem Value="8">Aug</asp:ListItem><asp:ListItem Value="9">Sep</asp:ListItem><asp:ListItem Value="10">Oct</asp:ListItem><asp:ListItem Value="11">Nov</asp:ListItem><asp:ListItem Value="12">Dec</asp:ListItem></asp:DropDownList> <asp:DropDownList id="ddlFFyear" runat="server"></asp:DropDownList>
To: <asp:DropDownList id="ddlFTMonth" runat="server"><asp:ListItem Value="0">Month</asp:ListItem><asp:ListItem Value="1">Jan</asp:ListItem><asp:ListItem Value="2">Feb</asp:ListItem><asp:ListItem Value="3">Mar</asp:ListItem><asp:ListItem Value="4">Apr</asp:ListItem><asp:ListItem Value="5">May</asp:ListItem><asp:ListItem Value="6">Jun</asp:ListItem><asp:ListItem Value="7">Jul</asp:ListItem><asp:ListItem Value="8">Aug</asp:ListItem><asp:ListItem Value="9">Sep</asp:ListItem><asp:ListItem Value="10">Oct</asp:ListItem><asp:ListItem Value="11">Nov</asp:ListItem><asp:ListItem Value="12">Dec</asp:ListItem></asp:DropDownList> <asp:DropDownList id="ddlFTYear" runat="server"></asp:DropDownList>
<asp:ImageButton id="ibtnShowVehicles" runat="server" AlternateText="Show vehicles" CausesValidation="false"></asp:ImageButton>
</td></tr></table>
<asp:Panel id="pnlQuickValuation" runat="server" Visible="false">
<table><tr>
<td valign="top">
<asp:DataGrid id="dgQuickValuation1" runat="server" AutoGenerateColumns="false" AllowPaging="true" PagerStyle-Visible="false">
<Columns>
<asp:BoundColumn DataField="vcYear" HeaderText="Year"></asp:BoundColumn>
<asp:BoundColumn DataField="vcMake" HeaderText="Make"></asp:BoundColumn>
<asp:BoundColumn DataField="vcModel" HeaderText="Model"></asp:BoundColumn>
<asp:TemplateColumn>
<HeaderTemplate>Sort by <asp:LinkButton id="lbtnSortYear" runat="server" CommandName="vcYear">year</asp:LinkButton> <asp:LinkButton id="lbtnSortMake" runat="server" CommandName="vcMake">make</asp:LinkButton> <asp:LinkButton id="lbtnSortModel" runat="server" CommandName="vcModel">model</asp:LinkButton> <asp:LinkButton id="lbtnSortPer" runat="server" CommandName="Per">change</asp:LinkButton></HeaderTemplate>
<ItemTemplate><asp:Label id="lblQVCond" runat="server"></asp:Label> <asp:LinkButton id="lbtnModelVal" runat="server" CommandName="QVModelVal" CausesValidation="false">Ads for this model</asp:LinkButton></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</td>
<td valign="top"><div id="Div1" runat="server"><asp:DataGrid id="dgQuickValuation2" runat="server" AutoGenerateColumns="true" AllowPaging="true" PagerStyle-Visible="false"></asp:DataGrid></div></td>
<td valign="top">
<asp:DataGrid id="dgQuickValuation3" runat="server" AutoGenerateColumns="false" AllowPaging="true">
<Columns>
<asp:TemplateColumn><ItemTemplate><asp:Label id="lblChange" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "Per") %>'></asp:Label></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="lbtnAdd" runat="server" CommandName="Add" CausesValidation="false">Add to portfolio</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="lbtnChart" runat="server" CommandName="Chart" CausesValidation="false">Graph</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</td>
</tr></table>
</asp:Panel>
<asp:Panel id="pnlValuationProfile" runat="server" Visible="false">
<table><tr>
<td valign="top">
<asp:DataGrid id="dgValuationPortfolio1" runat="server" AutoGenerateColumns="false" AllowPaging="true" PagerStyle-Visible="false">
<Columns>
<asp:BoundColumn DataField="vcYear" HeaderText="Year"></asp:BoundColumn>
<asp:BoundColumn DataField="vcMake" HeaderText="Make"></asp:BoundColumn>
<asp:BoundColumn DataField="vcModel" HeaderText="Model"></asp:BoundColumn>
<asp:TemplateColumn>
<HeaderTemplate>Sort by <asp:LinkButton id="lbtnSortYear" runat="server" CommandName="vcYear">year</asp:LinkButton> <asp:LinkButton id="lbtnSortMake" runat="server" CommandName="vcMake">make</asp:LinkButton> <asp:LinkButton id="lbtnSortModel" runat="server" CommandName="vcModel">model</asp:LinkButton> <asp:LinkButton id="lbtnSortPer" runat="server" CommandName="Per">change</asp:LinkButton></HeaderTemplate>
<ItemTemplate><asp:LinkButton id="lbtnModelVal" runat="server" CommandName="ModelVal" CausesValidation="false">Ads for this model</asp:LinkButton></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</td>
<td valign="top"><div id="Div3" runat="server"><asp:DataGrid id="dgValuationPortfolio2" runat="server" AutoGenerateColumns="true" AllowPaging="true" PagerStyle-Visible="false"></asp:DataGrid></div></td>
<td valign="top">
<asp:DataGrid id="dgValuationPortfolio3" runat="server" AutoGenerateColumns="false" AllowPaging="true">
<Columns>
<asp:TemplateColumn><ItemTemplate><asp:Label id="lblVPChange" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "Per") %>'></asp:Label></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="lbtnVPDelete" runat="server" CommandName="Delete" CausesValidation="false">Delete</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="lbtnChart" runat="server" CommandName="Chart" CausesValidation="false">Graph</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</td>
</tr></table>
</asp:Panel>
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
<ItemTemplate><asp:Label id="lblFCond" runat="server"></asp:Label> <asp:LinkButton id="lbtnModelVal" runat="server" CommandName="FAVModelVal" CausesValidation="false">Ads for this model</asp:LinkButton></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</td>
<td valign="top"><div id="Div2" runat="server"><asp:DataGrid id="dgFastest2" runat="server" AutoGenerateColumns="true" AllowPaging="true" PagerStyle-Visible="false"></asp:DataGrid></div></td>
<td valign="top">
<asp:DataGrid id="dgFastest3" runat="server" AutoGenerateColumns="false" AllowPaging="true">
<Columns>
<asp:TemplateColumn><ItemTemplate><asp:Label id="lblFChange" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "Per") %>'></asp:Label></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="Rank"><ItemTemplate><asp:Label id="lblFRank" runat="server"></asp:Label></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="lbtnAdd" runat="server" CommandName="Add" CausesValidation="false">Add to portfolio</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="lbtnChart" runat="server" CommandName="Chart" CausesValidation="false">Graph</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</td>
</tr></table>
</asp:Panel>
<asp:Label id="lblCopyRight" runat="server" Visible="false">Values are historical valuations, not offers.</asp:Label>
</form>
</body>
</html>
