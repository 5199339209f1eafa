<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.add_category" %>
<html>
<head><title>Add category</title></head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<asp:ValidationSummary id="ValidationSummary" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
Type: <asp:DropDownList id="ddlType" runat="server">
<asp:ListItem Value="1">Vehicles</asp:ListItem>
<asp:ListItem Value="2">Parts</asp:ListItem>
</asp:DropDownList><br>
Category: <asp:TextBox id="txtCategoryName" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlCategory" runat="server" ControlToValidate="txtCategoryName" ErrorMessage="Please enter the category">*</asp:RequiredFieldValidator><br>
Image: <input id="imgPhoto" type="file" runat="server"><br>
<asp:ImageButton id="ibtnAdd" runat="server" AlternateText="Add"></asp:ImageButton>
</form>
</body>
</html>
