<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.valbeVo.Report_EmailSent" %>
<html>
<head><title>Saved search emails sent</title></head>
<body>
<form id="Form1" method="post" runat="server">
From: <asp:TextBox id="txtFrmDate" runat="server"></asp:TextBox>
To: <asp:TextBox id="txtToDate" runat="server"></asp:TextBox>
<asp:Button id="ibtnSubmit" runat="server" Text="Submit"></asp:Button>
<asp:Label id="lblDtMsg" runat="server"></asp:Label><br>
<asp:Label id="lblMsg" runat="server"></asp:Label>
<asp:Button id="btnExport" runat="server" Text="Export" Visible="false"></asp:Button>
<asp:DataGrid id="dgSavedSearchEmail" runat="server" AutoGenerateColumns="true" AllowPaging="true" PageSize="10"></asp:DataGrid>
</form>
</body>
</html>
