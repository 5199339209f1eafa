<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.subscribehvt" %>
<html>
<head><title>Subscribe to the historical valuation guide</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1>Historical valuation guide</h1>
<asp:ImageButton id="ibtnSubscribe" runat="server" AlternateText="Subscribe"></asp:ImageButton>
</form>
</body>
</html>
