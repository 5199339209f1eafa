<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.members_help" %>
<html>
<head><title>members help</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1>members help</h1>
</form>
</body>
</html>
