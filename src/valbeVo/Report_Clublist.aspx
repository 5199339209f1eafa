<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.valbeVo.Report_Clublist" %>
<html>
<head><title>Club list</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblMessage" runat="server"></asp:Label>
<asp:Button id="btnExport" runat="server" Text="Export"></asp:Button>
<asp:DataGrid id="dgClubs" runat="server" AutoGenerateColumns="true"></asp:DataGrid>
</form>
</body>
</html>
