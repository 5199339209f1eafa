<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.dealers_top_ten_reasons" %>
<html>
<head><title>dealers top ten reasons</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1>dealers top ten reasons</h1>
</form>
</body>
</html>
