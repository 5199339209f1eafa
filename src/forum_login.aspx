<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.forum_login" %>
<html>
<head><title>Forum sign in</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:ValidationSummary id="ValidationSummary" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
User name: <asp:TextBox id="txtUserName" runat="server" MaxLength="20"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlUsername" runat="server" ControlToValidate="txtUserName" ErrorMessage="Please enter the user name">*</asp:RequiredFieldValidator><br>
Password: <asp:TextBox id="txtPassword" runat="server" TextMode="Password" MaxLength="10"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlPassword" runat="server" ControlToValidate="txtPassword" ErrorMessage="Please enter the password">*</asp:RequiredFieldValidator><br>
<asp:ImageButton id="ibtnLogin" runat="server" AlternateText="Sign in"></asp:ImageButton>
<a href="forum_forgot_password.aspx">Forgot password</a>
<a href="forum_registration.aspx">Register</a>
</form>
</body>
</html>
