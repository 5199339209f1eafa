/*
 * Runs a dealer upgrade payment page. The visitor picks one of four priced plans, can apply a
 * coupon, and submits card and address details, which go in one name-value POST to a Payflow
 * server whose credentials come from the database. The plan handlers and ibtnCoupon_Click set
 * lblCost, lblTotal and lblNextPayment, plus the ViewState keys regPlan and bOptionalTran.
 * DoDirectPayment later reads all of these to build the request. ibtnSubmit_Click parses the
 * reply; on RESULT 0 it stores billing data, updates the member and business records, adds a
 * referral when a coupon was applied, and redirects.
 */
namespace Classic
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Text;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	public class upgrade_dealer_payment : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList ddlCardType;
		protected System.Web.UI.WebControls.DropDownList ddlCountry;
        protected System.Web.UI.WebControls.DropDownList ddlMonth;
        protected System.Web.UI.WebControls.DropDownList ddlState;
		protected System.Web.UI.WebControls.DropDownList ddlYear;
		protected System.Web.UI.WebControls.ImageButton ibtnCoupon;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.WebControls.Label lblCost;
		protected System.Web.UI.WebControls.Label lblFreeMsg;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Label lblNextPayment;
		protected System.Web.UI.WebControls.Label lblTotal;
        protected System.Web.UI.WebControls.RadioButton rblPlan1;
        protected System.Web.UI.WebControls.RadioButton rblPlan2;
        protected System.Web.UI.WebControls.RadioButton rblPlan3;
        protected System.Web.UI.WebControls.RadioButton rblPlan4;
        protected System.Web.UI.WebControls.RadioButton rblPlan5;
		protected System.Web.UI.WebControls.RegularExpressionValidator regCardNumber;
		protected System.Web.UI.WebControls.RegularExpressionValidator regEmail;
		protected System.Web.UI.WebControls.RegularExpressionValidator regVerify;
		protected System.Web.UI.WebControls.RegularExpressionValidator regZip;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlAddress;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlCardNo;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlCardType;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlCity;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlCountry;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlCreditName;
        protected System.Web.UI.WebControls.RequiredFieldValidator rqlEmail;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlFName;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlLName;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlMonth;
        protected System.Web.UI.WebControls.RequiredFieldValidator rqlState;
        protected System.Web.UI.WebControls.RequiredFieldValidator rqlStatetxt;
        protected System.Web.UI.WebControls.RequiredFieldValidator rqlVerify;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlYear;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlZip;
        protected System.Web.UI.HtmlControls.HtmlGenericControl spStar;
		/// <summary>
		/// Holds RESULT from the gateway reply. It stays null when the reply has no RESULT pair,
		/// and ibtnSubmit_Click treats that as a failed payment.
		/// </summary>
		public string strTranRst;
		protected System.Web.UI.WebControls.TextBox txtAddress;
		protected System.Web.UI.WebControls.TextBox txtCardNo;
		protected System.Web.UI.WebControls.TextBox txtCity;
		protected System.Web.UI.WebControls.TextBox txtCouponCode;
		protected System.Web.UI.WebControls.TextBox txtCreditName;
		protected System.Web.UI.WebControls.TextBox txtEmail;
		protected System.Web.UI.WebControls.TextBox txtFName;
		protected System.Web.UI.WebControls.TextBox txtLName;
		protected System.Web.UI.WebControls.TextBox txtState;
		protected System.Web.UI.WebControls.TextBox txtVerify;
		protected System.Web.UI.WebControls.TextBox txtZip;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;

		/// <summary>
		/// Coupon value left over after whole months of the plan cost are covered. It is recomputed
		/// on each coupon click and is not kept in ViewState, so it resets on every request.
		/// </summary>
		public decimal dFractionAmount = (decimal)0;
		private int intMemberPlanType = 0;
		private string optAmt = "";
		private int remainingDays = 0;
        public string strBasic = "";
        private string strNextPay = "";
        public string strNextPayment = "";
		public string strPayPeriod = "";
		public string strPNRefNo = "";
		public string strPrevAmt = "";

		public string strProfileId = "";
		public string strRespMsg = "";
		public string strTrxPnRef = "";

		private void BindYears()
		{
			// Index 0 holds the "YYYY" placeholder, so real years start at index 1.
			int idx = 0;
			ddlYear.Items.Insert(idx,"YYYY");
			// Lists the current year through ten years ahead. If the year is Y, the entries are
			// Y..Y+10. The 2020 floor only matters when Y+10 is below it.
			for(int i=DateTime.Today.Year; i<= Math.Max(2020, DateTime.Today.Year + 10); i++)
			{
				idx = idx + 1;
				ddlYear.Items.Insert(idx,i.ToString());
			}
		}
		private void ddlCardType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			txtVerify.Text="";
			// Card type value "3" allows a four-digit verification code; every other type allows
			// three. The old code is cleared so a longer value can't carry over.
			if (ddlCardType.SelectedValue=="3")
				txtVerify.MaxLength=4;
			else
				txtVerify.MaxLength=3;
		}

		private void ddlCountry_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only the value "US,233" switches to the state drop-down and its required validator.
			// Any other country shows the free-text state box instead.
			if(ddlCountry.SelectedItem.Value=="US,233")
			{
				txtState.Visible=false;
				rqlStatetxt.Enabled=false;
				ddlState.Visible=true;
				rqlState.Enabled=true;
				this.spStar.Style.Add("display","inline");
			}
			else
			{
				txtState.Visible=true;
				rqlStatetxt.Enabled=false;
				ddlState.Visible=false;
				rqlState.Enabled=false;
				this.spStar.Style.Add("display","none");
			}
		}

		private string DoDirectPayment()
		{
			try
			{
                clsAdmin.WriteLog("upgrade_dealer_payment.cs", "ibtnSubmit_Click.DoDirectPayment(): Start");

                string servername = "";
                string pwd = "";
                string user = "";
                string vendor = "";
                string partner = "";
                // Builds the expiry as month value plus the last two characters of the year. For
                // example, month "05" with year "2027" gives "0527".
                string cardexpiry = ddlMonth.SelectedItem.Value.ToString().Trim() + ddlYear.SelectedItem.Value.ToString().Substring(ddlYear.SelectedItem.Value.ToString().Length - 2, 2).ToString().Trim();

                // The recurring amount is the undiscounted plan cost. The coupon-adjusted lblTotal
                // is sent only as the optional first charge further down.
                string strAmount = lblCost.Text.ToString();

                clsPayment objPay = new clsPayment();
                DataSet ds ;
                try
                {
                    // Only the first row of the settings table is read. If this fails, the
                    // credentials and server name stay empty and the request is still attempted.
                    // An empty server name makes WebRequest.Create throw, which the outer catch
                    // logs before returning an empty string.
                    ds = objPay.GetPayflowProDetails();
                    if (ds != null)
                    {
                        partner = ds.Tables[0].Rows[0]["vcPartner"].ToString().Trim();
                        vendor = ds.Tables[0].Rows[0]["vcVendor"].ToString().Trim();
                        user = ds.Tables[0].Rows[0]["vcLogin"].ToString().Trim();
                        pwd = ds.Tables[0].Rows[0]["vcPassword"].ToString().Trim();
                        servername = ds.Tables[0].Rows[0]["vcPfurl"].ToString().Trim();
                    
                    }
                }
                catch (Exception err)
                {
                    clsAdmin.WriteLog("upgrade_dealer_payment.cs", "ibtnSubmit_Click.Merchant details.Exception= " + err.ToString());
                }
                clsAdmin.WriteLog("upgrade_dealer_payment.cs", "ibtnSubmit_Click.DoDirectPayment(): Assigned Paypal Credentials from DB");
				

                clsAdmin.WriteLog("upgrade_dealer_payment.cs", "ibtnSubmit_Click.DoDirectPayment(): Preparing parameters start");

                // Fixed monthly pay period for the recurring profile.
                strPayPeriod = "MONT";
								
				StringBuilder PostStr = new StringBuilder();
				PostStr.Append("PWD=" + pwd );
				PostStr.Append("&USER=" + user);
				PostStr.Append("&PARTNER=" + partner);
				PostStr.Append("&VENDOR=" + vendor);
				PostStr.Append("&CUSTIP=" + Request.UserHostAddress);
				// TRXTYPE=R with ACTION=A asks Payflow to add a recurring billing profile rather
				// than make a one-off charge.
				PostStr.Append("&TRXTYPE=R");
				PostStr.Append("&ACTION=A");
				PostStr.Append("&AMT=" + strAmount.ToString());
				PostStr.Append("&EXPDATE=" + cardexpiry);
				PostStr.Append("&ACCT=" + txtCardNo.Text.Trim());
				PostStr.Append("&CVV2=" + txtVerify.Text.Trim());
				// These name-value pairs are built by dealers_registration_payment.PayflowField.
				// The credential, card and drop-down fields above and below are appended as raw
				// text.
				PostStr.Append(dealers_registration_payment.PayflowField("FIRSTNAME", txtFName.Text.Trim()));
				PostStr.Append(dealers_registration_payment.PayflowField("LASTNAME", txtLName.Text.Trim()));
				PostStr.Append(dealers_registration_payment.PayflowField("STREET", txtAddress.Text.Trim()));
				// The visible state control decides the source. A drop-down state sends its value,
				// while ibtnSubmit_Click stores its display text.
				if(txtState.Visible == true)
					PostStr.Append(dealers_registration_payment.PayflowField("STATE", txtState.Text));
				else
					PostStr.Append("&STATE=" + ddlState.SelectedItem.Value);
				PostStr.Append(dealers_registration_payment.PayflowField("CITY", txtCity.Text.Trim()));
				PostStr.Append(dealers_registration_payment.PayflowField("ZIP", txtZip.Text.Trim()));
                PostStr.Append("&COUNTRY=" + ddlCountry.SelectedItem.Text);

				PostStr.Append("&TENDER=C");

               
                // Without an applied coupon, the first recurring charge is one month from today in
                // MMddyyyy form. With a coupon, the date computed by ibtnCoupon_Click is kept.
                if (lblNextPayment.Text == "" || this.ViewState["bOptionalTran"].ToString() == "false")
                    lblNextPayment.Text = DateTime.Today.AddMonths(1).ToString("MMddyyyy");
               

				PostStr.Append("&START=" + lblNextPayment.Text.ToString());
				// A missing "uname" query value makes ToString throw; the outer catch then returns
				// an empty reply.
				PostStr.Append("&PROFILENAME=" + Request.QueryString["uname"].ToString());
				PostStr.Append("&PAYPERIOD=" + (strPayPeriod.ToUpper()));
				PostStr.Append("&TERM=0");
		
				// When a coupon covers the whole cost (lblTotal of 0), OPTIONALTRX=A is sent with
				// no amount. In every other case, OPTIONALTRX=S is sent with the current lblTotal
				// as the amount.
				if(this.ViewState["bOptionalTran"].ToString()=="true")
				{

					if(Convert.ToDecimal(lblTotal.Text)==0)
					{
					    PostStr.Append("&OPTIONALTRX=A");
					}
					else
					{
						PostStr.Append("&OPTIONALTRX=S");
						PostStr.Append("&OPTIONALTRXAMT=" + lblTotal.Text.ToString());
					}
				}
				else
				{
					PostStr.Append("&OPTIONALTRX=S");
					PostStr.Append("&OPTIONALTRXAMT=" + lblTotal.Text.ToString());
				}


				PostStr.Append("&COMMENT1=Coupon Code Used " + txtCouponCode.Text.Trim());
				PostStr.Append("&COMMENT2= First-Xans");
				PostStr.Append(dealers_registration_payment.PayflowField("EMAIL", txtEmail.Text.Trim()));
				// A new GUID per call gives each submission its own request id.
				PostStr.Append("&REQUEST_ID=" + Guid.NewGuid().ToString());

                // Masks the password, card number and verification code before the post data is
                // logged. Each Replace matches the exact text appended above, so the masked log
                // stays in step with how those pairs are built.
                string strLogData = PostStr.ToString()
                    .Replace("PWD=" + pwd, "PWD=****")
                    .Replace("&ACCT=" + txtCardNo.Text.Trim(), "&ACCT=****")
                    .Replace("&CVV2=" + txtVerify.Text.Trim(), "&CVV2=****");
                clsAdmin.WriteLog("upgrade_dealer_payment.cs", "ibtnSubmit_Click.DoDirectPayment()-postdata= " + strLogData);
                clsAdmin.WriteLog("upgrade_dealer_payment.cs", "ibtnSubmit_Click.DoDirectPayment(): Preparing parameters End");

                clsAdmin.WriteLog("upgrade_dealer_payment.cs", "ibtnSubmit_Click.DoDirectPayment(): sending request to paypal start");

                // ContentLength must be the UTF-8 byte count, which can exceed the character count
                // for non-ASCII names or addresses.
                byte[] param = System.Text.Encoding.UTF8.GetBytes(PostStr.ToString());
				System.Net.HttpWebRequest myReq =  (System.Net.HttpWebRequest) System.Net.WebRequest.Create(servername);
				myReq.Method = "POST";
				myReq.Accept = "text/xml,application/xml,application/xhtml+xml,text/html;q=0.9,text/plain;q=0.8,image/png,*/*;q=0.5";
				myReq.UserAgent =  "Mozilla/5.0 (Windows; U; Windows NT 5.1; en-US; rv:1.8.0.7) Gecko/20060909 Firefox/1.5.0.7";
				myReq.ContentType = "text/namevalue";					    
				myReq.ContentLength     =  param.Length;
				myReq.AllowAutoRedirect = false;
				// Asks the gateway to time out after 30 seconds.
				myReq.Headers.Add("X-VPS-Timeout:30");
				myReq.Headers.Add("X-VPS-VIT-Client-Architecture:x86");
				myReq.Headers.Add("X-VPS-VIT-Client-Certification-Id:14");
				myReq.Headers.Add("X-VPS-VIT-Client-Type:ASP.NET");
				myReq.Headers.Add("X-VPS-VIT-Client-Version:0.0.1");
				myReq.Headers.Add("X-VPS-VIT-Integration-Product:Homegrown");
				myReq.Headers.Add("X-VPS-VIT-Integration-Version:0.0.1");
				myReq.Headers.Add("X-VPS-VIT-OS-Name:windows");
				myReq.Headers.Add("X-VPS-VIT-OS-Version:2002_SP2");

				System.IO.Stream outputStream       = myReq.GetRequestStream();
				outputStream.Write(param, 0, param.Length);

                clsAdmin.WriteLog("upgrade_dealer_payment.cs", "ibtnSubmit_Click.DoDirectPayment(): sending request to paypal End");
                
                clsAdmin.WriteLog("upgrade_dealer_payment.cs", "ibtnSubmit_Click.DoDirectPayment(): getting response start");

				// The reply body is read to its end and returned unparsed; splitting into fields
				// happens in ibtnSubmit_Click.
				System.Net.HttpWebResponse myResp       =  (System.Net.HttpWebResponse)myReq.GetResponse();
				outputStream.Close();
				System.IO.StreamReader sr    = new System.IO.StreamReader(myReq.GetResponse().GetResponseStream());
				string Pstrresponse  = sr.ReadToEnd();
				sr.Close();

                clsAdmin.WriteLog("upgrade_dealer_payment.cs", "ibtnSubmit_Click.DoDirectPayment(): getting response end");
                clsAdmin.WriteLog("upgrade_dealer_payment.cs", "ibtnSubmit_Click.DoDirectPayment(): End");

				return Pstrresponse.ToString();
			}
			catch(Exception ex)
			{
				clsAdmin.WriteLog("upgrade_dealer_payment.cs","DoDirectPayment().Exception =" + ex.ToString()); 
				return String.Empty;
			}
		}

		private void ibtnCoupon_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// An empty coupon box only shows a prompt and clears the referral id; totals and
			// ViewState are left as they are.
			if(txtCouponCode.Text.Trim().Length >0)
			{
				lblMessage.Text = "";
				clsMember objMem = new clsMember();
				objMem.VcCouponCode = txtCouponCode.Text.Trim();
                // Filling SMValue and IntSuccess on objMem is what the branches below rely on; the
                // returned int itself is not used here.
                int amount = objMem.GetCouponDeatails();
                
				
				// A non-zero SMValue means the coupon has value. bOptionalTran is then set to
				// "true", which changes the optional charge and enables the referral insert at
				// submit.
				if(objMem.SMValue !=0)
				{
					this.ViewState["bOptionalTran"] = "true";
			
					if(Convert.ToDecimal(lblCost.Text) < objMem.SMValue)
					{
						// For example, cost 75 and coupon value 200 give floor(200/75) = 2 whole
						// months, so the next payment moves two months out. The fraction is 200 -
						// 150 = 50.
						int intMonths = Convert.ToInt32(Math.Floor(Convert.ToDouble(Convert.ToDecimal(objMem.SMValue) / Convert.ToDecimal(lblCost.Text))));
						DateTime dt = DateTime.Today.AddMonths(intMonths);
						lblNextPayment.Text = dt.ToString("MMddyyyy");
						dFractionAmount = objMem.SMValue - Convert.ToDecimal(lblCost.Text) * intMonths;
						int intDays = 0;
						if (dFractionAmount > 0)
						{
							if (this.ViewState["regPlan"].ToString() == "1") // 1 Month
							{
								// Each divisor is about the plan cost over 30 days: 75/30 = 2.5,
								// 100/30 ≈ 3.33, 125/30 ≈ 4.16, 150/30 = 5. With the example
								// fraction 50 on plan 1, floor(50/2.5) = 20 extra days are added
								// and the total becomes 0.00.
								intDays = Convert.ToInt32(Math.Floor(Convert.ToDouble(dFractionAmount / Convert.ToDecimal(2.5)))); // 75 / 30 = 2.5
								dt = dt.AddDays(intDays);
								lblNextPayment.Text = dt.ToString("MMddyyyy");
								lblTotal.Text ="0.00";
							}
							if (this.ViewState["regPlan"].ToString() == "2") // 3 Months
							{
								intDays = Convert.ToInt32(Math.Floor(Convert.ToDouble(dFractionAmount / Convert.ToDecimal(3.33))));
								dt = dt.AddDays(intDays);
								lblNextPayment.Text = dt.ToString("MMddyyyy");
								lblTotal.Text ="0.00";
							}
							if (this.ViewState["regPlan"].ToString() == "3") // 6 Month
							{
								intDays = Convert.ToInt32(Math.Floor(Convert.ToDouble(dFractionAmount / Convert.ToDecimal(4.16))));
								dt = dt.AddDays(intDays);
								lblNextPayment.Text = dt.ToString("MMddyyyy");
								lblTotal.Text ="0.00";
							}
							if (this.ViewState["regPlan"].ToString() == "4") // 12 Months
							{
								intDays = Convert.ToInt32(Math.Floor(Convert.ToDouble(dFractionAmount / 5)));
								dt = dt.AddDays(intDays);
								lblNextPayment.Text = dt.ToString("MMddyyyy");
								lblTotal.Text ="0.00";
							}
						}
						
						// Continuing the example, this shows " for 2 Month(s) and 20 Day(s) ".
						// intDays stays 0 when there is no fraction.
						lblFreeMsg.Text = " for " + System.Convert.ToString(intMonths) + " Month(s) and " + System.Convert.ToString(intDays ) + " Day(s) ";
						lblFreeMsg.Visible = true;
					}
					else
					{
						// When the coupon is worth less than or equal to the cost, it is
						// subtracted once. For example, cost 100 and coupon 30 give a total of
						// 70.00, with the next payment one month from today.
						DateTime dt = DateTime.Today.AddMonths(1);
						lblNextPayment.Text = dt.ToString("MMddyyyy");

						lblTotal.Text = (Convert.ToDecimal(lblCost.Text) - objMem.SMValue).ToString("#####0.00");
						lblFreeMsg.Visible = false;
						

					}
					
					// The coupon code is also tried as a username. A matching member's id goes
					// into Session "refid", and ibtnSubmit_Click credits that member with a
					// referral.
					objMem.VcUsername = txtCouponCode.Text.Trim();
					DataSet dsMem = objMem.GetMemberIdFromUserName();
					if (dsMem.Tables[0].Rows.Count >0)
						Session["refid"] = dsMem.Tables[0].Rows[0][0].ToString();

					dsMem.Dispose();
					dsMem = null;
				}
                // IntSuccess 2 and 3 reset the total to the full cost and clear bOptionalTran and
                // the referral id. These checks run after the SMValue branch, so they override
                // whatever that branch set.
                if (objMem.IntSuccess == 2)
                {
                    lblTotal.Text = lblCost.Text;
                    lblMessage.Text = "Please verify your Coupon Code";
                    this.ViewState["bOptionalTran"] = "false";
                    lblFreeMsg.Visible = false;
                    Session["refid"] = null;
                }

                if (objMem.IntSuccess == 3)
                {
                    lblTotal.Text = lblCost.Text;
                    lblMessage.Text = "Your Coupon Code was expired";
                    this.ViewState["bOptionalTran"] = "false";
                    lblFreeMsg.Visible = false;
                    Session["refid"] = null;
                }
				objMem.dbclose();
				objMem = null;
			}
			else
			{
				lblMessage.Text = "You should enter your coupon code and click to get total amount";
				Session["refid"] = null;
			}
		}

		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            try
            {
                // Nothing is sent unless every validator on the page passes.
                if (Page.IsValid)
                {
                    lblMessage.Text = "";
                    string strPNRef = "";
                    string strrslt = DoDirectPayment();
                    clsAdmin.WriteLog("upgrade_dealer_payment.cs", "Paypal.Response= " + strrslt);
                    // Splits the reply into name=value pairs on '&'. Only the part after the first
                    // '=' is kept, so a value that itself contains '=' is cut at that point.
                    // Unlisted names are ignored.
                    foreach (string key in strrslt.Split('&'))
                    {
                        string[] tokens = key.Split('=');
                        switch (tokens[0].ToUpper())
                        {
                            case "RESULT":
                                strTranRst = tokens[1];
                                break;
                            case "RPREF":
                                strPNRefNo = tokens[1];
                                strPNRef = tokens[1];
                                break;
                            case "RESPMSG":
                                strRespMsg = tokens[1];
                                break;
                            case "PROFILEID":
                                strProfileId = tokens[1];
                                break;
                            case "TRXPNREF":
                                strTrxPnRef = tokens[1];
                                break;
                            case "TRXRESULT":
                                break;
                        }
                    }

                    string strSuccess = "Success"; ;
                    // Only a RESULT of exactly "0" counts as success; a missing or non-zero RESULT
                    // shows the reference, message and profile details.
                    if (strTranRst == null || strTranRst.ToString().Trim() != "0")
                    {
                        if (strTranRst == null)
                            strRespMsg = "Payment Failed";
                        lblMessage.Visible = true;
                        lblMessage.Text = lblMessage.Text + " PNREF = " + strPNRef.ToString() + "<br>" + strRespMsg.ToString() + "<br>" + " <br> <br> PROFILEID = " + strProfileId + "TRXPNREF = " + strTrxPnRef;
                    }
                    else
                    {
                        clsMember objMem = new clsMember();
                        // The member being upgraded comes from the "mid" query value; a missing or
                        // non-numeric value makes Convert.ToInt32 throw into the outer catch.
                        objMem.IntMemberId = Convert.ToInt32(Request.QueryString["mid"]);
                        objMem.VcFirstName = txtFName.Text;
                        objMem.VcLastName = txtLName.Text;
                        objMem.VcEmail = txtEmail.Text;
                        objMem.VcAddress = txtAddress.Text;
                        objMem.VcCity = txtCity.Text;
                        objMem.VcZip = txtZip.Text;
                        if (txtState.Visible == true)
                            objMem.VcState = txtState.Text;
                        else
                            objMem.VcState = ddlState.SelectedItem.Text;
                        string strCountry = "";
                        try
                        {
                            // Country values hold a code, a comma and a number, so Substring(3)
                            // takes the number. For example, "US,233" becomes 233. A value shorter
                            // than three characters falls back to "0".
                            strCountry = ddlCountry.SelectedItem.Value.Trim().Substring(3);
                        }
                        catch
                        {
                            strCountry = "0";
                        }

                        objMem.IntCountry = Convert.ToInt32(strCountry);
                        objMem.VcTransactionNo = strPNRef;
                        objMem.VcSuccess = strSuccess;
                        objMem.VcMessage = strRespMsg;
                        objMem.VcCouponCode = txtCouponCode.Text.Trim();
                        // regPlan is "1" to "4", set by Page_Load or the plan handlers, and is
                        // stored as the plan type.
                        objMem.IntPlantype = Convert.ToInt32(this.ViewState["regPlan"].ToString());
                        objMem.VcProfileId = strProfileId;
                        objMem.VcOptionalTranNo = strTrxPnRef;

                        // A return of 0 from MemberBillingInsert leads into the follow-up updates
                        // and redirect; any other value shows "Payment Failed".
                        if (objMem.MemberBillingInsert() == 0)
                        {
                            // Calls MemberDelete for the member with IntStatus set to 2, then
                            // marks the business as featured; the returned counts are not checked.
                            clsMember objMemDel = new clsMember();
                            objMemDel.IntMemberId = Convert.ToInt32(Request.QueryString["mid"]);
                            objMemDel.IntStatus = 2;
                            int intOk = objMemDel.MemberDelete();

                            objMemDel.dbclose();
                            objMemDel = null;

                            clsMemberBusiness objMemBus = new clsMemberBusiness();

                            objMemBus.IntMemberId = Convert.ToInt32(Request.QueryString["mid"]);
                            objMemBus.BFeatured = true;
                            int intOkk = objMemBus.MemberBuisnessFeatured();
                            objMemBus.dbclose();
                            objMemBus = null;

							
							// A referral is recorded only after a coupon with value was applied.
							// If no referral id was found, Convert.ToInt32 on the null session
							// value gives 0.
							if(this.ViewState["bOptionalTran"].ToString()=="true")
							{
								
								clsAdTitle objRef = new clsAdTitle();
								objRef.IntMemberId = Convert.ToInt32(Session["refid"]);
                                objRef.IntRefUsedMemberId = Convert.ToInt32(Request.QueryString["mid"]);
								objRef.IntAd = 0;
								objRef.IntSignUp =1;
								objRef.IntHVT = 0;
								objRef.RefferalInsert();
								objRef.dbclose();
								objRef = null;	
								Session["refid"] = null;
							}
							
                            // Response.Redirect ends the response by throwing
                            // ThreadAbortException, which the outer catch will also log.
                            Response.Redirect("dealers.aspx?status=smg");
                        }
                        else
                            lblMessage.Text = "Payment Failed";

                        objMem.dbclose();
                        objMem = null;
                    }
                }
            }
            catch (Exception err)
            {
                clsAdmin.WriteLog("upgrade_dealer_payment.cs", "ibtnSubmit_Click.Exception =" + err.ToString());
            }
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
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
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

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				BindYears();
				// regPlan is set to "1" before ShowPlan runs, so a first visit always preselects
				// the 75.00 plan.
				this.ViewState["regPlan"] ="1";
				if (Request.QueryString["mid"] != null)
					ShowPlan();
				
				// Starts with no coupon applied; ibtnCoupon_Click and DoDirectPayment read this
				// key on later postbacks.
				this.ViewState["bOptionalTran"] = "false";
			}
		}

		/// <summary>
		/// Each plan handler resets both cost and total to the plan price. Changing plans after
		/// applying a coupon therefore drops the discount from the shown total, although
		/// bOptionalTran keeps its value.
		/// </summary>
		private void rblPlan1_CheckedChanged(object sender, System.EventArgs e)
		{
			lblCost.Text = "75.00";
			lblTotal.Text = "75.00";
			this.ViewState["regPlan"] ="1";
		}

		private void rblPlan2_CheckedChanged(object sender, System.EventArgs e)
		{
			lblCost.Text = "100.00";
			lblTotal.Text = "100.00";
			this.ViewState["regPlan"] ="2";
		}

		private void rblPlan3_CheckedChanged(object sender, System.EventArgs e)
		{
			lblCost.Text = "125.00";
			lblTotal.Text = "125.00";
			this.ViewState["regPlan"] ="3";
		}

        private void rblPlan4_CheckedChanged(object sender, System.EventArgs e)
        {
            lblCost.Text = "150.00";
            lblTotal.Text = "150.00";
            this.ViewState["regPlan"] = "4";
        }
		
		/// <summary>
		/// Checks the radio button and sets the labels to match the plan number in regPlan.
		/// </summary>
		private void ShowPlan()
		{
            if (this.ViewState["regPlan"].ToString() == "1")
            {
                rblPlan1.Checked = true;
                lblCost.Text = "75.00";
                lblTotal.Text = "75.00";
                strPrevAmt = "75.00";
				
            }
            if (this.ViewState["regPlan"].ToString() == "2")
            {
                rblPlan2.Checked = true;
                lblCost.Text = "100.00";
                lblTotal.Text = "100.00";
				strPrevAmt = "100.00";

            }
            if (this.ViewState["regPlan"].ToString() == "3")
            {
                rblPlan3.Checked = true;
                lblCost.Text = "125.00";
                lblTotal.Text = "125.00";
				strPrevAmt = "125.00";

            }
            if (this.ViewState["regPlan"].ToString() == "4")
            {
                rblPlan4.Checked = true;
                lblCost.Text = "150.00";
                lblTotal.Text = "150.00";
                strPrevAmt = "150.00";

            }
		
		}
	}
}
