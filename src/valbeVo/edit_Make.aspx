<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.edit_Make" %>
<html>
<head><title>Edit make</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:ValidationSummary id="valsMake" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMsg" runat="server"></asp:Label><br>
Make: <asp:TextBox id="txtMake" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="valrMake" runat="server" ControlToValidate="txtMake" ErrorMessage="Please enter the make">*</asp:RequiredFieldValidator><br>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Submit"></asp:ImageButton>
</form>
</body>
</html>
