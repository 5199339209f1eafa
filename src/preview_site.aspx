<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.preview_site" %>
<%@ Register TagPrefix="uc1" TagName="toppart_dealers" Src="toppart_dealers.ascx" %>
<html>
<head><title>My web site: preview</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:toppart_dealers id="toppart_dealers1" runat="server"></uc1:toppart_dealers>
<h1>My web site: preview</h1>
<a href="dealer_website.aspx">View my web site</a> <a href="content_management.aspx">Edit content</a><br>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Publish"></asp:ImageButton>
</form>
</body>
</html>
