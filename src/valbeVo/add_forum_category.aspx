<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.add_forum_category" %>
<html>
<head><title>Add forum category</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:ValidationSummary id="ValidationSummary" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
Category: <asp:TextBox id="txtCategoryName" runat="server" MaxLength="200"></asp:TextBox>
<asp:RequiredFieldValidator id="valrCategoryName" runat="server" ControlToValidate="txtCategoryName" ErrorMessage="Please enter the category name">*</asp:RequiredFieldValidator><br>
<asp:ImageButton id="ibtnAddNew" runat="server" AlternateText="Add"></asp:ImageButton>
</form>
</body>
</html>
