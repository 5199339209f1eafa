<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.dealer_website_contact_us" %>
<html>
<head><title>Contact us</title><asp:Literal id="ltStyleSheet" runat="server"></asp:Literal></head>
<body>
<form id="Form1" method="post" runat="server">
<a href="dealer_website.aspx">Home</a> <a href="dealer_website_inventory.aspx">Inventory</a> <a href="dealer_website_locate_us.aspx">Locate us</a> <a href="dealer_website_contact_us.aspx">Contact us</a><br>
<asp:Label id="lblContactUs" runat="server"></asp:Label><br>
<asp:ValidationSummary id="ValidationSummary" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
<asp:RadioButton id="rdbMr" runat="server" GroupName="prefix" Text="Mr." Checked="true"></asp:RadioButton>
<asp:RadioButton id="rdbMrs" runat="server" GroupName="prefix" Text="Mrs."></asp:RadioButton>
<asp:RadioButton id="rdbMiss" runat="server" GroupName="prefix" Text="Miss"></asp:RadioButton><br>
Name: <asp:TextBox id="txtName" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="valrName" runat="server" ControlToValidate="txtName" ErrorMessage="Please enter your name">*</asp:RequiredFieldValidator><br>
Address: <asp:TextBox id="txtAddress" runat="server" MaxLength="100"></asp:TextBox>
<asp:RequiredFieldValidator id="valrAddress" runat="server" ControlToValidate="txtAddress" ErrorMessage="Please enter your address">*</asp:RequiredFieldValidator><br>
City: <asp:TextBox id="txtCity" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="valrCity" runat="server" ControlToValidate="txtCity" ErrorMessage="Please enter your city">*</asp:RequiredFieldValidator><br>
Zip code: <asp:TextBox id="txtZipCode" runat="server" MaxLength="20"></asp:TextBox>
<asp:RequiredFieldValidator id="valrZipCode" runat="server" ControlToValidate="txtZipCode" ErrorMessage="Please enter your zip code">*</asp:RequiredFieldValidator>
<asp:RegularExpressionValidator id="regZip" runat="server" ControlToValidate="txtZipCode" ValidationExpression="[A-Za-z0-9 \-]{3,20}" ErrorMessage="Please enter a valid zip code">*</asp:RegularExpressionValidator><br>
Country: <asp:DropDownList id="ddlCountry" runat="server" AutoPostBack="true"></asp:DropDownList>
<asp:RequiredFieldValidator id="valrCountry" runat="server" ControlToValidate="ddlCountry" InitialValue="Select..." ErrorMessage="Please select your country">*</asp:RequiredFieldValidator><br>
State: <asp:DropDownList id="ddlState" runat="server"></asp:DropDownList>
<asp:RequiredFieldValidator id="valrState" runat="server" ControlToValidate="ddlState" InitialValue="Select..." ErrorMessage="Please select your state">*</asp:RequiredFieldValidator>
<asp:TextBox id="txtState" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="valrStatetxt" runat="server" ControlToValidate="txtState" ErrorMessage="Please enter your state">*</asp:RequiredFieldValidator><br>
Phone: <asp:TextBox id="txtPhone" runat="server" MaxLength="20"></asp:TextBox>
<asp:RequiredFieldValidator id="valrPhone" runat="server" ControlToValidate="txtPhone" ErrorMessage="Please enter your phone number">*</asp:RequiredFieldValidator><br>
Fax: <asp:TextBox id="txtFax" runat="server" MaxLength="20"></asp:TextBox><br>
E-mail: <asp:TextBox id="txtEmailAddress" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="valrEmail" runat="server" ControlToValidate="txtEmailAddress" ErrorMessage="Please enter your e-mail address">*</asp:RequiredFieldValidator>
<asp:RegularExpressionValidator id="valRegEmail" runat="server" ControlToValidate="txtEmailAddress" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="Please enter a valid e-mail address">*</asp:RegularExpressionValidator><br>
Comments: <asp:TextBox id="txtComments" runat="server" TextMode="MultiLine"></asp:TextBox><br>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Send"></asp:ImageButton>
</form>
</body>
</html>
