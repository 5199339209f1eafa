// The valuation consoles build their year, make, model and month/year selects here (the pages read them
// through Request[]): from the hidden fields the page fills (hidQYear, hidYearFrm, hidMakeStr, hidModelStr)
// or the arrays it registers (arrYears, arrAllMake, arrAllModels), and from httpValuation.aspx.
function fdU(s) { return s; }
function el(id) { return document.getElementById(id); }
function ask(q) {
	var x = new XMLHttpRequest();
	x.open('GET', 'httpValuation.aspx?' + q, false);
	x.send(null);
	return x.responseText == 'N' ? [] : x.responseText.split('|');
}
function fill(id, list, first) {
	var s = el(id);
	if (!s) return;
	s.options.length = 0;
	s.options[0] = new Option(first, '0');
	for (var i = 0; i < list.length; i++) if (list[i] != '') s.options[s.options.length] = new Option(list[i], list[i]);
}
function column(arr) { var r = []; if (typeof arr != 'undefined') for (var i = 0; i < arr.length; i++) r[i] = arr[i][0]; return r; }
function optionsOf(html) { var d = document.createElement('select'); d.innerHTML = html.replace('</select>', ''); var r = []; for (var i = 0; i < d.options.length; i++) if (d.options[i].value != '0') r[r.length] = d.options[i].value; return r; }
function years() { return el('hidQYear') ? optionsOf(el('hidQYear').value) : column(typeof arrYears == 'undefined' ? undefined : arrYears); }
function monthYears() {
	if (el('hidYearFrm')) return optionsOf(el('hidYearFrm').value);
	var m = ['Jan','Feb','Mar','Apr','May','Jun','Jul','Aug','Sep','Oct','Nov','Dec'], r = [];
	var maxY = parseInt(el('hidMaxYear').value, 10), maxM = el('hidMaxMonth').value;
	for (var y = 2002; y <= maxY; y++) for (var j = 0; j < 12; j++) { r[r.length] = m[j] + '/' + y; if (y == maxY && m[j] == maxM) break; }
	return r;
}
function initGuide() {
	var y = years(), my = monthYears();
	fill('idYr', y, 'Select Year'); fill('ddlFFVcYear', y, 'Select Year'); fill('ddlFTVcYear', y, 'Select Year');
	var n = ['ddlFYear', 'ddlTYear', 'ddlVProFYear', 'ddlVProTYear', 'ddlFFYear', 'ddlFTYear'];
	for (var i = 0; i < n.length; i++) fill(n[i], my, 'Month/Year');
	fill('idMake', [], 'Select Make'); fill('idModel', [], 'Select Model');
	fill('drpFMake', el('hidMakeStr') && el('hidMakeStr').value != '' ? optionsOf(el('hidMakeStr').value) : column(typeof arrAllMake == 'undefined' ? undefined : arrAllMake), 'Select Make');
	fill('drpFModel', el('hidModelStr') && el('hidModelStr').value != '' ? optionsOf(el('hidModelStr').value) : column(typeof arrAllModels == 'undefined' ? undefined : arrAllModels), 'Select Model');
}
function fillMakeQuickVal() { fill('idMake', ask('strpage=MakeForQuickVal&intYear=' + encodeURIComponent(el('idYr').value)), 'Select Make'); fill('idModel', [], 'Select Model'); }
function fillModelQuickVal() { fill('idModel', ask('strpage=ModelForQuickVal&intYear=' + encodeURIComponent(el('idYr').value) + '&strMake=' + encodeURIComponent(el('idMake').value)), 'Select Model'); }
function fastYears() { var f = el('ddlFFVcYear').value, t = el('ddlFTVcYear').value; return '&intFYear=' + (f == '0' ? '' : encodeURIComponent(f)) + '&intYear=' + (t == '0' ? '' : encodeURIComponent(t)); }
function fillMakeFastApp() { fill('drpFMake', ask('strpage=MakeForFastAppCar' + fastYears()), 'Select Make'); fillModelFastApp(); }
function fillModelFastApp() { var m = el('drpFMake').value; fill('drpFModel', ask('strpage=ModelForFastCar' + fastYears() + '&strMake=' + (m == '0' ? '' : encodeURIComponent(m))), 'Select Model'); return true; }
function Validate() {
	if (!el('idYr')) return true;
	if (el('idYr').value == '0' || el('idMake').value == '0' || el('idModel').value == '0' || el('idVehicle').value == '0') { alert('Please select the year, make, model and condition'); return false; }
	el('hidYear').value = el('idYr').value;
	return true;
}
function showValues() { return true; }
function showVehicles() { return true; }
function openWinchart(url) { window.open(url, 'chart', 'width=700,height=500,scrollbars=yes'); }
