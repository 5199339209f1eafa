<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.viewforum" %>
<html>
<head><title>Forum topics</title></head>
<body>
<form id="Form1" method="post" runat="server">
<a href="forum_moderation.aspx?nav=FMS">Forums</a><br>
<asp:Label id="lblMessage" runat="server"></asp:Label>
<asp:Label id="lblStatusMessage" runat="server" Visible="false">There are no topics in this forum</asp:Label>
<asp:DataGrid id="dgForum" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:TemplateColumn HeaderText="Topic">
<ItemTemplate><asp:HyperLink id="hlinkTopic" runat="server" NavigateUrl='<%# "viewtopic.aspx?topicid=" + DataBinder.Eval(Container.DataItem, "intForumTopicId") %>' Text='<%# DataBinder.Eval(Container.DataItem, "vcTopic") %>'></asp:HyperLink></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtTopic" runat="server" MaxLength="100" Text='<%# DataBinder.Eval(Container.DataItem, "vcTopic") %>'></asp:TextBox></EditItemTemplate>
</asp:TemplateColumn>
<asp:BoundColumn DataField="vcName" HeaderText="Started by" ReadOnly="true"></asp:BoundColumn>
<asp:BoundColumn DataField="intReplies" HeaderText="Replies" ReadOnly="true"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="Edit">
<ItemTemplate><asp:Button id="btnEdit" runat="server" CommandName="Edit" Text="Edit"></asp:Button></ItemTemplate>
<EditItemTemplate><asp:Button id="btnUpdate" runat="server" CommandName="Update" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "intForumTopicId") %>' Text="Update"></asp:Button>
<asp:Button id="btnCancel" runat="server" CommandName="Cancel" Text="Cancel"></asp:Button></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="Delete">
<ItemTemplate><asp:ImageButton id="ibtnDelete" runat="server" CommandName="Delete" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "intForumTopicId") %>' ImageUrl="../images/blank.gif" AlternateText="Delete"></asp:ImageButton></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
