<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.valbeVo.Report_ExpireAds" %>
<html>
<head><title>Expiring ads</title></head>
<body>
<form id="Form1" method="post" runat="server">
Member: <asp:DropDownList id="ddlMember" runat="server"></asp:DropDownList><br>
Expires from: <asp:TextBox id="txtFrmDate" runat="server"></asp:TextBox>
<asp:ImageButton id="ibtnFrmDate" runat="server" AlternateText="Calendar"></asp:ImageButton>
<asp:Calendar id="idFrmDate" runat="server" Visible="false"></asp:Calendar>
to: <asp:TextBox id="txtToDate" runat="server"></asp:TextBox>
<asp:ImageButton id="ibtnToDate" runat="server" AlternateText="Calendar"></asp:ImageButton>
<asp:Calendar id="idToDate" runat="server" Visible="false"></asp:Calendar>
<asp:Button id="ibtnSubmit" runat="server" Text="Submit"></asp:Button>
<asp:Label id="lblDtMsg" runat="server"></asp:Label><br>
<asp:Label id="lblMsg" runat="server"></asp:Label>
<asp:Panel id="pnlItems" runat="server">
<asp:Button id="btnExport" runat="server" Text="Export"></asp:Button>
<asp:DataGrid id="dgAds" runat="server" AutoGenerateColumns="true" AllowPaging="true" PageSize="10"></asp:DataGrid>
</asp:Panel>
</form>
</body>
</html>
