<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.forum_forgot_password" %>
<html>
<head><title>Forum password</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:ValidationSummary id="ValidationSummary" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
Email: <asp:TextBox id="txtEmail" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlEmail" runat="server" ControlToValidate="txtEmail" ErrorMessage="Please enter the email address">*</asp:RequiredFieldValidator>
<asp:RegularExpressionValidator id="regEmail" runat="server" ControlToValidate="txtEmail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="Please enter a valid email address">*</asp:RegularExpressionValidator><br>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Submit"></asp:ImageButton>
</form>
</body>
</html>
