<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.dealers_my_account" %>
<%@ Register TagPrefix="uc1" TagName="toppart_dealers" Src="toppart_dealers.ascx" %>
<%@ Register TagPrefix="uc1" TagName="rightbannerad" Src="rightbannerad.ascx" %>
<html>
<head><title>My account</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:toppart_dealers id="toppart_dealers1" runat="server"></uc1:toppart_dealers>
<h1>My account</h1>
<a href="dealers_console.aspx">Dealer console</a><br>
<a href="dealers_our_ads.aspx">Our ads</a><br>
<a href="dealers_my_inventory.aspx">My inventory</a><br>
<a href="dealers_update_profile.aspx">My profile</a><br>
<a href="dealers_my_messagecenter.aspx">Message center</a><br>
<a href="manage_website.aspx">My web site</a><br>
<uc1:rightbannerad id="Rightbannerad1" runat="server"></uc1:rightbannerad>
</form>
</body>
</html>
