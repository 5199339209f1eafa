<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.car_forum" %>
<html>
<head><title>Car forum</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1>Car forum</h1>
<asp:HyperLink id="hlinkCurrentForum" runat="server" NavigateUrl="car_forum.aspx">Current forum</asp:HyperLink>
<asp:HyperLink id="hlinkArchives" runat="server" NavigateUrl="carforumarchives.aspx">Archives</asp:HyperLink>
<a href="forumsearch.aspx">Search</a><br>
<asp:Label id="lblStatusMessage" runat="server" Visible="false">There are no forums</asp:Label>
<asp:Repeater id="rptForums" runat="server">
<ItemTemplate>
<h2><%# DataBinder.Eval(Container.DataItem, "vcCatName") %></h2>
<asp:DataGrid id="dgForums" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:HyperLinkColumn HeaderText="Forum" DataTextField="vcPostTitle" DataNavigateUrlField="intForumPostId" DataNavigateUrlFormatString="car_viewforum.aspx?forumid={0}"></asp:HyperLinkColumn>
<asp:BoundColumn DataField="vcPostDesc" HeaderText="Description"></asp:BoundColumn>
<asp:BoundColumn DataField="intTopics" HeaderText="Topics"></asp:BoundColumn>
<asp:BoundColumn DataField="intPosts" HeaderText="Posts"></asp:BoundColumn>
<asp:BoundColumn DataField="dtLastPost" HeaderText="Last post"></asp:BoundColumn>
</Columns>
</asp:DataGrid>
</ItemTemplate>
</asp:Repeater>
</form>
</body>
</html>
