<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.parts_details" %>
<%@ Register TagPrefix="uc1" TagName="rightbannerad" Src="rightbannerad.ascx" %>
<html>
<head><title>Part details</title>
<script>function openWins(url, name, features) { window.open(url, name, features); }</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<h1 id="PageCaption" runat="server"></h1>
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
<asp:Label id="lblAdTitleD" runat="server"></asp:Label><br>
Ad No. <asp:Label id="lblAdNo" runat="server"></asp:Label><br>
Title: <asp:Label id="lblAdTitle" runat="server"></asp:Label><br>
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
<asp:Label id="lblDealerDetails" runat="server"></asp:Label><br>
<asp:ImageButton id="ibtnAskSeller" runat="server" AlternateText="Ask the seller"></asp:ImageButton>
<asp:Panel id="pnlGarage" runat="server"><asp:LinkButton id="lbnAddGarage" runat="server">Add to my garage</asp:LinkButton></asp:Panel>
<asp:LinkButton id="lbnEmailaFrieind" runat="server">E-mail a friend</asp:LinkButton>
<asp:LinkButton id="lbnParts" runat="server">More parts for this vehicle</asp:LinkButton>
<asp:Label id="lblView" runat="server" Visible="false"></asp:Label>
<asp:ImageButton id="ibtnBack" runat="server" AlternateText="Back to the results" PostBackUrl="parts_search_results.aspx"></asp:ImageButton>
<asp:DataGrid id="dgPhotos" runat="server" AutoGenerateColumns="false" ShowHeader="false">
<Columns>
<asp:TemplateColumn>
<ItemTemplate><asp:Image id="imgPhoto" runat="server"></asp:Image>
<asp:Label id="lblPhotoName" runat="server" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem, "vcImageName") %>'></asp:Label>
<%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcCaption").ToString()) %></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<uc1:rightbannerad id="Rightbannerad1" runat="server"></uc1:rightbannerad>
</form>
</body>
</html>
