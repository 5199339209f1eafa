<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.content_management" %>
<%@ Register TagPrefix="uc1" TagName="toppart_dealers" Src="toppart_dealers.ascx" %>
<%@ Register TagPrefix="FCKeditorV2" Namespace="FredCK.FCKeditorV2" Assembly="Classic" %>
<html>
<head><title>My web site: content</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:toppart_dealers id="toppart_dealers1" runat="server"></uc1:toppart_dealers>
<h1>My web site: content</h1>
<asp:ValidationSummary id="valsContentmgmt" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
Page: <asp:DropDownList id="ddlPage" runat="server" AutoPostBack="true">
<asp:ListItem Value="">Select...</asp:ListItem>
<asp:ListItem Value="Home">Home</asp:ListItem>
<asp:ListItem Value="Services">Services</asp:ListItem>
<asp:ListItem Value="Contact">Contact</asp:ListItem>
<asp:ListItem Value="Locate">Locate</asp:ListItem>
</asp:DropDownList>
<asp:RequiredFieldValidator id="valrPage" runat="server" ControlToValidate="ddlPage" ErrorMessage="Please select a page">*</asp:RequiredFieldValidator>
<table>
<tr id="trContent" runat="server"><td>
<FCKeditorV2:FCKeditor id="txtContent" runat="server"></FCKeditorV2:FCKeditor>
<asp:RequiredFieldValidator id="valrContent" runat="server" ControlToValidate="txtContent" ErrorMessage="Please enter the content">*</asp:RequiredFieldValidator>
</td></tr>
<tr id="trSave" runat="server"><td>
<asp:CheckBox id="chkPreview" runat="server" Text="Preview in a new window"></asp:CheckBox>
<asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="ddlPage" ErrorMessage="Please select a page">*</asp:RequiredFieldValidator>
<asp:ImageButton id="ibtnSave" runat="server" AlternateText="Save"></asp:ImageButton>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Save and preview"></asp:ImageButton>
</td></tr>
</table>
</form>
</body>
</html>
