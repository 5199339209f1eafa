<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.members_update_community_profile" %>
<%@ Register TagPrefix="uc1" TagName="toppart_members" Src="toppart_members.ascx" %>
<html>
<head><title>Update community profile</title></head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<uc1:toppart_members id="toppart_members1" runat="server"></uc1:toppart_members>
<h1>Community profile</h1>
<asp:ValidationSummary id="ValidationSummary" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
Show a driving profile:
<asp:RadioButtonList id="rblDProfile" runat="server" AutoPostBack="true" RepeatDirection="Horizontal">
<asp:ListItem Value="1">Yes</asp:ListItem>
<asp:ListItem Value="0" Selected="True">No</asp:ListItem>
</asp:RadioButtonList>
Category: <asp:DropDownList id="ddlCategory" runat="server"></asp:DropDownList>
<asp:RequiredFieldValidator id="rqlCategory" runat="server" ControlToValidate="ddlCategory" InitialValue="Select..." ErrorMessage="Category">*</asp:RequiredFieldValidator><br>
Years: <asp:DropDownList id="ddlFYear" runat="server"></asp:DropDownList> - <asp:DropDownList id="ddlTYear" runat="server"></asp:DropDownList><br>
Favourite make: <asp:DropDownList id="ddlMake" runat="server" AutoPostBack="true"></asp:DropDownList> or <asp:TextBox id="txtMake" runat="server" MaxLength="50"></asp:TextBox><br>
Favourite models: <asp:ListBox id="lstModel" runat="server" SelectionMode="Multiple"></asp:ListBox> or <asp:TextBox id="txtModel" runat="server" MaxLength="50"></asp:TextBox><br>
Club: <asp:DropDownList id="ddlClub" runat="server"></asp:DropDownList> or <asp:TextBox id="txtClub" runat="server" MaxLength="50"></asp:TextBox><br>
Interests and experience: <asp:TextBox id="txtIandE" runat="server" TextMode="MultiLine"></asp:TextBox><br>
Photo: <input type="file" id="commPhoto" runat="server"> <asp:Label id="lblView" runat="server" Visible="false"></asp:Label><br>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Continue"></asp:ImageButton>
</form>
</body>
</html>
