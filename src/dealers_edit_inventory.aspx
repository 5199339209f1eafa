<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.dealers_edit_inventory" %>
<%@ Register TagPrefix="uc1" TagName="toppart_dealers" Src="toppart_dealers.ascx" %>
<html>
<head><title>Edit vehicle</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:toppart_dealers id="toppart_dealers1" runat="server"></uc1:toppart_dealers>
<h1>Edit vehicle</h1>
<asp:ValidationSummary id="ValidationSummary" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
Title: <asp:TextBox id="txtTitle" runat="server" MaxLength="100"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlTitle" runat="server" ControlToValidate="txtTitle" ErrorMessage="Title">*</asp:RequiredFieldValidator><br>
Price: <asp:TextBox id="txtPrice" runat="server"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlPrice" runat="server" ControlToValidate="txtPrice" ErrorMessage="Price">*</asp:RequiredFieldValidator>
<asp:CompareValidator id="cmpPrice" runat="server" ControlToValidate="txtPrice" Operator="DataTypeCheck" Type="Double" ErrorMessage="Valid price">*</asp:CompareValidator><br>
Stock number: <asp:TextBox id="txtStockNumber" runat="server" MaxLength="50"></asp:TextBox><br>
Year: <asp:DropDownList id="ddlYear" runat="server"></asp:DropDownList><br>
Make: <asp:DropDownList id="ddlMake" runat="server" AutoPostBack="true"></asp:DropDownList> or <asp:TextBox id="txtMake" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlMake" runat="server" ControlToValidate="txtMake" ErrorMessage="Enter Make">*</asp:RequiredFieldValidator><br>
Model: <asp:DropDownList id="ddlModel" runat="server"></asp:DropDownList> or <asp:TextBox id="txtModel" runat="server" MaxLength="50"></asp:TextBox><br>
Category: <asp:DropDownList id="ddlCategory" runat="server"></asp:DropDownList>
<asp:RequiredFieldValidator id="rqlCtegory" runat="server" ControlToValidate="ddlCategory" InitialValue="Select..." ErrorMessage="Category">*</asp:RequiredFieldValidator><br>
Engine: <asp:TextBox id="txtEngine" runat="server" MaxLength="50"></asp:TextBox><br>
Transmission: <asp:TextBox id="txtTransmission" runat="server" MaxLength="50"></asp:TextBox><br>
Interior color: <asp:TextBox id="txtInterior" runat="server" MaxLength="50"></asp:TextBox><br>
Exterior color: <asp:TextBox id="txtExterior" runat="server" MaxLength="50"></asp:TextBox><br>
Mileage: <asp:TextBox id="txtMileage" runat="server" MaxLength="50"></asp:TextBox><br>
Description: <asp:TextBox id="txtDescription" runat="server" TextMode="MultiLine"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlDescription" runat="server" ControlToValidate="txtDescription" ErrorMessage="Description">*</asp:RequiredFieldValidator><br>
<asp:CheckBox id="chkAuctioned" runat="server" Text="To be auctioned on"></asp:CheckBox>
<asp:DropDownList id="ddlAMonth" runat="server">
<asp:ListItem Value="MM">MM</asp:ListItem><asp:ListItem Value="1">01</asp:ListItem><asp:ListItem Value="2">02</asp:ListItem><asp:ListItem Value="3">03</asp:ListItem><asp:ListItem Value="4">04</asp:ListItem><asp:ListItem Value="5">05</asp:ListItem><asp:ListItem Value="6">06</asp:ListItem><asp:ListItem Value="7">07</asp:ListItem><asp:ListItem Value="8">08</asp:ListItem><asp:ListItem Value="9">09</asp:ListItem><asp:ListItem Value="10">10</asp:ListItem><asp:ListItem Value="11">11</asp:ListItem><asp:ListItem Value="12">12</asp:ListItem>
</asp:DropDownList>
<asp:DropDownList id="ddlADay" runat="server"></asp:DropDownList>
<asp:DropDownList id="ddlAYear" runat="server"></asp:DropDownList><br>
<asp:ImageButton id="ibtnUpdate" runat="server" AlternateText="Update"></asp:ImageButton>
</form>
</body>
</html>
