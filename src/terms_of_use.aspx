<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.terms_of_use" %>
<html>
<head><title>terms of use</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1>terms of use</h1>
</form>
</body>
</html>
