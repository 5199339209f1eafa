<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.tell_a_friend" %>
<html>
<head><title>Tell a friend</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1>Tell a friend - referral program</h1>
<table><tr>
<td id="tdReg" runat="server">Sign in as a <a href="members.aspx">member</a> or a <a href="dealers.aspx">dealer</a> to send referral mails,
or take out a <a href="members_registration.aspx">free membership</a>.</td>
</tr></table>
</form>
</body>
</html>
