<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.edit_template" %>
<%@ Register TagPrefix="uc1" TagName="toppart_dealers" Src="toppart_dealers.ascx" %>
<html>
<head><title>My web site: template</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:toppart_dealers id="toppart_dealers1" runat="server"></uc1:toppart_dealers>
<h1>My web site: template</h1>
<asp:ValidationSummary id="valsEditTemplate" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
Site title: <asp:TextBox id="txtTitle" runat="server" MaxLength="100"></asp:TextBox>
<asp:RequiredFieldValidator id="valrTitle" runat="server" ControlToValidate="txtTitle" ErrorMessage="Please enter the site title">*</asp:RequiredFieldValidator><br>
Color:
<asp:RadioButton id="radColor1" runat="server" GroupName="color" Text="Color 1"></asp:RadioButton>
<asp:RadioButton id="radColor2" runat="server" GroupName="color" Text="Color 2"></asp:RadioButton>
<asp:RadioButton id="radColor3" runat="server" GroupName="color" Text="Color 3"></asp:RadioButton>
<asp:RadioButton id="radColor4" runat="server" GroupName="color" Text="Color 4"></asp:RadioButton>
<asp:RadioButton id="radColor5" runat="server" GroupName="color" Text="Color 5"></asp:RadioButton><br>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Continue"></asp:ImageButton>
</form>
</body>
</html>
