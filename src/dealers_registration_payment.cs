/*
 * Runs the payment step of dealer registration: it shows the price of the plan held in session,
 * applies a referral or discount code, and sets up a monthly recurring card charge through a
 * Payflow Pro name-value HTTP post. On first load the plan price, the list of expiry years and a
 * "false" optional-transaction flag in ViewState are set. The coupon button may change the total,
 * the first payment date and the flag, and stores referral or coupon keys in session. The submit
 * button reads those labels, the flag and the session keys, posts to the gateway and parses its
 * reply. On a "0" result it writes the billing row and referral records, then redirects.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Net;

namespace Classic
{
	/// <summary>
	/// Summary description for dealers_registration_payment.
	/// </summary>
	public class dealers_registration_payment : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton ibtnCoupon;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.WebControls.DropDownList ddlState;
		protected System.Web.UI.WebControls.DropDownList ddlCountry;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlAddress;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlCity;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlLName;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlFName;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlState;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlZip;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlEmail;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlCountry;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlCreditName;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlCardNo;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlVerify;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlCardType;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlMonth;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlYear;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlStatetxt;
		protected System.Web.UI.HtmlControls.HtmlGenericControl spStar;
		protected System.Web.UI.WebControls.DropDownList ddlCardType;
		protected System.Web.UI.WebControls.RegularExpressionValidator regZip;
		protected System.Web.UI.WebControls.RegularExpressionValidator regEmail;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;
		protected System.Web.UI.WebControls.Label lblPlan;
		protected System.Web.UI.WebControls.Label lblCost;
		protected System.Web.UI.WebControls.TextBox txtEmail;
		protected System.Web.UI.WebControls.TextBox txtCity;
		protected System.Web.UI.WebControls.TextBox txtState;
		protected System.Web.UI.WebControls.TextBox txtZip;
		protected System.Web.UI.WebControls.TextBox txtFName;
		protected System.Web.UI.WebControls.TextBox txtAddress;
		protected System.Web.UI.WebControls.TextBox txtLName;
		protected System.Web.UI.WebControls.TextBox txtCreditName;
		protected System.Web.UI.WebControls.TextBox txtCardNo;
		protected System.Web.UI.WebControls.TextBox txtVerify;
		protected System.Web.UI.WebControls.RegularExpressionValidator regVerify;
		protected System.Web.UI.WebControls.RegularExpressionValidator regCardNumber;
		protected System.Web.UI.WebControls.DropDownList ddlMonth;
		protected System.Web.UI.WebControls.DropDownList ddlYear;
		/// <summary>
		/// These public strings are page-instance fields, so their values last only for the request
		/// that sets them and are not carried across postbacks.
		/// </summary>
		public string strBasic="";
		public string strNextPayment="";
		public string strPayPeriod="";
		public string strPNRefNo="";
	
		public string strPrevAmt="";
		public string strProfileId="";
		public string strRespMsg="";
		/// <summary>
		/// Leftover credit after whole free months, set by the coupon handler; it is not kept in
		/// ViewState, so submit works from the labels instead.
		/// </summary>
		public decimal dFractionAmount=0;
		public string strTrxPnRef="";
		/// <summary>
		/// Stays null until a RESULT pair is parsed from the gateway reply, and the submit handler
		/// treats null as a failed payment.
		/// </summary>
		public string strTranRst;
		protected System.Web.UI.WebControls.TextBox txtCouponCode;
		protected System.Web.UI.WebControls.Label lblTotal;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Label lblFreeMsg;
		protected System.Web.UI.WebControls.Label lblNextPayment;
		#region Web Form Designer generated code
		/// <summary>
		/// Wires the control handlers before the base initialisation, so they are attached before
		/// postback events are raised.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		// Builds a name-value pair with a length tag so that the value may hold '&' or '='
		internal static string PayflowField(string strName,string strValue)
		{
			// A null value is sent as empty, giving a tag of [0] rather than a failure.
			if(strValue==null)
				strValue="";
			// The tag counts UTF-8 bytes, not characters: ("CITY","A&B") gives "&CITY[3]=A&B", and
			// a two-byte letter counts as 2.
			return "&"+strName+"["+Encoding.UTF8.GetByteCount(strValue)+"]="+strValue;
		}

		/// <summary>
		/// Builds a recurring-profile request from the form and the labels set by ShowPlan and the
		/// coupon handler, posts it and returns the raw reply text. Any exception returns an empty
		/// string, which the caller reads as having no RESULT.
		/// </summary>
		private string DoDirectPayment()
		{
			try{
			clsAdmin.WriteLog("dealers_registration_payment.cs","ibtnSubmit_Click.DoDirectPayment(): Start");
			
			//Paypal url declaring
			string strPayFlowProUrl="";
				string strPasswd="";
				string strUser="";
				string strVendor="";
				string strPartner="";
				string strExpDate="";
				string stramount=lblCost.Text.ToString();
				string yearValue= ddlYear.SelectedItem.Value.ToString();
				// Expiry is the month value plus the last two digits of the year, e.g. "03" and
				// "2007" give "0307".
				strExpDate= ddlMonth.SelectedItem.Value.ToString().Trim()+yearValue.Substring(yearValue.Length-2,2).Trim();//03 and 2007
				//get paypal details from database and assign to variables
				clsPayment obPay = new clsPayment();
				DataSet ds;
				try
				{
					ds=obPay.GetPayflowProDetails();
					// If the lookup fails or returns null, the credentials and URL stay empty and
					// the request is still built.
					if(ds!=null)
					{
						strPartner=ds.Tables[0].Rows[0]["vcPartner"].ToString().Trim();
						strVendor=ds.Tables[0].Rows[0]["vcVendor"].ToString().Trim();
						strUser=ds.Tables[0].Rows[0]["vcLogin"].ToString().Trim();
						strPasswd=ds.Tables[0].Rows[0]["vcPassword"].ToString().Trim();
						strPayFlowProUrl=ds.Tables[0].Rows[0]["vcPfurl"].ToString().Trim();
					}

				}
				catch(Exception ex)
				{
					clsAdmin.WriteLog("dealers_registration_payment.cs","ibtnSubmit_Click.Merchant details.Exception= " + ex.ToString());
				}
			clsAdmin.WriteLog("dealers_registration_payment.cs","ibtnSubmit_Click.DoDirectPayment(): Assigned Paypal Credentials from DB");

				//creating post data
			clsAdmin.WriteLog("dealers_registration_payment.cs","ibtnSubmit_Click.DoDirectPayment(): Preparing parameters start");
			// "MONT" with TERM=0 below asks for a monthly profile with no fixed count of payments.
			strPayPeriod="MONT";
					StringBuilder sbParameters=new StringBuilder();
					sbParameters.Append("PWD="+strPasswd);
					sbParameters.Append("&USER="+strUser);
					sbParameters.Append("&PARTNER="+strPartner);
					sbParameters.Append("&VENDOR="+strVendor);
					
					// Sends the browser's address as seen by the server.
					sbParameters.Append("&CUSTIP="+Request.UserHostAddress);
					// TRXTYPE=R makes this a recurring-billing request, not a one-off sale.
					sbParameters.Append("&TRXTYPE=R");
					sbParameters.Append("&AMT="+stramount.ToString());
					sbParameters.Append("&EXPDATE="+strExpDate);

					// Typed fields go through PayflowField so that a stray '&' or '=' cannot break
					// the pair list; fixed values are appended bare.
					sbParameters.Append(PayflowField("ACCT",txtCardNo.Text.Trim()));
					sbParameters.Append(PayflowField("CVV2",txtVerify.Text.Trim()));
					sbParameters.Append(PayflowField("FIRSTNAME",txtFName.Text.Trim()));
					sbParameters.Append(PayflowField("LASTNAME",txtLName.Text.Trim()));
					sbParameters.Append(PayflowField("STREET",txtAddress.Text.Trim()));
					// Whichever state control ddlCountry_SelectedIndexChanged left visible
					// supplies the state.
					if(txtState.Visible)
						sbParameters.Append(PayflowField("STATE",txtState.Text));
					else
						sbParameters.Append(PayflowField("STATE",ddlState.SelectedItem.Value));

					sbParameters.Append(PayflowField("CITY",txtCity.Text.Trim()));
					sbParameters.Append(PayflowField("ZIP",txtZip.Text.Trim()));
					sbParameters.Append(PayflowField("COUNTRY",ddlCountry.SelectedItem.Text));
					sbParameters.Append("&TENDER=C");
					
					// Without a coupon credit, or with no date set, the first recurring payment
					// falls one month from today; a coupon may already have set a later date.
					if(lblNextPayment.Text=="" || this.ViewState["bOptionalTran"].ToString()=="false")
					{
						lblNextPayment.Text=System.DateTime.Today.AddMonths(1).ToString("MMddyyyy");
					}
						
					sbParameters.Append("&START="+lblNextPayment.Text.ToString());

					// Needs Session["regMUserName"]; if it is missing, ToString throws and the
					// method returns empty.
					sbParameters.Append(PayflowField("PROFILENAME",Session["regMUserName"].ToString()));
					sbParameters.Append("&PAYPERIOD="+strPayPeriod.ToUpper());
					sbParameters.Append("&TERM=0");
				//---------------------optional transactions
					if(this.ViewState["bOptionalTran"].ToString()=="true")
					{
						// When a credit covers the whole first charge, only an authorisation (A)
						// is asked for; otherwise a sale (S) of the label's total is charged now.
						if(Convert.ToDecimal(lblTotal.Text)==0)
							sbParameters.Append("&OPTIONALTRX=A");
						else
						{
							sbParameters.Append("&OPTIONALTRX=S");
							sbParameters.Append("&OPTIONALTRXAMT="+lblTotal.Text.ToString());
						}

					}
					else
					{
						// With no coupon applied the full plan cost in lblTotal is charged at
						// once.
						sbParameters.Append("&OPTIONALTRX=S");
						sbParameters.Append("&OPTIONALTRXAMT="+lblTotal.Text.ToString());
					}

					// The code the user typed is kept in the transaction comment even when it was
					// rejected.
					sbParameters.Append(PayflowField("COMMENT1","Coupon Code Used "+ txtCouponCode.Text.Trim()));
					sbParameters.Append("&COMMENT2= First-Cylevex");
					sbParameters.Append(PayflowField("email",txtEmail.Text.Trim()));

					// A new GUID per call gives each post its own request identifier.
					sbParameters.Append("&REQUEST_ID="+Guid.NewGuid().ToString());
					clsAdmin.WriteLog("dealers_registration_payment.cs","ibtnSubmit_Click.DoDirectPayment()-postdata length= " + sbParameters.Length);
					clsAdmin.WriteLog("dealers_registration_payment.cs","ibtnSubmit_Click.DoDirectPayment(): Preparing parameters End");
       //----------sending request to paypal start
				clsAdmin.WriteLog("dealers_registration_payment.cs","ibtnSubmit_Click.DoDirectPayment(): sending request to paypal start");
				// The body is UTF-8, matching the byte counts written into the length tags.
				byte[] data=UTF8Encoding.UTF8.GetBytes(sbParameters.ToString());
				HttpWebRequest objRequest=(HttpWebRequest)HttpWebRequest.Create(strPayFlowProUrl);
				objRequest.Method="POST";
				objRequest.Accept="text/xml,application/xml,application/xhtml+xml,text/html;q=0.9,text/plain;q=0.8,image/png,*/*;q=0.5";
				objRequest.UserAgent="Mozilla/5.0 (Windows; U; Windows NT 5.1; en-US; rv:1.8.0.7) Gecko/20060909 Firefox/1.5.0.7";
				objRequest.ContentType="text/namevalue";
				// ContentLength must match the bytes written to the request stream.
				objRequest.ContentLength=data.Length;
				objRequest.AllowAutoRedirect=false;

				// These X-VPS headers set a 30 second gateway timeout and describe the client to
				// the gateway.
				objRequest.Headers.Add("X-VPS-Timeout:30");
				objRequest.Headers.Add("X-VPS-VIT-Client-Architecture:x86");
				objRequest.Headers.Add("X-VPS-VIT-Client-Certification-Id:14");
				objRequest.Headers.Add("X-VPS-VIT-Client-Type:ASP.NET");
				objRequest.Headers.Add("X-VPS-VIT-Client-Version:0.0.1");

				objRequest.Headers.Add("X-VPS-VIT-Integration-Product:Homegrown");
				objRequest.Headers.Add("X-VPS-VIT-Integration-Version:0.0.1");
				objRequest.Headers.Add("X-VPS-VIT-OS-Name:windows");
				objRequest.Headers.Add("X-VPS-VIT-OS-Version:2002_SP2");

				// The body is written in full before the response is asked for.
				Stream stream=objRequest.GetRequestStream();

				stream.Write(data,0,data.Length);
				clsAdmin.WriteLog("dealers_registration_payment.cs","ibtnSubmit_Click.DoDirectPayment(): sending request to paypal End");
				clsAdmin.WriteLog("dealers_registration_payment.cs","ibtnSubmit_Click.DoDirectPayment(): getting response start");
				HttpWebResponse resp = (HttpWebResponse)objRequest.GetResponse();
				stream.Close();
				StreamReader sr = new StreamReader(objRequest.GetResponse().GetResponseStream());
				String strResult = sr.ReadToEnd();
				sr.Close();
				clsAdmin.WriteLog("dealers_registration_payment.cs","ibtnSubmit_Click.DoDirectPayment(): getting response end");
				clsAdmin.WriteLog("dealers_registration_payment.cs","ibtnSubmit_Click.DoDirectPayment(): End");
				return strResult.ToString();
			}
				   	   
			catch(Exception ex)
			{
				clsAdmin.WriteLog("dealers_registration_payment.cs","DoDirectPayment().Exception =" + ex.ToString());
				// Empty return makes the caller show "Payment Failed".
				return string.Empty;
			}

		}
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		/// 
		private void InitializeComponent()
		{    
			this.ibtnCoupon.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnCoupon_Click);
			this.ddlCountry.SelectedIndexChanged += new System.EventHandler(this.ddlCountry_SelectedIndexChanged);
			this.ddlCardType.SelectedIndexChanged += new System.EventHandler(this.ddlCardType_SelectedIndexChanged);
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		// Bind years
		private void BindYears()
			{
				// Fills "YYYY" at index 0 and then this year through ten years ahead, 12 items in
				// all; the placeholder's value has no two-digit year.
				int iLoc=0;
				ddlYear.Items.Insert(iLoc,"YYYY");
				for(int iLoop=DateTime.Today.Year;iLoop <= DateTime.Today.Year+10;iLoop++)
				{
					iLoc=iLoc+1;
					ddlYear.Items.Insert(iLoc,iLoop.ToString());
				}
			}
		/// <summary>
		/// Runs setup only on the first request; on postbacks the controls keep their state from
		/// ViewState.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if(!Page.IsPostBack)
			{
				// Without Session["regMid"] ShowPlan is skipped and the cost and total labels keep
				// their markup values.
				this.BindYears();//Bind Years to dropdownlist
				if(Session["regMid"]!=null)
				{
					ShowPlan();	
				}
				// The flag is stored as the string "false" or "true" and is later read with
				// ToString, so it must be set here before any postback reads it.
				this.ViewState["bOptionalTran"]="false";
			}
			
		}
		/// <summary>
		/// Maps Session["regPlan"] "1" to "4" onto a name and a price of 75, 100, 125 or 150; any
		/// other value leaves the labels as they were, and a missing key throws.
		/// </summary>
		private void ShowPlan()
		{
			if(Session["regPlan"].ToString()=="1")
			{
				lblPlan.Text="Up to 12 cars";
				lblCost.Text="75.00";
				lblTotal.Text="75.00";
			}
			if(Session["regPlan"].ToString()=="2")
			{
				lblPlan.Text="12-24 cars";
				lblCost.Text="100.00";
				lblTotal.Text="100.00";
			}
			if(Session["regPlan"].ToString()=="3")
			{
				lblPlan.Text="25-48 cars";
				lblCost.Text="125.00";
				lblTotal.Text="125.00";
			}
			if(Session["regPlan"].ToString()=="4")
			{
				lblPlan.Text="Over 48 OR Auctions";
				lblCost.Text="150.00";
				lblTotal.Text="150.00";
			}
		}
			/// <summary>
			/// Charges the card, and only on a "0" gateway result saves billing data, applies
			/// referral and coupon records and redirects. Every exception, including one from the
			/// redirect, ends in the log.
			/// </summary>
			private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
			{

				try
				{
					// Server-side validation must pass before any gateway call.
					if(this.Page.IsValid)
					{
						string strPNRefNo ="";
						
						// The reply is a string of NAME=value pairs joined by '&'.
						string strPaypalDetails = DoDirectPayment();
						clsAdmin.WriteLog("dealers_registration_payment.cs","Paypal.Response= " + strPaypalDetails);

						// Splitting on '=' keeps only the text between the first and second '=';
						// an empty reply yields one empty piece that matches no key.
						foreach(string s in strPaypalDetails.Split('&'))
						{
							string[] x=s.Split('=');
							if(x[0].ToUpper() == "RESULT")
								strTranRst=x[1];
							else if(x[0].ToUpper() == "RPREF")
							{
								// Both the page field and the local shadowing it take the
								// reference, and the message below uses the local.
								this.strPNRefNo = x[1];
								strPNRefNo =x[1];
							}
								
							else if(x[0].ToUpper() == "RESPMSG")
								strRespMsg=x[1];
							else if(x[0].ToUpper() == "PROFILEID")
								strProfileId=x[1];
							else if(x[0].ToUpper() == "TRXPNREF")
								strTrxPnRef=x[1];
							else if(x[0].ToUpper() == "TRXRESULT")
								continue; 
						}
						string strSuccess="Success";
						// A RESULT of "0" is the only gateway success. Any other value, or no RESULT
						// at all (an empty reply, shown as "Payment Failed"), shows the reference and
						// the message to the user and writes nothing to the database.
						if(strTranRst==null || strTranRst.ToString().Trim()!="0")
						{
							if(strTranRst==null)
								strRespMsg="Payment Failed";
							lblMessage.Visible=true;
							lblMessage.Text=lblMessage.Text + " PNREF = " + strPNRefNo.ToString() + "<br>" + strRespMsg.ToString() +
								"<br> <br> <br> PROFILEID = " + strProfileId + "TRXPNREF = " + strTrxPnRef ;
						}
						else
						{
							clsMember objMem=new clsMember();
							// Needs Session["regMid"]; it is set by the earlier registration step
							// and cleared only after a successful save.
							objMem.IntMemberId=Convert.ToInt32(Session["regMid"].ToString());
							objMem.VcFirstName=txtFName.Text;
							objMem.VcLastName=txtLName.Text;
							objMem.VcEmail=txtEmail.Text;
							objMem.VcAddress=txtAddress.Text;
							objMem.VcCity=txtCity.Text;
							objMem.VcZip=txtZip.Text;
							// Saves the shown dropdown's text, while the gateway got its value.
							if(txtState.Visible)
								objMem.VcState=txtState.Text;
							else
								objMem.VcState=ddlState.SelectedItem.Text;
							string strCountry="";
							try
							{
								// Country values look like "US,233", so Substring(3) gives "233";
								// a value shorter than three characters throws and becomes 0.
								strCountry=ddlCountry.SelectedItem.Value.Trim().Substring(3);
							}
							catch
							{
								strCountry="0";
							}
							objMem.IntCountry=Convert.ToInt32(strCountry);

							
							objMem.VcTransactionNo=strPNRefNo;
							objMem.VcSuccess=strSuccess;
							objMem.VcMessage=strRespMsg;
							objMem.VcCouponCode=txtCouponCode.Text.Trim();
							objMem.IntPlantype=Convert.ToInt32(Session["regPlan"].ToString());
							objMem.VcProfileId=strProfileId;
							objMem.VcOptionalTranNo=strTrxPnRef;
							int iUserId=0;

							// A return of 0 lets the follow-up updates run; any other value shows
							// "Payment Failed".
							if(objMem.MemberBillingInsert()==0)
							{
								clsMember objMemberDel=new clsMember();
								objMemberDel.IntMemberId=Convert.ToInt32(Session["regMid"].ToString());
								// Status 2 is passed to MemberDelete for the registering member;
								// its meaning lives in clsMember.
								objMemberDel.IntStatus=2;
								iUserId=objMemberDel.MemberDelete();
								objMemberDel.dbclose();
								objMemberDel=null;

								clsMemberBusiness objMBusiness=new clsMemberBusiness();
								objMBusiness.IntMemberId=Convert.ToInt32(Session["regMid"].ToString());
								objMBusiness.BFeatured=true;
								// Marks the new member's business as featured.
								iUserId=objMBusiness.MemberBuisnessFeatured();
								objMBusiness.dbclose();
								objMBusiness=null;
								// Referral records are written only when the coupon handler set
								// the flag to "true"; each session key is cleared once used, so a
								// reload cannot insert it again.
								if(this.ViewState["bOptionalTran"].ToString()=="true")
								{
									if(Session["refid"]!=null)
									{
										clsAdTitle objRef=new clsAdTitle();
										objRef.IntMemberId=Convert.ToInt32(Session["refid"]);
										objRef.IntRefUsedMemberId=Convert.ToInt32(Session["regMid"]);
										objRef.IntAd=0;
										objRef.IntSignUp=1;
										objRef.IntHVT=0;
										objRef.RefferalInsert();
										objRef.dbclose();
										objRef=null;
										Session["refid"]=null;
									}
									if(Session["refClubId"]!=null)
									{
										clsAdTitle objRefClub=new clsAdTitle();
										objRefClub.IntMemberId=Convert.ToInt32(Session["regMid"]);
										objRefClub.IntRefClubId=Convert.ToInt32(Session["refClubId"]);
										objRefClub.IntAd=0;
										objRefClub.IntSignUp=1;
										objRefClub.IntHVT=0;
										objRefClub.RefferalCodeInsert();
										objRefClub.dbclose();
										objRefClub=null;
										Session["refClubId"]=null;
									}
								}
								// A discount coupon is recorded against the new member and its
								// session key then removed.
								if(Session["CouponCode"]!=null && this.ViewState["bOptionalTran"].ToString()=="true")
								{
									clsAdTitle objRefCoupon=new clsAdTitle();
									objRefCoupon.VcCouponCode=Session["CouponCode"].ToString();
									objRefCoupon.IntRefUsedMemberId=Convert.ToInt32(Session["regMid"]);
									objRefCoupon.IntAd=0;
									objRefCoupon.IntSignUp=1;
									objRefCoupon.IntHVT=0;
									objRefCoupon.RefferalCouponInsert();
									objRefCoupon.dbclose();
									objRefCoupon=null;
									Session["CouponCode"]=null;
								}
								// Clearing regMid before redirecting keeps a repeated post from
								// reusing this member id.
								Session["regMid"]=null;
								Response.Redirect("thankyou.aspx?type=DRP");
							}
							else
								lblMessage.Text="Payment Failed";
								// These lines run after either branch, because only the label
								// assignment belongs to the else.
								objMem.dbclose();
								objMem=null;

						}
					}
				}
				catch(Exception ex)
				{
					// Failures are only logged; the page shows no message for them.
					clsAdmin.WriteLog("dealers_registration_payment.cs","ibtnSubmit_Click.Exception =" + ex.ToString());
				}

			}

		/// <summary>
		/// The exact value "US,233" shows the state dropdown with its required validator; any other
		/// country shows a free-text box.
		/// </summary>
		private void ddlCountry_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ddlCountry.SelectedItem.Value=="US,233")
			{
				txtState.Visible=false;
				// The text-box validator is disabled in both branches, so a typed state is never
				// required.
				rqlStatetxt.Enabled=false;
				spStar.Style.Add("display","inline"); 
				ddlState.Visible=true;
				rqlState.Enabled=true;
			}
			else
			{
				txtState.Visible=true;
				rqlStatetxt.Enabled=false;
				spStar.Style.Add("display","none"); 
				ddlState.Visible=false;
				rqlState.Enabled=false;
			}
		}



		/// <summary>
		/// Applies a code as a member username referral, else as a club referral code, else as a
		/// discount coupon, and recalculates the total and first payment date. An empty code clears
		/// all three session keys.
		/// </summary>
		private void ibtnCoupon_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(txtCouponCode.Text.Trim().Length>0)
			{

				bool blncoupon=false;
				lblMessage.Text="";
				clsMember obRef=new clsMember();
				obRef.VcUsername=txtCouponCode.Text.Trim();
				DataSet dsGetMid=obRef.GetMemberIdFromUserName();
				// A matching username makes this a member referral and drops any club referral.
				if(dsGetMid.Tables[0].Rows.Count>0)
				{
					
					Session["refid"]=dsGetMid.Tables[0].Rows[0][0].ToString();
					Session["refClubId"]=null;
					blncoupon=true;
				}
				else
				{
					// Checked only when no username matched, so a member referral always wins.
					dsGetMid=obRef.GetClubIdFromRefCode();
					if(dsGetMid.Tables[0].Rows.Count>0)
					{
						Session["refClubId"]=dsGetMid.Tables[0].Rows[0][0].ToString();
						Session["refid"]=null;
						blncoupon=true;
					}

				}
				//Next date wise plays a role
				if(blncoupon==true)
				{
					//for referral
					
					this.ViewState["bOptionalTran"]="true";
					// Referrals give a fixed 125 credit. Below that price it buys whole free
					// months plus days, and at or above it lowers the first charge.
					if(Convert.ToDecimal(lblCost.Text)<125)
					{
						// Plan 1 at 75: floor(125/75) = 1 free month.
						int iMonths=Convert.ToInt32(Math.Floor(Convert.ToDouble(Convert.ToDecimal(125)/Convert.ToDecimal(lblCost.Text))));
						DateTime nextPayDate=System.DateTime.Today.AddMonths(iMonths);
						lblNextPayment.Text=nextPayDate.ToString("MMddyyyy");
						// Plan 1: 125 - 75*1 = 50 left over.
						dFractionAmount=(Convert.ToDecimal(125)) - Convert.ToDecimal(lblCost.Text)*iMonths;
						lblTotal.Text="0.00";
						int cntDays=0;
		//Plan conditions
						if(dFractionAmount>0)
						{
							if(Session["regPlan"].ToString()=="1")
							{
								// Each divisor is the plan cost over 30, cut to two places (75/30
								// = 2.5), so 50 left over gives floor(50/2.5) = 20 extra days.
								cntDays=Convert.ToInt32(Math.Floor(Convert.ToDouble(dFractionAmount/(Convert.ToDecimal(2.5)))));
								nextPayDate=nextPayDate.AddDays(cntDays);
								lblNextPayment.Text=nextPayDate.ToString("MMddyyyy");
								lblTotal.Text="0.00";
							}
							if(Session["regPlan"].ToString()=="2")
							{
								// Plan 2 at 100: 25 left over, floor(25/3.33) = 7 days.
								cntDays=Convert.ToInt32(Math.Floor(Convert.ToDouble(dFractionAmount/(Convert.ToDecimal(3.33)))));
								nextPayDate=nextPayDate.AddDays(cntDays);
								lblNextPayment.Text=nextPayDate.ToString("MMddyyyy");
								lblTotal.Text="0.00";
							}
							if(Session["regPlan"].ToString()=="3")
							{
								cntDays=Convert.ToInt32(Math.Floor(Convert.ToDouble(dFractionAmount/(Convert.ToDecimal(4.16)))));
								nextPayDate=nextPayDate.AddDays(cntDays);
								lblNextPayment.Text=nextPayDate.ToString("MMddyyyy");
								lblTotal.Text="0.00";
							}
							if(Session["regPlan"].ToString()=="4")
							{
								cntDays=Convert.ToInt32(Math.Floor(Convert.ToDouble(dFractionAmount/(Convert.ToDecimal(5)))));
								nextPayDate=nextPayDate.AddDays(cntDays);
								lblNextPayment.Text=nextPayDate.ToString("MMddyyyy");
								lblTotal.Text="0.00";
							}
						}
						// Shows, e.g., " for 1 Month(s) and 20 Day(s) " for plan 1.
						lblFreeMsg.Text=" for " + Convert.ToString(iMonths)+ " Month(s) and " + Convert.ToString(cntDays) + " Day(s) ";
						lblFreeMsg.Visible=true;
					}
					else
					{
							lblNextPayment.Text=System.DateTime.Today.AddMonths(1).ToString("MMddyyyy");
						// Plan 3 gives 125 - 125 = "0.00" charged now, plan 4 gives "25.00".
						lblTotal.Text=(Convert.ToDecimal(lblCost.Text)-Convert.ToDecimal(125)).ToString("#####0.00");
						lblFreeMsg.Visible=false;
					}
				}
				dsGetMid.Dispose();
				dsGetMid=null;
				//to discount code
				if(!blncoupon)
				{
					// GetCouponDeatails fills SMValue and IntSuccess on the same object.
					obRef.VcCouponCode=txtCouponCode.Text.Trim();
					obRef.GetCouponDeatails();
					// A zero SMValue means no discount; the status checks below still run.
					if(obRef.SMValue!=0)
					{
						//for Coupon discount
						this.ViewState["bOptionalTran"]="true";
						Session["CouponCode"]=txtCouponCode.Text.Trim();
						// Same month-and-day sum as the referral branch, using the coupon's value
						// instead of 125.
						if(Convert.ToDecimal(lblCost.Text)<obRef.SMValue)
						{
							// A 200 coupon on plan 1 (75) gives floor(200/75) = 2 months, then 50
							// left over becomes 20 days.
							int iMonths=Convert.ToInt32(Math.Floor(Convert.ToDouble(Convert.ToDecimal(obRef.SMValue)/Convert.ToDecimal(lblCost.Text))));
							DateTime nextPayDate=System.DateTime.Today.AddMonths(iMonths);
							lblNextPayment.Text=nextPayDate.ToString("MMddyyyy");
							dFractionAmount=(obRef.SMValue) - Convert.ToDecimal(lblCost.Text)*iMonths;
							lblTotal.Text="0.00";
							int cntDays=0;
							//Plan conditions
							if(dFractionAmount>0)
							{
								if(Session["regPlan"].ToString()=="1")
								{
									cntDays=Convert.ToInt32(Math.Floor(Convert.ToDouble(dFractionAmount/(Convert.ToDecimal(2.5)))));
									nextPayDate=nextPayDate.AddDays(cntDays);
									lblNextPayment.Text=nextPayDate.ToString("MMddyyyy");
									lblTotal.Text="0.00";
								}
								if(Session["regPlan"].ToString()=="2")
								{
									cntDays=Convert.ToInt32(Math.Floor(Convert.ToDouble(dFractionAmount/(Convert.ToDecimal(3.33)))));
									nextPayDate=nextPayDate.AddDays(cntDays);
									lblNextPayment.Text=nextPayDate.ToString("MMddyyyy");
									lblTotal.Text="0.00";
								}
								if(Session["regPlan"].ToString()=="3")
								{
									cntDays=Convert.ToInt32(Math.Floor(Convert.ToDouble(dFractionAmount/(Convert.ToDecimal(4.16)))));
									nextPayDate=nextPayDate.AddDays(cntDays);
									lblNextPayment.Text=nextPayDate.ToString("MMddyyyy");
									lblTotal.Text="0.00";
								}
								if(Session["regPlan"].ToString()=="4")
								{
									cntDays=Convert.ToInt32(Math.Floor(Convert.ToDouble(dFractionAmount/(Convert.ToDecimal(5)))));
									nextPayDate=nextPayDate.AddDays(cntDays);
									lblNextPayment.Text=nextPayDate.ToString("MMddyyyy");
									lblTotal.Text="0.00";
								}
							}
							lblFreeMsg.Text=" for " + Convert.ToString(iMonths)+ " Month(s) and " + Convert.ToString(cntDays) + " Day(s) ";
							lblFreeMsg.Visible=true;
						}
						else
						{
							lblNextPayment.Text=System.DateTime.Today.AddMonths(1).ToString("MMddyyyy");
							// A 30 coupon on plan 4 gives 150 - 30 = "120.00" now.
							lblTotal.Text=(Convert.ToDecimal(lblCost.Text)-obRef.SMValue).ToString("#####0.00");
							lblFreeMsg.Visible=false;
						}
					}

					// Status 2 resets the total and the flag and clears all code keys, so submit
					// charges the full cost.
					if(obRef.IntSuccess==2)
					{
						lblTotal.Text=lblCost.Text;
						lblMessage.Text="Please verify your Coupon Code";
						this.ViewState["bOptionalTran"]="false";
						lblFreeMsg.Visible=false;
						Session["refid"]=null;
						Session["refClubId"]=null;
						Session["CouponCode"]=null;

					}
					// Status 3 resets the same way but with the expired message.
					if(obRef.IntSuccess==3)
					{
						lblTotal.Text=lblCost.Text;
						lblMessage.Text="Your Coupon Code was expired";
						this.ViewState["bOptionalTran"]="false";
						lblFreeMsg.Visible=false;
						Session["refid"]=null;
						Session["refClubId"]=null;
						Session["CouponCode"]=null;
					}

				}



				// Runs for every non-empty code, whichever lookup matched.
				obRef.dbclose();
				obRef=null;

			}
			else
			{
				// The flag and labels keep any earlier coupon result here; only the session keys
				// are cleared.
				lblMessage.Text="You should enter your coupon code and click to get total amount";
				Session["refid"]=null;
				Session["refClubId"]=null;
				Session["CouponCode"]=null;

			}
		}

		/// <summary>
		/// Attached in InitializeComponent but does nothing.
		/// </summary>
		private void ddlCardType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}


	}
}
