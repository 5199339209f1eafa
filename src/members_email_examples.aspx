<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.members_email_examples" %>
<%@ Register TagPrefix="uc1" TagName="toppart_members" Src="toppart_members.ascx" %>
<html>
<head><title><%= strTitle %></title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:toppart_members id="toppart_members1" runat="server"></uc1:toppart_members>
<h1><%= strHead %></h1>
<asp:Label id="lblBrief" runat="server"></asp:Label><br>
<asp:ValidationSummary id="ValidationSummary" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
Your name: <asp:TextBox id="txtYourName" runat="server"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlYourName" runat="server" ControlToValidate="txtYourName" ErrorMessage="Please enter your name">*</asp:RequiredFieldValidator><br>
Your e-mail: <asp:TextBox id="txtYourEmail" runat="server"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlYourEmail" runat="server" ControlToValidate="txtYourEmail" ErrorMessage="Please enter your e-mail address">*</asp:RequiredFieldValidator>
<asp:RegularExpressionValidator id="regYourEmail" runat="server" ControlToValidate="txtYourEmail" ErrorMessage="Please enter a valid e-mail address" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*">*</asp:RegularExpressionValidator><br>
Friend's name: <asp:TextBox id="txtToName" runat="server"></asp:TextBox><br>
Friend's e-mail: <asp:TextBox id="txtEmailTo" runat="server"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlEmail" runat="server" ControlToValidate="txtEmailTo" ErrorMessage="Please enter your friend's e-mail address">*</asp:RequiredFieldValidator>
<asp:RegularExpressionValidator id="regEmail" runat="server" ControlToValidate="txtEmailTo" ErrorMessage="Please enter a valid e-mail address for your friend" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*">*</asp:RegularExpressionValidator><br>
Your message: <asp:TextBox id="txtMessage" runat="server" TextMode="MultiLine"></asp:TextBox><br>
Coupon code: <asp:Label id="lblCouponCode" runat="server"></asp:Label><br>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Send"></asp:ImageButton>
</form>
</body>
</html>
