<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.save_search_confirmation" %>
<html>
<head><title>Search saved</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1>Your search has been saved</h1>
<a href="members_my_saved_searches.aspx">My saved searches</a>
</form>
</body>
</html>
