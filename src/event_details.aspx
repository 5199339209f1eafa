<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.event_details" %>
<html>
<head><title>Event details</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblMsg" runat="server"></asp:Label>
<h1><asp:Label id="lblEventName" runat="server"></asp:Label></h1>
Type: <asp:Label id="lblEventType" runat="server"></asp:Label><br>
Dates: <asp:Label id="lblDates" runat="server"></asp:Label><br>
<asp:Image id="imgEvent" runat="server"></asp:Image><br>
Venue: <asp:Label id="lblAddress1" runat="server"></asp:Label> <asp:Label id="lblAddress2" runat="server"></asp:Label><br>
<asp:Label id="lblCity" runat="server"></asp:Label> <asp:Label id="lblState" runat="server"></asp:Label> <asp:Label id="lblZipCode" runat="server"></asp:Label><br>
Contact: <asp:Label id="lblContact" runat="server"></asp:Label><br>
Phone: <asp:Label id="lblPhone" runat="server"></asp:Label> Fax: <asp:Label id="lblFax" runat="server"></asp:Label><br>
Website: <asp:Label id="lblWebsite" runat="server"></asp:Label><br>
<asp:Label id="lblEventDetails" runat="server"></asp:Label><br>
<a href="events_calendar.aspx?type=1">Events calendar</a>
</form>
</body>
</html>
