<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.post_ad_upload_photos" %>
<html>
<head><title>Upload photos</title></head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<table><tr>
<td>Select plan</td><td id="tdHV" runat="server">Historical valuation</td><td id="tdReg" runat="server">Sign in</td>
<td>Ad information</td><td id="tdPayment" runat="server">Payment</td><td>Photos</td>
<td id="tdStepTitle" runat="server"></td>
</tr></table>
<h1>Upload photos</h1>
<asp:ValidationSummary id="ValidationSummary" runat="server"></asp:ValidationSummary>
<asp:Label id="lblMsg" runat="server"></asp:Label>
<asp:Label id="lblMessage" runat="server" Visible="false"></asp:Label>
<asp:DataGrid id="dgPhotos" runat="server" AutoGenerateColumns="false" ShowHeader="false">
<Columns>
<asp:BoundColumn DataField="sno"></asp:BoundColumn>
<asp:TemplateColumn>
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "sno") %> <input type="file" id="upload" runat="server"> Caption: <asp:TextBox id="txtCaption" runat="server" MaxLength="50"></asp:TextBox></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:ImageButton id="ibtnSubmit" runat="server" AlternateText="Submit"></asp:ImageButton>
</form>
</body>
</html>
