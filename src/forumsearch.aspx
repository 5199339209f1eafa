<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.forumsearch" %>
<html>
<head><title>Forum search</title></head>
<body>
<form id="Form1" method="post" runat="server">
<a href="car_forum.aspx">Car forum</a><br>
Keyword: <asp:TextBox id="txtKeyword" runat="server" MaxLength="100"></asp:TextBox><br>
Member: <asp:TextBox id="txtMember" runat="server" MaxLength="100"></asp:TextBox><br>
Category: <asp:DropDownList id="ddlCategory" runat="server" AutoPostBack="true" DataTextField="vcCatName" DataValueField="intCatId"></asp:DropDownList><br>
Forum: <asp:DropDownList id="ddlForum" runat="server" DataTextField="vcPostTitle" DataValueField="intForumPostId"></asp:DropDownList><br>
<asp:ImageButton id="ibtnSearch" runat="server" AlternateText="Search"></asp:ImageButton><br>
<asp:Label id="lblStatusMessage" runat="server" Visible="false">No topics found</asp:Label>
<asp:DataGrid id="dgSearchResults" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:TemplateColumn HeaderText="Topic">
<ItemTemplate><asp:HyperLink id="hlinkTopic" runat="server" NavigateUrl='<%# "car_viewtopic.aspx?forumid=" + DataBinder.Eval(Container.DataItem, "intForumPostId") + "&topicid=" + DataBinder.Eval(Container.DataItem, "intForumTopicId") %>' Text='<%# DataBinder.Eval(Container.DataItem, "vcTopic") %>'></asp:HyperLink></ItemTemplate>
</asp:TemplateColumn>
<asp:BoundColumn DataField="vcCatName" HeaderText="Category"></asp:BoundColumn>
<asp:BoundColumn DataField="vcPostTitle" HeaderText="Forum"></asp:BoundColumn>
<asp:BoundColumn DataField="vcName" HeaderText="Started by"></asp:BoundColumn>
<asp:BoundColumn DataField="intReplies" HeaderText="Replies"></asp:BoundColumn>
<asp:BoundColumn DataField="dtDate" HeaderText="Posted"></asp:BoundColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
