<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.CouponCodes_list" %>
<html>
<head><title>Coupon codes</title></head>
<body>
<form id="Form1" method="post" runat="server">
<a href="CouponCodeUpload.aspx?nav=CCM">Upload coupon codes</a><br>
<asp:Label id="lblMessage" runat="server"></asp:Label>
<asp:DataGrid id="dgCouponCodes" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:BoundColumn DataField="vcCouponCode" HeaderText="Coupon code"></asp:BoundColumn>
<asp:BoundColumn DataField="smValue" HeaderText="Value"></asp:BoundColumn>
<asp:BoundColumn DataField="dtExpDate" HeaderText="Expires" DataFormatString="{0:d}"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="Delete">
<ItemTemplate><asp:ImageButton id="ibtnDelete" runat="server" CommandName="Delete" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "vcCouponCode") %>' ImageUrl="../images/blank.gif" AlternateText="Delete"></asp:ImageButton></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
