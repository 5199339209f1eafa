<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.post_ad_login" %>
<html>
<head><title>Sign in to post your ad</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1>Sign in to post your ad</h1>
<asp:ValidationSummary id="ValidationSummary" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMessage" runat="server" Visible="false"></asp:Label><br>
User name: <asp:TextBox id="txtUsername" runat="server" MaxLength="20"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlUsername" runat="server" ControlToValidate="txtUsername" ErrorMessage="Enter the user name">*</asp:RequiredFieldValidator><br>
Password: <asp:TextBox id="txtPassword" runat="server" TextMode="Password" MaxLength="10"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlPassword" runat="server" ControlToValidate="txtPassword" ErrorMessage="Enter the password">*</asp:RequiredFieldValidator><br>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Sign in"></asp:ImageButton>
<a href="members_registration.aspx">Register</a>
</form>
</body>
</html>
