<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.add_member" %>
<html>
<head><title>Add member</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblHead" runat="server"></asp:Label> <asp:Label id="lblType" runat="server" Visible="false"></asp:Label><br>
<asp:ValidationSummary id="ValidationSummary" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
User name: <asp:TextBox id="txtUsername" runat="server" MaxLength="20"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlUsername" runat="server" ControlToValidate="txtUsername" ErrorMessage="Please enter the user name">*</asp:RequiredFieldValidator><br>
Password: <asp:TextBox id="txtPassword" runat="server" TextMode="Password" MaxLength="10"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlPassword" runat="server" ControlToValidate="txtPassword" ErrorMessage="Please enter the password">*</asp:RequiredFieldValidator>
<asp:RegularExpressionValidator id="regPassword" runat="server" ControlToValidate="txtPassword" ValidationExpression=".{6,10}" ErrorMessage="The password must have 6 to 10 characters">*</asp:RegularExpressionValidator><br>
Confirm password: <asp:TextBox id="txtRPassword" runat="server" TextMode="Password" MaxLength="10"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlRPassword" runat="server" ControlToValidate="txtRPassword" ErrorMessage="Please confirm the password">*</asp:RequiredFieldValidator>
<asp:CompareValidator id="cmpRpassword" runat="server" ControlToValidate="txtRPassword" ControlToCompare="txtPassword" ErrorMessage="The passwords do not match">*</asp:CompareValidator><br>
First name: <asp:TextBox id="txtFName" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlFName" runat="server" ControlToValidate="txtFName" ErrorMessage="Please enter the first name">*</asp:RequiredFieldValidator><br>
Last name: <asp:TextBox id="txtLName" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlLName" runat="server" ControlToValidate="txtLName" ErrorMessage="Please enter the last name">*</asp:RequiredFieldValidator><br>
E-mail: <asp:TextBox id="txtEmail" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlEmail" runat="server" ControlToValidate="txtEmail" ErrorMessage="Please enter the e-mail">*</asp:RequiredFieldValidator>
<asp:RegularExpressionValidator id="regEmail" runat="server" ControlToValidate="txtEmail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="Please enter a valid e-mail">*</asp:RegularExpressionValidator><br>
Street 1: <asp:TextBox id="txtSAddress1" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlSAddress1" runat="server" ControlToValidate="txtSAddress1" ErrorMessage="Please enter the street">*</asp:RequiredFieldValidator><br>
Street 2: <asp:TextBox id="txtSAddress2" runat="server" MaxLength="50"></asp:TextBox><br>
City: <asp:TextBox id="txtCity" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlCity" runat="server" ControlToValidate="txtCity" ErrorMessage="Please enter the city">*</asp:RequiredFieldValidator><br>
Country: <asp:DropDownList id="ddlCountry" runat="server" AutoPostBack="true"></asp:DropDownList>
<asp:RequiredFieldValidator id="rqlCountry" runat="server" ControlToValidate="ddlCountry" InitialValue="Select..." ErrorMessage="Please select the country">*</asp:RequiredFieldValidator><br>
State: <asp:DropDownList id="ddlState" runat="server"></asp:DropDownList><asp:TextBox id="txtState" runat="server" MaxLength="50"></asp:TextBox><span id="spStar" runat="server">*</span>
<asp:RequiredFieldValidator id="rqlState" runat="server" ControlToValidate="ddlState" InitialValue="Select..." ErrorMessage="Please select the state">*</asp:RequiredFieldValidator>
<asp:RequiredFieldValidator id="rqlStatetxt" runat="server" ControlToValidate="txtState" ErrorMessage="Please enter the state">*</asp:RequiredFieldValidator><br>
Zip: <asp:TextBox id="txtZip" runat="server" MaxLength="20"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlZip" runat="server" ControlToValidate="txtZip" ErrorMessage="Please enter the zip">*</asp:RequiredFieldValidator>
<asp:RegularExpressionValidator id="regZip" runat="server" ControlToValidate="txtZip" ValidationExpression="[0-9A-Za-z -]{3,10}" ErrorMessage="Please enter a valid zip">*</asp:RegularExpressionValidator><br>
<asp:Panel id="pnlDealerPlan" runat="server">
Plan:
<asp:RadioButton id="rblPlan1" runat="server" GroupName="plan" Text="1"></asp:RadioButton>
<asp:RadioButton id="rblPlan2" runat="server" GroupName="plan" Text="2"></asp:RadioButton>
<asp:RadioButton id="rblPlan3" runat="server" GroupName="plan" Text="3"></asp:RadioButton>
<asp:RadioButton id="rblPlan4" runat="server" GroupName="plan" Text="4"></asp:RadioButton>
<asp:RadioButton id="rblPlan5" runat="server" GroupName="plan" Text="5 (trial)"></asp:RadioButton>
</asp:Panel>
Add the community and business profiles:
<asp:ImageButton id="ibtnYesContinue" runat="server" AlternateText="Yes, continue"></asp:ImageButton>
<asp:ImageButton id="ibtnNoContinue" runat="server" AlternateText="No, save"></asp:ImageButton>
</form>
</body>
</html>
