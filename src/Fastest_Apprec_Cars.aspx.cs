/*
 * Builds a report of year/make/model groups ranked by how much their value changed across the
 * evaluation months, and shows it in three side-by-side DataGrids. GetFastHVTDetails gets the
 * month list from clsMember, builds a pivot SQL query with one column per month plus a
 * percent-change column "Per", runs it, and splits each result row across the grids. The grids are
 * bound from row-aligned tables, so handlers on one grid read cells of another grid by the same
 * ItemIndex. Sort column and direction are kept in ViewState, and row actions pass their data
 * onward through Session.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Text;

namespace Classic
{
	/// <summary>
	/// Summary description for Fastest_Apprec_Cars.
	/// </summary>
	public class Fastest_Apprec_Cars : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgFastest1;
		protected System.Web.UI.WebControls.DataGrid dgFastest2;
		protected System.Web.UI.WebControls.DataGrid dgFastest3;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		/// <summary>
		/// Holds the last query column ("Per") plus the Rank, Portfolio and Graph columns. It must
		/// be fully filled before dgFastest3 binds, because GetRank reads every row of it during
		/// that binding.
		/// </summary>
		private System.Data.DataTable dt3;
		protected System.Web.UI.WebControls.ImageButton ibtnBack;
		protected System.Web.UI.WebControls.Label lblCopyRight;
		protected System.Web.UI.WebControls.Label lblMsg;
		protected System.Web.UI.WebControls.Panel pnlFastest;
		protected System.Web.UI.WebControls.PlaceHolder Toppart_members2;

		/// <summary>
		/// A header click uses the CommandName as the sort column, flips the direction and
		/// re-queries. A "FAVModelVal" row click stores a search for that year, make and model in
		/// Session and redirects.
		/// </summary>
		private void dgFastest1_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string FAVVal="";    
			try
			{
				if(e.Item.ItemType == ListItemType.Header)
				{
					this.ViewState["FAV_SortTRCol"] = e.CommandName.ToString();
					if (this.ViewState["FAV_SortOrder"].ToString() == "Asc")
						this.ViewState["FAV_SortOrder"] = "Desc";
					else
						this.ViewState["FAV_SortOrder"] = "Asc"; 
					GetFastHVTDetails();
				}
				else if(e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
				{
					if (e.CommandName == "FAVModelVal")
					{
						Session["Search"]="";
						FAVVal="";
						// With cells "2005", "X", "Y" this yields " and cast(A.vcYear as
						// int)>=2005 and cast(A.vcYear as int)<=2005 and b.vcMake in ('X') and
						// c.vcModel in ('Y') and e.intType=1 order by a.mPrice". Convert.ToInt32
						// throws on a non-numeric year, and the catch below absorbs that.
						FAVVal = FAVVal + " and cast(A.vcYear as int)>=" + Convert.ToInt32(e.Item.Cells[0].Text.Trim()) + " and cast(A.vcYear as int)<=" + Convert.ToInt32(e.Item.Cells[0].Text.Trim()) + " and b.vcMake in ('" + e.Item.Cells[1].Text.Trim().Replace("'", "''") + "') and c.vcModel in ('" + e.Item.Cells[2].Text.Trim().Replace("'", "''") + "') and e.intType=1 order by a.mPrice";
						
						Session["Search"] = FAVVal;
						// For the same row SearchDetails becomes
						// ":2005,2005:'X':'Y':,:::a.dtDate".
						Session["SearchDetails"] = ":" + e.Item.Cells[0].Text.Trim() + "," + e.Item.Cells[0].Text.Trim()  + ":'" + e.Item.Cells[1].Text.Trim() + "':'" + e.Item.Cells[2].Text.Trim() + "':,:::a.dtDate";
						// Passing true ends the response with a ThreadAbortException. The catch
						// below receives it, but the runtime raises it again, so the redirect
						// still completes.
						Response.Redirect("search_results.aspx", true);
					}
				}
			}
			catch(Exception ex)
			{
				// Any other failure is held in a local and dropped, so the page simply renders
				// again.
				string strErr = ex.ToString();
			}
		}

		private void dgFastest1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
			{
				// When no condition is in Session, lblFCond keeps whatever its template set.
				if(Session["vehicleCond"] != null)
					((Label)(e.Item.FindControl("lblFCond"))).Text = Session["vehicleCond"].ToString();
			}
		}

		/// <summary>
		/// Header cell texts become the columns of a DataTable kept in Session for the Chart
		/// command. In data rows, empty cells (rendered as "&amp;nbsp;") are shown as "$0".
		/// </summary>
		private void dgFastest2_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.Header)
			{
				System.Data.DataTable dtChartHeader = new DataTable();
				foreach(TableCell cell in e.Item.Cells)
				{
					cell.Wrap = false;
					dtChartHeader.Columns.Add(cell.Text);
				}
				Session["dtChartHeader"] = dtChartHeader;
			}
			else if(e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
			{
				foreach(TableCell cell in e.Item.Cells)
						if(cell.Text == "&nbsp;") cell.Text = "$0";
			}

		}

		private void dgFastest3_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if(e.CommandName == "Add")
			{
				// Year, make and model come from dgFastest1 because all three grids share row
				// positions. The member id comes from the "mid" cookie.
				System.Web.UI.WebControls.DataGridItem dgItem = dgFastest1.Items[e.Item.ItemIndex];
				clsMember objMember = new clsMember();
				objMember.IntMemberId = int.Parse(Request.Cookies["mid"].Value);
				objMember.VcYear = dgItem.Cells[0].Text;
				objMember.VcMake = dgItem.Cells[1].Text;
				objMember.VcModel = dgItem.Cells[2].Text;
				// The condition defaults to "Excellent", the same default used by the query and
				// the chart.
				if(Session["vehicleCond"] != null)
					objMember.VcMessage = Session["vehicleCond"].ToString();
				else
					objMember.VcMessage = "Excellent";
				if(Session["dtFrom"] != null)
					objMember.DtFrom = DateTime.Parse(Session["dtFrom"].ToString());
				if(Session["dtTo"] != null)
					objMember.DtTo = DateTime.Parse(Session["dtTo"].ToString());
				int nRet =0;
				nRet = objMember.HVTPorfolioInsert();
				// Return codes: any value above -1 means success, -1 means the ten-vehicle limit
				// was reached, and anything lower shows VcErrorMsg.
				if(nRet > -1)
				{
					lblMsg.Text = "Valuation Portfolio Added Successfully.";
					objMember.dbclose();
					objMember = null;
				}
				else if(nRet == -1)
				{
					lblMsg.Text = "You can add only 10 Vehicles information to your valuation portfolio.";
					objMember.dbclose();
					objMember = null;
				}
				else
				{
					lblMsg.Text = objMember.VcErrorMsg;
					objMember.dbclose();
					objMember = null;
				}
			}
			else if(e.CommandName == "Chart")
			{
				// This only works after dgFastest2's header has been bound during this session,
				// because that binding creates dtChartHeader.
				if(Session["dtChartHeader"] != null)
				{
					System.Data.DataTable dtChartHeader = (DataTable)Session["dtChartHeader"];
					System.Data.DataTable dtChartData = new DataTable();
					foreach(System.Data.DataColumn dc in dtChartHeader.Columns)
						dtChartData.Columns.Add(dc.ColumnName);

					System.Data.DataRow drChartData = dtChartData.NewRow();
					// Copies the already formatted cells of the matching dgFastest2 row into a
					// single chart row.
					for(int i = 0;i < dtChartData.Columns.Count;i++)
						drChartData[i] = ((System.Web.UI.WebControls.DataGridItem)this.dgFastest2.Items[e.Item.ItemIndex]).Cells[i].Text;
	
					string label = "";	
					label = ((System.Web.UI.WebControls.DataGridItem)this.dgFastest1.Items[e.Item.ItemIndex]).Cells[0].Text + " "
						+ ((System.Web.UI.WebControls.DataGridItem)this.dgFastest1.Items[e.Item.ItemIndex]).Cells[1].Text + " "
						+ ((System.Web.UI.WebControls.DataGridItem)this.dgFastest1.Items[e.Item.ItemIndex]).Cells[2].Text;
					
					System.Web.UI.WebControls.DataGridItem dgi = this.dgFastest1.Items[e.Item.ItemIndex]; 
					System.Web.UI.WebControls.DataGridItem dgp = this.dgFastest2.Items[e.Item.ItemIndex];
					System.Web.UI.WebControls.DataGridItem dgr = this.dgFastest3.Items[e.Item.ItemIndex];

					System.Data.DataTable dtTemp=new DataTable();
					dtTemp=(DataTable)Session["dtChartHeader"];

					String ChartValues="";  
					//Passing Year, Make and Model instead of the range of years
					ChartValues = dgi.Cells[0].Text.Trim()+"|"+ dgi.Cells[1].Text.Trim()+"|"+ dgi.Cells[2].Text.Trim()+"|";
					if(Session["vehicleCond"]!= null)
						ChartValues = ChartValues + Session["vehicleCond"].ToString() + "|";
					else
						ChartValues = ChartValues + "Excellent"+"|";
					ChartValues =ChartValues +dtTemp.Columns[0].ToString()+ "|" + dtTemp.Columns[dtTemp.Columns.Count -1].ToString() +"|"+ dgp.Cells[0].Text.Trim() + "|" +dgp.Cells[dgp.Cells.Count -1].Text.Trim()+ "|";
					
					try
					{
						// Text in dgFastest3's first cell that is not numeric, including empty
						// text, is sent as 0.
						ChartValues = ChartValues + System.Math.Round(Convert.ToDouble(dgr.Cells[0].Text.Trim()),2).ToString() + "|";
					}
					catch(Exception)
					{
						ChartValues = ChartValues + 0 + "|";
					}
					Session["ChartValues"] = "";
					Session["ChartValues"] = ChartValues;

					dtChartData.Rows.Add(drChartData);
					Session["dtChart"] = dtChartData;
					String strScript = "<script language=\"javascript\">";
					// The title is URL-encoded, and apostrophes are also encoded as %27 because
					// the URL sits inside a single-quoted script string. Registering under the key
					// "chart" adds the block at most once per request.
					strScript = strScript + "openWinchart('chart.aspx?title=" + HttpUtility.UrlEncode(label).Replace("'", "%27") + "')</script>";
					if (!IsClientScriptBlockRegistered("chart"))
						RegisterClientScriptBlock("chart", strScript);

				}
			}
		}

		/// <summary>
		/// Blanks the header text of the Rank/Portfolio/Graph grid.
		/// </summary>
		private void dgFastest3_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.Header)
			{
				foreach(TableCell cell in e.Item.Cells)
					cell.Text = "&nbsp;";
			}
		}

		private void dgFastest3_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
			{
				// For example, a raw "12.3456" is truncated to "12.34" and shown as "12.34%". The
				// truncated number is then ranked against dt3.
				string strServerChange = TrimPercentage(((Label)(e.Item.FindControl("lblFChange"))).Text);
				((Label)(e.Item.FindControl("lblFChange"))).Text = strServerChange + "%";
				((Label)(e.Item.FindControl("lblFRank"))).Text = GetRank(float.Parse(strServerChange)).ToString();
			}

		}

		private void dgFastest3_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// All three grids move to the same page so their rows stay aligned, and then the data
			// is queried and bound again.
			dgFastest1.CurrentPageIndex = e.NewPageIndex;
			dgFastest2.CurrentPageIndex = e.NewPageIndex;
			dgFastest3.CurrentPageIndex = e.NewPageIndex;
			GetFastHVTDetails();
		}

		/// <summary>
		/// Reads the filters from Session and builds a query shaped like "Select * from (Select top
		/// N *, change As Per from (SELECT vcYear, vcMake, vcModel, month columns from MytblHVTView
		/// WHERE … GROUP BY …)X ORDER BY Per desc ) Y ORDER BY [sortcol] dir". It then fills the
		/// three grids, or shows "No Records Found." when there are no months, no rows, or the
		/// query fails.
		/// </summary>
		private void GetFastHVTDetails()
		{
			clsMember objMember = new clsMember();

			//Assigning Session values
			if (Session["frmYear"] != null)		objMember.VcYear = Session["frmYear"].ToString();
			// The upper year bound is carried in VcErrorMsg and later read back as the end of the
			// vcYear range.
			if (Session["toYear"] != null)		objMember.VcErrorMsg = Session["toYear"].ToString();
			if (Session["make"] != null)		objMember.VcMake = Session["make"].ToString();
			if (Session["model"] != null)		objMember.VcModel = Session["model"].ToString();
			if (Session["dtFrom"] != null)		objMember.DtFrom = DateTime.Parse(Session["dtFrom"].ToString());
			if (Session["dtTo"] != null)		objMember.DtTo = DateTime.Parse(Session["dtTo"].ToString());

			//Retreiving Months for Query
			System.Data.SqlClient.SqlDataReader rdrMonths = objMember.GetHVTMonths();

			System.Text.StringBuilder strQueryMonths = new StringBuilder();
			strQueryMonths.Length = 0;
			string strCond = "Excellent";
			if(Session["vehicleCond"]!= null)
				strCond = Session["vehicleCond"].ToString();
			else
				strCond = "Excellent";
			// The condition is used as a column name inside the pivot, so it is bracket-quoted.
			strCond = QuoteIdentifier(strCond);
			string MonthNameSpecialOrder="";
			string MonthNameChange="";
			while (rdrMonths != null && rdrMonths.Read())
			{
				// Each month adds a column named by its first three letters plus its year, for
				// example "Jan2020". The column holds the minimum condition value for rows whose
				// dtEvalDate falls in that month, or null when that minimum is 0.
				// MonthNameSpecialOrder is prepended, so it ends up in reverse reader order.
				MonthNameSpecialOrder = ", " + rdrMonths["MONTHNAME"].ToString().Substring(0,3).ToString() + rdrMonths["YEAR"].ToString() +MonthNameSpecialOrder;
				strQueryMonths.Append("'" + rdrMonths["MONTHNAME"].ToString().Substring(0,3).ToString() + rdrMonths["YEAR"].ToString()
										+ "' = CASE WHEN ( min( CASE datename(mm, dtEvalDate)+datename(yy, dtEvalDate) WHEN '"
										+ rdrMonths["MONTHNAME"].ToString() + rdrMonths["YEAR"].ToString()
										+ "' THEN " + strCond + " END) = 0 )"
										+ "THEN null"
										+ " ELSE " + " min( CASE datename(mm, dtEvalDate)+datename(yy, dtEvalDate) WHEN '"
										+ rdrMonths["MONTHNAME"].ToString() + rdrMonths["YEAR"].ToString()
										+ "' THEN "	+ strCond + " END) END, ");
				// MonthNameChange is appended, so it keeps reader order. For Jan2020 then Feb2020,
				// Per = (COALESCE(Feb2020, Jan2020) - COALESCE(Jan2020,
				// Feb2020))*100/COALESCE(Jan2020, Feb2020). With Jan 20000 and Feb 22000 that
				// gives 10.
				MonthNameChange = MonthNameChange + ", " + rdrMonths["MONTHNAME"].ToString().Substring(0,3).ToString() + rdrMonths["YEAR"].ToString();
			}
			// Trim(',') removes only the leading comma, leaving a harmless leading space.
			MonthNameSpecialOrder = MonthNameSpecialOrder.Trim(',');
			MonthNameChange = MonthNameChange.Trim(',');

			if(strQueryMonths.Length > 0)
			{
				//Removing comma at the end
				strQueryMonths = strQueryMonths.Remove(strQueryMonths.Length - 2, 1);
			
				//Top 50 for dealers, top 10 otherwise
				string strSelect;
				// The inner query keeps the top 50 rows by Per for dealers and the top 10 for
				// everyone else. The outer query then applies the user's sort.
				if(Request.Cookies["cUserType"].Value.ToString() == "dealer")     
				{
					strSelect = "Select * from (Select top 50  * ,(COALESCE("									//Fastest Appreciating Cars
						+ MonthNameSpecialOrder.ToString() + ")-COALESCE(" + MonthNameChange.ToString() +
						"))*100/COALESCE(" + MonthNameChange.ToString() + ") As Per from " + 
						"(SELECT vcYear, vcMake, vcModel, ";
				}		
				else                                   
				{
					strSelect = "Select * from (Select top 10  * ,(COALESCE("									//Fastest Appreciating Cars
						+ MonthNameSpecialOrder.ToString() + ")-COALESCE(" + MonthNameChange.ToString() +
						"))*100/COALESCE(" + MonthNameChange.ToString() + ") As Per from " + 
						"(SELECT vcYear, vcMake, vcModel, ";
				}
				strQueryMonths.Insert(0, strSelect);

				strQueryMonths.Append(" from MytblHVTView");
			
				//Where condition
				string strWhere = "";
				// The year range applies only when both ends were supplied.
				if (objMember.VcYear != null && objMember.VcErrorMsg != null)
					strWhere = "vcYear between '" + objMember.VcYear.Replace("'", "''")
								+ "' and '" + objMember.VcErrorMsg.Replace("'", "''") + "'";
				if (objMember.VcMake != null)
					if (strWhere != "") strWhere = strWhere + " and vcMake='" + objMember.VcMake.Replace("'", "''") + "'";
					else strWhere = " vcMake='" + objMember.VcMake.Replace("'", "''") + "'";
				if (objMember.VcModel != null)
					if (strWhere != "") strWhere = strWhere + " and vcModel='" + objMember.VcModel.Replace("'", "''") + "'";
					else strWhere = " vcModel='" + objMember.VcModel.Replace("'", "''") + "'";
				// A DtFrom year of 1 is DateTime's default value, meaning no date range was set.
				if (objMember.DtFrom.Date.Year != 1)
					if (strWhere != "") strWhere = strWhere + " and CAST(dtEdate AS DATETIME) between '" + objMember.DtFrom + "' and '" + objMember.DtTo + "'";
					else strWhere = " CAST(dtEdate AS DATETIME)  >= '"+objMember.DtFrom+"' and CAST(dtEdate AS DATETIME)  <='"+objMember.DtTo+"'";
				if(strWhere != "")
				{
					strWhere = " WHERE " + strWhere;
					strQueryMonths.Append(strWhere);
				}

				strQueryMonths.Append(" GROUP BY vcYear, vcMake, vcModel ");
				strQueryMonths.Append(")X ORDER BY Per desc ");
				string OrderByQueryFirstDatagrid = "";
				// Any stored direction other than "Asc" sorts descending. The column name is
				// bracket-quoted.
				string strSortOrder = ViewState["FAV_SortOrder"].ToString() == "Asc" ? "Asc" : "Desc";
				OrderByQueryFirstDatagrid = " ) Y " + OrderByQueryFirstDatagrid + " ORDER BY " + QuoteIdentifier(ViewState["FAV_SortTRCol"].ToString()) +  " " + strSortOrder;
				strQueryMonths.Append(OrderByQueryFirstDatagrid);

				objMember.StrQuery =strQueryMonths.ToString();
				System.Data.DataSet dsFastest;
				dsFastest = objMember.GetHVTDetails();
			
				// An IntSuccess of 0 marks a successful query.
				if(objMember.IntSuccess == 0)
				{
					System.Data.DataTable dtFastest1 = new DataTable();
					System.Data.DataTable dtFastest2 = new DataTable();
					dt3 = new DataTable();

					
					if(dsFastest.Tables[0].Rows.Count == 0)
					{
						lblMsg.Text = "No Records Found.";
						lblCopyRight.Visible = false;
					}
					else if(dsFastest.Tables[0].Rows.Count > 0)
					{
						lblMsg.Text = "";
						pnlFastest.Visible = true;
						lblCopyRight.Visible = true;
						//Create columns of the datatables
						for(int i = 0;i < dsFastest.Tables[0].Columns.Count;i++)
						{
							// The first three columns go to dgFastest1, the last column (Per) goes
							// to dt3, and the month columns go to dgFastest2. Month names are
							// reformatted, so "Jan2020" becomes "Jan 2020", which needs at least
							// seven characters.
							if(i < 3)
								dtFastest1.Columns.Add(dsFastest.Tables[0].Columns[i].ColumnName);
							else if(i == dsFastest.Tables[0].Columns.Count-1)
								dt3.Columns.Add(dsFastest.Tables[0].Columns[i].ColumnName);
							else
							{
								string strColHeaders = dsFastest.Tables[0].Columns[i].ColumnName.ToString();
								strColHeaders = strColHeaders.Substring(0,3) + " " +
									strColHeaders.Substring(3,4);
								dtFastest2.Columns.Add(strColHeaders.ToString());
							}
						}

						dt3.Columns.Add("Rank");
						dt3.Columns.Add("Portfolio");
						dt3.Columns.Add("Graph");

						foreach(System.Data.DataRow drF in dsFastest.Tables[0].Rows)
						{
							int fcell = 0, scell =0 , tcell=0;
							System.Data.DataRow drFF = dtFastest1.NewRow();
							System.Data.DataRow drFS = dtFastest2.NewRow();
							System.Data.DataRow drFT = dt3.NewRow();

							for(int nC = 0;nC < dsFastest.Tables[0].Columns.Count;nC++)
							{
								if(nC < 3)
								{
									drFF[fcell] = drF[nC];
									fcell++;
								}
								else if(nC == dsFastest.Tables[0].Columns.Count-1)
								{
									drFT[tcell] = drF[nC];
									tcell++;
								}
								else
								{
									try{//Display value as $2,222 (currency format)
										// For example, 21999.6 becomes "$22,000". A null value
										// fails conversion and is copied as is, and it later shows
										// as "$0".
										drFS[scell] = Convert.ToDouble(drF[nC]).ToString("$#,##0");
										scell++;
									}
									catch
									{
										drFS[scell] = drF[nC];
										scell++;
									}
								}
							}
							dtFastest1.Rows.Add(drFF);
							dtFastest2.Rows.Add(drFS);
							dt3.Rows.Add(drFT);
						}

						//Datagrid DataSource
						dgFastest1.DataSource = dtFastest1;
						dgFastest1.DataBind();
						dgFastest2.DataSource = dtFastest2;
						dgFastest2.DataBind();
						dgFastest3.DataSource = dt3;
						dgFastest3.DataBind();

						// Each row is given 31 pixels plus 45 for the header, so 10 rows gives
						// 355.
						Div2.Style.Add("Height", System.Convert.ToString(dgFastest2.Items.Count * 31 + 45));

					}
				}
				else
				{
					lblMsg.Text = "No Records Found.";
					lblCopyRight.Visible = false;
				}
				objMember.dbclose();
				objMember = null;
			}
			else
			{
				lblMsg.Text = "No Records Found.";
				pnlFastest.Visible = false;
				lblCopyRight.Visible = false;
				objMember.dbclose();
				objMember = null;
			}
		}
		/// <summary>
		/// "Per" becomes "[Per]", and a closing bracket is doubled, so "a]b" becomes "[a]]b]".
		/// </summary>
		private static string QuoteIdentifier(string name)
		{
			return "[" + name.Replace("]", "]]") + "]";
		}

		/// <summary>
		/// Counts the rows whose truncated Per is at least val, so the largest change gets rank 1.
		/// With Per values 10, 5 and 5, both 5s get rank 3.
		/// </summary>
		private int GetRank(float val)
		{
			int nRank = 0;
			foreach(System.Data.DataRow dr in dt3.Rows)
				if(float.Parse(TrimPercentage(dr["Per"].ToString())) >= val)
					nRank++;
			return nRank;
		}

		private void ibtnBack_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(Request.Cookies["cUserType"].Value.ToString() == "dealer")
				Response.Redirect("dealers_inventory_valuation_guide.aspx");
			else
				Response.Redirect("members_my_valuation_guide.aspx");
		}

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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgFastest1.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgFastest1_ItemCommand);
			this.dgFastest1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgFastest1_ItemDataBound);
			this.dgFastest2.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgFastest2_ItemDataBound);
			this.dgFastest3.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgFastest3_ItemCreated);
			this.dgFastest3.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgFastest3_ItemCommand);
			this.dgFastest3.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgFastest3_PageIndexChanged);
			this.dgFastest3.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgFastest3_ItemDataBound);
			this.ibtnBack.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnBack_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// On the first load, and only when both the "mid" and "cUserType" cookies are present, the
		/// default sort is set to Per descending, the data is loaded and a hit is logged. Later
		/// sort and paging handlers rely on those ViewState keys.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				if((Request.Cookies["mid"]!= null) && (Request.Cookies["cUserType"] != null))
				{
					this.ViewState["FAV_SortOrder"] = "Desc";
					this.ViewState["FAV_SortTRCol"] = "Per";
					this.GetFastHVTDetails();
					clsMember objMemberHit = new clsMember();
					objMemberHit.IntMemberId  = int.Parse(Request.Cookies["mid"].Value);
					objMemberHit.VcCountFor = "Fastest Appreciating Cars";
					objMemberHit.DtDate = System.DateTime.Now;
					objMemberHit.HVTHitInsert();
					objMemberHit.dbclose();
					objMemberHit=null;

					
				}
			}

			//Check User Type
			if(Request.Cookies["cUserType"] != null && Request.Cookies["cUserType"].Value == "member")
			{
				// The header control is added on every request, postbacks included, because
				// dynamically loaded controls are not recreated automatically.
				Control controlTop1  = LoadControl("Controls/toppart_members.ascx");
				Toppart_members2.Controls.Add(controlTop1);
			}
			else
			{
				Control controlTop1  = LoadControl("Controls/toppart_dealers.ascx");
				Toppart_members2.Controls.Add(controlTop1);
			}
			
			} 
		/// <summary>
		/// Truncates rather than rounds to at most two decimals: "12.3456" gives "12.34", "7.5"
		/// stays "7.5", an empty string gives "0", and text without a dot is returned unchanged.
		/// </summary>
		private string TrimPercentage(string val)
					{
						if( val == "" )
							return "0";
						else if(val.IndexOf(".") != -1)
						{
							string p = val.Substring(val.IndexOf("."));
							p = p.Substring(0, 3 < p.Length? 3: p.Length);
							val = val.Substring(0, val.IndexOf("."));
							return val + p;
						}
						else
							return val;
					}
	}
}
