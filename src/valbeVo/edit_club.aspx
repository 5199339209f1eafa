<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.edit_club" %>
<html>
<head><title>Edit club</title></head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<asp:ValidationSummary id="valSubmitClub" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMsg" runat="server"></asp:Label><br>
Club name: <asp:TextBox id="txtClubName" runat="server" MaxLength="500"></asp:TextBox>
<asp:RequiredFieldValidator id="RetxtClubName" runat="server" ControlToValidate="txtClubName" ErrorMessage="Please enter the club name">*</asp:RequiredFieldValidator><br>
Founded: <asp:DropDownList id="drpFound" runat="server"></asp:DropDownList>
<asp:RequiredFieldValidator id="RedrpFound" runat="server" ControlToValidate="drpFound" InitialValue="" ErrorMessage="Please select the year founded">*</asp:RequiredFieldValidator><br>
Club type: <asp:DropDownList id="drpClubType" runat="server" AutoPostBack="true">
<asp:ListItem Value="false">Local</asp:ListItem>
<asp:ListItem Value="true">National</asp:ListItem>
</asp:DropDownList>
<asp:RequiredFieldValidator id="RedrpClubType" runat="server" ControlToValidate="drpClubType" ErrorMessage="Please select the club type">*</asp:RequiredFieldValidator><br>
<span id="lblLocalClub" runat="server">Affiliated national club:</span>
<asp:DropDownList id="drpAffiliate" runat="server"></asp:DropDownList>
or other affiliation: <asp:TextBox id="txtAffiliate" runat="server" MaxLength="500"></asp:TextBox><br>
Categories: <asp:ListBox id="lsbCategories" runat="server" SelectionMode="Multiple"></asp:ListBox><br>
Make: <asp:DropDownList id="drpMake" runat="server" AutoPostBack="true"></asp:DropDownList>
or make not listed: <asp:TextBox id="txtMake" runat="server" MaxLength="50"></asp:TextBox><br>
Models: <asp:ListBox id="lsbModels" runat="server" SelectionMode="Multiple"></asp:ListBox>
or model not listed: <asp:TextBox id="txtModel" runat="server" MaxLength="50"></asp:TextBox><br>
Years: <asp:DropDownList id="drpYears1" runat="server"></asp:DropDownList> to <asp:DropDownList id="drpYears2" runat="server"></asp:DropDownList><br>
Number of members: <asp:TextBox id="txtNoMembers" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="RetxtNoMembers" runat="server" ControlToValidate="txtNoMembers" ErrorMessage="Please enter the number of members">*</asp:RequiredFieldValidator><br>
Restrictions: <asp:TextBox id="txtRestrictions" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="RetxtRestrictions" runat="server" ControlToValidate="txtRestrictions" ErrorMessage="Please enter the restrictions">*</asp:RequiredFieldValidator><br>
Newsletter: <asp:DropDownList id="drpNewsLetter" runat="server">
<asp:ListItem Value="1">No</asp:ListItem>
<asp:ListItem Value="2">Yes - Monthly</asp:ListItem>
<asp:ListItem Value="3">Yes - Quarterly</asp:ListItem>
<asp:ListItem Value="4">Yes - Semi Annual</asp:ListItem>
<asp:ListItem Value="5">Yes - Annual</asp:ListItem>
</asp:DropDownList>
<asp:RequiredFieldValidator id="RedrpNewsLetter" runat="server" ControlToValidate="drpNewsLetter" ErrorMessage="Please select the newsletter">*</asp:RequiredFieldValidator><br>
Dues: <asp:TextBox id="txtDues" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="RetxtDues" runat="server" ControlToValidate="txtDues" ErrorMessage="Please enter the dues">*</asp:RequiredFieldValidator><br>
About the club: <asp:TextBox id="txtAbout" runat="server" TextMode="MultiLine"></asp:TextBox>
<asp:RequiredFieldValidator id="RetxtAbout" runat="server" ControlToValidate="txtAbout" ErrorMessage="Please tell about the club">*</asp:RequiredFieldValidator><br>
Club photo: <input type="file" id="fileUpload" runat="server"><br>
Contact first name: <asp:TextBox id="txtCFirstName" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="RetxtCFirstName" runat="server" ControlToValidate="txtCFirstName" ErrorMessage="Please enter the first name">*</asp:RequiredFieldValidator><br>
Contact last name: <asp:TextBox id="txtCLastName" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="RetxtLastName" runat="server" ControlToValidate="txtCLastName" ErrorMessage="Please enter the last name">*</asp:RequiredFieldValidator><br>
Email: <asp:TextBox id="txtCEmail" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="RetxtEmail" runat="server" ControlToValidate="txtCEmail" ErrorMessage="Please enter the email">*</asp:RequiredFieldValidator>
<asp:RegularExpressionValidator id="RgtxtCEmail" runat="server" ControlToValidate="txtCEmail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="Please enter a valid email">*</asp:RegularExpressionValidator><br>
Address: <asp:TextBox id="txtAddress1" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="RetxtAddress1" runat="server" ControlToValidate="txtAddress1" ErrorMessage="Please enter the address">*</asp:RequiredFieldValidator>
<asp:TextBox id="txtAddress2" runat="server" MaxLength="50"></asp:TextBox><br>
City: <asp:TextBox id="txtCity" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="RetxtCity" runat="server" ControlToValidate="txtCity" ErrorMessage="Please enter the city">*</asp:RequiredFieldValidator><br>
Country: <asp:DropDownList id="drpCountry" runat="server" AutoPostBack="true"></asp:DropDownList>
<asp:RequiredFieldValidator id="RedrpCountry" runat="server" ControlToValidate="drpCountry" InitialValue="" ErrorMessage="Please select the country">*</asp:RequiredFieldValidator><br>
State: <asp:DropDownList id="drpState" runat="server"></asp:DropDownList><asp:TextBox id="txtState" runat="server" Visible="false" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="RedrpState" runat="server" ControlToValidate="drpState" InitialValue="" ErrorMessage="Please select or enter the state">*</asp:RequiredFieldValidator><br>
Zip: <asp:TextBox id="txtZipCode" runat="server" MaxLength="20"></asp:TextBox>
<asp:RequiredFieldValidator id="RetxtZipCode" runat="server" ControlToValidate="txtZipCode" ErrorMessage="Please enter the zip code">*</asp:RequiredFieldValidator>
<asp:RegularExpressionValidator id="RgtxtZipCode" runat="server" ControlToValidate="txtZipCode" ValidationExpression="[A-Za-z0-9 \-]{3,20}" ErrorMessage="Please enter a valid zip code">*</asp:RegularExpressionValidator><br>
Phone: <asp:TextBox id="txtPhone" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="RetxtPhone" runat="server" ControlToValidate="txtPhone" ErrorMessage="Please enter the phone">*</asp:RequiredFieldValidator><br>
Fax: <asp:TextBox id="txtFax" runat="server" MaxLength="50"></asp:TextBox><br>
Referral code: <asp:TextBox id="txtReferralCode" runat="server" MaxLength="50"></asp:TextBox><br>
Website: <asp:TextBox id="txtWebsite" runat="server" MaxLength="100"></asp:TextBox>
<asp:RequiredFieldValidator id="RetxtWebsite" runat="server" ControlToValidate="txtWebsite" ErrorMessage="Please enter the website">*</asp:RequiredFieldValidator><br>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Submit"></asp:ImageButton>
</form>
</body>
</html>
