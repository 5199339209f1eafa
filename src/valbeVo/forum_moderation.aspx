<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.forum_moderation" %>
<html>
<head><title>Forum moderation</title></head>
<body>
<form id="Form1" method="post" runat="server">
<a href="addforum.aspx">Add forum</a>
<a href="forum_category.aspx">Categories</a><br>
Category: <asp:DropDownList id="ddlCategory" runat="server" AutoPostBack="true" DataTextField="vcCatName" DataValueField="intCatId"></asp:DropDownList><br>
<asp:Label id="lblMessage" runat="server"></asp:Label>
<asp:DataGrid id="dgForums" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:BoundColumn DataField="vcCatName" HeaderText="Category"></asp:BoundColumn>
<asp:HyperLinkColumn HeaderText="Forum" DataTextField="vcPostTitle" DataNavigateUrlField="intForumPostId" DataNavigateUrlFormatString="viewforum.aspx?forumid={0}"></asp:HyperLinkColumn>
<asp:BoundColumn DataField="vcPostDesc" HeaderText="Description"></asp:BoundColumn>
<asp:HyperLinkColumn Text="Edit" DataNavigateUrlField="intForumPostId" DataNavigateUrlFormatString="edit_forum.aspx?intforumid={0}"></asp:HyperLinkColumn>
<asp:TemplateColumn HeaderText="Delete">
<ItemTemplate><asp:ImageButton id="ibtnDelete" runat="server" CommandName="Delete" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "intForumPostId") %>' ImageUrl="../images/blank.gif" AlternateText="Delete"></asp:ImageButton></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
