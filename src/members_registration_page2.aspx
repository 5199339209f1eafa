<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.members_registration_page2" %>
<html>
<head><title>Community and business profile</title></head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<h1>Community and business profile</h1>
<asp:ValidationSummary id="ValidationSummary" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
<h2>Driving profile</h2>
Add a driving profile:
<asp:RadioButtonList id="rblDProfile" runat="server" AutoPostBack="true" RepeatDirection="Horizontal">
<asp:ListItem Value="1">Yes</asp:ListItem>
<asp:ListItem Value="0" Selected="True">No</asp:ListItem>
</asp:RadioButtonList>
Category: <asp:DropDownList id="ddlCategory" runat="server"></asp:DropDownList>
<asp:RequiredFieldValidator id="rqlCategory" runat="server" ControlToValidate="ddlCategory" InitialValue="Select..." ErrorMessage="Category" Enabled="false">*</asp:RequiredFieldValidator><br>
Years: <asp:DropDownList id="ddlFYear" runat="server"></asp:DropDownList> - <asp:DropDownList id="ddlTYear" runat="server"></asp:DropDownList><br>
Favourite make: <asp:DropDownList id="ddlMake" runat="server" AutoPostBack="true"></asp:DropDownList> or <asp:TextBox id="txtMake" runat="server" MaxLength="50"></asp:TextBox><br>
Favourite models: <asp:ListBox id="lstModel" runat="server" SelectionMode="Multiple"></asp:ListBox> or <asp:TextBox id="txtModel" runat="server" MaxLength="50"></asp:TextBox><br>
Club: <asp:DropDownList id="ddlClub" runat="server"></asp:DropDownList> or <asp:TextBox id="txtClub" runat="server" MaxLength="50"></asp:TextBox><br>
Interests and experience: <asp:TextBox id="txtIandE" runat="server" TextMode="MultiLine"></asp:TextBox><br>
Photo: <input type="file" id="commPhoto" runat="server"> <asp:Label id="lblcommPhoto" runat="server"></asp:Label>
<input type="hidden" id="hidCommPhoto" runat="server"><br>
<h2>Business profile</h2>
Do you cater to the classic car community with a business:
<asp:RadioButtonList id="rblBusiness" runat="server" AutoPostBack="true" RepeatDirection="Horizontal">
<asp:ListItem Value="1">Yes</asp:ListItem>
<asp:ListItem Value="0" Selected="True">No</asp:ListItem>
</asp:RadioButtonList>
Company: <asp:TextBox id="txtBCompany" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlBCompany" runat="server" ControlToValidate="txtBCompany" ErrorMessage="Company Name" Enabled="false">*</asp:RequiredFieldValidator><br>
Category: <asp:DropDownList id="ddlBCategory" runat="server"></asp:DropDownList>
<asp:RequiredFieldValidator id="rqlBCategory" runat="server" ControlToValidate="ddlBCategory" InitialValue="Select..." ErrorMessage="Business Category" Enabled="false">*</asp:RequiredFieldValidator><br>
Phone: <asp:TextBox id="txtBPhone" runat="server" MaxLength="20"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlBPhone" runat="server" ControlToValidate="txtBPhone" ErrorMessage="Phone" Enabled="false">*</asp:RequiredFieldValidator><br>
Fax: <asp:TextBox id="txtBFax" runat="server" MaxLength="50"></asp:TextBox><br>
Web site: <asp:TextBox id="txtBURL" runat="server" MaxLength="100"></asp:TextBox><br>
Email: <asp:TextBox id="txtBEmail" runat="server" MaxLength="50"></asp:TextBox>
<asp:RegularExpressionValidator id="regEmail" runat="server" ControlToValidate="txtBEmail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="Please enter a valid email address" Enabled="false">*</asp:RegularExpressionValidator><br>
Street address: <asp:TextBox id="txtBStreet1" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlBStreet1" runat="server" ControlToValidate="txtBStreet1" ErrorMessage="Street Address" Enabled="false">*</asp:RequiredFieldValidator><br>
Street address line 2: <asp:TextBox id="txtBStreet2" runat="server" MaxLength="50"></asp:TextBox><br>
City: <asp:TextBox id="txtBCity" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlBCity" runat="server" ControlToValidate="txtBCity" ErrorMessage="City" Enabled="false">*</asp:RequiredFieldValidator><br>
Country: <asp:DropDownList id="ddlBCountry" runat="server" AutoPostBack="true"></asp:DropDownList>
<asp:RequiredFieldValidator id="rqlBCountry" runat="server" ControlToValidate="ddlBCountry" InitialValue="Select..." ErrorMessage="Country" Enabled="false">*</asp:RequiredFieldValidator><br>
State: <span id="spStar" runat="server">*</span>
<asp:DropDownList id="ddlBState" runat="server"></asp:DropDownList>
<asp:RequiredFieldValidator id="rqlBState" runat="server" ControlToValidate="ddlBState" InitialValue="Select..." ErrorMessage="State" Enabled="false">*</asp:RequiredFieldValidator>
<asp:TextBox id="txtBState" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlBStatetxt" runat="server" ControlToValidate="txtBState" ErrorMessage="State" Enabled="false">*</asp:RequiredFieldValidator><br>
Zip: <asp:TextBox id="txtBZip" runat="server" MaxLength="20"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlBZip" runat="server" ControlToValidate="txtBZip" ErrorMessage="Zip" Enabled="false">*</asp:RequiredFieldValidator>
<asp:RegularExpressionValidator id="regZip" runat="server" ControlToValidate="txtBZip" ValidationExpression="[A-Za-z0-9 \-]{3,20}" ErrorMessage="Please enter a valid zip code" Enabled="false">*</asp:RegularExpressionValidator>
<asp:RegularExpressionValidator id="regBZip" runat="server" ControlToValidate="txtBZip" ValidationExpression="[A-Za-z0-9 \-]{3,20}" ErrorMessage="Please enter a valid zip code">*</asp:RegularExpressionValidator><br>
About us: <asp:TextBox id="txtBAboutus" runat="server" TextMode="MultiLine"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlBAboutus" runat="server" ControlToValidate="txtBAboutus" ErrorMessage="About Us" Enabled="false">*</asp:RequiredFieldValidator><br>
Photo: <input type="file" id="busiPhoto" runat="server"> <asp:Label id="lblbusiPhoto" runat="server"></asp:Label><br>
<asp:CheckBox id="chkPolicy" runat="server" Text="I agree to the terms of use"></asp:CheckBox><br>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Submit"></asp:ImageButton>
</form>
</body>
</html>
