<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.error" %>
<html>
<head><title>error</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1>error</h1>
</form>
</body>
</html>
