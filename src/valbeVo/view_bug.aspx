<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.valbeVo.view_bug" %>
<html>
<head><title>View bug report</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblMsg" runat="server"></asp:Label><br>
Name: <asp:Label id="lblName" runat="server"></asp:Label><br>
Email: <asp:Label id="lblEmail" runat="server"></asp:Label><br>
Description: <asp:Label id="lblDescription" runat="server"></asp:Label>
</form>
</body>
</html>
