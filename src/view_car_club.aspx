<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.view_car_club" %>
<%@ Register TagPrefix="uc1" TagName="rightbannerad" Src="rightbannerad.ascx" %>
<html>
<head><title>Car club</title>
<script language="javascript">function fillup(){ var c=document.getElementById('conveyor'); if(c && typeof leftrightslide!='undefined') c.innerHTML=leftrightslide.join(' '); }</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<input type="hidden" id="hdnSort" runat="server"><input type="hidden" id="hdnSortOrder" runat="server">
<input type="hidden" id="hid_Image_Scroll" runat="server"><input type="hidden" id="hid_Total_Images" runat="server">
<asp:Label id="lblMsg" runat="server"></asp:Label>
<h1><asp:Label id="lblClubName" runat="server"></asp:Label></h1>
<asp:Image id="imgAbout" runat="server"></asp:Image><br>
Founded: <asp:Label id="lblFounded" runat="server"></asp:Label><br>
Affiliation: <asp:Label id="lblAffiliate" runat="server"></asp:Label> <asp:HyperLink id="hlnkAffiliate" runat="server"></asp:HyperLink><br>
Categories: <asp:Label id="lblCategory" runat="server"></asp:Label><br>
Years: <asp:Label id="lblYear" runat="server"></asp:Label><br>
Makes: <asp:Label id="lblMake" runat="server"></asp:Label><br>
Models: <asp:Label id="lblModel" runat="server"></asp:Label><br>
Members: <asp:Label id="lblNoMembers" runat="server"></asp:Label><br>
Restrictions: <asp:Label id="lblRestrictions" runat="server"></asp:Label><br>
Newsletter: <asp:Label id="lblNewsletter" runat="server"></asp:Label><br>
Dues: <asp:Label id="lblDues" runat="server"></asp:Label><br>
Referral code: <asp:Label id="lblReferralCode" runat="server"></asp:Label><br>
About: <asp:Label id="lblAbout" runat="server"></asp:Label><br>
Contact: <asp:Label id="lblCFirstName" runat="server"></asp:Label> <asp:Label id="lblCLastName" runat="server"></asp:Label><br>
Email: <asp:Label id="lblCEmail" runat="server"></asp:Label><br>
Address: <asp:Label id="lblCAddress1" runat="server"></asp:Label> <asp:Label id="lblCAddress2" runat="server"></asp:Label><br>
<asp:Label id="lblCity" runat="server"></asp:Label> <asp:Label id="lblState" runat="server"></asp:Label> <asp:Label id="lblZip" runat="server"></asp:Label> <asp:Label id="lblCountry" runat="server"></asp:Label><br>
Phone: <asp:Label id="lblCPhone" runat="server"></asp:Label> Fax: <asp:Label id="lblCFax" runat="server"></asp:Label><br>
Website: <asp:HyperLink id="hypWebsite" runat="server"></asp:HyperLink><br>
<asp:ImageButton id="hlnkContactUs" runat="server" AlternateText="Contact this club"></asp:ImageButton>
<asp:HyperLink id="hlnkMeetMembers" runat="server" NavigateUrl="community.aspx">Meet the members</asp:HyperLink>
<asp:Label id="lblDispImages" runat="server"></asp:Label>
<div id="conveyor" runat="server"></div>
<div id="trMsg"><asp:Label id="lblMsgDg" runat="server"></asp:Label></div>
<h2>Members</h2>
Sort by: <asp:LinkButton id="lbtnUserName" runat="server" OnClick="SortUser_Click">User name</asp:LinkButton>
<asp:LinkButton id="lbtnLocation" runat="server" OnClick="SortLocation_Click">Location</asp:LinkButton>
<asp:LinkButton id="lbtnMemberShip" runat="server" OnClick="SortMembers_Click">Membership</asp:LinkButton>
<asp:DataGrid id="dgFriends" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:TemplateColumn HeaderText="User name">
<ItemTemplate><asp:HyperLink id="hlnkMember" runat="server" NavigateUrl='<%# "members_profile.aspx?prfid=" + DataBinder.Eval(Container.DataItem, "intMemberId") %>'><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcUsername").ToString()) %></asp:HyperLink></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="Location">
<ItemTemplate><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcCity").ToString()) %> <%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcState").ToString()) %></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="Membership">
<ItemTemplate><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "vcClub").ToString()) %></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<uc1:rightbannerad id="Rightbannerad1" runat="server"></uc1:rightbannerad>
</form>
</body>
</html>
