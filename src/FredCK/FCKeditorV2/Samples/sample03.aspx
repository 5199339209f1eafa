<%@ Page Language="C#" AutoEventWireup="false" Inherits="FredCK.FCKeditorV2.Samples.sample03" %>
<%@ Register TagPrefix="uc1" TagName="sample031" Src="sample031.ascx" %>
<html>
<head><title>sample03</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:sample031 id="MyCustomControl" runat="server"></uc1:sample031>
<input id="btnSubmit" type="submit" value="Submit" runat="server" />
<div id="eSubmittedDataBlock" runat="server">
<textarea id="txtSubmitted" rows="10" cols="60" runat="server"></textarea>
</div>
</form>
</body>
</html>
