<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.valbeVo.add_link" %>
<html>
<head><title>Search link</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblMsg" runat="server"></asp:Label><br>
Make: <asp:DropDownList id="drpMake" runat="server" AutoPostBack="true"></asp:DropDownList>
Model: <asp:DropDownList id="drpModel" runat="server"></asp:DropDownList><br>
From year: <asp:DropDownList id="ddlFYear" runat="server"></asp:DropDownList>
To year: <asp:DropDownList id="ddlTYear" runat="server"></asp:DropDownList>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Create link"></asp:ImageButton><br>
<asp:Label id="lblLink" runat="server"></asp:Label>
<asp:HyperLink id="hlkSearch" runat="server"></asp:HyperLink>
</form>
</body>
</html>
