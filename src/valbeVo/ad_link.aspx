<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.valbeVo.ad_link" %>
<html>
<head><title>Search link with image</title></head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<asp:Label id="lblMsg" runat="server"></asp:Label><br>
Make: <asp:DropDownList id="drpMake" runat="server" AutoPostBack="true"></asp:DropDownList>
Model: <asp:DropDownList id="drpModel" runat="server"></asp:DropDownList><br>
From year: <asp:DropDownList id="ddlFYear" runat="server"></asp:DropDownList>
To year: <asp:DropDownList id="ddlTYear" runat="server"></asp:DropDownList><br>
Link image: <asp:ListBox id="lstFiles" runat="server"></asp:ListBox><br>
Upload image: <input id="upload" type="file" runat="server">
<asp:Button id="btnUpload" runat="server" Text="Upload"></asp:Button><br>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Create link"></asp:ImageButton><br>
<asp:Label id="lblLink" runat="server"></asp:Label><br>
<textarea id="txtaLinkCode" runat="server"></textarea><br>
<asp:Label id="lblLinkImg" runat="server"></asp:Label><br>
<textarea id="txtaLinkCodeImg" runat="server"></textarea>
<asp:HyperLink id="hlkSearch" runat="server"></asp:HyperLink>
</form>
</body>
</html>
