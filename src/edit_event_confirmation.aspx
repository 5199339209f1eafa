<%@ Page Language="C#" %>
<html>
<head><title>Event updated</title></head>
<body>
<h1>Your event has been updated.</h1>
<a href="events_calendar.aspx?type=1">Back to the events calendar</a>
</body>
</html>
