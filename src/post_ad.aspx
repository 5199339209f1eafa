<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.post_ad" %>
<html>
<head><title>Post an ad</title>
<script>function Validate() { return false; }</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<h1>Post an ad</h1>
<asp:Label id="lblMessage" runat="server" Visible="false"></asp:Label><br>
<asp:ImageButton id="iBtnAd1" runat="server" AlternateText="Vehicle for sale"></asp:ImageButton>
<asp:ImageButton id="iBtnAd2" runat="server" AlternateText="Part for sale"></asp:ImageButton>
<asp:ImageButton id="iBtnAd3" runat="server" AlternateText="Vehicle wanted"></asp:ImageButton>
<asp:ImageButton id="iBtnAd4" runat="server" AlternateText="Part wanted"></asp:ImageButton>
</form>
</body>
</html>
