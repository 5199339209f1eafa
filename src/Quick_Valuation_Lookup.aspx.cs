/*
 * Builds and shows a month-by-month valuation table for the vehicle filters held in session: year,
 * make, model, date range and vehicle condition. GetHVTDetails first asks clsMember for the list
 * of months, then builds one pivot SQL query with a column per month plus a percentage-change
 * column "Per", runs it and splits the result across three side-by-side grids by column position.
 * All three grids are bound together and matched by row index, so paging either grid resets all
 * three and runs the query again. Grid 3's Add command writes the row to the member's portfolio,
 * and its Chart command reads Session["dtChartHeader"], which grid 2 stores while binding. The
 * sort column and order live in ViewState and are set on first load before the first query.
 */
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



namespace Classic
{
	public class Quick_Valuation_Lookup : System.Web.UI.Page
	{
		/// <summary>
		/// Grid 1 shows year, make and model; grid 2 shows one formatted value per month; grid 3
		/// shows the change column and action columns, with rows aligned by index.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgQuickValuation1;
		protected System.Web.UI.WebControls.DataGrid dgQuickValuation2;
		protected System.Web.UI.WebControls.DataGrid dgQuickValuation3;
		protected System.Web.UI.WebControls.ImageButton ibtnBack;
		protected System.Web.UI.WebControls.Label lblCopyRight;
		protected System.Web.UI.WebControls.Label lblMsg;
		/// <summary>
		/// Its height is set from grid 2's row count so the scrolling area fits the rows.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.WebControls.Panel pnlQuickValuation;
		protected System.Web.UI.WebControls.PlaceHolder Toppart_members2;		
	

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgQuickValuation1.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler (this.dgQuickValuation1_ItemCreated);
			this.dgQuickValuation1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler (this.dgQuickValuation1_PageIndexChanged);
			this.dgQuickValuation1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler (this.dgQuickValuation1_ItemDataBound);
			this.dgQuickValuation2.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler (this.dgQuickValuation2_ItemDataBound);
			this.dgQuickValuation3.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler (this.dgQuickValuation3_ItemCreated);
			this.dgQuickValuation3.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler (this.dgQuickValuation3_ItemCommand);
			this.dgQuickValuation3.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler (this.dgQuickValuation3_PageIndexChanged);
			this.dgQuickValuation3.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler (this.dgQuickValuation3_ItemDataBound);
			this.ibtnBack.Click += new System.Web.UI.ImageClickEventHandler (this.ibtnBack_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{			
			// Grids are bound only on the first request; on postback they keep their rows through
			// view state until a paging event rebinds them.
			if (!Page.IsPostBack)
			{
				if (Request.Cookies["mid"] != null && Request.Cookies["cUserType"] != null)
				{
					// GetHVTDetails reads both keys with ToString and splices them into ORDER BY,
					// so they must be set before it runs; "Per" is the alias of the
					// percentage-change column.
					ViewState["QV_SortTRCol"]="Per";
					ViewState["QV_SortOrder"]="Desc";
					GetHVTDetails();
					clsMember member = new clsMember();
					member.IntMemberId = int.Parse(Request.Cookies["mid"].Value);
					member.VcCountFor = "Quick Valuation Lookup";
					member.DtDate=DateTime.Now;
					// Records one page hit for the member id in the cookie; int.Parse throws if
					// the cookie value is not an integer.
					member.HVTHitInsert();
					member.dbclose();
					member = null;
				}
			}		
			// The header control is loaded on every request, postbacks included, because
			// dynamically added controls are not recreated by themselves; any user type other than
			// "member" gets the dealer header.
			if (Request.Cookies["cUserType"] != null && Request.Cookies["cUserType"].Value == "member")
			{
				Control ctrlToploginInfo=LoadControl("Controls/toppart_members.ascx");
				Toppart_members2.Controls.Add(ctrlToploginInfo);
			}
			else
			{
				Control ctrlToploginInfo=LoadControl("Controls/toppart_dealers.ascx");
				Toppart_members2.Controls.Add(ctrlToploginInfo);
			}
		}
		  
		
		/// <summary>
		/// Each session filter is optional; an absent one leaves the clsMember property at its
		/// default, and that default later keeps the filter out of the WHERE clause.
		/// </summary>
		private void GetHVTDetails()
		{
			clsMember clsmember=new clsMember();
			if(Session["year"]!=null)
				clsmember.VcYear=Session["year"].ToString();
			if(Session["make"]!=null)
			clsmember.VcMake=Session["make"].ToString();			
			if(Session["model"]!=null)
			clsmember.VcModel=Session["model"].ToString();			
			if(Session["dtFrom"]!=null)
			clsmember.DtFrom=DateTime.Parse(Session["dtFrom"].ToString());
			if(Session["dtTo"]!=null)
			clsmember.DtTo=DateTime.Parse(Session["dtTo"].ToString());			

			SqlDataReader drReader=clsmember.GetHVTMonths();
			StringBuilder sbMonths=new StringBuilder();
			sbMonths.Length=0;
			string vehicleVal="";
						
			// The condition value is used as a column name inside the pivot, so it is
			// bracket-quoted rather than string-quoted; without it vehicleVal stays empty.
			if(Session["vehicleCond"]!=null)
				vehicleVal=SqlQuoteIdentifier(Session["vehicleCond"].ToString());

			string strHeader="";
			string strMonths="";
			while(drReader!=null && drReader.Read())
			{
				// strHeader is prepended and strMonths appended, so for months read as A then B
				// they become ", B, A" and ", A, B". COALESCE over them picks the last-read and
				// first-read months that have a value, so Per = (last - first) * 100 / first;
				// first 10000 and last 11000 gives 10.
				strHeader=", "+drReader["MONTHNAME"].ToString().Substring(0,3).ToString()+ drReader["YEAR"].ToString() + strHeader;
				// Each month column takes the minimum condition value among rows whose dtEvalDate
				// month name and year match, aliased by the three-letter month plus year; a
				// minimum of 0 becomes null so COALESCE skips that month.
				sbMonths.Append("'"+ drReader["MONTHNAME"].ToString().Substring(0,3) + 
					drReader["YEAR"] + 
					"' = CASE WHEN( min( CASE datename(mm, dtEvalDate)+datename(yy, dtEvalDate) WHEN '" +
					drReader["MONTHNAME"].ToString()+drReader["YEAR"]+
					"' THEN " +
					vehicleVal +
					" END)=0) " +
					"THEN null " +
					"ELSE min( CASE datename(mm, dtEvalDate)+datename(yy, dtEvalDate) WHEN '" +
					drReader["MONTHNAME"].ToString()+drReader["YEAR"] +
					"' THEN " +
					vehicleVal +
					" END) END, ");
				strMonths=strMonths+", "+ drReader["MONTHNAME"].ToString().Substring(0,3)+ drReader["YEAR"];				
			}

			
			// Trim(',') strips only the leading comma and leaves a leading space, which the SQL
			// ignores.
			strHeader=strHeader.Trim(',');
			strMonths=strMonths.Trim(',');
			if(sbMonths.Length>0)
			{
				// The list ends in ", "; removing one character at Length-2 drops the comma and
				// keeps the space before " from".
				sbMonths=sbMonths.Remove(sbMonths.Length-2,1);		
				string NM="";
				// Dealers see only the top 50 rows of the inner grouped query; other users get
				// every row.
				if(Request.Cookies["cUserType"].Value.ToString()=="dealer")
					NM="Select *,(COALESCE("+strHeader.ToString() + ")-COALESCE(" + strMonths.ToString() + "))*100/COALESCE(" + strMonths.ToString() + ") As Per from (SELECT top 50 vcYear, vcMake, vcModel, ";
				else
					NM="Select *,(COALESCE("+strHeader.ToString() + ")-COALESCE(" + strMonths.ToString() + "))*100/COALESCE(" + strMonths.ToString() + ") As Per from (SELECT vcYear, vcMake, vcModel, ";					
				sbMonths.Insert(0,NM);
				sbMonths.Append(" from MytblHVTView");					
				// Filters present are joined with "and". Year, make and model are placed in quoted
				// literals after SqlEscape doubles their quotes.
				string strWhere="";
				if(clsmember.VcYear!=null) 
					strWhere="vcYear='"+SqlEscape(clsmember.VcYear)+"'";
				if(clsmember.VcMake!=null)
					if(strWhere!="") strWhere=strWhere+" and vcMake='"+SqlEscape(clsmember.VcMake)+"'";
					else strWhere=" vcMake='"+SqlEscape(clsmember.VcMake)+"'";
				if(clsmember.VcModel!=null)
					if(strWhere!="")  strWhere=strWhere+" and vcModel='"+SqlEscape(clsmember.VcModel)+"'";
				else strWhere=" vcModel='"+SqlEscape(clsmember.VcModel)+"'";
				// A DateTime never assigned has year 1, so the range applies only when dtFrom came
				// from session; both branches give an inclusive range, with dates written by
				// DateTime's culture-dependent ToString.
				if(clsmember.DtFrom.Date.Year!=1)  
				if(strWhere!="") strWhere=strWhere + " and CAST(dtEdate AS DATETIME) between '"+clsmember.DtFrom+"' and '"+clsmember.DtTo+"'";
				else strWhere=" CAST(dtEdate AS DATETIME)  >= '" + clsmember.DtFrom + "' and CAST(dtEdate AS DATETIME)  <='"+ clsmember.DtTo+"'";	
				if(strWhere!="")
				{	
					strWhere=" WHERE "+strWhere;
					sbMonths.Append(strWhere);
				}
				sbMonths.Append(" GROUP BY vcYear, vcMake, vcModel ) X");					
				string strOrder="";				
				// ORDER BY sits outside the derived table X, so it can use the Per alias.
				strOrder = strOrder +" ORDER BY "+ViewState["QV_SortTRCol"].ToString()+" "+ViewState["QV_SortOrder"].ToString();
				sbMonths.Append(strOrder);					
				clsmember.StrQuery=sbMonths.ToString();
				DataSet dsHVTlook=clsmember.GetHVTDetails();				
				// An IntSuccess of 0 counts as success; any other value is shown to the user as no
				// records.
				if(clsmember.IntSuccess==0)
				{
					DataTable dtDiscribe=new DataTable();
					DataTable dtTransaction=new DataTable();
					DataTable dtHitsLook=new DataTable();
					if(dsHVTlook.Tables[0].Rows.Count==0)
					{
						lblMsg.Text = "No Records Found.";
						lblCopyRight.Visible=false;
					}
					else if(dsHVTlook.Tables[0].Rows.Count>0)
					{
						pnlQuickValuation.Visible =true;
						//code to split data table into 3 on column basics
						for (int intColumns=0;intColumns<dsHVTlook.Tables[0].Columns.Count;intColumns++)
						{
							if(intColumns<3)
								dtDiscribe.Columns.Add(dsHVTlook.Tables[0].Columns[intColumns].ColumnName);							
							else if(intColumns==dsHVTlook.Tables[0].Columns.Count-1)
							{
								dtHitsLook.Columns.Add(dsHVTlook.Tables[0].Columns[intColumns].ColumnName);							
							}
							else
							{
								string strMonth=dsHVTlook.Tables[0].Columns[intColumns].ColumnName.ToString();
								strMonth=strMonth.Substring(0,3)+" "+strMonth.Substring(3,4);
								dtTransaction.Columns.Add(strMonth.ToString());
							}														
						}						
						// Rank, Portfolio and Graph are added empty; only the first column of
						// dtHitsLook gets a value below.
						if(Request.Cookies["cUserType"].Value.ToString()=="dealer")
							dtHitsLook.Columns.Add("Rank");
						dtHitsLook.Columns.Add("Portfolio");
						dtHitsLook.Columns.Add("Graph");
						foreach (DataRow drDescribe in dsHVTlook.Tables[0].Rows)
						{													
							int intRows=0;
							int intRows2=0;
							int intRows3=0;
							DataRow drPopulateDescribe=dtDiscribe.NewRow();
							DataRow drPopulateTrasaction=dtTransaction.NewRow();
							DataRow drPopulateHitsLook=dtHitsLook.NewRow();
							// Each source value goes to the table chosen by the same position rule
							// used for the columns; the three counters track the next free column
							// in each target row.
							for (int intColumns=0;intColumns<dsHVTlook.Tables[0].Columns.Count;intColumns++)
							{
								if(intColumns<3)
								{
									drPopulateDescribe[intRows]=drDescribe[intColumns];
									intRows=intRows+1;
								}
								else if(intColumns==dsHVTlook.Tables[0].Columns.Count-1)
								{
									drPopulateHitsLook[intRows3]=drDescribe[intColumns];
									intRows3=intRows3+1;		
								}
								else
								{									
									try
									{
										// Month values become whole-dollar text, for example
										// 12345.6 gives "$12,346". Values that cannot be
										// converted, such as DBNull, are copied as they are, and
										// grid 2 then shows their empty cells as "$0".
										drPopulateTrasaction[intRows2] = Convert.ToDouble(drDescribe[intColumns]).ToString("$#,##0");
										intRows2=intRows2+1;
									}
									catch
									{
										drPopulateTrasaction[intRows2] = drDescribe[intColumns];
										intRows2=intRows2+1;
									}
								}														
							}							
							dtDiscribe.Rows.Add(drPopulateDescribe);
							dtTransaction.Rows.Add(drPopulateTrasaction);
							dtHitsLook.Rows.Add(drPopulateHitsLook);
						}
						dgQuickValuation1.DataSource = dtDiscribe;
						dgQuickValuation1.DataBind();					
						dgQuickValuation1.Columns[0].ItemStyle.Width = 30;
						dgQuickValuation1.Columns[1].ItemStyle.Width = 60;
						// Setting Columns[3] expects grid 1's markup to define at least four
						// columns.
						dgQuickValuation1.Columns[3].ItemStyle.Width = 50;
						
						dgQuickValuation2.DataSource = dtTransaction;
						dgQuickValuation2.DataBind();
						
						dgQuickValuation3.DataSource = dtHitsLook;
						dgQuickValuation3.DataBind();
					
			
						// Allows 31 units per row plus 45, so 10 rows gives "355"; the style value
						// has no unit.
						Div1.Style.Add("Height",Convert.ToString(dgQuickValuation2.Items.Count*31+45)); 
					}
				}
				else
				{
					lblMsg.Text = "No Records Found.";
					lblCopyRight.Visible=false;
				}
				clsmember.dbclose();
				clsmember=null;
			}
			else
			{		
				// No months came back, so the whole panel is hidden rather than only the message
				// being shown.
				lblMsg.Text = "No Records Found.";
				lblCopyRight.Visible=false;
				pnlQuickValuation.Visible =false;
				clsmember.dbclose();
				clsmember=null;				
			}	
		}

		/// <summary>
		/// Doubles single quotes for use inside a quoted SQL literal, so Land's becomes Land''s;
		/// null is returned unchanged.
		/// </summary>
		private string SqlEscape(string val)
		{
			if (val == null)
				return val;
			return val.Replace("'", "''");
		}

		/// <summary>
		/// Wraps the value in brackets and doubles any closing bracket, so a]b becomes [a]]b].
		/// </summary>
		private string SqlQuoteIdentifier(string val)
		{
			if (val == null)
				return val;
			return "[" + val.Replace("]", "]]") + "]";
		}

		private void dgQuickValuation1_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{		
			if(e.Item.ItemType==ListItemType.Header)
			{
				e.Item.Cells[0].Text="Year";
				e.Item.Cells[1].Text="Make";
				e.Item.Cells[1].Width=50;
				e.Item.Cells[2].Text="Model";
			}
		}		

		private void dgQuickValuation1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem)
			{
				Label lblQVSubtract = (Label)e.Item.FindControl("lblQVCond");
				string  strSubHitCount = TrimPercentage(lblQVSubtract.Text);
				((Label)e.Item.FindControl("lblQVCond")).Text=(String)Session["vehicleCond"].ToString();
				
			}
		}		
		/// <summary>
		/// All three page indexes move together and GetHVTDetails rebinds every grid, so rows stay
		/// aligned by index for ItemCommand.
		/// </summary>
		private void dgQuickValuation1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgQuickValuation1.CurrentPageIndex = e.NewPageIndex;
			dgQuickValuation2.CurrentPageIndex = e.NewPageIndex;
			dgQuickValuation3.CurrentPageIndex = e.NewPageIndex;
			GetHVTDetails();				
		}

		private void dgQuickValuation2_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// The header texts of grid 2 are the display month names, and they become the column
			// names of the table that the Chart command rebuilds from session.
			if(e.Item.ItemType==ListItemType.Header)
			{
				DataTable dtChartHeader=new DataTable();
				foreach(TableCell drHeaderheader in e.Item.Cells)
				{
					drHeaderheader.Wrap=false;
					dtChartHeader.Columns.Add(drHeaderheader.Text);
				}
				Session["dtChartHeader"] = dtChartHeader;
			}
			else if(e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem)
			{				
				foreach(TableCell drHeaderheader in e.Item.Cells)	
				{
					// Empty cells render as "&nbsp;" and are shown as "$0".
					if(drHeaderheader.Text=="&nbsp;")
						drHeaderheader.Text = "$0" ;
				}
			}
		}

		private void dgQuickValuation3_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.Header)
			{
				foreach(TableCell drHeaderheader in e.Item.Cells)	
				{
					 // Grid 3's header cells are blanked.
					 drHeaderheader.Text ="&nbsp;";
				}
			}
		}

		private void dgQuickValuation3_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if(e.CommandName=="Add")
			{
				// Grid 3's row index selects the matching row in grids 1 and 2, which depends on
				// all three grids holding the same page of rows.
				DataGridItem dgHvtDescribe = dgQuickValuation1.Items[e.Item.ItemIndex];
				DataGridItemCollection itemcollection =dgQuickValuation1.Items;
				int intTotalCol =dgHvtDescribe.Cells.Count;
				string strYear =dgHvtDescribe.Cells[0].Text;

				clsMember  clsmemberClass = new clsMember();				
				clsmemberClass.IntMemberId = int.Parse(Request.Cookies["mid"].Value);
				clsmemberClass.VcYear=dgHvtDescribe.Cells[0].Text;
				clsmemberClass.VcMake=dgHvtDescribe.Cells[1].Text;				
				clsmemberClass.VcModel=dgHvtDescribe.Cells[2].Text;				
				clsmemberClass.VcMessage=Session["vehicleCond"].ToString();			
				if(Session["dtFrom"]!=null)
					clsmemberClass.DtFrom=DateTime.Parse(Session["dtFrom"].ToString());
				if(Session["dtTo"]!=null)
					clsmemberClass.DtTo=DateTime.Parse(Session["dtTo"].ToString());			
				int Msg=0;				 
				Msg=clsmemberClass.HVTPorfolioInsert();				
				// HVTPorfolioInsert returns -1 when the ten-vehicle limit is reached; any value
				// below -1 is treated as an error whose text is in VcErrorMsg.
				if(Msg>-1)
				{
					lblMsg.Text = "Valuation Portfolio Added Successfully.";
					clsmemberClass.dbclose();
					clsmemberClass=null;
				}
				else if(Msg==-1)
				{
					lblMsg.Text = "You can add only 10 Vehicles information to your valuation portfolio.";
					clsmemberClass.dbclose();
					clsmemberClass=null;
				}
				else
				{
					lblMsg.Text = clsmemberClass.VcErrorMsg;
					clsmemberClass.dbclose();
					clsmemberClass=null;
				}				
			}
			else if(e.CommandName=="Chart")
			{
				if(Session["dtChartHeader"]!=null)
				{
					DataTable dtChartHeader=(System.Data.DataTable)Session["dtChartHeader"];							
					DataTable dtChart = new DataTable();									
					foreach(DataColumn drHeaderheader in dtChartHeader.Columns)
					{
						dtChart.Columns.Add(drHeaderheader.ColumnName);
					}
					DataRow drChartRow = dtChart.NewRow();
					// The one-row chart table takes grid 2's cell texts in header order, with the
					// column names taken from the saved headers.
					for (int intColumns=0;intColumns<dtChart.Columns.Count;intColumns++)
					{								
						drChartRow[intColumns]=dgQuickValuation2.Items[e.Item.ItemIndex].Cells[intColumns].Text;					
					}
					
					string strvehicleType = dgQuickValuation1.Items[e.Item.ItemIndex].Cells[0].Text+" " + dgQuickValuation1.Items[e.Item.ItemIndex].Cells[1].Text+" "+dgQuickValuation1.Items[e.Item.ItemIndex].Cells[2].Text;

					DataGridItem dgHvtDescribe = dgQuickValuation1.Items[e.Item.ItemIndex];
					DataGridItem dgHvtTransaction = dgQuickValuation2.Items[e.Item.ItemIndex];
					DataGridItem dgHvtHitsLook=dgQuickValuation3.Items[e.Item.ItemIndex];
					
					DataTable dtChartHeaderData=new DataTable();
					dtChartHeaderData=(System.Data.DataTable)Session["dtChartHeader"];

					// Builds the pipe-delimited string year|make|model|condition|first month|last
					// month|first value|last value|change|, which is stored in
					// Session["ChartValues"].
					string strvehicleInfo="";
					strvehicleInfo=strvehicleInfo+dgHvtDescribe.Cells[0].Text.Trim()+"|";
					strvehicleInfo=strvehicleInfo+dgHvtDescribe.Cells[1].Text.Trim()+"|";
					strvehicleInfo=strvehicleInfo+dgHvtDescribe.Cells[2].Text.Trim()+"|";
					strvehicleInfo=strvehicleInfo+Session["vehicleCond"].ToString();
					strvehicleInfo=strvehicleInfo+"|";
					strvehicleInfo=strvehicleInfo+dtChartHeaderData.Columns[0].ToString()+"|";
					strvehicleInfo=strvehicleInfo+dtChartHeaderData.Columns[dtChartHeaderData.Columns.Count - 1].ToString()+"|";
					strvehicleInfo=strvehicleInfo+dgHvtTransaction.Cells[0].Text.Trim()+"|"; 
					strvehicleInfo=strvehicleInfo+dgHvtTransaction.Cells[dgHvtTransaction.Cells.Count-1].Text.Trim()+"|";
										
					try
					{
						// The change is rounded to two places, so "12.3456" gives 12.35; text that
						// cannot be parsed gives 0.
						strvehicleInfo=strvehicleInfo+Math.Round(Convert.ToDouble(dgHvtHitsLook.Cells[0].Text.Trim()), 2).ToString()+"|";
					}
					catch (Exception)
					{
						strvehicleInfo=strvehicleInfo+0+"|";
						
					}	
					Session["ChartValues"]="";
					Session["ChartValues"]=strvehicleInfo;

					dtChart.Rows.Add(drChartRow);
					Session["dtChart"] = dtChart;

					#region "Java code for opening <chart.aspx?title=strvehicleType>"
							string srtVal = "<script language=\"javascript\">";
							// The title is URL-encoded and apostrophes become %27 so they cannot
							// end the single-quoted JavaScript string; the script calls an
							// openWinchart function on the client.
							srtVal = srtVal + "openWinchart('chart.aspx?title="+ HttpUtility.UrlEncode(strvehicleType).Replace("'", "%27")+"')" +"</script>";
							
							// The key "chart" makes the block register at most once per request.
							if (!IsClientScriptBlockRegistered("chart"))
								RegisterClientScriptBlock("chart", srtVal);
					#endregion		
				}
			}
		}

		private void dgQuickValuation3_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem)
			{
				Label lblSubtract = (Label)e.Item.FindControl("lblChange");
				// Cuts the change to at most two decimals and adds a percent sign.
				string  strSubHitCount =TrimPercentage(lblSubtract.Text);
				((Label)e.Item.FindControl("lblChange")).Text = strSubHitCount + "%";				
			}
		}

		private void dgQuickValuation3_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgQuickValuation1.CurrentPageIndex = e.NewPageIndex;
			dgQuickValuation2.CurrentPageIndex = e.NewPageIndex;
			dgQuickValuation3.CurrentPageIndex = e.NewPageIndex;
			GetHVTDetails();			
		}

		/// <summary>
		/// Keeps the dot and at most two digits after it by cutting, not rounding: "12.3456" gives
		/// "12.34", "7.5" stays "7.5", "8" stays "8", and an empty string gives "0".
		/// </summary>
		private string TrimPercentage(string val)
		{
			if (val == "")
				return "0";
			else if (val.IndexOf(".") != -1)
			{
				String strTrim = val.Substring(val.IndexOf("."));
				strTrim = strTrim.Substring(0, 3 < strTrim.Length ? 3 : strTrim.Length);
				val = val.Substring(0, val.IndexOf("."));

				return val + strTrim;
			}
			else
				return val;
		}

		private void ibtnBack_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Any user type other than "dealer" returns to the members page.
			if(Request.Cookies["cUserType"].Value.ToString()=="dealer")//If condition added as for dealer the original page is saved under dealers.
				Response.Redirect("dealers_inventory_valuation_guide.aspx");		
			else
				Response.Redirect("members_my_valuation_guide.aspx");
		}
	}
}
