/*
 * Builds and sends an HTML referral email that promotes one of four site programs, chosen by the
 * "e" query-string value. On the first request, Page_Load redirects some cookie-identified members
 * and prefills the sender fields and coupon code from the member's database record. On every
 * request, Page_Load then calls fnSetText, which fills the page title, heading, instructions and
 * the example email text for the selected program. On postback, ibtnSubmit_Click runs after
 * Page_Load, so it can rely on strText already being set. It assembles the body from the recipient
 * name, the typed message, strText, the coupon code and the sender name, then hands it to
 * clsGeneral.SendMail.
 */
namespace Classic
{
	using System;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using HandleUrl;

	/// <summary>
	/// Code-behind page whose controls are bound by field name to the markup; validators gate the
	/// submit handler through Page.IsValid.
	/// </summary>
	public class dealers_email_examples : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.WebControls.Label lblBrief;
		/// <summary>
		/// Holds the coupon code, which is the member's username. It is filled only on the first
		/// request, so on postback it keeps its value through the label's view state.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblCouponCode;
		/// <summary>
		/// Shows the send result, either a success text or the mail helper's error message.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.RegularExpressionValidator regEmail;
		protected System.Web.UI.WebControls.RegularExpressionValidator regEmailTo;
		protected System.Web.UI.WebControls.RegularExpressionValidator regYourEmail;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlEmail;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlYourEmail;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlYourName;
		/// <summary>
		/// Recipient address; it is trimmed before sending, and it is cleared after a successful
		/// send together with txtToName and txtMessage.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtEmailTo;
		protected System.Web.UI.WebControls.TextBox txtMessage;
		protected System.Web.UI.WebControls.TextBox txtToName;
		protected System.Web.UI.WebControls.TextBox txtYourEmail;
		protected System.Web.UI.WebControls.TextBox txtYourName;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;

		#region Web Form Designer generated code
		/// <summary>
		/// Wires the Click and Load handlers before base.OnInit runs, so the events are hooked up
		/// before the page lifecycle raises them.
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
		///		Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion 
		/// <summary>
		/// Public page state for the title, heading and example email text. All three stay empty
		/// unless fnSetText matches a known "e" value, and they are rebuilt on every request,
		/// including postbacks.
		/// </summary>
		public string strTitle="";
		public string strHead="";
		public string strText="";

		/// <summary>
		/// Selects one of four fixed content sets by the exact string value of "e" ("1" to "4").
		/// Any other non-null value matches no branch, so strTitle, strHead and strText stay empty
		/// and lblBrief keeps its markup text.
		/// </summary>
		private void fnSetText()
		{
			// With no "e" parameter, nothing is set. The submit handler also refuses to send in
			// that case.
			if(Request.QueryString["e"] != null)
			{
				//1	 Ads Program
				if(Request.QueryString["e"]=="1")
				{
				
					strTitle="www.ObroTix.com - Ad Programs";
					strHead="HIGHLIGHTING OUR AD PROGRAMS";
					// lblBrief is rendered as HTML, so the <b> and <br> tags in these strings take
					// effect on the page.
					lblBrief.Text = "Please fill out the below information to send an email highlighting <b>ObroTix.com's Ad Placement Program.</b> Then enter your personalized message in <b>'Your Message:</b> text box.   The name you entered in the <b>Your Name:</b> text box and the auto generated coupon code that corresponds to your username will automatically be inserted into the message.  ";
					lblBrief.Text=lblBrief.Text + "<br><br>So think of anyone that you know that might be interested in selling a vehicle and we'll take care of the rest!";

					// strText is HTML that is spliced directly into the mail body after the
					// sender's personal message. That is why each block starts and ends with
					// <br><br> spacing.
					strText="<br><br> I came across an online community" +
							" of automotive enthusiasts called <b>www.ObroTix.com</b>. I thought you might be interested " +
							"in their approach" +
							" to bringing together everyone with a passion for collectible vehicles.  Also for anyone interested in selling a Classic Car, Muscle Car, or Hot Rod, they have a very effective way to" +
							" help sell vehicles and parts in their community." +
							" Stop by their website when you get a chance.  If you like what you see," +
							" feel free to use the coupon code in this email. It's worth $20 off any of the ad placement programs" +
							" they have. ";
					// The trailing break separates the example text from the coupon line that the
					// submit handler appends next.
					strText= strText + "<br><br>";
				}

				//2  Historical Valuation Guide
				if(Request.QueryString["e"]=="2")
				{				
					strTitle="www.ObroTix.com - Historical Valuation Guide";
					strHead="HIGHLIGHTING OUR HISTORICAL VALUATION GUIDE";
					lblBrief.Text = "Please fill out the below information to send an email highlighting <b>ObroTix.com's Historical Valuation Guide.</b> Then enter your personalized message in <b>'Your Message:</b> text box.   The name you entered in the <b>Your Name:</b> text box and the auto generated coupon code that corresponds to your username will automatically be inserted into the message.  ";
					lblBrief.Text=lblBrief.Text + "<br><br>So think of anyone that you know that might be interested in seeing what the HOTTEST cars are worth and we'll take care of the rest!";

					// Branch "2" builds a longer text from several concatenated paragraphs. Each
					// later paragraph is appended with its own leading <br><br>.
					strText="<br><br> " +
						"Have you ever wondered what your favorite collectible car was worth?   What if you could easily tell what have been the fastest appreciating collectible cars over the last 5 years?   Fortunately I came across www.ObroTix.com!  It is a community of automotive enthusiasts who have one thing in common.  We love cars!  ";

				strText = strText + "<br><br>" +
					" On of the things available to members is an online Historical Valuation Guide.   This guide allows you access to the last 5 years of Specially Licensed Valuation Data from Black Book USA on over 15,000 vehicles.   This data is even updated 6 times a year!  Tracking the value of your favorite vehicles, deciding which vehicles have been better historical investments, or setting email alerts for new vehicle listings are just some of the many ways you can use this data.";

				strText = strText + "<br><br>" +
					" You can also see what have been the 10 fastest appreciating vehicles between any time periods of the last 5 years.  There isn't a better way out there to see what the hottest appreciating cars are and which ones have been the best investments over the last 5 years!";
				strText = strText + "<br><br>" +
					"<b>There are 3 main areas to this Guide:</b><br>";

				// The non-breaking spaces indent the three numbered items, because plain spaces
				// would collapse in HTML.
				strText = strText + "&nbsp;&nbsp;&nbsp;&nbsp;" +
					"<b>1. Quick Valuation Lookup - </b>Here you can quickly access a vehicle's change in value between certain time ranges.  Once the results come back, you can add up to 10 vehicles in your Saved Valuation Portfolio for quick future access.<br>";

				strText = strText + " &nbsp;&nbsp;&nbsp;&nbsp;" +
					"<b>2. Saved Valuation Portfolio - </b>Track your saved vehicles to view at any time.  You can also set Email Alerts on the vehicles to notify you as soon as new vehicles get listed in your community.<br>";

				strText = strText + " &nbsp;&nbsp;&nbsp;&nbsp;" +
				"<b>3. Fastest Appreciating Cars Between Time Periods - </b>";
				strText = strText + " If you want to know what are the Top 10 Hottest Cars that have been going up in value, you can see them here between many different time periods.";

				strText = strText + "<br><br>" +
					"So go ahead and come visit our community!  There are many neat areas available to anyone who takes out a Free Membership.  Most importantly you can search for and meet people who share the same passion for Classic Cars, Muscle Cars and Hot Rods.  If you like what you see, feel free to use the coupon code in this email.  It's worth $20 off the yearly subscription to the Valuation Guide!";


					// Same trailing break as in the other branches, which keeps the spacing before
					// the coupon line the same for every program.
					strText= strText + "<br><br>";
				}

				//3  Dealer Program
				if(Request.QueryString["e"]=="3")
				{				
					strTitle="www.ObroTix.com - Dealer Program";
					strHead="HIGHLIGHTING OUR DEALER PROGRAM";
					lblBrief.Text = "Please fill out the below information to send an email highlighting <b>ObroTix.com's Dealer Program</b>. Then enter your personalized message in <b>'Your Message:</b> text box.   The name you entered in the <b>Your Name:</b> text box and the auto generated coupon code that corresponds to your username will automatically be inserted into the message.  ";
					lblBrief.Text=lblBrief.Text + "<br><br>So think of any Classic Car Dealers that you know that might be interested in not only showing off their inventory, but also deciding what the best vehicles to bring in to sell are.  We'll take care of the rest!";

					strText="<br><br> If you haven't had a chance yet to check out www.ObroTix.com, you should!" +
						"   They are a community website for anyone who loves Classic Cars, Muscle Cars, or Hot Rods.   Outside of being able to meet other auto enthusiasts, one of the areas you should check out is their Dealer Program.   Just check out the DEALER section and the Top 10 Reasons To Sign Up Today link.   It is pretty easy to see what they do is a unique way of helping you get more exposure for your inventory and helping you figure out what are the hottest cars that you should be looking to bring in.";
					strText = strText + "<br><br>" +
					" So take a look and if you’re interested in trying out a month completely risk free, go ahead and use the referral code in this email.  It is fast, easy, and very effective!";
					strText = strText + "<br><br>" +
					" Oh I almost forgot.   They are now including Platinum Access to their Historical Valuation guide for new dealers as they sign up.  Your Platinum Access includes the last 5 years of specially licensed historical data on over 15,000 vehicles from Black Book USA.  This tool, which is updated 6 times a year, allows you to create an inventory valuation portfolio of up to 200 vehicles and see not only what they are worth today," +
					" but graphically see how much they have been going up in value over the last 5 years!" +
						"    Think about how much faster you will sell a vehicle when you print out a report to show a prospective customer that says it has gone up in value over the last 1 to 5 years!!";
					strText = strText + "<br><br>" +
						" You can also see what have been the 50 fastest appreciating vehicles between any time periods of the last 5 years.  There isn't a better way out there to see what the hottest appreciating cars are, and which ones you want to bring into your inventory to sell FAST!";


					strText= strText + "<br><br>";
				}

				//4  Car Clubs
				if(Request.QueryString["e"]=="4")
				{				
					strTitle="www.ObroTix.com - Car Club Member Invite";
					strHead="INVITING OTHER MEMBERS OF YOUR CAR CLUB TO JOIN US!";
					lblBrief.Text = "Please fill out the below information to send an email highlighting <b>ObroTix.com's</b> membership and Car Clubs. Then enter your personalized message in <b>'Your Message:</b> text box.   The name you entered in the <b>Your Name:</b> text box and the auto generated coupon code that corresponds to your username will automatically be inserted into the message.";
					lblBrief.Text=lblBrief.Text + "<br><br>So think of anyone that you know that might be interested in selling a vehicle and we'll take care of the rest!";

					// Branch "4" follows the same pattern: an opening paragraph plus one appended
					// paragraph, then a closing break.
					strText="<br><br>" +
						" Hey... I came across this website called www.ObroTix.com.   It is an Online Community of Auto Enthusiasts.  They have a pretty cool member area where you can meet other people who love Classic Cars, Muscle Cars, or Hot Rods.  You can also list a vehicle or part in their listing guide or subscribe to their Historical Valuation Guide.   The Coupon Code in this email gets you $20.00 off either area!" ;
					strText = strText + "<br><br>" +
					" The best part about www.ObroTix.com for us is they allow all members to associate their membership to any of the 4,000 Car Clubs in their database.   You can then see all the associated Car Club members in the community on each Car Club’s page.  All a person has to do is pick their Car Club during the sign up process and they are associated.  It's a great way to show support for our Car Club if you take a few minutes to sign up today!";

					strText= strText + "<br><br>";
				}



			}//end if-querystring check


		}//end setText

		/// <summary>
		/// Sends the email only when all validators pass and "e" is present. strText was already
		/// rebuilt by Page_Load, which runs before this click event on the same postback.
		/// </summary>
		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Page.IsValid reflects the required-field and regular-expression validators on the
			// sender and recipient inputs.
			if(Page.IsValid && Request.QueryString["e"] != null)
			{
				string strFromName="";
				string strFromEmail="";
				string mailBody="";
				string mailSubject="";
				// The sender address and name come straight from the text boxes, which may have
				// been prefilled from the member record and then edited.
				strFromEmail=txtYourEmail.Text;
				strFromName=txtYourName.Text;

				mailBody="<html><head><title>www.ObroTix.com</title></head><body>";
				
				
				// The recipient name and the personal message are HTML-encoded before being placed
				// into the HTML body. For example, a message of "a<b" becomes "a&lt;b".
				mailBody=mailBody+ "<br>Dear  " + HttpUtility.HtmlEncode(txtToName.Text.ToString()) + ",<br><BR>\t<p>"+HttpUtility.HtmlEncode(txtMessage.Text.ToString())+"</p>";

				//1	 Ads Program
				if(Request.QueryString["e"]=="1")
				{
					mailSubject="Heritage Motor Hub :: Ads Program";
					// Each program value maps to its own subject line; the body gets the same
					// strText in every branch. A value outside "1" to "4" leaves the subject empty
					// and adds no example text.
					mailBody=mailBody + strText;
				}

				//2  Historical Valuation Guide
				if(Request.QueryString["e"]=="2")
				{
					mailSubject="Heritage Motor Hub :: About Historical Valuation Guide";
					mailBody=mailBody + strText;
				}

				//4  Car Clubs
				if(Request.QueryString["e"]=="4")
				{
					mailSubject="Heritage Motor Hub :: Car Clubs";
					mailBody=mailBody + strText;
				}

				//3  Dealer Program
				if(Request.QueryString["e"]=="3")
				{
					mailSubject="Heritage Motor Hub :: Dealer Program";
					mailBody=mailBody + strText;
				}

				// Appends the coupon code that was loaded into lblCouponCode on the first request.
				// If the visitor was not logged in, the label keeps whatever text the markup gives
				// it.
				mailBody=mailBody + "<BR><BR><font class='text14t'>Auto Generated Coupon Code: " + lblCouponCode.Text + "</font>";

				// Closes the body with a sign-off that uses the sender's name, then closes the
				// html element.
				mailBody=mailBody + "<BR><BR><font class='text14t'>Thank You</font><BR><font class='text14t'>" + strFromName + "</font><BR></body></html>";	


				// clsGeneral performs the actual delivery; the addresses, subject and HTML body
				// are passed in that order.
				clsGeneral ClsGeneral=new clsGeneral();

				// A return value of 0 is treated as success. Any other value sends control to the
				// else branch, which reads the helper's VcErrorMsg.
				if(ClsGeneral.SendMail(strFromEmail,txtEmailTo.Text.Trim(),mailSubject,mailBody)==0)
				{
					ClsGeneral=null;
					// After a successful send, the recipient and message fields are cleared, but
					// the sender fields stay filled so another email can be sent quickly.
					lblMessage.Text="Mail sent successfully";
					txtEmailTo.Text="";
					txtToName.Text="";
					txtMessage.Text="";
				}
				else
				{
					// Shows the helper's error text in place of the success message; the form
					// inputs are left as typed so the user can retry.
					lblMessage.Text=ClsGeneral.VcErrorMsg;
					ClsGeneral=null;
				}
			}//end if-page valid
		}//end btn_submit

		/// <summary>
		/// Runs on every request. The redirect and the member prefill happen only on the first GET,
		/// but fnSetText runs on every request so that strText is available to the submit handler
		/// on postback.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if(!Page.IsPostBack)
			{
				// A member whose mid cookie is non-empty and whose intPlanType cookie equals "5"
				// is sent to the trial thank-you page. Response.Redirect with a single argument
				// ends the response, so nothing after it runs for that request.
				if(Page.Request.Cookies["mid"]!=null && Page.Request.Cookies["mid"].Value.Length>0 && Page.Request.Cookies["intPlanType"] != null && Page.Request.Cookies["intPlanType"].Value=="5")
					Response.Redirect("thankyou.aspx?type=trial");

				//If member is logged in, put up there personal contact information
				if(Request.QueryString["e"] != null && Request.Cookies["mid"] != null && Request.Cookies["mid"].Value.Length>0)
				{
					clsMember ClsMember=new clsMember();
					// The mid cookie must hold an integer; Convert.ToInt32 throws on a non-numeric
					// value.
					ClsMember.IntMemberId=Convert.ToInt32(Request.Cookies["mid"].Value);
					// MemberDeatails returns an open reader. It must be closed, and the member's
					// connection released through dbclose, after reading.
					SqlDataReader dr=ClsMember.MemberDeatails();

					// Each row overwrites the fields, so if more than one row comes back, the last
					// row's values win.
					while(dr.Read())
					{
						if(dr["vcEmail"]!=DBNull.Value)
							txtYourEmail.Text=(string)dr["vcEmail"];
						if(dr["vcFirstName"]!=DBNull.Value)
							txtYourName.Text=(string)dr["vcFirstName"];
						// The last name is appended with a space to whatever the name box holds.
						// With no first name, the result is the existing text plus " " and the
						// last name.
						if(dr["vcLastName"]!=DBNull.Value)
							txtYourName.Text=txtYourName.Text + " " + (string)dr["vcLastName"];
						if(dr["vcUsername"]!=DBNull.Value)
							lblCouponCode.Text=(string)dr["vcUsername"];
					}
					// The reader is closed before dbclose, which ends this member's use of the
					// database connection.
					dr.Close();
					ClsMember.dbclose();
					ClsMember=null;
				}//end if-querystring check

			}//end if-not postback


			//Set Header, Title, and corresponding text based on Email Example Selected
			fnSetText();



		}//end page_load
	}
}
