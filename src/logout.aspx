<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.logout" %>
<html><head><title>Logout</title></head><body></body></html>
