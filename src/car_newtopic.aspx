<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.car_newtopic" %>
<html>
<head><title>New topic</title>
<script type="text/javascript">
function validateMessage() { var t = document.getElementById('txtMessage'); t.value = t.value.replace(/^\s+|\s+$/g, ''); return true; }
</script></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:ValidationSummary id="ValidationSummary" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
Topic: <asp:TextBox id="txtTopic" runat="server" MaxLength="100"></asp:TextBox>
<asp:RequiredFieldValidator id="valrTopic" runat="server" ControlToValidate="txtTopic" ErrorMessage="Please enter the topic">*</asp:RequiredFieldValidator><br>
Message: <asp:TextBox id="txtMessage" runat="server" TextMode="MultiLine"></asp:TextBox>
<asp:RequiredFieldValidator id="valrMessage" runat="server" ControlToValidate="txtMessage" ErrorMessage="Please enter the message">*</asp:RequiredFieldValidator><br>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Submit"></asp:ImageButton>
</form>
</body>
</html>
