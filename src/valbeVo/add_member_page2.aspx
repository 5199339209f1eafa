<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.add_member_community" %>
<html>
<head><title>Add member profiles</title></head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<asp:ValidationSummary id="ValidationSummary" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
Community profile:
<asp:RadioButtonList id="rblDProfile" runat="server" AutoPostBack="true" RepeatLayout="Flow">
<asp:ListItem Value="1" Selected="True">Yes</asp:ListItem>
<asp:ListItem Value="0">No</asp:ListItem>
</asp:RadioButtonList><br>
Category: <asp:DropDownList id="ddlCategory" runat="server"></asp:DropDownList>
<asp:RequiredFieldValidator id="rqlCategory" runat="server" ControlToValidate="ddlCategory" InitialValue="Select..." ErrorMessage="Please select the category">*</asp:RequiredFieldValidator><br>
Years: <asp:DropDownList id="ddlFYear" runat="server"></asp:DropDownList> to <asp:DropDownList id="ddlTYear" runat="server"></asp:DropDownList><br>
Make: <asp:DropDownList id="ddlMake" runat="server" AutoPostBack="true"></asp:DropDownList> or <asp:TextBox id="txtMake" runat="server" MaxLength="50"></asp:TextBox><br>
Model: <asp:ListBox id="lstModel" runat="server" SelectionMode="Multiple"></asp:ListBox> or <asp:TextBox id="txtModel" runat="server" MaxLength="50"></asp:TextBox><br>
Club: <asp:DropDownList id="ddlClub" runat="server"></asp:DropDownList> or <asp:TextBox id="txtClub" runat="server" MaxLength="50"></asp:TextBox><br>
Interests: <asp:TextBox id="txtIandE" runat="server" TextMode="MultiLine"></asp:TextBox><br>
Photo: <input id="commPhoto" type="file" runat="server"><input id="hidCommPhoto" type="hidden" runat="server"> <asp:Label id="lblcommPhoto" runat="server"></asp:Label><br>
Business profile:
<asp:RadioButtonList id="rblBusiness" runat="server" AutoPostBack="true" RepeatLayout="Flow">
<asp:ListItem Value="1">Yes</asp:ListItem>
<asp:ListItem Value="0" Selected="True">No</asp:ListItem>
</asp:RadioButtonList><br>
Company: <asp:TextBox id="txtBCompany" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlBCompany" runat="server" ControlToValidate="txtBCompany" Enabled="false" ErrorMessage="Please enter the company">*</asp:RequiredFieldValidator><br>
Business category: <asp:DropDownList id="ddlBCategory" runat="server"></asp:DropDownList>
<asp:RequiredFieldValidator id="rqlBCategory" runat="server" ControlToValidate="ddlBCategory" InitialValue="Select..." Enabled="false" ErrorMessage="Please select the business category">*</asp:RequiredFieldValidator><br>
Phone: <asp:TextBox id="txtBPhone" runat="server" MaxLength="20"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlBPhone" runat="server" ControlToValidate="txtBPhone" Enabled="false" ErrorMessage="Please enter the phone">*</asp:RequiredFieldValidator><br>
Fax: <asp:TextBox id="txtBFax" runat="server" MaxLength="20"></asp:TextBox><br>
Web site: <asp:TextBox id="txtBURL" runat="server" MaxLength="100"></asp:TextBox><br>
E-mail: <asp:TextBox id="txtBEmail" runat="server" MaxLength="50"></asp:TextBox>
<asp:RegularExpressionValidator id="regEmail" runat="server" ControlToValidate="txtBEmail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" Enabled="false" ErrorMessage="Please enter a valid e-mail">*</asp:RegularExpressionValidator><br>
Street 1: <asp:TextBox id="txtBStreet1" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlBStreet1" runat="server" ControlToValidate="txtBStreet1" Enabled="false" ErrorMessage="Please enter the street">*</asp:RequiredFieldValidator><br>
Street 2: <asp:TextBox id="txtBStreet2" runat="server" MaxLength="50"></asp:TextBox><br>
City: <asp:TextBox id="txtBCity" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlBCity" runat="server" ControlToValidate="txtBCity" Enabled="false" ErrorMessage="Please enter the city">*</asp:RequiredFieldValidator><br>
Country: <asp:DropDownList id="ddlBCountry" runat="server" AutoPostBack="true"></asp:DropDownList>
<asp:RequiredFieldValidator id="rqlBCountry" runat="server" ControlToValidate="ddlBCountry" InitialValue="Select..." Enabled="false" ErrorMessage="Please select the country">*</asp:RequiredFieldValidator><br>
State: <asp:DropDownList id="ddlBState" runat="server"></asp:DropDownList><asp:TextBox id="txtBState" runat="server" MaxLength="50"></asp:TextBox><span id="spStar" runat="server">*</span>
<asp:RequiredFieldValidator id="rqlBState" runat="server" ControlToValidate="ddlBState" InitialValue="Select..." Enabled="false" ErrorMessage="Please select the state">*</asp:RequiredFieldValidator>
<asp:RequiredFieldValidator id="rqlBStatetxt" runat="server" ControlToValidate="txtBState" Enabled="false" ErrorMessage="Please enter the state">*</asp:RequiredFieldValidator><br>
Zip: <asp:TextBox id="txtBZip" runat="server" MaxLength="20"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlBZip" runat="server" ControlToValidate="txtBZip" Enabled="false" ErrorMessage="Please enter the zip">*</asp:RequiredFieldValidator>
<asp:RegularExpressionValidator id="regZip" runat="server" ControlToValidate="txtBZip" ValidationExpression="[0-9A-Za-z -]{3,10}" Enabled="false" ErrorMessage="Please enter a valid zip">*</asp:RegularExpressionValidator><br>
About us: <asp:TextBox id="txtBAboutus" runat="server" TextMode="MultiLine"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlBAboutus" runat="server" ControlToValidate="txtBAboutus" Enabled="false" ErrorMessage="Please enter about us">*</asp:RequiredFieldValidator><br>
Photo: <input id="busiPhoto" type="file" runat="server"> <asp:Label id="lblbusiPhoto" runat="server"></asp:Label><br>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Submit"></asp:ImageButton>
</form>
</body>
</html>
