/*
 * Shows and saves a dealer member's profile, finding the member by the "mid" cookie. On the first
 * request Page_Load fills the form from clsMember.MemberDeatails, sets up the country and state
 * controls, and stores the plan type in Session["regPlan"]. If the last recorded payment is more
 * than 29 days old, fnInquiry asks the Payflow host through ProfileEnquiry for the recurring
 * profile and saves the latest transaction time as the last payment. ibtnUpdate_Click later reads
 * Session["regPlan"] back and writes the form through clsMember.MemberInsert. The country handler
 * and StateGet switch the state entry between a list and a text box.
 */
namespace Classic
{
	using System;
	using System.Configuration;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Net;
	using System.IO;
	using System.Text;

	/// <summary>
	///		Summary description for update_profile.
	/// </summary>
	public class dealers_update_profile : System.Web.UI.Page 
	{
		#region Web Form Designer generated code
		/// <summary>
		/// Attaches the Load, country-change and update-click handlers before base.OnInit runs, so
		/// they are in place when the lifecycle raises those events.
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
			this.ddlCountry.SelectedIndexChanged += new System.EventHandler(this.ddlCountry_SelectedIndexChanged);
			this.ibtnUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnUpdate_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		protected System.Web.UI.HtmlControls.HtmlInputCheckBox chk1;
		protected System.Web.UI.WebControls.CompareValidator cmpRpassword;
		protected System.Web.UI.WebControls.DropDownList ddlCountry;
		protected System.Web.UI.WebControls.DropDownList ddlState;
		protected System.Web.UI.WebControls.Label lblLastPaymentDt;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Label lblName;
		protected System.Web.UI.WebControls.Label lblNextPayment;
		protected System.Web.UI.WebControls.Label lblPlan;
		protected System.Web.UI.WebControls.ImageButton ibtnUpdate;
		protected System.Web.UI.HtmlControls.HtmlAnchor lnkUpgrade;
		protected System.Web.UI.WebControls.RegularExpressionValidator regEmail;
		protected System.Web.UI.WebControls.RegularExpressionValidator regZip;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlCity;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlCountry;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlEmail;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlFName;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlLName;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlPassword;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlRPassword;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlSAddress1;
		/// <summary>
		/// rqlState checks the ddlState list and rqlStatetxt checks the free-text txtState; the
		/// country code turns one on and the other off, so only the visible state control is
		/// validated.
		/// </summary>
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlState;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlStatetxt;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlUsername;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlZip;
		/// <summary>
		/// Holds the required-field star beside the state list; it is shown with display inline
		/// only while the state list is in use.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlGenericControl spStar;
		/// <summary>
		/// Set to "-1" by fnInquiry, which then returns it.
		/// </summary>
		public string strTranRst;
		protected System.Web.UI.WebControls.TextBox txtCity;
		protected System.Web.UI.WebControls.TextBox txtEmail;
		protected System.Web.UI.WebControls.TextBox txtFName;
		protected System.Web.UI.WebControls.TextBox txtLName;
		protected System.Web.UI.WebControls.TextBox txtPassword;
		protected System.Web.UI.WebControls.TextBox txtRPassword;
		protected System.Web.UI.WebControls.TextBox txtSAddress1;
		protected System.Web.UI.WebControls.TextBox txtSAddress2;
		protected System.Web.UI.WebControls.TextBox txtState;
		protected System.Web.UI.WebControls.TextBox txtUsername;
		protected System.Web.UI.WebControls.TextBox txtZip;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;
		protected System.Web.UI.WebControls.CustomValidator vldPrivacyCheck;

		/// <summary>
		/// Loads every country into ddlCountry, with the country id as each item's value and CName
		/// as its text.
		/// </summary>
		public void BindCountries()
		{
			clsGeneral ObjGeneral = new clsGeneral();
			ddlCountry.DataSource = ObjGeneral.CountrySelectAll();
			ddlCountry.DataValueField ="intCountry";
			ddlCountry.DataTextField ="CName";
			ddlCountry.DataBind();
			// Inserted after DataBind so the binding does not drop it; its text is also its value,
			// and that value is never "233" or "43".
			ddlCountry.Items.Insert(0,"Select...");
			// This is a list position, not a value: with "Select..." at 0, it picks the 233rd
			// bound row. Page_Load replaces it whenever the member has a stored country.
			ddlCountry.SelectedIndex=233;
			// Closed only after DataBind has read the data source.
			ObjGeneral.dbclose();
			ObjGeneral=null;
		}

		/// <summary>
		/// Only the country values "233" and "43" get a state list (through StateGet, which also
		/// hides txtState); any other country shows the free-text state box and its required check
		/// instead.
		/// </summary>
		private void ddlCountry_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (ddlCountry.SelectedItem.Value == "233" || ddlCountry.SelectedItem.Value == "43")
			{
				StateGet(ddlCountry.SelectedItem.Value);
				rqlState.Enabled = true;
				spStar.Style.Add("display","inline");
				rqlStatetxt.Enabled = false;
			}
			else
			{
				txtState.Visible = true;
				rqlStatetxt.Enabled = true;
				spStar.Style.Add("display","none");
				ddlState.Visible = false;
				rqlState.Enabled = false;
			}
		}

		/// <summary>
		/// Reads the profile's payment history, cuts out the value after the last "P_TRANSTIME" key
		/// and stores it as the member's last payment date. Any exception is logged and swallowed,
		/// so a failed request, a missing key or an unparsable date leaves the stored date
		/// unchanged.
		/// </summary>
		public string fnInquiry(string pnRefId)
		{
            clsAdmin.WriteLog("dealers_update_profile.cs", @"fnInquiry(): Start");
			try
			{
                // Not changed later in this method, so the result is always "-1"; Page_Load
                // ignores it.
                strTranRst= "-1";
                string strReqResult = ProfileEnquiry(pnRefId);//query method
				char[] chrSplitarr= new char[]{'&'};
				string[] StrArr=strReqResult.Split(chrSplitarr);
				int intStart,intEnd,intNext;


				if (strReqResult.IndexOf("RESULT") < 0)
  			 intStart=strReqResult.IndexOf("RESULT");
			  // LastIndexOf takes the last of several such keys, and the > 0 test means a key at
			  // position 0 is not used. On the empty string that ProfileEnquiry returns on
			  // failure, nothing is found and nothing is updated.
			  if (strReqResult.LastIndexOf("P_TRANSTIME") > 0)
			  {
				  intNext=strReqResult.IndexOf("=",strReqResult.LastIndexOf("P_TRANSTIME"));
				  intEnd=strReqResult.IndexOf("&",strReqResult.LastIndexOf("P_TRANSTIME"));                  
					  // Skips past the '='. For "...&P_TRANSTIME=X&..." intNext points at X and
					  // intEnd at the following '&', so the Substring gives just X.
					  intNext++;
				  
					  // If the key is the last field and no '&' follows, intEnd is -1 and the
					  // negative length throws; the catch below logs it.
					  lblNextPayment.Text = strReqResult.Substring(intNext,(intEnd-intNext));
				  
				  //record the date here
				  clsMember objMem = new clsMember();
				  objMem.IntMemberId = Convert.ToInt32(Request.Cookies["mid"].Value);
				  // Parsed with the current culture's date rules; text that will not parse throws
				  // before the database update runs.
				  objMem.DtLastPayment = Convert.ToDateTime(lblNextPayment.Text);
				  lblLastPaymentDt.Text = objMem.DtLastPayment.ToString("MMM dd, yyyy");
				  objMem.MemberLastPaymentUpdate();
			  }
			}
			catch (Exception exc)
			{
				clsAdmin.WriteLog("dealers_update_profile.cs", @"fnInquiry.Exception=" + exc.ToString());
			}
            clsAdmin.WriteLog("dealers_update_profile.cs", @"fnInquiry(): End");
			return this.strTranRst; 
		}

		public decimal dFractionAmount = new decimal(0);

		/// <summary>
		/// Runs only when all enabled validators pass, then copies the form into a clsMember and
		/// saves it with MemberInsert.
		/// </summary>
		private void ibtnUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (Page.IsValid ==true)
			{
				clsMember ObjMember = new clsMember();
                ObjMember.IntMemberIdUpdate = Convert.ToInt32(Request.Cookies["mid"].Value);	
				ObjMember.VcUsername =txtUsername.Text;
				string strPassword = txtPassword.Text;
				// Page_Load leaves the password boxes empty and turns off their required checks.
				// An empty entry therefore keeps the password from
				// members_update_profile.StoredPassword for this member.
				if (strPassword.Length == 0)
					strPassword = members_update_profile.StoredPassword(ObjMember.IntMemberIdUpdate);
				ObjMember.VcPassword=strPassword;
				ObjMember.VcFirstName=txtFName.Text;
				ObjMember.VcLastName=txtLName.Text;
				ObjMember.VcEmail=txtEmail.Text;
				ObjMember.VcStreet1=txtSAddress1.Text;
				ObjMember.VcStreet2=txtSAddress2.Text;
				ObjMember.VcCity=txtCity.Text;
				ObjMember.IntCountry =Convert.ToInt32(ddlCountry.SelectedItem.Value);

				// txtState is visible only for countries without a state list. Otherwise the state
				// is saved as the list item's text, which is what Page_Load matches with
				// FindByText.
				if (txtState.Visible == true)
					ObjMember.VcState= txtState.Text;
				else
					ObjMember.VcState= ddlState.SelectedItem.Text;
					

				ObjMember.VcZip =txtZip.Text;
				ObjMember.CUserType=ConfigurationSettings.AppSettings["dUsertype"].ToString().Trim();
				// Session["regPlan"] is set only by Page_Load; if the session no longer holds it,
				// ToString throws.
				ObjMember.IntPlantype = Convert.ToInt32(Session["regPlan"].ToString());
				
				// A zero return means the call ran. IntSuccess 1 is saved, 2 is a duplicate user
				// name and 3 is a duplicate email; any other IntSuccess leaves lblMessage
				// unchanged.
				if(ObjMember.MemberInsert()==0)
				{
					if (ObjMember.IntSuccess ==1)
					{
						ObjMember.dbclose();
						ObjMember=null;
						Response.Redirect("dealers_update_community_profile.aspx?type=nav");
						// Mono's Response.Redirect may end the request without aborting the thread:
						// leave here, ObjMember is already closed.
						return;
					}
						else if(ObjMember.IntSuccess ==2)
							lblMessage.Text ="User Name already exists";
						else if (ObjMember.IntSuccess ==3)
							lblMessage.Text ="Email already exists";
						
				}
				else
				{
					// A nonzero return shows the member object's own error text.
					lblMessage.Text =ObjMember.VcErrorMsg;
				}
				ObjMember.dbclose();
				ObjMember=null;
			}
		}

		/// <summary>
		/// The first request fills the form and may refresh the last payment date. A postback only
		/// keeps the password entries.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if (!Page.IsPostBack)
			{
				// A non-empty "mid" cookie together with intPlanType "5" sends the member to the
				// trial thank-you page before any data is loaded.
				if (Page.Request.Cookies["mid"] != null)
					if (Page.Request.Cookies["mid"].Value.Length > 0)
						if (Page.Request.Cookies["intPlanType"] != null)
							if (Page.Request.Cookies["intPlanType"].Value == "5")
								Response.Redirect("thankyou.aspx?type=trial");
				BindCountries();

				clsMember objMem = new clsMember();
				// The page needs the "mid" cookie; if it is missing, this line throws.
				objMem.IntMemberId =Convert.ToInt32(Request.Cookies["mid"].Value);
				SqlDataReader objRead =objMem.MemberDeatails();
				
				while(objRead.Read())  
				{
					if (objRead["intPlantype"] != System.DBNull.Value)
					{
						// Kept in session so ibtnUpdate_Click saves the same plan type. Values 1
						// to 5 each pick a label; any other value leaves lblPlan as it is.
						Session["regPlan"] = objRead["intPlantype"].ToString();
						if (objRead["intPlantype"].ToString() == "1")
							lblPlan.Text = "Up to 12 cars";
						else if (objRead["intPlantype"].ToString() == "2")
							lblPlan.Text = "12- 24 cars";
						else if (objRead["intPlantype"].ToString() == "3")
							lblPlan.Text = "25- 48 cars";
						else if (objRead["intPlantype"].ToString() == "4")
							lblPlan.Text = "Over 48 OR Auctions";
						else if (objRead["intPlantype"].ToString() == "5")
						{
							lblPlan.Text = "Trial";
							// The startup script hides the upgrade link on the client for the
							// trial plan.
							Page.RegisterStartupScript("UpgradeDisable", "<script language='javascript' type='text/javascript'>document.getElementById('lnkUpgrade').style.display = 'none';</script>");
						}
					}
					if (objRead["planDate"] != System.DBNull.Value)
						lblLastPaymentDt.Text = (string)objRead["planDate"];
					if (objRead["vcUsername"] != System.DBNull.Value)
                    {
					    txtUsername.Text=(string)objRead["vcUsername"];
                        lblName.Text = (string)objRead["vcUsername"];
                    }
				    // A stored password only turns off the two required checks; the boxes are not
				    // filled.
				    if (objRead["vcPassword"] != System.DBNull.Value)
				    {
					    // Leave the password boxes empty; an empty entry keeps the current password.
					    rqlPassword.Enabled = false;
					    rqlRPassword.Enabled = false;
				    }
				    if (objRead["vcFirstName"] != System.DBNull.Value)
						txtFName.Text=(string)objRead["vcFirstName"];
				    if (objRead["vcLastName"] != System.DBNull.Value)
						txtLName.Text=(string)objRead["vcLastName"];					
				    if (objRead["vcEmail"] != System.DBNull.Value)
						txtEmail.Text=(string)objRead["vcEmail"];
				    if (objRead["vcStreet1"] != System.DBNull.Value)
						txtSAddress1.Text=(string)objRead["vcStreet1"];
				    if (objRead["vcStreet2"] != System.DBNull.Value)
						txtSAddress2.Text=(string)objRead["vcStreet2"];
				    if (objRead["vcCity"] != System.DBNull.Value)
						txtCity.Text=(string)objRead["vcCity"];
					
					if (objRead["intCountry"] != System.DBNull.Value)
					{
						// FindByValue gives null when the stored id is not in the list, and
						// IndexOf(null) gives -1, which clears the selection.
						ddlCountry.SelectedIndex =ddlCountry.Items.IndexOf(ddlCountry.Items.FindByValue(objRead["intCountry"].ToString()));

						if(objRead["vcState"] != System.DBNull.Value)
						{
							if (ddlCountry.SelectedItem.Value == "233" || ddlCountry.SelectedItem.Value == "43")
							{
								StateGet(ddlCountry.SelectedItem.Value);
								txtState.Visible=false;
								rqlStatetxt.Enabled=false;
								spStar.Style.Add("display","inline");
								ddlState.Visible=true;
								rqlState.Enabled=true;
								// The state is matched by its text, because ibtnUpdate_Click saves
								// the item's text rather than its id.
								ddlState.SelectedIndex =ddlState.Items.IndexOf(ddlState.Items.FindByText((string)objRead["vcState"]));
							}
							else
							{
								txtState.Visible =true;
								rqlStatetxt.Enabled=true;
								spStar.Style.Add("display","none");
								ddlState.Visible=false;
								rqlState.Enabled=false;
								txtState.Text = objRead["vcState"].ToString();
							}
						}
					}
					if (objRead["vcZip"] != System.DBNull.Value)
						txtZip.Text=(string)objRead["vcZip"];
				}
				
				// The reader is closed before dbclose.
				objRead.Close();
				objMem.dbclose();
				objMem=null;

				if (Request.Cookies["mid"] != null)
				{
					clsMember obj1 = new clsMember();
					obj1.IntMemberId = Convert.ToInt32(Request.Cookies["mid"].Value);
					DataSet dstRes1 = obj1.GetMemberProfileIdWithLastPayment();
					if (dstRes1 != null)
						if (dstRes1.Tables[0].Rows.Count > 0)
						{
							// Column 0 of the first row is the profile id and column 1 is the last
							// payment date; the id is also kept in ViewState.
							strProfileId = dstRes1.Tables[0].Rows[0][0].ToString();
							this.ViewState["strProfileId"] = strProfileId;

							string LastPayDt = "";

							// A null or blank date is replaced by a fixed fallback date, which is
							// old enough that the inquiry below runs.
							if (dstRes1.Tables[0].Rows[0][1] != System.DBNull.Value)
								LastPayDt = dstRes1.Tables[0].Rows[0][1].ToString();
							else
								LastPayDt = "01/01/2007";

							LastPayDt = LastPayDt.Trim();
							if (LastPayDt is String && LastPayDt == "") { LastPayDt = "01/01/2007"; }
							try
							{
								DateTime dtLast = Convert.ToDateTime(LastPayDt);
								TimeSpan ts = DateTime.Today.Subtract(dtLast);
								remainingDays = ts.Days;
								// ts.Days counts whole days to today. 31 days since the last
								// payment gives 31 > 29 and the inquiry runs; exactly 29 days does
								// not. Parse errors are ignored silently.
								if (remainingDays > 29)
									fnInquiry(strProfileId);//query method	
							}
							catch (Exception)
							{
							}
						}
				}
			}
			else
			{
				// Writes the typed text back as the value attribute, so the password boxes keep
				// their contents when a postback shows the page again, for example with a
				// duplicate-name message.
				txtPassword.Attributes.Add("value" , txtPassword.Text);
				txtRPassword.Attributes.Add("value" , txtRPassword.Text);
			}
		}

		string optAmt = "0";
		public string strPayPeriod = "";
		string strNextPay = "";
		int remainingDays = 0;
		public string strBasic = "";
		public string strNextPayment = "";
		public string strPNRefNo = "";
		public string strPrevAmt = "";
		public string strProfileId = "";
		public string strRespMsg = "";
		public string strTrxPnRef = "";

		/// <summary>
		/// Posts a Payflow name-value request for the recurring profile pnRefId, including payment
		/// history, and returns the raw response body. Any failure returns an empty string.
		/// </summary>
		private string ProfileEnquiry(string pnRefId)
		{
			try
			{
                clsAdmin.WriteLog("dealers_update_profile.cs", @"ProfileEnquiry(): Start");
				string strHost="",strPassword="",strUser="",strVendor="",strPartner="";
				clsPayment objPayment = new clsPayment();
				DataSet dstRes;
				try
				{
					// Only the first row of the details is used. If the read fails, the error is
					// logged and the request still goes out with empty credentials and host, and
					// that failure is caught by the outer handler.
					dstRes = objPayment.GetPayflowProDetails();
					if (dstRes != null)
					{
						strPartner = dstRes.Tables[0].Rows[0]["vcPartner"].ToString().Trim();
						strVendor = dstRes.Tables[0].Rows[0]["vcVendor"].ToString().Trim();
						strUser =dstRes.Tables[0].Rows[0]["vcLogin"].ToString().Trim();
						strPassword = dstRes.Tables[0].Rows[0]["vcPassword"].ToString().Trim();
						strHost = dstRes.Tables[0].Rows[0]["vcPfurl"].ToString().Trim();
					}
				}
				catch (Exception exc)
				{
					clsAdmin.WriteLog("dealers_update_profile.cs", @"Merchant details.Exception= " + exc.ToString());
				}
                clsAdmin.WriteLog("dealers_update_profile.cs", @"ProfileEnquiry(): Assigned Paypal Credentials from DB");
			
                clsAdmin.WriteLog("dealers_update_profile.cs", @"ProfileEnquiry(): Preparing parameters start");
            DateTime authTime;
            authTime = new DateTime();
            String DTime = DateTime.Today.AddDays(-1).ToString("yyyyMMdd");
            String DTime2 = DateTime.Today.ToString("yyyyMMdd");
			StringBuilder sb=new StringBuilder();
			sb.Append("PWD="+strPassword);
			sb.Append("&USER="+strUser);
			sb.Append("&PARTNER="+strPartner);
			sb.Append("&VENDOR="+strVendor);
			sb.Append("&CUSTIP="+Request.UserHostAddress);
			sb.Append("&ACTION=I");
			sb.Append("&TRXTYPE=R");
			sb.Append("&PAYMENTHISTORY=Y");
				sb.Append("&ORIGPROFILEID="+pnRefId);
            sb.Append("&TENDER=C");
                // The password is replaced with asterisks before the post data is logged.
                clsAdmin.WriteLog("dealers_update_profile.cs", @"ProfileEnquiry()-postdata= " + sb.ToString().Replace("PWD=" + strPassword, "PWD=****"));
                clsAdmin.WriteLog("dealers_update_profile.cs", @"ProfileEnquiry(): Preparing parameters End");

                clsAdmin.WriteLog("dealers_update_profile.cs", @"ProfileEnquiry(): sending request to paypal start");
			byte[] postData = Encoding.UTF8.GetBytes(sb.ToString());
				HttpWebRequest requests = (HttpWebRequest) WebRequest.Create(strHost);
			requests.Method = "POST";
			requests.Accept = @"text/xml,application/xml,application/xhtml+xml,text/html;q=0.9,text/plain;q=0.8,image/png,*/*;q=0.5";
			requests.UserAgent = @"Mozilla/5.0 (Windows; U; Windows NT 5.1; en-US; rv:1.8.0.7) Gecko/20060909 Firefox/1.5.0.7";
			requests.ContentType = "text/namevalue";
			requests.ContentLength = postData.Length;
			// Redirects are not followed, so any non-success status from the host throws and is
			// caught below.
			requests.AllowAutoRedirect = false;
			//Add PayPal Custom Headers
			requests.Headers.Add("X-VPS-Timeout:30");
			requests.Headers.Add("X-VPS-VIT-Client-Architecture:x86");
			requests.Headers.Add("X-VPS-VIT-Client-Certification-Id:14");
			requests.Headers.Add("X-VPS-VIT-Client-Type:ASP.NET");
			requests.Headers.Add("X-VPS-VIT-Client-Version:0.0.1");
			requests.Headers.Add("X-VPS-VIT-Integration-Product:Homegrown");
			requests.Headers.Add("X-VPS-VIT-Integration-Version:0.0.1");
			requests.Headers.Add("X-VPS-VIT-OS-Name:windows");
			requests.Headers.Add("X-VPS-VIT-OS-Version:2002_SP2");
			Stream streamOut = requests.GetRequestStream();
			streamOut.Write(postData, 0, postData.Length);
                clsAdmin.WriteLog("dealers_update_profile.cs", @"ProfileEnquiry(): sending request to paypal End");

                clsAdmin.WriteLog("dealers_update_profile.cs", @"ProfileEnquiry(): getting response start");

			HttpWebResponse response=(HttpWebResponse)requests.GetResponse();
			streamOut.Close();
			StreamReader sr;
			sr = new StreamReader (requests.GetResponse().GetResponseStream() );
			String results;
			// The whole body is returned as one name=value&... string for fnInquiry to scan.
			results=sr.ReadToEnd();
			sr.Close();
                clsAdmin.WriteLog("dealers_update_profile.cs", @"ProfileEnquiry(): getting response end");
                clsAdmin.WriteLog("dealers_update_profile.cs", @"ProfileEnquiry(): End");
			return (results.ToString());
			}
			catch(Exception exc)
			{
                clsAdmin.WriteLog("dealers_update_profile.cs", @"ProfileEnquiry().Exception =" + exc.ToString());
				// An empty result makes fnInquiry find no P_TRANSTIME key, so no date is updated.
				return string.Empty;
			}
		}
		//Code For State - txtState and DropDownList visible
		public void StateGet(string strCountry)
		{
			// Switches the page to the state list; the callers set the matching validators and
			// star.
			txtState.Visible=false;
			ddlState.Visible=true;
			clsGeneral ObjGeneral = new clsGeneral();
			ObjGeneral.VcCountryname= strCountry;
			// The country id string is passed in through VcCountryname.
			ddlState.DataSource = ObjGeneral.StateGet();
			ddlState.DataTextField="vcStateName";
			ddlState.DataValueField ="intStateID";
			ddlState.DataBind();
			// Puts "Select..." first and selects it, so the matching list entry has to be chosen
			// afterwards, as Page_Load does with FindByText.
			ddlState.Items.Insert(0,"Select...");
			ddlState.SelectedIndex =0;
			ObjGeneral.dbclose();
			ObjGeneral=null;			
		}
	}
}
