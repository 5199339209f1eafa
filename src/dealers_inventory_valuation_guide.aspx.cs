/*
 * Builds a dealer valuation search page and hands off to three result pages. On the first request
 * it reads makes, models and years from the database and turns them into dropdown markup. It also
 * builds a month/year option list that ends at the latest data month, read from a cached text
 * file, and puts all of this in hidden fields for client script. It checks the member cookie
 * against subscription rows and keeps a flag in ViewState. Each image button checks that flag,
 * turns the posted "Mmm/yyyy" selections into a date range and other filters, stores them in
 * Session and redirects. Page_Load clears those Session keys on every request, and click handlers
 * run after Load, so the values only reach the page that is redirected to.
 */
#region

using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Caching;
using System.IO;
using System.Text;

#endregion

namespace Classic
{
    /// <summary>
    /// Code-behind page; its protected fields are bound to the same-named server controls declared
    /// in the markup.
    /// </summary>
    public class dealers_inventory_valuation_guide : Page
    {
        DataSet dsMake = new DataSet();
        DataSet dsModel = new DataSet();
        DataSet dsYear = new DataSet();

        #region conventional code for page
        /// <summary>
        /// Emits a script block that declares a JavaScript array of dt.Rows.Count rows, each an
        /// Array sized to the column count, then assigns every cell. A table of 2 rows and 3
        /// columns gives 6 assignments, from arrName[0][0] to arrName[1][2]. Each cell value is
        /// passed as a single-quoted string to fdU. The block is registered under Key, and
        /// RegisterClientScriptBlock emits only one block per key on a page.
        /// </summary>
        public void CsToJsArrayWithBR(System.Web.UI.Page senderPage, System.Data.DataTable dt, string arrName, string Key)
        {
            string scriptKey = Key;
            string script = "<script language=JavaScript>\n";
            script = script + " " + arrName + " = new Array(" + dt.Rows.Count + ");\n";
            script = script + " for(cnt=0;cnt<" + dt.Rows.Count + ";cnt++){";
            script = script + " " + arrName + "[cnt]=new Array(" + dt.Columns.Count + ");";
            script = script + "}\n";

            //Counter of Rows
            int r = 0;
            foreach (DataRow row in dt.Rows)
            {
                //Counter of Colums
                int c;
                for (c = 0; c < dt.Columns.Count; c++)
                {
                    // Single quotes are escaped so the quoted literal stays closed; for example
                    // O'Hara becomes O\'Hara. CRLF pairs become <br> so a multi-line value does
                    // not break the literal across script lines.
                    script = script + arrName + "[" + r + "][" + c + "]=fdU('" + row[c].ToString().Replace("'", "\\'").Replace("\r\n", "<br>") + "');";
                }

                // One script line per table row, with r counting rows for the first index.
                script = script + "\n";
                r++;
            }
            script = script + "</script>";

            //Render javascript to client
            senderPage.RegisterClientScriptBlock(scriptKey, script);
        }

        protected System.Web.UI.WebControls.DropDownList ddlFFMonth;
        protected System.Web.UI.WebControls.DropDownList ddlFMonth;
        protected System.Web.UI.WebControls.DropDownList ddlFTMonth;
        protected System.Web.UI.WebControls.DropDownList ddlTMonth;
        protected System.Web.UI.WebControls.DropDownList ddlVProFMonth;
        protected System.Web.UI.WebControls.DropDownList ddlVProModel;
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
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div3;
        protected System.Web.UI.WebControls.DataList dlEval;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidFastAppCond;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidFastAppFYear;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidFastAppMake;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidFastAppModel;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidFastAppTYear;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidFastAppValFYear;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidFastAppValTYear;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidFYear;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidMake;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidMakeStr;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidMaxMonth;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidMaxYear;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidModel;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidModelStr;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidQYear;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidTYear;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidVCond;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidVehValFrom;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidVehValTo;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidYear;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidYearFrm;
        protected System.Web.UI.WebControls.ImageButton ibtnShowValues;
        protected System.Web.UI.WebControls.ImageButton ibtnShowVehicles;
        protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
        protected System.Web.UI.WebControls.Label lblCopyRight;
        protected System.Web.UI.WebControls.Label lblMsg;
     
        protected System.Web.UI.WebControls.Panel pnlFastest;
        protected System.Web.UI.WebControls.Panel pnlQuickValuation;
        protected System.Web.UI.WebControls.Panel pnlValuationProfile;
        protected rightbannerad Rightbannerad1;
        protected System.Web.UI.HtmlControls.HtmlTable Table117;

        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;

        protected System.Web.UI.WebControls.RequiredFieldValidator valQValMake;
        protected System.Web.UI.WebControls.RequiredFieldValidator valQvalYear;
        protected System.Web.UI.WebControls.RequiredFieldValidator valrCondition;
        protected System.Web.UI.WebControls.RequiredFieldValidator vdlQValModel;



        //Get Valuation_guide var -Array From DB
        public void GetArray()
        {
            // Builds three HTML fragments from three readers and stores each in a hidden field, so
            // client script can insert the dropdowns without another request.
            StringBuilder strMake = new StringBuilder();
            StringBuilder strModel = new StringBuilder();
            StringBuilder strYear = new StringBuilder();

            strMake.Length = 0;
            strModel.Length = 0;
            strYear.Length = 0;

            // One clsMake instance serves all three readers and is closed with dbclose once the
            // last one is read.
            clsMake objMk = new clsMake();
            SqlDataReader objMakeReader = objMk.GetAllIVMakesforFastAppCarYear();
            // When the reader has no rows the builder stays empty, so the hidden field gets an
            // empty string and no make dropdown is sent.
            if (objMakeReader.HasRows)
            {
                strMake.Append("<select id='drpFMake' name='drpFMake' style='width:200px;' onchange='javascript:return fillModelFastApp();' class='field3'>\n");
                strMake.Append("<option value='0'>Select Make</option>;\n");
                while (objMakeReader.Read())
                {
                    // NULL rows are skipped; the value is used both as the option value and as its
                    // text.
                    if (((objMakeReader[0]) != System.DBNull.Value))
                    {
                        strMake.Append("<option value='" + objMakeReader[0].ToString() + "'>" + objMakeReader[0].ToString() + "</option>\n");
                    }
                }

                objMakeReader.Close();
                strMake.Append("</select>");
            }

            // The make select calls fillModelFastApp on change, so the client fills the model list
            // from this page's hidden fields.
            hidMakeStr.Value = strMake.ToString();
            SqlDataReader objModelReader = objMk.GetAllIVModelsforFastAppCarMakeAndYear();


            if (objModelReader.HasRows)
            {
                // Selecting a model calls fillVehicleCondFastApp; the "0" option is the
                // placeholder that the Show Vehicles handler treats as no filter.
                strModel.Append("<select id='drpFModel' name='drpFModel' style='width:200px;' onchange='javascript:return fillVehicleCondFastApp();' class='field3'>\n");
                strModel.Append("<option value='0'>Select Model</option>;\n");

                while (objModelReader.Read())
                {
                    if (((objModelReader[0]) != (System.DBNull.Value)))
                    {
                        strModel.Append("<option value='" + objModelReader[0].ToString() + "'>" + objModelReader[0].ToString() + "</option>\n");
                    }
                }
                objModelReader.Close();
                strModel.Append("</select>");
            }
            hidModelStr.Value = strModel.ToString();


            SqlDataReader objYearReader;
            objYearReader = objMk.GetAllIVYears();
            if (objYearReader.HasRows)
            {

                // Unlike make and model, the year fragment begins with options and has no opening
                // select element, but it still ends with a closing select tag.
                strYear.Append("");
                strYear.Append("<option value='0'>Select Year</option>");
                while (objYearReader.Read())
                {
                    if (((objYearReader[0]) != (System.DBNull.Value)))
                    {
                        strYear.Append("<option value='" + objYearReader[0].ToString() + "'>" + objYearReader[0].ToString() + "</option>\n");
                    }
                }
                objYearReader.Close();
                strYear.Append("</select>");
            }


            // The year option markup goes to hidQYear, apart from the make and model fields.
            hidQYear.Value = strYear.ToString();
            objMk.dbclose();
            objMk = null;
        }

        #endregion

        #region to convert month in string to integer
        /*to convert month in string to integer*/
        private string GetMonthIntValues(string strMonth)
        {
            // Matches the trimmed, case-sensitive three-letter abbreviation. "Jan" gives "1" while
            // the other months give two digits; int.Parse reads both alike. Any other text gives
            // "", and int.Parse then throws in the callers.
            switch (strMonth.ToString().Trim())
            {
                case "Jan":
                    return "1";
                case "Feb":
                    return "02";
                case "Mar":
                    return "03";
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
                default:
                    return "";
            }
        }
        #endregion

        #region to get Days in month
        /*to get Days in month*/
        private string DaysInMonth(int nYear, int nMonth)
        {
            // The February entry follows the Gregorian leap-year rule: 2000 gives 29, 1900 gives
            // 28 and 2008 gives 29. nMonth must be 1 to 12, or indexing DIM throws.
            string[] DIM = { "31", (((nYear % 400 == 0) || ((nYear % 4 == 0) && (nYear % 100 != 0))) ? "29" : "28"), "31", "30", "31", "30", "31", "31", "30", "31", "30", "31" };
            return DIM[nMonth - 1];
        }
        #endregion


        #region Show Values Button
        /// <summary>
        /// Response.Redirect with its default arguments ends the response, so a non-subscriber
        /// never reaches the date handling below.
        /// </summary>
        private void ibtnShowValues_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {

            if (!System.Convert.ToBoolean(ViewState["subscription"]))
                Response.Redirect("Classic_Car_Price_Guide.aspx");
            // "0" is the "Month/Year" placeholder value, so a custom range is used only when both
            // ends are chosen; otherwise the default range below applies.
            if (!(Request["ddlVProFYear"].ToString() == "0") && !(Request["ddlVProTYear"].ToString() == "0"))
            {
                string FY = Request["ddlVProFYear"].ToString();
                string TY = Request["ddlVProTYear"].ToString();
                // Option values have the form "Mmm/yyyy", so "Mar/2005" splits into "Mar" and
                // "2005".
                string[] arrFMY=FY.Split('/');/*null MMM/yyyy*/
                string[] arrTMY=TY.Split('/');/*null MMM/yyyy*/

                string FM=GetMonthIntValues(arrFMY[0]);
                string FYr=arrFMY[1];
                string TM=GetMonthIntValues(arrTMY[0]);
                string TYr=arrTMY[1];

                // Built in month/day/year order and read by DateTime.Parse with the current
                // culture. "Mar/2005" to "Feb/2008" gives "03/01/2005" and "02/29/2008", so the
                // range covers whole months from the first to the last day.
                DateTime dtFrom = System.DateTime.Parse(FM + "/01/" + FYr);
                DateTime dtTo = System.DateTime.Parse(TM + "/" + DaysInMonth(int.Parse(TYr), int.Parse(TM)) + "/" + TYr);

                Session["dtFrom"] = dtFrom;
                Session["dtTo"] = dtTo;
            }
            else
            {
                // With no full range chosen, the range runs from 1 Jan 1900 to today's date.
                Session["dtFrom"] = DateTime.Parse("01/01/1900"); ;
                Session["dtTo"] = System.DateTime.Now.Date;
            }
            // Session is the only carrier of the range to the next page, since Page_Load clears
            // these keys on every request.
            Response.Redirect("Saved_Valuation_Portfolio.aspx");

        }
        #endregion

        #region Show Vehicles Button
        /// <summary>
        /// Stores each Fastest Appreciating filter in Session, or null when its dropdown still
        /// shows the "0" placeholder, and then sets the date range the same way as Show Values.
        /// </summary>
        private void ibtnShowVehicles_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (!System.Convert.ToBoolean(ViewState["subscription"]))
                Response.Redirect("Classic_Car_Price_Guide.aspx");
            //to store qvalued vehicles year,make,model,condition for later compare with base qvalued vehilces
            if (Request["ddlFFVcYear"].ToString() != "0")
                Session["frmYear"] = Request["ddlFFVcYear"];
            else
                Session["frmYear"] = null;
            if (Request["ddlFTVcYear"].ToString() != "0")
                Session["toYear"] = Request["ddlFTVcYear"];
            else
                Session["toYear"] = null;

            // drpFMake and drpFModel are the selects built in GetArray, so their posted values are
            // make and model names.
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

            // Uses the ddlFFYear and ddlFTYear pair for the date range; the same placeholder and
            // default rules apply.
            if (!(Request["ddlFFYear"].ToString() == "0") && !(Request["ddlFTYear"].ToString() == "0"))
            {
                string FY = Request["ddlFFYear"].ToString();
                string TY = Request["ddlFTYear"].ToString();
                string[] arrFMY=FY.Split('/');/*null MMM/yyyy*/
                string[] arrTMY=TY.Split('/');/*null MMM/yyyy*/

                string FM=GetMonthIntValues(arrFMY[0]);
                string FYr=arrFMY[1];
                string TM=GetMonthIntValues(arrTMY[0]);
                string TYr=arrTMY[1];

                DateTime dtFrom = System.DateTime.Parse(FM + "/01/" + FYr);
                DateTime dtTo = System.DateTime.Parse(TM + "/" + DaysInMonth(int.Parse(TYr), int.Parse(TM)) + "/" + TYr);

                Session["dtFrom"] = dtFrom;
                Session["dtTo"] = dtTo;
            }


            else
            {
                Session["dtFrom"] = DateTime.Parse("01/01/1900"); ;
                Session["dtTo"] = System.DateTime.Now.Date;
            }
            Response.Redirect("Fastest_Apprec_Cars.aspx");

        }
        #endregion

        #region Submit Button
        /// <summary>
        /// Acts only when lblMsg is empty and a year was posted in idYr. Otherwise nothing is
        /// stored and the page simply renders again.
        /// </summary>
        private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {

            if (!System.Convert.ToBoolean(ViewState["subscription"]))
                Response.Redirect("Classic_Car_Price_Guide.aspx");
            if (lblMsg.Text.ToString() == "" && Request["idYr"].ToString() != "")
            {
                string getYear = Request["idYr"].ToString();
                string getMake = Request["idMake"].ToString();
                string getModel = Request["idModel"].ToString();
                string getVehicleCond = Request["idVehicle"].ToString();

                // Year, make, model and condition are stored as posted, with no placeholder check,
                // unlike the Show Vehicles filters.
                Session["year"] = getYear;
                Session["make"] = getMake;
                Session["model"] = getModel;
                Session["vehicleCond"] = getVehicleCond;

                // Same month/year conversion as the other handlers, using the ddlFYear and
                // ddlTYear pair.
                if (!(Request["ddlFYear"].ToString() == "0") && !(Request["ddlTYear"].ToString() == "0"))
                {
                    string FY = Request["ddlFYear"].ToString();
                    string TY = Request["ddlTYear"].ToString();
                    string[] arrFMY=FY.Split('/');/*null MMM/yyyy*/
                    string[] arrTMY=TY.Split('/');/*null MMM/yyyy*/

                    string FM=GetMonthIntValues(arrFMY[0]);
                    string FYr=arrFMY[1];
                    string TM=GetMonthIntValues(arrTMY[0]);
                    string TYr=arrTMY[1];

                    DateTime dtFrom = System.DateTime.Parse(FM + "/01/" + FYr);
                    DateTime dtTo = System.DateTime.Parse(TM + "/" + DaysInMonth(int.Parse(TYr), int.Parse(TM)) + "/" + TYr);

                    Session["dtFrom"] = dtFrom;
                    Session["dtTo"] = dtTo;
                }
                else
                {
                    Session["dtFrom"] = DateTime.Parse("01/01/1900"); ;
                    Session["dtTo"] = System.DateTime.Now.Date;
                }
                Response.Redirect("Quick_Valuation_Lookup.aspx");
            }
        }
        #endregion

        #region page initialization
        /// <summary>
        /// Handlers are wired in InitializeComponent before base.OnInit runs, so Load and Click
        /// events are attached before the page raises them.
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
        /// Attaches the three button handlers and Page_Load. On a postback, Load fires before the
        /// button's Click event.
        /// </summary>
        private void InitializeComponent()
        {
            this.ibtnShowValues.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnShowValues_Click);
            this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
            this.ibtnShowVehicles.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnShowVehicles_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
            Page.Response.Cache.SetCacheability(HttpCacheability.NoCache);
            Response.Expires = 0;
            Response.Cache.SetNoStore();
            Response.AppendHeader("Pragma", "no-cache");
            //to clear the session variables which are used for comparing with MissValued guide.
            Session["year"] = null;
            Session["make"] = null;
            Session["model"] = null;
            Session["vehicleCond"] = null;
            Session["dtFrom"] = null;
            Session["dtTo"] = null;
            Session["frmYear"] = null;
            Session["toYear"] = null;

            //For Trial member Direct access
            if (Page.Request.Cookies["mid"] != null && Page.Request.Cookies["mid"].Value.Length > 0)
                if (Page.Request.Cookies["intPlanType"] != null && Page.Request.Cookies["intPlanType"].Value == "5")
                    Response.Redirect("thankyou.aspx?type=trial");


            // The dropdown markup, the month range, the subscription flag and the sort settings
            // are built only on the first request; hidden fields and ViewState keep them across
            // postbacks.
            if (!Page.IsPostBack)
            {
                /*Program to Collect all the Valuation VAR values */
                GetArray();
                /*To get the maximum month and year*/
                string strYear = System.Convert.ToString(DateTime.Now.Date.Year);
                string strMonth = DateTime.Now.Date.ToString("MMM");
                string FilePath = null;

                // On a cache miss, the first line of the file gives the latest month and year. Its
                // first three characters are the month and the next four the year, so "Sep2009"
                // gives "Sep" and "2009". If the file is empty, the current month and year stay in
                // place and nothing is cached.
                if (Cache["MaxMonth"] == null || Cache["MaxYear"] == null)
                {
                    FilePath = Server.MapPath("valbeVo\\HVT\\MaxLastDate.txt");
                    StreamReader TSR = File.OpenText(FilePath);
                    try
                    {
                        string TS = "";
                        TS = TSR.ReadLine();
                        if (TS != null)
                        {
                            strMonth = TS.Trim().Substring(0, 3);
                            // The file dependency evicts the entry when the file changes, and the
                            // 10-day sliding expiration drops it after ten days without use.
                            Cache.Insert("MaxMonth", strMonth, new CacheDependency(FilePath), DateTime.MaxValue, TimeSpan.FromDays(10));
                            strYear = TS.Trim().Substring(3, 4);
                            Cache.Insert("MaxYear", strYear, new CacheDependency(FilePath), DateTime.MaxValue, TimeSpan.FromDays(10));
                        }
                        TSR.Close();
                    }
                    finally
                    {
                        // Dispose in finally releases the reader even when Substring throws on a
                        // line shorter than seven characters.
                        if (TSR != null) ((System.IDisposable)TSR).Dispose();
                    }
                }
                else
                {
                    strMonth = Cache["MaxMonth"].ToString();
                    strYear = Cache["MaxYear"].ToString();
                }
                // The latest month and year go to the client, which can use them to bound what it
                // offers.
                hidMaxMonth.Value = strMonth;
                hidMaxYear.Value = strYear;

                //To form year and month combo for the from and to date
                string[] Month = { "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec" };
                string strYearFrmTo;
                string strMonthYear;
                strYearFrmTo = "";
                strYearFrmTo = "<option value='0'>Month/Year</option>";
                // Lists every month from Jan/2002 and stops after the latest month of the latest
                // year. With "Mar" and "2003" it yields Jan/2002 to Dec/2002 and then Jan/2003 to
                // Mar/2003: 15 options after the placeholder. If strMonth matches no abbreviation,
                // the final year lists all twelve months.
                for (int i = 2002; i <= System.Convert.ToInt32(strYear); i++)
                {
                    for (int j = 0; j < Month.Length; j++)
                    {
                        strMonthYear = "";
                        strMonthYear = Month[j] + "/" + i;
                        strYearFrmTo += "<option value='" + strMonthYear + "'>" + strMonthYear + "</option>";
                        if (int.Parse(strYear) == i)
                        {
                            if (strMonth == Month[j])
                                break;
                        }
                    }
                }
                hidYearFrm.Value = strYearFrmTo;
                /*subscription check*/
                this.ViewState["subscription"] = false;
                if (((HttpCookie)Request.Cookies["mid"]) != null && Request.Cookies["mid"].Value.Trim() != "")
                {
                    int memberid = 0;
                    string temp = "";

                    temp = Request.Cookies["mid"].ToString();

                    if (((HttpCookie)Request.Cookies["mid"]) != null)
                    {
                        // int.Parse throws if the cookie value is not numeric.
                        memberid = int.Parse(Request.Cookies["mid"].Value);

                        clsMember objMem = new clsMember();
                        objMem.IntMemberId = memberid;

                        bool Issubscribed = false;
                        DateTime CurDate = DateTime.Now;
                        // Each subscription row is checked. Only a row whose expiry is not before
                        // the current time, and whose user type is "dealer", sets the flag to
                        // true.
                        SqlDataReader dr = objMem.GetMemberHVTSubsciberDetails();

                        if (dr != null)
                        {
                            while (dr.Read())
                            {
                                // The expiry is parsed from the column's text, so the stored form
                                // must be one that Convert.ToDateTime can read.
                                DateTime ExpDate = System.Convert.ToDateTime(dr["dtExpiresOn"].ToString().Trim());

                                if ((DateTime.Compare(CurDate, ExpDate) < 0) || (DateTime.Compare(CurDate, ExpDate) == 0))
                                {
                                    if (dr["cUserType"].ToString().Trim() == "dealer")
                                    {
                                        //Only if the user is logged in using dealer account and has a valid subscription, set the flag to true
                                        Issubscribed = true;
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
                            this.ViewState["subscription"] = false;
                        }

                        objMem.dbclose();
                        objMem = null;

                        // A member without a valid dealer subscription sees "subscribe now" images
                        // on all three buttons; clicking any of them reaches a handler that
                        // redirects to the price guide page.
                        if (!Issubscribed)
                        {
                            this.ViewState["subscription"] = false;
                            //For Showing "subscribe now buttons" 
                            ibtnSubmit.ImageUrl = "images/buttons/but_subscribe_now.gif";
                            ibtnShowValues.ImageUrl = "images/buttons/but_subscribe_now.gif";
                            ibtnShowVehicles.ImageUrl = "images/buttons/but_subscribe_now.gif";

                        }
                    }
                }

                // Each of three key prefixes starts sorted descending on "Per". ViewState keeps
                // these settings across postbacks.
                ViewState["QV_SortOrder"] = "Desc";
                ViewState["QV_SortTRCol"] = "Per";
                ViewState["VP_SortOrder"] = "Desc";
                ViewState["VP_SortTRCol"] = "Per";
                ViewState["FAV_SortOrder"] = "Desc";
                ViewState["FAV_SortTRCol"] = "Per";
            }

            // Runs on every request. Only subscribers get the client-side onclick checks, where a
            // script returning false stops the postback; non-subscribers post straight back and
            // are redirected by the handler.
            if (System.Convert.ToBoolean(ViewState["subscription"]))
            {
                ibtnSubmit.Attributes.Add("onclick", "return Validate();");
                ibtnShowValues.Attributes.Add("onclick", "return showValues();");
                ibtnShowVehicles.Attributes.Add("onclick", "return showVehicles();");
            }
        }
    }
}
