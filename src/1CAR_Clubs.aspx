<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic._1car_clubs" %>
<html>
<head><title>Car clubs</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1>Car clubs</h1>
<a href="car_clubs.aspx">Find a car club</a><br>
<a href="featured_clubs.aspx">Featured car clubs</a><br>
<a href="submit_car_club.aspx">Submit your car club</a>
</form>
</body>
</html>
