<%@ Page Language="C#" AutoEventWireup="false" Inherits="TorbeDex.valbeVo.POP" %>
<html>
<head><title>POP</title></head>
<body>
<form id="Form1" method="post" runat="server">
</form>
</body>
</html>
