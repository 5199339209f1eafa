<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.car_viewforum" %>
<html>
<head><title>Forum topics</title></head>
<body>
<form id="Form1" method="post" runat="server">
<a href="car_forum.aspx">Car forum</a>
<asp:ImageButton id="ibtnNewTopic" runat="server" AlternateText="New topic"></asp:ImageButton><br>
<asp:Label id="lblStatusMessage" runat="server" Visible="false">There are no topics in this forum</asp:Label>
<asp:DataGrid id="dgForum" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:TemplateColumn HeaderText="Topic">
<ItemTemplate><asp:HyperLink id="hlinkTopic" runat="server" NavigateUrl='<%# "car_viewtopic.aspx?forumid=" + DataBinder.Eval(Container.DataItem, "intForumPostId") + "&topicid=" + DataBinder.Eval(Container.DataItem, "intForumTopicId") %>' Text='<%# DataBinder.Eval(Container.DataItem, "vcTopic") %>'></asp:HyperLink></ItemTemplate>
</asp:TemplateColumn>
<asp:BoundColumn DataField="vcName" HeaderText="Started by"></asp:BoundColumn>
<asp:BoundColumn DataField="intReplies" HeaderText="Replies"></asp:BoundColumn>
<asp:BoundColumn DataField="intViews" HeaderText="Views"></asp:BoundColumn>
<asp:BoundColumn DataField="dtLastDate" HeaderText="Last post"></asp:BoundColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
