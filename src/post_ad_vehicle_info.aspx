<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.post_ad_vehicle_info" %>
<html>
<head><title>Ad information</title>
<script type="text/javascript">
function fnPriceChange() { var c = document.getElementById('cbPrice'); if (c) c.checked = false; }
</script></head>
<body>
<form id="Form1" method="post" runat="server">
<table><tr>
<td>Select plan</td><td id="tdHV" runat="server">Historical valuation</td><td id="tdReg" runat="server">Sign in</td>
<td>Ad information</td><td id="tdPayment" runat="server">Payment</td><td>Photos</td>
<td id="tdStepTitle" runat="server"></td>
</tr></table>
<h1><asp:Label id="lblInfo" runat="server">Vehicle Information</asp:Label></h1>
<asp:ValidationSummary id="ValidationSummary" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMessage" runat="server" Visible="false"></asp:Label><br>
Ad title: <asp:TextBox id="txtAdtitle" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlAdtitle" runat="server" ControlToValidate="txtAdtitle" ErrorMessage="Enter the ad title">*</asp:RequiredFieldValidator><br>
<asp:Label id="lblCategory" runat="server">Vehicle Category</asp:Label>:
<asp:DropDownList id="ddlCategory" runat="server"></asp:DropDownList>
<asp:RequiredFieldValidator id="rqlCategory" runat="server" ControlToValidate="ddlCategory" InitialValue="Select..." ErrorMessage="Vehicle Category">*</asp:RequiredFieldValidator><br>
<asp:Panel id="pnlPartType" runat="server">
<asp:Label id="lblPartType" runat="server">Part type</asp:Label>:
<asp:DropDownList id="ddlPartType" runat="server"></asp:DropDownList>
<asp:RequiredFieldValidator id="rqlPartType" runat="server" ControlToValidate="ddlPartType" InitialValue="Select..." ErrorMessage="Part Type">*</asp:RequiredFieldValidator>
</asp:Panel>
Year: <asp:DropDownList id="ddlYear" runat="server"></asp:DropDownList><br>
Make: <asp:DropDownList id="ddlMake" runat="server" AutoPostBack="true"></asp:DropDownList> or <asp:TextBox id="txtMake" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlMake" runat="server" ControlToValidate="txtMake" ErrorMessage="Enter Make">*</asp:RequiredFieldValidator><br>
Model: <asp:DropDownList id="ddlModel" runat="server"></asp:DropDownList> or <asp:TextBox id="txtModel" runat="server" MaxLength="50"></asp:TextBox><br>
<asp:Panel id="pnlVehicle" runat="server">
Engine: <asp:TextBox id="txtEngine" runat="server" MaxLength="50"></asp:TextBox><br>
Transmission: <asp:TextBox id="txtTransmission" runat="server" MaxLength="50"></asp:TextBox><br>
Interior color: <asp:TextBox id="txtInterior" runat="server" MaxLength="50"></asp:TextBox><br>
Exterior color: <asp:TextBox id="txtExterior" runat="server" MaxLength="50"></asp:TextBox><br>
Mileage: <asp:TextBox id="txtMileage" runat="server" MaxLength="50"></asp:TextBox><br>
</asp:Panel>
Price: $<asp:TextBox id="txtPrice" runat="server"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlPrice" runat="server" ControlToValidate="txtPrice" ErrorMessage="Enter the price">*</asp:RequiredFieldValidator>
<asp:CompareValidator id="cmpPrice" runat="server" ControlToValidate="txtPrice" Operator="DataTypeCheck" Type="Currency" ErrorMessage="Enter a valid price">*</asp:CompareValidator>
<input type="checkbox" id="cbPrice" runat="server"><asp:Label id="lblCall" runat="server">Call for price</asp:Label>
<asp:Label id="lblPrice" runat="server" Visible="false">Wanted</asp:Label>
<input type="hidden" id="hidPrice" runat="server"><br>
Description: <asp:TextBox id="txtDescription" runat="server" TextMode="MultiLine"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlDescription" runat="server" ControlToValidate="txtDescription" ErrorMessage="Enter the description">*</asp:RequiredFieldValidator><br>
<asp:Panel id="pnlVhlLocation" runat="server">
<asp:Label id="lblLocation" runat="server">Vehicle Location</asp:Label><br>
City: <asp:TextBox id="txtCity" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlCity" runat="server" ControlToValidate="txtCity" ErrorMessage="Enter the city">*</asp:RequiredFieldValidator><br>
State: <asp:DropDownList id="ddlState" runat="server"></asp:DropDownList>
<asp:RequiredFieldValidator id="rqlState" runat="server" ControlToValidate="ddlState" InitialValue="Select..." ErrorMessage="Select the state">*</asp:RequiredFieldValidator><br>
</asp:Panel>
<asp:Label id="lblCInfo" runat="server">Contact Information to Display</asp:Label><br>
Name: <asp:TextBox id="txtName" runat="server" MaxLength="50"></asp:TextBox><br>
Phone: <asp:TextBox id="txtPhone" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlPhone" runat="server" ControlToValidate="txtPhone" ErrorMessage="Enter the phone">*</asp:RequiredFieldValidator><br>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Continue"></asp:ImageButton>
</form>
</body>
</html>
