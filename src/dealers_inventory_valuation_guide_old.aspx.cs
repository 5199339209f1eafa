/*
 * Serves a dealer valuation page with three result sections: a quick valuation lookup by year,
 * make, model and condition, a list of the fastest appreciating vehicles, and the member's saved
 * valuation portfolio. Each section shows one result set split across three DataGrids placed side
 * by side. The dropdown handlers cascade from year to make to model to condition. The submit and
 * show buttons check the month/year range, build a grouped SQL pivot with one column per
 * evaluation month, split each row across the three grids and record a hit. Grid commands then
 * sort through ViewState keys, page all three grids together, add or delete portfolio entries
 * through clsMember, redirect to the search results, or put chart data into session and open a
 * chart window. The row index is the only link between the three grids, so they must always be
 * bound and paged together.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace Classic
{
	/// <summary>
	/// Code-behind for the valuation page; all state that survives a postback lives in ViewState
	/// (sort keys), Session (chart and search data, date range) and the member cookies.
	/// </summary>
	public class dealers_inventory_valuation_guide_old : System.Web.UI.Page
	{
		/// <summary>
		/// ASP.NET fills these protected fields with the server controls whose IDs match the field
		/// names in the page markup, so renaming a field means renaming the control too.
		/// </summary>
		protected rightbannerad Rightbannerad1;
		protected System.Web.UI.WebControls.DataGrid dgvalguidedetails_unused_placeholder_removed_guard;
		/// <summary>
		/// drpYears, drpMake, drpModel and drpCondition drive the quick valuation section; each
		/// cascade handler below rebuilds the lists that follow it.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList drpYears;
		protected System.Web.UI.WebControls.DropDownList drpMake;
		protected System.Web.UI.WebControls.DropDownList drpModel;
		protected System.Web.UI.WebControls.Label lblMsg;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.WebControls.RequiredFieldValidator valQValMake;
		protected System.Web.UI.WebControls.RequiredFieldValidator valQvalYear;
		protected System.Web.UI.WebControls.RequiredFieldValidator vdlQValModel;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrCondition;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;
		protected System.Web.UI.WebControls.DataGrid dgQuickValuation1;
		protected System.Web.UI.WebControls.DataList dlEval;
		protected System.Web.UI.WebControls.DataGrid dgQuickValuation2;
		protected System.Web.UI.WebControls.DataGrid dgQuickValuation3;
		protected System.Web.UI.HtmlControls.HtmlTable Table117;
		/// <summary>
		/// The month/year lists (ddlFYear, ddlTYear, ddlFFyear, ddlFTYear, ddlVProFYear,
		/// ddlVProTYear) are filled by PopulateEvalDate with entries such as " Mar/2005 " after a
		/// "Month/Year" placeholder at index 0.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ddlTYear;
		/// <summary>
		/// ddlTMonth, ddlFMonth, ddlFFMonth and ddlFTMonth are read through SelectedValue as month
		/// numbers, and their paired year lists through SelectedItem.Text as a year.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ddlTMonth;
		protected System.Web.UI.WebControls.DropDownList ddlFYear;
		protected System.Web.UI.WebControls.DropDownList ddlFMonth;
		protected System.Web.UI.WebControls.DropDownList ddlFFyear;
		protected System.Web.UI.WebControls.DropDownList ddlFFMonth;
		protected System.Web.UI.WebControls.DropDownList ddlFTYear;
		protected System.Web.UI.WebControls.DropDownList ddlFTMonth;
		protected System.Web.UI.WebControls.DropDownList drpCondition;
		protected System.Web.UI.WebControls.DataGrid dgFastest1;
		protected System.Web.UI.WebControls.DataGrid dgFastest2;
		protected System.Web.UI.WebControls.DataGrid dgFastest3;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div3;
		protected System.Web.UI.WebControls.DropDownList drpFMake;
		protected System.Web.UI.WebControls.DropDownList drpFModel;
		protected System.Web.UI.WebControls.DropDownList drpFCondition;
		protected System.Web.UI.WebControls.Label lblCopyRight;
		protected System.Web.UI.WebControls.Panel pnlQuickValuation;
		protected System.Web.UI.WebControls.Panel pnlFastest;
		/// <summary>
		/// ddlFFVcYear and ddlFTVcYear bound the vehicle model-year range of the fastest
		/// appreciating list; both are bound from the same GetAllIVYears query, so equal indexes
		/// mean equal years.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ddlFFVcYear;
		protected System.Web.UI.WebControls.DropDownList ddlFTVcYear;
		protected System.Web.UI.WebControls.DataGrid dgValuationPortfolio1;
		protected System.Web.UI.WebControls.DataGrid dgValuationPortfolio2;
		protected System.Web.UI.WebControls.DataGrid dgValuationPortfolio3;
		protected System.Web.UI.WebControls.Panel pnlValuationProfile;
		protected System.Web.UI.WebControls.DropDownList ddlVProFMonth;
		protected System.Web.UI.WebControls.DropDownList ddlVProFYear;
		protected System.Web.UI.WebControls.DropDownList ddlVProTMonth;
		protected System.Web.UI.WebControls.DropDownList ddlVProTYear;
		protected System.Web.UI.WebControls.DropDownList ddlVProModel;
		protected System.Web.UI.WebControls.ImageButton ibtnShowValues;
		protected System.Web.UI.WebControls.ImageButton ibtnShowVehicles;

		/// <summary>
		/// Holds the DataSet from the latest GetInventoryEvalDetails call; it is read only within
		/// the method that filled it.
		/// </summary>
		DataSet myDS;
		/// <summary>
		/// Each result builder replaces this with the table of month value columns bound to the
		/// middle grid of its section.
		/// </summary>
		DataTable dt2; 

		/// <summary>
		/// Doubles every single quote so the value can sit inside a single-quoted SQL literal, e.g.
		/// "O'Neil" becomes "O''Neil"; null is returned as null, so the callers' null checks still
		/// work on its input.
		/// </summary>
		private static string SqlEscape(string value)
		{
			if(value == null)
				return null;
			return value.Replace("'", "''");
		}

		/// <summary>
		/// Returns, as a string, the day count of a 1-based month, with February following the
		/// Gregorian leap rule: 2000 gives "29", 1900 gives "28", 2024 gives "29". A month outside
		/// 1 to 12 throws IndexOutOfRangeException. Callers splice the result in as the last day of
		/// a "To" date.
		/// </summary>
		private string DaysInMonth(int nYear, int nMonth)
		{
			string[] days = {"31",
				(nYear % 400 == 0 || (nYear % 4 == 0 && nYear % 100 != 0)) ? "29" : "28",
				"31","30","31","30","31","31","30","31","30","31"};
			return days[nMonth - 1];
		}

		/// <summary>
		/// Resets the make list to its placeholder and reloads makes for the new vehicle year
		/// range; GetFastAppCarMakesForYear also reloads the models, so a stale model never stays
		/// selected.
		/// </summary>
		private void ddlFFVcYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			drpFMake.Items.Clear();
			drpFMake.Items.Insert(0, new ListItem("Select Make", "0"));
			GetFastAppCarMakesForYear();
		}

		/// <summary>
		/// Same as the From-year handler, because the make query uses both ends of the year range.
		/// </summary>
		private void ddlFTVcYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			drpFMake.Items.Clear();
			drpFMake.Items.Insert(0, new ListItem("Select Make", "0"));
			GetFastAppCarMakesForYear();
		}

		/// <summary>
		/// Handles the left grid of the fastest section. A header click sorts and a row link jumps
		/// to the search results. Sorting stores the header's command name as the ORDER BY column
		/// and flips the order, so clicking the same header twice reverses it; GetFastHVTDetails
		/// then rebuilds all three grids.
		/// </summary>
		private void dgFastest1_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string strSearchPara;
			try
			{
				if(e.Item.ItemType == ListItemType.Header)
				{
					ViewState["FAV_SortTRCol"] = e.CommandName.ToString();
					// The sort order key is set on first load and by ibtnShowVehicles_Click; if it
					// is absent, ToString throws and the catch below discards the error.
					if(ViewState["FAV_SortOrder"].ToString() == "Asc")
						ViewState["FAV_SortOrder"] = "Desc";
					else 
						ViewState["FAV_SortOrder"] = "Asc";
					GetFastHVTDetails();
				}
				if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
				{
					if(e.CommandName == "FAVModelVal")
					{
						Session["Search"] = "";
						strSearchPara = "";
                        // Builds a SQL fragment limited to this row's one year (the same value is
                        // both bounds), make and model, with an ORDER BY on price at the end.
                        // Convert.ToInt32 throws unless the year cell is numeric. Make and model
                        // pass through SqlEscape because they sit inside quotes.
                        strSearchPara = strSearchPara + " and cast(A.vcYear as int)>=" + Convert.ToInt32(e.Item.Cells[0].Text.Trim()) +
                            " and cast(A.vcYear as int)<=" + Convert.ToInt32(e.Item.Cells[0].Text.Trim()) + " and b.vcMake in ('" + SqlEscape(e.Item.Cells[1].Text.Trim()) + "') and c.vcModel in ('" + SqlEscape(e.Item.Cells[2].Text.Trim()) + "') and e.intType=1 order by a.mPrice";
						Session["Search"]=strSearchPara;
						// Colon-separated description of the same search for the results page,
						// e.g. year 2005, make MakeA, model ModelB gives
						// ":2005,2005:'MakeA':'ModelB':,:::a.dtDate".
						Session["SearchDetails"] = ":" + e.Item.Cells[0].Text.Trim() + "," + e.Item.Cells[0].Text.Trim() + ":'" + e.Item.Cells[1].Text.Trim() + "':'" + e.Item.Cells[2].Text.Trim() +"':,:::a.dtDate";
						// Redirect with endResponse true raises ThreadAbortException; the catch
						// below receives it, but the runtime raises it again, so the redirect
						// still completes.
						Response.Redirect("search_results.aspx",true);
					}
				}
			}
			catch(Exception ex)
			{
				// Any other error is discarded, and the page renders again with no message.
				string s=ex.ToString();
			}
		}

		/// <summary>
		/// Copies the chosen condition name into each row's lblFCond label. With the placeholder
		/// selected the template's own text stays, and GetFastHVTDetails uses Excellent values in
		/// that case.
		/// </summary>
		private void dgFastest1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				if(drpFCondition.SelectedIndex > 0)
				{
					Label lblCond;
					lblCond = (Label)e.Item.FindControl("lblFCond");
					lblCond.Text = drpFCondition.SelectedItem.Text;
				}
			}
		}

		/// <summary>
		/// The header pass records the middle grid's column headers (the month labels) as column
		/// names of an empty DataTable in session for the Chart command. The row pass replaces
		/// "&amp;nbsp;", which DataGrid renders for an empty value, with "0", so months without
		/// data show and chart as zero.
		/// </summary>
		private void dgFastest2_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.Header) 
			{   
				DataTable dt = new DataTable();
				foreach(TableCell tc in e.Item.Cells)
					dt.Columns.Add(tc.Text);
				// All three sections share the dtChartHeader key, so it holds the headers of
				// whichever middle grid was bound most recently in the session.
				Session["dtChartHeader"]=dt;
			} 
			else if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem) 
			{		 
				foreach(TableCell tc in e.Item.Cells)
				{
					if(tc.Text =="&nbsp;")
						tc.Text ="0";
				}
			}
		}

		/// <summary>
		/// Handles the right grid of the fastest section: "Add" saves the row's vehicle to the
		/// member portfolio, and "Chart" puts the row's month values in session and opens the chart
		/// window.
		/// </summary>
		private void dgFastest3_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if(e.CommandName=="Add")
			{
				// The buttons live in grid 3, but year, make and model come from grid 1 at the
				// same ItemIndex; this holds only because the three grids are bound from parallel
				// tables and paged together.
				DataGridItem dgi = dgFastest1.Items[e.Item.ItemIndex];

				clsMember cls_Member = new clsMember();
				// The "mid" cookie must hold an integer member id: a missing cookie throws
				// NullReferenceException and a non-numeric value throws FormatException.
				cls_Member.IntMemberId = int.Parse(Request.Cookies["mid"].Value);
				cls_Member.VcYear = dgi.Cells[0].Text;
				cls_Member.VcMake = dgi.Cells[1].Text;
				cls_Member.VcModel = dgi.Cells[2].Text;
				// Turns the month/year text into a date range: " Mar/2005 " and " Jun/2006 " give
				// From 03/01/2005 and To 06/30/2006 through GetMonthIntValues and DaysInMonth.
				// DateTime.Parse reads these month-first strings under the current culture.
				if(ddlFFyear.SelectedIndex>0 && ddlFTYear.SelectedIndex>0)
				{
					string strFMonth="",strTMonth="",strFYear="",strTYear="";
					string[] tempdate, tempdate1;

					tempdate = ddlFFyear.SelectedItem.Text.Split('/');
					strFMonth= GetMonthIntValues(tempdate[0]);
					strFYear =tempdate[1];

					tempdate1 = ddlFTYear.SelectedItem.Text.Split('/');
					strTMonth=GetMonthIntValues(tempdate1[0]);
					strTYear=tempdate1[1];

					cls_Member.DtFrom= DateTime.Parse(strFMonth+"/01/"+strFYear);
					cls_Member.DtTo=DateTime.Parse(strTMonth+"/"+DaysInMonth(int.Parse(strTYear),int.Parse(strTMonth))+"/"+strTYear);
				}
				else
				{
					// Without both ends of the range, the saved entry covers 1 Jan 1900 to today.
					cls_Member.DtFrom = DateTime.Parse("01/01/1900");
					cls_Member.DtTo = DateTime.Now.Date;
				}
				int intSuccess=0;
				intSuccess = cls_Member.HVTPorfolioInsert();
				// HVTPorfolioInsert results: zero or more means saved, -1 means the portfolio is
				// full, and anything lower shows clsMember's VcErrorMsg. Every path closes the
				// connection through dbclose.
				if(intSuccess>-1)
				{
					lblMsg.Text = "Valuation Portfolio Added Successfully.";
					cls_Member.dbclose();
					cls_Member=null;
				}
				else if(intSuccess == -1)
				{
					lblMsg.Text = "You can add only 200 Vehicles information to your valuation portfolio.";
					cls_Member.dbclose();
					cls_Member=null;
				}
				else
				{
					lblMsg.Text = cls_Member.VcErrorMsg;
					cls_Member.dbclose();
					cls_Member=null;
				}
			}
			else if(e.CommandName=="Chart")
			{
				// Chart needs the headers stored by the middle grid's ItemDataBound; if the
				// session lacks them, the command does nothing.
				if(Session["dtChartHeader"] != null)
				{
					DataTable dtHeaders = (DataTable)Session["dtChartHeader"];

					// Builds a one-row table with the header names as columns, copying the middle
					// grid's cell text at the same row index; that grid must have at least as many
					// cells as there are header columns.
					DataTable dtChart = new DataTable();
					foreach(DataColumn col in dtHeaders.Columns)
						dtChart.Columns.Add(col.ColumnName);

					DataRow r = dtChart.NewRow();					
					for(int i=0;i<dtChart.Columns.Count;i++)
						r[i]=((DataGridItem)dgFastest2.Items[e.Item.ItemIndex]).Cells[i].Text; 

					string strChartTitle = ((DataGridItem)dgFastest1.Items[e.Item.ItemIndex]).Cells[0].Text + " " +
						((DataGridItem)dgFastest1.Items[e.Item.ItemIndex]).Cells[1].Text + " " +				
						((DataGridItem)dgFastest1.Items[e.Item.ItemIndex]).Cells[2].Text;
					// UrlEncode leaves apostrophes as they are, so they become %27 by hand,
					// because the title is placed inside a single-quoted JavaScript string below.
					strChartTitle = HttpUtility.UrlEncode(strChartTitle).Replace("'", "%27");
					DataGridItem dgi = (DataGridItem)dgFastest1.Items[e.Item.ItemIndex];
					DataGridItem dgi2 = (DataGridItem)dgFastest2.Items[e.Item.ItemIndex];
					DataGridItem dgi3 = (DataGridItem)dgFastest3.Items[e.Item.ItemIndex];

					DataTable dt = new DataTable();
					dt = (DataTable)Session["dtChartHeader"];

					string strChartValues = "";
					// Pipe-separated chart summary: year|make|model|Good|first month header|last
					// month header|first month value|last month value|percent|. The condition is
					// written as "Good" here whatever drpFCondition shows.
					strChartValues = dgi.Cells[0].Text.Trim() + "|" + dgi.Cells[1].Text.Trim() + "|" + dgi.Cells[2].Text.Trim() + "|Good|" +											
						dt.Columns[0].ToString() + "|" + dt.Columns[dt.Columns.Count - 1].ToString() + "|" +
						dgi2.Cells[0].Text.Trim() + "|" +  dgi2.Cells[dgi2.Cells.Count - 1].Text.Trim() + "|";
					try
					{
						// The percent comes from the first cell of grid 3, rounded to two places
						// ("12.3456" gives 12.35); text that does not parse as a double writes 0
						// instead.
						strChartValues = strChartValues + Math.Round((Convert.ToDouble(dgi3.Cells[0].Text.Trim())), 2) + "|";
					}
					catch (Exception Ex)
					{
						strChartValues = strChartValues + 0 + "|";
					}

					Session["ChartValues"]= "";
					Session["ChartValues"]= strChartValues;

					dtChart.Rows.Add(r);
					// The chart page is opened with only the title in its query string, so dtChart
					// and ChartValues travel through session.
					Session["dtChart"]=dtChart;
					string sScript;
					sScript = "<script language=\"javascript\">";
                    sScript = sScript + "openWinchart('chart.aspx?title=" + strChartTitle + "')</script>";
					
                    // The block is registered once per request under the key "chart". It calls a
                    // client function openWinchart, which the page markup must define.
                    if (!IsClientScriptBlockRegistered("chart"))
						RegisterClientScriptBlock("chart",sScript);
				}						
			}				
		}

		/// <summary>
		/// Blanks every header cell of grid 3 so its rank, change and button columns carry no
		/// caption.
		/// </summary>
		private void dgFastest3_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.Header) 
			{   
				foreach(TableCell tc in e.Item.Cells)
					tc.Text = "&nbsp;";
			} 
		}		

		/// <summary>
		/// Formats the change label as a percent and fills the rank label for each data row of grid
		/// 3.
		/// </summary>
		private void dgFastest3_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				string strGrossAmt;
				Label lblGrossAmt;
				lblGrossAmt =(Label)e.Item.FindControl("lblFChange");
				strGrossAmt=lblGrossAmt.Text;
				
				// The percent is cut to at most two decimals, not rounded, by keeping the dot and
				// up to two digits after it: "12.3456" gives "12.34%", "7" gives "7%", "-3.5"
				// gives "-3.5%", and an empty label gives "0%".
				if(strGrossAmt == "")
					lblGrossAmt.Text = "0%";
				else
				{
					if(strGrossAmt.IndexOf(".") != -1)
					{
						string strD=strGrossAmt.Substring(strGrossAmt.IndexOf("."));
						strD=strD.Substring(0,(3<strD.Length?3:strD.Length));
						strGrossAmt=strGrossAmt.Substring(0,strGrossAmt.IndexOf("."));
						lblGrossAmt.Text =strGrossAmt+strD+"%";
					}
					else
						lblGrossAmt.Text =strGrossAmt+"%";
				}
				Label lblRank;
				lblRank =(Label)e.Item.FindControl("lblFRank");
				// The rank continues across pages: CurrentPageIndex 2, PageSize 10 and ItemIndex 3
				// give rank 24.
				lblRank.Text =((dgFastest3.CurrentPageIndex* dgFastest3.PageSize) + e.Item.ItemIndex + 1).ToString();
			}
		}
		/// <summary>
		/// Gives the new page index to all three grids so their rows stay aligned, then rebuilds
		/// the fastest results.
		/// </summary>
		private void dgFastest3_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgFastest1.CurrentPageIndex = e.NewPageIndex;
			dgFastest2.CurrentPageIndex = e.NewPageIndex;
			dgFastest3.CurrentPageIndex = e.NewPageIndex;

			GetFastHVTDetails();
		}

		/// <summary>
		/// Quick valuation version of the left-grid handler: it uses the QV_ ViewState sort keys,
		/// rebuilds through GetHVTDetails and uses the row command "QVModelVal"; the search
		/// fragment and redirect match the fastest section.
		/// </summary>
		private void dgQuickValuation1_ItemCommand(object source, DataGridCommandEventArgs e)
		{
			string strSearchPara;
			try
			{
				if(e.Item.ItemType == ListItemType.Header)
				{
					ViewState["QV_SortTRCol"] = e.CommandName.ToString();
					// QV_SortOrder is set on first load; without it, ToString throws and the catch
					// discards the error.
					if(ViewState["QV_SortOrder"].ToString() == "Asc")
						ViewState["QV_SortOrder"] = "Desc";
					else 
						ViewState["QV_SortOrder"] = "Asc";
					GetHVTDetails();
				}
				if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
				{
					if(e.CommandName == "QVModelVal")
					{
						Session["Search"] = "";
						strSearchPara = "";
                        strSearchPara = strSearchPara + " and cast(A.vcYear as int)>=" + Convert.ToInt32(e.Item.Cells[0].Text.Trim()) +
                            " and cast(A.vcYear as int)<=" + Convert.ToInt32(e.Item.Cells[0].Text.Trim()) + " and b.vcMake in ('" + SqlEscape(e.Item.Cells[1].Text.Trim()) + "') and c.vcModel in ('" + SqlEscape(e.Item.Cells[2].Text.Trim()) + "') and e.intType=1 order by a.mPrice";
						Session["Search"]=strSearchPara;
						Session["SearchDetails"] = ":" + e.Item.Cells[0].Text.Trim() + "," + e.Item.Cells[0].Text.Trim() + ":'" + e.Item.Cells[1].Text.Trim() + "':'" + e.Item.Cells[2].Text.Trim() +"':,:::a.dtDate";
						Response.Redirect("search_results.aspx",true);
					}
				}
			}
			catch(Exception ex)
			{
				string s=ex.ToString();
			}
		}


		/// <summary>
		/// Gives grid 1's three header cells fixed captions and a width for the make column,
		/// whatever column names the data table carries.
		/// </summary>
		private void dgQuickValuation1_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.Header) 
			{   
				((TableCell)e.Item.Cells[0]).Text = "Year";
				((TableCell)e.Item.Cells[1]).Text = "Make";
				((TableCell)e.Item.Cells[1]).Width = 50;
				((TableCell)e.Item.Cells[2]).Text = "Model";
			} 
		}

		/// <summary>
		/// Shows the quick valuation condition in each row. SelectedItem is never null here because
		/// drpCondition always holds at least its placeholder.
		/// </summary>
		private void dgQuickValuation1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				Label lblCond;
				lblCond = (Label)e.Item.FindControl("lblQVCond");
				lblCond.Text = drpCondition.SelectedItem.Text;
			}
		}

		/// <summary>
		/// Syncs the page index of all three quick valuation grids and rebinds through
		/// GetEvalDetails.
		/// </summary>
		private void dgQuickValuation1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgQuickValuation1.CurrentPageIndex = e.NewPageIndex;
			dgQuickValuation2.CurrentPageIndex = e.NewPageIndex;
			dgQuickValuation3.CurrentPageIndex = e.NewPageIndex;

			GetEvalDetails();
		}

		private void dgQuickValuation2_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
		}

		/// <summary>
		/// Same header capture and blank-to-zero handling as dgFastest2_ItemDataBound, for the
		/// quick valuation middle grid.
		/// </summary>
		private void dgQuickValuation2_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.Header) 
			{   
				DataTable dt = new DataTable();
				foreach(TableCell tc in e.Item.Cells)
					dt.Columns.Add(tc.Text);
				Session["dtChartHeader"]=dt;
			} 
			else if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem) 
			{		 
				foreach(TableCell tc in e.Item.Cells)
				{
					if(tc.Text == "&nbsp;")
						tc.Text = "0";
				}
			}
		}

		/// <summary>
		/// Quick valuation version of the Add/Chart handler. The date range comes from
		/// ddlFYear/ddlTYear, and the chart summary carries drpCondition's selected text instead of
		/// a fixed "Good".
		/// </summary>
		private void dgQuickValuation3_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if(e.CommandName=="Add")
			{
				DataGridItem dgi = dgQuickValuation1.Items[e.Item.ItemIndex];

				clsMember cls_Member = new clsMember();
				cls_Member.IntMemberId = int.Parse(Request.Cookies["mid"].Value);
				cls_Member.VcYear = dgi.Cells[0].Text;
				cls_Member.VcMake = dgi.Cells[1].Text;
				cls_Member.VcModel = dgi.Cells[2].Text;
				// Both month/year boxes must be chosen for a custom range; otherwise the entry
				// spans 1 Jan 1900 to today, as in the fastest section.
				if(ddlFYear.SelectedIndex>0 && ddlTYear.SelectedIndex>0)
				{
					string strFMonth="",strTMonth="",strFYear="",strTYear="";
					string[] tempdate, tempdate1;

					tempdate = ddlFYear.SelectedItem.Text.Split('/');
					strFMonth= GetMonthIntValues(tempdate[0]);
					strFYear =tempdate[1];

					tempdate1 = ddlTYear.SelectedItem.Text.Split('/');
					strTMonth=GetMonthIntValues(tempdate1[0]);
					strTYear=tempdate1[1];

					cls_Member.DtFrom= DateTime.Parse(strFMonth+"/01/"+strFYear);
					cls_Member.DtTo=DateTime.Parse(strTMonth+"/"+DaysInMonth(int.Parse(strTYear),int.Parse(strTMonth))+"/"+strTYear);
				}
				else
				{
					cls_Member.DtFrom = DateTime.Parse("01/01/1900");
					cls_Member.DtTo = DateTime.Now.Date;
				}
				int intSuccess=0;
				intSuccess = cls_Member.HVTPorfolioInsert();
				// Same return-code handling as the fastest section: zero or more is success, -1 is
				// the limit, and lower values show VcErrorMsg.
				if(intSuccess>-1)
				{
					lblMsg.Text = "Valuation Portfolio Added Successfully.";
					cls_Member.dbclose();
					cls_Member=null;
				}
				else if(intSuccess == -1)
				{
					lblMsg.Text = "You can add only 200 Vehicles information to your valuation portfolio.";
					cls_Member.dbclose();
					cls_Member=null;
				}
				else
				{
					lblMsg.Text = cls_Member.VcErrorMsg;
					cls_Member.dbclose();
					cls_Member=null;
				}
			}
			else if(e.CommandName=="Chart")
			{
				if(Session["dtChartHeader"] != null)
				{
					DataTable dtHeaders = (DataTable)Session["dtChartHeader"];

					DataTable dtChart = new DataTable();
					foreach(DataColumn col in dtHeaders.Columns)
						dtChart.Columns.Add(col.ColumnName);

					DataRow r = dtChart.NewRow();					
					for(int i=0;i<dtChart.Columns.Count;i++)
						r[i]=((DataGridItem)dgQuickValuation2.Items[e.Item.ItemIndex]).Cells[i].Text; 

					string strChartTitle = ((DataGridItem)dgQuickValuation1.Items[e.Item.ItemIndex]).Cells[0].Text + " " +
						((DataGridItem)dgQuickValuation1.Items[e.Item.ItemIndex]).Cells[1].Text + " " +				
						((DataGridItem)dgQuickValuation1.Items[e.Item.ItemIndex]).Cells[2].Text;
					strChartTitle = HttpUtility.UrlEncode(strChartTitle).Replace("'", "%27");
					DataGridItem dgi = (DataGridItem)dgQuickValuation1.Items[e.Item.ItemIndex];
					DataGridItem dgi2 = (DataGridItem)dgQuickValuation2.Items[e.Item.ItemIndex];
					DataGridItem dgi3 = (DataGridItem)dgQuickValuation3.Items[e.Item.ItemIndex];

					DataTable dt = new DataTable();
					dt = (DataTable)Session["dtChartHeader"];

					string strChartValues = "";
					// Field order matches the fastest summary; only the fourth field takes the
					// selected condition text (Excellent, Good or Fair).
					strChartValues = dgi.Cells[0].Text.Trim() + "|" + 
						dgi.Cells[1].Text.Trim() + "|" + 
						dgi.Cells[2].Text.Trim() + "|" + 
						drpCondition.SelectedItem.Text + "|" +
						dt.Columns[0].ToString() + "|" + 
						dt.Columns[dt.Columns.Count - 1].ToString() + "|"
						+ dgi2.Cells[0].Text.Trim() + "|" + 
						dgi2.Cells[dgi2.Cells.Count - 1].Text.Trim() + "|";
					try
					{
						// Rounds grid 3's first cell to two places, or writes 0 when that text
						// does not parse.
						strChartValues = strChartValues + Math.Round((Convert.ToDouble(dgi3.Cells[0].Text.Trim())), 2) + "|";
					}
					catch (Exception Ex)
					{
						strChartValues = strChartValues + 0 + "|";
					}
				
					Session["ChartValues"]= "";
					Session["ChartValues"]= strChartValues;

					dtChart.Rows.Add(r);
					Session["dtChart"]=dtChart;
					string sScript;
					sScript = "<script language=\"javascript\">";
                    sScript = sScript + "openWinchart('chart.aspx?title=" + strChartTitle + "')</script>";
					
					if (! IsClientScriptBlockRegistered("chart"))
						RegisterClientScriptBlock("chart",sScript);
				}
			}	
		}

		/// <summary>
		/// Blanks grid 3's header captions, as in the fastest section.
		/// </summary>
		private void dgQuickValuation3_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.Header) 
			{   
				foreach(TableCell tc in e.Item.Cells)
					tc.Text = "&nbsp;";
			} 		
		}

		/// <summary>
		/// Percent truncation and rank numbering follow dgFastest3_ItemDataBound, using the
		/// lblChange and lblRank labels.
		/// </summary>
		private void dgQuickValuation3_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				string strGrossAmt;
				Label lblGrossAmt;
				lblGrossAmt =(Label)e.Item.FindControl("lblChange");
				strGrossAmt=lblGrossAmt.Text;
				
				if(strGrossAmt == "")
					lblGrossAmt.Text = "0%";
				else
				{
					if(strGrossAmt.IndexOf(".") != -1)
					{
						string strD=strGrossAmt.Substring(strGrossAmt.IndexOf("."));
						strD=strD.Substring(0,(3<strD.Length?3:strD.Length));
						strGrossAmt=strGrossAmt.Substring(0,strGrossAmt.IndexOf("."));
						lblGrossAmt.Text =strGrossAmt+strD+"%";
					}
					else
						lblGrossAmt.Text =strGrossAmt+"%";
				}
				Label lblRank;
				lblRank =(Label)e.Item.FindControl("lblRank");
				// The rank counts from the first row of the first page, e.g. page 1, PageSize 10,
				// item 0 gives 11.
				lblRank.Text =((dgQuickValuation3.CurrentPageIndex* dgQuickValuation3.PageSize) + e.Item.ItemIndex + 1).ToString();
			}
		}

		/// <summary>
		/// Syncs the three grids' page index and rebuilds through GetHVTDetails, which reapplies
		/// the stored QV sort.
		/// </summary>
		private void dgQuickValuation3_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgQuickValuation1.CurrentPageIndex = e.NewPageIndex;
			dgQuickValuation2.CurrentPageIndex = e.NewPageIndex;
			dgQuickValuation3.CurrentPageIndex = e.NewPageIndex;
			
			GetHVTDetails();
		}

		/// <summary>
		/// Portfolio version of the left-grid handler: it uses the VP_ sort keys, rebuilds through
		/// GetVPHVTDetails and uses the row command "ModelVal" for the search redirect.
		/// </summary>
		private void dgValuationPortfolio1_ItemCommand(object source, DataGridCommandEventArgs e)
		{
			string strSearchPara;
			try
			{
				if(e.Item.ItemType == ListItemType.Header)
				{
					ViewState["VP_SortTRCol"] = e.CommandName.ToString();
					if(ViewState["VP_SortOrder"].ToString() == "Asc")
						ViewState["VP_SortOrder"] = "Desc";
					else 
						ViewState["VP_SortOrder"] = "Asc";
					GetVPHVTDetails();
				}
				if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
				{
					if(e.CommandName == "ModelVal")
					{
						Session["Search"] = "";
						strSearchPara = "";
                        strSearchPara = strSearchPara + " and cast(A.vcYear as int)>=" + Convert.ToInt32(e.Item.Cells[0].Text.Trim()) +
                            " and cast(A.vcYear as int)<=" + Convert.ToInt32(e.Item.Cells[0].Text.Trim()) + " and b.vcMake in ('" + SqlEscape(e.Item.Cells[1].Text.Trim()) + "') and c.vcModel in ('" + SqlEscape(e.Item.Cells[2].Text.Trim()) + "') and e.intType=1 order by a.mPrice";
						Session["Search"]=strSearchPara;
						Session["SearchDetails"] = ":" + e.Item.Cells[0].Text.Trim() + "," + e.Item.Cells[0].Text.Trim() + ":'" + e.Item.Cells[1].Text.Trim() + "':'" + e.Item.Cells[2].Text.Trim() +"':,:::a.dtDate";
						Response.Redirect("search_results.aspx",true);
					}
				}
			}
			catch(Exception ex)
			{
				string s=ex.ToString();
			}
		}


		/// <summary>
		/// Records the portfolio middle grid's headers into the shared dtChartHeader key and shows
		/// empty month cells as "0".
		/// </summary>
		private void dgValuationPortfolio2_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.Header) 
			{   
				DataTable dt = new DataTable();
				foreach(TableCell tc in e.Item.Cells)
					dt.Columns.Add(tc.Text);
				Session["dtChartHeader"]=dt;
			} 
			else if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem) 
			{		 
				foreach(TableCell tc in e.Item.Cells)
				{
					if(tc.Text =="&nbsp;")
						tc.Text ="0";
				}
			}
		}
		/// <summary>
		/// Handles the right portfolio grid: "Delete" removes the row's vehicle for the cookie's
		/// member over the chosen range, and "Chart" builds the same session chart data as the
		/// other sections.
		/// </summary>
		private void dgValuationPortfolio3_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if(e.CommandName=="Delete")
			{
				DataGridItem dgi = dgValuationPortfolio1.Items[e.Item.ItemIndex];

				clsMember cls_Member = new clsMember();
				cls_Member.IntMemberId = int.Parse(Request.Cookies["mid"].Value);
				cls_Member.VcYear = dgi.Cells[0].Text;
				cls_Member.VcMake = dgi.Cells[1].Text;
				cls_Member.VcModel = dgi.Cells[2].Text;
				// The range that identifies the portfolio entry to delete comes from the portfolio
				// month/year boxes, or 1 Jan 1900 to today when either is unset.
				if(ddlVProFYear.SelectedIndex>0 && ddlVProTYear.SelectedIndex>0)
				{
					string strFMonth="",strTMonth="",strFYear="",strTYear="";
					string[] tempdate, tempdate1;

					tempdate = ddlVProFYear.SelectedItem.Text.Split('/');
					strFMonth= GetMonthIntValues(tempdate[0]);
					strFYear =tempdate[1];

					tempdate1 = ddlVProTYear.SelectedItem.Text.Split('/');
					strTMonth=GetMonthIntValues(tempdate1[0]);
					strTYear=tempdate1[1];

					cls_Member.DtFrom= DateTime.Parse(strFMonth+"/01/"+strFYear);
					cls_Member.DtTo=DateTime.Parse(strTMonth+"/"+DaysInMonth(int.Parse(strTYear),int.Parse(strTMonth))+"/"+strTYear);
				}
				else
				{
					cls_Member.DtFrom = DateTime.Parse("01/01/1900");
					cls_Member.DtTo = DateTime.Now.Date;
				}
				// A result of 0 means deleted. All three grids go back to page 0 before the
				// rebuild, so the smaller list is never asked for a page past its end.
				if(cls_Member.HVTPorfolioDelete() == 0)
				{
					lblMsg.Text = "Valuation Portfolio Deleted Successfully.";
					cls_Member.dbclose();
					cls_Member=null;
					dgValuationPortfolio1.CurrentPageIndex = 0;
					dgValuationPortfolio2.CurrentPageIndex = 0;
					dgValuationPortfolio3.CurrentPageIndex = 0;
			
					GetVPHVTDetails();
				}
				else
				{
					lblMsg.Text = cls_Member.VcErrorMsg;
					cls_Member.dbclose();
					cls_Member=null;
				}
			}
			else if(e.CommandName=="Chart")
			{
				if(Session["dtChartHeader"] != null)
				{
					DataTable dtHeaders = (DataTable)Session["dtChartHeader"];

					DataTable dtChart = new DataTable();
					foreach(DataColumn col in dtHeaders.Columns)
						dtChart.Columns.Add(col.ColumnName);

					DataRow r = dtChart.NewRow();					
					for(int i=0;i<dtChart.Columns.Count;i++)
						r[i]=((DataGridItem)dgValuationPortfolio2.Items[e.Item.ItemIndex]).Cells[i].Text; 

					string strChartTitle = ((DataGridItem)dgValuationPortfolio1.Items[e.Item.ItemIndex]).Cells[0].Text + " " +
						((DataGridItem)dgValuationPortfolio1.Items[e.Item.ItemIndex]).Cells[1].Text + " " +				
						((DataGridItem)dgValuationPortfolio1.Items[e.Item.ItemIndex]).Cells[2].Text;
					strChartTitle = HttpUtility.UrlEncode(strChartTitle).Replace("'", "%27");
					DataGridItem dgi = (DataGridItem)dgValuationPortfolio1.Items[e.Item.ItemIndex];
					DataGridItem dgi2 = (DataGridItem)dgValuationPortfolio2.Items[e.Item.ItemIndex];
					DataGridItem dgi3 = (DataGridItem)dgValuationPortfolio3.Items[e.Item.ItemIndex];

					DataTable dt = new DataTable();
					dt = (DataTable)Session["dtChartHeader"];

					string strChartValues = "";
					// The portfolio chart summary also writes the fixed condition "Good", matching
					// the Good values GetVPHVTDetails selects.
					strChartValues = dgi.Cells[0].Text.Trim() + "|" + dgi.Cells[1].Text.Trim() + "|" + dgi.Cells[2].Text.Trim() + "|Good|" +											
						dt.Columns[0].ToString() + "|" + dt.Columns[dt.Columns.Count - 1].ToString() + "|" +
						dgi2.Cells[0].Text.Trim() + "|" +  dgi2.Cells[dgi2.Cells.Count - 1].Text.Trim() + "|";
					try
					{
						strChartValues = strChartValues + Math.Round((Convert.ToDouble(dgi3.Cells[0].Text.Trim())), 2) + "|";
					}
					catch (Exception Ex)
					{
						strChartValues = strChartValues + 0 + "|";
					}
				
					Session["ChartValues"]= "";
					Session["ChartValues"]= strChartValues;

					dtChart.Rows.Add(r);
					Session["dtChart"]=dtChart;
					string sScript;
					sScript = "<script language=\"javascript\">";
                    sScript = sScript + "openWinchart('chart.aspx?title=" + strChartTitle + "')</script>";

					if (! IsClientScriptBlockRegistered("chart"))
						RegisterClientScriptBlock("chart",sScript);
				}						
			}	
		}

		/// <summary>
		/// Blanks the portfolio grid 3 header captions.
		/// </summary>
		private void dgValuationPortfolio3_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.Header) 
			{   
				foreach(TableCell tc in e.Item.Cells)
					tc.Text = "&nbsp;";
			} 		
		}

		/// <summary>
		/// Formats the portfolio change label the same way as the other right grids and adds a
		/// confirmation prompt to the delete link.
		/// </summary>
		private void dgValuationPortfolio3_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				string strGrossAmt;
				Label lblGrossAmt;
				lblGrossAmt =(Label)e.Item.FindControl("lblVPChange");
				strGrossAmt=lblGrossAmt.Text;
				
				if(strGrossAmt == "")
					lblGrossAmt.Text = "0%";
				else
				{
					if(strGrossAmt.IndexOf(".") != -1)
					{
						string strD=strGrossAmt.Substring(strGrossAmt.IndexOf("."));
						strD=strD.Substring(0,(3<strD.Length?3:strD.Length));
						strGrossAmt=strGrossAmt.Substring(0,strGrossAmt.IndexOf("."));
						lblGrossAmt.Text =strGrossAmt+strD+"%";
					}
					else
						lblGrossAmt.Text =strGrossAmt+"%";
				}
				LinkButton lbtnConfirm;
				lbtnConfirm =(LinkButton)e.Item.FindControl("lbtnVPDelete");
				// The onclick returns the result of confirm, so choosing Cancel stops the postback
				// and the Delete command never fires.
				lbtnConfirm.Attributes.Add("onClick", "javascript:return confirm('Are you sure want to delete?');");			
			}
		}
		/// <summary>
		/// Syncs the portfolio grids' page index and rebuilds the portfolio pivot.
		/// </summary>
		private void dgValuationPortfolio3_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{	
			dgValuationPortfolio1.CurrentPageIndex = e.NewPageIndex;
			dgValuationPortfolio2.CurrentPageIndex = e.NewPageIndex;
			dgValuationPortfolio3.CurrentPageIndex = e.NewPageIndex;
			
			GetVPHVTDetails();
		}

		/// <summary>
		/// Resets the fastest model list and reloads models for the chosen make and the current
		/// vehicle year range.
		/// </summary>
		private void drpFMake_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			drpFModel.Items.Clear();
			drpFModel.Items.Insert(0, new ListItem("Select Model", "0"));
			GetFastAppCarModelsForMakeAndYear();
		}

		/// <summary>
		/// Clearing the condition list forces the user to pick a model again before any condition
		/// becomes available; the model list is reloaded for the selected make and year.
		/// </summary>
		private void drpMake_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			drpCondition.Items.Clear();
			drpCondition.Items.Insert(0, new ListItem("Select Vehicle Condition", "0"));
			GetModelsForMakeAndYear();
		}

		/// <summary>
		/// Choosing a model fills the condition list. Each item's text (Excellent, Good, Fair) is
		/// what GetHVTDetails puts into its SQL as the aggregated column, and its value
		/// (vcExcellent and so on) is what GetEvalDetails passes as VcCondition.
		/// </summary>
		private void drpModel_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			drpCondition.Items.Clear();
			drpCondition.Items.Insert(0, new ListItem("Select Vehicle Condition", "0"));
			drpCondition.Items.Insert(1, new ListItem("Excellent", "vcExcellent"));
			drpCondition.Items.Insert(2, new ListItem("Good", "vcGood"));
			drpCondition.Items.Insert(3, new ListItem("Fair", "vcFair"));
		}

		/// <summary>
		/// A year change clears the conditions, then reloads makes, which in turn reloads models.
		/// </summary>
		private void drpYears_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			drpCondition.Items.Clear();
			drpCondition.Items.Insert(0, new ListItem("Select Vehicle Condition", "0"));
			GetMakesForYear();
		}

		/// <summary>
		/// Loads every model into the portfolio model filter without setting a make first. The
		/// placeholder is inserted after binding so it stays at index 0.
		/// </summary>
		private void GetAllModels()
		{
			clsMake cls_Make = new clsMake();
			SqlDataReader dr;
			dr = cls_Make.GetAllIVModelsforMake();
			if(dr.HasRows)
			{
				ddlVProModel.DataSource = dr;
				ddlVProModel.DataTextField = "vcModel";
				ddlVProModel.DataBind();
			}
			cls_Make.dbclose();
			cls_Make=null;
			ddlVProModel.Items.Insert(0, new ListItem("Select Model", "0"));
		}

		/// <summary>
		/// Runs the inventory evaluation query for the quick valuation filters. Each chosen
		/// dropdown sets one clsMember filter, and the From and To month/year pairs must each be
		/// complete. A range longer than five years is refused. Results are split by column
		/// position into the three grids: columns 0 to 2 go to grid 1, column 3 goes to grid 3 with
		/// Rank, Portfolio and Graph added, and the rest go to grid 2.
		/// </summary>
		private void GetEvalDetails()
		{
			bool blnSucceed = true, blnSucceed1 = true, blnSucceed2 = true;
			string strFlag = "";
			clsMember cls_Member = new clsMember();
			if(drpYears.SelectedIndex>0)
				cls_Member.VcYear = drpYears.SelectedItem.Text.ToString().Trim();
			if(drpMake.SelectedIndex>0)
				cls_Member.VcMake = drpMake.SelectedItem.Text;
			if(drpModel.SelectedIndex>0)
				cls_Member.VcModel = drpModel.SelectedItem.Text;
			if(drpCondition.SelectedIndex>0)
				cls_Member.VcCondition = drpCondition.SelectedItem.Value;
			// The From date is the first of the chosen month; ddlFMonth's value is used directly
			// as the month number.
			if(ddlFMonth.SelectedIndex>0 && ddlFYear.SelectedIndex>0)
				cls_Member.DtFrom= DateTime.Parse(ddlFMonth.SelectedValue + "/01/" + ddlFYear.SelectedItem.Text);
			else if(ddlFMonth.SelectedIndex>0)
			{
				// A month without a year, or a year without a month, adds a line to strFlag and
				// blocks the query; both cases are collected so the user sees every missing field.
				blnSucceed = false;
				strFlag = "Select From Year<br>";
			}
			else if(ddlFYear.SelectedIndex>0)
			{
				blnSucceed = false;
				strFlag = "Select From Month<br>";
			}			
			if(ddlTMonth.SelectedIndex>0 && ddlTYear.SelectedIndex>0)
				cls_Member.DtTo=DateTime.Parse(ddlTMonth.SelectedValue+"/"+DaysInMonth(int.Parse(ddlTYear.SelectedItem.Text),int.Parse(ddlTMonth.SelectedValue))+"/"+ddlTYear.SelectedItem.Text);
			else if(ddlTMonth.SelectedIndex>0)
			{
				blnSucceed1 = false;
				strFlag = strFlag + "Select To Year<br>";
			}
			else if(ddlTYear.SelectedIndex>0)
			{
				blnSucceed1 = false;
				strFlag = strFlag + "Select To Month<br>";
			}
			if(blnSucceed && blnSucceed1!=false)
			{
				// With no From month, the range becomes the last five years up to today, replacing
				// any To date set above.
				if(ddlFMonth.SelectedIndex==0)
				{
					cls_Member.DtFrom = DateTime.Now.Date.AddYears(-5);
					cls_Member.DtTo = DateTime.Now.Date;
				}
				else if((int.Parse(ddlTYear.SelectedItem.Text)-int.Parse(ddlFYear.SelectedItem.Text))>=5 &&  int.Parse(ddlFMonth.SelectedValue) <= int.Parse(ddlTMonth.SelectedValue))
				{
					blnSucceed2 = false;
					lblMsg.Text = "You can search for a period of five years only, the time span between From Date and To Date Should not be greater than five years.";
				}
			}
			else
			{
				blnSucceed2 = false;
				lblMsg.Text = "Please Enter the following<br>" + strFlag;
			}
			if(blnSucceed2)
			{
				// IntSuccess 0 marks a successful query; any other value shows "No Records
				// Found.".
				myDS = cls_Member.GetInventoryEvalDetails();
				if(cls_Member.IntSuccess==0)
				{
					// The range actually used is kept in session under dtFrom/dtTo, which the
					// other builders also write.
					Session["dtFrom"] = cls_Member.DtFrom;
					Session["dtTo"] = cls_Member.DtTo;
					
					pnlQuickValuation.Visible=true;
					pnlFastest.Visible=false;
					pnlValuationProfile.Visible=false;
					lblCopyRight.Visible=false;
					DataTable dt1 = new DataTable();
                    dt2 = new DataTable();
					DataTable dt3 = new DataTable();
					if(myDS.Tables[0].Rows.Count==0)
						lblMsg.Text= "There are no Results";
					else if(myDS.Tables[0].Rows.Count>0)
					{
						lblCopyRight.Visible=true;
						
						// Position decides each column's grid: for result columns Year, Make,
						// Model, C3, M1, M2, grid 1 gets the first three, grid 3 gets C3 plus
						// three added columns, and grid 2 gets M1 and M2.
						for(int i=0;i<myDS.Tables[0].Columns.Count;i++)
						{
							if(i<3)
								dt1.Columns.Add(myDS.Tables[0].Columns[i].ColumnName);
							else if(i==3)
								dt3.Columns.Add(myDS.Tables[0].Columns[i].ColumnName);
							else 
								dt2.Columns.Add(myDS.Tables[0].Columns[i].ColumnName);
						}
						dt3.Columns.Add("Rank");
						dt3.Columns.Add("Portfolio");
						dt3.Columns.Add("Graph");
						// Each result row becomes one row in all three tables at the same
						// position; this keeps grid rows aligned for later ItemIndex lookups.
						foreach(DataRow dr in myDS.Tables[0].Rows)
						{
							int index1 = 0, index2=0, index3=0;
							DataRow myRow1, myRow2, myRow3;
							myRow1 = dt1.NewRow();
							myRow2 = dt2.NewRow();
							myRow3 = dt3.NewRow();
							for(int i=0;i<myDS.Tables[0].Columns.Count;i++)
							{
								if(i < 3)
								{
									myRow1[index1] = dr[i];
									index1++;
								}
								else if(i==3)
								{
									myRow3[index3] = dr[i];
									index3++;
								}
								else 
								{
									myRow2[index2] = dr[i];
									index2++;
								}
							}
							dt1.Rows.Add(myRow1);
							dt2.Rows.Add(myRow2);
							dt3.Rows.Add(myRow3);
						}
						dgQuickValuation1.DataSource = dt1;
						dgQuickValuation1.DataBind();
						dgQuickValuation2.DataSource = dt2;
						dgQuickValuation2.DataBind();
						dgQuickValuation3.DataSource = dt3;
						dgQuickValuation3.DataBind();
						lblCopyRight.Visible=true;
					}
				}
				else
					lblMsg.Text = "No Records Found.";
				cls_Member.dbclose();
				cls_Member=null;
			}
		}

		/// <summary>
		/// Loads makes for the vehicle year range. Only From sets VcYear, only To sets VcToYear,
		/// both set both, and neither leaves the year open. An empty result clears the list to the
		/// placeholder. Models are reloaded afterwards so the model list always matches the makes
		/// shown.
		/// </summary>
		private void GetFastAppCarMakesForYear()
		{
			clsMake cls_Make = new clsMake();
			if(ddlFFVcYear.SelectedIndex != 0 && ddlFTVcYear.SelectedIndex == 0)
				cls_Make.VcYear = ddlFFVcYear.SelectedValue;
			if(ddlFFVcYear.SelectedIndex == 0 && ddlFTVcYear.SelectedIndex != 0)
				cls_Make.VcToYear = ddlFTVcYear.SelectedValue;
			if(ddlFFVcYear.SelectedIndex != 0 && ddlFTVcYear.SelectedIndex != 0)
			{
				cls_Make.VcYear = ddlFFVcYear.SelectedValue;
				cls_Make.VcToYear = ddlFTVcYear.SelectedValue;
			}
			SqlDataReader dr;
			dr = cls_Make.GetAllIVMakesforFastAppCarYear();
			if(dr.HasRows)
			{
				drpFMake.DataSource = dr;
				drpFMake.DataTextField = "vcMake";
				drpFMake.DataBind();
			}
			else
				drpFMake.Items.Clear();
			cls_Make.dbclose();
			cls_Make=null;
			drpFMake.Items.Insert(0, new ListItem("Select Make", "0"));
			drpFMake.Width = 200;
			GetFastAppCarModelsForMakeAndYear();
		}

		/// <summary>
		/// Reloads fastest models for the make (when one is chosen) and the same year range mapping
		/// as the make query; with the make placeholder selected, models are not limited by make.
		/// </summary>
		private void GetFastAppCarModelsForMakeAndYear()
		{
			drpFModel.Items.Clear();
			clsMake cls_Make = new clsMake();
			if(drpFMake.SelectedIndex>0)
				cls_Make.VcMake = drpFMake.SelectedItem.Text;
			if(ddlFFVcYear.SelectedIndex != 0 && ddlFTVcYear.SelectedIndex == 0)
				cls_Make.VcYear = ddlFFVcYear.SelectedValue;
			if(ddlFFVcYear.SelectedIndex == 0 && ddlFTVcYear.SelectedIndex != 0)
				cls_Make.VcToYear = ddlFTVcYear.SelectedValue;
			if(ddlFFVcYear.SelectedIndex != 0 && ddlFTVcYear.SelectedIndex != 0)
			{
				cls_Make.VcYear = ddlFFVcYear.SelectedValue;
				cls_Make.VcToYear = ddlFTVcYear.SelectedValue;
			}
			SqlDataReader dr;
			dr = cls_Make.GetAllIVModelsforFastAppCarMakeAndYear();
			if(dr.HasRows)
			{
				drpFModel.DataSource = dr;
				drpFModel.DataTextField = "vcModel";
				drpFModel.DataBind();
			}
			cls_Make.dbclose();
			cls_Make=null;
			drpFModel.Items.Insert(0, new ListItem("Select Model", "0"));
			drpFModel.Width = 200;
		}
		/// <summary>
		/// Variant that queries only when a make is chosen, leaving just the placeholder otherwise.
		/// </summary>
		private void GetFastAppCarModelsForMakeAndYear1()
		{
			drpFModel.Items.Clear();
			if(drpFMake.SelectedIndex>0)
			{
				clsMake cls_Make = new clsMake();
				cls_Make.VcMake = drpFMake.SelectedItem.Text;
				if(ddlFFVcYear.SelectedIndex != 0 && ddlFTVcYear.SelectedIndex == 0)
					cls_Make.VcYear = ddlFFVcYear.SelectedValue;
				if(ddlFFVcYear.SelectedIndex == 0 && ddlFTVcYear.SelectedIndex != 0)
					cls_Make.VcToYear = ddlFTVcYear.SelectedValue;
				if(ddlFFVcYear.SelectedIndex != 0 && ddlFTVcYear.SelectedIndex != 0)
				{
					cls_Make.VcYear = ddlFFVcYear.SelectedValue;
					cls_Make.VcToYear = ddlFTVcYear.SelectedValue;
				}
				SqlDataReader dr;
				dr = cls_Make.GetAllIVModelsforFastAppCarMakeAndYear();
				if(dr.HasRows)
				{
					drpFModel.DataSource = dr;
					drpFModel.DataTextField = "vcModel";
					drpFModel.DataBind();
				}
				cls_Make.dbclose();
				cls_Make=null;
			}
			drpFModel.Items.Insert(0, new ListItem("Select Model", "0"));
			drpFModel.Width = 200;
		}
		/// <summary>
		/// Same validation, five-year check and column split as GetEvalDetails, but with a fixed
		/// vcGood condition, the fastest month/year dropdowns and the fastest grids; no year, make
		/// or model filter is set.
		/// </summary>
		private void GetFastestAppreciatingCars()
		{
			bool blnSucceed = true, blnSucceed1 = true, blnSucceed2 = true;
			string strFlag = "";
			clsMember cls_Member = new clsMember();
			cls_Member.VcCondition = "vcGood";
			if(ddlFFMonth.SelectedIndex>0 && ddlFFyear.SelectedIndex>0)
				cls_Member.DtFrom= DateTime.Parse(ddlFFMonth.SelectedValue + "/01/" + ddlFFyear.SelectedItem.Text);
			else if(ddlFFMonth.SelectedIndex>0)
			{
				blnSucceed = false;
				strFlag = "Select From Year<br>";
			}
			else if(ddlFFyear.SelectedIndex>0)
			{
				blnSucceed = false;
				strFlag = "Select From Month<br>";
			}			
			if(ddlFTMonth.SelectedIndex>0 && ddlFTYear.SelectedIndex>0)
				cls_Member.DtTo=DateTime.Parse(ddlFTMonth.SelectedValue+"/"+DaysInMonth(int.Parse(ddlFTYear.SelectedItem.Text),int.Parse(ddlFTMonth.SelectedValue))+"/"+ddlFTYear.SelectedItem.Text);
			else if(ddlFTMonth.SelectedIndex>0)
			{
				blnSucceed1 = false;
				strFlag = strFlag + "Select To Year<br>";
			}
			else if(ddlFTYear.SelectedIndex>0)
			{
				blnSucceed1 = false;
				strFlag = strFlag + "Select To Month<br>";
			}
			if(blnSucceed && blnSucceed1!=false)
			{
				// With no From month, the range falls back to the last five years up to today.
				if(ddlFFMonth.SelectedIndex==0)
				{
					cls_Member.DtFrom = DateTime.Now.Date.AddYears(-5);
					cls_Member.DtTo = DateTime.Now.Date;
				}
				else
				{
                    if ((int.Parse(ddlFTYear.SelectedItem.Text) - int.Parse(ddlFFyear.SelectedItem.Text)) >= 5 && int.Parse(ddlFFMonth.SelectedValue) <= int.Parse(ddlFTMonth.SelectedValue))
                    {
                        blnSucceed2 = false;
                        lblMsg.Text = "You can search for a period of five years only, the time span between From Date and To Date Should not be greater than five years.";
                    }
				}
			}
			else
			{
				blnSucceed2 = false;
				lblMsg.Text = "Please Enter the following<br>" + strFlag;
			}
			if(blnSucceed2)
			{
				// A successful query shows only the fastest panel and hides the other two
				// sections.
				myDS = cls_Member.GetInventoryEvalDetails();
				if(cls_Member.IntSuccess==0)
				{
					Session["dtFrom"] = cls_Member.DtFrom;
					Session["dtTo"] = cls_Member.DtTo;
					
					pnlQuickValuation.Visible=false;
					pnlFastest.Visible=true;
					pnlValuationProfile.Visible=false;
					lblCopyRight.Visible=false;
					DataTable dt1 = new DataTable();
                    dt2 = new DataTable();
					DataTable dt3 = new DataTable();
					if(myDS.Tables[0].Rows.Count==0)
						lblMsg.Text= "There are no Results";
					else if(myDS.Tables[0].Rows.Count>0)
					{
						lblCopyRight.Visible=true;
						
						for(int i=0;i<myDS.Tables[0].Columns.Count;i++)
						{
							if(i<3)
								dt1.Columns.Add(myDS.Tables[0].Columns[i].ColumnName);
							else if(i==3)
								dt3.Columns.Add(myDS.Tables[0].Columns[i].ColumnName);
							else 
								dt2.Columns.Add(myDS.Tables[0].Columns[i].ColumnName);
						}
						dt3.Columns.Add("Rank");
						dt3.Columns.Add("Portfolio");
						dt3.Columns.Add("Graph");
						foreach(DataRow dr in myDS.Tables[0].Rows)
						{
							int index1 = 0, index2=0, index3=0;
							DataRow myRow1, myRow2, myRow3;
							myRow1 = dt1.NewRow();
							myRow2 = dt2.NewRow();
							myRow3 = dt3.NewRow();
							for(int i=0;i<myDS.Tables[0].Columns.Count;i++)
							{
								if(i < 3)
								{
									myRow1[index1] = dr[i];
									index1++;
								}
								else if(i==3)
								{
									myRow3[index3] = dr[i];
									index3++;
								}
								else 
								{
									myRow2[index2] = dr[i];
									index2++;
								}
							}
							dt1.Rows.Add(myRow1);
							dt2.Rows.Add(myRow2);
							dt3.Rows.Add(myRow3);
						}
						dgFastest1.DataSource = dt1;
						dgFastest1.DataBind();
						dgFastest2.DataSource = dt2;
						dgFastest2.DataBind();
						dgFastest3.DataSource = dt3;
						dgFastest3.DataBind();
					}
				}
				else
					lblMsg.Text = "No Records Found.";
				cls_Member.dbclose();
				cls_Member=null;
			}
		}

		/// <summary>
		/// Builds and runs the fastest appreciating pivot: one min() column per evaluation month
		/// for the chosen condition, then a percent change from the first month to the last. The
		/// top 50 rows are kept, filtered by vehicle year range, make, model and optional
		/// evaluation range, and sorted by the FAV ViewState keys. The result is split into grid 1
		/// (year, make, model), grid 2 (month values as money) and grid 3 (percent plus rank,
		/// portfolio and graph columns).
		/// </summary>
		private void GetFastHVTDetails()
		{
			clsMember cls_Member = new clsMember();			
			if(ddlFFVcYear.SelectedIndex != 0 && ddlFTVcYear.SelectedIndex == 0)
				cls_Member.VcYear = ddlFFVcYear.SelectedValue;
			// The upper vehicle year is carried in VcErrorMsg and read back below as the upper
			// vcYear bound.
			if(ddlFFVcYear.SelectedIndex == 0 && ddlFTVcYear.SelectedIndex != 0)
				cls_Member.VcErrorMsg = ddlFTVcYear.SelectedValue;
			if(ddlFFVcYear.SelectedIndex != 0 && ddlFTVcYear.SelectedIndex != 0)
			{
				cls_Member.VcYear = ddlFFVcYear.SelectedValue;
				cls_Member.VcErrorMsg = ddlFTVcYear.SelectedValue;
			}
			if(drpFMake.SelectedIndex>0)
				cls_Member.VcMake = drpFMake.SelectedItem.Text;
			if(drpFModel.SelectedIndex>0)
				cls_Member.VcModel = drpFModel.SelectedItem.Text;

			// A complete month/year pair sets the clsMember range and session; otherwise only the
			// session gets 1 Jan 1900 to today, and the clsMember dates stay unset.
			if(ddlFFyear.SelectedIndex>0 && ddlFTYear.SelectedIndex>0)
			{
				string strFMonth="",strTMonth="",strFYear="",strTYear="";
				string[] tempdate1, tempdate2;

				tempdate1 = ddlFFyear.SelectedItem.Text.Split('/');
				strFMonth= GetMonthIntValues(tempdate1[0]);
				strFYear =tempdate1[1];

				tempdate2 = ddlFTYear.SelectedItem.Text.Split('/');
				strTMonth=GetMonthIntValues(tempdate2[0]);
				strTYear=tempdate2[1];

				cls_Member.DtFrom=DateTime.Parse(strFMonth+"/01/"+strFYear);
				cls_Member.DtTo=DateTime.Parse(strTMonth+"/"+DaysInMonth(int.Parse(strTYear),int.Parse(strTMonth))+"/"+strTYear);
				Session["dtFrom"] = cls_Member.DtFrom;
				Session["dtTo"] = cls_Member.DtTo;
			}
			else
			{
				Session["dtFrom"] = DateTime.Parse("01/01/1900");
				Session["dtTo"] = DateTime.Now.Date;
			}
			// Each row of the reader supplies MONTHNAME and YEAR for one evaluation month and
			// becomes one pivot column; a null reader or no rows leaves sb empty.
			SqlDataReader dr = cls_Member.GetHVTMonths();
			System.Text.StringBuilder sb = new System.Text.StringBuilder();			
			sb.Length = 0;
			string strList="", strList1="";
			bool bolFirst=true;
			string strHVTType="Excellent";
			// The condition's display text (Excellent, Good or Fair) is inserted as the column
			// being aggregated, with Excellent as the default.
			if(drpFCondition.SelectedIndex > 0)
				strHVTType=drpFCondition.SelectedItem.Text;
			else
				strHVTType="Excellent";
			while(dr!=null && dr.Read())
			{
				// For MONTHNAME "March", YEAR 2005 and condition Good, this appends
				// "'&nbsp;Mar&nbsp;2005&nbsp;' = min( CASE ... WHEN 'March2005' THEN Good END), ",
				// the lowest Good value among that vehicle's rows evaluated in that month.
				// Substring(0,3) needs month names of at least three characters.
				sb.Append("'&nbsp;" + dr["MONTHNAME"].ToString().Substring(0,3).ToString() + "&nbsp;" + dr["YEAR"].ToString() + "&nbsp;' = min( CASE datename(mm, dtEvalDate)+datename(yy, dtEvalDate) WHEN '" + dr["MONTHNAME"].ToString() + dr["YEAR"].ToString() + "' THEN " + strHVTType + " END), ");	
				// strList keeps the first month's expression, while strList1 is overwritten on
				// every row and ends as the last month's.
				if(bolFirst)
				{
					strList = "min( CASE datename(mm, dtEvalDate)+datename(yy, dtEvalDate) WHEN '" + dr["MONTHNAME"].ToString() + dr["YEAR"].ToString() + "' THEN " + strHVTType + " END)";			
					strList1 = "min( CASE datename(mm, dtEvalDate)+datename(yy, dtEvalDate) WHEN '" + dr["MONTHNAME"].ToString() + dr["YEAR"].ToString() + "' THEN " + strHVTType + " END)";
					bolFirst=false;
				}
				else
				{
					strList1 = "min( CASE datename(mm, dtEvalDate)+datename(yy, dtEvalDate) WHEN '" + dr["MONTHNAME"].ToString() + dr["YEAR"].ToString() + "' THEN " + strHVTType + " END)";
				}
			}
			if(sb.Length >0)
			{
				// Per = (last month - first month) * 100 / first month, e.g. 10000 to 12500 gives
				// 25. It closes the trailing comma left by the month columns and is the last
				// selected column, which the split below relies on.
				sb.Append("(" + strList1 + " - " + strList + ")*100/" + strList + " AS Per ");
				sb.Insert(0, "SELECT top 50 vcYear, vcMake, vcModel, ");
				sb.Append(" from MytblHVTView");
				string strCondition = "";			
				// Vehicle years are compared as quoted strings; both bounds give BETWEEN, one
				// bound gives >= or <=.
				if(cls_Member.VcYear!=null && cls_Member.VcErrorMsg!=null)
					strCondition = "vcYear between '" + SqlEscape(cls_Member.VcYear) + "' and '" + SqlEscape(cls_Member.VcErrorMsg) + "'";
				else if(cls_Member.VcYear!=null)
					strCondition = "vcYear >= '" + SqlEscape(cls_Member.VcYear) + "'";
				else if(cls_Member.VcErrorMsg!=null)
					strCondition = "vcYear <= '" + SqlEscape(cls_Member.VcErrorMsg) + "'";
				if(cls_Member.VcMake!=null)
				{
					if(strCondition!="")
						strCondition = strCondition + " and vcMake='" + SqlEscape(cls_Member.VcMake) + "'";
					else
						strCondition = " vcMake='" + SqlEscape(cls_Member.VcMake) + "'";
				}
				if(cls_Member.VcModel!=null)
				{
					if(strCondition!="")
						strCondition = strCondition + " and vcModel='" + SqlEscape(cls_Member.VcModel) + "'";
					else
						strCondition = " vcModel='" + SqlEscape(cls_Member.VcModel) + "'";
				}
				// Year 1 is DateTime.MinValue, taken as no evaluation range; only a complete
				// month/year pair sets DtFrom above.
				if(cls_Member.DtFrom.Date.Year!= 1)
				{
					if(strCondition!="")
						strCondition = strCondition + " and CAST(dtEdate AS DATETIME) between '" + cls_Member.DtFrom + "' and '" + cls_Member.DtTo + "'";
					else
						strCondition = " CAST(dtEdate AS DATETIME)  >= '" + cls_Member.DtFrom + "' and CAST(dtEdate AS DATETIME)  <='" + cls_Member.DtTo + "'";
				}

				if(strCondition!="")
				{
					strCondition = " WHERE " + strCondition;
					sb.Append(strCondition);
				}
				// Grouping per vehicle makes each min(CASE ...) choose that vehicle's value for
				// its month and makes Per one figure per vehicle.
				sb.Append(" GROUP BY vcYear, vcMake, vcModel");
				string strSortExpression = "";
				// The ORDER BY column is a header's command name or "Per" by default; it is
				// inserted without quoting.
				strSortExpression = strSortExpression + " ORDER BY " + ViewState["FAV_SortTRCol"].ToString() + " " + ViewState["FAV_SortOrder"].ToString();
				sb.Append(strSortExpression);
				cls_Member.StrQuery = sb.ToString();

				DataSet dsHVT = cls_Member.GetHVTDetails();
				if(cls_Member.IntSuccess==0)
				{
					DataTable dt1 = new DataTable();
                    dt2 = new DataTable();
					DataTable dt3 = new DataTable();
					
					if(dsHVT.Tables[0].Rows.Count==0)
						lblMsg.Text = "No Records Found.";
					else if(dsHVT.Tables[0].Rows.Count>0)
					{
						pnlFastest.Visible = true;
						lblCopyRight.Visible = true;

						// The first three columns go to grid 1, the final Per column goes to grid
						// 3 and every month column between them goes to grid 2.
						for(int i=0;i<dsHVT.Tables[0].Columns.Count;i++)
						{
							if(i<3)
								dt1.Columns.Add(dsHVT.Tables[0].Columns[i].ColumnName);
							else if(i==(dsHVT.Tables[0].Columns.Count-1))
								dt3.Columns.Add(dsHVT.Tables[0].Columns[i].ColumnName);
							else
								dt2.Columns.Add(dsHVT.Tables[0].Columns[i].ColumnName);
						}
						dt3.Columns.Add("Rank");
						dt3.Columns.Add("Portfolio");
						dt3.Columns.Add("Graph");
						foreach(DataRow dr1 in dsHVT.Tables[0].Rows)
						{
							int index1 = 0, index2=0, index3=0;
							DataRow myRow1, myRow2, myRow3;
							myRow1 = dt1.NewRow();
							myRow2 = dt2.NewRow();
							myRow3 = dt3.NewRow();
							for(int i=0;i<dsHVT.Tables[0].Columns.Count;i++)
							{
								if(i < 3)
								{
									myRow1[index1] = dr1[i];
									index1++;
								}
								else if(i==(dsHVT.Tables[0].Columns.Count-1))
								{
									myRow3[index3] = dr1[i];
									index3++;
								}
								else 
								{
									try
									{
										// Month values become whole dollars, e.g. 12345.6 gives
										// "$12,346". Values that do not convert, such as DBNull
										// for a month without data, are kept raw and later show as
										// "0" through the middle grid's ItemDataBound.
										myRow2[index2] = Convert.ToDouble(dr1[i]).ToString("$#,##0");
										index2++;
									}
									catch
									{
										myRow2[index2] = dr1[i];
										index2++;
									}
								}
							}
							dt1.Rows.Add(myRow1);
							dt2.Rows.Add(myRow2);
							dt3.Rows.Add(myRow3);
						}
						dgFastest1.DataSource = dt1;
						dgFastest1.DataBind();
						dgFastest2.DataSource = dt2;
						dgFastest2.DataBind();
						dgFastest3.DataSource = dt3;
						dgFastest3.DataBind();

						// The scroll div grows 31 per row plus 45, e.g. 10 rows give a height of
						// 355.
						Div2.Style.Add("Height",Convert.ToString((dgFastest2.Items.Count * 31) + 45));
					}
				}
				else
					lblMsg.Text = "No Records Found.";
				cls_Member.dbclose();
				cls_Member=null;
			}
			else
			{
				// With no evaluation months there is nothing to pivot, so the section is hidden.
				lblMsg.Text = "No Records Found.";
				pnlFastest.Visible = false;
				lblCopyRight.Visible = false;
				cls_Member.dbclose();
				cls_Member=null;
			}
		}

		/// <summary>
		/// Quick valuation version of the pivot builder. The vehicle year must match exactly, there
		/// is no top-50 limit, the condition text comes from drpCondition, and sorting uses the QV
		/// keys. The column split and money formatting match GetFastHVTDetails.
		/// </summary>
		private void GetHVTDetails()
		{
			clsMember cls_Member = new clsMember();			
			if(drpYears.SelectedIndex>0)
				cls_Member.VcYear = drpYears.SelectedItem.Text;
			if(drpMake.SelectedIndex>0)
				cls_Member.VcMake = drpMake.SelectedItem.Text;
			if(drpModel.SelectedIndex>0)
				cls_Member.VcModel = drpModel.SelectedItem.Text;

			// Month/year pairs are parsed as in the fastest section; without both, the session
			// range becomes 1 Jan 1900 to today and clsMember dates stay unset.
			if(ddlFYear.SelectedIndex>0 && ddlTYear.SelectedIndex>0)
			{
				string strFMonth="",strTMonth="",strFYear="",strTYear="";
				string[] tempdate1, tempdate2;

				tempdate1 = ddlFYear.SelectedItem.Text.Split('/');
				strFMonth= GetMonthIntValues(tempdate1[0]);
				strFYear =tempdate1[1];

				tempdate2 = ddlTYear.SelectedItem.Text.Split('/');
				strTMonth=GetMonthIntValues(tempdate2[0]);
				strTYear=tempdate2[1];

				cls_Member.DtFrom=DateTime.Parse(strFMonth+"/01/"+strFYear);
				cls_Member.DtTo=DateTime.Parse(strTMonth+"/"+DaysInMonth(int.Parse(strTYear),int.Parse(strTMonth))+"/"+strTYear);
				Session["dtFrom"] = cls_Member.DtFrom;
				Session["dtTo"] = cls_Member.DtTo;
			}
			else
			{
				Session["dtFrom"] = DateTime.Parse("01/01/1900");
				Session["dtTo"] = DateTime.Now.Date;
			}
			SqlDataReader dr = cls_Member.GetHVTMonths();
			System.Text.StringBuilder sb = new System.Text.StringBuilder();			
			sb.Length = 0;
			string strList="", strList1="";
			bool bolFirst=true;
			string strHVTType="";
			// The selected condition's text becomes the aggregated column in every month
			// expression below.
			strHVTType=drpCondition.SelectedItem.Text;				
			while(dr!=null && dr.Read())
			{
				sb.Append("'&nbsp;" + dr["MONTHNAME"].ToString().Substring(0,3).ToString() + "&nbsp;" + dr["YEAR"].ToString() + "&nbsp;' = min( CASE datename(mm, dtEvalDate)+datename(yy, dtEvalDate) WHEN '" + dr["MONTHNAME"].ToString() + dr["YEAR"].ToString() + "' THEN " + strHVTType + " END), ");	
				if(bolFirst)
				{
					strList = "min( CASE datename(mm, dtEvalDate)+datename(yy, dtEvalDate) WHEN '" + dr["MONTHNAME"].ToString() + dr["YEAR"].ToString() + "' THEN " + strHVTType + " END)";			
					strList1 = "min( CASE datename(mm, dtEvalDate)+datename(yy, dtEvalDate) WHEN '" + dr["MONTHNAME"].ToString() + dr["YEAR"].ToString() + "' THEN " + strHVTType + " END)";
					bolFirst=false;
				}
				else
				{
					strList1 = "min( CASE datename(mm, dtEvalDate)+datename(yy, dtEvalDate) WHEN '" + dr["MONTHNAME"].ToString() + dr["YEAR"].ToString() + "' THEN " + strHVTType + " END)";
				}
			}
			if(sb.Length >0)
			{
				// Percent change from the first to the last evaluation month, as in
				// GetFastHVTDetails.
				sb.Append("(" + strList1 + " - " + strList + ")*100/" + strList + " AS Per ");
				sb.Insert(0, "SELECT vcYear, vcMake, vcModel, ");
				sb.Append(" from MytblHVTView");
				string strCondition = "";			
				// The vehicle year filter is exact equality here, unlike the range filter of the
				// fastest section.
				if(cls_Member.VcYear!=null)
					strCondition = "vcYear='" + SqlEscape(cls_Member.VcYear) + "'";
				if(cls_Member.VcMake!=null)
				{
					if(strCondition!="")
						strCondition = strCondition + " and vcMake='" + SqlEscape(cls_Member.VcMake) + "'";
					else
						strCondition = " vcMake='" + SqlEscape(cls_Member.VcMake) + "'";
				}
				if(cls_Member.VcModel!=null)
				{
					if(strCondition!="")
						strCondition = strCondition + " and vcModel='" + SqlEscape(cls_Member.VcModel) + "'";
					else
						strCondition = " vcModel='" + SqlEscape(cls_Member.VcModel) + "'";
				}
				// DateTime.MinValue's year 1 means no evaluation range was chosen.
				if(cls_Member.DtFrom.Date.Year!= 1)
				{
					if(strCondition!="")
						strCondition = strCondition + " and CAST(dtEdate AS DATETIME) between '" + cls_Member.DtFrom + "' and '" + cls_Member.DtTo + "'";
					else
						strCondition = " CAST(dtEdate AS DATETIME)  >= '" + cls_Member.DtFrom + "' and CAST(dtEdate AS DATETIME)  <='" + cls_Member.DtTo + "'";
				}

				if(strCondition!="")
				{
					strCondition = " WHERE " + strCondition;
					sb.Append(strCondition);
				}
				sb.Append(" GROUP BY vcYear, vcMake, vcModel");
				string strSortExpression = "";
					// Sort column and order come from the QV ViewState keys, which are "Per" and
					// "Desc" on first load.
					strSortExpression = strSortExpression + " ORDER BY " + ViewState["QV_SortTRCol"].ToString() + " " + ViewState["QV_SortOrder"].ToString();
				sb.Append(strSortExpression);
				cls_Member.StrQuery = sb.ToString();

				DataSet dsHVT = cls_Member.GetHVTDetails();
				if(cls_Member.IntSuccess==0)
				{
					DataTable dt1 = new DataTable();
                    dt2 = new DataTable();
					DataTable dt3 = new DataTable();
					
					if(dsHVT.Tables[0].Rows.Count==0)
						lblMsg.Text = "No Records Found.";
					else if(dsHVT.Tables[0].Rows.Count>0)
					{
						pnlQuickValuation.Visible = true;
						lblCopyRight.Visible = true;

						for(int i=0;i<dsHVT.Tables[0].Columns.Count;i++)
						{
							if(i<3)
								dt1.Columns.Add(dsHVT.Tables[0].Columns[i].ColumnName);
							else if(i==(dsHVT.Tables[0].Columns.Count-1))
								dt3.Columns.Add(dsHVT.Tables[0].Columns[i].ColumnName);
							else
								dt2.Columns.Add(dsHVT.Tables[0].Columns[i].ColumnName);
						}
						dt3.Columns.Add("Rank");
						dt3.Columns.Add("Portfolio");
						dt3.Columns.Add("Graph");
						foreach(DataRow dr1 in dsHVT.Tables[0].Rows)
						{
							int index1 = 0, index2=0, index3=0;
							DataRow myRow1, myRow2, myRow3;
							myRow1 = dt1.NewRow();
							myRow2 = dt2.NewRow();
							myRow3 = dt3.NewRow();
							for(int i=0;i<dsHVT.Tables[0].Columns.Count;i++)
							{
								if(i < 3)
								{
									myRow1[index1] = dr1[i];
									index1++;
								}
								else if(i==(dsHVT.Tables[0].Columns.Count-1))
								{
									myRow3[index3] = dr1[i];
									index3++;
								}
								else 
								{
									// Month values are formatted as whole dollars; values that do
									// not convert are kept as they are.
									try
									{
										myRow2[index2] = Convert.ToDouble(dr1[i]).ToString("$#,##0");
										index2++;
									}
									catch
									{
										myRow2[index2] = dr1[i];
										index2++;
									}
								}
							}
							dt1.Rows.Add(myRow1);
							dt2.Rows.Add(myRow2);
							dt3.Rows.Add(myRow3);
						}
						dgQuickValuation1.DataSource = dt1;
						dgQuickValuation1.DataBind();
	
						// Widths are set after binding. Columns lists the columns declared in the
						// grid markup, so a fourth declared column must exist there.
						dgQuickValuation1.Columns[0].ItemStyle.Width = 30;
						dgQuickValuation1.Columns[1].ItemStyle.Width = 60;
						dgQuickValuation1.Columns[3].ItemStyle.Width = 50;

						dgQuickValuation2.DataSource = dt2;
						dgQuickValuation2.DataBind();
						dgQuickValuation3.DataSource = dt3;
						dgQuickValuation3.DataBind();

						// Same height formula as the fastest section: 31 per row plus 45.
						Div1.Style.Add("Height",Convert.ToString((dgQuickValuation2.Items.Count * 31) + 45));
						lblCopyRight.Visible = true;
					}
				}
				else
					lblMsg.Text = "No Records Found.";
				cls_Member.dbclose();
				cls_Member=null;
			}
			else
			{
				// No evaluation months means no pivot columns, so the quick valuation panel is
				// hidden.
				lblMsg.Text = "No Records Found.";
				pnlQuickValuation.Visible = false;
				lblCopyRight.Visible = true;
				cls_Member.dbclose();
				cls_Member=null;
			}
		}

		/// <summary>
		/// Loads every make, keeps the placeholder at index 0, then rebuilds the model list for the
		/// selected make.
		/// </summary>
		private void GetMakes()
		{
			clsMake cls_Make = new clsMake();
			SqlDataReader dr;
			dr = cls_Make.GetAllIVMakes();
			if(dr.HasRows)
			{
				drpMake.DataSource = dr;
				drpMake.DataTextField = "vcMake";
				drpMake.DataBind();
			}
			cls_Make.dbclose();
			cls_Make=null;
			drpMake.Items.Insert(0, new ListItem("Select Make", "0"));
			GetModels();
		}

		/// <summary>
		/// Loads makes for the selected year's text, clearing to just the placeholder when there
		/// are none, then rebuilds models so they match.
		/// </summary>
		private void GetMakesForYear()
		{
			clsMake cls_Make = new clsMake();
			cls_Make.VcYear = drpYears.SelectedItem.Text;
			SqlDataReader dr;
			dr = cls_Make.GetAllIVMakesforYear();
			if(dr.HasRows)
			{
				drpMake.DataSource = dr;
				drpMake.DataTextField = "vcMake";
				drpMake.DataBind();
			}
			else
			{
				drpMake.Items.Clear();
			}
			cls_Make.dbclose();
			cls_Make=null;
			drpMake.Items.Insert(0, new ListItem("Select Make", "0"));
			drpMake.Width = 200;
			GetModelsForMakeAndYear();
		}

		/// <summary>
		/// Fills models only when a real make is chosen; otherwise the list holds only the
		/// placeholder.
		/// </summary>
		private void GetModels()
		{
			drpModel.Items.Clear();
			if(drpMake.SelectedIndex>0)
			{
				clsMake cls_Make = new clsMake();
				cls_Make.VcMake = drpMake.SelectedItem.Text;
				SqlDataReader dr;
				dr = cls_Make.GetAllIVModelsforMake();
				if(dr.HasRows)
				{
					drpModel.DataSource = dr;
					drpModel.DataTextField = "vcModel";
					drpModel.DataBind();
				}
				cls_Make.dbclose();
				cls_Make=null;
			}
			drpModel.Items.Insert(0, new ListItem("Select Model", "0"));
		}

		/// <summary>
		/// Needs both a real make and a real year; otherwise only the placeholder is left.
		/// </summary>
		private void GetModelsForMakeAndYear()
		{	
			drpModel.Items.Clear();
			if(drpMake.SelectedIndex>0 && drpYears.SelectedIndex>0)
			{
				clsMake cls_Make = new clsMake();
				cls_Make.VcMake = drpMake.SelectedItem.Text;
				cls_Make.VcYear = drpYears.SelectedItem.Text;
				SqlDataReader dr;
				dr = cls_Make.GetAllIVModelsforMakeAndYear();
				if(dr.HasRows)
				{
					drpModel.DataSource = dr;
					drpModel.DataTextField = "vcModel";
					drpModel.DataBind();
				}
				cls_Make.dbclose();
				cls_Make=null;
			}
			drpModel.Items.Insert(0, new ListItem("Select Model", "0"));
			drpModel.Width = 200;
		}

		/// <summary>
		/// Maps a three-letter month abbreviation to a month number string after trimming, so "
		/// Mar" gives "03". Any other text returns "", and the DateTime.Parse that follows in every
		/// caller then throws FormatException. DateTime.Parse accepts both "1" and "01".
		/// </summary>
		private string GetMonthIntValues(string strMonth)
		{
			string strMon=strMonth.ToString().Trim();
			switch(strMon)
			{
				case "Jan": return "1";
				case "Feb": return "02";
				case "Mar": return "03";
				case "Apr": return "04";
				case "May": return "05";
				case "Jun": return "06";
				case "Jul": return "07";
				case "Aug": return "08";
				case "Sep": return "09";
				case "Oct": return "10";
				case "Nov": return "11";
				case "Dec": return "12";
			}
			return "";
		}

		/// <summary>
		/// Loads the member's portfolio for the Good condition over the session range
		/// dtFFrom/dtFTo, optionally limited to one model. Both session values must be present and
		/// parseable, or the ToString or Parse call throws. Columns are split by position as in
		/// GetEvalDetails.
		/// </summary>
		private void GetValuationPortfolio()
		{
			clsMember cls_Member = new clsMember();
			cls_Member.IntMemberId = int.Parse(Request.Cookies["mid"].Value);
			cls_Member.VcCondition = "vcGood";
			cls_Member.DtFrom = DateTime.Parse(Session["dtFFrom"].ToString());
			cls_Member.DtTo = DateTime.Parse(Session["dtFTo"].ToString());
			if(ddlVProModel.SelectedIndex>0)
				cls_Member.VcModel = ddlVProModel.SelectedItem.Text;
			
			DataSet dsPortfolio = cls_Member.GetValuationPortfolio();
			if(cls_Member.IntSuccess==0)
			{
				pnlQuickValuation.Visible=false;
				pnlFastest.Visible=false;
				pnlValuationProfile.Visible=true;
				lblCopyRight.Visible=false;
				DataTable dt1 = new DataTable();
                dt2 = new DataTable();
				DataTable dt3 = new DataTable();
				
				if(dsPortfolio.Tables[0].Rows.Count==0)
					lblMsg.Text= "There are no Results";
				else if(dsPortfolio.Tables[0].Rows.Count>0)
				{
					lblCopyRight.Visible=true;
					
					for(int i=0;i<dsPortfolio.Tables[0].Columns.Count;i++)
					{
						if(i<3)
							dt1.Columns.Add(dsPortfolio.Tables[0].Columns[i].ColumnName);
						else if(i==3)
							dt3.Columns.Add(dsPortfolio.Tables[0].Columns[i].ColumnName);
						else
							dt2.Columns.Add(dsPortfolio.Tables[0].Columns[i].ColumnName);
					}
					dt3.Columns.Add("Rank");
					dt3.Columns.Add("Portfolio");
					dt3.Columns.Add("Graph");
					foreach(DataRow dr in dsPortfolio.Tables[0].Rows)
					{
						int index1 = 0, index2=0, index3=0;
						DataRow myRow1, myRow2, myRow3;
						myRow1 = dt1.NewRow();
						myRow2 = dt2.NewRow();
						myRow3 = dt3.NewRow();
						for(int i=0;i<dsPortfolio.Tables[0].Columns.Count;i++)
						{
							if(i<3)
							{
								myRow1[index1] = dr[i];
								index1++;
							}
							else if(i==3)
							{
								myRow3[index3] = dr[i];
								index3++;
							}
							else 
							{
								myRow2[index2] = dr[i];
								index2++;
							}
						}
						dt1.Rows.Add(myRow1);
						dt2.Rows.Add(myRow2);
						dt3.Rows.Add(myRow3);
					}
					dgValuationPortfolio1.DataSource = dt1;
					dgValuationPortfolio1.DataBind();
					dgValuationPortfolio2.DataSource = dt2;
					dgValuationPortfolio2.DataBind();
					dgValuationPortfolio3.DataSource = dt3;
					dgValuationPortfolio3.DataBind();
					Unit u = (int)(dgValuationPortfolio1.Height.Value+50);
				}
			}
			else
				lblMsg.Text = "No Records Found";
			cls_Member.dbclose();
			cls_Member=null;
		}

		/// <summary>
		/// Builds the portfolio pivot from the member's own saved vehicles, always using Good
		/// values. The same month-column and percent construction as GetFastHVTDetails is used, but
		/// over the portfolio view, filtered by member id and optional evaluation range, and sorted
		/// by the VP keys. Grid 3 gets Email Alerts, Delete and Graph columns instead of Rank and
		/// Portfolio.
		/// </summary>
		private void GetVPHVTDetails()
		{
			clsMember cls_Member = new clsMember();
			cls_Member.IntMemberId = int.Parse(Request.Cookies["mid"].Value);

			// The portfolio range comes from the VPro month/year boxes; without both, the session
			// range becomes 1 Jan 1900 to today.
			if(ddlVProFYear.SelectedIndex>0 && ddlVProTYear.SelectedIndex>0)
			{
				string strFMonth="",strTMonth="",strFYear="",strTYear="";
				string[] tempdate1, tempdate2;

				tempdate1 = ddlVProFYear.SelectedItem.Text.Split('/');
				strFMonth= GetMonthIntValues(tempdate1[0]);
				strFYear =tempdate1[1];

				tempdate2 = ddlVProTYear.SelectedItem.Text.Split('/');
				strTMonth=GetMonthIntValues(tempdate2[0]);
				strTYear=tempdate2[1];

				cls_Member.DtFrom=DateTime.Parse(strFMonth+"/01/"+strFYear);
				cls_Member.DtTo=DateTime.Parse(strTMonth+"/"+DaysInMonth(int.Parse(strTYear),int.Parse(strTMonth))+"/"+strTYear);
				Session["dtFrom"] = cls_Member.DtFrom;
				Session["dtTo"] = cls_Member.DtTo;
			}
			else
			{
				Session["dtFrom"] = DateTime.Parse("01/01/1900");
				Session["dtTo"] = DateTime.Now.Date;
			}
			// The months come from GetVPHVTMonths, so the pivot columns follow the portfolio's
			// evaluation months.
			SqlDataReader dr = cls_Member.GetVPHVTMonths();
			System.Text.StringBuilder sb = new System.Text.StringBuilder();			
			sb.Length = 0;
			string strList="", strList1="";
			bool bolFirst=true;
			string strHVTType="Good";
			while(dr!=null && dr.Read())
			{
				sb.Append("'&nbsp;" + dr["MONTHNAME"].ToString().Substring(0,3).ToString() + "&nbsp;" + dr["YEAR"].ToString() + "&nbsp;' = min( CASE datename(mm, dtEvalDate)+datename(yy, dtEvalDate) WHEN '" + dr["MONTHNAME"].ToString() + dr["YEAR"].ToString() + "' THEN " + strHVTType + " END), ");	
				if(bolFirst)
				{
					strList = "min( CASE datename(mm, dtEvalDate)+datename(yy, dtEvalDate) WHEN '" + dr["MONTHNAME"].ToString() + dr["YEAR"].ToString() + "' THEN " + strHVTType + " END)";			
					strList1 = "min( CASE datename(mm, dtEvalDate)+datename(yy, dtEvalDate) WHEN '" + dr["MONTHNAME"].ToString() + dr["YEAR"].ToString() + "' THEN " + strHVTType + " END)";
					bolFirst=false;
				}
				else
				{
					strList1 = "min( CASE datename(mm, dtEvalDate)+datename(yy, dtEvalDate) WHEN '" + dr["MONTHNAME"].ToString() + dr["YEAR"].ToString() + "' THEN " + strHVTType + " END)";
				}
			}
			if(sb.Length >0)
			{
				sb.Append("(" + strList1 + " - " + strList + ")*100/" + strList + " AS Per ");
				sb.Insert(0, "SELECT vcYear, vcMake, vcModel, ");
				sb.Append(" from ViewtblHVTPorfolio");
				// strCondition starts with the integer member id, so a WHERE clause is always
				// appended and only this member's rows are read.
				string strCondition = "intMemberId = " + cls_Member.IntMemberId ;		
				if(cls_Member.VcModel!=null)
				{
					if(strCondition!="")
						strCondition = strCondition + " and vcModel='" + SqlEscape(cls_Member.VcModel) + "'";
					else
						strCondition = " vcModel='" + SqlEscape(cls_Member.VcModel) + "'";
				}
				if(cls_Member.DtFrom.Date.Year!= 1)
				{
					if(strCondition!="")
						strCondition = strCondition + " and CAST(dtEdate AS DATETIME) between '" + cls_Member.DtFrom + "' and '" + cls_Member.DtTo + "'";
					else
						strCondition = " CAST(dtEdate AS DATETIME)  >= '" + cls_Member.DtFrom + "' and CAST(dtEdate AS DATETIME)  <='" + cls_Member.DtTo + "'";
				}

				if(strCondition!="")
				{
					strCondition = " WHERE " + strCondition;
					sb.Append(strCondition);
				}
				sb.Append(" GROUP BY vcYear, vcMake, vcModel");
				string strSortExpression = "";
					// Sort column and order come from the VP ViewState keys, "Per" and "Desc" by
					// default.
					strSortExpression = strSortExpression + " ORDER BY " + ViewState["VP_SortTRCol"].ToString() + " " + ViewState["VP_SortOrder"].ToString();
				sb.Append(strSortExpression);
				cls_Member.StrQuery = sb.ToString();

				DataSet dsHVT = cls_Member.GetHVTDetails();
				if(cls_Member.IntSuccess==0)
				{
					DataTable dt1 = new DataTable();
                    dt2 = new DataTable();
					DataTable dt3 = new DataTable();
					
					if(dsHVT.Tables[0].Rows.Count==0)
						lblMsg.Text = "No Records Found.";
					else if(dsHVT.Tables[0].Rows.Count>0)
					{
						pnlValuationProfile.Visible = true;
						// The Show Values button stays visible whenever portfolio rows are listed.
						ibtnShowValues.Visible = true;
						lblCopyRight.Visible = true;

						for(int i=0;i<dsHVT.Tables[0].Columns.Count;i++)
						{
							if(i<3)
								dt1.Columns.Add(dsHVT.Tables[0].Columns[i].ColumnName);
							else if(i==(dsHVT.Tables[0].Columns.Count-1))
								dt3.Columns.Add(dsHVT.Tables[0].Columns[i].ColumnName);
							else
								dt2.Columns.Add(dsHVT.Tables[0].Columns[i].ColumnName);
						}
						dt3.Columns.Add("Email Alerts");
						dt3.Columns.Add("Delete");
						dt3.Columns.Add("Graph");
						foreach(DataRow dr1 in dsHVT.Tables[0].Rows)
						{
							int index1 = 0, index2=0, index3=0;
							DataRow myRow1, myRow2, myRow3;
							myRow1 = dt1.NewRow();
							myRow2 = dt2.NewRow();
							myRow3 = dt3.NewRow();
							for(int i=0;i<dsHVT.Tables[0].Columns.Count;i++)
							{
								if(i < 3)
								{
									myRow1[index1] = dr1[i];
									index1++;
								}
								else if(i==(dsHVT.Tables[0].Columns.Count-1))
								{
									myRow3[index3] = dr1[i];
									index3++;
								}
								else 
								{
									try
									{
										// Month values are formatted as whole dollars; values that
										// do not convert are kept as they are.
										myRow2[index2] = Convert.ToDouble(dr1[i]).ToString("$#,##0");
										index2++;
									}
									catch
									{
										myRow2[index2] = dr1[i];
										index2++;
									}
								}
							}
							dt1.Rows.Add(myRow1);
							dt2.Rows.Add(myRow2);
							dt3.Rows.Add(myRow3);
						}
						dgValuationPortfolio1.DataSource = dt1;
						dgValuationPortfolio1.DataBind();
						dgValuationPortfolio2.DataSource = dt2;
						dgValuationPortfolio2.DataBind();
						dgValuationPortfolio3.DataSource = dt3;
						dgValuationPortfolio3.DataBind();

						// The portfolio scroll div uses the same height formula: 31 per row plus
						// 45.
						Div3.Style.Add("Height",Convert.ToString((dgValuationPortfolio2.Items.Count * 31) + 45));
					}
				}
				else
					lblMsg.Text = "No Records Found.";
				cls_Member.dbclose();
				cls_Member=null;
			}
			else
			{
				lblMsg.Text = "No Records Found.";
				pnlValuationProfile.Visible=false;
				lblCopyRight.Visible=false;
                cls_Member.dbclose();
                cls_Member = null;
			}
		}

		/// <summary>
		/// Shows the saved portfolio. It hides all sections, puts the portfolio grids on page 0 and
		/// resets the quick valuation and fastest inputs so only the portfolio range applies. It
		/// then requires both or neither of the portfolio month/year boxes before building the
		/// pivot and recording a "Saved Valuation Portfolio" hit for the member.
		/// </summary>
		private void ibtnShowValues_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlFastest.Visible=false;
			pnlQuickValuation.Visible=false;
			pnlValuationProfile.Visible=false;
			lblCopyRight.Visible=false;

			dgValuationPortfolio1.CurrentPageIndex=0;
			dgValuationPortfolio2.CurrentPageIndex=0;
			dgValuationPortfolio3.CurrentPageIndex=0;


			drpYears.SelectedIndex=0;
			drpMake.Items.Clear();
			drpMake.Items.Insert(0, new ListItem("Select Make", "0"));
			drpModel.Items.Clear();
			drpModel.Items.Insert(0, new ListItem("Select Model", "0"));
			drpCondition.Items.Clear();
			drpCondition.Items.Insert(0, new ListItem("Select Vehicle Condition", "0"));

			ddlFYear.SelectedIndex=0;
			ddlTYear.SelectedIndex=0;
			ddlFFyear.SelectedIndex=0;
			ddlFTYear.SelectedIndex=0;

			lblMsg.Text="";
			bool blnSucceeded=true;

			// Exactly one chosen end of the range is refused; with neither chosen, the full period
			// from 1900 is used.
			if(ddlVProFYear.SelectedIndex==0 && ddlVProTYear.SelectedIndex>0)
			{
				blnSucceeded = false;
				lblMsg.Text = "Select From Month/Year<br>";
			}
			if(ddlVProFYear.SelectedIndex>0 && ddlVProTYear.SelectedIndex==0)
			{
				blnSucceeded = false;
				lblMsg.Text = "Select To Month/Year<br>";
			}					
			if(blnSucceeded)
			{
				GetVPHVTDetails();
				clsMember cls_Member = new clsMember();
				cls_Member.IntMemberId = int.Parse(Request.Cookies["mid"].Value);
				cls_Member.VcCountFor = "Saved Valuation Portfolio";
				cls_Member.DtDate = DateTime.Now;
				// Records a usage hit with the member id, a label and the current time; it runs
				// only after a valid request.
				cls_Member.HVTHitInsert();
				cls_Member.dbclose();
				cls_Member=null;
			}
		}

		/// <summary>
		/// Shows the fastest appreciating list. It hides all sections, resets the fastest grids to
		/// page 0 and clears the quick valuation and portfolio inputs. Both or neither of the
		/// fastest month/year boxes must be chosen, and the vehicle year range must not run
		/// backwards. The sort is reset to Per descending before the pivot is built and a hit is
		/// recorded.
		/// </summary>
		private void ibtnShowVehicles_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlFastest.Visible=false;
			pnlQuickValuation.Visible=false;
			pnlValuationProfile.Visible=false;
			lblCopyRight.Visible=false;

			dgFastest1.CurrentPageIndex=0;
			dgFastest2.CurrentPageIndex=0;
			dgFastest3.CurrentPageIndex=0;
			dgFastest1.CurrentPageIndex=0;
			dgFastest2.CurrentPageIndex=0;
			dgFastest3.CurrentPageIndex=0;

			drpYears.SelectedIndex=0;
			drpMake.Items.Clear();
			drpMake.Items.Insert(0, new ListItem("Select Make", "0"));
			drpModel.Items.Clear();
			drpModel.Items.Insert(0, new ListItem("Select Model", "0"));
			drpCondition.Items.Clear();
			drpCondition.Items.Insert(0, new ListItem("Select Vehicle Condition", "0"));

			ddlFYear.SelectedIndex=0;
			ddlTYear.SelectedIndex=0;
			ddlVProFYear.SelectedIndex=0;
			ddlVProTYear.SelectedIndex=0;

			lblMsg.Text="";
			bool blnSucceeded=true;

			if(ddlFFyear.SelectedIndex==0 && ddlFTYear.SelectedIndex>0)
			{
				blnSucceeded = false;
				lblMsg.Text = "Select From Month/Year<br>";
			}
			if(ddlFFyear.SelectedIndex>0 && ddlFTYear.SelectedIndex==0)
			{
				blnSucceeded = false;
				lblMsg.Text = "Select To Month/Year<br>";
			}
			// Years are compared by list index, which matches year order because both lists are
			// bound from the same query; a From index greater than the To index is refused.
			if(ddlFFVcYear.SelectedIndex != 0 && ddlFTVcYear.SelectedIndex != 0)
				if(ddlFFVcYear.SelectedIndex > ddlFTVcYear.SelectedIndex)
				{
					blnSucceeded = false;
					lblMsg.Text = "Select Proper Range of Vehicle Year<br>";
				}
				
			if(blnSucceeded)
			{
				// A fresh request always starts sorted by percent change, highest first, whatever
				// header was clicked before.
				ViewState["FAV_SortOrder"] = "Desc";
				ViewState["FAV_SortTRCol"] = "Per";
				GetFastHVTDetails();
				clsMember cls_Member = new clsMember();
				cls_Member.IntMemberId = int.Parse(Request.Cookies["mid"].Value);
				cls_Member.VcCountFor = "Fastest Appreciating Cars";
				cls_Member.DtDate = DateTime.Now;
				cls_Member.HVTHitInsert();
				cls_Member.dbclose();
				cls_Member=null;
			}
		}

		/// <summary>
		/// Runs the quick valuation lookup. It hides all sections, resets the quick valuation grids
		/// to page 0 and clears the portfolio and fastest month/year boxes. Both or neither of the
		/// quick valuation month/year boxes must be chosen; on success it builds the pivot and
		/// records a "Quick Valuation Lookup " hit.
		/// </summary>
		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlFastest.Visible=false;
			pnlQuickValuation.Visible=false;
			pnlValuationProfile.Visible=false;
			lblCopyRight.Visible=false;

			dgQuickValuation1.CurrentPageIndex=0;
			dgQuickValuation2.CurrentPageIndex=0;
			dgQuickValuation3.CurrentPageIndex=0;

			ddlVProFYear.SelectedIndex=0;
			ddlVProTYear.SelectedIndex=0;
			ddlFFyear.SelectedIndex=0;
			ddlFTYear.SelectedIndex=0;

			lblMsg.Text="";
			bool blnSucceeded=true;

			if(ddlFYear.SelectedIndex==0 && ddlTYear.SelectedIndex>0)
			{
				blnSucceeded = false;
				lblMsg.Text = "Select From Month/Year<br>";
			}
			if(ddlFYear.SelectedIndex>0 && ddlTYear.SelectedIndex==0)
			{
				blnSucceeded = false;
				lblMsg.Text = "Select To Month/Year<br>";
			}					
			if(blnSucceeded)
			{
				GetHVTDetails();
				clsMember cls_Member = new clsMember();
				cls_Member.IntMemberId = int.Parse(Request.Cookies["mid"].Value);
				cls_Member.VcCountFor = "Quick Valuation Lookup ";
				cls_Member.DtDate = DateTime.Now;
				cls_Member.HVTHitInsert();
				cls_Member.dbclose();
				cls_Member=null;
			}
		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so every handler, Page_Load included, is
		/// attached before the page raises those events.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Attaches the dropdown, button and grid events to the handlers above; a handler runs only
		/// if it is attached here.
		/// </summary>
		private void InitializeComponent()
		{    
			this.drpYears.SelectedIndexChanged += new System.EventHandler(this.drpYears_SelectedIndexChanged);
			this.drpMake.SelectedIndexChanged += new System.EventHandler(this.drpMake_SelectedIndexChanged);
			this.drpModel.SelectedIndexChanged += new System.EventHandler(this.drpModel_SelectedIndexChanged);
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.ibtnShowValues.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnShowValues_Click);
			this.ddlFFVcYear.SelectedIndexChanged += new System.EventHandler(this.ddlFFVcYear_SelectedIndexChanged);
			this.ddlFTVcYear.SelectedIndexChanged += new System.EventHandler(this.ddlFTVcYear_SelectedIndexChanged);
			this.drpFMake.SelectedIndexChanged += new System.EventHandler(this.drpFMake_SelectedIndexChanged);
			this.ibtnShowVehicles.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnShowVehicles_Click);
			this.dgQuickValuation1.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgQuickValuation1_ItemCommand);
			this.dgQuickValuation1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgQuickValuation1_PageIndexChanged);
			this.dgQuickValuation1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgQuickValuation1_ItemDataBound);
			this.dgQuickValuation2.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgQuickValuation2_ItemCreated);
			this.dgQuickValuation2.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgQuickValuation2_ItemDataBound);
			this.dgQuickValuation3.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgQuickValuation3_ItemCreated);
			this.dgQuickValuation3.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgQuickValuation3_ItemCommand);
			this.dgQuickValuation3.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgQuickValuation3_PageIndexChanged);
			this.dgQuickValuation3.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgQuickValuation3_ItemDataBound);
			this.dgFastest1.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgFastest1_ItemCommand);
			this.dgFastest1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgFastest1_ItemDataBound);
			this.dgFastest2.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgFastest2_ItemDataBound);
			this.dgFastest3.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgFastest3_ItemCreated);
			this.dgFastest3.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgFastest3_ItemCommand);
			this.dgFastest3.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgFastest3_PageIndexChanged);
			this.dgFastest3.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgFastest3_ItemDataBound);
			this.dgValuationPortfolio1.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgValuationPortfolio1_ItemCommand);
			this.dgValuationPortfolio2.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgValuationPortfolio2_ItemDataBound);
			this.dgValuationPortfolio3.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgValuationPortfolio3_ItemCreated);
			this.dgValuationPortfolio3.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgValuationPortfolio3_ItemCommand);
			this.dgValuationPortfolio3.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgValuationPortfolio3_PageIndexChanged);
			this.dgValuationPortfolio3.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgValuationPortfolio3_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Sends trial plan members away. On first load it fills every dropdown and sets the
		/// default sort keys that the grid header commands later read.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Members whose intPlanType cookie is "5" are sent to the trial thank-you page;
			// Redirect ends the response, so nothing below runs for them.
			if(this.Page.Request.Cookies["mid"] != null && this.Page.Request.Cookies["mid"].Value.Length > 0 && this.Page.Request.Cookies["intPlanType"] != null  && this.Page.Request.Cookies["intPlanType"].Value == "5" )     
				Response.Redirect("thankyou.aspx?type=trial");
			// The button's onclick returns the client Validate() result, so a false result stops
			// the postback before ibtnSubmit_Click runs.
			ibtnSubmit.Attributes.Add("onclick","return Validate();");
			if(!IsPostBack)
			{
				// Years must be bound before makes, because the make query reads the selected
				// year; the vehicle year lists are likewise filled before the fastest makes and
				// models.
				PopulateYears();
				GetMakesForYear();
				PopulateEvalDate();

				PopulateFromYearsFastestAppCar();
				GetFastAppCarMakesForYear();
				GetFastAppCarModelsForMakeAndYear();

				// drpCondition starts with only its placeholder until a model is chosen, while
				// drpFCondition gets its full list at once.
				drpCondition.Items.Insert(0, new ListItem("Select Vehicle Condition", "0"));
				drpFCondition.Items.Insert(0, new ListItem("Select Vehicle Condition", "0"));
				drpFCondition.Items.Insert(1, new ListItem("Excellent", "vcExcellent"));
				drpFCondition.Items.Insert(2, new ListItem("Good", "vcGood"));
				drpFCondition.Items.Insert(3, new ListItem("Fair", "vcFair"));
				// All three sections start sorted by Per descending; the header sort handlers read
				// these keys and throw without them.
				ViewState["QV_SortOrder"] = "Desc";
				ViewState["QV_SortTRCol"] = "Per";

				ViewState["VP_SortOrder"] = "Desc";
				ViewState["VP_SortTRCol"] = "Per";

				ViewState["FAV_SortOrder"] = "Desc";
				ViewState["FAV_SortTRCol"] = "Per";
			}
		}
		/// <summary>
		/// Fills all six month/year lists with " Mon/YYYY " entries from Jan 2002 onward, stopping
		/// at the month of the latest evaluation date, or at the current month when there is none.
		/// A "Month/Year" placeholder with value "0" is then added at index 0.
		/// </summary>
		private void PopulateEvalDate()
		{
			string strMonth;
			int intYear;
			clsMake cls_Make = new clsMake();
			SqlDataReader dr;
			dr = cls_Make.GetMaxEvalDate();
			if(dr.HasRows)
			{
				dr.Read();
				DateTime dt = dr.GetDateTime(0);
				intYear = dt.Year;
				// ToString("MMM") uses the current culture; the stop test below matches only when
				// it yields the same abbreviations as the months array.
				strMonth = dt.Date.ToString("MMM");
			}
			else
			{
				intYear = 	DateTime.Now.Date.Year;
				strMonth = DateTime.Now.Date.ToString("MMM");
			}
			cls_Make.dbclose();
			cls_Make=null;
			string [] months = {"Jan","Feb","Mar","Apr","May","Jun","Jul","Aug","Sep","Oct","Nov","Dec"};
			string tempstring="";
			// break ends only that year's month loop: with a latest evaluation of Mar 2005 in
			// 2005, the last entry is " Mar/2005 ". If the latest evaluation falls in an earlier
			// year, every later year up to the current one still gets all twelve months.
			for(int i=2002; i<=DateTime.Now.Date.Year ; i++)
			{
				foreach(string month in months)
				{
					tempstring="";
					// The surrounding spaces are harmless to readers: GetMonthIntValues trims the
					// month, and int.Parse and DateTime.Parse accept the trailing space on the
					// year.
					tempstring=" " + month + "/" + i + " ";
					ddlFYear.Items.Add(tempstring);
					ddlTYear.Items.Add(tempstring);
					ddlVProFYear.Items.Add(tempstring);
					ddlVProTYear.Items.Add(tempstring);
					ddlFFyear.Items.Add(tempstring);
					ddlFTYear.Items.Add(tempstring);
					if(intYear == i && strMonth == month)
						break;
				}
			}
			// Placeholders are inserted after filling so they sit at index 0, which every
			// SelectedIndex > 0 test treats as no choice.
			ddlFYear.Items.Insert(0, new ListItem("Month/Year", "0"));
			ddlTYear.Items.Insert(0, new ListItem("Month/Year", "0"));
			ddlVProFYear.Items.Insert(0, new ListItem("Month/Year", "0"));
			ddlVProTYear.Items.Insert(0, new ListItem("Month/Year", "0"));
			ddlFFyear.Items.Insert(0, new ListItem("Month/Year", "0"));
			ddlFTYear.Items.Insert(0, new ListItem("Month/Year", "0"));
		}
		/// <summary>
		/// Binds the From vehicle year list, adds its placeholder, then fills the To list, which
		/// goes on to load the fastest makes and models.
		/// </summary>
		private void PopulateFromYearsFastestAppCar()
		{
			clsMake cls_Make = new clsMake();
			SqlDataReader dr = cls_Make.GetAllIVYears();
			if(dr.HasRows)
			{
				ddlFFVcYear.DataSource = dr;
				ddlFFVcYear.DataTextField = "vcYear";
				ddlFFVcYear.DataBind();
			}
			cls_Make.dbclose();
			cls_Make=null;
			ddlFFVcYear.Items.Insert(0, new ListItem("Select Year", "0"));
			PopulateToYearsFastestAppCar();
		}

		/// <summary>
		/// Binds the To vehicle year list from the same query as the From list, keeping their
		/// indexes comparable, then reloads the fastest makes.
		/// </summary>
		private void PopulateToYearsFastestAppCar()
		{
			clsMake cls_Make = new clsMake();
			SqlDataReader dr = cls_Make.GetAllIVYears();
			if(dr.HasRows)
			{
				ddlFTVcYear.DataSource = dr;
				ddlFTVcYear.DataTextField = "vcYear";
				ddlFTVcYear.DataBind();
			}
			cls_Make.dbclose();
			cls_Make=null;
			ddlFTVcYear.Items.Insert(0, new ListItem("Select Year", "0"));
			GetFastAppCarMakesForYear();
		}

		/// <summary>
		/// Binds the quick valuation year list, adds the placeholder and loads makes, which also
		/// rebuilds the model list.
		/// </summary>
		private void PopulateYears()
		{
			clsMake cls_Make = new clsMake();
			SqlDataReader dr = cls_Make.GetAllIVYears();
			if(dr.HasRows)
			{
				drpYears.DataSource = dr;
				drpYears.DataTextField = "vcYear";
				drpYears.DataBind();
			}
			cls_Make.dbclose();
			cls_Make=null;
			drpYears.Items.Insert(0, new ListItem("Select Year", "0"));
			drpYears.Width = 200;
			GetMakesForYear();
		}
	}
}
