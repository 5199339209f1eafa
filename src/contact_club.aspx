<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.contact_club" %>
<html>
<head><title>Contact car club</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:ValidationSummary id="Validationsummary2" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
To: <asp:Label id="lblName" runat="server"></asp:Label>
<asp:Label id="lblToEmail" runat="server"></asp:Label><asp:Label id="lblToId" runat="server"></asp:Label><asp:Label id="lblFromEmail" runat="server"></asp:Label><br>
Your name: <asp:TextBox id="txtFName" runat="server"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlFName" runat="server" ControlToValidate="txtFName" ErrorMessage="Please enter your name">*</asp:RequiredFieldValidator><br>
Subject: <asp:TextBox id="txtSubject" runat="server"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlSubject" runat="server" ControlToValidate="txtSubject" ErrorMessage="Please enter the subject">*</asp:RequiredFieldValidator><br>
Message: <asp:TextBox id="txtMessage" runat="server" TextMode="MultiLine"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlMessage" runat="server" ControlToValidate="txtMessage" ErrorMessage="Please enter the message">*</asp:RequiredFieldValidator><br>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Send"></asp:ImageButton>
</form>
</body>
</html>
