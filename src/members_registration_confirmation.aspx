<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.members_registration_confirmation" %>
<html>
<head><title>Member registration confirmation</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1>Member registration confirmation</h1>
</form>
</body>
</html>
