<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.edit_member_business" %>
<html>
<head><title>Edit member business</title></head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<asp:Label id="lblHead" runat="server"></asp:Label><br>
<asp:ValidationSummary id="ValidationSummary" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
Business profile:
<asp:RadioButtonList id="rblBusiness" runat="server" AutoPostBack="true" RepeatLayout="Flow">
<asp:ListItem Value="1">Yes</asp:ListItem>
<asp:ListItem Value="0" Selected="True">No</asp:ListItem>
</asp:RadioButtonList><br>
<asp:CheckBox id="chkFeatured" runat="server" Text="Featured"></asp:CheckBox><br>
Company: <asp:TextBox id="txtBCompany" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlBCompany" runat="server" ControlToValidate="txtBCompany" Enabled="false" ErrorMessage="Please enter the company">*</asp:RequiredFieldValidator><br>
Business category: <asp:DropDownList id="ddlBCategory" runat="server"></asp:DropDownList>
<asp:RequiredFieldValidator id="rqlBCategory" runat="server" ControlToValidate="ddlBCategory" InitialValue="Select..." Enabled="false" ErrorMessage="Please select the business category">*</asp:RequiredFieldValidator><br>
Phone: <asp:TextBox id="txtBPhone" runat="server" MaxLength="20"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlBPhone" runat="server" ControlToValidate="txtBPhone" Enabled="false" ErrorMessage="Please enter the phone">*</asp:RequiredFieldValidator><br>
Fax: <asp:TextBox id="txtBFax" runat="server" MaxLength="20"></asp:TextBox><br>
Web site: <asp:TextBox id="txtBURL" runat="server" MaxLength="100"></asp:TextBox><br>
E-mail: <asp:TextBox id="txtBEmail" runat="server" MaxLength="50"></asp:TextBox><br>
Street 1: <asp:TextBox id="txtBStreet1" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlBStreet1" runat="server" ControlToValidate="txtBStreet1" Enabled="false" ErrorMessage="Please enter the street">*</asp:RequiredFieldValidator><br>
Street 2: <asp:TextBox id="txtBStreet2" runat="server" MaxLength="50"></asp:TextBox><br>
City: <asp:TextBox id="txtBCity" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlBCity" runat="server" ControlToValidate="txtBCity" Enabled="false" ErrorMessage="Please enter the city">*</asp:RequiredFieldValidator><br>
Country: <asp:DropDownList id="ddlBCountry" runat="server" AutoPostBack="true"></asp:DropDownList>
<asp:RequiredFieldValidator id="rqlBCoutry" runat="server" ControlToValidate="ddlBCountry" InitialValue="Select..." Enabled="false" ErrorMessage="Please select the country">*</asp:RequiredFieldValidator><br>
State: <asp:DropDownList id="ddlBState" runat="server"></asp:DropDownList><asp:TextBox id="txtBState" runat="server" MaxLength="50"></asp:TextBox><span id="spStar" runat="server">*</span>
<asp:RequiredFieldValidator id="rqlBState" runat="server" ControlToValidate="ddlBState" InitialValue="Select..." Enabled="false" ErrorMessage="Please select the state">*</asp:RequiredFieldValidator>
<asp:RequiredFieldValidator id="rqlBStatetxt" runat="server" ControlToValidate="txtBState" Enabled="false" ErrorMessage="Please enter the state">*</asp:RequiredFieldValidator><br>
Zip: <asp:TextBox id="txtBZip" runat="server" MaxLength="20"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlBZip" runat="server" ControlToValidate="txtBZip" Enabled="false" ErrorMessage="Please enter the zip">*</asp:RequiredFieldValidator>
<asp:RegularExpressionValidator id="regZip" runat="server" ControlToValidate="txtBZip" ValidationExpression="[0-9A-Za-z -]{3,10}" ErrorMessage="Please enter a valid zip">*</asp:RegularExpressionValidator><br>
About us: <asp:TextBox id="txtBAboutus" runat="server" TextMode="MultiLine"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlBAboutus" runat="server" ControlToValidate="txtBAboutus" Enabled="false" ErrorMessage="Please enter about us">*</asp:RequiredFieldValidator><br>
Photo: <asp:Label id="lblImageName" runat="server"></asp:Label> <asp:Label id="lblView" runat="server" Visible="false"></asp:Label> <input id="busiPhoto" type="file" runat="server"><br>
<asp:ImageButton id="ibtnUpdate" runat="server" AlternateText="Save"></asp:ImageButton>
</form>
</body>
</html>
