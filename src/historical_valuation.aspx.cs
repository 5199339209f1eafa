/*
 * Shows a historical valuation table for vehicles. The user picks year, make, model and condition
 * from lists filled from the database, and the page builds a pivot query with one minimum-price
 * column per recorded month plus the percentage change from the first to the last month. The
 * result is split across three grids that show vehicle identity, monthly prices, and change with
 * rank. The grids must share a page index so their rows line up. Session holds the month headers
 * and one chosen row so a chart window can draw it. A "type=HVT" query value hides the ad-posting
 * panels, and an "aid" value preselects the lists from an existing ad and runs the query at once.
 */
namespace Classic {
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	
	public partial class historical_valuation : System.Web.UI.Page {
		/// <summary>
		/// The three grids show slices of the same result rows: grid 1 has year, make and model,
		/// grid 2 has one column per month, and grid 3 has the percentage change with rank and
		/// graph.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgQuickValuation1;
		protected System.Web.UI.WebControls.DataGrid dgQuickValuation2;
		protected System.Web.UI.WebControls.DataGrid dgQuickValuation3;
		protected System.Web.UI.WebControls.Panel pnlHVT;
		protected System.Web.UI.WebControls.Label lblMsg;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrCondition;
		protected System.Web.UI.WebControls.DropDownList drpCondition;
		protected System.Web.UI.WebControls.DropDownList drpModel;
		protected System.Web.UI.WebControls.DropDownList drpMake;
		protected System.Web.UI.WebControls.DropDownList drpYears;
		protected System.Web.UI.WebControls.ImageButton ibtnViewResults;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;
		protected System.Web.UI.WebControls.Panel pnlTop;
		protected System.Web.UI.WebControls.Panel pnlPlaceAd;
		protected System.Web.UI.WebControls.Panel pnlStep;
		protected System.Web.UI.WebControls.Panel pnlHVImage;
		/// <summary>
		/// Its height is set from the row count of grid 2 after each bind.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		/// <summary>
		/// Holds the change column of the last result, sorted by descending change, so GetRank can
		/// rank each row while grid 3 binds. It is rebuilt by every GetHVTDetails call and is not
		/// kept across postbacks.
		/// </summary>
		private DataTable dt3;
		
		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e) {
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
		private void InitializeComponent() {
			this.drpMake.SelectedIndexChanged += new System.EventHandler(this.drpMake_SelectedIndexChanged);
			this.ibtnViewResults.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnViewResults_Click);
			this.dgQuickValuation2.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgQuickValuation2_ItemDataBound);
			this.dgQuickValuation3.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgQuickValuation3_ItemCreated);
			this.dgQuickValuation3.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgQuickValuation3_ItemCommand);
			this.dgQuickValuation3.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgQuickValuation3_PageIndexChanged);
			this.dgQuickValuation3.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgQuickValuation3_ItemDataBound);
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		
		/// <summary>
		/// Panel visibility is reset on every request, postbacks included, so it always follows the
		/// current query string.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e) {
			if(Request.QueryString["type"] != null) {
				if(Request.QueryString["type"] == "HVT") {
					this.pnlPlaceAd.Visible = false;
					this.pnlTop.Visible = false;
					this.pnlStep.Visible = false;
					this.ibtnSubmit.Visible = false;
					this.pnlHVImage.Visible = true;
				}
				else {
					this.pnlPlaceAd.Visible = true;
					this.pnlTop.Visible = true;
					this.pnlStep.Visible = true;
					this.ibtnSubmit.Visible = true;
					this.pnlHVImage.Visible = false;
				}
			}
			else {
				this.pnlPlaceAd.Visible = true;
				this.pnlTop.Visible = true;
				this.pnlStep.Visible = true;
				this.ibtnSubmit.Visible = true;
				this.pnlHVImage.Visible = false;
			}		
			
			// List filling and the ad preselection run only on the first request; on postbacks the
			// lists keep their state and the grids are rebound only by the button and paging
			// handlers.
			if(!Page.IsPostBack) {
				lblMsg.Text = "";
				PopulateYears();
				this.GetMakes();
				
				if(Request.QueryString["aid"] != null) {
					clsAdTitle objAd = new clsAdTitle();
					objAd.IntAdTitle = System.Convert.ToInt32(Request.QueryString["aid"].ToString());
					SqlDataReader dr = objAd.AdTitleSelectDifByAdId();
					if(dr.Read()) {
						if(dr["vcYear"] != DBNull.Value) {
							if(drpYears.Items.Contains(new ListItem(dr["vcYear"].ToString()))) {
								// Select by matching text, because the list items are bound from
								// text fields only.
								drpYears.SelectedIndex = drpYears.Items.IndexOf(this.drpYears.Items.FindByText(dr["vcYear"].ToString()));								
							}
						}
						if(dr["vcMake1"] != DBNull.Value) {
							if(drpMake.Items.Contains(new ListItem(dr["vcMake1"].ToString()))) {
								drpMake.SelectedIndex = drpMake.Items.IndexOf(this.drpMake.Items.FindByText(dr["vcMake1"].ToString()));
							}
						}
						// If both make fields match a list entry, the second one wins because it
						// is applied last.
						if(dr["vcMake2"] != DBNull.Value) {
							if(drpMake.Items.Contains(new ListItem(dr["vcMake2"].ToString()))) {
                                drpMake.SelectedIndex = drpMake.Items.IndexOf(this.drpMake.Items.FindByText(dr["vcMake2"].ToString()));
							}
						}
						// Models are reloaded here because the make may have just changed, and the
						// model list must match the make before the model can be selected.
						this.GetModels();
						if(dr["vcModel1"] != DBNull.Value) {
							if(drpModel.Items.Contains(new ListItem(dr["vcModel1"].ToString()))) {
								drpModel.SelectedIndex = drpModel.Items.IndexOf(this.drpModel.Items.FindByText(dr["vcModel1"].ToString()));
							}
						}
						if(dr["vcModel2"] != DBNull.Value) {
							if(drpModel.Items.Contains(new ListItem(dr["vcModel2"].ToString()))) {
								drpModel.SelectedIndex = drpModel.Items.IndexOf(this.drpModel.Items.FindByText(dr["vcModel2"].ToString()));
							}
						}
						dr.Close();
						objAd.dbclose();
						objAd = null;
						this.GetHVTDetails();
					}
				}
			}
		}
		/// <summary>
		/// Every list gets a "Select....." item at index 0, so a SelectedIndex greater than 0
		/// elsewhere means the user picked a real value.
		/// </summary>
		void PopulateYears() {
			clsMake objMake = new clsMake();
			SqlDataReader dr = objMake.GetAllIVYears();
			if(dr.HasRows) {											
				drpYears.DataSource = dr;
				drpYears.DataTextField = "vcYear";				
				drpYears.DataBind();
			}
			objMake.dbclose();
			objMake = null;
			drpYears.Items.Insert(0, new ListItem("Select.....", "0"));						
		}
		void GetMakes() {			
			clsMake objMake = new clsMake();
			SqlDataReader dr = objMake.GetAllIVMakes();			
			if(dr.HasRows) {				
				drpMake.DataSource = dr;
				drpMake.DataTextField = "vcMake";				
				drpMake.DataBind();
			}
			objMake.dbclose();
			objMake = null;
			drpMake.Items.Insert(0, new ListItem("Select.....", "0"));
			// Called right after the makes bind, so the model list starts with only its
			// placeholder until a make is chosen.
			this.GetModels();
		}
		void GetModels() {			
			drpModel.Items.Clear();
			// With no make chosen, no query runs and the list holds only the placeholder.
			if(drpMake.SelectedIndex > 0) {
				clsMake objMake = new clsMake();
				objMake.VcMake = drpMake.SelectedItem.Text;				
				SqlDataReader dr = objMake.GetAllIVModelsforMake();
				if(dr.HasRows) {					
					drpModel.DataSource = dr;
					drpModel.DataTextField = "vcModel";					
					drpModel.DataBind();
				}
				objMake.dbclose();
				objMake = null;
			}
			drpModel.Items.Insert(0, new ListItem("Select.....", "0"));
		}
		void GetHVTDetails() {		
			clsMember objMember = new clsMember();			
			
			if(drpYears.SelectedIndex > 0) {
				objMember.VcYear = drpYears.SelectedItem.Text;
			}
			if(drpMake.SelectedIndex > 0) {
				objMember.VcMake = drpMake.SelectedItem.Text;
			}
			if(drpModel.SelectedIndex > 0) {
				objMember.VcModel = drpModel.SelectedItem.Text;
			}
			SqlDataReader drMonthsFromDB;
			drMonthsFromDB = objMember.GetMonthsForHVT();			//get the months in which the 'eventual selling price' is inserted
			System.Text.StringBuilder sbFormStrQry = new System.Text.StringBuilder();
			sbFormStrQry.Length = 0;
			string str1 = "";
			string str2 = "";
			bool blnFirstMonth = true;
			// The condition is used as a column name in the pivot, so a missing choice falls back
			// to the "Good" column.
			string strCondition = "Good";									//initializing the condition with 'Good'
			if(drpCondition.SelectedIndex > 0) {
				strCondition = drpCondition.SelectedItem.Text;		
			}
			// Bracket-quotes the column name and doubles any closing bracket inside it so the name
			// cannot end the identifier early.
			strCondition = "[" + strCondition.Replace("]", "]]") + "]";

			while (drMonthsFromDB != null && drMonthsFromDB.Read()) {
				// Each month adds a column named month name plus year, for example 'January2020',
				// holding the lowest price of the chosen condition among rows whose evaluation
				// date falls in that month.
				sbFormStrQry.Append(@"'" + drMonthsFromDB["MONTHNAME"].ToString() + drMonthsFromDB["YEAR"].ToString() + @"' = min( CASE datename(mm, dtEvalDate)+datename(yy, dtEvalDate) WHEN '" + drMonthsFromDB["MONTHNAME"].ToString() + drMonthsFromDB["YEAR"].ToString() + @"' THEN " + strCondition + @" END), ");	
						//form the select string
				if(blnFirstMonth) {
					str1 = @"min( CASE datename(mm, dtEvalDate)+datename(yy, dtEvalDate) WHEN '" + drMonthsFromDB["MONTHNAME"].ToString() + drMonthsFromDB["YEAR"].ToString() + @"' THEN " + strCondition + " END)";
							//this is used in some formula
					blnFirstMonth = false;
				}
				else {
					// Overwritten on every later month, so after the loop str2 holds the
					// expression for the last month read and str1 for the first.
					str2 = @"min( CASE datename(mm, dtEvalDate)+datename(yy, dtEvalDate) WHEN '" + drMonthsFromDB["MONTHNAME"].ToString() + drMonthsFromDB["YEAR"].ToString() + @"' THEN " + strCondition + " END)";
							//this is used in some formula
				}
			}			
			if(sbFormStrQry.Length > 0) {	//if Select string was formed
				// Per is the change from the first to the last month in percent; for a first price
				// of 10000 and a last of 9000 it is (9000 - 10000) * 100 / 10000 = -10.
				sbFormStrQry.Append("(" + str2 + " - " + str1 + ")*100/" + str1 + " AS Per ");		
				//frame the Select string
				sbFormStrQry.Insert(0, "SELECT vcYear, vcMake, vcModel, ");
				sbFormStrQry.Append(" from MytblHVTView");
				string strWhere = "";
				if(objMember.VcYear != null) {
					strWhere = "vcYear='" + objMember.VcYear.Replace("'", "''") + "'";
				}
				if(objMember.VcMake != null) {
					if(strWhere != "") {
						strWhere = strWhere + " and vcMake='" + objMember.VcMake.Replace("'", "''") + "'";
					}
					else {
						strWhere = strWhere + " vcMake='" + objMember.VcMake.Replace("'", "''") + "'";
					}
				}
				if(objMember.VcModel != null) {
					if(strWhere != "") {
						strWhere = strWhere + " and vcModel='" + objMember.VcModel.Replace("'", "''") + "'";
					}
					else {
						strWhere = strWhere + " vcModel='" + objMember.VcModel.Replace("'", "''") + "'";
					}
				}
				if(strWhere != "") {
					strWhere = " WHERE " + strWhere;
					sbFormStrQry.Append(strWhere);
				}
				// Sorting by Per descending is required by GetRank, which stops counting at the
				// first smaller value.
				sbFormStrQry.Append(" GROUP BY vcYear, vcMake, vcModel ORDER BY Per DESC");
				objMember.StrQuery = sbFormStrQry.ToString();

				DataSet dsHVTDetails;
				dsHVTDetails = objMember.GetHVTDetails();
				// The returned data set is read only when IntSuccess is 0; any other value is
				// shown as no records.
				if(objMember.IntSuccess == 0) {
					DataTable dt1 = new DataTable();
					DataTable dt2 = new DataTable();
					dt3 = new DataTable();
					if(dsHVTDetails.Tables[0].Rows.Count == 0) {
						lblMsg.Text = "No Records Found.";
					}
					else if(dsHVTDetails.Tables[0].Rows.Count > 0) {
						pnlHVT.Visible = true;				
						//create the datatable
						for(int i = 0;i< dsHVTDetails.Tables[0].Columns.Count; i++) {
							if(i < 3) {																	//make
								dt1.Columns.Add(dsHVTDetails.Tables[0].Columns[i].ColumnName);
							}
							else if(i == dsHVTDetails.Tables[0].Columns.Count - 1) {					//precentage
								dt3.Columns.Add(dsHVTDetails.Tables[0].Columns[i].ColumnName);
							}
							else {																		//months
								dt2.Columns.Add(dsHVTDetails.Tables[0].Columns[i].ColumnName);
							}
						}
						// Rank and Graph start empty; Rank is filled per row in grid 3's
						// ItemDataBound, where GetRank reads dt3.
						dt3.Columns.Add("Rank");
						dt3.Columns.Add("Graph");

						foreach(DataRow dtRow in dsHVTDetails.Tables[0].Rows) {
							int x = 0;
							int y = 0;
							int z = 0;
							DataRow dtRow1 = dt1.NewRow();
							DataRow dtRow2 = dt2.NewRow();
							DataRow dtRow3 = dt3.NewRow();
							for(int i = 0;i < dsHVTDetails.Tables[0].Columns.Count; i++) {
								if(i < 3) {														//make
									dtRow1[x] = dtRow[i];
									x++;
								}
								else if(i ==  dsHVTDetails.Tables[0].Columns.Count - 1) {		//precentage
									dtRow3[z] = dtRow[i];
									z++;
								}
								else {															//months
									dtRow2[y] = dtRow[i];
									y++;
								}
							}
							dt1.Rows.Add(dtRow1);
							dt2.Rows.Add(dtRow2);
							dt3.Rows.Add(dtRow3);
						}
						this.dgQuickValuation1.DataSource = dt1;
						this.dgQuickValuation1.DataBind();
					
						this.dgQuickValuation2.DataSource = dt2;
						this.dgQuickValuation2.DataBind();
					
						this.dgQuickValuation3.DataSource = dt3;
						this.dgQuickValuation3.DataBind();

						// Gives 30 per data row plus 35 for the header, so 10 rows give a height
						// of 335.
						Div1.Style.Add("Height",Convert.ToString(((dgQuickValuation2.Items.Count * 30) + 35)));
					}					
				}
				else {
					lblMsg.Text = "No Records Found.";
				}
				objMember.dbclose();
				objMember = null;
			}
			else {
				lblMsg.Text = "No Records Found.";
				pnlHVT.Visible = false;
				objMember.dbclose();
				objMember = null;
			}
		}
		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
			// Passes the plan value from the current query string on to the next posting step.
			Response.Redirect("post_ad_vehicle_info.aspx?plan=" + Request.QueryString["plan"].ToString());	
		}
		/// <summary>
		/// The header pass stores the month headers in session so the chart command can rebuild
		/// them later. Empty data cells render as "&amp;nbsp;" and are shown as 0.
		/// </summary>
		private void dgQuickValuation2_ItemDataBound(object sender, DataGridItemEventArgs e) {
            if(e.Item.ItemType == ListItemType.Header) {
				DataTable dtChartHeader = new DataTable();
				foreach(TableCell tc in e.Item.Cells) {
					dtChartHeader.Columns.Add(tc.Text);
				}
				Session["dtChartHeader"] = dtChartHeader;
			}
			else if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem) {
				foreach(TableCell tc in e.Item.Cells) {
					if(tc.Text == "&nbsp;") {
						tc.Text = "0";
					}
				}
			}

			
		}

		/// <summary>
		/// Blanks every header cell of grid 3 as it is created.
		/// </summary>
		private void dgQuickValuation3_ItemCreated(object sender, DataGridItemEventArgs e) {
			if(e.Item.ItemType == ListItemType.Header) {
				foreach(TableCell tc in e.Item.Cells) {
					tc.Text = "&nbsp;";
				}
			}
		}

		/// <summary>
		/// The change label is cut to at most two decimals and given a percent sign. Its rank is
		/// computed from that same cut value.
		/// </summary>
		private void dgQuickValuation3_ItemDataBound(object sender, DataGridItemEventArgs e) {
			if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem) {
				string val = TrimPercentage(((Label)(e.Item.FindControl("lblChange"))).Text);
				((Label)(e.Item.FindControl("lblChange"))).Text = val + "%";
				((Label)(e.Item.FindControl("lblRank"))).Text = GetRank(float.Parse(val)).ToString();
			}															
		}

		/// <summary>
		/// All three grids move to the same page so row i of each grid still describes the same
		/// vehicle, and then the query is run again to rebind them.
		/// </summary>
		private void dgQuickValuation3_PageIndexChanged(object source, DataGridPageChangedEventArgs e) {
			dgQuickValuation1.CurrentPageIndex = e.NewPageIndex;
			dgQuickValuation2.CurrentPageIndex = e.NewPageIndex;
			dgQuickValuation3.CurrentPageIndex = e.NewPageIndex;
			this.GetHVTDetails();
		}

		private void ibtnViewResults_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
			if(Page.IsValid) {
				// A new search starts every grid at the first page for the same reason paging
				// keeps them together.
				this.dgQuickValuation1.CurrentPageIndex = 0;
				this.dgQuickValuation2.CurrentPageIndex = 0;
				this.dgQuickValuation3.CurrentPageIndex = 0;
				this.lblMsg.Text = "";
				this.GetHVTDetails();
			}
		}

		private void drpMake_SelectedIndexChanged(object sender, System.EventArgs e) {
			this.GetModels();
		}
		/// <summary>
		/// Cuts the decimal part to at most two digits without rounding: "12.3456" gives "12.34",
		/// "7" stays "7", and an empty value gives "0".
		/// </summary>
		private string TrimPercentage(string val) {
			if(val == "" ) {
				return "0";
			}
			if(val.IndexOf(".") != -1) {
				string trimVal = val.Substring(val.IndexOf("."));
				trimVal = trimVal.Substring(0,(3 < trimVal.Length ? 3 : trimVal.Length));
				val = val.Substring(0,val.IndexOf("."));
				return (val + trimVal);
			}
			else {
				return val;
			}
		}
		/// <summary>
		/// Counts rows from the top of dt3 while their cut change is at least val. Because dt3 is
		/// sorted descending, tied values share the same rank: for 12.5, 8, 8, 3 the value 8 gets
		/// rank 3. Ranks count over all result rows, not just the shown page.
		/// </summary>
		int GetRank(float val) {
			int rank = 0;
			foreach(DataRow dr in this.dt3.Rows) {
				if(float.Parse(TrimPercentage(dr["Per"].ToString())) >= val) {
					rank++;
				}
				else {
					break;
				}
			}
			return rank;
		}

		/// <summary>
		/// Builds a one-row table for the chart from the month headers in session and the month
		/// cells of grid 2 at the clicked row index. The title is built from grid 1's year, make
		/// and model cells. This relies on the grids being paged together. Nothing happens if the
		/// header table is no longer in session.
		/// </summary>
		private void dgQuickValuation3_ItemCommand(object source, DataGridCommandEventArgs e) {
			if(e.CommandName == "Chart") {
				if(Session["dtChartHeader"] != null) {	//if Session is not expired					
					DataTable dtChart1 = (DataTable)Session["dtChartHeader"];
					DataTable dtChart2 = new DataTable();
					foreach(DataColumn dc in dtChart1.Columns) {
						dtChart2.Columns.Add(dc.ColumnName);
					}
					DataRow drChart = dtChart2.NewRow();
					int count;
					for(count = 0; count < dtChart2.Columns.Count; count++) {						
						drChart[count] =((TableRow)dgQuickValuation2.Items[e.Item.ItemIndex]).Cells[count].Text;						
					}					
					string chartTitle = ((TableRow)dgQuickValuation1.Items[e.Item.ItemIndex]).Cells[0].Text;
					chartTitle += " " + ((TableRow)dgQuickValuation1.Items[e.Item.ItemIndex]).Cells[1].Text;
					chartTitle += " " + ((TableRow)dgQuickValuation1.Items[e.Item.ItemIndex]).Cells[2].Text;
					dtChart2.Rows.Add(drChart);
					Session["dtChart"] = dtChart2;
					string str2 = "<script language=\"javascript\">";
					// The title is URL-encoded and any apostrophe becomes %27 so it cannot end the
					// JavaScript string literal.
					str2 += "openWinchart('chart.aspx?title=" + HttpUtility.UrlEncode(chartTitle).Replace("'", "%27") + "')";
					str2 += "</script>";
					// The script block is registered once per request under the key "chart".
					if (!Page.IsClientScriptBlockRegistered("chart")) {
						RegisterClientScriptBlock("chart", str2);
					}
				}
			}
		}
}
}
