<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.contact_us" %>
<html>
<head><title>Contact us</title>
<script type="text/javascript">
function fun() { var t = document.getElementById('txtAddress'); t.value = t.value.substring(0, 50); }
function fun1() { var t = document.getElementById('txtComments'); t.value = t.value.substring(0, 7000); }
</script></head>
<body>
<form id="Form1" method="post" runat="server">
<h1>Contact us</h1>
<asp:ValidationSummary id="ValidationSummary" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
Name: <asp:TextBox id="txtName" runat="server" MaxLength="20"></asp:TextBox>
<asp:RequiredFieldValidator id="valrName" runat="server" ControlToValidate="txtName" ErrorMessage="Please enter your name">*</asp:RequiredFieldValidator><br>
E-mail: <asp:TextBox id="txtEmail" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="valrEmail" runat="server" ControlToValidate="txtEmail" ErrorMessage="Please enter your e-mail address">*</asp:RequiredFieldValidator>
<asp:RegularExpressionValidator id="valeEmail" runat="server" ControlToValidate="txtEmail" ErrorMessage="Please enter a valid e-mail address" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*">*</asp:RegularExpressionValidator><br>
Job title: <asp:TextBox id="txtJobTitle" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="valrJobTitle" runat="server" ControlToValidate="txtJobTitle" ErrorMessage="Please enter your job title">*</asp:RequiredFieldValidator><br>
Company: <asp:TextBox id="txtCompany" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="valrCompany" runat="server" ControlToValidate="txtCompany" ErrorMessage="Please enter your company">*</asp:RequiredFieldValidator><br>
Address: <asp:TextBox id="txtAddress" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="valrAddress" runat="server" ControlToValidate="txtAddress" ErrorMessage="Please enter your address">*</asp:RequiredFieldValidator><br>
City: <asp:TextBox id="txtCity" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="valrCity" runat="server" ControlToValidate="txtCity" ErrorMessage="Please enter your city">*</asp:RequiredFieldValidator><br>
State: <asp:DropDownList id="ddlState" runat="server"></asp:DropDownList>
<asp:RequiredFieldValidator id="valrState" runat="server" ControlToValidate="ddlState" InitialValue="Select" ErrorMessage="Please select your state">*</asp:RequiredFieldValidator><br>
Zip: <asp:TextBox id="txtZip" runat="server" MaxLength="10"></asp:TextBox>
<asp:RequiredFieldValidator id="valrZip" runat="server" ControlToValidate="txtZip" ErrorMessage="Please enter your zip code">*</asp:RequiredFieldValidator>
<asp:RegularExpressionValidator id="valeZip" runat="server" ControlToValidate="txtZip" ErrorMessage="Please enter a valid zip code" ValidationExpression="\d{5}(-\d{4})?">*</asp:RegularExpressionValidator><br>
Phone: <asp:TextBox id="txtPhone" runat="server" MaxLength="20"></asp:TextBox>
<asp:RequiredFieldValidator id="valrPhone" runat="server" ControlToValidate="txtPhone" ErrorMessage="Please enter your phone number">*</asp:RequiredFieldValidator>
<asp:RegularExpressionValidator id="valePhone" runat="server" ControlToValidate="txtPhone" ErrorMessage="Please enter a valid phone number" ValidationExpression="[0-9()+\- ]{7,20}">*</asp:RegularExpressionValidator><br>
Fax: <asp:TextBox id="txtFax" runat="server" MaxLength="20"></asp:TextBox>
<asp:RequiredFieldValidator id="valrFax" runat="server" ControlToValidate="txtFax" ErrorMessage="Please enter your fax number" Enabled="false">*</asp:RequiredFieldValidator>
<asp:RegularExpressionValidator id="valeFax" runat="server" ControlToValidate="txtFax" ErrorMessage="Please enter a valid fax number" ValidationExpression="[0-9()+\- ]{7,20}">*</asp:RegularExpressionValidator><br>
Comments: <asp:TextBox id="txtComments" runat="server" TextMode="MultiLine"></asp:TextBox><br>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Submit"></asp:ImageButton>
</form>
</body>
</html>
