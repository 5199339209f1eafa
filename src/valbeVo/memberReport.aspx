<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.loginReport" %>
<html>
<head><title>Login report</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Panel id="Panel1" runat="server">
<asp:Button id="btnExportMember" runat="server" Text="Export summary"></asp:Button>
<asp:DataGrid id="dgmembers" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:BoundColumn DataField="intMemberId" HeaderText="Id"></asp:BoundColumn>
<asp:BoundColumn DataField="vcUsername" HeaderText="User name"></asp:BoundColumn>
<asp:BoundColumn DataField="intLogins" HeaderText="Logins"></asp:BoundColumn>
<asp:BoundColumn DataField="dtLastLogin" HeaderText="Last login"></asp:BoundColumn>
<asp:ButtonColumn ButtonType="PushButton" Text="Details" CommandName="member"></asp:ButtonColumn>
</Columns>
</asp:DataGrid>
</asp:Panel>
<asp:Panel id="pnlItems" runat="server">
<asp:Button id="Export" runat="server" Text="Export details"></asp:Button>
<asp:DataGrid id="dgMyAds" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:BoundColumn DataField="vcUsername" HeaderText="User name"></asp:BoundColumn>
<asp:BoundColumn DataField="LoginTime" HeaderText="Login"></asp:BoundColumn>
<asp:BoundColumn DataField="logoutTime" HeaderText="Logout"></asp:BoundColumn>
<asp:BoundColumn DataField="LoginIP" HeaderText="IP"></asp:BoundColumn>
</Columns>
</asp:DataGrid>
</asp:Panel>
</form>
</body>
</html>
