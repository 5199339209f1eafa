<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.valbeVo.report_HVTHits" %>
<html>
<head><title>HVT hit report</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblMessage" runat="server"></asp:Label>
<asp:Button id="btnExport" runat="server" Text="Export"></asp:Button>
<asp:DataGrid id="dgHVT" runat="server" AutoGenerateColumns="true" AllowPaging="true" PageSize="10"></asp:DataGrid>
</form>
</body>
</html>
