<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.valbeVo.post_ad_plan" %>
<html>
<head><title>Post an ad: type and plan</title></head>
<body>
<form id="Form1" method="post" runat="server">
Ad type:
<asp:RadioButtonList id="rblAdType" runat="server" AutoPostBack="true">
<asp:ListItem Value="1" Selected="True">Vehicle for sale</asp:ListItem>
<asp:ListItem Value="2">Part for sale</asp:ListItem>
<asp:ListItem Value="3">Vehicle wanted</asp:ListItem>
<asp:ListItem Value="4">Part wanted</asp:ListItem>
</asp:RadioButtonList>
<asp:Panel id="pnlPlan" runat="server">
Plan costs: 1 photo <asp:Label id="lblCost3" runat="server"></asp:Label>,
12 photos <asp:Label id="lblCost2" runat="server"></asp:Label>,
24 photos <asp:Label id="lblCost1" runat="server"></asp:Label>
</asp:Panel>
<asp:ImageButton id="ibtnType1" runat="server" AlternateText="1 photo"></asp:ImageButton>
<asp:ImageButton id="ibtnType2" runat="server" AlternateText="12 photos"></asp:ImageButton>
<asp:ImageButton id="ibtnType3" runat="server" AlternateText="24 photos"></asp:ImageButton>
</form>
</body>
</html>
