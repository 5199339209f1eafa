<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.save_search_confirmation" %>
<%@ Register TagPrefix="uc1" TagName="toppart_members" Src="toppart_members.ascx" %>
<html>
<head><title>Search saved</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:toppart_members id="toppart_members1" runat="server"></uc1:toppart_members>
<h1>Your search has been saved</h1>
<a href="members_my_saved_searches.aspx">My saved searches</a>
</form>
</body>
</html>
