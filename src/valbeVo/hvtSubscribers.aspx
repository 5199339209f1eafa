<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.valbeVo.hvtsubscribers" %>
<html>
<head><title>HVT subscribers</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblMessage" runat="server"></asp:Label>
<asp:DataGrid id="dgHVTSubscribers" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:BoundColumn DataField="vcUsername" HeaderText="User name"></asp:BoundColumn>
<asp:BoundColumn DataField="vcEmail" HeaderText="Email"></asp:BoundColumn>
<asp:BoundColumn DataField="dtExpiresOn" HeaderText="Expires on" DataFormatString="{0:d}"></asp:BoundColumn>
<asp:HyperLinkColumn Text="Edit expiry date" DataNavigateUrlField="intMemberId" DataNavigateUrlFormatString="edit_member_exp_date.aspx?nav=HVTS&amp;mid={0}"></asp:HyperLinkColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
