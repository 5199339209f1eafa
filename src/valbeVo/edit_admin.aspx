<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.edit_admin" %>
<html>
<head><title>Edit admin</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:ValidationSummary id="valsAdminLogin" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMsg" runat="server"></asp:Label><br>
User name: <asp:TextBox id="txtUserName" runat="server" MaxLength="20"></asp:TextBox>
<asp:RequiredFieldValidator id="valrUserName" runat="server" ControlToValidate="txtUserName" ErrorMessage="Please enter the user name">*</asp:RequiredFieldValidator><br>
Password: <asp:TextBox id="txtPassword" runat="server" TextMode="Password" MaxLength="12"></asp:TextBox>
<asp:RequiredFieldValidator id="valrPassword" runat="server" ControlToValidate="txtPassword" ErrorMessage="Please enter the password">*</asp:RequiredFieldValidator><br>
Confirm password: <asp:TextBox id="txtConfirmPassword" runat="server" TextMode="Password" MaxLength="12"></asp:TextBox>
<asp:RequiredFieldValidator id="valrConformPassword" runat="server" ControlToValidate="txtConfirmPassword" ErrorMessage="Please confirm the password">*</asp:RequiredFieldValidator>
<asp:CompareValidator id="valcConformPassword" runat="server" ControlToValidate="txtConfirmPassword" ControlToCompare="txtPassword" ErrorMessage="The passwords do not match">*</asp:CompareValidator><br>
E-mail: <asp:TextBox id="txtEmail" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="valrEmailID" runat="server" ControlToValidate="txtEmail" ErrorMessage="Please enter the e-mail">*</asp:RequiredFieldValidator>
<asp:RegularExpressionValidator id="valeEmailID" runat="server" ControlToValidate="txtEmail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="Please enter a valid e-mail">*</asp:RegularExpressionValidator><br>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Submit"></asp:ImageButton>
</form>
</body>
</html>
