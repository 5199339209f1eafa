<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.search_results" %>
<html>
<head><title><%= strTitle %></title>
<meta name="description" content="<%= strDesc %>">
<meta name="keywords" content="<%= strKeyword %>">
</head>
<body>
<form id="Form1" method="post" runat="server">
<h1><%= strHead %></h1>
<p><%= strText %></p>
<asp:Label id="Label1" runat="server"></asp:Label>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
<input type="hidden" id="hdnSort" runat="server"><input type="hidden" id="hdnSortOrder" runat="server">
Sort by: <asp:LinkButton id="lnkYear" runat="server" CausesValidation="false">Year</asp:LinkButton>
<asp:LinkButton id="lnkMake" runat="server" CausesValidation="false">Make</asp:LinkButton>
<asp:LinkButton id="lnkModel" runat="server" CausesValidation="false">Model</asp:LinkButton>
<asp:LinkButton id="lnkPrice" runat="server" CausesValidation="false">Price</asp:LinkButton>
<asp:LinkButton id="lnkLocation" runat="server" CausesValidation="false">Location</asp:LinkButton>
<asp:LinkButton id="lnkDate" runat="server" CausesValidation="false">Listed</asp:LinkButton>
<asp:DataGrid id="dgSearch" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:TemplateColumn HeaderText="Ad">
<ItemTemplate><a href='search_results_details.aspx?type=cnt&aid=<%# DataBinder.Eval(Container.DataItem, "intAdTitle") %>'><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcTitle").ToString()) %></a><input type="hidden" id="hid_intAdStatus" runat="server" value='<%# DataBinder.Eval(Container.DataItem, "intStatus") %>'></ItemTemplate>
</asp:TemplateColumn>
<asp:BoundColumn DataField="vcYear" HeaderText="Year"></asp:BoundColumn>
<asp:BoundColumn DataField="intAdType" HeaderText="Type"></asp:BoundColumn>
<asp:BoundColumn DataField="mPrice" HeaderText="Price"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="">
<ItemTemplate><asp:Label id="lblPrice" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "mPrice") %>'></asp:Label></ItemTemplate>
</asp:TemplateColumn>
<asp:BoundColumn DataField="vcMake2" HeaderText="Make"></asp:BoundColumn>
<asp:BoundColumn DataField="vcModel2" HeaderText="Model"></asp:BoundColumn>
<asp:BoundColumn DataField="vcState1" HeaderText="Location"></asp:BoundColumn>
<asp:BoundColumn DataField="dtDate1" HeaderText="Listed" DataFormatString="{0:d}"></asp:BoundColumn>
</Columns>
</asp:DataGrid>
Save this search as: <asp:TextBox id="txtSearchName" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlSearchName" runat="server" ControlToValidate="txtSearchName" ErrorMessage="Enter a name for the search">*</asp:RequiredFieldValidator>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Save search"></asp:ImageButton>
<asp:ImageButton id="ibtnUpdate" runat="server" AlternateText="Update search"></asp:ImageButton>
</form>
</body>
</html>
