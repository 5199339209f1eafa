<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.contact_seller" %>
<html>
<head><title>Contact the seller</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1>Contact the seller</h1>
<asp:ValidationSummary id="Validationsummary2" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
To: <asp:Label id="lblName" runat="server"></asp:Label>
<asp:Label id="lblToEmail" runat="server" Visible="false"></asp:Label><asp:Label id="lblToId" runat="server" Visible="false"></asp:Label><br>
Your name: <asp:TextBox id="txtFName" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlFName" runat="server" ControlToValidate="txtFName" ErrorMessage="Enter your name">*</asp:RequiredFieldValidator><br>
Subject: <asp:TextBox id="txtSubject" runat="server" MaxLength="100"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlSubject" runat="server" ControlToValidate="txtSubject" ErrorMessage="Enter the subject">*</asp:RequiredFieldValidator><br>
Message: <asp:TextBox id="txtMessage" runat="server" TextMode="MultiLine"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlMessage" runat="server" ControlToValidate="txtMessage" ErrorMessage="Enter the message">*</asp:RequiredFieldValidator><br>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Send"></asp:ImageButton>
</form>
</body>
</html>
