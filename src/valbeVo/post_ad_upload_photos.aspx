<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.valbeVo.post_ad_upload_photos" %>
<html>
<head><title>Upload ad photos</title></head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<asp:Label id="lblMsg" runat="server"></asp:Label>
<asp:Label id="lblMessage" runat="server" Visible="false"></asp:Label>
<asp:DataGrid id="dgPhotos" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="sno"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="Photo">
<ItemTemplate>
<%# DataBinder.Eval(Container.DataItem, "sno") %>:
<input id="upload" type="file" runat="server">
Caption: <asp:TextBox id="txtCaption" runat="server" MaxLength="50"></asp:TextBox>
</ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Submit"></asp:ImageButton>
</form>
</body>
</html>
