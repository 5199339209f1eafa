<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.valbeVo.view_testimonial" %>
<html>
<head><title>View testimonial</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblMsg" runat="server"></asp:Label><br>
Name: <asp:Label id="lblName" runat="server"></asp:Label><br>
Location: <asp:Label id="lblLocation" runat="server"></asp:Label><br>
Date: <asp:Label id="lblDate" runat="server"></asp:Label><br>
Description: <asp:Label id="lblDescription" runat="server"></asp:Label>
</form>
</body>
</html>
