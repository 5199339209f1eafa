<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.hvt_info" %>
<html>
<head><title>Historical valuation</title>
<script>function ch() { return confirm('The HVT subscription ($49) will be added to your total.'); }</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Panel id="pnlTop" runat="server"><h1>Historical valuation tool</h1></asp:Panel>
<asp:Panel id="pnlStep" runat="server"><b>Step 2 of 6</b></asp:Panel>
<asp:Panel id="pnlHVImage" runat="server"></asp:Panel>
<asp:Label id="lblMsg" runat="server"></asp:Label>
<asp:Panel id="pnlPlaceAd" runat="server">
Add the historical valuation subscription to your ad?
<asp:ImageButton id="ibtnYes" runat="server" AlternateText="Yes"></asp:ImageButton>
<asp:ImageButton id="ibtnNo" runat="server" AlternateText="No"></asp:ImageButton>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Continue"></asp:ImageButton>
</asp:Panel>
</form>
</body>
</html>
