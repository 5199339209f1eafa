<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.sample_ad" %>
<html>
<head><title>sample ad</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1>sample ad</h1>
</form>
</body>
</html>
