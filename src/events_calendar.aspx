<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.events_calendar" %>
<html>
<head><title><%= strTitle %></title><meta name="description" content="<%= strDesc %>"><meta name="keywords" content="<%= strKeyword %>"></head>
<body>
<form id="Form1" method="post" runat="server">
<input type="hidden" id="hdnSort" runat="server"><input type="hidden" id="hdnSortOrder" runat="server">
<input type="hidden" id="hid_IsType_Changed" runat="server"><input type="hidden" id="hid_Sort_By" runat="server">
<h1><%= strHead %></h1>
<p><%= strTextData %></p>
Type: <asp:DropDownList id="drpType" runat="server">
<asp:ListItem Value="0">Event Type</asp:ListItem>
<asp:ListItem Value="1">Car Shows</asp:ListItem>
<asp:ListItem Value="2">Charity Car Donation</asp:ListItem>
<asp:ListItem Value="3">Car Auctions</asp:ListItem>
</asp:DropDownList>
Month: <asp:DropDownList id="ddlMonth" runat="server">
<asp:ListItem Value="MM">MM</asp:ListItem>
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
Year: <asp:DropDownList id="ddlYear" runat="server"></asp:DropDownList>
State: <asp:DropDownList id="ddlState" runat="server"></asp:DropDownList>
<asp:ImageButton id="ibtnGo" runat="server" AlternateText="Go"></asp:ImageButton><br>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Submit an event"></asp:ImageButton>
<asp:HyperLink id="hlkImg" runat="server" NavigateUrl="submit_event.aspx">Submit an event</asp:HyperLink><br>
<asp:Label id="lblMsg" runat="server"></asp:Label>
<asp:DataGrid id="dgEvents" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:TemplateColumn>
<HeaderTemplate><asp:LinkButton id="lbtnTitle" runat="server" OnClick="SortUser_Click">Event</asp:LinkButton></HeaderTemplate>
<ItemTemplate><asp:HyperLink id="hlnkEvent" runat="server" NavigateUrl='<%# "event_details.aspx?id=" + DataBinder.Eval(Container.DataItem, "intEventId") %>'><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcTitle").ToString()) %></asp:HyperLink></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn>
<HeaderTemplate><asp:LinkButton id="lbtnStart" runat="server" OnClick="SortStartDate_Click">Starts</asp:LinkButton></HeaderTemplate>
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "vcStartDate") %></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn>
<HeaderTemplate><asp:LinkButton id="lbtnEnd" runat="server" OnClick="SortEndDate_Click">Ends</asp:LinkButton></HeaderTemplate>
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "vcEndDate") %></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn>
<HeaderTemplate><asp:LinkButton id="lbtnVenue" runat="server" OnClick="SortVenue_Click">Venue</asp:LinkButton></HeaderTemplate>
<ItemTemplate><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcVenueCity").ToString()) %> <%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcStateName").ToString()) %></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
