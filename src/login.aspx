<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.login" %>
<html>
<head><title>Admin login</title></head>
<body>
<form id="frm" method="post" runat="server">
<asp:ValidationSummary id="valsLogin" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMsg" runat="server"></asp:Label><br>
User name: <asp:TextBox id="txtUserName" runat="server" MaxLength="20"></asp:TextBox>
<asp:RequiredFieldValidator id="RetxtUserName" runat="server" ControlToValidate="txtUserName" ErrorMessage="Please enter the user name">*</asp:RequiredFieldValidator><br>
Password: <asp:TextBox id="txtPassword" runat="server" TextMode="Password" MaxLength="12"></asp:TextBox>
<asp:RequiredFieldValidator id="RetxtPassword" runat="server" ControlToValidate="txtPassword" ErrorMessage="Please enter the password">*</asp:RequiredFieldValidator><br>
<asp:ImageButton id="ibtnLogin" runat="server" AlternateText="Login"></asp:ImageButton>
<a href="Admin/forgot_password.aspx">Forgot password</a>
</form>
</body>
</html>
