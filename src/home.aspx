<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc1" TagName="LeftPart_homeNew" Src="LeftPart_homeNew.ascx" %>
<%@ Register TagPrefix="uc1" TagName="Bottom" Src="Bottom.ascx" %>
<html>
<head><title>Vintage Car Hub</title></head>
<body>
<form id="Form1" method="post" runat="server">
<a href="advanced_search.aspx">Search cars</a> | <a href="parts.aspx">Parts</a> | <a href="post_ad.aspx">Post an ad</a> | <a href="Classic_Car_Price_Guide.aspx">Valuation guide</a> | <a href="dealers.aspx">Dealers</a> | <a href="car_forum.aspx">Forum</a> | <a href="car_clubs.aspx">Clubs</a> | <a href="events_calendar.aspx?type=1">Events</a> | <a href="members.aspx">Members</a> | <a href="sitemap.aspx">Site map</a><br>
<uc1:LeftPart_homeNew id="LeftPart_homeNew1" runat="server"></uc1:LeftPart_homeNew>
<uc1:Bottom id="Bottom1" runat="server"></uc1:Bottom>
</form>
</body>
</html>
