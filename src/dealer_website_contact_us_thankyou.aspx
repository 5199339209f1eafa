<%@ Page Language="C#" %>
<html>
<head><title>Contact us</title></head>
<body>
<h1>Thank you</h1>
Your message has been sent to the dealer.<br>
<a href="dealer_website.aspx">Back to the dealer's web site</a>
</body>
</html>
