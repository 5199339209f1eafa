<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.dealers_upload_photo_to_inventory" %>
<%@ Register TagPrefix="uc1" TagName="toppart_dealers" Src="toppart_dealers.ascx" %>
<%@ Register TagPrefix="uc1" TagName="rightbannerad" Src="rightbannerad.ascx" %>
<html>
<head><title>Upload vehicle photos</title></head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<uc1:toppart_dealers id="toppart_dealers1" runat="server"></uc1:toppart_dealers>
<h1>Upload vehicle photos</h1>
<asp:ValidationSummary id="ValidationSummary" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMessage" runat="server"></asp:Label>
<asp:DataGrid id="dgPhotos" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="sno"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="Photo">
<ItemTemplate>Photo <%# DataBinder.Eval(Container.DataItem, "sno") %>: <input type="file" id="upload" runat="server">
Caption: <asp:TextBox id="txtCaption" runat="server" MaxLength="100"></asp:TextBox></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Upload"></asp:ImageButton>
<uc1:rightbannerad id="Rightbannerad1" runat="server"></uc1:rightbannerad>
</form>
</body>
</html>
