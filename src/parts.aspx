<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.parts" %>
<%@ Register TagPrefix="uc1" TagName="rightbannerad" Src="rightbannerad.ascx" %>
<html>
<head><title><%= strTitle %></title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1><%= strHead %></h1>
<p><%= strTextData %></p>
Category: <asp:ListBox id="lstCategory" runat="server" SelectionMode="Multiple" AutoPostBack="true"></asp:ListBox><br>
Part type: <asp:ListBox id="lstPartType" runat="server" SelectionMode="Multiple"></asp:ListBox><br>
Years: <asp:DropDownList id="ddlFYear" runat="server"></asp:DropDownList> to <asp:DropDownList id="ddlTYear" runat="server"></asp:DropDownList><br>
Make: <asp:ListBox id="lstMake" runat="server" SelectionMode="Multiple" AutoPostBack="true"></asp:ListBox><br>
Model: <asp:ListBox id="lstModel" runat="server" SelectionMode="Multiple"></asp:ListBox><br>
Keyword: <asp:TextBox id="txtKeyword" runat="server"></asp:TextBox><br>
Sort by: <asp:RadioButtonList id="rblSortBy" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
<asp:ListItem Value="dtDate1" Selected="True">Date</asp:ListItem>
<asp:ListItem Value="vcPartName">Part</asp:ListItem>
<asp:ListItem Value="vcCategory">Category</asp:ListItem>
<asp:ListItem Value="vcYear">Year</asp:ListItem>
<asp:ListItem Value="vcMake2">Make</asp:ListItem>
<asp:ListItem Value="vcModel2">Model</asp:ListItem>
<asp:ListItem Value="mPrice">Price</asp:ListItem>
</asp:RadioButtonList><br>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Search"></asp:ImageButton>
<uc1:rightbannerad id="Rightbannerad1" runat="server"></uc1:rightbannerad>
</form>
</body>
</html>
