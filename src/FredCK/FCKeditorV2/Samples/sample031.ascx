<%@ Control Language="C#" AutoEventWireup="false" Inherits="FredCK.FCKeditorV2.Samples.sample031" %>
<%@ Register TagPrefix="FCKeditorV2" Namespace="FredCK.FCKeditorV2" Assembly="Classic" %>
<FCKeditorV2:FCKeditor id="FCKeditor1" runat="server"></FCKeditorV2:FCKeditor>
