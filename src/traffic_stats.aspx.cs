/*
 * Shows a signed-in member's traffic counts per ad for a chosen range of months in a sortable grid
 * with a totals footer, and lets the member open a chart for one ad. Page_Load, ibtnGo_Click and
 * dgTrafficStats_SortCommand all end in BindDataTodgTrafficStats, which fetches the rows through
 * clsAdTitle, binds a sorted view and builds dgChart with one row per grid row. While the grid
 * binds, dgTrafficStats_ItemDataBound turns the ad name into a link, sums the numeric columns into
 * htblTotals for the footer and stores the header names in Session. dgChart_ItemCommand later
 * combines those header names with the clicked row's cells and the ad's details in Session, then
 * registers a script that opens chart.aspx. The sort state lives in ViewState through sortCriteria
 * and sortDirection.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;

using System.Data.SqlClient;

using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Classic
{
	/// <summary>
	/// Summary description for traffic_stats.
	/// </summary>
	public class traffic_stats : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgTrafficStats;
		protected System.Web.UI.WebControls.DropDownList ddlFMonth;
		protected System.Web.UI.WebControls.DropDownList ddlFYear;
		protected System.Web.UI.WebControls.DropDownList ddlTMonth;
		protected System.Web.UI.WebControls.DropDownList ddlTYear;
		protected System.Web.UI.WebControls.ImageButton ibtnGo;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.WebControls.ValidationSummary Validationsummary2;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrFMonth;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrFYear;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrTMonth;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrTYear;
		protected System.Web.UI.WebControls.Label lblStatusMessage;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.DataGrid dgChart;
		/// <summary>
		/// Running column sums keyed by cell index as a string ("2", "3", ...), with each sum also
		/// held as a string; it is created at the header row and set to null after the footer, so
		/// it exists only during one DataBind.
		/// </summary>
		protected System.Collections.Hashtable htblTotals;
		protected System.Web.UI.WebControls.RadioButtonList rblTrafficFor;

		/// <summary>
		/// DataView sort string such as "Ad ASC", kept in ViewState across postbacks; the getter
		/// calls ToString on the stored value, so it must be set before it is read, which Page_Load
		/// does on the first request.
		/// </summary>
		public string sortCriteria
		{
			set
			{
				this.ViewState["sortCriteria"] = value;
			}
			get
			{
				return(this.ViewState["sortCriteria"].ToString());
			}
		}

		/// <summary>
		/// Holds " ASC" or " DESC" with a leading space, so appending it to a column name gives a
		/// valid sort string that SortCommand can compare against sortCriteria.
		/// </summary>
		public string sortDirection
		{
			set
			{
				this.ViewState["sortDirection"] = value;
			}
			get
			{
				return(this.ViewState["sortDirection"].ToString());
			}
		}
	
		/// <summary>
		/// Adds every year from 2004 through the current year to both year lists, then puts a
		/// "Select" item with value "0" at index 0, ahead of the years.
		/// </summary>
		private void BindDataToddlYears()
		{
			//start intialization of ddlYear
			for(int i=2004; i<= System.DateTime.Now.Date.Year; i++)
			{
				ddlFYear.Items.Add(i.ToString());
				ddlTYear.Items.Add(i.ToString());
			}
			ddlFYear.Items.Insert(0,new ListItem("Select","0"));
			ddlTYear.Items.Insert(0,new ListItem("Select","0"));
			//end intialization of ddlYear
		}

		
		/// <summary>
		/// The "mid" cookie must be present and numeric. The filter runs from the first day of the
		/// From month to the last day of the To month, for example From 3/2023 To 2/2024 gives
		/// "dtHitDate &gt;= '3/1/2023' and dtHitDate &lt;= '2/29/2024'".
		/// </summary>
		private void BindDataTodgTrafficStats()
		{
			clsAdTitle objAdTitle = new clsAdTitle();
			objAdTitle.IntMemberId = int.Parse(Request.Cookies["mid"].Value);
			objAdTitle.Vcwhere="dtHitDate >= '"+ int.Parse(ddlFMonth.SelectedValue) + "/1/" + int.Parse(ddlFYear.SelectedValue) + "' and dtHitDate <= '"+ int.Parse(ddlTMonth.SelectedValue) + "/" + DaysInMonth(ddlTYear.SelectedValue,ddlTMonth.SelectedValue) + "/" + int.Parse(ddlTYear.SelectedValue) + "'";
			// Each selected value goes through int.Parse, so every piece of the filter and the
			// status is a number.
			objAdTitle.IntStatus = int.Parse(rblTrafficFor.SelectedValue);
			DataTable dtTrafficStats=objAdTitle.AdStatistics();
			
			if(dtTrafficStats!=null && dtTrafficStats.Rows.Count > 0)
			{
				DataView dvSorted = dtTrafficStats.DefaultView;
				dvSorted.Sort = sortCriteria;
				dgTrafficStats.DataSource = dvSorted;
				dgTrafficStats.DataBind();
				objAdTitle.dbclose();
				objAdTitle=null;

                //Bind chart
                if (dgTrafficStats.Items.Count > 0)
                {
                    dgTrafficStats.Visible = true;
                    lblStatusMessage.Visible = false;
                    // dgChart gets one "id" row per bound traffic row, so a dgChart item index
                    // equals the index of the matching dgTrafficStats item; dgChart_ItemCommand
                    // relies on this to find the clicked row.
                    DataTable dtRows = new DataTable();
                    dtRows.Columns.Add("id");
                    dgChart.Visible = true;
                    for (int i = 0; i < dgTrafficStats.Items.Count; i++)
                    {
                        DataRow dataRow;
                        dataRow=dtRows.NewRow();
                        dataRow["id"]=i.ToString();
                        dtRows.Rows .Add(dataRow);
                    }
                    dgChart.DataSource=dtRows;
                    dgChart.DataBind();
                }
                else
                {
                    dgTrafficStats.Visible = false;
                    lblStatusMessage.Visible = true;
                    dgChart.Visible = false;
                }
			}
			else
			{
				// With no rows, both grids are hidden and lblStatusMessage is shown instead.
				dgTrafficStats.Visible = false;
				lblStatusMessage.Visible = true;
                dgChart.Visible = false;
			}
		}

		/// <summary>
		/// Returns the day count of a month as a string, looked up in a table indexed by month
		/// minus one, with February read as 29 in leap years: ("2024","2") gives "29" and
		/// ("2023","2") gives "28". Months outside 1 to 12 index outside the array and throw.
		/// </summary>
		private string DaysInMonth(string year, string month) 
		{ 
			int y=int.Parse(year);
			int m=int.Parse(month);
			string[] no_of_days=new string[12]{"31",((DateTime.IsLeapYear(y))?"29":"28"),"31","30","31","30","31","31","30","31","30","31"};
			return no_of_days[m-1];
		} 

		/// <summary>
		/// Handles the "Chart" command only when Session["dtChartHeader"] was stored during
		/// binding, and builds a one-row table with the same column names.
		/// </summary>
		private void dgChart_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if(e.CommandName=="Chart")
			{
				if(Session["dtChartHeader"]!=null)
				{
					DataTable dt=(DataTable)Session["dtChartHeader"];
					DataTable dtRows = new DataTable();
					foreach (DataColumn dtColumn in dt.Columns)
					{
						dtRows.Columns.Add(dtColumn.ColumnName);
					}

					DataRow dataRow;
					dataRow=dtRows.NewRow();
            
					int index=0;
					// making here grid
					if (e.Item.ItemIndex < dgTrafficStats.Items.Count)
					{
						// The header table was built from the same cell range (index 2 up to but
						// not including the last cell), so the counts line up: with 6 cells, cells
						// 2, 3 and 4 fill columns 0, 1 and 2.
						for(int j=2;j<dgTrafficStats.Items[e.Item.ItemIndex].Cells.Count-1;j++)
						{
							dataRow[index++]=dgTrafficStats.Items[e.Item.ItemIndex].Cells[j].Text;
						}
					}

					// Cell 0 is read as the ad id for the detail lookup.
					int AdId = System.Convert.ToInt32(dgTrafficStats.Items[e.Item.ItemIndex].Cells[0].Text);
					// Get Informations about the title for Chart image
					clsAdTitle objAdTitle =new clsAdTitle();
					objAdTitle.IntAdTitle=AdId;
					SqlDataReader objSqlDataReaderAdTitle;
					// The reader's fields become one pipe-separated string: title, a status or
					// price marker, year, both makes, both models, phone, ad type, engine,
					// transmission, both colors, mileage, category, part name and location. A null
					// field still appends "|", so positions stay fixed.
					string tmpTitle="";
					objSqlDataReaderAdTitle = objAdTitle.AdTitleSelectDifByAdId();
					while(objSqlDataReaderAdTitle.Read())
					{
						if(objSqlDataReaderAdTitle["vcTitle"]!=System.DBNull.Value)
							tmpTitle=objSqlDataReaderAdTitle["vcTitle"].ToString();
						// Status 4 appends "|Sold"; otherwise, when a price exists, ad type 3 or 4
						// appends "|Wanted", price "-1.00" appends "|Call", and any other price
						// appends itself. A null status or price adds no segment, so every later
						// field moves one slot left.
						if(objSqlDataReaderAdTitle["intStatus"]!=System.DBNull.Value)
								if(System.Convert.ToInt32(objSqlDataReaderAdTitle["intStatus"].ToString())==4)
									tmpTitle=tmpTitle + "|Sold";
								else if(objSqlDataReaderAdTitle["mPrice"]!=System.DBNull.Value)
									if(objSqlDataReaderAdTitle["intAdType"].ToString()=="3" || objSqlDataReaderAdTitle["intAdType"].ToString()=="4")
										tmpTitle=tmpTitle + "|Wanted";
									else if(objSqlDataReaderAdTitle["mPrice"].ToString()=="-1.00")
										tmpTitle=tmpTitle + "|Call";
									else				
										tmpTitle=tmpTitle + "|" + objSqlDataReaderAdTitle["mPrice"].ToString();

						if(objSqlDataReaderAdTitle["vcYear"]!=System.DBNull.Value)
							tmpTitle=tmpTitle + "|" + objSqlDataReaderAdTitle["vcYear"].ToString();
						else
							tmpTitle=tmpTitle + "|";

						if(objSqlDataReaderAdTitle["vcMake1"]!=System.DBNull.Value)
							tmpTitle=tmpTitle + "|" + objSqlDataReaderAdTitle["vcMake1"].ToString();
						else
							tmpTitle=tmpTitle + "|";

						if(objSqlDataReaderAdTitle["vcMake2"]!=System.DBNull.Value)
							tmpTitle=tmpTitle + "|" + objSqlDataReaderAdTitle["vcMake2"].ToString();
						else
							tmpTitle=tmpTitle + "|";

						if(objSqlDataReaderAdTitle["vcModel1"]!=System.DBNull.Value)
							tmpTitle=tmpTitle + "|" + objSqlDataReaderAdTitle["vcModel1"].ToString();
						else
							tmpTitle=tmpTitle + "|";

						if(objSqlDataReaderAdTitle["vcModel2"]!=System.DBNull.Value)
							tmpTitle=tmpTitle + "|" + objSqlDataReaderAdTitle["vcModel2"].ToString();
						else
							tmpTitle=tmpTitle + "|";

						if(objSqlDataReaderAdTitle["vcPhone"]!=System.DBNull.Value)
							tmpTitle=tmpTitle + "|" + objSqlDataReaderAdTitle["vcPhone"].ToString();
						else
							tmpTitle=tmpTitle + "|";
						if(objSqlDataReaderAdTitle["intAdType"]!=System.DBNull.Value)
						{
							tmpTitle=tmpTitle + "|" + objSqlDataReaderAdTitle["intAdType"].ToString();
							// The ad type is also kept on its own in Session["tmpAdType"].
							Session["tmpAdType"]=objSqlDataReaderAdTitle["intAdType"].ToString();
						}
						else
							tmpTitle=tmpTitle + "|";

						if(objSqlDataReaderAdTitle["vcEngine"]!=System.DBNull.Value)
							tmpTitle=tmpTitle + "|" + objSqlDataReaderAdTitle["vcEngine"].ToString();
						else
							tmpTitle=tmpTitle + "|";

						if(objSqlDataReaderAdTitle["vcTransmission"]!=System.DBNull.Value)
							tmpTitle=tmpTitle + "|" + objSqlDataReaderAdTitle["vcTransmission"].ToString();
						else
							tmpTitle=tmpTitle + "|";

						if(objSqlDataReaderAdTitle["vcInteriorColor"]!=System.DBNull.Value)
							tmpTitle=tmpTitle + "|" + objSqlDataReaderAdTitle["vcInteriorColor"].ToString();
						else
							tmpTitle=tmpTitle + "|";

						if(objSqlDataReaderAdTitle["vcExteriorColor"]!=System.DBNull.Value)
							tmpTitle=tmpTitle + "|" + objSqlDataReaderAdTitle["vcExteriorColor"].ToString();
						else
							tmpTitle=tmpTitle + "|";

						if(objSqlDataReaderAdTitle["vcMileage"]!=System.DBNull.Value)
							tmpTitle=tmpTitle + "|" + objSqlDataReaderAdTitle["vcMileage"].ToString();
						else
							tmpTitle=tmpTitle + "|";

						if(objSqlDataReaderAdTitle["vcCategory"]!=System.DBNull.Value)
							tmpTitle=tmpTitle + "|" + objSqlDataReaderAdTitle["vcCategory"].ToString();
						else
							tmpTitle=tmpTitle + "|";

						if(objSqlDataReaderAdTitle["vcPartName"]!=System.DBNull.Value)
							tmpTitle=tmpTitle + "|" + objSqlDataReaderAdTitle["vcPartName"].ToString();
						else
							tmpTitle=tmpTitle + "|";

						// City and state join as "City - State" when both are non-empty; a
						// non-null empty state clears the city too, a null state leaves the city
						// alone, and a null city leaves an empty slot whatever the state.
						if(objSqlDataReaderAdTitle["vcCity"]!=System.DBNull.Value)
						{
							string sState="";
							sState=objSqlDataReaderAdTitle["vcCity"].ToString();
							if(objSqlDataReaderAdTitle["vcState"]!=System.DBNull.Value)
							{
								if(objSqlDataReaderAdTitle["vcState"].ToString()!="")
								{
									if(sState!="")
										sState=sState + " - " + objSqlDataReaderAdTitle["vcState"].ToString();
									else
										sState=objSqlDataReaderAdTitle["vcState"].ToString();
								}
								else
								{
									sState="";
								}
							}
							tmpTitle=tmpTitle + "|" + sState;
						}
						else
							tmpTitle=tmpTitle + "|";

						// Written on every record, so when the reader returns several rows only
						// the last one's string remains.
						Session["dtTrafficStats"]=tmpTitle;
                    }
					objSqlDataReaderAdTitle.Close();
					objAdTitle.dbclose();
					objAdTitle=null;


					// Cell 1 holds the link markup added in ItemDataBound; removing from "<a cl"
					// through the first "'>" and then "</a>" leaves the plain name, for example
					// "<a class='linkblackbu' href='...aid=7'>Blue Car</a>" becomes "Blue Car".
					string title= dgTrafficStats.Items[e.Item.ItemIndex].Cells[1].Text;
					int firstindex = title.IndexOf("<a cl"); //doing this because adding link to adtitle
					int secondindex = title.IndexOf("'>");
					title=title.Remove(firstindex,secondindex-firstindex+2);
					title=title.Replace("</a>","");

					dtRows.Rows.Add(dataRow);
					Session["dtChart"]=dtRows;
					//this opens the window
					title = Server.UrlEncode(title).Replace("'","\\'");
					string strScript = "<script language=\"javascript\">";
					strScript =  strScript + "openWinchart('chart.aspx?y=1&title=" + title + "')</script>";
					// Registered under the key "chart" at most once per request.
					if (!IsClientScriptBlockRegistered("chart"))
						RegisterClientScriptBlock( "chart", strScript );
					}
			}
		}
		
		private void dgTrafficStats_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			
		}

		/// <summary>
		/// Relies on the grid raising the header first, then the items, then the footer: the header
		/// resets htblTotals and saves column names, items add to it, and the footer writes it out.
		/// </summary>
		private void dgTrafficStats_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Footer )
			{
				e.Item.Cells[1].Font.Bold=true;
				e.Item.Cells[0].CssClass="linkblackbu";
				// Cell 0 holds the ad id; it stays bound for the link and the chart lookup but is
				// not displayed.
				e.Item.Cells[0].Visible=false;
			}
			if (e.Item.ItemType == ListItemType.Header)
			{
				e.Item.Cells[e.Item.Cells.Count-1].ForeColor=System.Drawing.Color.Red;
				e.Item.Cells[0].Visible=false;

				htblTotals=new Hashtable();
				int j;
				// Every cell from index 2 to the last gets a starting total of "0", including the
				// last column that the chart header leaves out.
				for(j=2;j<e.Item.Cells.Count;j++)
					htblTotals.Add(j.ToString(),"0");
                          
				DataTable dt = new DataTable();
				for(int i=2;i<e.Item.Cells.Count-1 ;i++)
					dt.Columns.Add(e.Item.Cells[i].Text);
				Session["dtChartHeader"]=dt;
			}
			else
			{
				if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
				{
					// The ad name links to search_results_details.aspx, with cell 0's text as the
					// aid.
					e.Item.Cells[1].Text="<a class='linkblackbu' href='search_results_details.aspx?aid=" + e.Item.Cells[0].Text + "'>" + e.Item.Cells[1].Text + "</a>";
					int totalCount=0;
					for(int j=2;j<e.Item.Cells.Count;j++)
					{
							// Every cell from index 2 must hold integer text. With a total of "5"
							// and a cell of "3" the entry becomes "8"; it is removed and re-added
							// because Hashtable.Add throws on an existing key.
							totalCount= int.Parse(htblTotals[j.ToString()].ToString()) + int.Parse(e.Item.Cells[j].Text);						
							htblTotals.Remove(j.ToString());
							htblTotals.Add(j.ToString(),totalCount.ToString());
					}
				}
				else if(e.Item.ItemType == ListItemType.Footer)
				{
					e.Item.Cells[1].Text="Total";
					e.Item.Cells[0].ForeColor=System.Drawing.Color.Red;
					e.Item.Cells[0].Font.Bold=true;
					for(int j=2;j<e.Item.Cells.Count;j++)
					{
						e.Item.Cells[j].Text=htblTotals[j.ToString()].ToString();
					}
					// Cleared so that the next binding must pass through a header row again before
					// any items are summed.
					htblTotals=null;
				}
			}
		}

		/// <summary>
		/// Clicking the column already sorted flips its direction, and any other column starts
		/// ascending: with "X ASC" current, clicking X gives "X DESC", while clicking Y gives "Y
		/// ASC". The grid is then bound again with the new order.
		/// </summary>
		private void dgTrafficStats_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if(sortCriteria == e.SortExpression + sortDirection)
			{
				if(sortDirection == " ASC")
				{
					sortCriteria = e.SortExpression + " DESC";
					sortDirection = " DESC";
				}
				else
				{
					sortCriteria = e.SortExpression + " ASC";
					sortDirection = " ASC"; 
				}
			}
			else
			{
				sortCriteria = e.SortExpression + " ASC";
				sortDirection = " ASC";
			}

			BindDataTodgTrafficStats();
		}

		/// <summary>
		/// After the validators pass, a range whose To is earlier than its From is rejected: first
		/// by year, then by month within the same year, so From 5/2024 To 3/2024 fails. A valid
		/// range resets the sort to "Ad ASC" before binding.
		/// </summary>
		private void ibtnGo_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(this.Page.IsValid)
			{
				bool IsContinue=true;
				if(int.Parse(ddlTYear.SelectedValue) < int.Parse(ddlFYear.SelectedValue) )
				{
					lblMessage.Text="From Year should not be greater than the To Year";						
					IsContinue=false;
				}
				else if(int.Parse(ddlTYear.SelectedValue) == int.Parse(ddlFYear.SelectedValue) && int.Parse(ddlTMonth.SelectedValue) < int.Parse(ddlFMonth.SelectedValue))
				{
					lblMessage.Text="From Month & Year should not be greater than the To Month & Year";
					IsContinue=false;
				}
				if(IsContinue==true)
				{
					lblMessage.Text="";
					sortCriteria = "Ad";
					sortDirection = " ASC";
					BindDataTodgTrafficStats();
				}
			}
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
            // A non-empty "mid" cookie together with an "intPlanType" cookie of "5" sends the
            // request to thankyou.aspx; Response.Redirect ends the response, so the rest does not
            // run.
            if (this.Page.Request.Cookies["mid"] != null && this.Page.Request.Cookies["mid"].Value.Length > 0
                && this.Page.Request.Cookies["intPlanType"] != null && this.Page.Request.Cookies["intPlanType"].Value == "5")
                Response.Redirect("thankyou.aspx?type=trial");
			// On the first request the range defaults to the current month of last year through
			// the current month of this year, so the month lists must hold items with unpadded
			// values such as "3", or setting SelectedValue throws.
			if(!this.Page.IsPostBack)
			{
				BindDataToddlYears();
				lblMessage.Text="";
				sortCriteria = "Ad";
				sortDirection = " ASC";
				ddlFMonth.SelectedValue=Convert.ToString(DateTime.Now.Date.Month);
				ddlFYear.SelectedValue=Convert.ToString(DateTime.Now.Date.Year-1);
				ddlTMonth.SelectedValue=Convert.ToString(DateTime.Now.Date.Month);
				ddlTYear.SelectedValue=Convert.ToString(DateTime.Now.Date.Year);
				BindDataTodgTrafficStats();
			}
		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent attaches the grid, button and Load handlers before base.OnInit runs,
		/// so they are in place when the page raises those events.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.ibtnGo.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnGo_Click);
			this.dgTrafficStats.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgTrafficStats_ItemCommand);
			this.dgTrafficStats.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgTrafficStats_SortCommand);
			this.dgTrafficStats.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgTrafficStats_ItemDataBound);
			this.dgChart.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgChart_ItemCommand);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
