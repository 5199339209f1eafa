<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.default1" %>
<html><head><title>Vintage Car Hub</title></head><body></body></html>
