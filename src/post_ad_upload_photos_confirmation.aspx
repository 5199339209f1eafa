<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.post_ad_upload_photos_confirmation" %>
<html>
<head><title>Your ad is posted</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table><tr>
<td>Select plan</td><td id="tdHV" runat="server">Historical valuation</td><td id="tdReg" runat="server">Sign in</td>
<td>Ad information</td><td id="tdPayment" runat="server">Payment</td><td>Photos</td>
<td id="tdStepTitle" runat="server"></td>
</tr></table>
<h1>Your ad is posted</h1>
Thank you, your photos have been uploaded.
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Home"></asp:ImageButton>
</form>
</body>
</html>
