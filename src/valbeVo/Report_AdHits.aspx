<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.valbeVo.Report_AdHits" %>
<html>
<head><title>Ad hit report</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblMsg" runat="server"></asp:Label>
<asp:Button id="btnExport" runat="server" Text="Export"></asp:Button>
<asp:DataGrid id="dgAds" runat="server" AutoGenerateColumns="true" AllowPaging="true" PageSize="10"></asp:DataGrid>
</form>
</body>
</html>
