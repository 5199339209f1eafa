<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.valbeVo.clubs_referral_memberslist" %>
<html>
<head><title>Club referral members</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblMessage" runat="server"></asp:Label>
<asp:DataGrid id="dgMembers" runat="server" AutoGenerateColumns="true" AllowPaging="true" PageSize="10"></asp:DataGrid>
</form>
</body>
</html>
