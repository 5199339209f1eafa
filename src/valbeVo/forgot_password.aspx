<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.valbeVo.forgot_password" %>
<html>
<head><title>Forgot password</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:ValidationSummary id="ValidationSummary" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
User name: <asp:TextBox id="txtName" runat="server" MaxLength="20"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlUsername" runat="server" ControlToValidate="txtName" ErrorMessage="Please enter the user name">*</asp:RequiredFieldValidator>
<asp:RegularExpressionValidator id="Regularexpressionvalidator1" runat="server" ControlToValidate="txtName" ValidationExpression="[^<>]{1,20}" ErrorMessage="Please enter a valid user name">*</asp:RegularExpressionValidator><br>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Submit"></asp:ImageButton>
</form>
</body>
</html>
