<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.vehicle_locator" %>
<html>
<head><title>Vehicle locator</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1>Vehicle locator</h1>
<asp:ValidationSummary id="ValidationSummary" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
Category: <asp:ListBox id="lstCategory" runat="server" SelectionMode="Multiple"></asp:ListBox><br>
Years: <asp:DropDownList id="ddlFYear" runat="server"></asp:DropDownList> to <asp:DropDownList id="ddlTYear" runat="server"></asp:DropDownList><br>
Make: <asp:ListBox id="lstMake" runat="server" SelectionMode="Multiple"></asp:ListBox>
<asp:ImageButton id="ibtnGetModels" runat="server" AlternateText="Get models" CausesValidation="false"></asp:ImageButton><br>
Model: <asp:ListBox id="lstModel" runat="server" SelectionMode="Multiple"></asp:ListBox><br>
Price from $<asp:TextBox id="txtLPrice" runat="server"></asp:TextBox>
<asp:CompareValidator id="cmpLPrice" runat="server" ControlToValidate="txtLPrice" Operator="DataTypeCheck" Type="Currency" ErrorMessage="Enter a valid lowest price">*</asp:CompareValidator>
to $<asp:TextBox id="txtHPrice" runat="server"></asp:TextBox>
<asp:CompareValidator id="cmpHPrice" runat="server" ControlToValidate="txtHPrice" Operator="DataTypeCheck" Type="Currency" ErrorMessage="Enter a valid highest price">*</asp:CompareValidator><br>
Keyword: <asp:TextBox id="txtKeyword" runat="server"></asp:TextBox><br>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Search"></asp:ImageButton>
</form>
</body>
</html>
