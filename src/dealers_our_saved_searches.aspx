<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.dealers_our_saved_searches" %>
<%@ Register TagPrefix="uc1" TagName="toppart_dealers" Src="toppart_dealers.ascx" %>
<html>
<head><title>Our saved searches</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:toppart_dealers id="toppart_dealers1" runat="server"></uc1:toppart_dealers>
<h1>Our saved searches</h1>
<asp:Label id="lblMessage" runat="server"></asp:Label>
<asp:DataGrid id="dgSavedSearch" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:BoundColumn DataField="intSavedSearch" HeaderText="Search"></asp:BoundColumn>
<asp:BoundColumn DataField="bAlert" HeaderText="Alert value"></asp:BoundColumn>
<asp:BoundColumn DataField="vcSearch" HeaderText="Criteria"></asp:BoundColumn>
<asp:BoundColumn DataField="intType" HeaderText="Type"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="Name">
<ItemTemplate><asp:LinkButton id="lbnDetails" runat="server" CommandName="Details" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "intSavedSearch") %>'><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcName").ToString()) %></asp:LinkButton></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="Year">
<ItemTemplate><asp:Label id="lblYear" runat="server"></asp:Label></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="Make">
<ItemTemplate><asp:Label id="lblMake" runat="server"></asp:Label></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="Model">
<ItemTemplate><asp:Label id="lblModel" runat="server"></asp:Label></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="Price">
<ItemTemplate><asp:Label id="lblPrice" runat="server"></asp:Label></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="E-mail alert">
<ItemTemplate><asp:CheckBox id="chkAlert" runat="server" AutoPostBack="true" OnCheckedChanged="Check_Clicked"></asp:CheckBox></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn>
<ItemTemplate><asp:LinkButton id="lbnEdit" runat="server" CommandName="Edit" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "intSavedSearch") %>'>Edit</asp:LinkButton> <asp:LinkButton id="lbnDelete" runat="server" CommandName="Delete" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "intSavedSearch") %>'>Delete</asp:LinkButton></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:LinkButton id="lnbAlertOn" runat="server" Visible="false">Alerts</asp:LinkButton>
</form>
</body>
</html>
