<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.search_results_details" %>
<%@ Register TagPrefix="uc1" TagName="rightbannerad" Src="rightbannerad.ascx" %>
<html>
<head><title>Vehicle details</title>
<script>
function fillup() { document.getElementById('conveyor').innerHTML = leftrightslide.join(''); }
function openWins(url, name, features) { window.open(url, name, features); }
function fnwinPopup(id, file, caption) { window.open('adminviewimage.aspx?id=' + id + '&file=' + file + '&title=' + caption, 'window', 'scrollbars=1,resizable=1,width=900,height=600'); }
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<h1 id="PageCaption" runat="server"></h1>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
<asp:Label id="lblAdTitleD" runat="server"></asp:Label><br>
<asp:Label id="lblInfo" runat="server">Vehicle information</asp:Label> - Ad No. <asp:Label id="lblAdNo" runat="server"></asp:Label><br>
Title: <asp:Label id="lblAdTitle" runat="server"></asp:Label><br>
<img id="imageDefault" runat="server" alt="Photo"><br>
Year: <asp:Label id="lblYear" runat="server"></asp:Label><br>
Make: <asp:Label id="lblMake" runat="server"></asp:Label><br>
Model: <asp:Label id="lblModel" runat="server"></asp:Label><br>
Price: <asp:Label id="lblCurrency" runat="server">$</asp:Label><asp:Label id="lblPrice" runat="server"></asp:Label><br>
<asp:Panel id="pnlVehicle" runat="server">
Engine: <asp:Label id="lblEngine" runat="server"></asp:Label><br>
Transmission: <asp:Label id="lblTransmission" runat="server"></asp:Label><br>
Interior color: <asp:Label id="lblIC" runat="server"></asp:Label><br>
Exterior color: <asp:Label id="lblEC" runat="server"></asp:Label><br>
Mileage: <asp:Label id="lblMileage" runat="server"></asp:Label><br>
</asp:Panel>
Location: <asp:Label id="lblLocation" runat="server"></asp:Label><br>
Phone: <asp:Label id="lblPhone" runat="server"></asp:Label><br>
<asp:Label id="lblDesctype" runat="server">Description</asp:Label>: <asp:Label id="lblDesc" runat="server"></asp:Label><br>
<asp:Label id="lblDealerDetails" runat="server"></asp:Label><asp:Label id="lblDealerDeatails" runat="server"></asp:Label><br>
<asp:ImageButton id="ibtnContact" runat="server" AlternateText="Contact the seller"></asp:ImageButton>
<asp:Panel id="pnlGarage" runat="server"><asp:LinkButton id="lbnAddGarage" runat="server">Add to my garage</asp:LinkButton></asp:Panel>
<asp:LinkButton id="lbnEmailaFrieind" runat="server">E-mail a friend</asp:LinkButton>
<asp:LinkButton id="lbnParts" runat="server">Parts for this vehicle</asp:LinkButton>
<asp:Label id="lblView" runat="server" Visible="false"></asp:Label>
<input type="hidden" id="hid_Image_Scroll" runat="server"><input type="hidden" id="hid_Total_Images" runat="server">
<div id="conveyor" runat="server"></div>
<asp:Label id="lblDispImages" runat="server"></asp:Label>
<asp:DataGrid id="dgPhotos" runat="server" AutoGenerateColumns="false" ShowHeader="false">
<Columns>
<asp:TemplateColumn>
<ItemTemplate><asp:Image id="imgPhoto" runat="server"></asp:Image>
<asp:Label id="lblPhotoName" runat="server" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem, "vcImageName") %>'></asp:Label>
<asp:Label id="lblPhotoCaption" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "vcCaption") %>'></asp:Label></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<uc1:rightbannerad id="Rightbannerad1" runat="server"></uc1:rightbannerad>
</form>
</body>
</html>
