<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.sitemap" %>
<html>
<head><title>sitemap</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1>sitemap</h1>
<a href="home.aspx">Home</a><br>
Vehicles: <a href="advanced_search.aspx">Advanced search</a> <a href="vehicle_locator.aspx">Vehicle locator</a> <a href="browse_cars.aspx">Browse cars</a><br>
<a href="parts.aspx">Parts</a><br>
<a href="post_ad.aspx">Post an ad</a><br>
<a href="Classic_Car_Price_Guide.aspx">Valuation guide</a><br>
<a href="dealers.aspx">Dealers</a><br>
Forum: <a href="car_forum.aspx">Car forum</a> <a href="forum_login.aspx">Forum sign in</a> <a href="forum_registration.aspx">Forum registration</a><br>
Clubs: <a href="car_clubs.aspx">Car clubs</a> <a href="featured_clubs.aspx">Featured clubs</a> <a href="1CAR_Clubs.aspx">1CAR clubs</a> <a href="submit_car_club.aspx">Submit a club</a><br>
Events: <a href="events_calendar.aspx?type=1">Events calendar</a> <a href="submit_event.aspx">Submit an event</a><br>
Members: <a href="members.aspx">Member sign in</a> <a href="members_registration.aspx">Member sign up</a><br>
<a href="dealer_registration.aspx">Dealer sign up</a><br>
<a href="contact_us.aspx">Contact us</a><br>
<a href="report_a_bug.aspx">Report a bug</a><br>
<a href="testimonials.aspx">Testimonials</a><br>
<a href="tell_a_friend.aspx">Tell a friend</a>
</form>
</body>
</html>
