<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.dealers_edit_ads_photos" %>
<%@ Register TagPrefix="uc1" TagName="toppart_dealers" Src="toppart_dealers.ascx" %>
<html>
<head><title>Edit ad photos</title></head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<uc1:toppart_dealers id="toppart_dealers1" runat="server"></uc1:toppart_dealers>
<h1>Edit ad photos</h1>
<asp:ValidationSummary id="ValidationSummary" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMsg" runat="server"></asp:Label><br>
<asp:Label id="lblMessage" runat="server" Visible="false"></asp:Label>
<asp:DataGrid id="dgPhotos" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="sno"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="Photo">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "sno") %> <asp:Label id="lblPhotoId" runat="server" Visible="false"></asp:Label><asp:ImageButton id="imgPhoto" runat="server"></asp:ImageButton>
<input type="file" id="upload" runat="server">
Caption: <asp:TextBox id="txtCaption" runat="server" MaxLength="100"></asp:TextBox>
<asp:CheckBox id="chkRemove" runat="server" Text="Remove"></asp:CheckBox></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Update"></asp:ImageButton>
</form>
</body>
</html>
