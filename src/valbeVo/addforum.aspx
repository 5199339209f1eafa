<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.addforum" %>
<html>
<head><title>Add forum</title>
<script type="text/javascript">
function validateDescription() { var t = document.getElementById('txtDescription'); if (t.value.length <= 200) return true; alert('The description may have at most 200 characters.'); t.value = t.value.substring(0, 200); return false; }
</script></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:ValidationSummary id="ValidationSummary" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
Category: <asp:DropDownList id="ddlCategory" runat="server" DataTextField="vcCatName" DataValueField="intCatId"></asp:DropDownList>
<asp:RequiredFieldValidator id="valrCategory" runat="server" ControlToValidate="ddlCategory" InitialValue="0" ErrorMessage="Please select the category">*</asp:RequiredFieldValidator><br>
Title: <asp:TextBox id="txtForumTitle" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="valrForumTitle" runat="server" ControlToValidate="txtForumTitle" ErrorMessage="Please enter the forum title">*</asp:RequiredFieldValidator><br>
Description: <asp:TextBox id="txtDescription" runat="server" MaxLength="200"></asp:TextBox>
<asp:RequiredFieldValidator id="valrDescription" runat="server" ControlToValidate="txtDescription" ErrorMessage="Please enter the description">*</asp:RequiredFieldValidator><br>
<asp:ImageButton id="ibtnAddNew" runat="server" AlternateText="Add"></asp:ImageButton>
</form>
</body>
</html>
