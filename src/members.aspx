<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.adminmembers" %>
<html>
<head><title><%= strTitle %></title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1><%= strHead %></h1>
<asp:Image id="imgHead" runat="server" ImageUrl="images/blank.gif"></asp:Image>
<asp:Label id="lblTextMsg" runat="server"></asp:Label><br>
<asp:ValidationSummary id="ValidationSummary" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
User name: <asp:TextBox id="txtUsername" runat="server" MaxLength="20"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlUsername" runat="server" ControlToValidate="txtUsername" ErrorMessage="Please enter the user name">*</asp:RequiredFieldValidator><br>
Password: <asp:TextBox id="txtPassword" runat="server" TextMode="Password" MaxLength="10"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlPassword" runat="server" ControlToValidate="txtPassword" ErrorMessage="Please enter the password">*</asp:RequiredFieldValidator><br>
<asp:CheckBox id="chkRememberMe" runat="server" Text="Remember my user name"></asp:CheckBox><br>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Sign in"></asp:ImageButton>
<a href="forgot_password.aspx">Forgot password</a>
<a href="members_registration.aspx">Register</a>
</form>
</body>
</html>
