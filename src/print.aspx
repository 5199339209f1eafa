<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.print" %>
<html>
<head><title>Print listing</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1><asp:Label id="lblAdTitle" runat="server"></asp:Label></h1>
<img id="imageDefault" runat="server" alt="Photo"><br>
Year: <asp:Label id="lblYear" runat="server"></asp:Label><br>
Make: <asp:Label id="lblMake" runat="server"></asp:Label><br>
Model: <asp:Label id="lblModel" runat="server"></asp:Label><br>
Price: <asp:Label id="lblCurrency" runat="server">$</asp:Label><asp:Label id="lblPrice" runat="server"></asp:Label><br>
Engine: <asp:Label id="lblEngine" runat="server"></asp:Label><br>
Transmission: <asp:Label id="lblTransmission" runat="server"></asp:Label><br>
Interior color: <asp:Label id="lblIC" runat="server"></asp:Label><br>
Exterior color: <asp:Label id="lblEC" runat="server"></asp:Label><br>
Mileage: <asp:Label id="lblMileage" runat="server"></asp:Label><br>
Location: <asp:Label id="lblLocation" runat="server"></asp:Label><br>
City: <asp:Label id="lblCity" runat="server"></asp:Label> State: <asp:Label id="lblState" runat="server"></asp:Label><br>
Description: <asp:Label id="lblDesc" runat="server"></asp:Label><br>
Contact: <asp:Label id="lblName" runat="server"></asp:Label> <asp:Label id="lblPhone" runat="server"></asp:Label> <asp:Label id="lblPhone1" runat="server"></asp:Label>
<asp:Label id="lblEmail" runat="server"></asp:Label> <asp:Label id="lblURL" runat="server"></asp:Label><br>
<asp:DataGrid id="dgPhotos" runat="server" AutoGenerateColumns="false" ShowHeader="false">
<Columns>
<asp:TemplateColumn>
<ItemTemplate><asp:Image id="imgPhoto" runat="server"></asp:Image>
<asp:Label id="lblPhotoName" runat="server" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem, "vcImageName") %>'></asp:Label>
<%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcCaption").ToString()) %></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
