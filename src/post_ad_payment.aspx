<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.post_ad_payment" %>
<html>
<head><title>Payment</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Image id="imgHead" runat="server" ImageUrl="images/blank.gif" AlternateText="Payment"></asp:Image>
<asp:Panel id="pnlSteps" runat="server"><b>Step 5 of 6</b></asp:Panel>
<asp:ValidationSummary id="ValidationSummary" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
<table>
<tr><td>Listing: <asp:Label id="lblListing" runat="server"></asp:Label><asp:Label id="lblHvt" runat="server"></asp:Label></td><td>$<asp:Label id="lblCost" runat="server"></asp:Label></td></tr>
<tr><td>Coupon code: <asp:TextBox id="txtCouponCode" runat="server" MaxLength="50"></asp:TextBox>
<asp:ImageButton id="ibtnCoupon" runat="server" AlternateText="Apply coupon" CausesValidation="false"></asp:ImageButton></td><td><asp:Label id="lblCouponVal" runat="server"></asp:Label></td></tr>
<tr><td>Total</td><td>$<asp:Label id="lblTotal" runat="server"></asp:Label></td></tr>
<tr id="idBillInfo" runat="server"><td colspan="2">
<b>Billing information</b><br>
First name: <asp:TextBox id="txtFName" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlFName" runat="server" ControlToValidate="txtFName" ErrorMessage="Enter the first name">*</asp:RequiredFieldValidator><br>
Last name: <asp:TextBox id="txtLName" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlLName" runat="server" ControlToValidate="txtLName" ErrorMessage="Enter the last name">*</asp:RequiredFieldValidator><br>
E-mail: <asp:TextBox id="txtEmail" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlEmail" runat="server" ControlToValidate="txtEmail" ErrorMessage="Enter the e-mail address">*</asp:RequiredFieldValidator>
<asp:RegularExpressionValidator id="regEmail" runat="server" ControlToValidate="txtEmail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="Enter a valid e-mail address">*</asp:RegularExpressionValidator><br>
Address: <asp:TextBox id="txtAddress" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlAddress" runat="server" ControlToValidate="txtAddress" ErrorMessage="Enter the address">*</asp:RequiredFieldValidator><br>
City: <asp:TextBox id="txtCity" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlCity" runat="server" ControlToValidate="txtCity" ErrorMessage="Enter the city">*</asp:RequiredFieldValidator><br>
Country: <asp:DropDownList id="ddlCountry" runat="server" AutoPostBack="true"><asp:ListItem Value="US,233">United States</asp:ListItem><asp:ListItem Value="CA,43">Canada</asp:ListItem></asp:DropDownList>
<asp:RequiredFieldValidator id="rqlCountry" runat="server" ControlToValidate="ddlCountry" ErrorMessage="Select the country">*</asp:RequiredFieldValidator><br>
State: <span id="spStar" runat="server">*</span>
<asp:DropDownList id="ddlState" runat="server"><asp:ListItem Value="">Select...</asp:ListItem><asp:ListItem Value="AL">Alabama</asp:ListItem><asp:ListItem Value="AK">Alaska</asp:ListItem><asp:ListItem Value="AZ">Arizona</asp:ListItem><asp:ListItem Value="AR">Arkansas</asp:ListItem><asp:ListItem Value="CA">California</asp:ListItem><asp:ListItem Value="CO">Colorado</asp:ListItem><asp:ListItem Value="CT">Connecticut</asp:ListItem><asp:ListItem Value="DE">Delaware</asp:ListItem><asp:ListItem Value="DC">District of Columbia</asp:ListItem><asp:ListItem Value="FL">Florida</asp:ListItem><asp:ListItem Value="GA">Georgia</asp:ListItem><asp:ListItem Value="HI">Hawaii</asp:ListItem><asp:ListItem Value="ID">Idaho</asp:ListItem><asp:ListItem Value="IL">Illinois</asp:ListItem><asp:ListItem Value="IN">Indiana</asp:ListItem><asp:ListItem Value="IA">Iowa</asp:ListItem><asp:ListItem Value="KS">Kansas</asp:ListItem><asp:ListItem Value="KY">Kentucky</asp:ListItem><asp:ListItem Value="LA">Louisiana</asp:ListItem><asp:ListItem Value="ME">Maine</asp:ListItem><asp:ListItem Value="MD">Maryland</asp:ListItem><asp:ListItem Value="MA">Massachusetts</asp:ListItem><asp:ListItem Value="MI">Michigan</asp:ListItem><asp:ListItem Value="MN">Minnesota</asp:ListItem><asp:ListItem Value="MS">Mississippi</asp:ListItem><asp:ListItem Value="MO">Missouri</asp:ListItem><asp:ListItem Value="MT">Montana</asp:ListItem><asp:ListItem Value="NE">Nebraska</asp:ListItem><asp:ListItem Value="NV">Nevada</asp:ListItem><asp:ListItem Value="NH">New Hampshire</asp:ListItem><asp:ListItem Value="NJ">New Jersey</asp:ListItem><asp:ListItem Value="NM">New Mexico</asp:ListItem><asp:ListItem Value="NY">New York</asp:ListItem><asp:ListItem Value="NC">North Carolina</asp:ListItem><asp:ListItem Value="ND">North Dakota</asp:ListItem><asp:ListItem Value="OH">Ohio</asp:ListItem><asp:ListItem Value="OK">Oklahoma</asp:ListItem><asp:ListItem Value="OR">Oregon</asp:ListItem><asp:ListItem Value="PA">Pennsylvania</asp:ListItem><asp:ListItem Value="RI">Rhode Island</asp:ListItem><asp:ListItem Value="SC">South Carolina</asp:ListItem><asp:ListItem Value="SD">South Dakota</asp:ListItem><asp:ListItem Value="TN">Tennessee</asp:ListItem><asp:ListItem Value="TX">Texas</asp:ListItem><asp:ListItem Value="UT">Utah</asp:ListItem><asp:ListItem Value="VT">Vermont</asp:ListItem><asp:ListItem Value="VA">Virginia</asp:ListItem><asp:ListItem Value="WA">Washington</asp:ListItem><asp:ListItem Value="WV">West Virginia</asp:ListItem><asp:ListItem Value="WI">Wisconsin</asp:ListItem><asp:ListItem Value="WY">Wyoming</asp:ListItem></asp:DropDownList>
<asp:RequiredFieldValidator id="rqlState" runat="server" ControlToValidate="ddlState" ErrorMessage="Select the state">*</asp:RequiredFieldValidator>
<asp:TextBox id="txtState" runat="server" MaxLength="50" Visible="false"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlStatetxt" runat="server" ControlToValidate="txtState" ErrorMessage="Enter the state" Enabled="false">*</asp:RequiredFieldValidator><br>
Zip: <asp:TextBox id="txtZip" runat="server" MaxLength="20"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlZip" runat="server" ControlToValidate="txtZip" ErrorMessage="Enter the zip code">*</asp:RequiredFieldValidator>
<asp:RegularExpressionValidator id="regZip" runat="server" ControlToValidate="txtZip" ValidationExpression="[0-9A-Za-z -]{3,10}" ErrorMessage="Enter a valid zip code">*</asp:RegularExpressionValidator>
</td></tr>
<tr id="idCCInfo" runat="server"><td colspan="2">
<b>Credit card information</b><br>
Name on card: <asp:TextBox id="txtCreditName" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlCreditName" runat="server" ControlToValidate="txtCreditName" ErrorMessage="Enter the name on the card">*</asp:RequiredFieldValidator><br>
Card type: <asp:DropDownList id="ddlCardType" runat="server"><asp:ListItem Value="">Select...</asp:ListItem><asp:ListItem>Visa</asp:ListItem><asp:ListItem>MasterCard</asp:ListItem><asp:ListItem>American Express</asp:ListItem><asp:ListItem>Discover</asp:ListItem></asp:DropDownList>
<asp:RequiredFieldValidator id="rqlCardType" runat="server" ControlToValidate="ddlCardType" ErrorMessage="Select the card type">*</asp:RequiredFieldValidator><br>
Card number: <asp:TextBox id="txtCardNo" runat="server" MaxLength="16"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlCardNo" runat="server" ControlToValidate="txtCardNo" ErrorMessage="Enter the card number">*</asp:RequiredFieldValidator>
<asp:RegularExpressionValidator id="regCardNumber" runat="server" ControlToValidate="txtCardNo" ValidationExpression="\d{13,16}" ErrorMessage="Enter a valid card number">*</asp:RegularExpressionValidator><br>
Expires: <asp:DropDownList id="ddlMonth" runat="server"><asp:ListItem Value="">MM</asp:ListItem><asp:ListItem>01</asp:ListItem><asp:ListItem>02</asp:ListItem><asp:ListItem>03</asp:ListItem><asp:ListItem>04</asp:ListItem><asp:ListItem>05</asp:ListItem><asp:ListItem>06</asp:ListItem><asp:ListItem>07</asp:ListItem><asp:ListItem>08</asp:ListItem><asp:ListItem>09</asp:ListItem><asp:ListItem>10</asp:ListItem><asp:ListItem>11</asp:ListItem><asp:ListItem>12</asp:ListItem></asp:DropDownList>
<asp:RequiredFieldValidator id="rqlMonth" runat="server" ControlToValidate="ddlMonth" ErrorMessage="Select the expiry month">*</asp:RequiredFieldValidator>
<asp:DropDownList id="ddlYear" runat="server"></asp:DropDownList>
<asp:RequiredFieldValidator id="rqlYear" runat="server" ControlToValidate="ddlYear" InitialValue="YYYY" ErrorMessage="Select the expiry year">*</asp:RequiredFieldValidator><br>
Verification number: <asp:TextBox id="txtVerify" runat="server" MaxLength="4"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlVerify" runat="server" ControlToValidate="txtVerify" ErrorMessage="Enter the verification number">*</asp:RequiredFieldValidator>
<asp:RegularExpressionValidator id="regVerify" runat="server" ControlToValidate="txtVerify" ValidationExpression="\d{3,4}" ErrorMessage="Enter a valid verification number">*</asp:RegularExpressionValidator>
</td></tr>
</table>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Pay"></asp:ImageButton>
<asp:ImageButton id="ibtnUploadPhoto" runat="server" AlternateText="Continue to photos" Visible="false" CausesValidation="false"></asp:ImageButton>
</form>
</body>
</html>
