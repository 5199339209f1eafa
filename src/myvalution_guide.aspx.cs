/*
 * Implements the code-behind of a members' valuation guide page that gathers search filters and
 * hands them to three result pages through session state. Page_Load clears every filter key in
 * Session on each request. On the first visit it builds option markup for the make, model, year
 * and month/year pickers into hidden fields. It also decides from the "mid" cookie whether the
 * member has a current subscription and records that in ViewState. Each image button handler then
 * rechecks that flag, turns the posted picker values into session entries and a dtFrom/dtTo range,
 * and redirects. Because Load runs before click events, the handlers always start from the cleared
 * session.
 */
namespace Classic
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using System.IO;
    using System.Text;
	
	/// <summary>
	/// Summary description for members_myvalution_guide.
	/// </summary>
	public class members_myvalution_guide : System.Web.UI.Page
	{		
		#region variable/control declaration
		protected System.Web.UI.HtmlControls.HtmlTable Table117;
		protected System.Web.UI.WebControls.Label lblMsg;
		protected System.Web.UI.WebControls.DropDownList ddlVProFMonth;
		protected System.Web.UI.WebControls.DropDownList ddlVProTMonth;
		protected System.Web.UI.WebControls.DataGrid dgFastest1;
		protected System.Web.UI.WebControls.DataGrid dgFastest2;
		protected System.Web.UI.WebControls.DataGrid dgFastest3;
		protected System.Web.UI.WebControls.DataGrid dgQuickValuation1;
		protected System.Web.UI.WebControls.DataGrid dgQuickValuation2;
		protected System.Web.UI.WebControls.DataGrid dgQuickValuation3;
		protected System.Web.UI.WebControls.DataGrid dgValuationPortfolio1;
		protected System.Web.UI.WebControls.DataGrid dgValuationPortfolio2;
		protected System.Web.UI.WebControls.DataGrid dgValuationPortfolio3;		
		DataSet dsMake       = new DataSet();
		DataSet dsModel      = new DataSet();
		DataSet dsYear       = new DataSet();
		protected System.Web.UI.WebControls.Panel pnlValuationProfile;
		protected System.Web.UI.WebControls.Panel pnlFastest;
		protected System.Web.UI.WebControls.DropDownList ddlTMonth;
		protected System.Web.UI.WebControls.DropDownList ddlTYear;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidVehValFrom;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidVehValTo;
		protected System.Web.UI.WebControls.DropDownList ddlVProModel;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div3;
		protected System.Web.UI.HtmlControls.HtmlInputButton btnDisplay;
		protected System.Web.UI.WebControls.DropDownList ddlFTMonth;
		protected System.Web.UI.WebControls.DropDownList ddlFTYear;
		protected System.Web.UI.WebControls.DropDownList ddlFFyear;
		protected System.Web.UI.WebControls.DropDownList ddlFFYear;
		protected System.Web.UI.WebControls.Label lblCopyRight;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidVCond;
		protected System.Web.UI.WebControls.DropDownList ddlFFMonth;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidTYear;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidQYear;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidModelStr;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidMakeStr;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidMake;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidModel;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidFastAppCond;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidFastAppFYear;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidFastAppMake;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidFastAppModel;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidFastAppTYear;
		protected System.Web.UI.WebControls.ImageButton ibtnShowVehicles;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidFastAppValFYear;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidFastAppValTYear;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidYear;
		protected System.Web.UI.WebControls.ImageButton ibtnShowValues;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidFYear;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidYearFrm;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidYearTo;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidMaxMonth;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidMaxYear;
		#endregion

		#region function  To Convert DataTable to JavaScript Array
		/// <summary>
		/// Writes a client script that recreates dt as a two-dimensional JavaScript array named
		/// arrName, one inner array per row with one slot per column. Each cell is passed through
		/// the client function fdU. Key is the registration key, so a second call with the same key
		/// on one page adds nothing.
		/// </summary>
		public void CsToJsArrayWithBR(System.Web.UI.Page senderPage,System.Data.DataTable dt,string arrName,string Key)
		{
			string scriptKey = Key;
			string javaScript = "<script language=JavaScript>\n";
			int rowCount;

			// The outer array is sized from the row count, and the loop emitted here gives every
			// row an inner array sized from the column count before any cell is assigned.
			javaScript += " " + arrName +" = new Array("+dt.Rows.Count+");\n";
			javaScript += " for(cnt="+0+";cnt<"+dt.Rows.Count+";cnt++){";
			javaScript += " "+arrName+"[cnt]=new Array("+dt.Columns.Count+");}\n";

			rowCount=0;
			foreach(System.Data.DataRow dr in dt.Rows)
			{
				for(int colCount=0;colCount<dt.Columns.Count;colCount++)
				{
					// Single quotes are escaped so the value stays inside the quoted literal, and
					// Windows line breaks become <br>. A cell holding O'Neil is emitted as
					// fdU('O\'Neil').
					javaScript += ""+arrName+"["+rowCount+"]["+colCount+"]=fdU('"+dr[colCount].ToString().Replace("'","\\'").Replace("\r\n","<br>")+"');";
				}
				javaScript += "\n";
				rowCount+=1;
			}
			javaScript += "</script>";
			senderPage.RegisterClientScriptBlock(scriptKey,javaScript);
		}

		#endregion

		#region  Find number of days in a month
		private string DaysInMonth(int nYear, int nMonth)
		{
			// February follows the Gregorian leap rule: 2000 gives "29" (divisible by 400), 1900
			// gives "28" (divisible by 100 but not 400), 2004 gives "29". nMonth must be 1 to 12,
			// or the index is out of range.
			string[] DaysArray = new string[12] {"31",((nYear % 400 == 0) || (nYear % 4 == 0 && nYear % 100 != 0)) ? "29" : "28","31","30","31","30","31","31","30","31","30","31"};
			return DaysArray[nMonth - 1];
		}
		#endregion

		#region Make,model region year array
		/// <summary>
		/// Fills three hidden fields with option markup read from clsMake: a make select, a model
		/// select and a list of year options. Rows whose first column is DBNull are skipped. The
		/// values are written into the markup without any encoding.
		/// </summary>
		public void GetArray()
		{
			System.Text.StringBuilder strMakeStr = new System.Text.StringBuilder();
			System.Text.StringBuilder strModelStr = new System.Text.StringBuilder();
			System.Text.StringBuilder strQYearStr = new System.Text.StringBuilder();

			strMakeStr.Length = 0;
			strModelStr.Length = 0;
			strQYearStr.Length = 0;

			clsMake objClsMake = new clsMake();

			SqlDataReader dr =	objClsMake.GetAllIVMakesforFastAppCarYear();
			if(dr.HasRows)
			{
				strMakeStr.Append("<select id='drpFMake' name='drpFMake' style='width:200px;' onchange='javascript:return fillModelFastApp();' class='field3'>\n");
				strMakeStr.Append("<option value='0'>Select Make</option>;\n");
				while(dr.Read())
				{
					if(dr[0] != System.DBNull.Value)
					{				
						strMakeStr.Append("<option value='"+ dr[0].ToString() +"'>"+ dr[0].ToString() +"</option>\n");
					}
				}
				dr.Close();
				strMakeStr.Append("</select>");

			}
			// When the reader has no rows, the builder is still empty, so the hidden field gets an
			// empty string rather than an empty select.
			hidMakeStr.Value = strMakeStr.ToString();

			SqlDataReader dr2 =	objClsMake.GetAllIVModelsforFastAppCarMakeAndYear();
			if(dr2.HasRows)
			{
				strModelStr.Append("<select id='drpFModel' name='drpFModel' style='width:200px;' onchange='javascript:return fillVehicleCondFastApp();' class='field3'>\n");
				strModelStr.Append("<option value='0'>Select Model</option>;\n");
				while(dr2.Read())
				{
					if(dr2[0] != System.DBNull.Value)
					{				
						strModelStr.Append("<option value='"+ dr2[0].ToString() +"'>"+ dr2[0].ToString() +"</option>\n");
					}
				}
				dr2.Close();
				strModelStr.Append("</select>");

			}
			hidModelStr.Value = strModelStr.ToString();					

			SqlDataReader dr3 =	objClsMake.GetAllIVYears();
			if(dr3.HasRows)
			{
				strQYearStr.Append("");
				strQYearStr.Append("<option value='0'>Select Year</option>");
				while(dr3.Read())
				{
					if(dr3[0] != System.DBNull.Value)
					{				
						strQYearStr.Append("<option value='"+ dr3[0].ToString() +"'>"+ dr3[0].ToString() +"</option>\n");
					}
				}
				dr3.Close();
				strQYearStr.Append("</select>");

			}
			hidQYear.Value = strQYearStr.ToString();					
			
			// Called only after all three readers are consumed, so the readers are read before the
			// clsMake connection is closed.
			objClsMake.dbclose();
			objClsMake=null;
	
		}
		#endregion
		#region Get Month function		

		/// <summary>
		/// Maps a three-letter English month abbreviation, after trimming, to its month number as
		/// text. Any other input, including a different case such as "jan", returns an empty
		/// string.
		/// </summary>
		private string GetMonthIntValues(string strMonth)
		{			
			String s = strMonth.ToString().Trim();
			switch(s)    
			{ 
				case "Jan":
					return "1";
				case "Feb":
					return "02";       
				case "Mar":
					return"03";      
				case "Apr":
					return "04";      
				case "May":
					return "05";      
				case "Jun":
					return "06";      
				case "Jul":
					return "07";      
				case "Aug":
					return "08";      
				case "Sep":
					return "09";     
				case "Oct":
					return "10";      
				case "Nov":
					return "11";      
				case "Dec":
					return "12";      
			}
			return "";
		}
		#endregion

		#region ibtnShowValues Click function
		/// <summary>
		/// Turns the valuation-portfolio month/year range into a session date range and always ends
		/// in a redirect. Response.Redirect ends the request, so a non-subscriber is sent to the
		/// price guide before any session value is set.
		/// </summary>
		private void ibtnShowValues_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (!Convert.ToBoolean(ViewState["subscription"]))
				Response.Redirect("Classic_Car_Price_Guide.aspx");
		
			// Both pickers use "0" as the no-choice value. A range is built only when both ends
			// are chosen; otherwise the whole span is used.
			if (Request["ddlVProFYear"].ToString()!="0" && Request["ddlVProTYear"].ToString()!="0")
			{
				string strFYear = Request["ddlVProFYear"].ToString();
				string strTYear = Request["ddlVProTYear"].ToString();
							
				string[] fArr, tArr;//arrays to hold month/year seperately
				string fMonth, fYear, tMonth, tYear;

				// Values come from the options built in Page_Load, in the form "Mon/yyyy", so
				// index 0 is the month abbreviation and index 1 is the year.
				fArr=strFYear.Split('/');
				tArr=strTYear.Split('/');

				fMonth = GetMonthIntValues(fArr[0]);
				fYear  = fArr[1]; 
						
				tMonth = GetMonthIntValues(tArr[0]);
				tYear  = tArr[1];
						
				DateTime dtFrom		= DateTime.Parse(fMonth + "/01/" + fYear); 
				// The text is built as month/day/year and runs from the first day of the start
				// month to the last day of the end month. For "Feb/2004" the end is built as
				// "02/29/2004", because DaysInMonth(2004, 2) returns "29".
				DateTime dtTo		= DateTime.Parse(tMonth + "/" + DaysInMonth(int.Parse(tYear), int.Parse(tMonth)) + "/" + tYear);  
				
				//save the values to session
				Session["dtFrom"]	= dtFrom;
				Session["dtTo"]		= dtTo;

				Response.Redirect("Saved_Valuation_Portfolio.aspx");

			}
			else	// No selection made
			{
				// The open range starts on 1 January 1900 and runs to today, with no time part.
				Session["dtFrom"]	= DateTime.Parse("01/01/1900");
				Session["dtTo"]		= DateTime.Now.Date;
				//save the values to session
				Response.Redirect("Saved_Valuation_Portfolio.aspx");
			}
		}
		#endregion

		#region Vehicles Show Values
		/// <summary>
		/// Records the fastest-appreciating search filters in Session and redirects. Each filter is
		/// stored only when its posted value is not "0", and is set to null otherwise, so later
		/// pages can treat null as no filter.
		/// </summary>
		private void ibtnShowVehicles_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (!Convert.ToBoolean(ViewState["subscription"]))
				Response.Redirect("Classic_Car_Price_Guide.aspx");
		
			if (Request["ddlFFVcYear"].ToString()!="0")
				Session["frmYear"]  = Request["ddlFFVcYear"];
			else
				Session["frmYear"]  = null;
			
			if (Request["ddlFTVcYear"].ToString()!="0")
				Session["toYear"]  = Request["ddlFTVcYear"];
			else
				Session["toYear"]  = null;
			
			if (Request["drpFMake"].ToString()!="0")
				Session["make"]  = Request["drpFMake"];
			else
				Session["make"]  = null;
			
			if (Request["drpFModel"].ToString()!="0")
				Session["model"]  = Request["drpFModel"];
			else
				Session["model"]  = null;
			if(Request["drpFVehicleCond"].ToString()!="0")
				Session["vehicleCond"]  = Request["drpFVehicleCond"];
			else
				Session["vehicleCond"]  = null;


			// Uses the same Mon/yyyy conversion as the portfolio handler, applied to the ddlFFYear
			// and ddlFTYear posted values.
			if (Request["ddlFFYear"].ToString()!="0" && Request["ddlFTYear"].ToString()!="0")
			{
				string strFYear = Request["ddlFFYear"].ToString();
				string strTYear = Request["ddlFTYear"].ToString();
							
				string[] fArr, tArr;//arrays to hold month/year seperately
				string fMonth, fYear, tMonth, tYear;

				fArr=strFYear.Split('/');
				tArr=strTYear.Split('/');

				fMonth = GetMonthIntValues(fArr[0]);
				fYear  = fArr[1]; 
						
				tMonth = GetMonthIntValues(tArr[0]);
				tYear  = tArr[1];
						
				DateTime dtFrom		= DateTime.Parse(fMonth + "/01/" + fYear); 
				DateTime dtTo		= DateTime.Parse(tMonth + "/" + DaysInMonth(int.Parse(tYear), int.Parse(tMonth)) + "/" + tYear);  
					
				//save the values to session
				Session["dtFrom"]	= dtFrom;
				Session["dtTo"]		= dtTo;
			
			}
			else	// No selection made
			{
				Session["dtFrom"]	= DateTime.Parse("01/01/1900");
				Session["dtTo"]		= DateTime.Now.Date;
			}
			// The redirect is outside the if/else, so it happens whether or not a date range was
			// chosen.
			Response.Redirect("Fastest_Apprec_Cars.aspx");
		}
		#endregion

		#region Submit Vehicles
		/// <summary>
		/// Stores the quick-valuation choices of year, make, model and condition, plus a date
		/// range, in Session and redirects to the lookup page. If lblMsg holds text or hidYear is
		/// empty, nothing is stored and the page simply renders again.
		/// </summary>
		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{			
			if (!Convert.ToBoolean(ViewState["subscription"]))
				Response.Redirect("Classic_Car_Price_Guide.aspx");		
		
			if (lblMsg.Text.ToString()=="" && hidYear.Value != "")
			{
				// These values come from the idYr, idMake, idModel and idVehicle request fields.
				// They are stored exactly as posted, with no check against "0".
				string strPYear = Request["idYr"].ToString();
				string strMake  = Request["idMake"].ToString();
				string strModel = Request["idModel"].ToString();
				string strCond  = Request["idVehicle"].ToString();
				
				Session["year"]		= strPYear;
				Session["make"]		= strMake;
				Session["model"]	= strModel;
				Session["vehicleCond"]= strCond;
			
				if (Request["ddlFYear"].ToString()!="0" && Request["ddlTYear"].ToString()!="0")
				{
					string strFYear = Request["ddlFYear"].ToString();
					string strTYear = Request["ddlTYear"].ToString();
							
					string[] fArr, tArr;//arrays to hold month/year seperately
					string fMonth, fYear, tMonth, tYear;

					fArr=strFYear.Split('/');
					tArr=strTYear.Split('/');

					fMonth = GetMonthIntValues(fArr[0]);
					fYear  = fArr[1]; 
						
					tMonth = GetMonthIntValues(tArr[0]);
					tYear  = tArr[1];
						
					DateTime dtFrom		= DateTime.Parse(fMonth + "/01/" + fYear); 
					DateTime dtTo		= DateTime.Parse(tMonth + "/" + DaysInMonth(int.Parse(tYear), int.Parse(tMonth)) + "/" + tYear);  
					
					//save the values to session
					Session["dtFrom"]	= dtFrom;
					Session["dtTo"]		= dtTo;
			
				}
				else	// No selection made
				{
					Session["dtFrom"]	= DateTime.Parse("01/01/1900");
					Session["dtTo"]		= DateTime.Now.Date;
				}
			
				Response.Redirect("Quick_Valuation_Lookup.aspx");
			}			 
		}
		#endregion

		#region Event wiring
		private void InitializeComponent()
		{    
			this.ibtnShowValues.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnShowValues_Click);
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.ibtnShowVehicles.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnShowVehicles_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region OnInit Function
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the Load and Click handlers are attached
		/// before the page raises those events.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		#endregion

		#region Page Load
		/// <summary>
		/// Runs on every request, including postbacks, before any click handler.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{		
			
			// Marks the response as not cacheable and already expired, so the browser refetches
			// the page.
			this.Page.Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);
			Response.Expires =0;
			// Every filter key is reset on each load, so a handler only passes on values from the
			// current post. It also means that returning to this page drops any earlier search.
			Session["year"] = null;
			Session["make"] = null;
			Session["model"] = null;
			Session["vehicleCond"] = null;
			Session["dtFrom"] = null; 
			Session["dtTo"] = null;
			Session["frmYear"] = null;
			Session["toYear"] = null;

			if (!this.Page.IsPostBack)
			{			
				GetArray();

				#region Get MaxmumPossible values
				string strFYear;
				string strFMonth;

				strFYear = System.Convert.ToString(System.DateTime.Now.Date.Year);
				strFMonth = System.DateTime.Now.Date.ToString("MMM");

				// The newest available month and year are cached together. If either entry is
				// missing, both are reloaded from MaxLastDate.txt. If the file's first line is
				// null, the current month and year are used instead.
				if((Cache["MaxMonth"] == null) || (Cache["MaxYear"] == null))
				{
					string cachePath = Server.MapPath("valbeVo\\HVT\\MaxLastDate.txt");
					StreamReader sr=File.OpenText(cachePath);
				
					try
					{
						string strAppSettingValue;
						strAppSettingValue="";

						strAppSettingValue=sr.ReadLine();
					
						if (strAppSettingValue != null)
						{
							// The first line is expected to hold a three-letter month followed by
							// a four-digit year. Characters 0 to 2 give the month and characters 3
							// to 6 give the year. Both cache entries depend on the file, so
							// editing it evicts them; otherwise they expire after ten days without
							// use.
							strFMonth=strAppSettingValue.Trim().Substring(0,3);
							Cache.Insert("MaxMonth",strFMonth,new System.Web.Caching.CacheDependency(cachePath), DateTime.MaxValue, TimeSpan.FromDays(10));

							strFYear=strAppSettingValue.Trim().Substring(3,4);
							Cache.Insert("MaxYear",strFYear,new System.Web.Caching.CacheDependency(cachePath), DateTime.MaxValue, TimeSpan.FromDays(10));
						}
						sr.Close();
					}
					finally
					{
						if (sr!=null)
							((IDisposable)sr).Dispose();
					}
				}
				else
				{
					strFMonth=Cache["MaxMonth"].ToString();
					strFYear=Cache["MaxYear"].ToString();
				}
							
				hidMaxMonth.Value = strFMonth;
				hidMaxYear.Value = strFYear;

				#endregion
		
				#region Load Month-YearCombo 
				string[] Months = new String[12]{"Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul",
													"Aug", "Sep", "Oct", "Nov", "Dec"};
			
				string strMonthYear;
	
				strMonthYear="";

				//Load from to
				strMonthYear="<option value='0'>Month/Year</option>";
				// Builds one option per month from Jan/2002 up to the newest month. Because the
				// outer loop stops at the newest year, the inner break on the matching month ends
				// the list there. If the newest month were Mar, the last options would be Jan, Feb
				// and Mar of that year.
				for (int i = 2002; i <= System.Convert.ToInt32(strFYear); i++)
				{
					for (int j = 0; j < Months.Length; j++)
					{
						string sl;

						sl="";
						sl = Months[j] +"/" + i;
						string strCombo;
					
						strCombo=strMonthYear;
			
						strMonthYear = strCombo + "<option value='" + sl + "'>" + sl + "</option>";

						if ((int.Parse(strFYear)==i) && (strFMonth==Months[j]))
						{
							break;
						}

					}//for j
				}//for i
				hidYearFrm.Value = strMonthYear;
				#endregion
				
				// Subscription defaults to false, and only a matching record below sets it to
				// true. Because it lives in ViewState, postbacks keep the result of this
				// first-load check.
				ViewState["subscription"]=false;				
				if (Request.Cookies["mid"] != null)			// Member login
				{
					if (Request.Cookies["mid"].Value.Trim() != "")
					{
						int intMemberID=0;
						String memType;
						memType = "";
						memType = Request.Cookies["mid"].ToString();
						if (Request.Cookies["mid"] != null)
						{
							// The cookie value must be an integer member id; any other non-blank
							// value makes int.Parse throw.
							intMemberID = int.Parse(Request.Cookies["mid"].Value);								
							clsMember objMember = new clsMember();
							objMember.IntMemberId = intMemberID;
							Boolean blnSubscribed = false;
							DateTime dtNow=DateTime.Now;
							SqlDataReader objSDR	;
							objSDR = objMember.GetMemberHVTSubsciberDetails();
									
							if(objSDR != null)
							{
								while(objSDR.Read())
								{
									DateTime dttoday=Convert.ToDateTime(objSDR["dtExpiresOn"].ToString().Trim());													
									// A row counts when its expiry is now or later and cUserType
									// is "member". Each row read can overwrite the ViewState flag,
									// while blnSubscribed, once true, stays true.
									if (DateTime.Compare(dtNow, dttoday) < 0 || DateTime.Compare(dtNow, dttoday) == 0) //date lesser or equal
										if (objSDR["cUserType"].ToString().Trim() == "member")
										{
											blnSubscribed = true;
											ViewState["subscription"]=true;	
										}
										else
											ViewState["subscription"]=false;																	
								}				
							}
							else
								ViewState["subscription"]=false;

							objMember.dbclose();
							objMember=null;
							// Non-subscribers see all three buttons as a subscribe-now image, and
							// the click handlers redirect them to the price guide page.
							if (!blnSubscribed)
							{
								ViewState["subscription"]=false;
								ibtnSubmit.ImageUrl	= "images/buttons/but_subscribe_now.gif";
								ibtnShowValues.ImageUrl	= "images/buttons/but_subscribe_now.gif";
								ibtnShowVehicles.ImageUrl	= "images/buttons/but_subscribe_now.gif";								
							}	
						}
					}
				}

				// These lines seed descending order on the "Per" column for the QV, VP and FAV
				// sort keys.
				ViewState["QV_SortOrder"]  = "Desc";
				ViewState["QV_SortTRCol"]  = "Per";

				ViewState["VP_SortOrder"]  = "Desc";
				ViewState["VP_SortTRCol"]  = "Per";

				ViewState["FAV_SortOrder"]  = "Desc";
				ViewState["FAV_SortTRCol"]  = "Per";
			}
			// The client-side onclick checks are attached only for subscribers, so the buttons of
			// a non-subscriber post back directly.
			if (Convert.ToBoolean(ViewState["subscription"]))
			{
				ibtnSubmit.Attributes.Add("onclick","return Validate();");
				ibtnShowValues.Attributes.Add("onclick","return showValues();");
				ibtnShowVehicles.Attributes.Add("onclick","return showVehicles();");
			}
		}
		#endregion
	}
}
