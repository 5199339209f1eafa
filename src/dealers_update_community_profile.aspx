<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.dealers_update_community_profile" %>
<%@ Register TagPrefix="uc1" TagName="toppart_dealers" Src="toppart_dealers.ascx" %>
<html>
<head><title>My community profile</title></head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<uc1:toppart_dealers id="toppart_dealers1" runat="server"></uc1:toppart_dealers>
<h1>My community profile</h1>
<asp:ValidationSummary id="ValidationSummary" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
Show my community profile:
<asp:RadioButtonList id="rblDProfile" runat="server" AutoPostBack="true" RepeatDirection="Horizontal">
<asp:ListItem Value="1">Yes</asp:ListItem>
<asp:ListItem Value="0" Selected="True">No</asp:ListItem>
</asp:RadioButtonList>
Favorite category: <asp:DropDownList id="ddlCategory" runat="server"></asp:DropDownList>
<asp:RequiredFieldValidator id="rqlCategory" runat="server" ControlToValidate="ddlCategory" InitialValue="Select..." ErrorMessage="Category">*</asp:RequiredFieldValidator><br>
Years: <asp:DropDownList id="ddlFYear" runat="server"></asp:DropDownList> to <asp:DropDownList id="ddlTYear" runat="server"></asp:DropDownList><br>
Make: <asp:DropDownList id="ddlMake" runat="server" AutoPostBack="true"></asp:DropDownList> or <asp:TextBox id="txtMake" runat="server" MaxLength="50"></asp:TextBox><br>
Models: <asp:ListBox id="lstModel" runat="server" SelectionMode="Multiple"></asp:ListBox> or <asp:TextBox id="txtModel" runat="server" MaxLength="50"></asp:TextBox><br>
Club: <asp:DropDownList id="ddlClub" runat="server"></asp:DropDownList> or <asp:TextBox id="txtClub" runat="server" MaxLength="50"></asp:TextBox><br>
Interests and experience: <asp:TextBox id="txtIandE" runat="server" TextMode="MultiLine"></asp:TextBox><br>
Photo: <input type="file" id="commPhoto" runat="server"> <asp:Label id="lblView" runat="server" Visible="false"></asp:Label><br>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Continue"></asp:ImageButton>
</form>
</body>
</html>
