<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.valbeVo.report_couponcode" %>
<html>
<head><title>Coupon code report</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblMessage" runat="server"></asp:Label>
<asp:Button id="btnExport" runat="server" Text="Export"></asp:Button>
<asp:DataGrid id="dgCouponCode" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:BoundColumn DataField="vcCouponCode" HeaderText="Coupon code"></asp:BoundColumn>
<asp:BoundColumn DataField="smValue" HeaderText="Value"></asp:BoundColumn>
<asp:BoundColumn DataField="dtExpDate" HeaderText="Expires" DataFormatString="{0:d}"></asp:BoundColumn>
<asp:HyperLinkColumn HeaderText="Ads" DataTextField="intAd" DataNavigateUrlField="vcCouponCode" DataNavigateUrlFormatString="report_couponcode_memberlist.aspx?cc={0}&amp;type=1"></asp:HyperLinkColumn>
<asp:HyperLinkColumn HeaderText="HVT" DataTextField="intHvt" DataNavigateUrlField="vcCouponCode" DataNavigateUrlFormatString="report_couponcode_memberlist.aspx?cc={0}&amp;type=2"></asp:HyperLinkColumn>
<asp:HyperLinkColumn HeaderText="Sign ups" DataTextField="intSignUp" DataNavigateUrlField="vcCouponCode" DataNavigateUrlFormatString="report_couponcode_memberlist.aspx?cc={0}&amp;type=3"></asp:HyperLinkColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
