<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.Admin.forgot_password" %>
<html>
<head><title>Admin forgot password</title></head>
<body>
<form id="frm" method="post" runat="server">
<asp:ValidationSummary id="valsForgot" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMsg" runat="server"></asp:Label><br>
User name: <asp:TextBox id="txtUserName" runat="server" MaxLength="20"></asp:TextBox>
<asp:RequiredFieldValidator id="RetxtUserName" runat="server" ControlToValidate="txtUserName" ErrorMessage="Please enter the user name">*</asp:RequiredFieldValidator><br>
E-mail: <asp:TextBox id="txtEmail" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="RetxtEmail" runat="server" ControlToValidate="txtEmail" ErrorMessage="Please enter the e-mail">*</asp:RequiredFieldValidator>
<asp:RegularExpressionValidator id="RgtxtEmail" runat="server" ControlToValidate="txtEmail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="Please enter a valid e-mail">*</asp:RegularExpressionValidator><br>
<asp:ImageButton id="ibtnSend" runat="server" AlternateText="Send"></asp:ImageButton>
</form>
</body>
</html>
