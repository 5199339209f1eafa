<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.preview_site" %>
<html>
<head><title>My web site: preview</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1>My web site: preview</h1>
<a href="dealer_website.aspx">View my web site</a> <a href="content_management.aspx">Edit content</a><br>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Publish"></asp:ImageButton>
</form>
</body>
</html>
