<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.dealer_website_details" %>
<html>
<head><title>Vehicle details</title><asp:Literal id="ltStyleSheet" runat="server"></asp:Literal></head>
<body>
<form id="Form1" method="post" runat="server">
<a href="dealer_website.aspx">Home</a> <a href="dealer_website_inventory.aspx">Inventory</a> <a href="dealer_website_locate_us.aspx">Locate us</a> <a href="dealer_website_contact_us.aspx">Contact us</a><br>
<h1><asp:Label id="lblAdTitle" runat="server"></asp:Label></h1>
<img id="imageDefault" runat="server" src="images/blank.gif"><br>
Price: <asp:Label id="lblPrice" runat="server"></asp:Label><br>
Year: <asp:Label id="lblYear" runat="server"></asp:Label><br>
Make: <asp:Label id="lblMake" runat="server"></asp:Label><br>
Model: <asp:Label id="lblModel" runat="server"></asp:Label><br>
Engine: <asp:Label id="lblEngine" runat="server"></asp:Label><br>
Transmission: <asp:Label id="lblTransmission" runat="server"></asp:Label><br>
Interior color: <asp:Label id="lblIC" runat="server"></asp:Label><br>
Exterior color: <asp:Label id="lblEC" runat="server"></asp:Label><br>
Mileage: <asp:Label id="lblMileage" runat="server"></asp:Label><br>
Location: <asp:Label id="lblLocation" runat="server"></asp:Label><br>
Phone: <asp:Label id="lblPhone" runat="server"></asp:Label><br>
<asp:Label id="lblDesc" runat="server"></asp:Label>
<asp:DataGrid id="dgPhotos" runat="server" AutoGenerateColumns="false" ShowHeader="false">
<Columns>
<asp:TemplateColumn>
<ItemTemplate><asp:Image id="imgPhoto" runat="server"></asp:Image><asp:Label id="lblPhotoName" runat="server" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem, "vcImageName") %>'></asp:Label> <%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcCaption").ToString()) %></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
