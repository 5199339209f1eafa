<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.valbeVo.post_ad_edit_exp_date" %>
<html>
<head><title>Edit ad expiry date</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:ValidationSummary id="valsTestimonials" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMsg" runat="server"></asp:Label><br>
<asp:Label id="lblHead" runat="server"></asp:Label>
<asp:TextBox id="txtDate" runat="server"></asp:TextBox>
<asp:RequiredFieldValidator id="valrEdate" runat="server" ControlToValidate="txtDate" ErrorMessage="Enter the expiry date">*</asp:RequiredFieldValidator>
<asp:ImageButton id="ibtnUpdate" runat="server" AlternateText="Update"></asp:ImageButton>
</form>
</body>
</html>
