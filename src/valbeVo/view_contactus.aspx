<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.view_contactus" %>
<html>
<head><title>View contact</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1><asp:Label id="lblTitle" runat="server">Contact</asp:Label></h1>
<asp:Label id="lblCName" runat="server"></asp:Label>
Name: <asp:Label id="lblName" runat="server"></asp:Label><br>
State: <asp:Label id="lblState" runat="server"></asp:Label><br>
Phone: <asp:Label id="lblPhone" runat="server"></asp:Label><br>
E-mail: <asp:Label id="lblEmail" runat="server"></asp:Label><br>
Fax: <asp:Label id="lblFax" runat="server"></asp:Label><br>
Comments: <asp:Label id="lblComments" runat="server"></asp:Label><br>
<a href="Contactus.aspx">Back</a>
</form>
</body>
</html>
