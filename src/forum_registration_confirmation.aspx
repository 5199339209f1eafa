<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.forum_registration_confirmation" %>
<html>
<head><title>Forum registration</title></head>
<body>
<p>Thank you for registering for the car forum. <a href="forum_login.aspx">Sign in</a></p>
</body>
</html>
