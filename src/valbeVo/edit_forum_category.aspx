<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.edit_forum_category" %>
<html>
<head><title>Edit forum category</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:ValidationSummary id="ValidationSummary" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
Category: <asp:TextBox id="txtCategoryName" runat="server" MaxLength="200"></asp:TextBox>
<asp:RequiredFieldValidator id="valrCategoryName" runat="server" ControlToValidate="txtCategoryName" ErrorMessage="Please enter the category name">*</asp:RequiredFieldValidator><br>
<asp:ImageButton id="ibtnEdit" runat="server" AlternateText="Update"></asp:ImageButton>
</form>
</body>
</html>
