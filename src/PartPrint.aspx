<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.PartPrint" %>
<html>
<head><title>Print part listing</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1><asp:Label id="lblAdTitle" runat="server"></asp:Label></h1>
<img id="imageDefault" runat="server" alt="Photo"><br>
Category: <asp:Label id="lblCategory" runat="server"></asp:Label><br>
Part type: <asp:Label id="lblType" runat="server"></asp:Label><br>
Year: <asp:Label id="lblYear" runat="server"></asp:Label><br>
Make: <asp:Label id="lblMake" runat="server"></asp:Label><br>
Model: <asp:Label id="lblModel" runat="server"></asp:Label><br>
Price: <asp:Label id="lblCurrency" runat="server">$</asp:Label><asp:Label id="lblPrice" runat="server"></asp:Label><br>
Location: <asp:Label id="lblLocation" runat="server"></asp:Label><br>
Phone: <asp:Label id="lblPhone" runat="server"></asp:Label><br>
Description: <asp:Label id="lblDesc" runat="server"></asp:Label><br>
<asp:DataGrid id="dgPhotos" runat="server" AutoGenerateColumns="false" ShowHeader="false">
<Columns>
<asp:TemplateColumn>
<ItemTemplate><asp:Image id="imgPhoto" runat="server"></asp:Image>
<asp:Label id="lblPhotoName" runat="server" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem, "vcImageName") %>'></asp:Label></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
