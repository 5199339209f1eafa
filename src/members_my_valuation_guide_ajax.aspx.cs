/*
 * A members' page that sets up three vehicle-value lookups for subscribers. Each one saves its
 * choices in Session and then redirects to a results page. On the first request it writes year,
 * make and model lists into the page as JavaScript arrays for the client-side dropdowns. It also
 * takes the latest data month and year from a text file, held in the ASP.NET cache, and puts them
 * in hidden fields. Whether the member has an active subscription is found from the "mid" cookie
 * and kept in ViewState. Page_Load clears every Session key first, and the click handlers that run
 * after it fill those keys in again.
 */
using System; 
using System.Data; 
using System.Data.SqlClient; 
using System.Web.UI; 
using System.Web.UI.WebControls; 
using System.Web.UI.WebControls.WebParts; 
using System.Web.UI.HtmlControls; 



namespace Classic
{
    public partial class members_my_valuation_guide_ajax : Page
    {
        /// <summary>
        /// These hold the year, make and model lists only while Page_Load turns each first table
        /// into a client array; each is disposed straight after.
        /// </summary>
        DataSet dsYear = new DataSet();
        DataSet dsMake = new DataSet();
        DataSet dsModel = new DataSet();
        #region WebForm Designer generated code

        /// <summary>
        /// InitializeComponent runs before base.OnInit, so the click and Load handlers are attached
        /// before the page raises Load and the postback events.
        /// </summary>
        protected override void OnInit(EventArgs e)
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
            this.ibtnShowValues.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnShowValues_Click);
            this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
            this.ibtnShowVehicles.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnShowVehicles_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        #endregion
        #region Substitution Engine helpers        
        /// <summary>
        /// Writes a table into the page as a JavaScript two-dimensional array named arrName,
        /// registered under Key; ASP.NET emits only one block per key, so a second call with the
        /// same Key adds nothing. For example, 2 rows and 3 columns give new Array(2), a loop that
        /// fills each slot with new Array(3), then six cell assignments.
        /// </summary>
        public void CsToJsArrayWithBR(System.Web.UI.Page senderPage, DataTable dt, string arrName, string Key)
        {
            string strScriptKey = Key;

            string strScript = "<script language=JavaScript>\n";
            strScript += " " + arrName + " = new Array(" + dt.Rows.Count + ");\n";
            strScript += " for(cnt=0;cnt<" + dt.Rows.Count + ";cnt++){";
            strScript += " " + arrName + "[cnt]=new Array(" + dt.Columns.Count + ");";
            strScript += "}\n";

            int outerIndex = 0;
            foreach (DataRow dr in dt.Rows)
            {
                for (int innerIndex = 0; innerIndex <= dt.Columns.Count - 1; innerIndex++)
                {
                    // Each cell is passed through the client function fdU as a single-quoted
                    // literal, so single quotes are backslash-escaped and CRLF line breaks become
                    // <br> tags.
                    strScript += "" + arrName + "[" + outerIndex + "][" + innerIndex + "]=fdU('" + dr[innerIndex].ToString().Replace("'", "\\'").Replace("\r\n", "<br>") + "');";
                }
                strScript += "\n";
                outerIndex++;
            }
            strScript+="</script>";
            senderPage.RegisterClientScriptBlock(strScriptKey,strScript);
        }


        /// <summary>
        /// Turns a three-letter English month abbreviation, after trimming, into a month-number
        /// string for the date strings built in the click handlers; any other text gives "".
        /// </summary>
        private string GetMonthIntValues(string strMonth)
        {
            string strReturn = "";

            //match the month name and return its month number
            switch (strMonth.ToString().Trim())
            {
                // Jan gives "1" and the other months give two-digit strings; DateTime.Parse and
                // Int32.Parse read "1" and "01" the same.
                case "Jan":
                    strReturn = "1";
                    break;
                case "Feb":
                    strReturn = "02";
                    break;
                case "Mar":
                    strReturn = "03";
                    break;
                case "Apr":
                    strReturn = "04";
                    break;
                case "May":
                    strReturn = "05";
                    break;
                case "Jun":
                    strReturn = "06";
                    break;
                case "Jul":
                    strReturn = "07";
                    break;
                case "Aug":
                    strReturn = "08";
                    break;
                case "Sep":
                    strReturn = "09";
                    break;
                case "Oct":
                    strReturn = "10";
                    break;
                case "Nov":
                    strReturn = "11";
                    break;
                case "Dec":
                    strReturn = "12";
                    break;
            }

            return strReturn;
        }
        #endregion
        protected System.Web.UI.WebControls.DropDownList ddlFFMonth;
        protected System.Web.UI.WebControls.DropDownList ddlFFYear;
        protected System.Web.UI.WebControls.DropDownList ddlFTMonth;
        protected System.Web.UI.WebControls.Label lblMsg;
        protected System.Web.UI.WebControls.DropDownList ddlTMonth;
        protected System.Web.UI.WebControls.DropDownList ddlTYear;
        protected System.Web.UI.WebControls.ImageButton ibtnSubmit; 
        protected System.Web.UI.WebControls.DropDownList ddlVProFMonth;
        protected System.Web.UI.WebControls.DropDownList ddlVProTMonth;
        protected System.Web.UI.WebControls.DropDownList ddlVProModel;
        protected System.Web.UI.WebControls.DataGrid dgQuickValuation1;
        protected System.Web.UI.WebControls.DataGrid dgQuickValuation2;
        protected System.Web.UI.WebControls.DataGrid dgQuickValuation3;
        protected System.Web.UI.WebControls.DataGrid dgFastest1;
        protected System.Web.UI.WebControls.DataGrid dgFastest2;
        protected System.Web.UI.WebControls.DataGrid dgFastest3;
        protected System.Web.UI.WebControls.Panel pnlFastest;
        protected System.Web.UI.WebControls.DataGrid dgValuationPortfolio1;
        protected System.Web.UI.WebControls.DataGrid dgValuationPortfolio2;
        protected System.Web.UI.WebControls.DataGrid dgValuationPortfolio3;
        protected System.Web.UI.WebControls.Panel pnlValuationProfile;
        
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div1; 
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div3;

        protected System.Web.UI.HtmlControls.HtmlTable Table117;
        protected System.Web.UI.WebControls.DropDownList ddlFFyear;
        protected System.Web.UI.WebControls.DropDownList ddlFTYear;
        protected System.Web.UI.WebControls.ImageButton ibtnShowVehicles;
        protected System.Web.UI.WebControls.Label lblCopyRight;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidYear;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidMake;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidModel;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidVCond;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidFYear;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidTYear;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidFastAppValFYear;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidFastAppValTYear;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidFastAppFYear;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidFastAppTYear;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidFastAppMake;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidFastAppModel;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidFastAppCond;
        protected System.Web.UI.WebControls.ImageButton ibtnShowValues;
        protected System.Web.UI.HtmlControls.HtmlInputButton btnDisplay;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidVehValFrom;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidVehValTo;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidMaxMonth;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidMaxYear;

        /// <summary>
        /// Runs on every request, before the image-button click handlers. First-load setup happens
        /// only when the request is not a postback; the client onclick hooks are added on every
        /// request for subscribers.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            #region setting session to null
            // Clears every Session key the click handlers write, so values left over from an
            // earlier search never reach the results pages. This is safe because Load runs before
            // the click events, which then set the keys again.
            Session["year"] = null;
            Session["make"] = null;
            Session["model"] = null;
            Session["vehicleCond"] = null;
            Session["dtFrom"] = null;
            Session["dtTo"] = null;
            Session["frmYear"] = null;
            Session["toYear"] = null;
            #endregion

            if (!Page.IsPostBack)
            {
                #region create js arrays
                // Each list goes through clsMake.CsToJsArray into a named client array (arrYears,
                // arrAllMake, arrAllModels) that the page script uses to fill the dropdowns.
                clsMake objMake = new clsMake();
                dsYear = objMake.GetAllIVYearsDS();
                objMake.CsToJsArray(this, dsYear.Tables[0], "arrYears", "Year");
                dsYear.Dispose();
                dsMake = objMake.GetMakesforYearFastCarApp();
                objMake.CsToJsArray(this, dsMake.Tables[0], "arrAllMake", "Make");
                dsMake.Dispose();
                dsModel = objMake.GetModelsforMakeYearFastCarApp();
                objMake.CsToJsArray(this, dsModel.Tables[0], "arrAllModels", "Models");
                dsModel.Dispose();
                #endregion
                // The current year, and the current month abbreviation in the current culture, are
                // the fallback if the data file has no first line.
                string strMaxYear = Convert.ToString(System.DateTime.Now.Date.Year);
                string strMaxMonth=System.DateTime.Now.Date.ToString("MMM");
			
                //get values from data file into cache if not exist in cache
                if(Cache["MaxMonth"]==null || Cache["MaxYear"]==null)
                {
                    // The file is read again whenever either cache key is missing, so both values
                    // are always refreshed together.
                    string strPath=Server.MapPath("valbeVo\\HVT\\MaxLastDate.txt");
                    System.IO.StreamReader getDateTextFile=System.IO.File.OpenText(strPath);
                    try
                    {
                        string strGetDateLine="";
                        if((strGetDateLine=getDateTextFile.ReadLine()) != null)
                        {
                            // The first line, once trimmed, must start with a three-letter month
                            // followed by a four-digit year; a trimmed line shorter than seven
                            // characters makes Substring throw.
                            strMaxMonth=strGetDateLine.Trim().Substring(0,3).ToString();
                            // DateTime.MaxValue means there is no absolute expiry. The entry is
                            // dropped after ten days without use, or at once when the file
                            // changes, through the file dependency.
                            Cache.Insert("MaxMonth",strMaxMonth, new System.Web.Caching.CacheDependency(strPath), System.DateTime.MaxValue, TimeSpan.FromDays(10));
						
                            strMaxYear=strGetDateLine.Trim().Substring(3,4).ToString();
                            Cache.Insert("MaxYear",strMaxYear, new System.Web.Caching.CacheDependency(strPath), System.DateTime.MaxValue, TimeSpan.FromDays(10));
                        }

                        getDateTextFile.Close();
                    }
                    finally
                    {
                        getDateTextFile.Dispose();
                    }
                }
                else //get max month and year from cache
                {
                    strMaxMonth=Cache["MaxMonth"].ToString();
                    strMaxYear=Cache["MaxYear"].ToString();
                }

                // The hidden fields pass the latest month and year to the client script, which can
                // use them to limit the date choices.
                hidMaxMonth.Value=strMaxMonth;
                hidMaxYear.Value=strMaxYear;

                objMake.dbclose();
                objMake = null;

                
                #region getting subscribers
                // Defaults to not subscribed, which stays the case when the "mid" cookie is
                // missing or blank.
                ViewState["subscription"] = false;

                if(Request.Cookies["mid"] != null && Request.Cookies["mid"].Value.Trim() != "")
                {
                    int memberID=0;
                    string cookieMid = "";
                    cookieMid = Request.Cookies["mid"].ToString();

                    if(Request.Cookies["mid"] != null)
                    {
                        memberID = int.Parse(Request.Cookies["mid"].Value);
                        SqlDataReader drSub ;
                        clsMember objMember = new clsMember();
                        objMember.IntMemberId = memberID;

                        bool blnSub = false;
                        drSub = objMember.GetMemberHVTSubsciberDetails();
                        DateTime todayDate=DateTime.Now;
                        if(drSub != null)
                        {
                            while(drSub.Read())
                            {
                                // Today counts as active when Now is not later than dtExpiresOn.
                                // Now includes the time of day, so an expiry stored at midnight
                                // ends at the start of that day.
                                DateTime expiryTime=Convert.ToDateTime(drSub["dtExpiresOn"].ToString().Trim());
                                if(DateTime.Compare(todayDate, expiryTime)<0 ||DateTime.Compare(todayDate, expiryTime)==0 )
                                {
                                    // Only an unexpired row whose cUserType is "member" sets
                                    // blnSub.
                                    if(drSub["cUserType"].ToString().Trim() == "member")
                                    {
                                        blnSub = true;
                                        ViewState["subscription"] = true;
                                    }
                                    else
                                    {
                                        ViewState["subscription"] = false;
                                    }
                                }
                            }
                        }
                        else
                        {
                            ViewState["subscription"] = false;
                        }			
				

                        objMember.dbclose();
                        objMember = null;

                        // Members without an active subscription see "subscribe now" images on all
                        // three buttons. The click handlers then redirect them because the
                        // ViewState flag is false.
                        if(!blnSub)
                        {
                            ViewState["subscription"] = false;
                            ibtnSubmit.ImageUrl = "images/buttons/but_subscribe_now.gif";
                            ibtnShowValues.ImageUrl = "images/buttons/but_subscribe_now.gif";
                            ibtnShowVehicles.ImageUrl = "images/buttons/but_subscribe_now.gif";
                        }
                    }
                }

                #endregion
                // Default sort settings for the quick-valuation (QV), valuation-portfolio (VP) and
                // fastest-appreciating (FAV) results: descending on the "Per" column.
                ViewState["QV_SortOrder"] = "Desc"; 
                ViewState["QV_SortTRCol"] = "Per"; 
                ViewState["VP_SortOrder"] = "Desc"; 
                ViewState["VP_SortTRCol"] = "Per"; 
                ViewState["FAV_SortOrder"] = "Desc"; 
                ViewState["FAV_SortTRCol"] = "Per"; 				
            }

            // Only subscribers get the client checks. Each returns the result of a page script
            // function, so a false result stops the postback before any click handler runs.
            if(Convert.ToBoolean (ViewState["subscription"]))
            {
                ibtnSubmit.Attributes.Add("onclick", "return Validate();");
                ibtnShowValues.Attributes.Add("onclick", "return showValues();");
                ibtnShowVehicles.Attributes.Add("onclick", "return showVehicles();");
            }
               
            
        }

        /// <summary>
        /// Returns the number of days in a month as a string, using the Gregorian leap rule: 2000
        /// gives "29" for February and 1900 gives "28". nMonth must be between 1 and 12, or the
        /// array index throws.
        /// </summary>
        private string DaysInMonth(int nYear, int nMonth)
        {
            string[] sDays= {"31",
                                ((nYear%400 == 0 || (nYear%4 == 0 && nYear%100 != 0)) ? "29" : "28"),
                                "31","30","31","30","31","31","30","31","30","31"};
            return sDays[nMonth-1];
        }


        /// <summary>
        /// Quick valuation: saves the year, make, model and condition, plus an optional month
        /// range, in Session, then redirects to Quick_Valuation_Lookup.aspx.
        /// </summary>
        private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Response.Redirect(string) ends the response, so nothing below runs for
            // non-subscribers.
            if(!Convert.ToBoolean(ViewState["subscription"]))
                Response.Redirect("Classic_Car_Price_Guide.aspx");
            #region count form spcified and to specified and assign values 
            // Nothing happens unless lblMsg is empty and hidYear has a value; then the postback
            // returns to this page with Session cleared.
            if(lblMsg.Text.ToString()=="" && hidYear.Value!="")
            {
                // Request[...] searches the query string, form, cookies and server variables, so
                // these are the raw posted values of the client-built fields. A missing field
                // makes ToString throw.
                string ivYearId=Request["idYr"].ToString();
                string make=Request["idMake"].ToString();
                string model=Request["idModel"].ToString();
                string vehicleCond=Request["idVehicle"].ToString();

                Session["year"] = ivYearId;
                Session["make"] = make;
                Session["model"] = model;
                Session["vehicleCond"] = vehicleCond;

                // A value of "0" in either range dropdown means no range was chosen, and the open
                // range below is used instead.
                if(Request["ddlFYear"].ToString()!="0" && Request["ddlTYear"].ToString()!="0")
                {
                    string strFYear=Request["ddlFYear"].ToString(); 	//on web page two menus first month dropdownlist and second one year dropdownlist combine value like (Jan/03)
                    string strTYear=Request["ddlTYear"].ToString();

                    string fromMonth="";
                    string fromYear="";
                    string toMonth="";
                    string toYear="";


                    #region selected month and year 
                    // Worked example: "Feb/04" gives toMonth "02" and toYear "04". DaysInMonth(4,
                    // 2) returns "29", so endDate parses "02/29/04". The string is built month
                    // first and read with the current culture's date order.
                    string[] fromDate=strFYear.Split('/');
                    string[] toDate=strTYear.Split('/');

                    fromMonth=GetMonthIntValues(fromDate[0]);
                    fromYear=fromDate[1];
                    toMonth=GetMonthIntValues(toDate[0]);
                    toYear=toDate[1];
                    System.DateTime startDate,endDate;
                    // The range starts on day one of the first month and ends on the last day of
                    // the second month, so both whole months are included.
                    startDate=System.DateTime.Parse(fromMonth+"/01/"+fromYear);	
                    endDate=System.DateTime.Parse(toMonth+"/"+DaysInMonth(System.Int32.Parse(toYear),System.Int32.Parse(toMonth))+"/"+toYear);	
                    #endregion
                    
                    Session["dtFrom"]=startDate;
                    Session["dtTo"]=endDate;
                }
                else
                {
                    // The open range runs from 1 January 1900 to today's date.
                    Session["dtFrom"]=System.DateTime.Parse("01/01/1900");
                    Session["dtTo"]=System.DateTime.Now.Date;
                }
                Response.Redirect("Quick_Valuation_Lookup.aspx");
            }
            #endregion
        }

        /// <summary>
        /// Saved valuation portfolio: builds the same whole-month range from the ddlVProFYear and
        /// ddlVProTYear values, or the open range, and always redirects to
        /// Saved_Valuation_Portfolio.aspx.
        /// </summary>
        private void ibtnShowValues_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if(!Convert.ToBoolean(ViewState["subscription"]))
                Response.Redirect("Classic_Car_Price_Guide.aspx");
            #region count form spcified and to specified and assign values
            // Both range values must be something other than "0". If either is "0", the open range
            // below is used even when the other holds a valid month.
            if(Request["ddlVProFYear"].ToString()!="0" && Request["ddlVProTYear"].ToString()!="0")
            {
                string fromMonth="";
                string fromYear="";
                string toMonth="";
                string toYear="";
                string strFYear=Request["ddlVProFYear"].ToString(); 	//on web page two menus first month dropdownlist and second one year dropdownlist combine value like (Jan/03)
                string strTYear=Request["ddlVProTYear"].ToString();

                #region selected month and year
                string[] fromDate=strFYear.Split('/');
                string[] toDate=strTYear.Split('/');

                fromMonth=GetMonthIntValues(fromDate[0]);
                fromYear=fromDate[1];
                toMonth=GetMonthIntValues(toDate[0]);
                toYear=toDate[1];
				
                System.DateTime startDate,endDate;
                startDate=System.DateTime.Parse(fromMonth+"/01/"+fromYear);	
                endDate=System.DateTime.Parse(toMonth+"/"+DaysInMonth(System.Int32.Parse(toYear),System.Int32.Parse(toMonth))+"/"+toYear);	
				
                #endregion
                Session["dtFrom"]=startDate;
                Session["dtTo"]=endDate;


                Response.Redirect("Saved_Valuation_Portfolio.aspx");
			
            }
            else
            {
                // The open range is written the same way as in ibtnSubmit_Click, so the results
                // page always finds both dtFrom and dtTo.
                Session["dtFrom"]=System.DateTime.Parse("01/01/1900");
                Session["dtTo"]=System.DateTime.Now.Date;
                
                Response.Redirect("Saved_Valuation_Portfolio.aspx");
            }
            #endregion
        }

        /// <summary>
        /// Fastest-appreciating cars: saves each optional filter and a month range in Session, then
        /// redirects to Fastest_Apprec_Cars.aspx.
        /// </summary>
        private void ibtnShowVehicles_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if(!Convert.ToBoolean(ViewState["subscription"]))
                Response.Redirect("Classic_Car_Price_Guide.aspx");

            // For each filter, a choice of "0" means any, and is saved as null rather than "0";
            // the results page should treat a null key as no filter.
            if(Request["ddlFFVcYear"].ToString()!="0")
            {
                Session["frmYear"]=Request["ddlFFVcYear"];
            }
            else
            {
                Session["frmYear"]=null;
            }

            if(Request["ddlFTVcYear"].ToString()!="0")
            {
                Session["toYear"]=Request["ddlFTVcYear"];
            }
            else
            {
                Session["toYear"]=null;
            }

            if(Request["drpFMake"].ToString()!="0")
            {
                Session["make"]=Request["drpFMake"];
            }
            else
            {
                Session["make"]=null;
            }

            if(Request["drpFModel"].ToString()!="0")
            {
                Session["model"]=Request["drpFModel"];
            }
            else
            {
                Session["model"]=null;
            }

            if(Request["drpFVehicleCond"].ToString()!="0")
            {
                Session["vehicleCond"]=Request["drpFVehicleCond"];
            }
            else
            {
                Session["vehicleCond"]=null;
            }
            #region count form spcified and to specified and assign values
            // These are the raw posted values named ddlFFYear and ddlFTYear, not the server
            // controls with similar names. Each holds a "Mon/yy" value, as in the other handlers.
            if(Request["ddlFFYear"].ToString()!="0" && Request["ddlFTYear"].ToString()!="0")
            {
                
                string strFYear=Request["ddlFFYear"].ToString(); 	//on web page two menus first month dropdownlist and second one year dropdownlist combine value like (Jan/03)
                string strTYear=Request["ddlFTYear"].ToString();

                string fromMonth="";
                string fromYear="";
                string toMonth="";
                string toYear="";
                #region selected month and year
                string[] fromDate=strFYear.Split('/');
                string[] toDate=strTYear.Split('/');

                fromMonth=GetMonthIntValues(fromDate[0]);
                fromYear=fromDate[1];
                toMonth=GetMonthIntValues(toDate[0]);
                toYear=toDate[1];
				
                System.DateTime startDate,endDate;
                startDate=System.DateTime.Parse(fromMonth+"/01/"+fromYear);	
                endDate=System.DateTime.Parse(toMonth+"/"+DaysInMonth(System.Int32.Parse(toYear),System.Int32.Parse(toMonth))+"/"+toYear);	
				
                #endregion

                Session["dtFrom"]=startDate;
                Session["dtTo"]=endDate;
                
            }
            else
            {
                // Without a full month range the search covers 1 January 1900 to today, the same
                // as the other two handlers.
                Session["dtFrom"]=System.DateTime.Parse("01/01/1900");
                Session["dtTo"]=System.DateTime.Now.Date;
            }
            #endregion
            // Redirects on every path, with or without filters.
            Response.Redirect("Fastest_Apprec_Cars.aspx");
        }
    }
}
