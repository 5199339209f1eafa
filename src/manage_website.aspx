<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.manage_website" %>
<%@ Register TagPrefix="uc1" TagName="toppart_dealers" Src="toppart_dealers.ascx" %>
<%@ Register TagPrefix="uc1" TagName="rightbannerad" Src="rightbannerad.ascx" %>
<html>
<head><title>Manage my web site</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:toppart_dealers id="toppart_dealers1" runat="server"></uc1:toppart_dealers>
<h1>Manage my web site</h1>
<a href="edit_template.aspx">Template</a><br>
<a href="content_management.aspx">Content</a><br>
<a href="preview_site.aspx">Preview</a><br>
<a href="dealer_website.aspx">View my web site</a>
<uc1:rightbannerad id="Rightbannerad1" runat="server"></uc1:rightbannerad>
</form>
</body>
</html>
