<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc1" TagName="LeftPart_homeNew" Src="LeftPart_homeNew.ascx" %>
<%@ Register TagPrefix="uc1" TagName="Bottom" Src="Bottom.ascx" %>
<html>
<head><title>Vintage Car Hub</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:LeftPart_homeNew id="LeftPart_homeNew1" runat="server"></uc1:LeftPart_homeNew>
<uc1:Bottom id="Bottom1" runat="server"></uc1:Bottom>
</form>
</body>
</html>
