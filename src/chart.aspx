<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.view_chart" %>
<%@ Import Namespace="System.Data" %>
<html>
<head><title>Chart</title></head>
<body>
<h1><%= Server.HtmlEncode(Request.QueryString["title"] == null ? "" : Request.QueryString["title"]) %></h1>
<% DataTable dtChart = Session["dtChart"] as DataTable; if (dtChart != null) { %>
<table id="tblChart" border="1">
<tr><% foreach (DataColumn c in dtChart.Columns) { %><th><%= c.ColumnName %></th><% } %></tr>
<% foreach (DataRow r in dtChart.Rows) { %><tr><% foreach (DataColumn c in dtChart.Columns) { %><td><%= r[c] %></td><% } %></tr><% } %>
</table>
<% } %>
<p id="pChartValues"><%= Server.HtmlEncode(Convert.ToString(Session["ChartValues"])) %></p>
</body>
</html>
