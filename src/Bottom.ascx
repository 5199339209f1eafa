<%@ Control Language="C#" AutoEventWireup="false" Inherits="Classic.Bottom" %>
<asp:ImageButton id="ibtnFooterBannerAdLeft" runat="server"></asp:ImageButton>
<asp:ImageButton id="ibtnFooterBannerAdRight" runat="server"></asp:ImageButton>
