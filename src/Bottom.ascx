<%@ Control Language="C#" AutoEventWireup="false" Inherits="Classic.Bottom" %>
<script type="text/javascript">
function OpenFooterBannerAd(url) { window.open(url, 'FooterBannerAd'); }
</script>
<asp:ImageButton id="ibtnFooterBannerAdLeft" runat="server"></asp:ImageButton>
<asp:ImageButton id="ibtnFooterBannerAdRight" runat="server"></asp:ImageButton>
