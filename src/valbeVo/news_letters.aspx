<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.news_letters" %>
<html>
<head><title>Newsletters</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:ValidationSummary id="Validationsummary2" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
Subscribers: <asp:ListBox id="lstEmail1" runat="server" SelectionMode="Multiple"></asp:ListBox>
<asp:Button id="btnAdd" runat="server" Text="Add" CausesValidation="false"></asp:Button>
<asp:Button id="btnAddall" runat="server" Text="Add all" CausesValidation="false"></asp:Button>
<asp:Button id="btnRemove" runat="server" Text="Remove" CausesValidation="false"></asp:Button>
Send to: <asp:ListBox id="lstEmail2" runat="server" SelectionMode="Multiple"></asp:ListBox><br>
Subject: <asp:TextBox id="txtSubject" runat="server"></asp:TextBox>
<asp:RequiredFieldValidator id="valrSubject" runat="server" ControlToValidate="txtSubject" ErrorMessage="Enter the subject">*</asp:RequiredFieldValidator><br>
<asp:RadioButton id="rdoNewsLetter" runat="server" GroupName="grpSend" Text="Newsletter" AutoPostBack="true"></asp:RadioButton>
<asp:RadioButton id="rdoMessage" runat="server" GroupName="grpSend" Text="Message" AutoPostBack="true"></asp:RadioButton>
<asp:RadioButton id="rdoNewsMsg" runat="server" GroupName="grpSend" Text="Newsletter and message" AutoPostBack="true"></asp:RadioButton><br>
<asp:Label id="lblTitle" runat="server" Visible="false">Text:</asp:Label>
<asp:TextBox id="txtDescription" runat="server" TextMode="MultiLine" Visible="false"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlDescription" runat="server" ControlToValidate="txtDescription" ErrorMessage="Enter the newsletter" Enabled="false">*</asp:RequiredFieldValidator>
<asp:TextBox id="txtMessage" runat="server" TextMode="MultiLine" Visible="false"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlMessage" runat="server" ControlToValidate="txtMessage" ErrorMessage="Enter the message" Enabled="false">*</asp:RequiredFieldValidator><br>
<asp:Button id="btnSend" runat="server" Text="Send" Visible="false"></asp:Button>
</form>
</body>
</html>
