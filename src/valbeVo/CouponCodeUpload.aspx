<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.valbeVo.CouponCodeUpload" %>
<html>
<head><title>Upload coupon codes</title></head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
Excel file (.xls): <input id="uploadCoupons" type="file" runat="server"><br>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Upload"></asp:ImageButton>
<asp:DataGrid id="dgCouponCodes" runat="server" AutoGenerateColumns="true"></asp:DataGrid>
</form>
</body>
</html>
