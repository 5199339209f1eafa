<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.valbeVo.hvtmanagement" %>
<html>
<head><title>Valuation data</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
Year: <asp:DropDownList id="ddlYear" runat="server"></asp:DropDownList>
Make: <asp:DropDownList id="ddlMake" runat="server" AutoPostBack="true"></asp:DropDownList>
Model: <asp:DropDownList id="ddlModel" runat="server"></asp:DropDownList>
<asp:Button id="btnSubmit" runat="server" Text="Search"></asp:Button>
<asp:DataGrid id="dgHVT" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20">
<Columns>
<asp:BoundColumn DataField="dtEvalDate" HeaderText="Date" DataFormatString="{0:d}"></asp:BoundColumn>
<asp:BoundColumn DataField="vcYear" HeaderText="Year"></asp:BoundColumn>
<asp:BoundColumn DataField="vcMake" HeaderText="Make"></asp:BoundColumn>
<asp:BoundColumn DataField="vcModel" HeaderText="Model"></asp:BoundColumn>
<asp:BoundColumn DataField="vcExcellent" HeaderText="Excellent"></asp:BoundColumn>
<asp:BoundColumn DataField="vcGood" HeaderText="Good"></asp:BoundColumn>
<asp:BoundColumn DataField="vcFair" HeaderText="Fair"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="Delete">
<ItemTemplate><asp:ImageButton id="ibtnDelete" runat="server" CommandName="Delete" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "intID") %>' ImageUrl="../images/blank.gif" AlternateText="Delete"></asp:ImageButton></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
