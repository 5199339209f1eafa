<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.parts_search_results" %>
<html>
<head><title>Parts search results</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1>Parts search results</h1>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
<input type="hidden" id="hdnSort" runat="server"><input type="hidden" id="hdnSortOrder" runat="server">
<asp:DataGrid id="dgSearch" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:TemplateColumn>
<HeaderTemplate><asp:LinkButton id="lbnSortType" runat="server" OnClick="Sort_Type" CausesValidation="false">Part</asp:LinkButton> <asp:LinkButton id="lbnSortCategory" runat="server" OnClick="Sort_Category" CausesValidation="false">Category</asp:LinkButton></HeaderTemplate>
<ItemTemplate><a href='parts_details.aspx?aid=<%# DataBinder.Eval(Container.DataItem, "intAdTitle") %>'><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcTitle").ToString()) %></a> <%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcPartName").ToString()) %> <%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcCategory").ToString()) %><input type="hidden" id="hid_intAdStatus" runat="server" value='<%# DataBinder.Eval(Container.DataItem, "intStatus") %>'></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn>
<HeaderTemplate><asp:LinkButton id="lbnSortYear" runat="server" OnClick="Sort_Year" CausesValidation="false">Year</asp:LinkButton> <asp:LinkButton id="lbnSortMake" runat="server" OnClick="Sort_Make" CausesValidation="false">Make</asp:LinkButton> <asp:LinkButton id="lbnSortModel" runat="server" OnClick="Sort_Model" CausesValidation="false">Model</asp:LinkButton></HeaderTemplate>
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "vcYear") %> <%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcMake2").ToString()) %> <%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcModel2").ToString()) %></ItemTemplate>
</asp:TemplateColumn>
<asp:BoundColumn DataField="intAdType" HeaderText="Type"></asp:BoundColumn>
<asp:BoundColumn DataField="mPrice" HeaderText="Price"></asp:BoundColumn>
<asp:TemplateColumn>
<HeaderTemplate><asp:LinkButton id="lbnSortPrice" runat="server" OnClick="Sort_Price" CausesValidation="false">Price</asp:LinkButton></HeaderTemplate>
<ItemTemplate><asp:Label id="lblPrice" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "mPrice") %>'></asp:Label></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn>
<HeaderTemplate><asp:LinkButton id="lbnSortLocation" runat="server" OnClick="Sort_Location" CausesValidation="false">Location</asp:LinkButton></HeaderTemplate>
<ItemTemplate><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcState1").ToString()) %></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn>
<HeaderTemplate><asp:LinkButton id="lbnSortListed" runat="server" OnClick="Sort_Listed" CausesValidation="false">Listed</asp:LinkButton></HeaderTemplate>
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "dtDate1", "{0:d}") %></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
Save this search as: <asp:TextBox id="txtSearchName" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlSearchName" runat="server" ControlToValidate="txtSearchName" ErrorMessage="Enter a name for the search">*</asp:RequiredFieldValidator>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Save search"></asp:ImageButton>
<asp:ImageButton id="ibtnUpdate" runat="server" AlternateText="Update search"></asp:ImageButton>
</form>
</body>
</html>
