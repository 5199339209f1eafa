<%@ Control Language="C#" AutoEventWireup="false" Inherits="Classic.rightbannerad" %>
<asp:ImageButton id="ibtnBannerAd" runat="server"></asp:ImageButton>
