<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.hvt_tryriskfree" %>
<html>
<head><title>Try the historical valuation guide risk free</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblMessage" runat="server"></asp:Label>
<asp:ImageButton id="ibtntry" runat="server" AlternateText="Try it risk free"></asp:ImageButton>
<asp:LinkButton id="lnktry" runat="server">Try it risk free</asp:LinkButton>
</form>
</body>
</html>
