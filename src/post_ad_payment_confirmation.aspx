<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.post_ad_payment_confirmation" %>
<html>
<head><title>Payment received</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1>Thank you, your payment has been received</h1>
Your ad is placed. Add photos to it on the next page.
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Upload photos"></asp:ImageButton>
</form>
</body>
</html>
