<%@ Control Language="C#" AutoEventWireup="false" Inherits="Classic.LeftPart_homeNew" %>
<script type="text/javascript">
function Clear(id) { var t = document.getElementById(id); if (t.value == t.defaultValue) t.value = ''; }
</script>
<div id="featuredMember">
<asp:Repeater id="rptMember" runat="server">
<ItemTemplate><a href="members_profile.aspx?prfid=<%# DataBinder.Eval(Container.DataItem, "intMemberId") %>"><%# DataBinder.Eval(Container.DataItem, "vcUserName") %></a></ItemTemplate>
</asp:Repeater>
<asp:Label id="lblUserName" runat="server"></asp:Label>
</div>
<div id="quickSearch">
<asp:TextBox id="txtFYear" runat="server"></asp:TextBox>
<asp:TextBox id="txtTYear" runat="server"></asp:TextBox>
<asp:TextBox id="txtMake" runat="server">Make</asp:TextBox>
<asp:TextBox id="txtModel" runat="server">Model</asp:TextBox>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Search"></asp:ImageButton>
</div>
<div id="newsletter">
<asp:TextBox id="txtName" runat="server">Name</asp:TextBox>
<asp:TextBox id="txtEmail" runat="server">Email</asp:TextBox>
<asp:ImageButton id="ImgbtnSignup" runat="server" AlternateText="Sign up"></asp:ImageButton>
<asp:Label id="lblMessage" runat="server"></asp:Label>
</div>
