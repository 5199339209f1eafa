<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.dealers_update_profile" %>
<%@ Register TagPrefix="uc1" TagName="toppart_dealers" Src="toppart_dealers.ascx" %>
<html>
<head><title>My profile</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:toppart_dealers id="toppart_dealers1" runat="server"></uc1:toppart_dealers>
<h1>Profile of <asp:Label id="lblName" runat="server"></asp:Label></h1>
Plan: <asp:Label id="lblPlan" runat="server"></asp:Label> <a id="lnkUpgrade" runat="server" href="dealer_upgrade_plan.aspx">Upgrade</a><br>
Last payment: <asp:Label id="lblLastPaymentDt" runat="server"></asp:Label><br>
Next payment: <asp:Label id="lblNextPayment" runat="server"></asp:Label><br>
<asp:ValidationSummary id="ValidationSummary" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
User name: <asp:TextBox id="txtUsername" runat="server" MaxLength="20"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlUsername" runat="server" ControlToValidate="txtUsername" ErrorMessage="Please enter the user name">*</asp:RequiredFieldValidator><br>
Password: <asp:TextBox id="txtPassword" runat="server" TextMode="Password" MaxLength="10"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlPassword" runat="server" ControlToValidate="txtPassword" ErrorMessage="Please enter the password">*</asp:RequiredFieldValidator><br>
Retype password: <asp:TextBox id="txtRPassword" runat="server" TextMode="Password" MaxLength="10"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlRPassword" runat="server" ControlToValidate="txtRPassword" ErrorMessage="Please retype the password">*</asp:RequiredFieldValidator>
<asp:CompareValidator id="cmpRpassword" runat="server" ControlToValidate="txtRPassword" ControlToCompare="txtPassword" ErrorMessage="The passwords do not match">*</asp:CompareValidator><br>
First name: <asp:TextBox id="txtFName" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlFName" runat="server" ControlToValidate="txtFName" ErrorMessage="Please enter the first name">*</asp:RequiredFieldValidator><br>
Last name: <asp:TextBox id="txtLName" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlLName" runat="server" ControlToValidate="txtLName" ErrorMessage="Please enter the last name">*</asp:RequiredFieldValidator><br>
Email: <asp:TextBox id="txtEmail" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlEmail" runat="server" ControlToValidate="txtEmail" ErrorMessage="Please enter the email address">*</asp:RequiredFieldValidator>
<asp:RegularExpressionValidator id="regEmail" runat="server" ControlToValidate="txtEmail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="Please enter a valid email address">*</asp:RegularExpressionValidator><br>
Street address: <asp:TextBox id="txtSAddress1" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlSAddress1" runat="server" ControlToValidate="txtSAddress1" ErrorMessage="Please enter the street address">*</asp:RequiredFieldValidator><br>
Street address line 2: <asp:TextBox id="txtSAddress2" runat="server" MaxLength="50"></asp:TextBox><br>
City: <asp:TextBox id="txtCity" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlCity" runat="server" ControlToValidate="txtCity" ErrorMessage="Please enter the city">*</asp:RequiredFieldValidator><br>
Country: <asp:DropDownList id="ddlCountry" runat="server" AutoPostBack="true"></asp:DropDownList>
<asp:RequiredFieldValidator id="rqlCountry" runat="server" ControlToValidate="ddlCountry" InitialValue="Select..." ErrorMessage="Please select the country">*</asp:RequiredFieldValidator><br>
State: <span id="spStar" runat="server">*</span>
<asp:DropDownList id="ddlState" runat="server"></asp:DropDownList>
<asp:RequiredFieldValidator id="rqlState" runat="server" ControlToValidate="ddlState" InitialValue="Select..." ErrorMessage="Please select the state">*</asp:RequiredFieldValidator>
<asp:TextBox id="txtState" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlStatetxt" runat="server" ControlToValidate="txtState" ErrorMessage="Please enter the state">*</asp:RequiredFieldValidator><br>
Zip: <asp:TextBox id="txtZip" runat="server" MaxLength="20"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlZip" runat="server" ControlToValidate="txtZip" ErrorMessage="Please enter the zip code">*</asp:RequiredFieldValidator>
<asp:RegularExpressionValidator id="regZip" runat="server" ControlToValidate="txtZip" ValidationExpression="[A-Za-z0-9 \-]{3,20}" ErrorMessage="Please enter a valid zip code">*</asp:RegularExpressionValidator><br>
<input type="checkbox" id="chk1" runat="server"> I agree to the terms of use and the privacy policy
<asp:CustomValidator id="vldPrivacyCheck" runat="server" ErrorMessage="Please agree to the terms of use and the privacy policy">*</asp:CustomValidator><br>
<asp:ImageButton id="ibtnUpdate" runat="server" AlternateText="Update"></asp:ImageButton>
</form>
</body>
</html>
