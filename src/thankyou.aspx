<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.thankyou" %>
<%@ Register TagPrefix="uc1" TagName="toppart_members" Src="toppart_members.ascx" %>
<%@ Register TagPrefix="uc1" TagName="toppart_dealers" Src="toppart_dealers.ascx" %>
<html>
<head><title><%= strTitle %></title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:toppart_members id="toppart_members1" runat="server" Visible="false"></uc1:toppart_members>
<uc1:toppart_dealers id="toppart_dealers1" runat="server" Visible="false"></uc1:toppart_dealers>
<h1><%= strHead %></h1>
<asp:Image id="imgThanks" runat="server"></asp:Image>
<asp:Label id="lblTitle" runat="server"></asp:Label>
<asp:Panel id="pnlGrey" runat="server">
<asp:Label id="lblMessage" runat="server"></asp:Label>
<asp:Label id="lblMisc" runat="server"></asp:Label>
</asp:Panel>
</form>
</body>
</html>
