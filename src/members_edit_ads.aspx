<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.members_edit_ads" %>
<%@ Register TagPrefix="uc1" TagName="toppart_members" Src="toppart_members.ascx" %>
<html>
<head><title>Edit ad</title>
<script type="text/javascript">
function fnPriceChange() { var c = document.getElementById('cbPrice'); if (c) c.checked = false; }
</script></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:toppart_members id="toppart_members1" runat="server"></uc1:toppart_members>
<h1>Edit ad</h1>
<asp:ValidationSummary id="ValidationSummary" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
<asp:Label id="lblInfo" runat="server"></asp:Label><br>
Title: <asp:TextBox id="txtAdtitle" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlAdtitle" runat="server" ControlToValidate="txtAdtitle" ErrorMessage="Ad Title">*</asp:RequiredFieldValidator><br>
Price: <asp:TextBox id="txtPrice" runat="server"></asp:TextBox>
<asp:Label id="lblPrice" runat="server" Visible="false">Wanted</asp:Label>
<asp:RequiredFieldValidator id="rqlPrice" runat="server" ControlToValidate="txtPrice" ErrorMessage="Price">*</asp:RequiredFieldValidator>
<asp:CompareValidator id="cmpPrice" runat="server" ControlToValidate="txtPrice" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a valid price">*</asp:CompareValidator>
<input type="checkbox" id="cbPrice" runat="server"><asp:Label id="lblCall" runat="server">Call for price</asp:Label>
<input type="hidden" id="hidPrice" runat="server"><br>
Year: <asp:DropDownList id="ddlYear" runat="server"></asp:DropDownList><br>
Make: <asp:DropDownList id="ddlMake" runat="server" AutoPostBack="true"></asp:DropDownList> or <asp:TextBox id="txtMake" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlMake" runat="server" ControlToValidate="ddlMake" InitialValue="Select..." ErrorMessage="Select Make">*</asp:RequiredFieldValidator><br>
Model: <asp:DropDownList id="ddlModel" runat="server"></asp:DropDownList> or <asp:TextBox id="txtModel" runat="server" MaxLength="50"></asp:TextBox><br>
<asp:Label id="lblCategory" runat="server"></asp:Label>: <asp:DropDownList id="ddlCategory" runat="server"></asp:DropDownList>
<asp:RequiredFieldValidator id="rqlCategory" runat="server" ControlToValidate="ddlCategory" InitialValue="Select..." ErrorMessage="Category">*</asp:RequiredFieldValidator><br>
<asp:Panel id="pnlPartType" runat="server">
<asp:Label id="lblPartType" runat="server">Part type</asp:Label>: <asp:DropDownList id="ddlPartType" runat="server"></asp:DropDownList>
<asp:RequiredFieldValidator id="rqlPartType" runat="server" ControlToValidate="ddlPartType" InitialValue="Select..." ErrorMessage="Part Type">*</asp:RequiredFieldValidator><br>
</asp:Panel>
<asp:Panel id="pnlVehicle" runat="server">
Engine: <asp:TextBox id="txtEngine" runat="server" MaxLength="50"></asp:TextBox><br>
Transmission: <asp:TextBox id="txtTransmission" runat="server" MaxLength="50"></asp:TextBox><br>
Interior colour: <asp:TextBox id="txtInterior" runat="server" MaxLength="50"></asp:TextBox><br>
Exterior colour: <asp:TextBox id="txtExterior" runat="server" MaxLength="50"></asp:TextBox><br>
Mileage: <asp:TextBox id="txtMileage" runat="server" MaxLength="50"></asp:TextBox><br>
</asp:Panel>
Description: <asp:TextBox id="txtDescription" runat="server" TextMode="MultiLine"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlDescription" runat="server" ControlToValidate="txtDescription" ErrorMessage="Description">*</asp:RequiredFieldValidator><br>
<asp:Panel id="pnlVhlLocation" runat="server">
<asp:Label id="lblLocation" runat="server"></asp:Label><br>
City: <asp:TextBox id="txtCity" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlCity" runat="server" ControlToValidate="txtCity" ErrorMessage="City">*</asp:RequiredFieldValidator><br>
State: <asp:DropDownList id="ddlState" runat="server"></asp:DropDownList>
<asp:RequiredFieldValidator id="rqlState" runat="server" ControlToValidate="ddlState" InitialValue="Select..." ErrorMessage="State">*</asp:RequiredFieldValidator><br>
</asp:Panel>
<asp:Label id="lblCInfo" runat="server"></asp:Label><br>
Phone: <asp:TextBox id="txtPhone" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlPhone" runat="server" ControlToValidate="txtPhone" ErrorMessage="Phone">*</asp:RequiredFieldValidator><br>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Save"></asp:ImageButton>
</form>
</body>
</html>
