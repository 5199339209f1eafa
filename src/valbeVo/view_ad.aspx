<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.view_ad" %>
<html>
<head><title>View ad</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:DropDownList id="ddlMember" runat="server" Visible="false"></asp:DropDownList>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
<h2><asp:Label id="lblAdTitle" runat="server"></asp:Label></h2>
Price: <asp:Label id="lblCurrency" runat="server">$</asp:Label><asp:Label id="lblPrice" runat="server"></asp:Label><br>
<asp:Label id="lblInfo" runat="server"></asp:Label><br>
Year: <asp:Label id="lblYear" runat="server"></asp:Label><br>
Make: <asp:Label id="lblMake" runat="server"></asp:Label><br>
Model: <asp:Label id="lblModel" runat="server"></asp:Label><br>
<asp:Panel id="pnlPart" runat="server">
Category: <asp:Label id="lblCategory" runat="server"></asp:Label><br>
Part: <asp:Label id="lblPartName" runat="server"></asp:Label><br>
</asp:Panel>
<asp:Panel id="pnlVehicle" runat="server">
Engine: <asp:Label id="lblEngine" runat="server"></asp:Label><br>
Transmission: <asp:Label id="lblTransmission" runat="server"></asp:Label><br>
Interior colour: <asp:Label id="lblIC" runat="server"></asp:Label><br>
Exterior colour: <asp:Label id="lblEC" runat="server"></asp:Label><br>
Mileage: <asp:Label id="lblMileage" runat="server"></asp:Label><br>
</asp:Panel>
Location: <asp:Label id="lblLocation" runat="server"></asp:Label><br>
Phone: <asp:Label id="lblPhone" runat="server"></asp:Label><br>
<asp:Label id="lblDescType" runat="server"></asp:Label>: <asp:Label id="lblDesc" runat="server"></asp:Label>
<asp:DataGrid id="dgPhotos" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:TemplateColumn>
<ItemTemplate>
<asp:Image id="imgPhoto" runat="server"></asp:Image>
<asp:Label id="lblPhotoName" runat="server" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem, "vcImageName") %>'></asp:Label>
<%# DataBinder.Eval(Container.DataItem, "vcCaption") %>
</ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
