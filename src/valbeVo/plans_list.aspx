<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.view_plan" %>
<html>
<head><title>Plan prices</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblMessage" runat="server"></asp:Label>
<asp:DataGrid id="dgPlans" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:BoundColumn DataField="intAdPlan" HeaderText="Id"></asp:BoundColumn>
<asp:BoundColumn DataField="vcName" HeaderText="Plan"></asp:BoundColumn>
<asp:BoundColumn DataField="mPrice" HeaderText="Price"></asp:BoundColumn>
<asp:HyperLinkColumn Text="Edit" DataNavigateUrlField="intAdPlan" DataNavigateUrlFormatString="edit_plan.aspx?nav=PPM&amp;pid={0}"></asp:HyperLinkColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
