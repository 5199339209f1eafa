<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.dealers_update_community_profile_confirmation" %>
<%@ Register TagPrefix="uc1" TagName="toppart_dealers" Src="toppart_dealers.ascx" %>
<html>
<head><title>Community profile updated</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:toppart_dealers id="toppart_dealers1" runat="server"></uc1:toppart_dealers>
<h1>Community profile updated</h1>
Your community profile has been updated.<br>
<a href="dealers_update_business_profile.aspx?type=nav">Business profile</a>
</form>
</body>
</html>
