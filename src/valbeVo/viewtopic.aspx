<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.viewtopic" %>
<html>
<head><title>Topic messages</title></head>
<body>
<form id="Form1" method="post" runat="server">
<a href="forum_moderation.aspx?nav=FMS">Forums</a><br>
<asp:Label id="lblMessage" runat="server"></asp:Label>
<asp:DataGrid id="dgForumTopic" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:BoundColumn DataField="vcName" HeaderText="Author" ReadOnly="true"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="Message">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "vcReply") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtReply" runat="server" TextMode="MultiLine" Text='<%# DataBinder.Eval(Container.DataItem, "vcReply") %>'></asp:TextBox></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="Edit">
<ItemTemplate><asp:Button id="btnEdit" runat="server" CommandName="Edit" Text="Edit"></asp:Button></ItemTemplate>
<EditItemTemplate><asp:Button id="btnUpdate" runat="server" CommandName="Update" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "intForumReplyId") %>' Text="Update"></asp:Button>
<asp:Button id="btnCancel" runat="server" CommandName="Cancel" Text="Cancel"></asp:Button></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="Delete">
<ItemTemplate><asp:ImageButton id="ibtnDelete" runat="server" CommandName="Delete" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "intForumReplyId") %>' ImageUrl="../images/blank.gif" AlternateText="Delete"></asp:ImageButton></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
