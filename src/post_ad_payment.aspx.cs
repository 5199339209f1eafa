/*
 * Runs the payment step for posting or renewing an ad: it shows the plan price, applies a referral
 * or coupon discount, and either charges a card or records the ad as free. Page_Load prices the
 * plan once from the plan cookie, adding a fixed 49 when the session flags an HVT subscription
 * that is not already active. ibtnCoupon_Click recomputes lblTotal from lblCost and decides
 * whether billing is needed. When money is owed, ibtnSubmit_Click sends the card through
 * DoDirectPayment and, on RESULT 0, stores the ad and billing data before redirecting. When the
 * total reaches zero, ibtnUploadPhoto_Click records the ad without a charge instead.
 */
using System;

using System.Security.Cryptography;




using System.Data;

using System.Text;

using System.Web;

using System.Web.Security;

using System.Web.UI;

using System.Web.UI.WebControls;

using System.Web.UI.WebControls.WebParts;

using System.Web.UI.HtmlControls;





namespace Classic

{
	//Page Codes

	public class post_ad_payment : System.Web.UI.Page

	{

		protected System.Web.UI.WebControls.DropDownList ddlCardType;

		protected System.Web.UI.WebControls.DropDownList ddlCountry;

		protected System.Web.UI.WebControls.DropDownList ddlMonth;

		protected System.Web.UI.WebControls.DropDownList ddlState;

		protected System.Web.UI.WebControls.DropDownList ddlYear;

		protected System.Web.UI.WebControls.ImageButton ibtnCoupon;

		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;

		protected System.Web.UI.WebControls.ImageButton ibtnUploadPhoto;

		/// <summary>
		/// Billing and card rows are hidden with a CSS display style rather than Visible, so their
		/// inputs still render and post back when the total drops to zero.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlTableRow idBillInfo;

		protected System.Web.UI.HtmlControls.HtmlTableRow idCCInfo;

		protected System.Web.UI.WebControls.Image imgHead;

		/// <summary>
		/// Base amount that every coupon or referral discount subtracts from: the plan price, plus
		/// 49 when HVT applies.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblCost;

		protected System.Web.UI.WebControls.Label lblCouponVal;

		protected System.Web.UI.WebControls.Label lblHvt;

		protected System.Web.UI.WebControls.Label lblListing;

		protected System.Web.UI.WebControls.Label lblMessage;

		/// <summary>
		/// Amount actually charged and stored with the ad; it is rewritten by Page_Load and by each
		/// coupon click.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblTotal;

		protected System.Web.UI.WebControls.Panel pnlSteps;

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
		/// Set from the RESULT pair of the gateway reply; only the trimmed value "0" counts as an
		/// approved charge.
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

		#region Web Form Designer generated code

		/// <summary>
		/// InitializeComponent wires the click, selection and Load handlers before base.OnInit, so
		/// Page_Load and the button events are attached in time for this request.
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

			this.ibtnCoupon.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnCoupon_Click);
			this.ddlCountry.SelectedIndexChanged += new System.EventHandler(this.ddlCountry_SelectedIndexChanged);
			this.ddlCardType.SelectedIndexChanged += new System.EventHandler(this.ddlCardType_SelectedIndexChanged);
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.ibtnUploadPhoto.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnUploadPhoto_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		#endregion

		public decimal dFractionAmount = 0;

		public string strBasic = "";

		public string strNextPayment = "";

		public string strPayPeriod = "";

		/// <summary>
		/// Receives the PNREF value from the gateway reply while it is being parsed.
		/// </summary>
		public string strPNRefNo = "";

		public string strPrevAmt = "";

		public string strProfileId = "";

		/// <summary>
		/// Receives RESPMSG from the gateway reply; it is shown on failure and stored with the ad
		/// on success.
		/// </summary>
		public string strRespMsg = "";

		public string strTrxPnRef = "";

		/// <summary>
		/// Fills the expiry-year list with "YYYY" at index 0, then one entry per year from the
		/// current year up to ten years ahead, or up to 2020 if that is later, so there are usually
		/// eleven year entries. It runs only on the first load, because the items then persist
		/// across postbacks; calling it again would add a second copy of every year.
		/// </summary>
		private void BindYears()
		{
			int i=0;
			ddlYear.Items.Insert(i,"YYYY");
			for(int j=DateTime.Today.Year;j <= Math.Max(2020, DateTime.Today.Year + 10);j++)
			{
				i=i+1;
				ddlYear.Items.Insert(i,j.ToString());
			}
		}
		private void ddlCardType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}

		private void ddlCountry_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only the value "US,233" switches to the state drop-down and its validator; any other
			// country shows the free-text state box with neither state validator enabled. The
			// visibility chosen here later decides which control supplies STATE in both
			// DoDirectPayment and the stored record.
			if(ddlCountry.SelectedItem.Value == "US,233")
			{
				txtState.Visible=false;
				rqlStatetxt.Enabled=false;
				ddlState.Visible=true;
				rqlState.Enabled=true;
				spStar.Style.Add("display","inline");
			}
			else
			{
				txtState.Visible=true;
				rqlStatetxt.Enabled=false;
				ddlState.Visible=false;
				rqlState.Enabled=false;
				spStar.Style.Add("display","none");
			}
		}

		/// <summary>
		/// Builds a sale request as name=value pairs joined by '&amp;', posts it to the gateway URL
		/// stored in the database, and returns the raw reply string for ibtnSubmit_Click to parse.
		/// Any exception becomes a synthetic "RESULT=-1&amp;RESPMSG=..." reply, so the caller
		/// always gets the same format.
		/// </summary>
		private string DoDirectPayment()
		{
			try
			{
				clsAdmin.WriteLog("post_ad_payment.cs", "ibtnSubmit_Click.DoDirectPayment(): Start");//entered into paypal procedure
				string strPF_URL="";
				string strPwd="";
				string strUserId="";
				
				string strVendor="";
				string strPartner="";
                StringBuilder sbNVPString;
				
                
				string strExpirationDate=ddlYear.SelectedItem.Value.ToString();
				// Expiry is sent as month value plus the last two characters of the year value;
				// for example, month "07" with a year ending in "31" gives "0731".
				strExpirationDate=ddlMonth.SelectedItem.Value.ToString().Trim()+strExpirationDate.Substring(strExpirationDate.Length-2,2).Trim();
				string strAmt=lblTotal.Text.ToString();
                clsPayment objPayment = new clsPayment();
                DataSet dsPaypalDetails;
                try
                {
                    // Partner, vendor, login, password and URL come from the first row of the
                    // first table. If this lookup throws, the error is only logged and all five
                    // stay empty; an empty URL then makes HttpWebRequest.Create throw, and the
                    // outer catch reports it as RESULT=-1.
                    dsPaypalDetails = objPayment.GetPayflowProDetails();
                    if (dsPaypalDetails != null)
                    {
                        strPartner = dsPaypalDetails.Tables[0].Rows[0]["vcPartner"].ToString().Trim();
                        strVendor = dsPaypalDetails.Tables[0].Rows[0]["vcVendor"].ToString().Trim();
                        strUserId = dsPaypalDetails.Tables[0].Rows[0]["vcLogin"].ToString().Trim();
                        strPwd = dsPaypalDetails.Tables[0].Rows[0]["vcPassword"].ToString().Trim();
                        strPF_URL = dsPaypalDetails.Tables[0].Rows[0]["vcPfurl"].ToString().Trim();

                    }
                }
                catch (Exception ex)
                { clsAdmin.WriteLog("post_ad_payment.cs", "ibtnSubmit_Click.Merchant details.Exception= " + ex.ToString()); }

                
				clsAdmin.WriteLog("post_ad_payment.cs", "ibtnSubmit_Click.DoDirectPayment(): Assigned Paypal Credentials from DB");
				 
				 
				
                //Preparing NVP Quary string to sent
                clsAdmin.WriteLog("post_ad_payment.cs", "ibtnSubmit_Click.DoDirectPayment(): Preparing parameters start");
                // The charged amount is the current lblTotal text, which already has any coupon or
                // referral discount and any HVT addition applied.
                sbNVPString = new StringBuilder();
                sbNVPString.Append("PWD=" + strPwd);
                sbNVPString.Append("&USER=" + strUserId);
                sbNVPString.Append("&PARTNER=" + strPartner);
                sbNVPString.Append("&VENDOR=" + strVendor);
                sbNVPString.Append("&CUSTIP=" + Request.UserHostAddress);
                sbNVPString.Append("&TRXTYPE=S");
                sbNVPString.Append("&AMT=" + strAmt.ToString());
                sbNVPString.Append("&EXPDATE=" + strExpirationDate);
                sbNVPString.Append("&ACCT=" + txtCardNo.Text.Trim());
                sbNVPString.Append("&CVV2=" + txtVerify.Text.Trim());
                // Free-text fields go through PayflowField, while fixed values, list selections
                // and generated values are appended directly with their "&NAME=" prefix.
                sbNVPString.Append(dealers_registration_payment.PayflowField("FIRSTNAME", txtFName.Text.Trim()));
                sbNVPString.Append(dealers_registration_payment.PayflowField("LASTNAME", txtLName.Text.Trim()));
                sbNVPString.Append(dealers_registration_payment.PayflowField("STREET", txtAddress.Text.Trim()));
                // STATE comes from whichever state control ddlCountry_SelectedIndexChanged left
                // visible: the typed text, or the drop-down value.
                if (txtState.Visible)
                    sbNVPString.Append(dealers_registration_payment.PayflowField("STATE", txtState.Text));
                else
                    sbNVPString.Append("&STATE=" + ddlState.SelectedItem.Value);
                sbNVPString.Append(dealers_registration_payment.PayflowField("CITY", txtCity.Text.Trim()));
                sbNVPString.Append(dealers_registration_payment.PayflowField("ZIP", txtZip.Text.Trim()));
                sbNVPString.Append("&COUNTRY=" + ddlCountry.SelectedItem.Text);
                sbNVPString.Append("&TENDER=C");
                sbNVPString.Append(dealers_registration_payment.PayflowField("COMMENT1", "Coupon Code Used " + txtCouponCode.Text.Trim()));
                sbNVPString.Append("&COMMENT2= First-Cylevex");
                sbNVPString.Append(dealers_registration_payment.PayflowField("email", txtEmail.Text.Trim()));
                // A new GUID per call gives each submission its own REQUEST_ID.
                sbNVPString.Append("&REQUEST_ID=" + Guid.NewGuid().ToString());

               

                // The logged copy replaces the password, card number and CVV2 with "***" by
                // matching the exact substrings appended above.
                string strLogData = sbNVPString.ToString()
                    .Replace("PWD=" + strPwd, "PWD=***")
                    .Replace("&ACCT=" + txtCardNo.Text.Trim(), "&ACCT=***")
                    .Replace("&CVV2=" + txtVerify.Text.Trim(), "&CVV2=***");
                clsAdmin.WriteLog("post_ad_payment.cs", "ibtnSubmit_Click.DoDirectPayment()-postdata= " + strLogData);
                clsAdmin.WriteLog("post_ad_payment.cs", "ibtnSubmit_Click.DoDirectPayment(): Preparing parameters End");
                

                clsAdmin.WriteLog("post_ad_payment.cs", "ibtnSubmit_Click.DoDirectPayment(): sending request to paypal start");

                // encoding the data prior to the HttpWebRequest
                byte[] data = System.Text.Encoding.UTF8.GetBytes(sbNVPString.ToString());

                // Redirects are not followed, and the X-VPS headers below carry fixed
                // client-identification and timeout values that are sent with every request.
                System.Net.HttpWebRequest objHttpWebRequest = (System.Net.HttpWebRequest)System.Net.HttpWebRequest.Create(strPF_URL);
                objHttpWebRequest.Method = "POST";
                objHttpWebRequest.Accept = "text/xml,application/xml,application/xhtml+xml,text/html;q=0.9,text/plain;q=0.8,image/png,*/*;q=0.5";
                objHttpWebRequest.UserAgent = "Mozilla/5.0 (Windows; U; Windows NT 5.1; en-US; rv:1.8.0.7) Gecko/20060909 Firefox/1.5.0.7";
                objHttpWebRequest.ContentType = "text/namevalue";
                objHttpWebRequest.ContentLength = data.Length;
                objHttpWebRequest.AllowAutoRedirect = false;
                objHttpWebRequest.Headers.Add("X-VPS-Timeout:30");
                objHttpWebRequest.Headers.Add("X-VPS-VIT-Client-Architecture:x86");
                objHttpWebRequest.Headers.Add("X-VPS-VIT-Client-Certification-Id:14");
                objHttpWebRequest.Headers.Add("X-VPS-VIT-Client-Type:ASP.NET");
                objHttpWebRequest.Headers.Add("X-VPS-VIT-Client-Version:0.0.1");
                objHttpWebRequest.Headers.Add("X-VPS-VIT-Integration-Product:Homegrown");
                objHttpWebRequest.Headers.Add("X-VPS-VIT-Integration-Version:0.0.1");
                objHttpWebRequest.Headers.Add("X-VPS-VIT-OS-Name:windows");
                objHttpWebRequest.Headers.Add("X-VPS-VIT-OS-Version:2002_SP2");

                // Get the HTTP HttpWebRequest stream and send it to the HTTP Request Stream
                System.IO.Stream objRequestStream = objHttpWebRequest.GetRequestStream();
                objRequestStream.Write(data, 0, data.Length);

                clsAdmin.WriteLog("post_ad_payment.cs", "ibtnSubmit_Click.DoDirectPayment(): sending request to paypal End");
                clsAdmin.WriteLog("post_ad_payment.cs", "ibtnSubmit_Click.DoDirectPayment(): getting response start");

                // Get the HTTP Response Stream and decode it using UTF8 encoding
                System.Net.HttpWebResponse objHttpWebResponse = (System.Net.HttpWebResponse)objHttpWebRequest.GetResponse();
                // The request stream is closed only after GetResponse has returned.
                objRequestStream.Close();

                // The whole reply body is read as text and returned unchanged; its name=value
                // pairs are split apart by the caller.
                System.IO.StreamReader sr = new System.IO.StreamReader(objHttpWebRequest.GetResponse().GetResponseStream());

                string pResponseString = sr.ReadToEnd();
                sr.Close();

                clsAdmin.WriteLog("post_ad_payment.cs", "ibtnSubmit_Click.DoDirectPayment(): getting response end");

                clsAdmin.WriteLog("post_ad_payment.cs", "ibtnSubmit_Click.DoDirectPayment(): End");//Paypal End

                return pResponseString.ToString();
               
			}
            catch (Exception ex)
            {
                clsAdmin.WriteLog("post_ad_payment.cs", "DoDirectPayment().Exception =" + ex.ToString());
                // The exception message is placed after RESPMSG so the user sees it through the
                // normal failure path in ibtnSubmit_Click.
                return "RESULT=-1&RESPMSG=" + ex.Message;
                
            }

            
		}

		/// <summary>
		/// Turns off the required-field validators so the billing and card form can post empty when
		/// nothing is owed.
		/// </summary>
		private void fnEnbOffRequiredValControls()
		{
			rqlFName.Enabled=false;
			rqlLName.Enabled=false;
			rqlEmail.Enabled=false;
			rqlAddress.Enabled=false;
			rqlCity.Enabled=false;
			rqlCountry.Enabled=false;
			rqlState.Enabled=false;
			rqlStatetxt.Enabled=false;
			rqlZip.Enabled=false;
			rqlCreditName.Enabled=false;
			rqlCardType.Enabled=false;
			rqlCardNo.Enabled=false;
			rqlMonth.Enabled=false;
			rqlYear.Enabled=false;
			rqlVerify.Enabled=false;
		}
		/// <summary>
		/// Turns the required-field validators back on when payment is needed again; rqlStatetxt is
		/// not in this list, so it stays as set elsewhere.
		/// </summary>
		private void fnEnbRequiredValControls()
		{
			rqlFName.Enabled=true;
			rqlLName.Enabled=true;
			rqlEmail.Enabled=true;
			rqlAddress.Enabled=true;
			rqlCity.Enabled=true;
			rqlCountry.Enabled=true;
			rqlState.Enabled=true;
			rqlZip.Enabled=true;
			rqlCreditName.Enabled=true;
			rqlCardType.Enabled=true;
			rqlCardNo.Enabled=true;
			rqlMonth.Enabled=true;
			rqlYear.Enabled=true;
			rqlVerify.Enabled=true;
		}
		/// <summary>
		/// Tries the entered code three ways, in order: as a member username, as a club referral
		/// code, and then as a coupon. A referral match takes a fixed 20 off, while a coupon takes
		/// its own value off. Each outcome sets lblTotal, the session referral keys, and whether
		/// billing, validators and the free-upload button are active.
		/// </summary>
		private void ibtnCoupon_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(txtCouponCode.Text.Trim().Length>0)
			{
				bool rstFlag=false;
				clsMember objMem=new clsMember();
				// The same text is loaded as both coupon code and username, so each of the lookups
				// below can test it.
				objMem.VcCouponCode=txtCouponCode.Text.Trim();
				objMem.VcUsername=txtCouponCode.Text.Trim();
				DataSet dsUserDetail=objMem.GetMemberIdFromUserName();
				// A username match stores the member id as the referrer and clears any club
				// referrer, so only one referral key is ever set.
				if(dsUserDetail.Tables[0].Rows.Count > 0)
				{
					Session["refid"]=dsUserDetail.Tables[0].Rows[0][0].ToString();
					Session["refClubId"]=null;
					rstFlag=true;

				}
				else
				{
					dsUserDetail=objMem.GetClubIdFromRefCode();
					if(dsUserDetail.Tables[0].Rows.Count > 0)
					{
						Session["refClubId"]=dsUserDetail.Tables[0].Rows[0][0].ToString();
						Session["refid"]=null;
						rstFlag=true;
					}
				}
				if(rstFlag)
				{
					// Referral discount example: with lblCost 55.00 the total becomes 35.00; with
					// lblCost 20.00 or less the else branch treats the ad as free.
					decimal decTotalAmt=Convert.ToDecimal(lblCost.Text) - 20;
					
					if(decTotalAmt>0)
					{
						lblTotal.Text=decTotalAmt.ToString("#####0.00");
						lblMessage.Text="";
						lblCouponVal.Text="";
						
						Session["CouponCode"]=null;
						ibtnUploadPhoto.Visible=false;
						fnEnbRequiredValControls();
						idBillInfo.Style.Add("display","block");
						idCCInfo.Style.Add("display","block");
					}
					else
					{
						// A zero total hides billing, shows the free-upload button and clears
						// every referral and coupon key from the session.
						lblMessage.Text="No need to fill up Billing Information and Credit Card Information.";
						lblTotal.Text="0.00";
						Session["refid"]=null;
						Session["CouponCode"]=null;
						Session["refClubId"]=null;
						lblCouponVal.Text="";
						idBillInfo.Style.Add("display","none");
						idCCInfo.Style.Add("display","none");
						ibtnUploadPhoto.Visible=true;
						fnEnbOffRequiredValControls();
					}
					
					// Marks the session as coming from a referral, but only if the flag is not
					// already set.
					if(Session["refAd"]==null)
						Session["refAd"]="1";
				}
				dsUserDetail.Dispose();
				dsUserDetail=null;
				
				if(!rstFlag)
				{
					// GetCouponDeatails fills SMValue and IntSuccess on objMem, and both are read
					// below.
					int SucessVal=objMem.GetCouponDeatails();
					// The code is stored before its result is checked; the IntSuccess 2 and 3
					// branches remove it again.
					Session["CouponCode"]=txtCouponCode.Text.Trim();
					if(objMem.SMValue != 0)
					{
						// Coupon example: lblCost 55.00 with SMValue 10 gives lblTotal 45.00 and
						// shows "- $10.00".
						decimal decTotalAmt=Convert.ToDecimal(lblCost.Text) - objMem.SMValue;
					
						if(decTotalAmt>0)
						{
							lblTotal.Text=decTotalAmt.ToString("#####0.00");
							lblCouponVal.Text="- $" + objMem.SMValue.ToString("#####0.00");
							lblMessage.Text="";
							idBillInfo.Style.Add("display","block");
							idCCInfo.Style.Add("display","block");
							ibtnUploadPhoto.Visible=false;
							fnEnbRequiredValControls();
						}
						else
						{
							lblTotal.Text="0.00";
							lblCouponVal.Text="";
							lblMessage.Text="No need to fill up Billing Information and Credit Card Information.";
							idBillInfo.Style.Add("display","none");
							idCCInfo.Style.Add("display","none");
							ibtnUploadPhoto.Visible=true;
							fnEnbOffRequiredValControls();
						}
					}
					
					// An IntSuccess of 2 or 3 restores the full price and clears all referral and
					// coupon session keys. If SMValue is 0 and IntSuccess is neither value, the
					// page is left unchanged and only the stored coupon code remains.
					if(objMem.IntSuccess==2)
					{
						lblTotal.Text=lblCost.Text;
						lblMessage.Text="Please verify your Coupon Code";
						Session["refid"]=null;
						Session["CouponCode"]=null;
						Session["refClubId"]=null;
						lblCouponVal.Text="";
						idBillInfo.Style.Add("display","block");
						idCCInfo.Style.Add("display","block");
						ibtnUploadPhoto.Visible=false;
						fnEnbRequiredValControls();
					}
					if(objMem.IntSuccess==3)
					{
						lblTotal.Text=lblCost.Text;
						lblMessage.Text="Your Coupon Code was expired";
						Session["refid"]=null;
						Session["CouponCode"]=null;
						Session["refClubId"]=null;
						lblCouponVal.Text="";
						idBillInfo.Style.Add("display","block");
						idCCInfo.Style.Add("display","block");
						ibtnUploadPhoto.Visible=false;
						fnEnbRequiredValControls();
					}
				}
				objMem.dbclose();
				objMem=null;
			}
			else
			{
				// An empty code resets the total to the base cost and drops any earlier referral
				// or coupon from the session.
				lblTotal.Text=lblCost.Text;
				lblCouponVal.Text="";
				lblMessage.Text="You should enter your coupon code and click to get total amount";
				Session["refid"]=null;
				Session["CouponCode"]=null;
				Session["refClubId"]=null;
			}
		}

		/// <summary>
		/// Runs only when the enabled validators pass. It charges the card, then parses the reply:
		/// any result other than "0" shows PNREF and RESPMSG; "0" saves the ad and billing data,
		/// optionally records an HVT subscription, and redirects. Any exception is logged and
		/// replaced by a generic message.
		/// </summary>
		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			 try
			{
				if(Page.IsValid)
				{
					string strPnref = "";
					string strResult = DoDirectPayment();
					clsAdmin.WriteLog("post_ad_payment.cs", "Paypal.Response= " +strResult);
					// Each '&'-separated pair is split on '=', and only the text between the first
					// and second '=' is kept as the value; names are compared without regard to
					// case.
					foreach (string Pair in strResult.Split('&'))
					{
						string[] Current = Pair.Split('=');
						if (Current[0].ToUpper() == "RESULT")
							strTranRst = Current[1];
						else if (Current[0].ToUpper() == "PNREF")
						{
							strPNRefNo = Current[1];
							strPnref = Current[1];
						}
						else if (Current[0].ToUpper() == "RESPMSG")
							strRespMsg = Current[1];
					}

					string stPayStatus = "Success";
					// A reply with no RESULT pair leaves strTranRst null and is treated as a
					// failure.
					if (strTranRst == null || strTranRst.Trim() != "0")
					{
						lblMessage.Visible = true;
						lblMessage.Text = lblMessage.Text + " PNREF = " + strPnref.ToString() + "<br>" + strRespMsg.ToString();
					}
					else
					{
						//Write adplan dtails planid,savedamount,total amount,8 billing information addeding
						//advertisement details tracking code...
						clsAdTitle objAd=new clsAdTitle();
						// The ad id comes from the session for renewals, or from the adid cookie
						// otherwise; if neither exists, IntAdTitle is not set.
						if(Session["adid"]!=null)objAd.IntAdTitle=Convert.ToInt32(Session["adid"].ToString());
						else if (Request.Cookies["adid"]!=null)objAd.IntAdTitle=System.Convert.ToInt32(Request.Cookies["adid"].Value);

						// The adType and plan cookies must exist; if either is missing, the
						// exception is caught by the outer handler, which shows the generic error.
						objAd.IntAdType=Convert.ToInt32(Request.Cookies["adType"].Value);
						objAd.MPlanAmount=Convert.ToDecimal(lblTotal.Text);
						objAd.VcBFirstName=txtFName.Text;
						objAd.VcBLastName=txtLName.Text;
						objAd.VcBEmail=txtEmail.Text;
						objAd.VcBAddress=txtAddress.Text;
						objAd.VcBCity=txtCity.Text;
						if(txtState.Visible)
						objAd.VcBState=txtState.Text;
						else
						objAd.VcBState=ddlState.SelectedItem.Text;
					
						string scountry="";
						try
						{
							// The country id is the text after the first three characters of the
							// list value, so "US,233" gives 233. A value shorter than three
							// characters falls back to 0.
							scountry = ddlCountry.SelectedItem.Value.Trim().Substring(3);
						}
						catch
						{
							scountry = "0";
						}
						objAd.IntBCountry=Convert.ToInt32(scountry);
						objAd.VcbZip=txtZip.Text;
						objAd.VcTransactionNo=strPnref;
						objAd.VcSuccess=stPayStatus;
						objAd.VcMessage=strRespMsg;
						objAd.IntAdPlan=Convert.ToInt32(Request.Cookies["plan"].Value);
						objAd.IntStatus=2;
						// A renewal extends the stored session expiry date by 90 days, and a new
						// ad expires 90 days from now; the renewal path requires
						// Session["exDate"].
						if(Session["adid"]!=null)
						{
							DateTime exDate=Convert.ToDateTime(Session["exDate"].ToString()).AddDays(90);
							objAd.ExDate=exDate;
						}
						else
							objAd.ExDate=System.DateTime.Now.AddDays(90);

						if(Session["CouponCode"]!=null)
							objAd.VcCouponCode=Session["CouponCode"].ToString();
						else
							objAd.VcCouponCode="";
						
						// A return value of 0 from AdTitlePayUpdate is the only result treated as
						// saved; anything else shows "Payment Failed" even though the card was
						// already charged.
						if(objAd.AdTitlePayUpdate()==0)
						{
							// The HVT subscription record is written with MAmount 0 and a one-year
							// expiry only when the session flag is still "1".
							if(Session["hvtSubscribe"]!=null && Session["hvtSubscribe"].ToString()=="1")
							{
								clsMember objMem=new clsMember();
								if(Request.Cookies["mid"]!=null)
								objMem.IntMemberId=Convert.ToInt32(Request.Cookies["mid"].Value);
								objMem.MAmount=0;
								objMem.VcFirstName=txtFName.Text;
								objMem.VcLastName=txtLName.Text;
								objMem.VcEmail=txtEmail.Text;
								objMem.VcAddress=txtAddress.Text;
								objMem.VcCity=txtCity.Text;
								if(txtState.Visible)
								objMem.VcState=txtState.Text;
								else
								objMem.VcState=ddlState.SelectedItem.Text;
								try
								{
									scountry = ddlCountry.SelectedItem.Value.Trim().Substring(3);
								}
								catch
								{
									scountry = "0";
								}
								objMem.IntCountry=Convert.ToInt32(scountry);
								objMem.VcZip=txtZip.Text;
								objMem.VcTransactionNo=strPnref;
								objMem.VcSuccess=stPayStatus;
								objMem.VcMessage="Place AD Hisorical Valuation";
								objMem.IntStatus=1;
								objMem.DtExpiresOn=System.DateTime.Now.AddYears(1);
								if(Session["CouponCode"]!=null)
									objMem.VcCouponCode=Session["CouponCode"].ToString();
								else
									objMem.VcCouponCode="";
								int signupResult=objMem.HvtSubScribersInsert();		
							}

							objAd.dbclose();
							// Renewals go to the thank-you page; new ads go to the confirmation
							// page.
							if(Session["adid"]!=null)
								Response.Redirect("thankyou.aspx?type=renew");
							else
								Response.Redirect("post_ad_payment_confirmation.aspx");
						}
						else
							lblMessage.Text="Payment Failed";
						// Reached only when the update did not return 0, because the redirects
						// above end the request.
						objAd.dbclose();
						objAd=null;
							
					}
				}
			}
			catch(Exception ex)
			{
				clsAdmin.WriteLog("post_ad_payment.cs", "ibtnSubmit_Click.Exception =" + ex.ToString());
				lblMessage.Visible = true;
				lblMessage.Text = "Error in processing your payment. Please contact support.";
			}
		}

		/// <summary>
		/// The path for a zero total: it saves the ad as paid with blank billing fields and no
		/// transaction number. It then records any HVT subscription and coupon use, clears the
		/// referral session keys, and sends the user to photo upload.
		/// </summary>
		private void ibtnUploadPhoto_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//advertisement details tracking code...
			clsAdTitle objAd=new clsAdTitle();
			if(Session["adid"]!=null)objAd.IntAdTitle=Convert.ToInt32(Session["adid"].ToString());
			else if (Request.Cookies["adid"]!=null)objAd.IntAdTitle=System.Convert.ToInt32(Request.Cookies["adid"].Value);
			// As in ibtnSubmit_Click, the adType and plan cookies must be present; here no catch
			// surrounds the conversion.
			objAd.IntAdType=System.Convert.ToInt32(Request.Cookies["adType"].Value);
			objAd.MPlanAmount=System.Convert.ToDecimal(lblTotal.Text);
			objAd.IntAdPlan=Convert.ToInt32(Request.Cookies["plan"].Value);
			objAd.VcBFirstName="";
			objAd.VcBLastName="";
			objAd.VcBEmail="";
			objAd.VcBAddress="";
			objAd.VcBCity="";
			objAd.VcBState="";
			objAd.IntBCountry=System.Convert.ToInt32(0);
			objAd.VcbZip="";
			objAd.VcTransactionNo="";
			objAd.VcSuccess="Success";
			objAd.VcMessage="Member Ad";
			objAd.IntStatus=2;
			if(Session["CouponCode"]!=null)
				objAd.VcCouponCode=Session["CouponCode"].ToString();
			else
				objAd.VcCouponCode="";
			
			// Expiry follows the same rule as the card path: session expiry plus 90 days for a
			// renewal, otherwise 90 days from now.
			if(Session["adid"]!=null)
			{
				DateTime exDate=Convert.ToDateTime(Session["exDate"].ToString()).AddDays(90);
				objAd.ExDate=exDate;
			}
			else
				objAd.ExDate=System.DateTime.Now.AddDays(90);

			// Only a return value of 0 continues; any other result leaves the user on the page
			// with "Error in processing".
			if(objAd.AdTitlePayUpdate()==0)
			{
				if(Session["hvtSubscribe"]!=null && Session["hvtSubscribe"].ToString()=="1")
				{
					clsMember objMem=new clsMember();
					if(Request.Cookies["mid"]!=null)
						objMem.IntMemberId=System.Convert.ToInt32(Request.Cookies["mid"].Value);
					objMem.MAmount=0;
					objMem.VcFirstName="";
					objMem.VcLastName="";
					objMem.VcEmail="";
					objMem.VcAddress="";
					objMem.VcCity="";
					objMem.VcState="";
					objMem.IntCountry=System.Convert.ToInt32("0");
					objMem.VcZip="";
					objMem.VcTransactionNo="";
					objMem.VcSuccess="Success";
					objMem.VcMessage="Place AD Hisorical Valuation";
					objMem.IntStatus=1;
					objMem.DtExpiresOn=System.DateTime.Now.AddYears(1);
					if(Session["CouponCode"]!=null)
						objMem.VcCouponCode=Session["CouponCode"].ToString();
					else
						objMem.VcCouponCode="";
					int signupResult=objMem.HvtSubScribersInsert();		
				}

				// Coupon use is recorded as an ad use (IntAd 1, no sign-up, no HVT), credited to
				// the member from the mid cookie when that cookie is present.
				if(Session["CouponCode"]!=null)
				{
					clsAdTitle objAdCoupon=new clsAdTitle();
					objAdCoupon.VcCouponCode=Session["CouponCode"].ToString();
					objAdCoupon.IntAd=1;
					objAdCoupon.IntSignUp=0;
					objAdCoupon.IntHVT=0;
					if(Request.Cookies["mid"]!=null)
						objAdCoupon.IntRefUsedMemberId=System.Convert.ToInt32(Request.Cookies["mid"].Value);
					objAdCoupon.RefferalCouponInsert();
					objAdCoupon.dbclose();
					objAdCoupon=null;
				}

				// The referral and coupon keys are cleared after saving so they cannot apply to a
				// later ad in the same session.
				Session["refAd"]=null;
				Session["refid"]=null;
				Session["refClubId"]=null;
				Session["CouponCode"]=null;
				objAd.dbclose();
				Response.Redirect("post_ad_upload_photos.aspx");
			}
			else
				lblMessage.Text="Error in processing";
			objAd.dbclose();
		}

		/// <summary>
		/// All setup runs only on the first request. The HVT check must come before pricing,
		/// because it decides whether the fixed 49 is added.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				// The active-subscription check needs a non-empty mid cookie, which must parse as
				// an integer, and the session flag set to "1".
				if(Request.Cookies["mid"]!=null && Page.Request.Cookies["mid"].Value.Length>0 && Session["hvtSubscribe"]!=null && Session["hvtSubscribe"].ToString()=="1")
				{
					int mid=0;
					mid=int.Parse(Request.Cookies["mid"].Value);
					clsMember objMem=new clsMember();
					objMem.IntMemberId=mid;
					DateTime cToDay=DateTime.Now;
					System.Data.SqlClient.SqlDataReader drHvt=objMem.GetMemberHVTSubsciberDetails();
					if(drHvt!=null)
					{
						while(drHvt.Read())
						{
							DateTime rDate=Convert.ToDateTime(drHvt["dtExpiresOn"].ToString().Trim());
							// Any subscription row whose expiry is now or later sets the flag to
							// "0", so no second subscription is priced or inserted.
							if(DateTime.Compare(cToDay, rDate) < 0 || DateTime.Compare(cToDay, rDate) == 0)
							{
								Session["hvtSubscribe"]="0";
								lblMessage.Text="Subscription to HVT exist.";
							}		
						}
					}
					objMem.dbclose();
					objMem=null;
				}

				BindYears();
				// A "type=renew" query swaps the header image and hides the steps panel.
				if(Request.QueryString["type"]!=null && Request.QueryString["type"]=="renew")
				{
					imgHead.ImageUrl="images/head_renew_ad.gif";
					pnlSteps.Visible=false;
				}
			

				clsAdTitle objAdTitle=new clsAdTitle();
			
		
				// The plan cookie is required here. If several price rows come back, the last
				// non-null mPrice and vcName win, and lblCost and lblTotal start out equal.
				objAdTitle.IntAdPlan=Convert.ToInt32(Request.Cookies["plan"].Value);
				System.Data.SqlClient.SqlDataReader dr=objAdTitle.AdPlanPriceDetails();
				while(dr.Read())
				{
					if(dr["mPrice"]!=System.DBNull.Value)
					{
						lblCost.Text=dr["mPrice"].ToString();
						lblTotal.Text=dr["mPrice"].ToString();
					}
					if(dr["vcName"]!=System.DBNull.Value)
					{
						lblListing.Text=dr["vcName"].ToString();
					}
				}
				dr.Close();
				objAdTitle.dbclose();
				objAdTitle=null;
				if(Session["hvtSubscribe"]!=null && Session["hvtSubscribe"].ToString()=="1")
				{
					// HVT example: a plan price of 25 makes both lblCost and lblTotal 74.00, so
					// later discounts subtract from the raised base.
					lblCost.Text=(Convert.ToDecimal(lblCost.Text) + 49).ToString("#####0.00");
					lblHvt.Text="  HVT Subscription";
					lblTotal.Text=(Convert.ToDecimal(lblTotal.Text) + 49).ToString("#####0.00");
				}
			}
			
		}
	}
}
