<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.dealers_our_ads" %>
<%@ Register TagPrefix="uc1" TagName="toppart_dealers" Src="toppart_dealers.ascx" %>
<html>
<head><title>Our ads</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:toppart_dealers id="toppart_dealers1" runat="server"></uc1:toppart_dealers>
<h1>Our ads</h1>
<input type="hidden" id="hdnSort" runat="server"><input type="hidden" id="hdnSortOrder" runat="server">
<input type="hidden" id="hid_Row_Count" runat="server"><input type="hidden" id="hidSold" runat="server">
<asp:Label id="lblQuickFind" runat="server">Quick find:</asp:Label> <asp:DropDownList id="ddlSearch" runat="server" AutoPostBack="true"></asp:DropDownList><br>
<asp:Label id="lblMessage" runat="server"></asp:Label>
<asp:DataGrid id="dgOurAds" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:BoundColumn DataField="intAdTitle" HeaderText="Ad"></asp:BoundColumn>
<asp:TemplateColumn>
<HeaderTemplate><asp:LinkButton id="lbnSortYear" runat="server" OnClick="Sort_Year">Year</asp:LinkButton> <asp:LinkButton id="lbnSortMake" runat="server" OnClick="Sort_Make">Make</asp:LinkButton> <asp:LinkButton id="lbnSortModel" runat="server" OnClick="Sort_Model">Model</asp:LinkButton></HeaderTemplate>
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "vcYear") %> <%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcMake2").ToString()) %> <%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcModel2").ToString()) %> - <%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcTitle").ToString()) %></ItemTemplate>
</asp:TemplateColumn>
<asp:BoundColumn DataField="intAdType" HeaderText="Type"></asp:BoundColumn>
<asp:TemplateColumn>
<HeaderTemplate><asp:LinkButton id="lbnSortPrice" runat="server" OnClick="Sort_Price">Price</asp:LinkButton></HeaderTemplate>
<ItemTemplate>Price: <asp:Label id="lblPrice" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "mPrice", "{0:c}") %>'></asp:Label> <input type="hidden" id="hid_intAdStatus" runat="server" value='<%# DataBinder.Eval(Container.DataItem, "intAdStatus") %>'> <asp:LinkButton id="lbnEdit" runat="server" CommandName="Edit">Edit</asp:LinkButton> Sold: <asp:CheckBox id="chkSold" runat="server" AutoPostBack="true" OnCheckedChanged="Check_Clicked"></asp:CheckBox> </ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn>
<HeaderTemplate><asp:LinkButton id="lbnSortDate" runat="server" OnClick="Sort_Date">Listed</asp:LinkButton> <asp:LinkButton id="lbnSortExpDate" runat="server" OnClick="Sort_ExpDate">Expires</asp:LinkButton></HeaderTemplate>
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "dtDate2", "{0:d}") %> <%# DataBinder.Eval(Container.DataItem, "exDate2", "{0:d}") %></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="Actions">
<ItemTemplate><asp:LinkButton id="lbnRenew" runat="server" CommandName="Renew">Renew</asp:LinkButton> <asp:LinkButton id="lbnDelete" runat="server" CommandName="Delete" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "intAdTitle") %>'>Delete</asp:LinkButton> <asp:LinkButton id="lbnSold" runat="server" CommandName="Sold">Mark checked as sold</asp:LinkButton></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
