<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.report_a_bug" %>
<html>
<head><title>Report a bug</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1>Report a bug</h1>
<asp:ValidationSummary id="valBugs" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMsg" runat="server"></asp:Label><br>
Your name: <asp:TextBox id="txtYourName" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="RetxtYourName" runat="server" ControlToValidate="txtYourName" ErrorMessage="Please enter your name">*</asp:RequiredFieldValidator><br>
Your e-mail: <asp:TextBox id="txtSenderEmail" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="RetxtYourEmail" runat="server" ControlToValidate="txtSenderEmail" ErrorMessage="Please enter your e-mail address">*</asp:RequiredFieldValidator>
<asp:RegularExpressionValidator id="RgtxtEmail" runat="server" ControlToValidate="txtSenderEmail" ErrorMessage="Please enter a valid e-mail address" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*">*</asp:RegularExpressionValidator><br>
Bug description: <asp:TextBox id="txtDescription" runat="server" TextMode="MultiLine"></asp:TextBox>
<asp:RequiredFieldValidator id="RetxtDescription" runat="server" ControlToValidate="txtDescription" ErrorMessage="Please describe the bug">*</asp:RequiredFieldValidator><br>
<asp:ImageButton id="ibtnSend" runat="server" AlternateText="Send"></asp:ImageButton>
</form>
</body>
</html>
