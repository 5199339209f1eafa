<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.community" %>
<html>
<head><title>Community</title>
<script language="javascript">function fillup(){ var c=document.getElementById('conveyor'); if(c && typeof leftrightslide!='undefined') c.innerHTML=leftrightslide.join(' '); }</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<h1>Community</h1>
<asp:Label id="lblMsg" runat="server"></asp:Label><br>
<div id="conveyor" runat="server"><asp:Label id="lblDispImages" runat="server"></asp:Label></div>
<input type="hidden" id="hid_Image_Scroll" runat="server">
<input type="hidden" id="hid_Total_Images" runat="server">
<h2>Find members</h2>
Member name: <asp:TextBox id="txtMemberName" runat="server"></asp:TextBox><br>
Make: <asp:DropDownList id="drpMake" runat="server" AutoPostBack="true"></asp:DropDownList>
Model: <asp:DropDownList id="drpModel" runat="server"></asp:DropDownList><br>
Years: <asp:DropDownList id="drpYears1" runat="server"></asp:DropDownList> - <asp:DropDownList id="drpYears2" runat="server"></asp:DropDownList><br>
Category: <asp:DropDownList id="drpCategories" runat="server"></asp:DropDownList><br>
Club: <asp:DropDownList id="drpClubs" runat="server"></asp:DropDownList><br>
Country: <asp:DropDownList id="drpCountry" runat="server" AutoPostBack="true"></asp:DropDownList>
State: <asp:DropDownList id="drpStates" runat="server"></asp:DropDownList><asp:TextBox id="txtState" runat="server" Visible="false"></asp:TextBox><br>
Keywords: <asp:TextBox id="txtKeySearch" runat="server"></asp:TextBox><br>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Search"></asp:ImageButton>
<input type="hidden" id="hdnSort" runat="server">
<input type="hidden" id="hdnSortOrder" runat="server">
<asp:Panel id="pnlMyFriends" runat="server" Visible="false">
<h2>My friends</h2>
Sort by:
<asp:LinkButton id="lbtnUserName" runat="server" OnClick="SortUser_Click">Member</asp:LinkButton>
<asp:LinkButton id="lbtnMemberShip" runat="server" OnClick="SortMembers_Click">Membership</asp:LinkButton>
<asp:LinkButton id="lbtnLocation" runat="server" OnClick="SortLocation_Click">Location</asp:LinkButton>
<asp:DataGrid id="dgFriends" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:HyperLinkColumn DataTextField="vcUsername" DataNavigateUrlField="intMemberId" DataNavigateUrlFormatString="members_profile.aspx?prfid={0}" HeaderText="Member"></asp:HyperLinkColumn>
<asp:BoundColumn DataField="cUserType" HeaderText="Membership"></asp:BoundColumn>
<asp:BoundColumn DataField="vcState" HeaderText="Location"></asp:BoundColumn>
</Columns>
</asp:DataGrid>
</asp:Panel>
</form>
</body>
</html>
