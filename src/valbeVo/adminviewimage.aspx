<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.adminviewimage" %>
<html>
<head><title>View image</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1 id="PageCaption" runat="server"></h1>
<table>
<tr id="logoImg" runat="server"><td>Vintage Car Hub</td></tr>
<tr id="lblTitle" runat="server"><td><asp:Label id="lblImage" runat="server"></asp:Label></td></tr>
<tr><td><asp:Image id="imgView" runat="server"></asp:Image></td></tr>
<tr id="lnkClose" runat="server"><td id="lnkCloseWin" runat="server"><a href="javascript:window.close();">Close window</a></td></tr>
</table>
</form>
</body>
</html>
