<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.submit_event" %>
<html>
<head><title>Submit an event</title></head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<asp:ValidationSummary id="ValidationSummary" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
Event title: <asp:TextBox id="txtTitle" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="valrETitle" runat="server" ControlToValidate="txtTitle" ErrorMessage="Please enter the event title">*</asp:RequiredFieldValidator><br>
Event type: <asp:DropDownList id="drpType" runat="server">
<asp:ListItem Value="">Select...</asp:ListItem>
<asp:ListItem Value="1">Car Show</asp:ListItem>
<asp:ListItem Value="2">Charity Car Donation</asp:ListItem>
<asp:ListItem Value="3">Car Auction</asp:ListItem>
</asp:DropDownList>
<asp:RequiredFieldValidator id="valrType" runat="server" ControlToValidate="drpType" InitialValue="" ErrorMessage="Please select the event type">*</asp:RequiredFieldValidator><br>
Start date: <asp:TextBox id="txtSDate" runat="server"></asp:TextBox>
<asp:RequiredFieldValidator id="valrSDate" runat="server" ControlToValidate="txtSDate" ErrorMessage="Please enter the start date">*</asp:RequiredFieldValidator>
<asp:CompareValidator id="valcSDate" runat="server" ControlToValidate="txtSDate" Operator="DataTypeCheck" Type="Date" ErrorMessage="Please enter a valid start date">*</asp:CompareValidator><br>
End date: <asp:TextBox id="txtEdate" runat="server"></asp:TextBox>
<asp:RequiredFieldValidator id="valrEDate" runat="server" ControlToValidate="txtEdate" ErrorMessage="Please enter the end date">*</asp:RequiredFieldValidator>
<asp:CompareValidator id="valcEDate" runat="server" ControlToValidate="txtEdate" Operator="DataTypeCheck" Type="Date" ErrorMessage="Please enter a valid end date">*</asp:CompareValidator><br>
Venue address: <asp:TextBox id="txtVaddress" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="valrVaddress" runat="server" ControlToValidate="txtVaddress" ErrorMessage="Please enter the venue address">*</asp:RequiredFieldValidator><br>
City: <asp:TextBox id="txtVCity" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="valrCity" runat="server" ControlToValidate="txtVCity" ErrorMessage="Please enter the city">*</asp:RequiredFieldValidator><br>
State: <asp:DropDownList id="ddlState" runat="server"></asp:DropDownList>
<asp:RequiredFieldValidator id="valrState" runat="server" ControlToValidate="ddlState" InitialValue="Select..." ErrorMessage="Please select the state">*</asp:RequiredFieldValidator><br>
Zip: <asp:TextBox id="txtZipCode" runat="server" MaxLength="10"></asp:TextBox>
<asp:RequiredFieldValidator id="valrZip" runat="server" ControlToValidate="txtZipCode" ErrorMessage="Please enter the zip code">*</asp:RequiredFieldValidator>
<asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="txtZipCode" ValidationExpression="[A-Za-z0-9 \-]{3,10}" ErrorMessage="Please enter a valid zip code">*</asp:RegularExpressionValidator><br>
Picture: <input type="file" id="file" runat="server">
<asp:RequiredFieldValidator id="valrfile" runat="server" ControlToValidate="file" ErrorMessage="Please select a picture of the event">*</asp:RequiredFieldValidator><br>
Description: <asp:TextBox id="txtDescription" runat="server" TextMode="MultiLine"></asp:TextBox>
<asp:RequiredFieldValidator id="valrDescription" runat="server" ControlToValidate="txtDescription" ErrorMessage="Please enter the description">*</asp:RequiredFieldValidator><br>
Contact person: <asp:TextBox id="txtCPerson" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="valrCPerson" runat="server" ControlToValidate="txtCPerson" ErrorMessage="Please enter the contact person">*</asp:RequiredFieldValidator><br>
Email: <asp:TextBox id="txtEmail" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="valrEmail" runat="server" ControlToValidate="txtEmail" ErrorMessage="Please enter the email">*</asp:RequiredFieldValidator>
<asp:RegularExpressionValidator id="valrgEmail" runat="server" ControlToValidate="txtEmail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="Please enter a valid email">*</asp:RegularExpressionValidator><br>
Phone: <asp:TextBox id="txtPhone" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="valrPhone" runat="server" ControlToValidate="txtPhone" ErrorMessage="Please enter the phone">*</asp:RequiredFieldValidator>
<asp:RegularExpressionValidator id="valrgPhone" runat="server" ControlToValidate="txtPhone" ValidationExpression="[0-9()+\-. ]{7,50}" ErrorMessage="Please enter a valid phone">*</asp:RegularExpressionValidator><br>
Fax: <asp:TextBox id="txtFax" runat="server" MaxLength="20"></asp:TextBox>
<asp:RegularExpressionValidator id="valrgFax" runat="server" ControlToValidate="txtFax" ValidationExpression="[0-9()+\-. ]{7,20}" ErrorMessage="Please enter a valid fax">*</asp:RegularExpressionValidator><br>
Website: <asp:TextBox id="txtWebsite" runat="server" MaxLength="100"></asp:TextBox><br>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Submit"></asp:ImageButton>
</form>
</body>
</html>
