<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.carforumarchives" %>
<html>
<head><title>Car forum archives</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1>Car forum archives</h1>
<asp:HyperLink id="hlinkCurrentForum" runat="server" NavigateUrl="car_forum.aspx">Current forum</asp:HyperLink>
<asp:HyperLink id="hlinkArchives" runat="server" NavigateUrl="carforumarchives.aspx">Archives</asp:HyperLink><br>
<asp:ValidationSummary id="valscarforumarchives" runat="server"></asp:ValidationSummary>
Year: <asp:DropDownList id="ddlYear" runat="server"></asp:DropDownList>
<asp:RequiredFieldValidator id="valrYear" runat="server" ControlToValidate="ddlYear" InitialValue="0" ErrorMessage="Please select the year">*</asp:RequiredFieldValidator>
Month: <asp:DropDownList id="ddlMonth" runat="server">
<asp:ListItem Value="0">Select</asp:ListItem>
<asp:ListItem Value="1">January</asp:ListItem>
<asp:ListItem Value="2">February</asp:ListItem>
<asp:ListItem Value="3">March</asp:ListItem>
<asp:ListItem Value="4">April</asp:ListItem>
<asp:ListItem Value="5">May</asp:ListItem>
<asp:ListItem Value="6">June</asp:ListItem>
<asp:ListItem Value="7">July</asp:ListItem>
<asp:ListItem Value="8">August</asp:ListItem>
<asp:ListItem Value="9">September</asp:ListItem>
<asp:ListItem Value="10">October</asp:ListItem>
<asp:ListItem Value="11">November</asp:ListItem>
<asp:ListItem Value="12">December</asp:ListItem>
</asp:DropDownList>
<asp:RequiredFieldValidator id="valrMonth" runat="server" ControlToValidate="ddlMonth" InitialValue="0" ErrorMessage="Please select the month">*</asp:RequiredFieldValidator>
<asp:ImageButton id="ibtnGo" runat="server" AlternateText="Go"></asp:ImageButton><br>
<asp:Label id="lblStatusMessage" runat="server" Visible="false">There are no forum topics in this month</asp:Label>
<asp:Repeater id="rptForums" runat="server">
<ItemTemplate>
<h2><%# DataBinder.Eval(Container.DataItem, "vcCatName") %></h2>
<asp:DataGrid id="dgForums" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:TemplateColumn HeaderText="Forum">
<ItemTemplate><asp:HyperLink id="hlinkForum" runat="server" NavigateUrl='<%# "car_viewforum.aspx?forumid=" + DataBinder.Eval(Container.DataItem, "intForumPostId") + "&arch=1&intYear=" + DataBinder.Eval(Container.DataItem, "intYear") + "&intMonth=" + DataBinder.Eval(Container.DataItem, "intMonth") %>' Text='<%# DataBinder.Eval(Container.DataItem, "vcPostTitle") %>'></asp:HyperLink></ItemTemplate>
</asp:TemplateColumn>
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
