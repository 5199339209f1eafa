<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.valbeVo.add_testimonial" %>
<html>
<head><title>Add testimonial</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:ValidationSummary id="valsTestimonials" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMsg" runat="server"></asp:Label><br>
Name: <asp:TextBox id="txtName" runat="server" MaxLength="100"></asp:TextBox>
<asp:RequiredFieldValidator id="valrName" runat="server" ControlToValidate="txtName" ErrorMessage="Enter the name">*</asp:RequiredFieldValidator><br>
Location: <asp:TextBox id="txtLocation" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="valrLocation" runat="server" ControlToValidate="txtLocation" ErrorMessage="Enter the location">*</asp:RequiredFieldValidator><br>
Date: <asp:TextBox id="txtDate" runat="server"></asp:TextBox>
<asp:RequiredFieldValidator id="valrPdate" runat="server" ControlToValidate="txtDate" ErrorMessage="Enter the date">*</asp:RequiredFieldValidator><br>
Description: <asp:TextBox id="txtDescription" runat="server" TextMode="MultiLine" MaxLength="500"></asp:TextBox>
<asp:RequiredFieldValidator id="valrDescription" runat="server" ControlToValidate="txtDescription" ErrorMessage="Enter the description">*</asp:RequiredFieldValidator><br>
<asp:ImageButton id="ibtnAddNew" runat="server" AlternateText="Add"></asp:ImageButton>
</form>
</body>
</html>
