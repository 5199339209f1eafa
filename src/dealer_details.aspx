<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.dealer_details" %>
<html>
<head><title>Dealer details</title>
<script language="javascript">function fillup(){ var c=document.getElementById('conveyor'); if(c && typeof leftrightslide!='undefined') c.innerHTML=leftrightslide.join(' '); }
function fnwinPopup(id) { window.open('search_results_details.aspx?aid=' + id, 'window', 'scrollbars=1,resizable=1,width=900,height=600'); }</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<span id="PageCaption" runat="server"></span>
<input type="hidden" id="hdnSort" runat="server"><input type="hidden" id="hdnSortOrder" runat="server">
<input type="hidden" id="hid_Image_Scroll" runat="server"><input type="hidden" id="hid_Total_Images" runat="server">
<asp:Label id="lblMsg" runat="server"></asp:Label>
<h1><asp:Label id="lblCompanyName" runat="server"></asp:Label></h1>
<asp:Image id="imgDealer" runat="server"></asp:Image><br>
<asp:Label id="lblCompanyName1" runat="server"></asp:Label><br>
<asp:Label id="lblAddress" runat="server"></asp:Label><br>
<asp:Label id="lblCity" runat="server"></asp:Label> <asp:Label id="lblState" runat="server"></asp:Label> <asp:Label id="lblZipCode" runat="server"></asp:Label><br>
<asp:Label id="lblCountry" runat="server"></asp:Label><br>
Phone: <asp:Label id="lblPhone" runat="server"></asp:Label><br>
Fax: <asp:Label id="lblFax" runat="server"></asp:Label><br>
Web site: <asp:HyperLink id="hlnkWebsite" runat="server"></asp:HyperLink><br>
About us: <asp:Label id="lblAbout" runat="server"></asp:Label><br>
<asp:ImageButton id="ibtnSMessage" runat="server" AlternateText="Send a message"></asp:ImageButton>
<asp:Panel id="pnlImages" runat="server"><div id="conveyor" runat="server"></div></asp:Panel>
<asp:Label id="lblDispImages" runat="server"></asp:Label>
<asp:Repeater id="repVehicles" runat="server"></asp:Repeater>
<a id="lnkSeeOurVehicle" runat="server" href="#vehicles">See our vehicles</a>
<table><tr><td id="tdVehicleDetails" runat="server">
<asp:DataGrid id="dgGarage" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:BoundColumn DataField="intAdTitle" HeaderText="Ad"></asp:BoundColumn>
<asp:BoundColumn DataField="intAdType" HeaderText="Type"></asp:BoundColumn>
<asp:BoundColumn DataField="mPrice" HeaderText="Price value"></asp:BoundColumn>
<asp:TemplateColumn>
<HeaderTemplate><asp:LinkButton id="lbnYear" runat="server" OnClick="SortYear">Year</asp:LinkButton></HeaderTemplate>
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "vcYear") %></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn>
<HeaderTemplate><asp:LinkButton id="lbnMake" runat="server" OnClick="SortMake">Make</asp:LinkButton></HeaderTemplate>
<ItemTemplate><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcMake2").ToString()) %></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn>
<HeaderTemplate><asp:LinkButton id="lbnModel" runat="server" OnClick="SortModel">Model</asp:LinkButton></HeaderTemplate>
<ItemTemplate><a href='search_results_details.aspx?aid=<%# DataBinder.Eval(Container.DataItem, "intAdTitle") %>'><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcModel2").ToString()) %></a></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn>
<HeaderTemplate><asp:LinkButton id="lbnPrice" runat="server" OnClick="SortPrice">Price</asp:LinkButton></HeaderTemplate>
<ItemTemplate><asp:Label id="lblPrice" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "mPrice", "{0:c}") %>'></asp:Label></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn>
<HeaderTemplate><asp:LinkButton id="lbnLocation" runat="server" OnClick="SortLocation">Location</asp:LinkButton></HeaderTemplate>
<ItemTemplate><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcState").ToString()) %></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn>
<HeaderTemplate><asp:LinkButton id="lbnDate" runat="server" OnClick="SortDateListed">Date listed</asp:LinkButton></HeaderTemplate>
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "dtDate", "{0:d}") %></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</td></tr></table>
</form>
</body>
</html>
