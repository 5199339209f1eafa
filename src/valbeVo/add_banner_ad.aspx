<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.add_banner_ad" %>
<html>
<head><title>Add banner ad</title></head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<asp:ValidationSummary id="ValidationSummary" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
Page: <asp:DropDownList id="ddlPage" runat="server"></asp:DropDownList>
<asp:RequiredFieldValidator id="valrPage" runat="server" ControlToValidate="ddlPage" InitialValue="Select" ErrorMessage="Select the page">*</asp:RequiredFieldValidator><br>
Banner name: <asp:TextBox id="txtBannerName" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="valrBanner" runat="server" ControlToValidate="txtBannerName" ErrorMessage="Enter the banner name">*</asp:RequiredFieldValidator><br>
Advertiser: <asp:TextBox id="txtMember" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="valrMember" runat="server" ControlToValidate="txtMember" ErrorMessage="Enter the advertiser name">*</asp:RequiredFieldValidator><br>
Email: <asp:TextBox id="txtEmailAddress" runat="server" MaxLength="100"></asp:TextBox>
<asp:RequiredFieldValidator id="valrEmailAddress" runat="server" ControlToValidate="txtEmailAddress" ErrorMessage="Enter the email address">*</asp:RequiredFieldValidator>
<asp:RegularExpressionValidator id="valRegEmailAddress" runat="server" ControlToValidate="txtEmailAddress" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="Enter a valid email address">*</asp:RegularExpressionValidator><br>
Web address: <asp:TextBox id="txtURL" runat="server" MaxLength="100"></asp:TextBox>
<asp:RequiredFieldValidator id="valrURL" runat="server" ControlToValidate="txtURL" ErrorMessage="Enter the web address">*</asp:RequiredFieldValidator>
<asp:RegularExpressionValidator id="valRegURL" runat="server" ControlToValidate="txtURL" ValidationExpression="https?://([\w-]+\.)+[\w-]+(/[\w- ./?%&amp;=]*)?" ErrorMessage="Enter a valid web address">*</asp:RegularExpressionValidator><br>
Image (468x60 footer, 120x600 right): <input id="fleImage" type="file" runat="server">
<asp:RequiredFieldValidator id="valrImage" runat="server" ControlToValidate="fleImage" ErrorMessage="Select the image">*</asp:RequiredFieldValidator><br>
<asp:ImageButton id="ibtnAddNew" runat="server" AlternateText="Add"></asp:ImageButton>
</form>
</body>
</html>
