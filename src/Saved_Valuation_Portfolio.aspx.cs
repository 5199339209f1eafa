/*
 * Shows a member's saved valuation portfolio as three DataGrids built from one dynamic pivot
 * query. Grid 1 holds year, make, model and condition, grid 2 holds one dollar column per month,
 * and grid 3 holds the percentage change plus action columns. GetVPHVTDetails reads the month list
 * through clsMember, builds SQL with one column per month, and splits each result row across the
 * three tables by column position. Because the grids share row indexes and page index, the paging,
 * delete and chart commands on grid 3 read the matching rows in grids 1 and 2 at the same index.
 * Sort state lives in ViewState, the date filter in Session, and the member id in the "mid"
 * cookie, which every data call parses.
 */
#region Namespaces

using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;

#endregion

namespace Classic {
				public class Saved_Valuation_Portfolio : System.Web.UI.Page {

								#region WebForm controls

								protected DataGrid dgValuationPortfolio1;
								protected DataGrid dgValuationPortfolio2;
								protected DataGrid dgValuationPortfolio3;
								protected Label lblCopyRight;
								protected Label lblMsg;
								protected HtmlGenericControl Div3;
								protected ImageButton ibtnBack;
								protected PlaceHolder Toppart_members2;
								protected Panel pnlValuationProfile;
								#endregion

								#region WebForms Events

								private void Page_Load(object sender, System.EventArgs e) {
												if(!Page.IsPostBack) {
																if(Request.Cookies["mid"] != null && Request.Cookies["cUserType"] != null) {
																				// The default sort is the computed Per column,
																				// descending, so the largest change shows first;
																				// header clicks in grid 1 flip this.
																				this.ViewState["VP_SortOrder"]="Desc";
																				this.ViewState["VP_SortTRCol"]="Per";
																				GetVPHVTDetails();
																				// The hit is logged only on the first request with
																				// both cookies present, so sort, page and command
																				// postbacks are not counted.
																				clsMember cMem=new clsMember();
																				cMem.IntMemberId=int.Parse(Request.Cookies["mid"].Value);
																				cMem.VcCountFor="Saved Valuation Portfolio";
																				cMem.DtDate=DateTime.Now;
																				cMem.HVTHitInsert();
																				cMem.dbclose();
																				cMem=null;
																}
												}
												// The header control is added on every request,
												// postbacks included, because dynamically loaded
												// controls are not kept between requests; any cookie
												// value other than "member", or a missing cookie,
												// gets the dealer header.
												if (Request.Cookies["cUserType"] != null && Request.Cookies["cUserType"].Value == "member") {
																System.Web.UI.Control topPart;
																topPart = LoadControl("Controls/toppart_members.ascx");
																Toppart_members2.Controls.Add(topPart);
												}
												else {
																System.Web.UI.Control topPart;
																topPart = LoadControl("Controls/toppart_dealers.ascx");
																Toppart_members2.Controls.Add(topPart);
												}
								}

				

								/// <summary>
								/// On a header click, CommandName names the column to sort by, and
								/// the direction is toggled rather than reset. From the default
								/// Desc, the first click sorts Asc, even when the column changes.
								/// </summary>
								void dgValuationPortfolio1_ItemCommand(object source, DataGridCommandEventArgs e) {
												try {
																if(e.Item.ItemType == ListItemType.Header) {
																				//TO find the data grid column name which is going to be sort
																				this.ViewState["VP_SortTRCol"] = e.CommandName.ToString();
																				//To replace the sort order
																				if(this.ViewState["VP_SortOrder"].ToString()=="Asc")
																								this.ViewState["VP_SortOrder"] = "Desc";
																				else
																								this.ViewState["VP_SortOrder"] = "Asc";

																				//Assign value into the data grid
																				GetVPHVTDetails();
																}
																// Only data rows carry the ModelVal command; header
																// clicks are handled above.
																if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem) {
																				if(e.CommandName == "ModelVal") {
																								string strBaseSearchQuery="";
																								Session["Search"]="";
																								strBaseSearchQuery = "";
																								// The year in cell 0 is used as both the lower and
																								// upper bound, so only that year matches, and make
																								// and model have single quotes doubled so they stay
																								// inside the quoted literals. For example, 2004,
																								// Ford and F-150 give ">=2004 ... <=2004 and
																								// b.vcMake in ('Ford') and c.vcModel in ('F-150')".
																								// A non-numeric year makes Convert.ToInt32 throw
																								// into the catch below, so no redirect happens.
																								strBaseSearchQuery+=" and cast(A.vcYear as int)>=" + Convert.ToInt32(e.Item.Cells[0].Text.Trim()) + " and cast(A.vcYear as int)<=" + Convert.ToInt32(e.Item.Cells[0].Text.Trim()) + " and b.vcMake in ('" + e.Item.Cells[1].Text.Trim().Replace("'", "''") + "') and c.vcModel in ('" + e.Item.Cells[2].Text.Trim().Replace("'", "''") + "') and e.intType=1 order by a.mPrice";
																								Session["Search"]=strBaseSearchQuery;
																								// Colon-separated details for the search page: the
																								// same year twice, the quoted make, the quoted
																								// model, then fixed trailing fields ending in the
																								// a.dtDate sort column.
																								Session["SearchDetails"]=":" + e.Item.Cells[0].Text.Trim() + "," + e.Item.Cells[0].Text.Trim() + ":'" + e.Item.Cells[1].Text.Trim() + "':'" + e.Item.Cells[2].Text.Trim() + "':,:::a.dtDate";
																								Response.Redirect("search_results.aspx",true);
																				}
																}
												}
												catch(Exception err) {
																string strErr=err.ToString();
												}
								}

								/// <summary>
								/// The header row and the data rows of grid 2 are handled
								/// differently, and the Chart command in grid 3 depends on the
								/// header handling.
								/// </summary>
								private void dgValuationPortfolio2_ItemDataBound(object sender, DataGridItemEventArgs e)
								{
												if(e.Item.ItemType == ListItemType.Header) 
												{
																//Take the header value into the datatable for using drawing the chart
																DataTable dt=new DataTable();
																foreach(TableCell tc in e.Item.Cells) 
																{
																				tc.Wrap=false;
																				// The header texts become the column names of an
																				// empty table kept in Session["dtChartHeader"]. The
																				// Chart command copies these names, and later uses
																				// the first and last as the month range.
																				dt.Columns.Add(tc.Text);
																}
																Session["dtChartHeader"]=dt;

												}
												else
																if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem) 
																{
																				foreach(TableCell tc in e.Item.Cells) 
																				{
																								// Null month values render as "&nbsp;" and are shown
																								// as $0. The pivot turns zero values into null, and
																								// the formatting loop leaves DBNull as is.
																								if(tc.Text == "&nbsp;") 
																												tc.Text = "$0";
																				}
																				
																}
								}

				

								/// <summary>
								/// Delete reads the vehicle from grid 1 at the same item index.
								/// That index is relative to the current page, and all three grids
								/// always share a page index, so the rows line up.
								/// </summary>
								void dgValuationPortfolio3_ItemCommand(object source,DataGridCommandEventArgs e) {
												if(e.CommandName=="Delete") {
																DataGridItem di=dgValuationPortfolio1.Items[e.Item.ItemIndex];
																clsMember cMem=new clsMember();
																cMem.IntMemberId=int.Parse(Request.Cookies["mid"].Value);
																cMem.VcYear=di.Cells[0].Text;
																cMem.VcMake=di.Cells[1].Text;
																cMem.VcModel=di.Cells[2].Text;
																// Cell 3 of grid 1 is the vcCondition column, passed
																// as VcMessage.
																cMem.VcMessage=di.Cells[3].Text;
																// The session date range is passed along with the
																// vehicle, so the delete uses the same filter as the
																// listing.
																if(Session["dtFrom"] != null) {
																				cMem.DtFrom=DateTime.Parse(Session["dtFrom"].ToString());
																}
																if(Session["dtTo"] != null) {
																				cMem.DtTo=DateTime.Parse(Session["dtTo"].ToString());
																}
																// A return of zero means success; otherwise the
																// error text is shown and the grids are not rebound.
																if(cMem.HVTPorfolioDelete()==0) {
																				lblMsg.Text="Valuation Portfolio Deleted Successfully.";
																				cMem.dbclose();
																				cMem=null;
																				// All three page indexes reset together so rows stay
																				// aligned, since the deleted row may have been the
																				// only one on its page.
																				dgValuationPortfolio1.CurrentPageIndex=0;
																				dgValuationPortfolio2.CurrentPageIndex=0;
																				dgValuationPortfolio3.CurrentPageIndex=0;
																				GetVPHVTDetails();
																}
																else {
																				lblMsg.Text=cMem.VcErrorMsg;
																				cMem.dbclose();
																				cMem=null;
																}
												}
												else 
																if(e.CommandName=="Chart") 
																{
																				//Get the Header value from session
																				if(Session["dtChartHeader"] != null) {
																								// Chart copies the stored month headers into a fresh
																								// one-row table, then fills that row from grid 2's
																								// cells at the same index.
																								DataTable dtChatHeader=(DataTable)Session["dtChartHeader"];
																								DataTable dtChartDetails=new DataTable();

																								foreach(DataColumn dc in dtChatHeader.Columns)
																												dtChartDetails.Columns.Add(dc.ColumnName);
																				
																								DataRow dr=dtChartDetails.NewRow();
																								// The loop is bounded by the header column count, so
																								// it expects grid 2's row to have at least that many
																								// cells.
																								for(int fLoop=0; fLoop<dtChartDetails.Columns.Count; fLoop++) 
																								{
																												dr[fLoop]=dgValuationPortfolio2.Items[e.Item.ItemIndex].Cells[fLoop].Text;					    						    
																								}
																								//To get the year, maker and Model for the chart
																								string strTemp="";
																				
																								//Take the Year, maker and Model from latest vaulation for speciic month
																								strTemp=dgValuationPortfolio1.Items[e.Item.ItemIndex].Cells[0].Text + " " + dgValuationPortfolio1.Items[e.Item.ItemIndex].Cells[1].Text + " " + dgValuationPortfolio1.Items[e.Item.ItemIndex].Cells[2].Text + " " + dgValuationPortfolio1.Items[e.Item.ItemIndex].Cells[3].Text;
																				// The chart title is the four descriptive cells
																				// joined by spaces, e.g. "2004 Ford F-150 Good".
																				DataGridItem dgVPDetails=dgValuationPortfolio1.Items[e.Item.ItemIndex];
																				DataGridItem dgVPVal=dgValuationPortfolio2.Items[e.Item.ItemIndex];
																				DataGridItem dgVPPre=dgValuationPortfolio3.Items[e.Item.ItemIndex];

																				DataTable dtChart=new DataTable();
																				dtChart=(DataTable)Session["dtChartHeader"]; 
																				string strValues="";																				

																				// The layout is year|make|model|condition|first
																				// month header|last month header|first month
																				// value|last month value|, with the percentage
																				// appended below. For example,
																				// "2004|Ford|F-150|Good|Jan 2024|Mar
																				// 2024|$20,000|$18,000|-10|".
																				strValues=((TableRow)dgVPDetails).Cells[0].Text.Trim() + "|" + ((TableRow)dgVPDetails).Cells[1].Text.Trim() + "|" + ((TableRow)dgVPDetails).Cells[2].Text.Trim() + "|" + ((TableRow)dgVPDetails).Cells[3].Text.Trim() + "|" + dtChart.Columns[0].ToString() + "|" + dtChart.Columns[dtChart.Columns.Count-1].ToString() + "|" + ((TableRow)dgVPVal).Cells[0].Text.Trim() + "|" + ((TableRow)dgVPVal).Cells[((TableRow)dgVPVal).Cells.Count-1].Text.Trim() + "|";
										
																				try { 
																								// Grid 3's first cell is rounded to two places; when
																								// its text is not a number, 0 is written so the
																								// field count stays the same.
																								strValues=strValues + Math.Round(Convert.ToDouble(((TableRow)dgVPPre).Cells[0].Text.Trim()),2).ToString() + "|";
																				}
																				catch(Exception) {
																								strValues=strValues + 0 + "|";
																				}
																				Session["ChartValues"]="";
																				// Both session entries are overwritten on every
																				// Chart click, so only the most recently charted row
																				// is kept.
																				Session["ChartValues"]=strValues;
																				dtChartDetails.Rows.Add(dr);
																				Session["dtChart"]=dtChartDetails;

																				string strCmdLine="";
																				strCmdLine="<script language=\"javascript\">";
																				// UrlEncode leaves apostrophes as they are, so they
																				// are replaced with %27 because the URL sits inside
																				// a single-quoted JavaScript argument.
																				strCmdLine=strCmdLine + "openWinchart('chart.aspx?title=" + HttpUtility.UrlEncode(strTemp).Replace("'", "%27") + "')</script>";
																				// The key keeps the script to one registration per
																				// response.
																				if(!IsClientScriptBlockRegistered("chart"))
																								RegisterClientScriptBlock("chart",strCmdLine);						
																}
												}
								}

								/// <summary>
								/// Blanking the header texts when items are created leaves grid 3
								/// with no visible column titles, both on binding and when rebuilt
								/// from view state.
								/// </summary>
								private void dgValuationPortfolio3_ItemCreated(object sender, DataGridItemEventArgs e) {
												if(e.Item.ItemType==ListItemType.Header) {
																foreach(TableCell tc in e.Item.Cells)
																				tc.Text="&nbsp;";
												}	
								}

								/// <summary>
								/// The change value is truncated, not rounded, to two decimals,
								/// because Substring(0,3) keeps the dot plus two digits. "12.34567"
								/// becomes "12.34%", "-5" becomes "-5%", and an empty value becomes
								/// "0%".
								/// </summary>
								private void dgValuationPortfolio3_ItemDataBound(object sender, DataGridItemEventArgs e) {
												if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem) {
																//To concatenate % after Change label object and 3 number after point ending 
																string strChange ="";
																strChange=((Label)e.Item.FindControl("lblVPChange")).Text;
																if(strChange=="")
																				((Label)e.Item.FindControl("lblVPChange")).Text="0%";
																else
																{
																				if(strChange.IndexOf(".") != -1) {
																								string strArrtemp;
																								strArrtemp=strChange.Substring(strChange.IndexOf("."));
																								strArrtemp=strArrtemp.Substring(0,3<strArrtemp.Length?3:strArrtemp.Length);
																								strChange=strChange.Substring(0, strChange.IndexOf("."));
																								((Label)e.Item.FindControl("lblVPChange")).Text=strChange+strArrtemp+"%";
																				}
																				else
																								((Label)e.Item.FindControl("lblVPChange")).Text=strChange+"%";
																}
																((LinkButton)e.Item.FindControl("lbtnVPDelete")).Attributes.Add("onClick","javascript:return confirm('Are you sure want to delete?');");
												}
								}

								/// <summary>
								/// The grids do not rebind themselves when paging, so all three
								/// page indexes are set together and the data is reloaded.
								/// </summary>
								private void dgValuationPortfolio3_PageIndexChanged(object source, DataGridPageChangedEventArgs e) {
												//set the CurrentPageIndex to the page the user clicked.
												dgValuationPortfolio1.CurrentPageIndex=e.NewPageIndex;
												dgValuationPortfolio2.CurrentPageIndex=e.NewPageIndex;
												dgValuationPortfolio3.CurrentPageIndex=e.NewPageIndex;
												//Reload the DataGrid

												GetVPHVTDetails();
								}

								/// <summary>
								/// This runs two round trips: first it fetches the months, then it
								/// runs the pivot built from them. The three grids are bound only
								/// when the second call succeeds and returns rows.
								/// </summary>
								private void GetVPHVTDetails() {
												clsMember cMem=new clsMember();
												cMem.IntMemberId=int.Parse(Request.Cookies["mid"].Value);
												if(Session["dtFrom"] != null) {
																cMem.DtFrom=DateTime.Parse(Session["dtFrom"].ToString());
												}
												if(Session["dtTo"] != null) {
																cMem.DtTo=DateTime.Parse(Session["dtTo"].ToString());
												}
												// Each month row supplies the MONTHNAME and YEAR
												// fields, which become column aliases and the match
												// keys for the pivot.
												SqlDataReader dr=cMem.GetVPHVTMonths();
												StringBuilder strBuiQuery=new StringBuilder();strBuiQuery.Length=0;
												string strMax="";
												string strMaxTo="";
												string strTemp="";
												while(dr!=null && dr.Read()) {
																// For the months January and February 2024, strMaxTo
																// grows in reading order, ", Jan2024, Feb2024",
																// while strMax is built reversed, ", Feb2024,
																// Jan2024".
																strMaxTo=strMaxTo + ", " + dr["MONTHNAME"].ToString().Substring(0,3).ToString() + dr["YEAR"].ToString();
																strMax=", " + dr["MONTHNAME"].ToString().Substring(0,3).ToString() + dr["YEAR"].ToString() + strMax;
																// Each month adds a column aliased, for example,
																// 'Jan2024', taking the minimum Value among rows
																// whose datename month plus year equals
																// 'January2024'. A minimum of 0 becomes null, so the
																// COALESCE below skips it.
																strBuiQuery.Append("'" + dr["MONTHNAME"].ToString().Substring(0,3).ToString() + dr["YEAR"].ToString() + "' = CASE WHEN ( min( CASE datename(mm, dtEvalDate)+datename(yy, dtEvalDate) WHEN '" + dr["MONTHNAME"].ToString() + dr["YEAR"].ToString() + "' THEN  Value  END) = 0 )THEN null ELSE min( CASE datename(mm, dtEvalDate)+datename(yy, dtEvalDate) WHEN '" + dr["MONTHNAME"].ToString() + dr["YEAR"].ToString() + "' THEN  Value  END) END" + ", ");
												}
																																																												
												// Trim(',') removes only the leading comma; the
												// leading space that remains is harmless inside
												// COALESCE.
												strMax=strMax.Trim(',');
												strMaxTo=strMaxTo.Trim(',');
												if(strBuiQuery.Length>0) {
																// This removes the comma of the trailing ", ", so
																// the last pivot column is followed only by a space
																// before " from".
																strBuiQuery=strBuiQuery.Remove(strBuiQuery.Length-2,1);
																string strHead="";
																// COALESCE over the reversed list picks the last
																// non-null month, and over the forward list the
																// first. Per is therefore (last - first) * 100 /
																// first; for example, 20000, null and 18000 give
																// -10. The inner query is wrapped as X so the month
																// aliases can be referenced.
																strHead="Select *, (COALESCE(" + strMax.ToString() + ")-COALESCE(" + strMaxTo.ToString() + "))*100/COALESCE(" + strMaxTo.ToString() + ") As Per from (SELECT vcYear, vcMake, vcModel, vcCondition, ";
																strBuiQuery.Insert(0,strHead);
																strBuiQuery.Append(" from ViewtblHVTPorfolio");
												
																// The filter always starts with the member id and
																// only grows, so strWhere is never empty and the
																// else branches below never run.
																string strWhere="intMemberId = " + cMem.IntMemberId.ToString();
												
																if(cMem.VcModel != null) 
																				if(strWhere != "")
																								strWhere=strWhere + " and vcModel='" + cMem.VcModel + "'";
																				else
																								strWhere=" vcModel='" + cMem.VcModel + "'";
												
																// Year 1 means DtFrom still holds the DateTime
																// default, because no dtFrom was in the session.
																// Otherwise an inclusive range on dtEdate is added.
																if(cMem.DtFrom.Date.Year != 1)
																				if(strWhere != "")
																								strWhere=strWhere + " and CAST(dtEdate AS DATETIME) >= '" + cMem.DtFrom + "' and CAST(dtEdate AS DATETIME) <= '" + cMem.DtTo + "'";
																				else
																								strWhere=" CAST(dtEdate AS DATETIME)  >= '" + cMem.DtFrom + "' and CAST(dtEdate AS DATETIME)  <='" + cMem.DtTo + "'";
												
																if(strWhere != "") {
																				strWhere=" WHERE " + strWhere;
																				strBuiQuery.Append(strWhere);
																}
												
																// Grouping on the four descriptive columns gives one
																// row per saved vehicle and condition.
																strBuiQuery.Append(" GROUP BY vcYear, vcMake, vcModel,vcCondition ) X");

																//To Sort the Columns
																strTemp="";
																// The sort column is bracket-quoted with any ]
																// doubled, and the direction can only be Asc or
																// Desc.
																strTemp=" ORDER BY [" + this.ViewState["VP_SortTRCol"].ToString().Replace("]", "]]") + "] " + (this.ViewState["VP_SortOrder"].ToString()=="Asc" ? "Asc" : "Desc");
																strBuiQuery.Append(strTemp);
												
																cMem.StrQuery=strBuiQuery.ToString();
																DataSet ds=cMem.GetHVTDetails();
																// IntSuccess of zero marks a successful query; any
																// other value falls to the "No Records Found"
																// branch.
																if(cMem.IntSuccess==0) {
																				DataTable dtTemp=new DataTable();
																				DataTable dtTemp1=new DataTable();
																				DataTable dtTemp2=new DataTable();
																				if(ds.Tables[0].Rows.Count==0) {
																				lblMsg.Text="No Records Found.";
																				this.lblCopyRight.Visible=false;

																				}
																				else 
																				if(ds.Tables[0].Rows.Count>0) {
																								pnlValuationProfile.Visible=true;
																								// Columns are split by position: the first four go
																								// to grid 1, the last (Per) to grid 3, and every
																								// month in between to grid 2. A month alias such as
																								// "Jan2024" is renamed "Jan 2024", which assumes a
																								// four-digit year.
																								for(int fLoop=0; fLoop<ds.Tables[0].Columns.Count; fLoop++) {
																												if(fLoop<4) {
																																dtTemp.Columns.Add(ds.Tables[0].Columns[fLoop].ColumnName);
																												}
																												else {
																																if(fLoop==ds.Tables[0].Columns.Count-1) {
																																				dtTemp2.Columns.Add(ds.Tables[0].Columns[fLoop].ColumnName);
																																}
																																else {
																																				string strArr="";
																																				strArr=ds.Tables[0].Columns[fLoop].ColumnName.ToString();
																																				//To seperate Month and Year as Monthname and Year
																																				strArr=strArr.Substring(0,3)+ " " + strArr.Substring(3,4);
																																				dtTemp1.Columns.Add(strArr.ToString());
																																}
																												}
																								}
																				
																				// These three columns get no values in the rows
																				// built below.
																				dtTemp2.Columns.Add("Email Alerts");
																				dtTemp2.Columns.Add("Delete");
																				dtTemp2.Columns.Add("Graph");
																								foreach(DataRow dr1 in ds.Tables[0].Rows) {
																												int intTempVal=0;
																												int intTemp1=0;
																												int intTemp2=0;
																												DataRow dtRowTemp=dtTemp.NewRow();
																												DataRow dtRowTemp1= dtTemp1.NewRow(); 
																												DataRow dtRowTemp2=dtTemp2.NewRow();
																								// Each value is routed by the same position rule as
																								// the columns, and a separate counter indexes into
																								// each target row.
																								for(int gLoop=0; gLoop<ds.Tables[0].Columns.Count; gLoop++) {
																												if(gLoop<4) {
																																dtRowTemp[intTempVal]=dr1[gLoop];
																																intTempVal=intTempVal + 1;
																												}
																												else if(gLoop==ds.Tables[0].Columns.Count-1){
																																dtRowTemp2[intTemp2]=dr1[gLoop];
																																intTemp2=intTemp2+1;
																												}
																												else {
																																try {
																																				// Month values are shown as whole dollars, e.g.
																																				// 18250.7 becomes "$18,251". DBNull makes the
																																				// conversion throw, so the raw value is stored and
																																				// later shown as $0 by grid 2's ItemDataBound.
																																				dtRowTemp1[intTemp1]=Convert.ToDouble(dr1[gLoop]).ToString("$#,##0");
																																				intTemp1=intTemp1 + 1;
																																}
																																catch {
																																				dtRowTemp1[intTemp1]=dr1[gLoop];
																																				intTemp1=intTemp1 + 1;
																																}																								
																												}
																								}
																												dtTemp.Rows.Add(dtRowTemp);
																												dtTemp1.Rows.Add(dtRowTemp1);
																												dtTemp2.Rows.Add(dtRowTemp2);
																								}
																				dgValuationPortfolio1.DataSource= dtTemp;
																				dgValuationPortfolio1.DataBind();
																				dgValuationPortfolio2.DataSource= dtTemp1;
																				dgValuationPortfolio2.DataBind();
																				dgValuationPortfolio3.DataSource= dtTemp2;
																				dgValuationPortfolio3.DataBind();
																				// The height allows 31 per grid row plus 45, so 10
																				// rows give 355.
																				Div3.Style.Add("Height", Convert.ToString(dgValuationPortfolio2.Items.Count * 31 + 45));
																}
												}
																else {
																				// This branch is reached when the pivot query fails.
																				lblMsg.Text="No Records Found.";
																				this.lblCopyRight.Visible=false;
																}
																cMem.dbclose();
																cMem=null;
												}	
												else {
																// No months came back, so no query was built and the
																// whole panel is hidden.
																lblMsg.Text="No Records Found.";
																this.lblCopyRight.Visible=false;
																this.pnlValuationProfile.Visible=false;
																cMem.dbclose();
																cMem=null;
												}
								}

				

								void ibtnBack_Click(object sender, ImageClickEventArgs e) {
												// Only "dealer" goes to the dealer page; every other
												// cookie value goes to the member page.
												if(Request.Cookies["cUserType"].Value.ToString()=="dealer")
																Response.Redirect("dealers_inventory_valuation_guide.aspx",true);
												else
																Response.Redirect("members_my_valuation_guide.aspx",true);
								}

				
								#endregion
								#region Web Form Designer generated code
								override protected void OnInit(EventArgs e) {
												//
												// CODEGEN: This call is required by the ASP.NET Web Form Designer.
												//
												InitializeComponent();
												// InitializeComponent runs before base.OnInit, so
												// the handlers are attached before the Load event
												// fires.
												base.OnInit(e);
								}
        
								/// <summary>
								/// Required method for Designer support - do not modify
								/// the contents of this method with the code editor.
								/// </summary>
								private void InitializeComponent() {    
												this.dgValuationPortfolio1.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgValuationPortfolio1_ItemCommand);
												this.dgValuationPortfolio2.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgValuationPortfolio2_ItemDataBound);
												this.dgValuationPortfolio3.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgValuationPortfolio3_ItemCreated);
												this.dgValuationPortfolio3.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgValuationPortfolio3_ItemCommand);
												this.dgValuationPortfolio3.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgValuationPortfolio3_PageIndexChanged);
												this.dgValuationPortfolio3.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgValuationPortfolio3_ItemDataBound);
												this.ibtnBack.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnBack_Click);
												this.Load += new System.EventHandler(this.Page_Load);

								}

								#endregion
 
				}
				//Class Saved_Valuation_Portfolio
}
//Namespace Classic
