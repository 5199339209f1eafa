<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.valbeVo.testimonials_list" %>
<html>
<head><title>Testimonials</title></head>
<body>
<form id="Form1" method="post" runat="server">
<a href="add_testimonial.aspx?nav=TSM">Add testimonial</a><br>
<asp:Label id="lblMessage" runat="server"></asp:Label>
<asp:DataGrid id="dgTestimonials" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:BoundColumn DataField="intTestmonialid" HeaderText="Id"></asp:BoundColumn>
<asp:BoundColumn DataField="vcName" HeaderText="Name"></asp:BoundColumn>
<asp:BoundColumn DataField="vcLocation" HeaderText="Location"></asp:BoundColumn>
<asp:BoundColumn DataField="dtPost" HeaderText="Date" DataFormatString="{0:d}"></asp:BoundColumn>
<asp:HyperLinkColumn Text="View" DataNavigateUrlField="intTestmonialid" DataNavigateUrlFormatString="view_testimonial.aspx?tid={0}"></asp:HyperLinkColumn>
<asp:HyperLinkColumn Text="Edit" DataNavigateUrlField="intTestmonialid" DataNavigateUrlFormatString="edit_testimonial.aspx?nav=TSM&amp;tid={0}"></asp:HyperLinkColumn>
<asp:TemplateColumn HeaderText="Delete">
<ItemTemplate><asp:ImageButton id="ibtnDelete" runat="server" CommandName="Delete" AlternateText="Delete"></asp:ImageButton></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
