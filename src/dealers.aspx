<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.dealers" %>
<html>
<head><title>Dealers</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:ValidationSummary id="ValidationSummary" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMessage" runat="server" Visible="false"></asp:Label><br>
<h2>Dealer login</h2>
User name: <asp:TextBox id="txtUsername" runat="server" MaxLength="20"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlUsername" runat="server" ControlToValidate="txtUsername" ErrorMessage="Please enter the user name">*</asp:RequiredFieldValidator><br>
Password: <asp:TextBox id="txtPassword" runat="server" TextMode="Password" MaxLength="10"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlPassword" runat="server" ControlToValidate="txtPassword" ErrorMessage="Please enter the password">*</asp:RequiredFieldValidator><br>
<asp:CheckBox id="chkRememberMe" runat="server" Text="Remember me"></asp:CheckBox><br>
<asp:ImageButton id="ibtnLogin" runat="server" AlternateText="Login"></asp:ImageButton>
<a href="dealer_registration.aspx">Sign up</a>
<h2>Find a dealer</h2>
Business name: <asp:TextBox id="txtBusinessName" runat="server"></asp:TextBox><br>
Specialty: <asp:DropDownList id="drpBusinessType" runat="server"></asp:DropDownList><br>
State: <asp:DropDownList id="drpStates" runat="server"></asp:DropDownList><br>
<asp:ImageButton id="ibtnSearch" runat="server" AlternateText="Search" CausesValidation="false"></asp:ImageButton>
<h2>Featured dealer</h2>
<asp:DataGrid id="dgDealers" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:TemplateColumn HeaderText="Dealer">
<ItemTemplate><a href='dealer_details.aspx?prfid=<%# DataBinder.Eval(Container.DataItem, "intMemberId") %>'><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcCompanyName").ToString()) %></a>
<%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcCity").ToString()) %> <%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcState").ToString()) %></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="About us">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "vcAboutUs") %>
<asp:HyperLink id="hlnkMore" runat="server" Text="More" NavigateUrl='<%# "dealer_details.aspx?prfid=" + DataBinder.Eval(Container.DataItem, "intMemberId") %>' Visible='<%# showMoreLink(DataBinder.Eval(Container.DataItem, "vcAboutUs")) %>'></asp:HyperLink></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
