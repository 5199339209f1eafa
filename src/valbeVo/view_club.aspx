<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.view_club" %>
<html>
<head><title>Club</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblMsg" runat="server"></asp:Label>
<h1><asp:Label id="lblClubName" runat="server"></asp:Label></h1>
<asp:Image id="imgAbout" runat="server"></asp:Image><br>
Founded: <asp:Label id="lblFounded" runat="server"></asp:Label><br>
Affiliation: <asp:Label id="lblAffiliate" runat="server"></asp:Label><br>
Categories: <asp:Label id="lblCategory" runat="server"></asp:Label><br>
Years: <asp:Label id="lblYear" runat="server"></asp:Label><br>
Makes: <asp:Label id="lblMake" runat="server"></asp:Label><br>
Models: <asp:Label id="lblModel" runat="server"></asp:Label><br>
Members: <asp:Label id="lblNoMembers" runat="server"></asp:Label><br>
Restrictions: <asp:Label id="lblRestrictions" runat="server"></asp:Label><br>
Newsletter: <asp:Label id="lblNewsletter" runat="server"></asp:Label>
<asp:DropDownList id="drpNewsLetter" runat="server" Visible="false"></asp:DropDownList>
<asp:RequiredFieldValidator id="RedrpNewsLetter" runat="server" ControlToValidate="drpNewsLetter" Enabled="false"></asp:RequiredFieldValidator><br>
Dues: <asp:Label id="lblDues" runat="server"></asp:Label>
<asp:TextBox id="txtDues" runat="server" Visible="false"></asp:TextBox>
<asp:RequiredFieldValidator id="RetxtDues" runat="server" ControlToValidate="txtDues" Enabled="false"></asp:RequiredFieldValidator><br>
Referral code: <asp:Label id="lblRefCode" runat="server"></asp:Label><br>
About: <asp:Label id="lblAbout" runat="server"></asp:Label><br>
Contact: <asp:Label id="lblCFirstName" runat="server"></asp:Label> <asp:Label id="lblCLastName" runat="server"></asp:Label><br>
Email: <asp:Label id="lblCEmail" runat="server"></asp:Label><br>
Address: <asp:Label id="lblCAddress1" runat="server"></asp:Label> <asp:Label id="lblCAddress2" runat="server"></asp:Label><br>
<asp:Label id="lblCity" runat="server"></asp:Label> <asp:Label id="lblState" runat="server"></asp:Label> <asp:Label id="lblZip" runat="server"></asp:Label> <asp:Label id="lblCountry" runat="server"></asp:Label><br>
Phone: <asp:Label id="lblPhone" runat="server"></asp:Label> Fax: <asp:Label id="lblFax" runat="server"></asp:Label><br>
Website: <asp:HyperLink id="hypWebsite" runat="server"></asp:HyperLink><br>
<a href="clubs_list.aspx">Back to clubs</a>
</form>
</body>
</html>
