<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.Classic_Car_Price_Guide" %>
<%@ Register TagPrefix="uc1" TagName="toppart_members" Src="toppart_members.ascx" %>
<html>
<head><title>Classic car price guide</title>
<script>
function fdU(s) { return s; }
function fill(sel, items, first) {
	sel.options.length = 0;
	sel.options[0] = new Option(first, '');
	for (var i = 0; i < items.length; i++) if (items[i] != '') sel.options[sel.options.length] = new Option(items[i], items[i]);
}
function getData(q, sel, first) {
	var x = new XMLHttpRequest();
	x.open('GET', 'getdata.aspx?' + q, false);
	x.send(null);
	fill(sel, x.responseText.split('^'), first);
}
function loadYears() {
	var y = [];
	for (var i = 0; i < arrYears.length; i++) y[i] = arrYears[i][0];
	fill(document.getElementById('ddlCarYear'), y, 'Year');
}
function yearChanged() {
	getData('pgFunction=1&strYear=' + encodeURIComponent(document.getElementById('ddlCarYear').value), document.getElementById('ddlMake'), 'Make');
	fill(document.getElementById('ddlModel'), [], 'Model');
}
function makeChanged() {
	getData('pgFunction=2&strYear=' + encodeURIComponent(document.getElementById('ddlCarYear').value) + '&strHVTMake=' + encodeURIComponent(document.getElementById('ddlMake').value), document.getElementById('ddlModel'), 'Model');
}
function fnValidateForm() {
	var y = document.getElementById('ddlCarYear').value, m = document.getElementById('ddlMake').value, d = document.getElementById('ddlModel').value;
	if (y == '' || m == '' || d == '') { alert('Please select the year, make and model'); return false; }
	document.getElementById('hidYear').value = y;
	document.getElementById('hidMake').value = m;
	document.getElementById('hidModel').value = d;
	return true;
}
</script>
</head>
<body onload="loadYears()">
<form id="Form1" method="post" runat="server">
<asp:LoginView id="lvMember" runat="server"><LoggedInTemplate><uc1:toppart_members id="toppart_members1" runat="server"></uc1:toppart_members></LoggedInTemplate></asp:LoginView>
<asp:ValidationSummary id="ValidationSummary" runat="server"></asp:ValidationSummary>
<asp:Label id="lblSummary" runat="server"></asp:Label>
<asp:Label id="lblMessage" runat="server"></asp:Label>
<asp:Label id="lblErrMsg" runat="server"></asp:Label><br>
<a href="hvt_tryriskfree.aspx">Subscribe to the historical valuation guide</a><br>
Request a valuation:<br>
Year: <select id="ddlCarYear" runat="server" onchange="yearChanged()"></select>
<asp:RequiredFieldValidator id="rqlCarYear" runat="server" ControlToValidate="ddlCarYear" ErrorMessage="Please select the year" Enabled="false">*</asp:RequiredFieldValidator>
Make: <select id="ddlMake" runat="server" onchange="makeChanged()"></select>
<asp:RequiredFieldValidator id="rqlMake" runat="server" ControlToValidate="ddlMake" ErrorMessage="Please select the make" Enabled="false">*</asp:RequiredFieldValidator>
Model: <select id="ddlModel" runat="server"></select>
<asp:RequiredFieldValidator id="rqlModel" runat="server" ControlToValidate="ddlModel" ErrorMessage="Please select the model" Enabled="false">*</asp:RequiredFieldValidator><br>
<input id="hidYear" type="hidden" runat="server"><input id="hidMake" type="hidden" runat="server"><input id="hidModel" type="hidden" runat="server">
Mileage: <asp:TextBox id="txtMileage" runat="server"></asp:TextBox><br>
Condition: <asp:TextBox id="txtCondition" runat="server"></asp:TextBox><br>
Other information: <asp:TextBox id="txtOtherInfo" runat="server" TextMode="MultiLine"></asp:TextBox><br>
<table><tr><td id="idContactInfo" runat="server"><asp:Literal id="litContactMemberInfo" runat="server"></asp:Literal></td></tr></table>
First name: <asp:TextBox id="txtFName" runat="server"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlFName" runat="server" ControlToValidate="txtFName" ErrorMessage="Please enter the first name">*</asp:RequiredFieldValidator><br>
Last name: <asp:TextBox id="txtLName" runat="server"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlLName" runat="server" ControlToValidate="txtLName" ErrorMessage="Please enter the last name">*</asp:RequiredFieldValidator><br>
Email: <asp:TextBox id="txtEmail" runat="server"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlEmail" runat="server" ControlToValidate="txtEmail" ErrorMessage="Please enter the email address">*</asp:RequiredFieldValidator>
<asp:RegularExpressionValidator id="regEmail" runat="server" ControlToValidate="txtEmail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="Please enter a valid email address">*</asp:RegularExpressionValidator><br>
Phone: <asp:TextBox id="txtPhone" runat="server"></asp:TextBox><br>
Address: <asp:TextBox id="txtAddress" runat="server"></asp:TextBox><br>
City: <asp:TextBox id="txtCity" runat="server"></asp:TextBox><br>
State: <asp:TextBox id="txtState" runat="server"></asp:TextBox> <asp:DropDownList id="ddlState" runat="server" Visible="false"></asp:DropDownList><br>
Zip: <asp:TextBox id="txtZip" runat="server"></asp:TextBox>
<asp:RegularExpressionValidator id="regZip" runat="server" ControlToValidate="txtZip" ValidationExpression="[A-Za-z0-9 \-]{3,20}" ErrorMessage="Please enter a valid zip code">*</asp:RegularExpressionValidator><br>
<asp:ImageButton id="ibtnSubmitPg" runat="server" AlternateText="Send request"></asp:ImageButton>
</form>
</body>
</html>
