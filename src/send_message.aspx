<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.send_message" %>
<html>
<head><title>Send a message</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1>Send a message</h1>
<asp:ValidationSummary id="valMessage" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMsg" runat="server"></asp:Label><br>
To: <asp:Label id="lblTo" runat="server"></asp:Label>
<asp:Label id="lblToEmail" runat="server" Visible="false"></asp:Label><br>
Your name: <asp:TextBox id="txtYourName" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="RetxtYourName" runat="server" ControlToValidate="txtYourName" ErrorMessage="Please enter your name">*</asp:RequiredFieldValidator><br>
Subject: <asp:TextBox id="txtSubject" runat="server" MaxLength="100"></asp:TextBox>
<asp:RequiredFieldValidator id="RetxtSubject" runat="server" ControlToValidate="txtSubject" ErrorMessage="Please enter the subject">*</asp:RequiredFieldValidator><br>
Message: <asp:TextBox id="txtMessage" runat="server" TextMode="MultiLine"></asp:TextBox>
<asp:RequiredFieldValidator id="RetxtMessage" runat="server" ControlToValidate="txtMessage" ErrorMessage="Please enter the message">*</asp:RequiredFieldValidator><br>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Send"></asp:ImageButton>
<a id="lnkMessageCenter" runat="server">Message center</a>
</form>
</body>
</html>
