<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.dealers_inventory_valuation_guide" %>
<%@ Register TagPrefix="uc1" TagName="toppart_dealers" Src="toppart_dealers.ascx" %>
<html>
<head><title>Dealer valuation guide</title><script src="valuation_guide.js"></script></head>
<body onload="initGuide()">
<form id="Form1" method="post" runat="server">
<uc1:toppart_dealers id="toppart_dealers1" runat="server"></uc1:toppart_dealers>
<asp:Label id="lblMsg" runat="server"></asp:Label>
<input id="hidYear" type="hidden" runat="server"><input id="hidQYear" type="hidden" runat="server"><input id="hidYearFrm" type="hidden" runat="server">
<input id="hidMakeStr" type="hidden" runat="server"><input id="hidModelStr" type="hidden" runat="server">
<input id="hidMaxMonth" type="hidden" runat="server"><input id="hidMaxYear" type="hidden" runat="server">
<h2>Quick valuation lookup</h2>
Year: <select id="idYr" name="idYr" onchange="fillMakeQuickVal()"></select>
Make: <select id="idMake" name="idMake" onchange="fillModelQuickVal()"></select>
Model: <select id="idModel" name="idModel"></select>
Condition: <select id="idVehicle" name="idVehicle"><option value="0">Select Condition</option><option value="Excellent">Excellent</option><option value="Good">Good</option><option value="Fair">Fair</option></select><br>
From: <select id="ddlFYear" name="ddlFYear"></select> To: <select id="ddlTYear" name="ddlTYear"></select>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Show values"></asp:ImageButton>
<h2>Saved valuation portfolio</h2>
From: <select id="ddlVProFYear" name="ddlVProFYear"></select> To: <select id="ddlVProTYear" name="ddlVProTYear"></select>
<asp:ImageButton id="ibtnShowValues" runat="server" AlternateText="Show portfolio"></asp:ImageButton>
<h2>Fastest appreciating cars</h2>
Years: <select id="ddlFFVcYear" name="ddlFFVcYear" onchange="fillMakeFastApp()"></select> to <select id="ddlFTVcYear" name="ddlFTVcYear" onchange="fillMakeFastApp()"></select>
Make: <select id="drpFMake" name="drpFMake" onchange="fillModelFastApp()"></select>
Model: <select id="drpFModel" name="drpFModel"></select>
Condition: <select id="drpFVehicleCond" name="drpFVehicleCond"><option value="0">Select Condition</option><option value="Excellent">Excellent</option><option value="Good">Good</option><option value="Fair">Fair</option></select><br>
From: <select id="ddlFFYear" name="ddlFFYear"></select> To: <select id="ddlFTYear" name="ddlFTYear"></select>
<asp:ImageButton id="ibtnShowVehicles" runat="server" AlternateText="Show vehicles"></asp:ImageButton>
</form>
</body>
</html>
