<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.dealers_edit_photo_inventory" %>
<%@ Register TagPrefix="uc1" TagName="toppart_dealers" Src="toppart_dealers.ascx" %>
<html>
<head><title>Edit vehicle photos</title>
<script type="text/javascript">
// each row's RadioButton is a group of its own: picking one default clears the others
function SetDefault(r) { if (!r.checked) return; var all = document.getElementsByTagName('input'); for (var i = 0; i < all.length; i++) if (all[i].type == 'radio' && all[i] != r) all[i].checked = false; }
</script></head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<uc1:toppart_dealers id="toppart_dealers1" runat="server"></uc1:toppart_dealers>
<h1>Edit vehicle photos</h1>
<asp:ValidationSummary id="ValidationSummary" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMessage" runat="server"></asp:Label>
<asp:DataList id="dlPhotos" runat="server">
<ItemTemplate><asp:Label id="lblID" runat="server" Visible="false"></asp:Label><asp:Label id="lblImage" runat="server"></asp:Label>
<asp:RadioButton id="rbnDefault" runat="server" GroupName="default" Text="Default" onclick="SetDefault(this)"></asp:RadioButton>
<asp:LinkButton id="lbnDelete" runat="server" CommandName="Delete">Delete</asp:LinkButton></ItemTemplate>
</asp:DataList>
Add a photo: <input type="file" id="vehiclePhoto" runat="server"><br>
Caption: <asp:TextBox id="txtCaption" runat="server" MaxLength="100"></asp:TextBox><br>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Update"></asp:ImageButton>
</form>
</body>
</html>
