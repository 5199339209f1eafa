<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc1" TagName="toppart_dealers" Src="toppart_dealers.ascx" %>
<html>
<head><title>My web site</title></head>
<body>
<uc1:toppart_dealers id="toppart_dealers1" runat="server"></uc1:toppart_dealers>
<h1>My web site</h1>
Your web site has been saved.<br>
<a href="dealer_website.aspx">View my web site</a>
</body>
</html>
