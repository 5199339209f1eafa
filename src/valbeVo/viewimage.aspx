<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.viewimage" %>
<html>
<head><title>View image</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblImage" runat="server"></asp:Label><br>
<asp:Image id="imgView" runat="server"></asp:Image>
</form>
</body>
</html>
