<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.edit_event" %>
<html>
<head><title>Edit event</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Submit"></asp:ImageButton>
</form>
</body>
</html>
