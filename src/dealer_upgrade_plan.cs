/*
 * Lets a member whose id is in the "mid" cookie move an existing recurring-billing profile to a
 * higher plan. On first load it reads the member's profile id from the database and calls
 * ProfileEnquiry through fnInquiry. fnInquiry parses the gateway's name=value reply and stores the
 * next payment date and profile id in ViewState. The current plan is preselected from
 * Session["regPlan"]. Picking a plan radio button sets the monthly cost and calls fnCalculate,
 * which prices the remaining whole 30-day months and keeps that total in ViewState["optAmt"].
 * Submit runs DoDirectPayment to post a modify request, then ibtnSubmit_Click parses the reply
 * and, on RESULT 0, records billing and redirects.
 */
namespace Classic
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
    using System.IO;
    using System.Text;
    using System.Web.Mail;
    using System.Net;

	/// <summary>
	/// Summary description for dealer_upgrade_plan.
	/// </summary>
	public class dealer_upgrade_plan : System.Web.UI.Page
	{
 
		
		/// <summary>
		/// Card, expiry and address inputs; ddlMonth and ddlYear build EXPDATE, and ddlCountry
		/// decides whether ddlState or txtState supplies STATE.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ddlCardType, ddlCountry, ddlState, ddlMonth, ddlYear;
		protected System.Web.UI.WebControls.TextBox txtAddress,  txtCity, txtCouponCode, txtCreditName, txtEmail,  txtFName,txtCardNo, txtLName, txtVerify, txtState, txtZip;
		/// <summary>
		/// lblCost holds the new plan's monthly price sent as AMT, and lblTotal the prorated figure
		/// computed by fnCalculate.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblCost, lblTotal, lblMessage,lblNextPayment,lblFreeMsg;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit,ibtnCoupon;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlAddress, rqlCardType, rqlCardNo, rqlCity, rqlCountry, rqlCreditName, rqlEmail, rqlFName, rqlLName, rqlMonth, rqlState, rqlYear, rqlZip, rqlStatetxt, rqlVerify;	
        protected System.Web.UI.WebControls.RegularExpressionValidator regEmail, regVerify, regZip, regCardNumber;
        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;
        protected System.Web.UI.HtmlControls.HtmlGenericControl spStar;
        #region variable decalration
        public string strBasic = "";
        /// <summary>
        /// ASP.NET builds a new page instance for each request, so these fields start empty on
        /// every postback; the values that must survive between requests are kept in ViewState
        /// instead.
        /// </summary>
        public string strNextPayment = "";
        /// <summary>
        /// Filled from the TRXPNREF pair of either gateway reply.
        /// </summary>
        public string strPNRefNo = "";
        /// <summary>
        /// Set from the AMT pair of the inquiry, or from the plan price in ShowPlan.
        /// </summary>
        public string strPrevAmt = "";
        public string strPayPeriod = "";
        public string strTrxPnRef = "";
        public string strRespMsg = "";
        /// <summary>
        /// Gateway profile id, loaded from the database and echoed back in replies as PROFILEID.
        /// </summary>
        public string strProfileId = "";

        /// <summary>
        /// Slash-formatted copy of strNextPayment that DoDirectPayment parses into a DateTime.
        /// </summary>
        private string strNextPay = "";
        private int remainingDays = 0;
        /// <summary>
        /// Prorated extra charge as text; "0" means no optional transaction is added to the
        /// request.
        /// </summary>
        private string optAmt = "0";
        public decimal dFractionAmount = 0;
        protected System.Web.UI.WebControls.RadioButton rblPlan1;
        protected System.Web.UI.WebControls.RadioButton rblPlan2;
        protected System.Web.UI.WebControls.RadioButton rblPlan3;
        protected System.Web.UI.WebControls.RadioButton rblPlan4;
        protected System.Web.UI.WebControls.RadioButton rblPlan5;
        /// <summary>
        /// "-1" after fnInquiry when no RESULT pair was read, and null on a submit postback until a
        /// RESULT pair is parsed; "0" is the only value treated as success.
        /// </summary>
        public string strTranRst;

        #endregion
        
        #region methods

        /// <summary>
        /// Fills the expiry-year list with a "YYYY" placeholder at index 0 followed by one entry
        /// per year in ascending order.
        /// </summary>
        private void BindYears()
        {
            int intCnt = 0;
            ddlYear.Items.Insert(intCnt, "YYYY");
            // Runs from the current year Y through Y+10, or through 2020 if that is later, so a
            // year that is current today is always selectable.
            for (int i = DateTime.Today.Year; i <= Math.Max(2020, DateTime.Today.Year + 10); i++)
            {
                intCnt = intCnt + 1;
                ddlYear.Items.Insert(intCnt, i.ToString());
            }
        }



        /// <summary>
        /// Queries the gateway for profile pnRefId, copies the recognised pairs into page fields
        /// and returns the RESULT value, or "-1" when none was parsed or anything threw.
        /// </summary>
        public string fnInquiry(string pnRefId)
        {

            clsAdmin.WriteLog("dealers_upgrade_plan.cs", "fnInquiry(): Start");
            try
            {
                // Preset so a reply without a RESULT pair, or an exception part-way through,
                // returns "-1", which Page_Load treats as a failed lookup.
                strTranRst = "-1";
                string ret = ProfileEnquiry(pnRefId);
                char[] spearator = { '&' };
                // The reply is name=value pairs joined by '&'; an empty string from ProfileEnquiry
                // yields one empty segment and no matches.
                String[] strlist = ret.Split(spearator);
                for (int i = 0; i < (strlist.Length - 1); i++)
                {

                    string strNew = strlist[i];
                    char[] SpearatorEql = { '=' };
                    // Splitting on '=' keeps only the text between the first and second '=' as the
                    // value in strlist1[1]; a segment without '=' throws and is logged by the
                    // catch.
                    String[] strlist1 = strNew.Split(SpearatorEql);
                   if (strlist1[0].ToUpper() == "RESULT")
                        strTranRst = strlist1[1];
                    else if (strlist1[0].ToUpper() == "TRXPNREF")
                        strPNRefNo = strlist1[1];
                    else if (strlist1[0].ToUpper() == "PROFILEID")
                        strProfileId = strlist1[1];
                    else if (strlist1[0].ToUpper() == "NEXTPAYMENT")
                    {
                        strNextPayment = strlist1[1];
                        // Trimmed copy kept in ViewState so fnCalculate and DoDirectPayment can
                        // rebuild the date on later postbacks.
                        this.ViewState["strNextPayment"] = strlist1[1].Trim();

                        string strTempNePayment = "";
                        strTempNePayment = strlist1[1];
                        // Builds MM/dd/yyyy from eight digits: Insert(2, "/") gives "02/152025",
                        // then a slash at IndexOf("/") + 3 = 5 gives "02/15/2025".
                        strTempNePayment = strTempNePayment.Insert(2, "/");
                        lblNextPayment.Text = " Next payment date " + Convert.ToDateTime(strTempNePayment.Insert((strTempNePayment.IndexOf("/") + 3), "/")).ToString();
                    }
                    else if (strlist1[0].ToUpper() == "AMT")
                        strPrevAmt = strlist1[1];
                    else if (strlist1[0].ToUpper() == "PAYPERIOD")
                        strPayPeriod = strlist1[1];

                }
                if (ret.IndexOf("RESULT") < 0)
                {
                    int test = ret.IndexOf("RESULT");
                }

            }
            catch (Exception ex)
            {
                clsAdmin.WriteLog("dealers_upgrade_plan.cs", "fnInquiry().Exception =" + ex.ToString());
            }
            clsAdmin.WriteLog("dealers_upgrade_plan.cs", "fnInquiry(): End");
            return strTranRst;
        }





        private string fnModifyProfile(string ProfileId, int remainingDays, string prevAmt, string payPeriod, string strNextStart, string optAmt)
        {
            return "";
        }

        /// <summary>
        /// Returns postData with the values of PWD, ACCT and CVV2 replaced by "****" so request
        /// bodies can be written to the log; e.g. "PWD=x&amp;USER=y" becomes "PWD=****&amp;USER=y".
        /// </summary>
        private static string MaskSecrets(string postData)
        {
            string[] pairs = postData.Split('&');
            for (int i = 0; i < pairs.Length; i++)
            {
                // Segments without '=' are left unchanged.
                int pos = pairs[i].IndexOf('=');
                if (pos < 0)
                    continue;
                // The key is trimmed and upper-cased first, so "pwd" and " ACCT" are masked too;
                // the "=" itself is kept and only the value is replaced.
                string key = pairs[i].Substring(0, pos).Trim().ToUpper();
                if (key == "PWD" || key == "ACCT" || key == "CVV2")
                    pairs[i] = pairs[i].Substring(0, pos + 1) + "****";
            }
            return string.Join("&", pairs);
        }
        #endregion


        #region Event_Handling

        /// <summary>
        /// This event is to handle all those events when page load or reload through out code execution...
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// 
       
		private void Page_Load(object sender, System.EventArgs e)
		{
            

            // Cleared on every request so a message from an earlier postback is not shown again.
            lblMessage.Text = "";
            
			if(!Page.IsPostBack)
			{
                // A member whose intPlanType cookie is "5" is redirected to the trial thank-you
                // page; Response.Redirect ends the request, so nothing below runs for them.
                if (Page.Request.Cookies["mid"] != null
                    && Page.Request.Cookies["mid"].Value.Length > 0
                    && Page.Request.Cookies["intPlanType"] != null
                    && Page.Request.Cookies["intPlanType"].Value == "5")
                {
                    Response.Redirect("thankyou.aspx?type=trial");
                }

                // Seed the ViewState keys that later postbacks call ToString on, so they exist
                // even when the inquiry below never runs.
                this.ViewState["strNextPayment"] = "";

                // stores payment refid 
                this.ViewState["strProfileId"] = "";

                // stores optional amount
                this.ViewState["optAmt"] = "0";

                BindYears();

                clsMember objMem;
                if (Request.Cookies["mid"] != null)
                {
                    objMem = new clsMember();
                    // Convert.ToInt32 throws if the cookie is not numeric; nothing in this method
                    // catches it.
                    objMem.IntMemberId = Convert.ToInt32(Request.Cookies["mid"].Value);
                    DataSet dsPayProfile = objMem.GetMemberProfileId();
                    if (dsPayProfile != null)
                    {
                        // Without a stored profile id there is nothing to modify, so the submit
                        // button is hidden.
                        if (dsPayProfile.Tables[0].Rows.Count > 0)
                        {
                            strProfileId = dsPayProfile.Tables[0].Rows[0][0].ToString();
                            this.ViewState["strProfileId"] = strProfileId;
                            // PayPal Response Scenario
                            if (fnInquiry(strProfileId) == "-1")
                            {
                                lblMessage.Text = "Please contact us!";
                                ibtnSubmit.Visible = false;
                            }
                        }
                        else
                        {
                            lblMessage.Text = "Please contact us!";
                            ibtnSubmit.Visible = false;
                        }
                    }
                }
                if (Request.Cookies["mid"] != null)
                {
                    // Marks the member's current plan and its price so that only higher plans
                    // count as a change.
                    ShowPlan();
                    lblMessage.Text = "Please select higher plan";
                }
            }
		}

        /// <summary>
        /// Posts a profile-modify request carrying the new monthly amount, card, address and any
        /// prorated one-off charge, and returns the gateway's raw reply. The request is sent only
        /// when the stored next-payment value has exactly eight characters; in every other case,
        /// and on any exception, it returns an empty string, which ibtnSubmit_Click reports as
        /// "Payment Failed".
        /// </summary>
        private string  DoDirectPayment()
        {
            
            try
            {
                strNextPayment = this.ViewState["strNextPayment"].ToString();
                strProfileId = this.ViewState["strProfileId"].ToString();

                clsAdmin.WriteLog("dealer_upgrade_plan.cs", "ibtnSubmit_Click.DoDirectPayment(): Start");
                string strFinalString = string.Empty;
                if (strNextPayment.Length == 8)
                {
                    string strUrl = "";
                    string strpassword = "";
                    string struserName = "";
                    string strvendor = "";
                    string strpartner = "";
                    
                    string intYear = ddlYear.SelectedItem.Value.ToString();

                    // EXPDATE is the month value followed by the last two digits of the selected
                    // year, e.g. month "07" and year "2027" give "0727".
                    string strExpDate = ddlMonth.SelectedItem.Value.ToString().Trim() + intYear.Substring(intYear.Length - 2, 2).Trim();
                    
                    // AMT is the monthly price that the plan radio handler last put in lblCost.
                    string strAmount = lblCost.Text.ToString();
                    strNextPay = strNextPayment;

                    strNextPay = strNextPay.Insert(2, "/");
                    strNextPay = strNextPay.Insert((strNextPay.IndexOf("/") + 3), "/");

                    DateTime dtNextPay = Convert.ToDateTime(strNextPay);
                    // Days from today to the next payment; a date already passed gives a negative
                    // count and stops the request.
                    TimeSpan tsRemainingDays = dtNextPay.Subtract(DateTime.Today);
                    remainingDays = tsRemainingDays.Days;
                    int months = Convert.ToInt32(Math.Floor((double) (remainingDays / 30)));

                    bool blnPlan = false;

                    if (remainingDays < 0)
                    {
                        lblMessage.Text = "Please contact us!";
                        return "";
                    }
                    // Session["regPlan"] is the current plan; only a strictly higher plan among 2
                    // to 4 passes, and a current plan of 4 or any other value is rejected. A
                    // missing session value throws and ends in the outer catch.
                    if (Session["regPlan"].ToString() == "1")
                    {   
                        blnPlan = rblPlan2.Checked || rblPlan3.Checked || rblPlan4.Checked;
                        
                    }
                    else if (Session["regPlan"].ToString() == "2")
                    {   
                        blnPlan = rblPlan3.Checked || rblPlan4.Checked;
                        
                    }
                    else if (Session["regPlan"].ToString() == "3")
                    {
                        blnPlan = rblPlan4.Checked;
                        
                    }
                    else
                    {
                        lblMessage.Text = "Please select higher plan";
                        return "";
                    }

                    // Written by fnCalculate when a plan button is clicked; still "0" from
                    // Page_Load if it never ran.
                    optAmt  = ViewState["optAmt"].ToString();

                    if (!blnPlan)
                    {
                        lblMessage.Text = "Please select higher plan";
                        return "";
                    }
                    
                    strPayPeriod = "MONT";
                    //Get PayPal Details from Database Starts Here
                    clsPayment objPayment = new clsPayment();
                    DataSet dsPayPalDetails;
                    try
                    {
                        // Merchant credentials and gateway URL come from the first row of the
                        // first table; if the lookup throws, the strings stay empty and
                        // WebRequest.Create("") later throws into the outer catch.
                        dsPayPalDetails = objPayment.GetPayflowProDetails();
                        if (dsPayPalDetails != null)
                        {
                            strpartner = dsPayPalDetails.Tables[0].Rows[0]["vcPartner"].ToString().Trim();
                            strvendor = dsPayPalDetails.Tables[0].Rows[0]["vcVendor"].ToString().Trim();
                            struserName = dsPayPalDetails.Tables[0].Rows[0]["vcLogin"].ToString().Trim();
                            strpassword = dsPayPalDetails.Tables[0].Rows[0]["vcPassword"].ToString().Trim();
                            strUrl = dsPayPalDetails.Tables[0].Rows[0]["vcPfurl"].ToString().Trim();
                        }
                    }
                    catch (Exception ex)
                    {
                        clsAdmin.WriteLog("delear_upgrade_plan.cs", "ibtnSubmit_Click.Merchant details.Exception= " + ex.ToString());
                    }
                    clsAdmin.WriteLog("delear_upgrade_plan.cs", "ibtnSubmit_Click.DoDirectPayment(): Assigned Paypal Credentials from DB");

                    //Get PayPal Details from Database Ends Here

                    clsAdmin.WriteLog("delear_upgrade_plan.cs", "ibtnSubmit_Click.DoDirectPayment(): Preparing parameters start");
           
                    // The body is plain name=value pairs joined by '&', in the same form that
                    // MaskSecrets and the reply parsers split on.
                    StringBuilder Temp = new StringBuilder();

                        Temp.Append("PWD=" + strpassword);
                        Temp.Append("&USER=" + struserName);
                        Temp.Append("&PARTNER=" + strpartner);
                        Temp.Append("&VENDOR=" + strvendor);
                        // ORIGPROFILEID selects the existing profile to change, using the id saved
                        // in ViewState on first load.
                        Temp.Append("&ORIGPROFILEID=" + strProfileId);
                        Temp.Append("&PAYPERIOD=" + strPayPeriod.ToUpper());
                        Temp.Append("&CUSTIP=" + Request.UserHostAddress);
                        Temp.Append("&ACTION=M");
                        Temp.Append("&TRXTYPE=R");
                        Temp.Append("&AMT=" + strAmount.ToString());
                        Temp.Append("&EXPDATE=" + strExpDate);
                        Temp.Append("&ACCT=" + txtCardNo.Text.Trim());
                        Temp.Append("&CVV2=" + txtVerify.Text.Trim());
                        // Name and address fields go through
                        // dealers_registration_payment.PayflowField, while the credential, card,
                        // STATE-from-dropdown and COUNTRY values are appended directly.
                        Temp.Append(dealers_registration_payment.PayflowField("FIRSTNAME", txtFName.Text.Trim()));
                        Temp.Append(dealers_registration_payment.PayflowField("LASTNAME", txtLName.Text.Trim()));
                        Temp.Append(dealers_registration_payment.PayflowField("STREET", txtAddress.Text.Trim()));
                        // Whichever of txtState or ddlState is visible is the one
                        // ddlCountry_SelectedIndexChanged switched on.
                        if (txtState.Visible)
                            Temp.Append(dealers_registration_payment.PayflowField("STATE", txtState.Text));
                        else
                            Temp.Append("&STATE=" + ddlState.SelectedItem.Value);
                        Temp.Append(dealers_registration_payment.PayflowField("CITY", txtCity.Text.Trim()));
                        Temp.Append(dealers_registration_payment.PayflowField("ZIP", txtZip.Text.Trim()));
                        Temp.Append("&COUNTRY=" + ddlCountry.SelectedItem.Text);
                        Temp.Append("&TENDER=C");
                        // START reuses the current next-payment date, written back in the same
                        // MMddyyyy shape the inquiry returned.
                        Temp.Append("&START=" + dtNextPay.ToString("MMddyyyy"));
                        Temp.Append("&TERM=0");
                        // fnCalculate formats a zero total as "0.00"; normalising it to "0" keeps
                        // a zero proration from adding an optional transaction.
                        if (optAmt.ToString() == "0.00")
                            optAmt = "0";
                        if (optAmt.ToString() != "0")
                        {
                            // A non-zero prorated total is sent as an extra one-off charge
                            // alongside the profile change.
                            Temp.Append("&OPTIONALTRX=S");
                            Temp.Append("&OPTIONALTRXAMT=" + optAmt.ToString());
                        }
						Temp.Append("&COMMENT1=Coupon Code Used " + txtCouponCode.Text.Trim());
                        Temp.Append("&COMMENT2= First-Cylevex");
                        // A new GUID per call gives each request its own REQUEST_ID.
                        Temp.Append("&REQUEST_ID=" + System.Guid.NewGuid().ToString());

                    // Logged only through MaskSecrets so the password, card number and CVV2 never
                    // reach the log as plain text.
                    clsAdmin.WriteLog("delear_upgrade_plan.cs", "ibtnSubmit_Click.DoDirectPayment()-postdata= " + MaskSecrets(Temp.ToString()));
                    clsAdmin.WriteLog("delear_upgrade_plan.cs", "ibtnSubmit_Click.DoDirectPayment(): Preparing parameters End");

                    clsAdmin.WriteLog("delear_upgrade_plan.cs", "ibtnSubmit_Click.DoDirectPayment(): sending request to paypal start");
                    // Create a Request object, set the URL to go against, and set some information about the Request
                    byte[] bytes = System.Text.Encoding.UTF8.GetBytes(Temp.ToString());
                    HttpWebRequest Web = (HttpWebRequest)WebRequest.Create(strUrl);
                    Web.Method = "POST";
                    Web.Accept = "text/xml,application/xml,application/xhtml+xml,text/html;q=0.9,text/plain;q=0.8,image/png,*/*;q=0.5";
                    Web.UserAgent = "Mozilla/5.0 (Windows; U; Windows NT 5.1; en-US; rv:1.8.0.7) Gecko/20060909 Firefox/1.5.0.7";
                    Web.ContentType = "text/namevalue";
                    Web.ContentLength = bytes.Length;
                    Web.AllowAutoRedirect = false;
                    Web.Headers.Add("X-VPS-Timeout:30"); // Optional
                    Web.Headers.Add("X-VPS-VIT-Client-Architecture:x86"); // Optional
                    Web.Headers.Add("X-VPS-VIT-Client-Certification-Id:14"); // Optional
                    Web.Headers.Add("X-VPS-VIT-Client-Type:ASP.NET"); // Optional
                    Web.Headers.Add("X-VPS-VIT-Client-Version:0.0.1"); // Optional
                    Web.Headers.Add("X-VPS-VIT-Integration-Product:Homegrown"); // Optional
                    Web.Headers.Add("X-VPS-VIT-Integration-Version:0.0.1"); // Optional
                    Web.Headers.Add("X-VPS-VIT-OS-Name:windows"); // Optional
                    Web.Headers.Add("X-VPS-VIT-OS-Version:2002_SP2"); // Optional
                    Stream RequestStream = Web.GetRequestStream();
                    RequestStream.Write(bytes, 0, bytes.Length);
                    clsAdmin.WriteLog("delear_upgrade_plan.cs", "ibtnSubmit_Click.DoDirectPayment(): sending request to paypal End");

                    clsAdmin.WriteLog("delear_upgrade_plan.cs", "ibtnSubmit_Click.DoDirectPayment(): getting response start");
                    HttpWebResponse objHTTPWebResponse1 = (HttpWebResponse)Web.GetResponse();
                    RequestStream.Close();

                    // The reply body is read to the end as one name=value string and returned
                    // unchanged for ibtnSubmit_Click to split.
                    StreamReader objStreamReader = new StreamReader(Web.GetResponse().GetResponseStream());
                    strFinalString = objStreamReader.ReadToEnd();
                    objStreamReader.Close();

                    clsAdmin.WriteLog("dealer_upgrade_plan.cs", "ibtnSubmit_Click.DoDirectPayment(): getting response end");
                    clsAdmin.WriteLog("dealer_upgrade_plan.cs", "ibtnSubmit_Click.DoDirectPayment(): End");
                }
                return strFinalString.ToString();

            }
            catch (Exception ex)
            {   
                clsAdmin.WriteLog("dealer_upgrade_plan.cs", "DoDirectPayment().Exception =" + ex.ToString());
                return string.Empty;
            }
        }


		/// <summary>
		/// This event is triggered when submit button is clicked for the event of successful or unsuccessful direct payment event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{

            try
            {
                // Page.IsValid reflects the required-field and regular-expression validators, so
                // no payment request is built from incomplete input.
                if ( Page.IsValid)
                {
                    string i = "";
                    // An empty result splits into a single empty segment, matches no key and
                    // leaves strTranRst null, which leads to the "Payment Failed" branch below.
                    string strResult = DoDirectPayment();
                    
                    clsAdmin.WriteLog("dealer_upgrade_plan.cs", "Paypal.Response= " + strResult);

                    char[] Spearator = { '&' };
                    String[] TempStr = strResult.Split(Spearator);
                    foreach (string TempNew in TempStr)
                    {

                        char[] SpearatorEql = { '=' };
                        String[] TempStr11 = TempNew.Split(SpearatorEql);

                        // Keys are matched case-insensitively; RESULT, TRXPNREF, PROFILEID and
                        // RESPMSG are the only pairs read from the modify reply.
                        if (TempStr11[0].ToUpper() == "RESULT")
                            strTranRst = TempStr11[1];
                        else if (TempStr11[0].ToUpper() == "TRXPNREF")
                        {
                            strPNRefNo = TempStr11[1];
                            strTrxPnRef = TempStr11[1];
                        }
                        else if (TempStr11[0].ToUpper() == "PROFILEID")
                            strProfileId = TempStr11[1];
                        else if (TempStr11[0].ToUpper() == "RESPMSG")
                            strRespMsg = TempStr11[1];
                    }

                    string strSuccess = "Success";

                    // Any RESULT other than "0", or none at all, is shown to the user together
                    // with the profile id and transaction reference.
                    if (strTranRst == null || strTranRst.ToString() != "0")
                    {
                        if (strTranRst == null)
                            strRespMsg = "Payment Failed";
                        lblMessage.Visible = true;
                        lblMessage.Text = lblMessage.Text + " PNREF = " + i.ToString() + "<br>" + strRespMsg.ToString() + "<br> <br> <br> PROFILEID = " + strProfileId + "TRXPNREF = " + strTrxPnRef;
                    }
                    else
                    {
                        clsMember objMem = null;

                        // On success the member's contact details and the gateway references are
                        // gathered into a billing record for MemberBillingInsert.
                        objMem = new clsMember();
                        objMem.IntMemberId = Convert.ToInt32(Request.Cookies["mid"].Value);
                        objMem.VcFirstName = txtFName.Text;
                        objMem.VcLastName = txtLName.Text;
                        objMem.VcEmail = txtEmail.Text;
                        objMem.VcAddress = txtAddress.Text;
                        objMem.VcCity = txtCity.Text;
                        objMem.VcZip = txtZip.Text;
                        if (txtState.Visible)
                            objMem.VcState = txtState.Text;
                        else
                            objMem.VcState = ddlState.SelectedItem.Text;

                        string strCountry = "";
                        
                        try
                        {
                            // Country values look like "US,233", so Substring(3) keeps "233"; a
                            // value shorter than three characters throws and falls back to "0".
                            strCountry = ddlCountry.SelectedItem.Value.Trim().Substring(3);
                        }
                        catch
                        {
                            strCountry = "0";
                        }

                        objMem.IntCountry = Convert.ToInt32(strCountry);
                        objMem.VcTransactionNo = i;
                        objMem.VcSuccess = strSuccess;
                        objMem.VcMessage = strRespMsg;
                        objMem.VcCouponCode = txtCouponCode.Text.Trim();
                        objMem.VcProfileId = strProfileId;
                        objMem.VcOptionalTranNo = strTrxPnRef;
                        // Checked one after another, so if several were checked the highest wins;
                        // if none of the four is checked IntPlantype is not set here.
                        if (rblPlan1.Checked)
                            objMem.IntPlantype = 1;
                        if (rblPlan2.Checked)
                            objMem.IntPlantype = 2;
                        if (rblPlan3.Checked)
                            objMem.IntPlantype = 3;
                        if (rblPlan4.Checked)
                            objMem.IntPlantype = 4;

                        // A return of 0 is treated as success: the member is given status 2
                        // through MemberDelete and sent to the upgrade thank-you page.
                        if ((objMem.MemberBillingInsert()) == 0)
                        {
                            //disable trial account
                            clsMember objMember = null;
                            objMember = new clsMember();
                            objMember.IntMemberId = Convert.ToInt32(Request.Cookies["mid"].Value);
                            objMember.IntStatus = 2;
                            int memberId = objMember.MemberDelete();
                            objMember.dbclose();
                            objMember = null;
                            
                            Response.Redirect("thankyou.aspx?type=DUP");
                        }
                        else
                        {
                            lblMessage.Text = "Payment Failed";
                        }

                        objMem.dbclose();
                        objMem = null;
                    }

                }
            }
            catch (Exception ex)
            {
            clsAdmin.WriteLog("dealer_upgrade_plan.cs", "DoDirectPayment().Exception =" + ex.ToString());
            }
           
		}

		/// <summary>
		/// A country value of "US,233" shows the state dropdown and makes it required; any other
		/// country shows the free-text state box, which is not required in either branch.
		/// </summary>
		private void ddlCountry_SelectedIndexChanged(object sender, System.EventArgs e)
		{
 
                if (ddlCountry.SelectedItem.Value == "US,233")
                {
                    txtState.Visible = false;
                    rqlStatetxt.Enabled = false;
                    // spStar is the required-field marker next to the state, shown only while the
                    // dropdown is in use.
                    spStar.Style.Add("display", "inline");
                    ddlState.Visible = true;
                    rqlState.Enabled = true;
                }
                else
                {
                    txtState.Visible = true;
                    rqlStatetxt.Enabled = false;
                    spStar.Style.Add("display", "none");
                    ddlState.Visible = false;
                    rqlState.Enabled = false;
                }
   
		}

		private void ddlCardType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

        #region old code
		/// <summary>
		/// fires when coupon button is clicked
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtnCoupon_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		}
        #endregion






        /// <summary>
        /// Computes the prorated extra charge for the selected plan, shows it in lblTotal and saves
        /// it in ViewState["optAmt"] for DoDirectPayment. The charge is whole 30-day months until
        /// the next payment times 25 per plan step above Session["regPlan"], matching the 25 gap
        /// between the plan prices of 75, 100, 125 and 150. For example, current plan 1, plan 3
        /// selected and 75 days left gives 75 / 30 = 2 months and 2 * 50 = 100, shown as "100.00".
        /// </summary>
        public void fnCalculate()
        {
            lblMessage.Text = "";

            string strNextPayment = "";
            string strAmount = "0";

            strNextPayment = this.ViewState["strNextPayment"].ToString();
            string strNextPay = "";

            try
            {
                // An empty or too-short stored value (no inquiry data) makes Insert throw, so the
                // user is asked to contact support and nothing is priced.
                strNextPay = strNextPayment.Insert(2, "/");
            }
            catch (Exception ex)
            {
                lblMessage.Text = "Please contact us!";
                return;
            }

            strNextPay = strNextPay.Insert((strNextPay.IndexOf("/") + 3), "/");
            DateTime dtNextPay = Convert.ToDateTime(strNextPay);
            lblNextPayment.Text = " Till next payment date " + dtNextPay.ToString("MM-dd-yy");

            TimeSpan tsRemainingDays = dtNextPay.Subtract(DateTime.Today);
            int remainingDays = tsRemainingDays.Days;
            // Integer division runs before Math.Floor, so partial months are dropped: 59 days
            // gives 1 month and 29 days gives 0, a zero charge.
            int months = Convert.ToInt32(Math.Floor((double)(remainingDays / 30)));

            bool blnPlan = false;

            if (remainingDays < 0)
                lblMessage.Text = "Please contact us!";
            else
            {
                // The multiplier grows by 25 for each plan step above the current one; choosing
                // the same or a lower plan leaves strAmount "0" and blnPlan false.
                if (Session["regPlan"].ToString() == "1")
                {
                    if (rblPlan2.Checked)
                    {   
                        strAmount = Convert.ToString(months * 25);
                        blnPlan = true;
                        
                    }
                    if (rblPlan3.Checked)
                    {
                        strAmount = Convert.ToString(months * 50);
                        blnPlan = true;
                        
                    }
                    if (rblPlan4.Checked)
                    {
                        strAmount = Convert.ToString(months * 75);
                        blnPlan = true;
                        
                    }
                }
                else if (Session["regPlan"].ToString() == "2")
                {
                    if (rblPlan3.Checked)
                    {
                        strAmount = Convert.ToString(months * 25);
                        blnPlan = true;
                       
                    }
                    if (rblPlan4.Checked)
                    {
                        strAmount = Convert.ToString(months * 50);
                        blnPlan = true;

                    }
                }
                else if (Session["regPlan"].ToString() == "3")
                {
                    if (rblPlan4.Checked)
                    {
                        strAmount = Convert.ToString(months * 25);
                        blnPlan = true;

                    }
                }
                else
                {
                    lblMessage.Text = "Please select higher plan";
                    strAmount = "0";
                }

                if (!blnPlan)
                    lblMessage.Text = "Please select higher plan";

                double strCost;

                try
                {
                    // Any conversion failure falls back to a zero cost rather than stopping the
                    // page.
                    strCost = Convert.ToDouble(strAmount);
                }
                catch(Exception ex)
                {
                    strCost = 0;                    
                }
                
                // Formatted with two decimals, e.g. 100 becomes "100.00" and 0 becomes "0.00", the
                // value DoDirectPayment normalises to "0".
                lblTotal.Text = strCost.ToString("#####0.00");
                this.ViewState["optAmt"] = lblTotal.Text;
            }

        }


		#endregion



		#region Misc_Events

		/// <summary>
		/// Each plan handler sets that plan's monthly price before fnCalculate, because
		/// DoDirectPayment sends lblCost as AMT.
		/// </summary>
		private void rblPlan1_CheckedChanged(object sender, System.EventArgs e)
		{ 
            lblCost.Text = "75.00";
            fnCalculate();
		}

		private void rblPlan2_CheckedChanged(object sender, System.EventArgs e)
		{
            lblCost.Text = "100.00";
            fnCalculate();
		}

		private void rblPlan3_CheckedChanged(object sender, System.EventArgs e)
		{
            lblCost.Text = "125.00";
            fnCalculate();
		}

		private void rblPlan4_CheckedChanged(object sender, System.EventArgs e)
		{
            lblCost.Text = "150.00";
            fnCalculate();
		}

		#endregion



		#region Web_Form_Designer_generated_code

		/// <summary>
		///
		/// </summary>
		/// <param name="e"></param>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so the handlers, including Page_Load,
			// are attached before the page raises its events.
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.rblPlan1.CheckedChanged += new System.EventHandler(this.rblPlan1_CheckedChanged);
			this.rblPlan2.CheckedChanged += new System.EventHandler(this.rblPlan2_CheckedChanged);
			this.rblPlan3.CheckedChanged += new System.EventHandler(this.rblPlan3_CheckedChanged);
			this.rblPlan4.CheckedChanged += new System.EventHandler(this.rblPlan4_CheckedChanged);
            this.ddlCountry.SelectedIndexChanged += new System.EventHandler(this.ddlCountry_SelectedIndexChanged);
            this.ddlCardType.SelectedIndexChanged += new System.EventHandler(this.ddlCardType_SelectedIndexChanged);
			this.ibtnCoupon.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnCoupon_Click);
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
        #endregion

        /// <summary>
        /// Checks the radio button for the current plan in Session["regPlan"] and shows its monthly
        /// price in lblCost and lblTotal; a value outside 1 to 4 leaves everything unchanged.
        /// </summary>
        private void ShowPlan()
        {
            if (Session["regPlan"].ToString() == "1")
            {
                rblPlan1.Checked = true;
                lblCost.Text = "75.00";
                lblTotal.Text = "75.00";
                strPrevAmt = "75.00";
            }
            if (Session["regPlan"].ToString() == "2")
            {   
                rblPlan2.Checked = true;
                lblCost.Text = "100.00";
                lblTotal.Text = "100.00";
                strPrevAmt = "100.00";
            }
            if (Session["regPlan"].ToString() == "3")
            {   
                rblPlan3.Checked = true;
                lblCost.Text = "125.00";
                lblTotal.Text = "125.00";
                strPrevAmt = "125.00";
            }
            if (Session["regPlan"].ToString() == "4")
            {   
                rblPlan4.Checked = true;
                lblCost.Text = "150.00";
                lblTotal.Text = "150.00";
                strPrevAmt = "150.00";
            }
        }
        #region Upgrade      
        /// <summary>
        /// Sends a recurring-profile inquiry with payment history for profile pnRefId and returns
        /// the raw name=value reply, or an empty string on any exception, including a failed
        /// credential lookup that leaves the URL empty.
        /// </summary>
        private String ProfileEnquiry(string pnRefId)
        {

            try
            {
                clsAdmin.WriteLog("dealers_upgrade_plan.cs", "ProfileEnquiry(): Start");
                string strUrl = "";
                string strpassword = "";
                string struserName = "";
                string strvendor = "";
                string strpartner = "";

                //Get PayPal Details from Database Starts Here
                clsPayment objPayment = new clsPayment();
                DataSet dsPayPalDetails;
                try
                {
                    // Uses the same credential row as DoDirectPayment, so both requests reach the
                    // same gateway account.
                    dsPayPalDetails = objPayment.GetPayflowProDetails();
                    if (dsPayPalDetails != null)
                    {
                        strpartner = dsPayPalDetails.Tables[0].Rows[0]["vcPartner"].ToString().Trim();
                        strvendor = dsPayPalDetails.Tables[0].Rows[0]["vcVendor"].ToString().Trim();
                        struserName = dsPayPalDetails.Tables[0].Rows[0]["vcLogin"].ToString().Trim();
                        strpassword = dsPayPalDetails.Tables[0].Rows[0]["vcPassword"].ToString().Trim();
                        strUrl = dsPayPalDetails.Tables[0].Rows[0]["vcPfurl"].ToString().Trim();
                    }
                }
                catch (Exception ex)
                {
                    clsAdmin.WriteLog("dealers_upgrade_plan.cs", "iProfileEnquiry.Exception= "+ex.ToString());
                }
                clsAdmin.WriteLog("dealers_upgrade_plan.cs", "ProfileEnquiry(): Assigned Paypal Credentials from DB");
                //Get PayPal Details from Database Ends Here

                clsAdmin.WriteLog("dealers_upgrade_plan.cs", "ProfileEnquiry(): Preparing parameters start");
                DateTime now;
                now = new DateTime();
                string startdate = DateTime.Today.AddDays(-1).ToString("yyyyMMdd");
                string enddate = DateTime.Today.ToString("yyyyMMdd");

                StringBuilder Temp = new StringBuilder();

                Temp.Append("PWD=" + strpassword);
                Temp.Append("&USER=" + struserName);
                Temp.Append("&PARTNER=" + strpartner);
                Temp.Append("&VENDOR=" + strvendor);
                Temp.Append("&CUSTIP=" + Request.UserHostAddress);
                Temp.Append("&ACTION=I");
                Temp.Append("&TRXTYPE=R");
                Temp.Append("&PAYMENTHISTORY=Y");
                Temp.Append("&ORIGPROFILEID=" + pnRefId);
                Temp.Append("&TENDER=C");

                // The body is masked before logging so the password is not written out.
                clsAdmin.WriteLog("dealers_upgrade_plan.cs", "ProfileEnquiry()-postdata= " + MaskSecrets(Temp.ToString()));

                clsAdmin.WriteLog("dealers_upgrade_plan.cs", "ProfileEnquiry(): Preparing parameters End");

                clsAdmin.WriteLog("dealers_upgrade_plan.cs", "ProfileEnquiry(): sending request to paypal start");
                // Create a Request object, set the URL to go against, and set some information about the Request
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(Temp.ToString());
                HttpWebRequest Web = (HttpWebRequest)WebRequest.Create(strUrl);
                Web.Method = "POST";
                Web.Accept = "text/xml,application/xml,application/xhtml+xml,text/html;q=0.9,text/plain;q=0.8,image/png,*/*;q=0.5";
                Web.UserAgent = "Mozilla/5.0 (Windows; U; Windows NT 5.1; en-US; rv:1.8.0.7) Gecko/20060909 Firefox/1.5.0.7";
                Web.ContentType = "text/namevalue";
                // The byte count of the UTF-8 body is sent as the content length.
                Web.ContentLength = bytes.Length;
                Web.AllowAutoRedirect = false;
                Web.Headers.Add("X-VPS-Timeout:30"); // Optional
                Web.Headers.Add("X-VPS-VIT-Client-Architecture:x86"); // Optional
                Web.Headers.Add("X-VPS-VIT-Client-Certification-Id:14"); // Optional
                Web.Headers.Add("X-VPS-VIT-Client-Type:ASP.NET"); // Optional
                Web.Headers.Add("X-VPS-VIT-Client-Version:0.0.1"); // Optional
                Web.Headers.Add("X-VPS-VIT-Integration-Product:Homegrown"); // Optional
                Web.Headers.Add("X-VPS-VIT-Integration-Version:0.0.1"); // Optional
                Web.Headers.Add("X-VPS-VIT-OS-Name:windows"); // Optional
                Web.Headers.Add("X-VPS-VIT-OS-Version:2002_SP2"); // Optional
                Stream RequestStream = Web.GetRequestStream();
                RequestStream.Write(bytes, 0, bytes.Length);
                clsAdmin.WriteLog("dealers_upgrade_plan.cs", "ProfileEnquiry(): sending request to paypal End");

                clsAdmin.WriteLog("dealers_upgrade_plan.cs", "ProfileEnquiry(): getting response start");
                HttpWebResponse objHTTPWebResponse1 = (HttpWebResponse)Web.GetResponse();
                RequestStream.Close();

                StreamReader objStreamReader = new StreamReader(Web.GetResponse().GetResponseStream());
                string strFinalString = objStreamReader.ReadToEnd();
                objStreamReader.Close();

                clsAdmin.WriteLog("dealers_upgrade_plan.cs", "ProfileEnquiry(): getting response end");
                clsAdmin.WriteLog("dealers_upgrade_plan.cs", "ProfileEnquiry(): End");
                
                // The reply string is handed back unparsed; fnInquiry splits it on '&' and '='.
                return strFinalString.ToString();
            }
            catch (Exception ex)
            {
                clsAdmin.WriteLog("dealers_upgrade_plan.cs", "ProfileEnquiry().Exception =" + ex.ToString());
                return string.Empty;

            }
        }
        

        #endregion


    }
}
