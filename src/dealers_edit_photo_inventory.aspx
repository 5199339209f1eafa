<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.dealers_edit_photo_inventory" %>
<html>
<head><title>Edit vehicle photos</title></head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<h1>Edit vehicle photos</h1>
<asp:ValidationSummary id="ValidationSummary" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMessage" runat="server"></asp:Label>
<asp:DataList id="dlPhotos" runat="server">
<ItemTemplate><asp:Label id="lblID" runat="server" Visible="false"></asp:Label><asp:Label id="lblImage" runat="server"></asp:Label>
<asp:RadioButton id="rbnDefault" runat="server" GroupName="default" Text="Default"></asp:RadioButton>
<asp:LinkButton id="lbnDelete" runat="server" CommandName="Delete">Delete</asp:LinkButton></ItemTemplate>
</asp:DataList>
Add a photo: <input type="file" id="vehiclePhoto" runat="server"><br>
Caption: <asp:TextBox id="txtCaption" runat="server" MaxLength="100"></asp:TextBox><br>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Update"></asp:ImageButton>
</form>
</body>
</html>
