<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.valbeVo.report_googlebase" %>
<html>
<head><title>Google Base report</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblMsg" runat="server"></asp:Label>
<asp:RadioButtonList id="idAdType" runat="server">
<asp:ListItem Value="1" Selected="True">Vehicles</asp:ListItem>
<asp:ListItem Value="2">Parts</asp:ListItem>
</asp:RadioButtonList>
<asp:Button id="btnExport" runat="server" Text="Export"></asp:Button>
</form>
</body>
</html>
