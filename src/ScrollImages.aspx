<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.ScrollImages" %>
<html>
<head><title>Featured ads</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblDispImages" runat="server"></asp:Label>
<div id="conveyor" runat="server"></div>
<input type="hidden" id="hid_Image_Scroll" runat="server">
<input type="hidden" id="hid_Total_Images" runat="server">
<script type="text/javascript">
function fillup(){ document.getElementById('conveyor').innerHTML = leftrightslide.join(''); }
</script>
</form>
</body>
</html>
