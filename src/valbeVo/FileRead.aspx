<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.FileRead" %>
<html>
<head><title>Upload valuation data</title></head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<asp:Label id="lblMessage" runat="server"></asp:Label><br>
CSV file: <input id="fileupload" type="file" runat="server">
<asp:Button id="btnUpload" runat="server" Text="Upload"></asp:Button>
<asp:Button id="btnInsert" runat="server" Text="Insert" Enabled="false"></asp:Button>
</form>
</body>
</html>
