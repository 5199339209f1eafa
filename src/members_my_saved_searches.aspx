<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.members_my_saved_searches" %>
<%@ Register TagPrefix="uc1" TagName="toppart_members" Src="toppart_members.ascx" %>
<html>
<head><title>My saved searches</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:toppart_members id="toppart_members1" runat="server"></uc1:toppart_members>
<h1>My saved searches</h1>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
<asp:DataGrid id="dgSavedSearch" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:BoundColumn DataField="intSavedSearch" HeaderText="Search"></asp:BoundColumn>
<asp:BoundColumn DataField="bAlert" HeaderText="Alert"></asp:BoundColumn>
<asp:BoundColumn DataField="vcSearch" HeaderText="Search"></asp:BoundColumn>
<asp:BoundColumn DataField="intType" HeaderText="Type"></asp:BoundColumn>
<asp:BoundColumn DataField="vcName" HeaderText="Name"></asp:BoundColumn>
<asp:TemplateColumn>
<ItemTemplate>
Year: <asp:Label id="lblYear" runat="server"></asp:Label>
Make: <asp:Label id="lblMake" runat="server"></asp:Label>
Model: <asp:Label id="lblModel" runat="server"></asp:Label>
Price: <asp:Label id="lblPrice" runat="server"></asp:Label>
<asp:CheckBox id="chkAlert" runat="server" AutoPostBack="true" OnCheckedChanged="Check_Clicked" Text="Email alerts"></asp:CheckBox>
<asp:LinkButton id="lbnEdit" runat="server" CommandName="Edit" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "intSavedSearch") %>'>Edit</asp:LinkButton>
<asp:LinkButton id="lbnDetails" runat="server" CommandName="Details" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "intSavedSearch") %>'>Results</asp:LinkButton>
<asp:LinkButton id="lbnDelete" runat="server" CommandName="Delete" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "intSavedSearch") %>'>Delete</asp:LinkButton>
</ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
