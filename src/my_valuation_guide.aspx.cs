/*
 * Serves a valuation page where three image buttons each turn form choices into Session values and
 * then redirect to a results page. On the first GET the page builds HTML markup from database
 * readers and from a cached maximum month and year. It stores that markup in hidden inputs for
 * client script, and checks the mid cookie against subscription rows to set
 * ViewState["subscription"]. Every load clears the shared Session keys first, and because Load
 * runs before postback click events, a click handler then writes only the keys for its own search.
 * Month/year strings such as "Mar/2005" become a first-of-month start and a last-of-month end
 * through GetMonthIntValues and DaysInMonth.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Caching;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Classic
{
	/// <summary>
	/// Summary description for my_valuation_guide.
	/// </summary>
		public class members_my_valuation_guide : System.Web.UI.Page
	{
		DataSet dsMake = new DataSet();
		DataSet dsModel = new DataSet();
		DataSet dsYear = new DataSet();
		protected System.Web.UI.WebControls.DropDownList ddlFTMonth;
		protected System.Web.UI.WebControls.DropDownList ddlFTYear;
		protected System.Web.UI.WebControls.DropDownList ddlTMonth;
		protected System.Web.UI.WebControls.DropDownList ddlTYear;

		protected System.Web.UI.HtmlControls.HtmlInputButton btnDisplay;
		protected System.Web.UI.WebControls.DataGrid dgQuickValuation1;
		protected System.Web.UI.WebControls.Label lblMsg;
		protected System.Web.UI.WebControls.DropDownList ddlVProModel;
		protected System.Web.UI.WebControls.DropDownList ddlVProFMonth;
		protected System.Web.UI.WebControls.DropDownList ddlVProTMonth;
		protected System.Web.UI.WebControls.DropDownList ddlFFYear;
		protected System.Web.UI.WebControls.DataGrid dgQuickValuation2;
		protected System.Web.UI.WebControls.DataGrid dgQuickValuation3;
		protected System.Web.UI.WebControls.DataGrid dgValuationPortfolio1;
		protected System.Web.UI.WebControls.DataGrid dgValuationPortfolio2;
		protected System.Web.UI.WebControls.DataGrid dgValuationPortfolio3;
		protected System.Web.UI.WebControls.DataGrid dgFastest1;
		protected System.Web.UI.WebControls.DataGrid dgFastest2;
		protected System.Web.UI.WebControls.DataGrid dgFastest3;
		protected System.Web.UI.WebControls.Panel pnlValuationProfile;
		protected System.Web.UI.WebControls.Panel pnlFastest;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.WebControls.ImageButton ibtnShowValues;
		protected System.Web.UI.WebControls.ImageButton ibtnShowVehicles;
		protected System.Web.UI.WebControls.DropDownList ddlFFMonth;
		protected System.Web.UI.WebControls.DropDownList ddlFFyear;
		/// <summary>
		/// These hidden inputs carry generated markup and limits to client script: GetArray fills
		/// hidMakeStr, hidModelStr and hidQYear, and Page_Load fills hidYearFrm, hidMaxMonth and
		/// hidMaxYear.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidVCond;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidMake;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidModel;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidYearFrm;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidTYear;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidFYear;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidVehValFrom;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidYear;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidVehValTo;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidFastAppMake;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidFastAppModel;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidFastAppCond;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidFastAppValFYear;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidFastAppValTYear;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidMakeStr;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidModelStr;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidQYear;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidFastAppFYear;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidFastAppTYear; 
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidYearTo;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div3;
		protected System.Web.UI.HtmlControls.HtmlTable Table117;
		protected System.Web.UI.WebControls.Label lblCopyRight;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidMaxMonth;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidMaxYear;

		#region Web Form Designer generated code

		/// <summary>
		/// Emits a script block that declares a two-dimensional JavaScript array named arrName,
		/// with one inner array per DataTable row and one slot per column, each cell wrapped in a
		/// call to fdU. For example, 2 rows by 3 columns gives new Array(2), a loop creating new
		/// Array(3) for each row, then six assignments from arr[0][0] to arr[1][2].
		/// </summary>
		public void CsToJsArrayWithBR(Page senderPage, DataTable dt, string arrName, string Key)
		{
			string myarray;
			string parkey = Key;
			int rowCounter;
			myarray = "<script language=JavaScript>\n";
			myarray = myarray + " " + arrName + " = new Array(" + dt.Rows.Count + ");\n";
			myarray = myarray + " for(cnt=0;cnt<" + dt.Rows.Count + ";cnt++){";
			myarray = myarray + " " + arrName + "[cnt]=new Array(" + dt.Columns.Count + ");" + "}\n";
			rowCounter = 0;
			foreach (DataRow dr in dt.Rows)
			{
				for (int i = 0; i < dt.Columns.Count; i++)
				{
					// Single quotes are escaped so the value stays inside its JavaScript string
					// literal, and CRLF pairs become <br> so multi-line text does not break the
					// script line.
					myarray = myarray + arrName + "[" + rowCounter + "][" + i + "]=fdU('" + dr[i].ToString().Replace("'", "\\'").Replace("\r\n", "<br>") + "');";
				}
					myarray = myarray + "\n";
					rowCounter = rowCounter + 1;
			}
				myarray = myarray + "</script>";
				// Registration is keyed by Key, so a second block registered with the same key on
				// the same page is ignored rather than emitted twice.
				senderPage.RegisterClientScriptBlock(parkey,myarray);
		}

		/// <summary>
		/// Returns the day count of a 1-based month as a string, using the Gregorian leap rule. For
		/// February, 2004 gives "29", 1900 gives "28" because it is divisible by 100 but not 400,
		/// and 2000 gives "29". A month outside 1–12 indexes past the array and throws.
		/// </summary>
		private string DaysInMonth(int nYear, int nMonth) 
		{ 
			string[] strReturn ; 
			strReturn = new string[] {"31", 
			(((nYear % 4 == 0) && (nYear % 100 != 0)) || (nYear % 400 == 0)) ? "29" : "28",
			"31", 
			"30", 
			"31", 
			"30", 
			"31", 
			"31", 
			"30", 
			"31", 
			"30", 
			"31"}; 
			return strReturn[nMonth-1] ; 
		}

		/// <summary>
		/// Builds make and model select elements and year option markup from three readers on one
		/// clsMake object. It stores the results in hidden inputs, where client script can insert
		/// them into the page.
		/// </summary>
		public void GetArray()
		{
			StringBuilder stbArray = new StringBuilder();
			StringBuilder stbArrayModel = new StringBuilder();
			StringBuilder stbYearArrayFrm = new StringBuilder();
			stbArray.Length = 0;
			stbArrayModel.Length = 0;
			stbYearArrayFrm.Length = 0;
			clsMake objMake = new clsMake();
			
			SqlDataReader drdr1 = objMake.GetAllIVMakesforFastAppCarYear();
			if (drdr1.HasRows)
			{
				// Changing the make calls fillModelFastApp on the client, and the "0" option
				// stands for no selection, which the click handlers test for.
				stbArray.Append("<select id='drpFMake' name='drpFMake' style='width:200px;' onchange='javascript:return fillModelFastApp();' class='field3'>\n");
				stbArray.Append("<option value='0'>Select Make</option>;\n");
				while (drdr1.Read())
				{
					// DBNull values are skipped, so a null column produces no option.
					if(drdr1[0] != System.DBNull.Value)
						stbArray.Append("<option value='" + drdr1[0].ToString() + "'>" + drdr1[0].ToString() + "</option>\n");
				}
				drdr1.Close();
				stbArray.Append("</select>");
			}
			// When the reader has no rows, nothing is appended and the hidden input gets an empty
			// string.
			hidMakeStr.Value = stbArray.ToString() ;
			
			SqlDataReader drdr2 = objMake.GetAllIVModelsforFastAppCarMakeAndYear();
			if (drdr2.HasRows)
			{
				stbArrayModel.Append("<select id='drpFModel' name='drpFModel' style='width:200px;' onchange='javascript:return fillVehicleCondFastApp();' class='field3'>\n");
				stbArrayModel.Append("<option value='0'>Select Model</option>;\n");
				while (drdr2.Read())
				{
					if(drdr2[0] != System.DBNull.Value)
						stbArrayModel.Append("<option value='" + drdr2[0].ToString() + "'>" + drdr2[0].ToString() + "</option>\n");
				}
				drdr2.Close();
				stbArrayModel.Append("</select>");
			}
			hidModelStr.Value = stbArrayModel.ToString() ;

			// The year markup is the same "0"-led option list, built from GetAllIVYears.
			SqlDataReader drdr4 = objMake.GetAllIVYears();
			if (drdr4.HasRows)
			{
				stbYearArrayFrm.Append("");
				stbYearArrayFrm.Append("<option value='0'>Select Year</option>");
				while (drdr4.Read())
				{
					if(drdr4[0] != System.DBNull.Value)
						stbYearArrayFrm.Append("<option value='" + drdr4[0].ToString() + "'>" + drdr4[0].ToString() + "</option>\n");
				}
				drdr4.Close();
				stbYearArrayFrm.Append("</select>");
			}
			hidQYear.Value = stbYearArrayFrm.ToString() ;
			// The connection is closed only after all three readers have been consumed.
			objMake.dbclose();
			objMake = null;
		}
		/// <summary>
		/// Maps a three-letter month abbreviation to its month number as a string, for the
		/// m/dd/yyyy strings that the click handlers parse.
		/// </summary>
		private string GetMonthIntValues(string strMonth)
		{
			System.Collections.Hashtable monthsHashtable = new System.Collections.Hashtable(24, .5f);
			monthsHashtable.Add("Jan", 0);
			monthsHashtable.Add("Feb", 1);
			monthsHashtable.Add("Mar", 2);
			monthsHashtable.Add("Apr", 3);
			monthsHashtable.Add("May", 4);
			monthsHashtable.Add("Jun", 5);
			monthsHashtable.Add("Jul", 6);
			monthsHashtable.Add("Aug", 7);
			monthsHashtable.Add("Sep", 8);
			monthsHashtable.Add("Oct", 9);
			monthsHashtable.Add("Nov", 10);
			monthsHashtable.Add("Dec", 11);
			// The lookup uses the Hashtable's default comparer, so it is case-sensitive after
			// trimming: "Mar " gives "03", while "mar" finds no entry and falls through to return
			// "".
			string key = strMonth.ToString().Trim();
			object monthIndex = monthsHashtable[key];
			if (monthIndex != null)
			switch((int)monthIndex)
			{
				case 0:
					return "1";
				case 1:
					return "02";
				case 2:
					return "03";
				case 3:
					return "04";
				case 4:
					return "05";
				case 5:
					return "06";
				case 6:
					return "07";
				case 7:
					return "08";
				case 8:
					return "09";
				case 9:
					return "10";
				case 10:
					return "11";
				case 11:
					return "12";
			}
			return "" ;
		}
		/// <summary>
		/// Converts the optional month/year range into Session["dtFrom"] and Session["dtTo"] and
		/// sends the user to Saved_Valuation_Portfolio.aspx.
		/// </summary>
		private void ibtnShowValues_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Response.Redirect ends the request here, so visitors without a subscription never
			// reach the Session writes below.
			if (!(Convert.ToBoolean(ViewState["subscription"])))
			{
				Response.Redirect("Classic_Car_Price_Guide.aspx");
			}
			// A "0" value is the Month/Year placeholder; both ends must be chosen, otherwise the
			// full default range is used.
			if (Request["ddlVProFYear"].ToString() != "0" && Request["ddlVProTYear"].ToString() != "0")
			{
				string frmDate = Request["ddlVProFYear"].ToString();
				string toDate = Request["ddlVProTYear"].ToString();
				string[] fromSp = frmDate.Split('/');
				string[] toSp = toDate.Split('/');
				string fromMonth = GetMonthIntValues(fromSp[0]);
				string fromYear = fromSp[1];
				string toMonth = GetMonthIntValues(toSp[0]);
				string toYear = toSp[1];
				// For "Mar/2005", the split gives "Mar" and "2005", GetMonthIntValues gives "03",
				// and the parsed string is "03/01/2005".
				DateTime dtFrom = DateTime.Parse(fromMonth + "/01/" + fromYear); 
				// For "Feb/2004", the string becomes "02/29/2004", the last day of the month, so
				// the range includes the whole end month.
				DateTime dtTo = DateTime.Parse(toMonth + "/" + DaysInMonth(int.Parse(toYear),int.Parse(toMonth)) + "/" + toYear);
				Session["dtFrom"] = dtFrom;
				Session["dtTo"] = dtTo;
				Response.Redirect("Saved_Valuation_Portfolio.aspx");
			}
			else
			{
				// With no range chosen, the range runs from 1 Jan 1900 to today.
				Session["dtFrom"] = DateTime.Parse("01/01/1900");
				Session["dtTo"] = DateTime.Now.Date;

				Response.Redirect("Saved_Valuation_Portfolio.aspx");
			}
		}

		/// <summary>
		/// Copies the five filters into Session, storing null where the "0" placeholder means
		/// "any", then sets the date range and redirects to Fastest_Apprec_Cars.aspx.
		/// </summary>
		private void ibtnShowVehicles_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (!(Convert.ToBoolean(ViewState["subscription"])))
			{
				Response.Redirect("Classic_Car_Price_Guide.aspx");
			}
			if (Request["ddlFFVcYear"].ToString() != "0")
				Session["frmYear"] = Request["ddlFFVcYear"];
			else
				Session["frmYear"] = null;
			if (Request["ddlFTVcYear"].ToString() != "0")
				Session["toYear"] = Request["ddlFTVcYear"];
			else
				Session["toYear"] = null;
			if (Request["drpFMake"].ToString() != "0")
				Session["make"] = Request["drpFMake"];
			else
				Session["make"] = null;
			if (Request["drpFModel"].ToString() != "0")
				Session["model"] = Request["drpFModel"];
			else
				Session["model"] = null;
			if (Request["drpFVehicleCond"].ToString() != "0")
				Session["vehicleCond"] = Request["drpFVehicleCond"];
			else
				Session["vehicleCond"] = null;

			// This uses the same month/year to first-day and last-day conversion as
			// ibtnShowValues_Click, applied to the ddlFFYear and ddlFTYear fields.
			if (Request["ddlFFYear"].ToString() != "0" && Request["ddlFTYear"].ToString() != "0")
			{
				string frmDate = Request["ddlFFYear"].ToString();
				string toDate = Request["ddlFTYear"].ToString();
				string[] fromSp = frmDate.Split('/');
				string[] toSp = toDate.Split('/');
				string fromMonth = GetMonthIntValues(fromSp[0]);
				string fromYear = fromSp[1];
				string toMonth = GetMonthIntValues(toSp[0]);
				string toYear = toSp[1];
				DateTime dtFrom = DateTime.Parse(fromMonth + "/01/" + fromYear); 
				DateTime dtTo = DateTime.Parse(toMonth + "/" + DaysInMonth(int.Parse(toYear),int.Parse(toMonth)) + "/" + toYear);
				Session["dtFrom"] = dtFrom;
				Session["dtTo"] = dtTo;
			}
			else
			{
				Session["dtFrom"] = DateTime.Parse("01/01/1900");
				Session["dtTo"] = DateTime.Now.Date;
			}
			Response.Redirect("Fastest_Apprec_Cars.aspx");
		}
	
		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (!(Convert.ToBoolean(ViewState["subscription"])))
			{
				Response.Redirect("Classic_Car_Price_Guide.aspx");
			}
			// The redirect happens only when lblMsg shows no message and hidYear has a value;
			// otherwise the handler does nothing and the page simply re-renders.
			if((lblMsg.Text.ToString() == "" )&&(hidYear.Value!="")) 
			{
				// These values come from the posted form fields idYr, idMake, idModel and
				// idVehicle, not from server controls.
				string year = Request["idYr"].ToString();
				string make = Request["idMake"].ToString();
				string model = Request["idModel"].ToString();
				string vehicleCond = Request["idVehicle"].ToString();

				Session["year"] = year;
				Session["make"] = make;
				Session["model"] = model;
				Session["vehicleCond"] = vehicleCond;

				// The range fields here are ddlFYear and ddlTYear, converted the same way as in
				// the other two handlers.
				if (Request["ddlFYear"].ToString() != "0" && Request["ddlTYear"].ToString() != "0")
				{
					string frmDate = Request["ddlFYear"].ToString();
					string toDate = Request["ddlTYear"].ToString();
					string[] fromSp = frmDate.Split('/');
					string[] toSp = toDate.Split('/');
					string fromMonth = GetMonthIntValues(fromSp[0]);
					string fromYear = fromSp[1];
					string toMonth = GetMonthIntValues(toSp[0]);
					string toYear = toSp[1];
					DateTime dtFrom = DateTime.Parse(fromMonth + "/01/" + fromYear); 
					DateTime dtTo = DateTime.Parse(toMonth + "/" + DaysInMonth(int.Parse(toYear),int.Parse(toMonth)) + "/" + toYear);
					Session["dtFrom"] = dtFrom;
					Session["dtTo"] = dtTo;
				}
				else
				{
					Session["dtFrom"] = DateTime.Parse("01/01/1900");
					Session["dtTo"] = DateTime.Now.Date;
				}
				Response.Redirect("Quick_Valuation_Lookup.aspx");
			}
		}
		#endregion //Web Form Designer generated code

		/// <summary>
		/// This method integrates all event handlers.
		/// </summary>
		private void InitializeComponent() 
		{ 
			this.ibtnShowValues.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnShowValues_Click);
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.ibtnShowVehicles.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnShowVehicles_Click);
			
			this.Load += new System.EventHandler(this.Page_Load);
		}

		/// <summary>
		/// Handlers are attached before base.OnInit so they are in place when Load and the postback
		/// click events are raised later in the lifecycle.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void Page_Load(object sender, System.EventArgs e)
		{	
			// No-cache and immediate expiry make the browser refetch the page instead of showing a
			// stored copy.
			Response.Cache.SetCacheability(HttpCacheability.NoCache); Response.Expires = 0; 
			// The Session keys are cleared on every request, including postbacks; because a click
			// handler runs after Load, it writes fresh values for its own search only.
			Session["year"] = null;
			Session["make"] = null;
			Session["model"] = null;
			Session["vehicleCond"] = null;
			Session["dtFrom"] = null;
			Session["dtTo"] = null;
			
			Session["frmYear"] = null;
			Session["toYear"] = null;
			if (!Page.IsPostBack)
			{
				GetArray();
				string str_year = Convert.ToString(DateTime.Now.Date.Year);
				string str_month = DateTime.Now.Date.ToString("MMM");

				// The maximum month and year come from the first line of MaxLastDate.txt and are
				// cached; str_month and str_year keep the current date when that line is missing.
				if(Cache["MaxMonth"]==null || Cache["MaxYear"]==null)
				{
					string pathMaxLastDate = Server.MapPath("valbeVo\\HVT\\MaxLastDate.txt");
					StreamReader streamreader = File.OpenText(pathMaxLastDate);
					try
					{
						string strrw = "";
						strrw = streamreader.ReadLine();
						if (strrw != null) 
						{
							// The first three characters are the month and the next four are the
							// year, so a line "Mar2010" gives "Mar" and "2010".
							str_month = strrw.Trim().Substring(0,3);
							// The entry is dropped when the file changes, through the
							// CacheDependency, or after 10 days without use, through the sliding
							// expiration; DateTime.MaxValue means no absolute expiry.
							Cache.Insert("MaxMonth", str_month, new CacheDependency(pathMaxLastDate), DateTime.MaxValue, TimeSpan.FromDays(10));

							str_year = strrw.Trim().Substring(3,4);
							Cache.Insert("MaxYear", str_year, new CacheDependency(pathMaxLastDate), DateTime.MaxValue, TimeSpan.FromDays(10));

						}
						streamreader.Close();
					}
					finally
					{
						if(streamreader!=null)
						
                      ((IDisposable)streamreader).Dispose();
					}
				}
				else
				{
					str_month = Cache["MaxMonth"].ToString();
					str_year = Cache["MaxYear"].ToString();

				}

				hidMaxMonth.Value = str_month;
				hidMaxYear.Value = str_year;
				string[] arrCurryear = new  string[]{"Jan","Feb","Mar","Apr","May","Jun","Jul","Aug","Sep","Oct","Nov","Dec"};				
				string yearStringFrm = "";

				yearStringFrm = "<option value='0'>Month/Year</option>";
				// Lists every month/year from Jan/2002 up to the maximum. With a maximum of
				// Mar/2010, the list runs Jan/2002 through Dec/2009, then Jan, Feb and Mar 2010,
				// and the inner break stops after Mar.
				for(int i=2002;i<=Convert.ToInt32(str_year);i++)
				{
					for(int j=0;j<arrCurryear.Length;j++)
					{
						string myyear = "";
						myyear = arrCurryear[j] + "/" + i;
						string jsyearFrm = yearStringFrm;
							yearStringFrm = jsyearFrm + "<option value='" + myyear + "'>" + myyear + "</option>";
						if (int.Parse(str_year)==i)
						{
							if(str_month==arrCurryear[j])
							{
								break;
							}
						}
					}
				}
				hidYearFrm.Value = yearStringFrm ;

				/** Member Permission **/
				ViewState["subscription"] = false;
				// ViewState["subscription"] stays false unless the mid cookie holds a member id
				// with a qualifying subscription row.
				if(Request.Cookies["mid"] != null) 
				{
					if(Request.Cookies["mid"].Value.Trim() != "")
					{
						int id = 0;
						string strCookie = "";
						strCookie = Request.Cookies["mid"].ToString();

						if (Request.Cookies["mid"] != null)
						{
							// The cookie value is parsed as an integer, so a non-numeric value
							// throws here.
							id = int.Parse(Request.Cookies["mid"].Value);
							clsMember objClsMember = new clsMember();
							objClsMember.IntMemberId = id;

							bool flag = false;
							DateTime dt = DateTime.Now;
							SqlDataReader dr = objClsMember.GetMemberHVTSubsciberDetails();
							if(dr != null)
							{
								while(dr.Read())
								{
									DateTime dtnew = Convert.ToDateTime(dr["dtExpiresOn"].ToString().Trim());

									// A row qualifies when now is earlier than or equal to
									// dtExpiresOn, and it sets flag only when cUserType is
									// "member".
									if((DateTime.Compare(dt, dtnew)<0) || (DateTime.Compare(dt, dtnew)==0))
									{
										if (dr["cUserType"].ToString().Trim() == "member")
										{
											flag = true;
											ViewState["subscription"] = true;
										}
										else
											ViewState["subscription"] = false;
									}
								}
							}
							else
							{
								ViewState["subscription"] = false;
							}
							objClsMember.dbclose();
							objClsMember = null;

							// Without a qualifying row, all three buttons show the subscribe
							// image, and their handlers redirect to Classic_Car_Price_Guide.aspx.
							if(!flag)
							{								
								ViewState["subscription"] = false;
								ibtnSubmit.ImageUrl = "images/buttons/but_subscribe_now.gif";
								ibtnShowValues.ImageUrl = "images/buttons/but_subscribe_now.gif";
								ibtnShowVehicles.ImageUrl = "images/buttons/but_subscribe_now.gif";
							}
						}
					}
				}
				// Initial sort state for the QV, VP and FAV groups is descending on Per, kept in
				// ViewState across postbacks.
				ViewState["QV_SortOrder"] = "Desc";
				ViewState["QV_SortTRCol"] = "Per";
				ViewState["VP_SortOrder"] = "Desc";
				ViewState["VP_SortTRCol"] = "Per";
				ViewState["FAV_SortOrder"] = "Desc";
				ViewState["FAV_SortTRCol"] = "Per";
			}
			// The client-side script hooks are added only for subscribers, on every request,
			// because attributes added here are not kept between requests.
			if (Convert.ToBoolean(ViewState["subscription"]))
			{
				ibtnSubmit.Attributes.Add("onclick","return Validate();");
				ibtnShowValues.Attributes.Add("onclick","return showValues();");
				ibtnShowVehicles.Attributes.Add("onclick","return showVehicles();");
			}
		}	
	}
}
