<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.traffic_stats" %>
<%@ Register TagPrefix="uc1" TagName="toppart_dealers" Src="toppart_dealers.ascx" %>
<html>
<head><title>Traffic statistics</title><script src="valuation_guide.js"></script></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:toppart_dealers id="toppart_dealers1" runat="server"></uc1:toppart_dealers>
<h1>Traffic statistics</h1>
<asp:ValidationSummary id="Validationsummary2" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
<asp:RadioButtonList id="rblTrafficFor" runat="server" RepeatDirection="Horizontal">
<asp:ListItem Value="2" Selected="true">Active ads</asp:ListItem>
<asp:ListItem Value="4">Sold ads</asp:ListItem>
</asp:RadioButtonList>
From: <asp:DropDownList id="ddlFMonth" runat="server">
<asp:ListItem Value="0">Select</asp:ListItem>
<asp:ListItem Value="1">Jan</asp:ListItem>
<asp:ListItem Value="2">Feb</asp:ListItem>
<asp:ListItem Value="3">Mar</asp:ListItem>
<asp:ListItem Value="4">Apr</asp:ListItem>
<asp:ListItem Value="5">May</asp:ListItem>
<asp:ListItem Value="6">Jun</asp:ListItem>
<asp:ListItem Value="7">Jul</asp:ListItem>
<asp:ListItem Value="8">Aug</asp:ListItem>
<asp:ListItem Value="9">Sep</asp:ListItem>
<asp:ListItem Value="10">Oct</asp:ListItem>
<asp:ListItem Value="11">Nov</asp:ListItem>
<asp:ListItem Value="12">Dec</asp:ListItem>
</asp:DropDownList>
<asp:RequiredFieldValidator id="valrFMonth" runat="server" ControlToValidate="ddlFMonth" InitialValue="0" ErrorMessage="Please select the from month">*</asp:RequiredFieldValidator>
<asp:DropDownList id="ddlFYear" runat="server"></asp:DropDownList>
<asp:RequiredFieldValidator id="valrFYear" runat="server" ControlToValidate="ddlFYear" InitialValue="0" ErrorMessage="Please select the from year">*</asp:RequiredFieldValidator>
To: <asp:DropDownList id="ddlTMonth" runat="server">
<asp:ListItem Value="0">Select</asp:ListItem>
<asp:ListItem Value="1">Jan</asp:ListItem>
<asp:ListItem Value="2">Feb</asp:ListItem>
<asp:ListItem Value="3">Mar</asp:ListItem>
<asp:ListItem Value="4">Apr</asp:ListItem>
<asp:ListItem Value="5">May</asp:ListItem>
<asp:ListItem Value="6">Jun</asp:ListItem>
<asp:ListItem Value="7">Jul</asp:ListItem>
<asp:ListItem Value="8">Aug</asp:ListItem>
<asp:ListItem Value="9">Sep</asp:ListItem>
<asp:ListItem Value="10">Oct</asp:ListItem>
<asp:ListItem Value="11">Nov</asp:ListItem>
<asp:ListItem Value="12">Dec</asp:ListItem>
</asp:DropDownList>
<asp:RequiredFieldValidator id="valrTMonth" runat="server" ControlToValidate="ddlTMonth" InitialValue="0" ErrorMessage="Please select the to month">*</asp:RequiredFieldValidator>
<asp:DropDownList id="ddlTYear" runat="server"></asp:DropDownList>
<asp:RequiredFieldValidator id="valrTYear" runat="server" ControlToValidate="ddlTYear" InitialValue="0" ErrorMessage="Please select the to year">*</asp:RequiredFieldValidator>
<asp:ImageButton id="ibtnGo" runat="server" AlternateText="Go"></asp:ImageButton><br>
<asp:Label id="lblStatusMessage" runat="server" Visible="false">There are no statistics for this period.</asp:Label>
<table><tr>
<td valign="top"><div id="Div1" runat="server">
<asp:DataGrid id="dgTrafficStats" runat="server" AutoGenerateColumns="true" ShowFooter="true"></asp:DataGrid>
</div></td>
<td valign="top">
<asp:DataGrid id="dgChart" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="lbtnChart" runat="server" CommandName="Chart" CausesValidation="false">Graph</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</td>
</tr></table>
</form>
</body>
</html>
