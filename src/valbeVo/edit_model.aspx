<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.edit_model" %>
<html>
<head><title>Edit model</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:ValidationSummary id="valsModel" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMsg" runat="server"></asp:Label><br>
Make: <asp:DropDownList id="drpMake" runat="server"></asp:DropDownList>
<asp:RequiredFieldValidator id="valrMake" runat="server" ControlToValidate="drpMake" ErrorMessage="Please select the make">*</asp:RequiredFieldValidator><br>
Model: <asp:TextBox id="txtModel" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="valrModel" runat="server" ControlToValidate="txtModel" ErrorMessage="Please enter the model">*</asp:RequiredFieldValidator><br>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Submit"></asp:ImageButton>
</form>
</body>
</html>
