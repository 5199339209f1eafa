<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.post_ad_select_plan" %>
<html>
<head><title>Select a plan</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1>Select a plan</h1>
<asp:Panel id="pnlPlan" runat="server">
Premium (24 photos): $<asp:Label id="lblCost1" runat="server"></asp:Label>
<asp:ImageButton id="ibtnGo1" runat="server" AlternateText="Select premium" PostBackUrl="historical_valuation.aspx?plan=1"></asp:ImageButton><br>
Deluxe (12 photos): $<asp:Label id="lblCost2" runat="server"></asp:Label>
<asp:ImageButton id="ibtnGo2" runat="server" AlternateText="Select deluxe" PostBackUrl="hvt_info.aspx?plan=2"></asp:ImageButton><br>
Basic (1 photo): $<asp:Label id="lblCost3" runat="server"></asp:Label>
<asp:ImageButton id="ibtnGo3" runat="server" AlternateText="Select basic" PostBackUrl="hvt_info.aspx?plan=3"></asp:ImageButton>
</asp:Panel>
</form>
</body>
</html>
