<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.edit_member_community" %>
<html>
<head><title>Edit member community</title></head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<asp:Label id="lblHead" runat="server"></asp:Label><br>
<asp:ValidationSummary id="ValidationSummary" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
Community profile:
<asp:RadioButtonList id="rblDProfile" runat="server" AutoPostBack="true" RepeatLayout="Flow">
<asp:ListItem Value="1">Yes</asp:ListItem>
<asp:ListItem Value="0" Selected="True">No</asp:ListItem>
</asp:RadioButtonList><br>
Category: <asp:DropDownList id="ddlCategory" runat="server"></asp:DropDownList>
<asp:RequiredFieldValidator id="rqlCategory" runat="server" ControlToValidate="ddlCategory" InitialValue="Select..." ErrorMessage="Please select the category">*</asp:RequiredFieldValidator><br>
Years: <asp:DropDownList id="ddlFYear" runat="server"></asp:DropDownList> to <asp:DropDownList id="ddlTYear" runat="server"></asp:DropDownList><br>
Make: <asp:DropDownList id="ddlMake" runat="server" AutoPostBack="true"></asp:DropDownList> or <asp:TextBox id="txtMake" runat="server" MaxLength="50"></asp:TextBox><br>
Model: <asp:ListBox id="lstModel" runat="server" SelectionMode="Multiple"></asp:ListBox> or <asp:TextBox id="txtModel" runat="server" MaxLength="50"></asp:TextBox><br>
Club: <asp:DropDownList id="ddlClub" runat="server"></asp:DropDownList> or <asp:TextBox id="txtClub" runat="server" MaxLength="50"></asp:TextBox><br>
Interests: <asp:TextBox id="txtIandE" runat="server" TextMode="MultiLine"></asp:TextBox><br>
Photo: <asp:Label id="lblImageName" runat="server"></asp:Label> <asp:Label id="lblView" runat="server" Visible="false"></asp:Label> <input id="commPhoto" type="file" runat="server"><br>
Go on to the business profile:
<asp:ImageButton id="ibtnYesContinue" runat="server" AlternateText="Yes, continue"></asp:ImageButton>
<asp:ImageButton id="ibtnNoContinue" runat="server" AlternateText="No, save"></asp:ImageButton>
</form>
</body>
</html>
