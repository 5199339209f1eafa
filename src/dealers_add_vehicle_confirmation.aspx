<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.dealers_add_vehicle_confirmation" %>
<%@ Register TagPrefix="uc1" TagName="toppart_dealers" Src="toppart_dealers.ascx" %>
<%@ Register TagPrefix="uc1" TagName="rightbannerad" Src="rightbannerad.ascx" %>
<html>
<head><title>Vehicle added</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:toppart_dealers id="toppart_dealers1" runat="server"></uc1:toppart_dealers>
<h1>Vehicle added</h1>
Your vehicle has been added to your inventory.<br>
<a href="dealers_my_inventory.aspx">My inventory</a>
<uc1:rightbannerad id="Rightbannerad1" runat="server"></uc1:rightbannerad>
</form>
</body>
</html>
