<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.show_to_friend" %>
<html>
<head><title>Show a friend</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1>Show this listing to a friend</h1>
<asp:ValidationSummary id="valMessage" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMsg" runat="server"></asp:Label><br>
<asp:Label id="lblView" runat="server" Visible="false">Listing: </asp:Label><asp:Label id="lblURL" runat="server" Visible="false"></asp:Label><br>
Your name: <asp:TextBox id="txtFromName" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="valrFromName" runat="server" ControlToValidate="txtFromName" ErrorMessage="Enter your name">*</asp:RequiredFieldValidator><br>
Your e-mail: <asp:TextBox id="txtFromEmail" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="valrEmail" runat="server" ControlToValidate="txtFromEmail" ErrorMessage="Enter your e-mail address">*</asp:RequiredFieldValidator>
<asp:RegularExpressionValidator id="valeEmail" runat="server" ControlToValidate="txtFromEmail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="Enter a valid e-mail address">*</asp:RegularExpressionValidator><br>
Friend's name: <asp:TextBox id="txtToName" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="valrName" runat="server" ControlToValidate="txtToName" ErrorMessage="Enter your friend's name">*</asp:RequiredFieldValidator><br>
Friend's e-mail: <asp:TextBox id="txtToEmail" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="valrToEmail" runat="server" ControlToValidate="txtToEmail" ErrorMessage="Enter your friend's e-mail address">*</asp:RequiredFieldValidator>
<asp:RegularExpressionValidator id="valeToEmail" runat="server" ControlToValidate="txtToEmail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="Enter a valid e-mail address for your friend">*</asp:RegularExpressionValidator><br>
Message: <asp:TextBox id="txtMessage" runat="server" TextMode="MultiLine"></asp:TextBox>
<asp:RequiredFieldValidator id="valrMessage" runat="server" ControlToValidate="txtMessage" ErrorMessage="Enter a message">*</asp:RequiredFieldValidator><br>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Send"></asp:ImageButton>
</form>
</body>
</html>
