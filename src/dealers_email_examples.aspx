<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.dealers_email_examples" %>
<%@ Register TagPrefix="uc1" TagName="toppart_dealers" Src="toppart_dealers.ascx" %>
<html>
<head><title><%= strTitle %></title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:toppart_dealers id="toppart_dealers1" runat="server"></uc1:toppart_dealers>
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
<asp:RegularExpressionValidator id="regEmailTo" runat="server" ControlToValidate="txtEmailTo" ErrorMessage="Please enter a valid e-mail address for your friend" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*">*</asp:RegularExpressionValidator><br>
Your message: <asp:TextBox id="txtMessage" runat="server" TextMode="MultiLine"></asp:TextBox><br>
Coupon code: <asp:Label id="lblCouponCode" runat="server"></asp:Label><br>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Send"></asp:ImageButton>
</form>
</body>
</html>
