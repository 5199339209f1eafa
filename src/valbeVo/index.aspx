<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.valbeVo.index" %>
<html>
<head><title>index</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1>index</h1>
</form>
</body>
</html>
