/*
 * Runs a one-year subscription checkout page: it shows a fixed plan price, lets the user apply a
 * referral or coupon code that lowers the total, and charges the card through a Payflow gateway. A
 * total that stays above zero goes through ibtnSubmit_Click, which calls DoDirectPayment to post
 * name=value pairs and then parses the RESULT, PNREF and RESPMSG pairs from the reply. A total of
 * zero or less hides the billing and card sections, switches the required validators off and
 * leaves ibtnSubmitPg_Click to record a free subscription. Both paths write the subscriber record
 * and any referral or coupon record, then redirect. Across postbacks the handlers share the "mid"
 * member cookie and the Session keys "refid", "refClubId" and "CouponCode", which ibtnCoupon_Click
 * sets for use at submit time.
 */
namespace Classic
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Net;
	using System.IO;
	using System.Text;
	using System.Text.RegularExpressions;

	/// <summary>
	/// ASP.NET builds a new instance of the page for each request, so the public string fields hold
	/// values for one request only. Anything that must survive until the submit click goes in
	/// Session or in the "mid" cookie.
	/// </summary>
	public class hvtSubscription_payment : System.Web.UI.Page
	{

		/// <summary>
		/// Holds the RESULT value parsed from the gateway reply. It stays null when the reply has
		/// no RESULT pair, and ibtnSubmit_Click treats that as a failed payment.
		/// </summary>
		public string strTranRst;
		public decimal dFractionAmount = 0;
		public string strNextPayment ="";
		public string strPayPeriod="";
		public string strPrevAmt ="";
		/// <summary>
		/// Set from the PNREF pair together with the local strPNRef in ibtnSubmit_Click.
		/// </summary>
		public string strPNRefNo="";
		public string strTrxPnRef="";
		public string strProfileId="";
		/// <summary>
		/// Holds the RESPMSG text from the reply. If no RESULT came back, it is overwritten with
		/// "Payment Failed" before it is shown.
		/// </summary>
		public string strRespMsg="";
		public string strBasic="";

		protected System.Web.UI.WebControls.RegularExpressionValidator regZip;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmitPg;
		protected System.Web.UI.WebControls.RegularExpressionValidator regCardNumber;
		protected System.Web.UI.WebControls.DropDownList ddlCardType;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlCardType;
		protected System.Web.UI.WebControls.DropDownList ddlCountry;
		protected System.Web.UI.WebControls.DropDownList ddlMonth;
		protected System.Web.UI.WebControls.DropDownList ddlState;
		protected System.Web.UI.WebControls.DropDownList ddlYear;
		protected System.Web.UI.WebControls.ImageButton ibtnCoupon;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.HtmlControls.HtmlTableRow idBillInfo;
		protected System.Web.UI.HtmlControls.HtmlTableRow idCCInfo;
		protected System.Web.UI.WebControls.Label lblCost;
		protected System.Web.UI.WebControls.Label lblCouponVal;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Label lblPlan;
		protected System.Web.UI.WebControls.Label lblTotal;
		protected System.Web.UI.WebControls.RegularExpressionValidator regEmail;
		protected System.Web.UI.WebControls.RegularExpressionValidator regVerify;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlAddress;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlCardNo;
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
		/// Fills the year list with a "YYYY" placeholder at index 0, followed by the current year
		/// and the ten years after it. For a current year Y, indexes 1 to 11 hold Y through Y+10,
		/// which is eleven entries.
		/// </summary>
		void BindYears()
		{
			int i=0;
			this.ddlYear.Items.Insert(i, "YYYY"); 
			// The upper bound uses <=, so Y+10 is included.
			for  (int intYr = DateTime.Today.Year ; intYr <= DateTime.Today.Year + 10 ; intYr++ )
			{
				i=i+1;
				this.ddlYear.Items.Insert( i ,intYr.ToString());
			}	
		}

		private void ddlCardType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Switches the state input between a dropdown for one country value and a free-text box
		/// for every other country, and shows or hides the star marker to match. DoDirectPayment
		/// and ibtnSubmit_Click read txtState.Visible later to decide which of the two inputs holds
		/// the state.
		/// </summary>
		private void ddlCountry_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Country values pair a short code and a number separated by a comma. ibtnSubmit_Click
			// later takes the part after the first three characters as the country number.
			if(this.ddlCountry.SelectedItem.Value=="US,233")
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
				spStar.Style.Add("display","none");
				ddlState.Visible=false;
				rqlState.Enabled=false;
			}
		}
	
		/// <summary>
		/// Builds the sale request from the form fields and the credentials stored in the database,
		/// posts it to the gateway URL and returns the raw reply body. Any exception is logged and
		/// turned into an empty string. That empty string contains no RESULT pair, so
		/// ibtnSubmit_Click reports it as a failed payment.
		/// </summary>
		private string DoDirectPayment()
		{
			#region DoDirectPayment
			// We are using the Payflow Pro gateway.
			// Its credentials are read through the clsPayment DataLayer.
			try
			{
				clsAdmin.WriteLog("hvtSubscription_payment.cs","ibtnSubmit_Click.DoDirectPayment(): Start");
				// Length-tagged parameters keep user text inside its own value

				//Variable declaration
				//------------------------------------------------------
				string strPayFlowUrl = "";
				string strPassword   = "";
				string strUser       = "";
				string strVendor     = "";
				string strPartner    = "";

				//------------------------------------------------------
				string strMonth = "";
				string strYear = "";
				string strExpDate = "";
				// The expiry date is the month value followed by the last two characters of the
				// selected year text. A month "07" with a four-digit year therefore becomes "07"
				// plus that year's final two digits.
				strYear=ddlYear.SelectedItem.Value.ToString(); 

				strMonth = ddlMonth.SelectedItem.Value.ToString().Trim()+strYear.Substring(strYear.Length-2,2).Trim();
				
				strExpDate=strMonth;

				// The amount sent is the label text as displayed, so any discount that
				// ibtnCoupon_Click wrote into lblTotal is what gets charged.
				string strTotalAmount = lblTotal.Text.ToString();

				clsPayment objPayment = new clsPayment();
				DataSet ds;
				try
				{
					// Credentials come from the first row of the first table. If the call throws
					// or returns null, the exception is only logged and the request is still built
					// with empty credential strings.
					ds=objPayment.GetPayflowProDetails();
					if (ds!=null)
					{
						strPartner = ds.Tables[0].Rows[0]["vcPartner"].ToString().Trim();
						strVendor = ds.Tables[0].Rows[0]["vcVendor"].ToString().Trim();
						strUser = ds.Tables[0].Rows[0]["vcLogin"].ToString().Trim();
						strPassword = ds.Tables[0].Rows[0]["vcPassword"].ToString().Trim();
						strPayFlowUrl = ds.Tables[0].Rows[0]["vcPfurl"].ToString().Trim();
					}
				}
				catch(Exception ex)
				{
					clsAdmin.WriteLog("hvtSubscription_payment.cs","ibtnSubmit_Click.Merchant details.Exception= " + ex.ToString());
				}
				clsAdmin.WriteLog("hvtSubscription_payment.cs","ibtnSubmit_Click.DoDirectPayment(): Assigned Paypal Credentials from DB");
				//Payment Operation
				clsAdmin.WriteLog("hvtSubscription_payment.cs","ibtnSubmit_Click.DoDirectPayment(): Preparing parameters start");
				StringBuilder strMessage = new StringBuilder();
			
				// Each pair after the first is prefixed with "&", which gives the gateway's
				// name=value list. User-entered text goes through
				// dealers_registration_payment.PayflowField, while fixed or list-chosen values are
				// appended directly.
				strMessage.Append("PWD=" + strPassword);
				strMessage.Append("&USER=" + strUser);
				strMessage.Append("&PARTNER=" + strPartner);
				strMessage.Append("&VENDOR=" + strVendor);
				strMessage.Append("&CUSTIP=" + Request.UserHostAddress);
				strMessage.Append("&TRXTYPE=S");
				strMessage.Append("&AMT=" + strTotalAmount.ToString());
				strMessage.Append("&EXPDATE=" + strExpDate);
				strMessage.Append("&ACCT=" + txtCardNo.Text.Trim());
				strMessage.Append("&CVV2=" + txtVerify.Text.Trim());
				strMessage.Append(dealers_registration_payment.PayflowField("FIRSTNAME", txtFName.Text.Trim()));
				strMessage.Append(dealers_registration_payment.PayflowField("LASTNAME", txtLName.Text.Trim()));
				strMessage.Append(dealers_registration_payment.PayflowField("STREET", txtAddress.Text.Trim()));
				
				// Mirrors the country handler: a visible text box means the state is free text;
				// otherwise the dropdown's value is sent.
				if(txtState.Visible)
					strMessage.Append(dealers_registration_payment.PayflowField("STATE", txtState.Text));
				else
					strMessage.Append("&STATE=" + ddlState.SelectedItem.Value);
				strMessage.Append(dealers_registration_payment.PayflowField("CITY", txtCity.Text.Trim()));
				strMessage.Append(dealers_registration_payment.PayflowField("ZIP", txtZip.Text.Trim()));
				// Sends the country's display text, not its "code,number" value.
				strMessage.Append("&COUNTRY=" + ddlCountry.SelectedItem.Text);
				strMessage.Append("&TENDER=C");
				strMessage.Append(dealers_registration_payment.PayflowField("COMMENT1", "Coupon Code Used " + txtCouponCode.Text.Trim()));
				strMessage.Append("&COMMENT2= First-Xans");
				strMessage.Append(dealers_registration_payment.PayflowField("EMAIL", txtEmail.Text.Trim()));
				// A fresh GUID is generated on every call, so two submissions never share a
				// request id.
				strMessage.Append("&REQUEST_ID=" + System.Guid.NewGuid().ToString());
				// The regex masks the password, card number and CVV before logging, so
				// "PWD=abc&USER=u" is logged as "PWD=****&USER=u". It stops at the next "&", so
				// the following pairs stay readable.
				clsAdmin.WriteLog("hvtSubscription_payment.cs","ibtnSubmit_Click.DoDirectPayment()-postdata= " + Regex.Replace(strMessage.ToString(), "(PWD|ACCT|CVV2)=[^&]*", "$1=****"));
			 
				clsAdmin.WriteLog("hvtSubscription_payment.cs","ibtnSubmit_Click.DoDirectPayment(): Preparing parameters End");
				clsAdmin.WriteLog("hvtSubscription_payment.cs","ibtnSubmit_Click.DoDirectPayment(): sending request to paypal start");

				//--------------------------------------------------------------------------
				// Access the PayPal API by making an HTTP post to the API URL.  
				// Get input fields organized in a name=value pair format.  
				//--------------------------------------------------------------------------
				byte[] param = System.Text.Encoding.UTF8.GetBytes(strMessage.ToString());

				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(strPayFlowUrl);
	  
				// Set values for the request back
				request.Method = "POST";
				request.Accept = "text/xml,application/xml,application/xhtml+xml,"
					+"text/html;q=0.9,text/plain;q=0.8,image/png,*/*;q=0.5";
				request.UserAgent = "Mozilla/5.0 (Windows; U; Windows NT 5.1; en-US; rv:1.8.0.7) Gecko/20060909 Firefox/1.5.0.7";
				request.ContentType = "text/namevalue";
				request.ContentLength = param.Length;
				//prevent 302 redirect
				request.AllowAutoRedirect = false;
	  
				// Required Headers to increase transction performance and to get detailed response
				request.Headers.Add("X-VPS-Timeout:30");
				request.Headers.Add("X-VPS-VIT-Client-Architecture:x86");
				request.Headers.Add("X-VPS-VIT-Client-Certification-Id:14");
				request.Headers.Add("X-VPS-VIT-Client-Type:ASP.NET");
				request.Headers.Add("X-VPS-VIT-Client-Version:0.0.1");
				request.Headers.Add("X-VPS-VIT-Integration-Product:Homegrown");
				request.Headers.Add("X-VPS-VIT-Integration-Version:0.0.1");
				request.Headers.Add("X-VPS-VIT-OS-Name:windows");
				request.Headers.Add("X-VPS-VIT-OS-Version:2002_SP2");
	  
				// Get the request stream
				Stream requestStream = request.GetRequestStream();
	  
				// Write the request to the request stream
				requestStream.Write(param, 0, param.Length);
				clsAdmin.WriteLog("hvtSubscription_payment.cs","ibtnSubmit_Click.DoDirectPayment(): sending request to paypal End");

				clsAdmin.WriteLog("hvtSubscription_payment.cs","ibtnSubmit_Click.DoDirectPayment(): getting response start");
				HttpWebResponse theResponse = (HttpWebResponse)request.GetResponse();

				requestStream.Close();

				StreamReader theReader=new StreamReader(request.GetResponse().GetResponseStream());
				string theResult=theReader.ReadToEnd();
				theReader.Close();
				clsAdmin.WriteLog("hvtSubscription_payment.cs","ibtnSubmit_Click.DoDirectPayment(): getting response end");
			
				clsAdmin.WriteLog("hvtSubscription_payment.cs","ibtnSubmit_Click.DoDirectPayment(): End");
				return (theResult.ToString());
			}
			catch(Exception ex)
			{
				clsAdmin.WriteLog("hvtSubscription_payment.cs","DoDirectPayment().Exception =" + ex.ToString());
				// Callers get an empty string instead of an exception. An empty reply splits into
				// one empty pair, so strTranRst stays null.
				return string.Empty;
			}
			#endregion
		}
		/// <summary>
		/// Switched off when the total drops to zero or below, so the hidden billing and card
		/// fields no longer block Page.IsValid.
		/// </summary>
		private void fnEnbOffRequiredValControls()
		{
			//fnEnbOffRequiredValControls used to disable required 
			// field validator controls.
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
		/// Called whenever a positive total or a rejected code puts the billing and card sections
		/// back on screen, so those fields are required again.
		/// </summary>
		private void fnEnbRequiredValControls()
		{
			//fnEnbRequiredValControls used to enable required 
			// field validator controls.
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
		/// Tries the entered text in three places, in order: as a member username for a member
		/// referral, as a club reference code, and finally as a coupon in the coupon store. Each
		/// success leaves exactly one of the Session keys "refid", "refClubId" or "CouponCode" set
		/// and clears the other two. It then recomputes lblTotal and shows or hides the payment
		/// sections to match.
		/// </summary>
		private void ibtnCoupon_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{	
			//This Function is used to verify The Coupon Code with there in the Database.
			if(txtCouponCode.Text.Trim().Length>0)
			{
				bool boolRef = false;
				lblMessage.Text = "";
				// Uses General Layer and To execute GetMemberIdFromUserName procedure to verify the coupon Code is valid coupon code or not			
				clsMember mem = new clsMember();
				mem.VcCouponCode = txtCouponCode.Text.Trim();
				// The same text is assigned as both coupon code and username, so
				// GetMemberIdFromUserName can look it up as a member's username.
				mem.VcUsername = txtCouponCode.Text.Trim();
				DataSet ds = mem.GetMemberIdFromUserName();
				//Case 1 .If the user enters a  The Coupon Code and There with Data is available in the Database 
				// we are doing the processing with no problem.i.e From step-1,
				if (ds.Tables[0].Rows.Count > 0)
				{
					// Only the first column of the first row is kept as the referring member id.
					Session["refid"] = ds.Tables[0].Rows[0][0].ToString();
					Session["refClubId"] = null;
					Session["CouponCode"] =null;
					boolRef = true;
				}
				else
				{	//We are Getting the Club Id From the Reference Code.
					ds = mem.GetClubIdFromRefCode();
					if (ds.Tables[0].Rows.Count > 0)
					{
						Session["refClubId"]=ds.Tables[0].Rows[0][0].ToString();
						Session["refid"]=null;
						Session["CouponCode"] =null;
						boolRef = true;
					}
				}

				if(boolRef)
				{
					// A member or club referral takes a flat 20 off the cost. With the plan price
					// " 89.00" this gives 69.00.
					decimal dAmountAfterDis = Convert.ToDecimal(lblCost.Text) - 20;
					//.In the  Step-1,if the user enters a  The Coupon Code and There with Data is available in the Database 
					//and the Coupon Code is a Reference Code of member we are Processing it with calculation as 
					// The actually Amount -20  !!!!!
					if(dAmountAfterDis>0)
					{
						// "#####0.00" always shows at least one integer digit and two decimals, so
						// 69 is displayed as "69.00".
						lblTotal.Text=dAmountAfterDis.ToString("#####0.00");
						lblCouponVal.Text="";
						lblMessage.Text="";
						ibtnSubmitPg.Visible = false;
						fnEnbRequiredValControls();
						idBillInfo.Style.Add("Display","block");
						idCCInfo.Style.Add("Display","block");

					}
					else
					{
						// When the referral would make the total zero or less, the total goes back
						// to the full cost, the referral Session keys are cleared and the
						// free-submit button is shown.
						lblMessage.Text = "No need to fill up Billing Information and Credit Card Information.";
						lblTotal.Text = lblCost.Text;
						Session["refid"] = null;
						Session["refClubId"]=null;
						lblCouponVal.Text = "";
						idBillInfo.Style.Add("Display","none");
						idCCInfo.Style.Add("Display","none");
						ibtnSubmitPg.Visible = true;
						fnEnbOffRequiredValControls();
					}
				}
				ds.Dispose();
				ds = null;
				// Reached only when neither referral lookup matched. The code is then treated as a
				// coupon, whose value arrives in mem.SMValue.
				if(!boolRef)
				{
					//Else From the Step-1 we are not getting any data from the Database the we are getting the the details from 
					//GetCouponDeatails with Coupon Code then we are processing it .
					// if Not Found We are showing the Error message
					
					int result = mem.GetCouponDeatails();
					if(mem.SMValue != 0)
					{
						Session["CouponCode"] = txtCouponCode.Text.Trim();
						// The coupon value is subtracted from the cost. A value of 10 on 89.00
						// gives 79.00, while a value of 89 or more takes the else branch and shows
						// a total of "0.00".
						decimal dAmountAfterDis = Convert.ToDecimal(lblCost.Text) - mem.SMValue;
				
						//and in the Step-2 if we are getting any Values from the datastore with SMValue we are Processing it with
						//calculation as The actually Amount - the value that we are getting (SMValue) from coupon datastore!!!!!
						if(dAmountAfterDis>0)
						{
							lblTotal.Text=dAmountAfterDis.ToString("#####0.00");
							// Shows the discount as a negative line item, for example "- $10.00".
							lblCouponVal.Text="- $"+mem.SMValue.ToString("#####0.00");
							ibtnSubmitPg.Visible = false;
							Session["refid"] = null;
							Session["refClubId"]=null;
							fnEnbRequiredValControls();
							idBillInfo.Style.Add("Display","block");
							idCCInfo.Style.Add("Display","block");
						}
						else
						{
							lblMessage.Text = "No need to fill up Billing Information and Credit Card Information.";
							lblTotal.Text = "0.00";
							lblCouponVal.Text = "";
							Session["refid"] = null;
							Session["refClubId"]=null;
							idBillInfo.Style.Add("Display","none");
							idCCInfo.Style.Add("Display","none");
							ibtnSubmitPg.Visible = true;
							fnEnbOffRequiredValControls();
						}
					}
					//if IntSuccess = 2 we are showing the error message 
					if(mem.IntSuccess == 2)
					{
						lblTotal.Text = lblCost.Text;
						lblMessage.Text = "Please verify your Coupon Code"; 
						Session["refid"] = null;
						Session["refClubId"]=null;
						Session["CouponCode"] = null;
						lblCouponVal.Text = "";
						idBillInfo.Style.Add("Display","block");
						idCCInfo.Style.Add("Display","block");
						ibtnSubmitPg.Visible = false;
						fnEnbRequiredValControls();
					}
					//------------------------------------------------ Coupon Code Expired or Not-------------------------------//
					if(mem.IntSuccess == 3)
					{
						lblTotal.Text = lblCost.Text;
						lblMessage.Text = "Your Coupon Code was expired";
						Session["refid"] = null;
						Session["refClubId"]=null;
						Session["CouponCode"] = null;
						lblCouponVal.Text = "";
						idBillInfo.Style.Add("Display","block");
						idCCInfo.Style.Add("Display","block");
						ibtnSubmitPg.Visible = false;
						fnEnbRequiredValControls();
					}
				}
				mem.dbclose();
				mem = null;
			}
			// No Coupon Code entered ,We are Showing The Error Message 
			else
			{
				lblMessage.Text = "You should enter your coupon code and click to get total amount";
				Session["refid"] = null;
				Session["refClubId"]=null;
				Session["CouponCode"] = null;
			}
		}
	
		/// <summary>
		/// Charges the card and, when RESULT is "0", stores the subscription and any referral or
		/// coupon records, then redirects to the thank-you page. Failure messages are written to
		/// lblMessage, and exceptions are logged and shown as a generic error.
		/// </summary>
		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			try
			{
				// Page.IsValid reflects only the validators that are enabled at that moment, which
				// ibtnCoupon_Click may have switched off.
				if(Page.IsValid) 
				{
					lblMessage.Text="";
					// created a variable to record the tran. from payflow
					string strPNRef="";
					//using the payflow gateway to pay		
					string strResult = DoDirectPayment();
					clsAdmin.WriteLog("hvtSubscription_payment.cs","Paypal.Response= " + strResult);
					//Spilt the Result gotten from payflow
					string[] arrTemp;
					// Each "&"-separated pair is split on "=". For example,
					// "RESULT=0&PNREF=ABC&RESPMSG=Approved" sets strTranRst to "0", strPNRef to
					// "ABC" and strRespMsg to "Approved". Names are compared in upper case.
					foreach(string strTmp in strResult.Split('&'))
					{
						arrTemp = strTmp.Split('=');
						if(arrTemp[0].ToUpper() == "RESULT")
							// get the result like is it success or failure if all are well the 
							//value of result willbe 0
							strTranRst = arrTemp[1];
						else if(arrTemp[0].ToUpper() == "PNREF")
						{
							//Here we are getting the reference number from PAYPAL
							//that we are going to saved it in our datasource
							strPNRefNo = arrTemp[1];
							strPNRef = arrTemp[1];
						}
						else if(arrTemp[0].ToUpper() == "RESPMSG")
							//if the error comes here we hve to get
							// the vlaue for respmsg
							strRespMsg = arrTemp[1];
					}
					
					string strSuccessflag="Success";
					//Checking stTranResult is 0 means Successfull else wise Error
					if((strTranRst == null || strTranRst.Trim() != "0"))
					{	//We are showing The Transcation Reference Number and the Message
						if(strTranRst == null)
							strRespMsg = "Payment Failed";
						lblMessage.Visible=true;
						// Shows the gateway reference next to its message, so a declined charge
						// can still be traced by its PNREF.
						lblMessage.Text=lblMessage.Text + " PNREF = " +strPNRef.ToString() + "<br>" + strRespMsg.ToString();
					}
					else
					{
						//Creating the Object for clsMember General LAyer.
						//We are now Inserting the Transcation Details in MemberSubscription  DataBase For Record Purpose !!!!
						clsMember mem = new clsMember();
						// The member id comes from the "mid" cookie. Without that cookie,
						// IntMemberId is left at whatever clsMember sets by default.
						if(Request.Cookies["mid"] != null)
							mem.IntMemberId =	Convert.ToInt32(Request.Cookies["mid"].Value);
						// The amount recorded is the discounted total shown on the page, which is
						// the same figure that was charged.
						mem.MAmount = Convert.ToDecimal(lblTotal.Text);
						mem.VcFirstName = txtFName.Text; 
						mem.VcLastName = txtLName.Text; 
						mem.VcEmail = txtEmail.Text; 
						mem.VcAddress = txtAddress.Text; 
						mem.VcCity = txtCity.Text;

						if(txtState.Visible)
							mem.VcState=txtState.Text;
						else
							mem.VcState=ddlState.SelectedItem.Text;
						// For a value "US,233", Substring(3) gives "233". A value shorter than
						// three characters makes Substring throw, and the country then falls back
						// to "0".
						string strCountry="0";
						try
						{
							strCountry = ddlCountry.SelectedItem.Value.Trim().Substring(3);
						}
						catch
						{
							strCountry="0";
						}
						mem.IntCountry = Convert.ToInt32(strCountry); 
						mem.VcZip = txtZip.Text; 
						mem.VcTransactionNo = strPNRef; 
						mem.VcSuccess = strSuccessflag; 
						mem.VcMessage = strRespMsg;
						mem.IntStatus =1; 

						// The subscription runs one year from the moment of the successful charge.
						mem.DtExpiresOn = DateTime.Now.AddYears(1);	
						//If Session["CouponCode"] != null  We are Passing the val of the Session.
						if(Session["CouponCode"] != null)
							mem.VcCouponCode = Session["CouponCode"].ToString();
						else
							mem.VcCouponCode = "";
						//-----------------------------------
						// We are Inserting The Datas To the Member Subscription!!!!
						if(mem.HvtSubScribersInsert()== 0)
						{
							// Each Session marker set by ibtnCoupon_Click produces its own record
							// and is cleared afterwards. ibtnCoupon_Click sets at most one of
							// them, so normally only one block runs.
							if(Session["refid"]!=null)		
							{
								clsAdTitle objAd =new clsAdTitle();
								objAd.IntMemberId = Convert.ToInt32(Session["refid"]);
								objAd.IntAd = 0;
								objAd.IntSignUp =0;
								objAd.IntHVT=1;
								objAd.IntRefUsedMemberId= Convert.ToInt32(Request.Cookies["mid"].Value);
								//We are Inserting in this case When Reference code is belonged to Valid Members
								objAd.RefferalInsert(); 
								//After Inserting the Reference Details We are clearing the Session ID
								Session["refid"] = null;
								objAd.dbclose(); 
								objAd = null;
							}
							//---------Storing A CouponCode
							if(Session["CouponCode"]!=null)
							{
								clsAdTitle objAd =new clsAdTitle();
								objAd.VcCouponCode = Session["CouponCode"].ToString();
								objAd.IntAd = 0;
								objAd.IntSignUp =0;
								objAd.IntHVT=1;
								objAd.IntRefUsedMemberId= Convert.ToInt32(Request.Cookies["mid"].Value);
								//We are Inserting the Valid Coupon Data  in the Database 
								objAd.RefferalCouponInsert();
								//After Inserting the Reference Details We are clearing the Session ID
								Session["CouponCode"] = null;
								objAd.dbclose();
								objAd = null;
							}
							// --------- Storing RefClubId
							if(Session["refClubId"]!=null)
							{
								clsAdTitle objAd =new clsAdTitle();
								objAd.IntMemberId = Convert.ToInt32(Request.Cookies["mid"].Value);
								objAd.IntAd = 0;
								objAd.IntSignUp =0;
								objAd.IntHVT=1;
								objAd.IntRefClubId = Convert.ToInt32(Session["refClubId"]);
								// We are Inserting the Data when they use Reference Code of the Club ID 
								objAd.RefferalCodeInsert();
								//After Inserting the Reference Details We are clearing the Session ID
								Session["refClubId"]=null;
								objAd.dbclose();
								objAd = null;
							}
							//After doing All The Above Thing we are Redirecting the page to the ThankYou page. with a querystring type
							Session["hvtSubscribed"]="true";
							Response.Redirect("thankyou.aspx?type="+"hvtsub");
						}
						else
							lblMessage.Text = "Payment Failed";
						//in the last thing we  got to close the  connection.
						mem.dbclose();
						mem=null;
					}
				}
			}
			catch(Exception ex)
			{
				clsAdmin.WriteLog("hvtSubscription_payment.cs","ibtnSubmit_Click.Exception =" + ex.ToString());
				lblMessage.Visible=true;
				lblMessage.Text = "An error occurred while processing your subscription. Please contact support before trying again.";
			}
		}

		/// <summary>
		/// The zero-total path, available only after a code has reduced the total to zero or below.
		/// It stores a subscription with an amount of 0 and blank billing fields, records the
		/// coupon if one was used, and sends the user to the valuation guide.
		/// </summary>
		private void ibtnSubmitPg_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			clsMember mem = new clsMember();
			if(Request.Cookies["mid"] != null)
				mem.IntMemberId =	Convert.ToInt32(Request.Cookies["mid"].Value);
			mem.MAmount = Convert.ToDecimal("0");
			mem.VcFirstName ="";
			mem.VcLastName ="";
			mem.VcEmail = ""; 
			mem.VcAddress ="";
			mem.VcCity = "";

			if(txtState.Visible)
				mem.VcState ="";
			else
				mem.VcState ="";
			mem.IntCountry =Convert.ToInt32("0");
			mem.VcZip = ""; 
			mem.VcTransactionNo = ""; 
			mem.VcSuccess = "Success"; 
			mem.VcMessage ="";
			mem.IntStatus =1; 
			mem.DtExpiresOn = DateTime.Now.AddYears(1);	
			//If Session["CouponCode"] != null  We are Passing the val of the Session.
			if(Session["CouponCode"] != null)
				mem.VcCouponCode = Session["CouponCode"].ToString();
			else
				mem.VcCouponCode = "";
			// As in ibtnSubmit_Click, a return value of 0 means the insert succeeded.
			if(mem.HvtSubScribersInsert()== 0)
			{
				if(Session["CouponCode"]!=null)
				{
					clsAdTitle objAd =new clsAdTitle();
					objAd.VcCouponCode = Session["CouponCode"].ToString();
					objAd.IntAd = 0;
					objAd.IntSignUp =0;
					objAd.IntHVT=1;
					objAd.IntRefUsedMemberId= Convert.ToInt32(Request.Cookies["mid"].Value);
					objAd.RefferalCouponInsert();
					//After Inserting the Reference Details We are clearing the Session
					Session["CouponCode"] = null;
					objAd.dbclose();
					objAd = null;
				}
				// After that Redirect The User to the valuation guide page
				Session["hvtSubscribed"]="true";
				Response.Redirect("members_my_valuation_guide.aspx");
			}
			else
				lblMessage.Text = "Error in processing";
			mem.dbclose();
			mem=null;
		}
		//Web Form Designer generated code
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
			this.ibtnCoupon.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnCoupon_Click);
			this.ddlCountry.SelectedIndexChanged += new System.EventHandler(this.ddlCountry_SelectedIndexChanged);
			this.ddlCardType.SelectedIndexChanged += new System.EventHandler(this.ddlCardType_SelectedIndexChanged);
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.ibtnSubmitPg.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmitPg_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// On the first request only, it checks whether the cookie's member already has a
		/// subscription that has not expired and, if so, redirects by user type. Otherwise it fills
		/// the year list and, when the member cookie exists, shows the plan price.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				if(Request.Cookies["mid"] != null && Request.Cookies["mid"].Value.Trim() !="")
				{
					int intMemberID=0;
					string strCookieStatus="";
					strCookieStatus=Request.Cookies["mid"].ToString();
					if(Request.Cookies["mid"] != null)
					{
						intMemberID=int.Parse(Request.Cookies["mid"].Value);
						clsMember members = new clsMember();
						members.IntMemberId = intMemberID;
						DateTime dtnow = DateTime.Now;
						// Every subscription row for the member is checked in turn. The first row
						// that has not expired and has a recognised user type triggers a redirect.
						System.Data.SqlClient.SqlDataReader dr = members.GetMemberHVTSubsciberDetails();
						if(dr!=null)
						{
							while(dr.Read())
							{
								DateTime dtExpire =  Convert.ToDateTime(dr["dtExpiresOn"].ToString().Trim());
								// A result less than or equal to zero means the expiry moment is
								// now or later, so the subscription still counts as active.
								int intResult=DateTime.Compare(dtnow,dtExpire);
								 if((intResult<0) || (intResult==0))
								 {
									 if(dr["cUserType"].ToString().Trim()=="dealer")
										Response.Redirect("dealers_inventory_valuation_guide.aspx");
									 if(dr["cUserType"].ToString().Trim()=="member")
										Response.Redirect("members_my_valuation_guide.aspx");
								 }
							}
						}
						members.dbclose();
						members=null;
					}
				}
				// Runs only on the first request, so postbacks never insert the years a second
				// time.
				BindYears();
				if(Request.Cookies["mid"] != null)
					ShowPlan();
			}
		}  
		
		/// <summary>
		/// Sets the fixed plan text and price. The leading space in " 89.00" does no harm, because
		/// Convert.ToDecimal accepts surrounding white space when ibtnCoupon_Click and
		/// ibtnSubmit_Click read these labels.
		/// </summary>
		private void ShowPlan()
		{
			lblPlan.Text = "One Year Subscription";
			lblCost.Text =" 89.00";
			lblTotal.Text=" 89.00";
		}
	}
}
