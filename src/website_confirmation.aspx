<%@ Page Language="C#" %>
<html>
<head><title>My web site</title></head>
<body>
<h1>My web site</h1>
Your web site has been saved.<br>
<a href="dealer_website.aspx">View my web site</a>
</body>
</html>
