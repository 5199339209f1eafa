<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.members_reply_message" %>
<%@ Register TagPrefix="uc1" TagName="toppart_members" Src="toppart_members.ascx" %>
<html>
<head><title>Reply to a message</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:toppart_members id="toppart_members1" runat="server"></uc1:toppart_members>
<h1>Reply to a message</h1>
<asp:ValidationSummary id="ValidationSummary" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
To: <asp:Label id="lblTo" runat="server"></asp:Label>
<asp:Label id="lblToId" runat="server" Visible="false"></asp:Label>
<asp:Label id="lblToEmail" runat="server" Visible="false"></asp:Label><br>
Your name: <asp:TextBox id="txtYourName" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlYName" runat="server" ControlToValidate="txtYourName" ErrorMessage="Please enter your name">*</asp:RequiredFieldValidator><br>
Subject: <asp:TextBox id="txtSubject" runat="server" MaxLength="100"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlSubject" runat="server" ControlToValidate="txtSubject" ErrorMessage="Please enter the subject">*</asp:RequiredFieldValidator><br>
Message: <asp:TextBox id="txtMessage" runat="server" TextMode="MultiLine"></asp:TextBox>
<asp:RequiredFieldValidator id="rqlMessage" runat="server" ControlToValidate="txtMessage" ErrorMessage="Please enter the message">*</asp:RequiredFieldValidator><br>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Send"></asp:ImageButton>
</form>
</body>
</html>
