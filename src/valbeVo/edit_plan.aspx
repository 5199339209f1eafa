<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.edit_plan" %>
<html>
<head><title>Edit plan price</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:ValidationSummary id="ValidationSummary" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
Plan: <asp:Label id="lblName" runat="server"></asp:Label><br>
Price: <asp:TextBox id="txtPrice" runat="server" MaxLength="10"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlPrice" runat="server" ControlToValidate="txtPrice" ErrorMessage="Please enter the price">*</asp:RequiredFieldValidator>
<asp:CompareValidator id="cmpPrice" runat="server" ControlToValidate="txtPrice" Operator="DataTypeCheck" Type="Currency" ErrorMessage="Please enter a valid price">*</asp:CompareValidator><br>
<asp:ImageButton id="ibtnEdit" runat="server" AlternateText="Save"></asp:ImageButton>
</form>
</body>
</html>
