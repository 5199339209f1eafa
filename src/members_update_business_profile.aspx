<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.members_update_Business_profile" %>
<%@ Register TagPrefix="uc1" TagName="toppart_members" Src="toppart_members.ascx" %>
<html>
<head><title>Update business profile</title></head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<uc1:toppart_members id="toppart_members1" runat="server"></uc1:toppart_members>
<h1>Business profile</h1>
<asp:ValidationSummary id="ValidationSummary" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
Do you cater to the classic car community with a business:
<asp:RadioButtonList id="rblBusiness" runat="server" AutoPostBack="true" RepeatDirection="Horizontal">
<asp:ListItem Value="1">Yes</asp:ListItem>
<asp:ListItem Value="0" Selected="True">No</asp:ListItem>
</asp:RadioButtonList>
Company: <asp:TextBox id="txtBCompany" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlBCompany" runat="server" ControlToValidate="txtBCompany" ErrorMessage="Company Name">*</asp:RequiredFieldValidator><br>
Category: <asp:DropDownList id="ddlBCategory" runat="server"></asp:DropDownList>
<asp:RequiredFieldValidator id="rqlBCategory" runat="server" ControlToValidate="ddlBCategory" InitialValue="Select..." ErrorMessage="Business Category">*</asp:RequiredFieldValidator><br>
Phone: <asp:TextBox id="txtBPhone" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlBPhone" runat="server" ControlToValidate="txtBPhone" ErrorMessage="Phone">*</asp:RequiredFieldValidator><br>
Fax: <asp:TextBox id="txtBFax" runat="server" MaxLength="50"></asp:TextBox><br>
Web site: <asp:TextBox id="txtBURL" runat="server" MaxLength="100"></asp:TextBox><br>
Email: <asp:TextBox id="txtBEmail" runat="server" MaxLength="50"></asp:TextBox><br>
Street address: <asp:TextBox id="txtBStreet1" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlBStreet1" runat="server" ControlToValidate="txtBStreet1" ErrorMessage="Street Address">*</asp:RequiredFieldValidator><br>
Street address line 2: <asp:TextBox id="txtBStreet2" runat="server" MaxLength="50"></asp:TextBox><br>
City: <asp:TextBox id="txtBCity" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlBCity" runat="server" ControlToValidate="txtBCity" ErrorMessage="City">*</asp:RequiredFieldValidator><br>
Country: <asp:DropDownList id="ddlBCountry" runat="server" AutoPostBack="true"></asp:DropDownList>
<asp:RequiredFieldValidator id="rqlBCoutry" runat="server" ControlToValidate="ddlBCountry" InitialValue="Select..." ErrorMessage="Country">*</asp:RequiredFieldValidator><br>
State: <span id="spStar" runat="server">*</span>
<asp:DropDownList id="ddlBState" runat="server"></asp:DropDownList>
<asp:RequiredFieldValidator id="rqlBState" runat="server" ControlToValidate="ddlBState" InitialValue="Select..." ErrorMessage="State">*</asp:RequiredFieldValidator>
<asp:TextBox id="txtBState" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlBStatetxt" runat="server" ControlToValidate="txtBState" ErrorMessage="State">*</asp:RequiredFieldValidator><br>
Zip: <asp:TextBox id="txtBZip" runat="server" MaxLength="20"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlBZip" runat="server" ControlToValidate="txtBZip" ErrorMessage="Zip">*</asp:RequiredFieldValidator>
<asp:RegularExpressionValidator id="regBZip" runat="server" ControlToValidate="txtBZip" ValidationExpression="[A-Za-z0-9 \-]{3,20}" ErrorMessage="Please enter a valid zip code">*</asp:RegularExpressionValidator><br>
About us: <asp:TextBox id="txtBAboutus" runat="server" TextMode="MultiLine"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlBAboutus" runat="server" ControlToValidate="txtBAboutus" ErrorMessage="About Us">*</asp:RequiredFieldValidator><br>
Photo: <input type="file" id="busiPhoto" runat="server"> <asp:Label id="lblView" runat="server" Visible="false"></asp:Label><br>
<asp:CheckBox id="chkPolicy" runat="server" Text="I agree to the terms of use"></asp:CheckBox>
<asp:CustomValidator id="vldPrivacyCheck" runat="server" ErrorMessage="Please agree to the terms of use">*</asp:CustomValidator><br>
<asp:ImageButton id="ibtnUpdate" runat="server" AlternateText="Update"></asp:ImageButton>
</form>
</body>
</html>
