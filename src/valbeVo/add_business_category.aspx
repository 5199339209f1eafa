<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.add_Business_category" %>
<html>
<head><title>Add business category</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:ValidationSummary id="ValidationSummary" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
Business category: <asp:TextBox id="txtCategoryName" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlCategory" runat="server" ControlToValidate="txtCategoryName" ErrorMessage="Please enter the business category">*</asp:RequiredFieldValidator><br>
<asp:ImageButton id="ibtnAdd" runat="server" AlternateText="Add"></asp:ImageButton>
</form>
</body>
</html>
