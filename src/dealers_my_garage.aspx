<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.dealers_my_garage" %>
<%@ Register TagPrefix="uc1" TagName="toppart_dealers" Src="toppart_dealers.ascx" %>
<html>
<head><title>My garage</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:toppart_dealers id="toppart_dealers1" runat="server"></uc1:toppart_dealers>
<h1>My garage</h1>
<input type="hidden" id="hdnSort" runat="server"><input type="hidden" id="hdnSortOrder" runat="server">
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
Sort by: <asp:LinkButton id="lnkYear" runat="server" OnClick="Sort_Year">Year</asp:LinkButton>
<asp:LinkButton id="lnkMake" runat="server" OnClick="Sort_Make">Make</asp:LinkButton>
<asp:LinkButton id="lnkModel" runat="server" OnClick="Sort_Model">Model</asp:LinkButton>
<asp:LinkButton id="lnkPrice" runat="server" OnClick="Sort_Price">Price</asp:LinkButton>
<asp:LinkButton id="lnkLocation" runat="server" OnClick="Sort_Location">Location</asp:LinkButton>
<asp:LinkButton id="lnkDate" runat="server" OnClick="Sort_Date">Date</asp:LinkButton>
<asp:DataGrid id="dgMyGarage" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:BoundColumn DataField="intAdTitle" HeaderText="Ad"></asp:BoundColumn>
<asp:BoundColumn DataField="intCommunity" HeaderText="Community value"></asp:BoundColumn>
<asp:BoundColumn DataField="intAdType" HeaderText="Type"></asp:BoundColumn>
<asp:BoundColumn DataField="mPrice" HeaderText="Price value"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="Vehicle">
<ItemTemplate><a href='search_results_details.aspx?aid=<%# DataBinder.Eval(Container.DataItem, "intAdTitle") %>'><%# DataBinder.Eval(Container.DataItem, "vcYear") %> <%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcMake2").ToString()) %> <%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcModel2").ToString()) %></a> <%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcState").ToString()) %></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="Price">
<ItemTemplate><asp:Label id="lblPrice" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "mPrice", "{0:c}") %>'></asp:Label></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="Show in community">
<ItemTemplate><asp:CheckBox id="chkCommunity" runat="server" AutoPostBack="true" OnCheckedChanged="Check_Clicked"></asp:CheckBox></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="Delete">
<ItemTemplate><asp:LinkButton id="lbnDelete" runat="server" CommandName="Delete" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "intAdTitle") %>'>Delete</asp:LinkButton></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:DataGrid id="dgMyGarage1" runat="server"></asp:DataGrid>
<asp:LinkButton id="lbnUpdateCommunity" runat="server">Update community display</asp:LinkButton>
</form>
</body>
</html>
