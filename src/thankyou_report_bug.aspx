<%@ Page Language="C#" %>
<html>
<head><title>Report a bug</title></head>
<body>
<p>Thank you for reporting the bug. We will fix it as soon as possible.</p>
<a href="default.aspx">Home</a>
</body>
</html>
