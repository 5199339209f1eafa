<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.dealer_upgrade_plan" %>
<%@ Register TagPrefix="uc1" TagName="toppart_dealers" Src="toppart_dealers.ascx" %>
<html>
<head><title>Upgrade your plan</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:toppart_dealers id="toppart_dealers1" runat="server"></uc1:toppart_dealers>
<asp:ValidationSummary id="ValidationSummary" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
Plan:
<asp:RadioButton id="rblPlan1" runat="server" GroupName="plan" AutoPostBack="true" Text="Up to 12 cars"></asp:RadioButton>
<asp:RadioButton id="rblPlan2" runat="server" GroupName="plan" AutoPostBack="true" Text="12-24 cars"></asp:RadioButton>
<asp:RadioButton id="rblPlan3" runat="server" GroupName="plan" AutoPostBack="true" Text="25-48 cars"></asp:RadioButton>
<asp:RadioButton id="rblPlan4" runat="server" GroupName="plan" AutoPostBack="true" Text="Over 48 OR Auctions"></asp:RadioButton>
<asp:RadioButton id="rblPlan5" runat="server" GroupName="plan" AutoPostBack="true" Text="Trial"></asp:RadioButton><br>
Monthly cost: $<asp:Label id="lblCost" runat="server"></asp:Label><br>
Coupon code: <asp:TextBox id="txtCouponCode" runat="server" MaxLength="20"></asp:TextBox>
<asp:ImageButton id="ibtnCoupon" runat="server" AlternateText="Apply coupon" CausesValidation="false"></asp:ImageButton><br>
Total due today: $<asp:Label id="lblTotal" runat="server"></asp:Label> <asp:Label id="lblFreeMsg" runat="server" Visible="false"></asp:Label><br>
Next payment: <asp:Label id="lblNextPayment" runat="server"></asp:Label><br>
First name: <asp:TextBox id="txtFName" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlFName" runat="server" ControlToValidate="txtFName" ErrorMessage="Please enter the first name">*</asp:RequiredFieldValidator><br>
Last name: <asp:TextBox id="txtLName" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlLName" runat="server" ControlToValidate="txtLName" ErrorMessage="Please enter the last name">*</asp:RequiredFieldValidator><br>
Email: <asp:TextBox id="txtEmail" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlEmail" runat="server" ControlToValidate="txtEmail" ErrorMessage="Please enter the email address">*</asp:RequiredFieldValidator>
<asp:RegularExpressionValidator id="regEmail" runat="server" ControlToValidate="txtEmail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="Please enter a valid email address">*</asp:RegularExpressionValidator><br>
Address: <asp:TextBox id="txtAddress" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlAddress" runat="server" ControlToValidate="txtAddress" ErrorMessage="Please enter the address">*</asp:RequiredFieldValidator><br>
City: <asp:TextBox id="txtCity" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlCity" runat="server" ControlToValidate="txtCity" ErrorMessage="Please enter the city">*</asp:RequiredFieldValidator><br>
Country: <asp:DropDownList id="ddlCountry" runat="server" AutoPostBack="true">
<asp:ListItem Value="">Select...</asp:ListItem>
<asp:ListItem Value="US,233" Selected="true">United States</asp:ListItem>
<asp:ListItem Value="CA,43">Canada</asp:ListItem>
</asp:DropDownList>
<asp:RequiredFieldValidator id="rqlCountry" runat="server" ControlToValidate="ddlCountry" ErrorMessage="Please select the country">*</asp:RequiredFieldValidator><br>
State: <span id="spStar" runat="server">*</span>
<asp:DropDownList id="ddlState" runat="server">
<asp:ListItem Value="">Select...</asp:ListItem>
<asp:ListItem Value="AL">Alabama</asp:ListItem>
<asp:ListItem Value="AK">Alaska</asp:ListItem>
<asp:ListItem Value="AZ">Arizona</asp:ListItem>
<asp:ListItem Value="AR">Arkansas</asp:ListItem>
<asp:ListItem Value="CA">California</asp:ListItem>
<asp:ListItem Value="CO">Colorado</asp:ListItem>
<asp:ListItem Value="CT">Connecticut</asp:ListItem>
<asp:ListItem Value="DE">Delaware</asp:ListItem>
<asp:ListItem Value="DC">District of Columbia</asp:ListItem>
<asp:ListItem Value="FL">Florida</asp:ListItem>
<asp:ListItem Value="GA">Georgia</asp:ListItem>
<asp:ListItem Value="HI">Hawaii</asp:ListItem>
<asp:ListItem Value="ID">Idaho</asp:ListItem>
<asp:ListItem Value="IL">Illinois</asp:ListItem>
<asp:ListItem Value="IN">Indiana</asp:ListItem>
<asp:ListItem Value="IA">Iowa</asp:ListItem>
<asp:ListItem Value="KS">Kansas</asp:ListItem>
<asp:ListItem Value="KY">Kentucky</asp:ListItem>
<asp:ListItem Value="LA">Louisiana</asp:ListItem>
<asp:ListItem Value="ME">Maine</asp:ListItem>
<asp:ListItem Value="MD">Maryland</asp:ListItem>
<asp:ListItem Value="MA">Massachusetts</asp:ListItem>
<asp:ListItem Value="MI">Michigan</asp:ListItem>
<asp:ListItem Value="MN">Minnesota</asp:ListItem>
<asp:ListItem Value="MS">Mississippi</asp:ListItem>
<asp:ListItem Value="MO">Missouri</asp:ListItem>
<asp:ListItem Value="MT">Montana</asp:ListItem>
<asp:ListItem Value="NE">Nebraska</asp:ListItem>
<asp:ListItem Value="NV">Nevada</asp:ListItem>
<asp:ListItem Value="NH">New Hampshire</asp:ListItem>
<asp:ListItem Value="NJ">New Jersey</asp:ListItem>
<asp:ListItem Value="NM">New Mexico</asp:ListItem>
<asp:ListItem Value="NY">New York</asp:ListItem>
<asp:ListItem Value="NC">North Carolina</asp:ListItem>
<asp:ListItem Value="ND">North Dakota</asp:ListItem>
<asp:ListItem Value="OH">Ohio</asp:ListItem>
<asp:ListItem Value="OK">Oklahoma</asp:ListItem>
<asp:ListItem Value="OR">Oregon</asp:ListItem>
<asp:ListItem Value="PA">Pennsylvania</asp:ListItem>
<asp:ListItem Value="RI">Rhode Island</asp:ListItem>
<asp:ListItem Value="SC">South Carolina</asp:ListItem>
<asp:ListItem Value="SD">South Dakota</asp:ListItem>
<asp:ListItem Value="TN">Tennessee</asp:ListItem>
<asp:ListItem Value="TX">Texas</asp:ListItem>
<asp:ListItem Value="UT">Utah</asp:ListItem>
<asp:ListItem Value="VT">Vermont</asp:ListItem>
<asp:ListItem Value="VA">Virginia</asp:ListItem>
<asp:ListItem Value="WA">Washington</asp:ListItem>
<asp:ListItem Value="WV">West Virginia</asp:ListItem>
<asp:ListItem Value="WI">Wisconsin</asp:ListItem>
<asp:ListItem Value="WY">Wyoming</asp:ListItem>
</asp:DropDownList>
<asp:RequiredFieldValidator id="rqlState" runat="server" ControlToValidate="ddlState" ErrorMessage="Please select the state">*</asp:RequiredFieldValidator>
<asp:TextBox id="txtState" runat="server" MaxLength="50" Visible="false"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlStatetxt" runat="server" ControlToValidate="txtState" ErrorMessage="Please enter the state" Enabled="false">*</asp:RequiredFieldValidator><br>
Zip: <asp:TextBox id="txtZip" runat="server" MaxLength="20"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlZip" runat="server" ControlToValidate="txtZip" ErrorMessage="Please enter the zip code">*</asp:RequiredFieldValidator>
<asp:RegularExpressionValidator id="regZip" runat="server" ControlToValidate="txtZip" ValidationExpression="[A-Za-z0-9 \-]{3,20}" ErrorMessage="Please enter a valid zip code">*</asp:RegularExpressionValidator><br>
Name on card: <asp:TextBox id="txtCreditName" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlCreditName" runat="server" ControlToValidate="txtCreditName" ErrorMessage="Please enter the name on the card">*</asp:RequiredFieldValidator><br>
Card type: <asp:DropDownList id="ddlCardType" runat="server" AutoPostBack="true">
<asp:ListItem Value="">Select...</asp:ListItem>
<asp:ListItem Value="1">Visa</asp:ListItem>
<asp:ListItem Value="2">MasterCard</asp:ListItem>
<asp:ListItem Value="3">American Express</asp:ListItem>
<asp:ListItem Value="4">Discover</asp:ListItem>
</asp:DropDownList>
<asp:RequiredFieldValidator id="rqlCardType" runat="server" ControlToValidate="ddlCardType" ErrorMessage="Please select the card type">*</asp:RequiredFieldValidator><br>
Card number: <asp:TextBox id="txtCardNo" runat="server" MaxLength="16"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlCardNo" runat="server" ControlToValidate="txtCardNo" ErrorMessage="Please enter the card number">*</asp:RequiredFieldValidator>
<asp:RegularExpressionValidator id="regCardNumber" runat="server" ControlToValidate="txtCardNo" ValidationExpression="\d{13,16}" ErrorMessage="Please enter a valid card number">*</asp:RegularExpressionValidator><br>
Expires: <asp:DropDownList id="ddlMonth" runat="server">
<asp:ListItem Value="">MM</asp:ListItem>
<asp:ListItem Value="01">01</asp:ListItem>
<asp:ListItem Value="02">02</asp:ListItem>
<asp:ListItem Value="03">03</asp:ListItem>
<asp:ListItem Value="04">04</asp:ListItem>
<asp:ListItem Value="05">05</asp:ListItem>
<asp:ListItem Value="06">06</asp:ListItem>
<asp:ListItem Value="07">07</asp:ListItem>
<asp:ListItem Value="08">08</asp:ListItem>
<asp:ListItem Value="09">09</asp:ListItem>
<asp:ListItem Value="10">10</asp:ListItem>
<asp:ListItem Value="11">11</asp:ListItem>
<asp:ListItem Value="12">12</asp:ListItem>
</asp:DropDownList>
<asp:RequiredFieldValidator id="rqlMonth" runat="server" ControlToValidate="ddlMonth" ErrorMessage="Please select the expiry month">*</asp:RequiredFieldValidator>
<asp:DropDownList id="ddlYear" runat="server"></asp:DropDownList>
<asp:RequiredFieldValidator id="rqlYear" runat="server" ControlToValidate="ddlYear" ErrorMessage="Please select the expiry year" InitialValue="YYYY">*</asp:RequiredFieldValidator><br>
Card verification number: <asp:TextBox id="txtVerify" runat="server" MaxLength="4"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlVerify" runat="server" ControlToValidate="txtVerify" ErrorMessage="Please enter the card verification number">*</asp:RequiredFieldValidator>
<asp:RegularExpressionValidator id="regVerify" runat="server" ControlToValidate="txtVerify" ValidationExpression="\d{3,4}" ErrorMessage="Please enter a valid card verification number">*</asp:RegularExpressionValidator><br>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Submit"></asp:ImageButton>
</form>
</body>
</html>
