<%@ Control Language="C#" AutoEventWireup="false" Inherits="Classic.rightbannerad" %>
<script type="text/javascript">
function OpenBannerAd(url) { window.open(url, 'BannerAd'); }
</script>
<asp:ImageButton id="ibtnBannerAd" runat="server"></asp:ImageButton>
