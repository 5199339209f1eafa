<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.car_postreply" %>
<html>
<head><title>Post reply</title>
<script type="text/javascript">
function validateReply() { var t = document.getElementById('txtReply'); t.value = t.value.replace(/^\s+|\s+$/g, ''); return true; }
</script></head>
<body>
<form id="Form1" method="post" runat="server">
<h2><asp:Label id="lblTopic" runat="server"></asp:Label></h2>
<asp:Label id="lblTopicBody" runat="server"></asp:Label><br>
<asp:ValidationSummary id="ValidationSummary" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
Reply: <asp:TextBox id="txtReply" runat="server" TextMode="MultiLine"></asp:TextBox>
<asp:RequiredFieldValidator id="valrReply" runat="server" ControlToValidate="txtReply" ErrorMessage="Please enter the reply">*</asp:RequiredFieldValidator><br>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Submit"></asp:ImageButton>
</form>
</body>
</html>
