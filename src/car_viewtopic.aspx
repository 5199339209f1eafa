<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.car_viewtopic" %>
<html>
<head><title>Forum topic</title></head>
<body>
<form id="Form1" method="post" runat="server">
<a href="car_forum.aspx">Car forum</a>
<asp:ImageButton id="ibtnNewTopic" runat="server" AlternateText="New topic"></asp:ImageButton>
<asp:ImageButton id="ibtnPostReply" runat="server" AlternateText="Post reply"></asp:ImageButton><br>
<asp:Label id="lblMessage" runat="server"></asp:Label>
<asp:DataGrid id="dgForumTopic" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="vcName" HeaderText="Author"></asp:BoundColumn>
<asp:BoundColumn DataField="dtDate" HeaderText="Posted"></asp:BoundColumn>
<asp:BoundColumn DataField="vcReply" HeaderText="Message"></asp:BoundColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
