<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.dealers_search_result" %>
<%@ Register TagPrefix="uc1" TagName="rightbannerad" Src="rightbannerad.ascx" %>
<html>
<head><title>Dealer search results</title></head>
<body>
<form id="Form1" method="post" runat="server">
<input type="hidden" id="hdnFeaturedDealers_SortOn" runat="server"><input type="hidden" id="hdnFeaturedDealers_SortOrder" runat="server">
<input type="hidden" id="hdnAllDealers_SortOn" runat="server"><input type="hidden" id="hdnAllDealers_SortOrder" runat="server">
<h2>Featured dealers</h2>
<asp:DataGrid id="dgDealers" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:TemplateColumn>
<HeaderTemplate><asp:LinkButton id="lbtnDealerName" runat="server" OnClick="Sort_Name" CausesValidation="false">Dealer</asp:LinkButton></HeaderTemplate>
<ItemTemplate><asp:Label id="lblID" runat="server" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem, "intMemberId") %>'></asp:Label><asp:Label id="lblType" runat="server" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem, "cUserType") %>'></asp:Label><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcCompanyName").ToString()) %>
<asp:HyperLink id="hlnkViewInventory" runat="server"></asp:HyperLink></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn>
<HeaderTemplate><asp:LinkButton id="lbtnSpecilaity" runat="server" OnClick="Sort_Specilaity" CausesValidation="false">Specialty</asp:LinkButton></HeaderTemplate>
<ItemTemplate><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcName").ToString()) %></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn>
<HeaderTemplate><asp:LinkButton id="lbtnState" runat="server" OnClick="Sort_State" CausesValidation="false">State</asp:LinkButton></HeaderTemplate>
<ItemTemplate><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcCity").ToString()) %> <%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcState").ToString()) %></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="About us">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "vcAboutUs") %>
<asp:HyperLink id="hlnkMore" runat="server" Text="More" NavigateUrl='<%# "dealer_details.aspx?prfid=" + DataBinder.Eval(Container.DataItem, "intMemberId") %>'></asp:HyperLink><img id="imgMoreDealersLink" runat="server" src="images/blank.gif"></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:DataGrid id="dgDealers1" runat="server"></asp:DataGrid>
<h2>All dealers</h2>
<asp:DataGrid id="dgAllDealers" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:TemplateColumn>
<HeaderTemplate><asp:LinkButton id="lbtnDealersName" runat="server" OnClick="SortName" CausesValidation="false">Dealer</asp:LinkButton></HeaderTemplate>
<ItemTemplate><asp:Label id="lblID" runat="server" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem, "intMemberId") %>'></asp:Label><asp:Label id="lblType" runat="server" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem, "cUserType") %>'></asp:Label><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcCompanyName").ToString()) %>
<asp:HyperLink id="hlnkViewInventory" runat="server"></asp:HyperLink></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn>
<HeaderTemplate><asp:LinkButton id="lbtnSpecial" runat="server" OnClick="SortSpecial" CausesValidation="false">Specialty</asp:LinkButton></HeaderTemplate>
<ItemTemplate><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcName").ToString()) %></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn>
<HeaderTemplate><asp:LinkButton id="lbtnStates" runat="server" OnClick="SortState" CausesValidation="false">State</asp:LinkButton></HeaderTemplate>
<ItemTemplate><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcCity").ToString()) %> <%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcState").ToString()) %></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="About us">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "vcAboutUs") %>
<asp:HyperLink id="hlnkMore" runat="server" Text="More" NavigateUrl='<%# "dealer_details.aspx?prfid=" + DataBinder.Eval(Container.DataItem, "intMemberId") %>'></asp:HyperLink><img id="imgMoreDealersLink" runat="server" src="images/blank.gif"></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:DataGrid id="dgAllDealers1" runat="server"></asp:DataGrid>
<uc1:rightbannerad id="Rightbannerad1" runat="server"></uc1:rightbannerad>
</form>
</body>
</html>
