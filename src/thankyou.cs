/*
 * Builds a confirmation or notice page whose content depends on the "type" query-string value. On
 * the first request, Page_Load compares that value against a fixed set of codes; each matching
 * branch fills lblMessage with HTML and sets the header image, the member or dealer top bar, and
 * sometimes the page heading and title. fnSetText is called after some branches to set strTitle
 * and strHead. AddFriend and the "DRP" branch are the only paths that call data objects, reading
 * ids and credentials from cookies and session state. The "sesexp" path clears the login cookies,
 * signs the user out and redirects back with type=exp.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Web.Security;
namespace Classic
{
	/// <summary>
	/// Summary description for thankyou.
	/// </summary>
	public class thankyou : System.Web.UI.Page
	{
		/// <summary>
		/// Page heading text. It stays empty unless a branch or fnSetText assigns it. It is public,
		/// so it can be read outside this class.
		/// </summary>
		public string strHead="";
		/// <summary>
		/// Page title. It starts at the site default and is replaced by fnSetText or by branches
		/// that set it directly.
		/// </summary>
		public string strTitle="www.vintagecarhub.example"; 
		protected System.Web.UI.WebControls.Image imgThanks;
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Panel pnlGrey;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Label lblMisc;
		/// <summary>
		/// The member and dealer top bars. Branches that depend on the "cUserType" cookie show one
		/// and hide the other. Branches that set neither leave both at the visibility given in
		/// markup.
		/// </summary>
		protected toppart_members toppart_members1;
		protected toppart_dealers toppart_dealers1; 
		/// <summary>
		/// Sets the title, and sometimes the heading, for a type code. It is called at the end of a
		/// branch, after lblMessage is built. For "addFriend", "ccl" and "memailsent" it hides
		/// imgThanks, which overrides any ImageUrl the branch set earlier. For "submitclub" and
		/// "csc" only the title changes, so strHead keeps its current value.
		/// </summary>
		private void fnSetText(string strtype)
		{
			if(strtype=="addFriend")
			{                  
                strTitle="www.vintagecarhub.example - Add A Friend";
                strHead="ADD A FRIEND";
				imgThanks.Visible=false;
			}
			else if (strtype=="submitclub")
			{
                strTitle = "www.vintagecarhub.example - Welcome to Vintage Car Hub!";
            }
			else if(strtype=="ccl")
			{
                strTitle = "www.vintagecarhub.example - Contact Car Club";
                strHead="CONTACT CAR CLUB";
				imgThanks.Visible=false;
			}
			else if(strtype=="memailsent")
			{
                strTitle = "www.vintagecarhub.example - Contact Member";
                strHead="CONTACT MEMBER";
				imgThanks.Visible=false;
			}
			 else if(strtype=="csc")
			{
                strTitle = "www.vintagecarhub.example - Contact Seller";
            }
			else
			{
				strTitle="www.vintagecarhub.example";
			}
		}
		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent wires Page_Load to the Load event. It must run before base.OnInit so
		/// the handler is attached before the page raises Load.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		/// <summary>
		/// Adds the profile held in Session["FriendID"] to the friends of the user whose id is in
		/// the "mid" cookie. The outcome is reported through lblMessage. The caller checks that
		/// Session["FriendID"] is not null. The "mid" cookie is not checked here.
		/// </summary>
		public void AddFriend()
		{
			Classic.clsClubCategory cls=new Classic.clsClubCategory();
			// Both ids go through Convert.ToInt32, so a cookie or session value that is not a
			// number throws FormatException before any insert is attempted.
			cls.IntMyid=System.Convert.ToInt32(Request.Cookies["mid"].Value);
			cls.IntFriendid=System.Convert.ToInt32(Session["FriendID"].ToString());
			// A return value of 0 means the call completed. IntSuccess then separates a new friend
			// (1) from one that was already in the list (any other value). A nonzero return shows
			// VcErrorMsg instead.
			if(cls.FriendsInsert()==0)
			{		
				if(cls.IntSuccess==1)
				{
					imgThanks.ImageUrl="images/head_thankyou.gif";
					lblMessage.Text="The Profile Has been Added to Your Friends List";
					lblMessage.Text=lblMessage.Text + "<br><a class='linkblackbu' href='community.aspx'><img src='images/buttons/back.gif' width='194' height='23' border='0'></a>";
				}
				else
				{
					imgThanks.ImageUrl="images/head_thankyou.gif";
					lblMessage.Text="This Profile is Already been Added To Your Friends List";
					lblMessage.Text=lblMessage.Text + "<br><a class='linkblackbu' href='community.aspx'><img src='images/buttons/back.gif' width='194' height='23' border='0'></a>";
				}
			}
			else
			{
				// On this path imgThanks keeps whatever image it already had, because only the
				// success paths set ImageUrl.
				lblMessage.Text =cls.VcErrorMsg;
			}
			// dbclose runs after every outcome of the if/else, so the object is closed whether the
			// insert succeeded or failed.
			cls.dbclose();
			cls=null;
		}

		/// <summary>
		/// Runs every branch whose code matches Request.QueryString["type"]. The checks are
		/// separate if statements, not else-if. Because the codes are distinct strings, only one
		/// message branch matches a given request. The exception is "FriendAdd", which also
		/// requires Session["FriendID"].
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// On a postback nothing is rebuilt; the controls keep the state restored from the
			// earlier render.
			if (!Page.IsPostBack)
			{
				// This exact comparison sits before the null guard. String == does not throw on
				// null, so a request with no type reaches the return below.
				if(Request.QueryString["type"]=="sesexp")
				{
					// Clears any cookies already queued for this response. The four login cookies
					// are then re-added with null values, so the browser receives emptied copies
					// of each one.
					Response.Cookies.Clear();
					// Setting Expires to 0 marks the response as already expired, so caches are
					// not meant to keep this sign-out response.
					Response.Expires=0;
					Response.Cookies["mid"].Value=null;
					Response.Cookies["cUserType"].Value=null;
					Response.Cookies["Username"].Value=null;
					Response.Cookies["intPlanType"].Value=null;
					// Removes the forms-authentication ticket as well as the site's own cookies.
					// Session["msg"] records the sign-out for later requests.
					FormsAuthentication.SignOut();
					Session["msg"]="SignOut";
					// Response.Redirect with one argument ends the current response, so no later
					// branch runs. The next request arrives with type=exp and takes that branch
					// instead.
					Response.Redirect("thankyou.aspx?type=exp");
				}
				// Every later check calls methods on the type value, so a request without it stops
				// here and shows the page's markup defaults.
				if(Request.QueryString["type"]==null)
					return;
				// Catches any type that contains "sesexp" but is not equal to it. For example,
				// "sesexp2" is handled the same way as the exact match above.
				if(Request.QueryString["type"].IndexOf("sesexp")>=0)
				{
					Response.Cookies.Clear();
					Response.Expires=0;
					Response.Cookies["mid"].Value=null;
					Response.Cookies["cUserType"].Value=null;
					Response.Cookies["Username"].Value=null;
					Response.Cookies["intPlanType"].Value=null;
					FormsAuthentication.SignOut();
					Session["msg"]="SignOut";
					Response.Redirect("thankyou.aspx?type=exp");
				}
				// This is where the sign-out redirect lands. It hides lblMisc and shows the
				// inactivity message.
				if(Request.QueryString["type"]=="exp")
				{
					lblMisc.Visible=false;
					imgThanks.ImageUrl="images/head_thankyou.gif";
					lblMessage.Text="<p align=center><B> We are sorry but we ran into an error while processing your last request.<br><br> This is usually due to a period of inactivity while you were logged in.<br> Just log back in and you should be all set.";
				}
				// Confirmation after a message is sent to a seller. The message-center link added
				// depends on whether the "cUserType" cookie says "member" or "dealer". Any other
				// value adds no link.
				if(Request.QueryString["type"].ToString()=="csc")
				{
					lblMisc.Visible=false;
					imgThanks.ImageUrl="images/head_contact_seller.gif";
					lblMessage.Text="<b>Your message has been sent successfully!</b>";
					// This reads the "cUserType" cookie's Value without checking that the cookie
					// exists.
					if(Request.Cookies["cUserType"].Value == "member")
						lblMessage.Text=lblMessage.Text + "<p align='left'>Come back often and check your <a class='linkbluebu' href='members_my_messagecenter.aspx'>MESSAGE CENTER</a> in your <a class='linkbluebu' href='members.aspx?goto=nt'>MY VINTAGE CAR HUB CONSOLE</a> for this seller's response to your message.</p>";                    
					if(Request.Cookies["cUserType"].Value == "dealer")
						lblMessage.Text=lblMessage.Text + "<p align='left'>Come back often and check your <a class='linkbluebu' href='dealers_my_messagecenter.aspx'>MESSAGE CENTER</a> in your <a class='linkbluebu' href='members.aspx?goto=nt'>MY VINTAGE CAR HUB CONSOLE</a> for this seller's response to your message.</p>";
					lblMessage.Text=lblMessage.Text + "<br><br>";
					// When an "aid" is given, the back button returns to that listing's detail
					// page. Otherwise both buttons lead to default.aspx.
					if(Request.QueryString["aid"] != null)
					{
						// The aid is URL-encoded first and then HTML-attribute-encoded, so it
						// cannot end the quoted href. For example, "5'x" becomes "5%27x", which
						// stays inside the quotes.
						lblMessage.Text=lblMessage.Text + "<a class='linkblackbu' href='search_results_details.aspx?aid=" + HttpUtility.HtmlAttributeEncode(HttpUtility.UrlEncode(Request.QueryString["aid"])) + "'><img src='images/buttons/back.gif' border='0' alt='Back to details'></a>";
						lblMessage.Text=lblMessage.Text + " <a class='linkbluebu' href='default.aspx'><img src='images/buttons/return_to_home_page.gif' width='194' height='23' border='0'></a>";
					}
					else
					{
						lblMessage.Text=lblMessage.Text + "<a class='linkblackbu' href='default.aspx'><img src='images/buttons/back.gif' border='0'></a> &nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
						lblMessage.Text=lblMessage.Text + " <a class='linkbluebu' href='default.aspx'><img src='images/buttons/return_to_home_page.gif' width='194' height='23' border='0'></a>";
					}
					// This call comes last, so the title it sets is final for this request.
					fnSetText("csc");
				}
				
				// Confirmation after a password request. The back link steps two entries back in
				// browser history.
				if(Request.QueryString["type"].ToString()=="fp")
				{
					imgThanks.ImageUrl="images/head_forgot_password.gif";
					lblMessage.Text="<b>You will receive an email with your login information shortly. </b>";
					lblMessage.Text=lblMessage.Text + "<br><br>";
					lblMessage.Text=lblMessage.Text + "<a class='linkblackbu' href='javascript:history.go(-2);'><img src='images/buttons/back.gif' border='0'></a> &nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
					lblMessage.Text=lblMessage.Text + " <a class='linkbluebu' href='default.aspx'><img src='images/buttons/return_to_home_page.gif' width='194' height='23' border='0'></a>";
				}
				// Welcome text shown after a car club is submitted. It is built from several
				// concatenated HTML fragments, and fnSetText then sets only the title.
				if(Request.QueryString["type"].ToString()=="submitclub")
				{
					imgThanks.ImageUrl="images/submit_car_cllubs.gif";
					lblMessage.Text="<span style='align:left'><b>Congratulations and welcome to the Vintage Car Hub Community!</b></span>";
					lblMessage.Text=lblMessage.Text + "<p align='left'><b>We have accepted your submission of your Car Club!   Now to best generate interest around your CAR CLUB, there are 4 easy steps to follow from here:</b></p>";
					string strSubmit = "<p align='left'>1.  Tell all your club members about your new listing in the Vintage Car Hub Community.  Invite them to join our community and show support for your Car Club by affiliating their <a class='linkbluebu' href='members_registration.aspx'>FREE MEMBERSHIP</a> to your club.  ";
					strSubmit=strSubmit+ "<br>2.  Link back to <a class='linkbluebu' href='home.aspx'>www.vintagecarhub.example</a> from your website.   Community wide support by linking back to us helps our efforts at growing our Community!  This ultimately helps to bring in more auto enthusiasts that are looking to meet other enthusiasts like the ones in your club!<br>3.  Check out the <a class='linkbluebu' href='tell_a_friend.aspx'>Vintage Car Hub Club Fundraiser/Referral</a> program.  It is a great way to raise money for your club or favorite charity.<br>4.  <a class='linkbluebu' href='contact_us.aspx'>Contact us</a> for a great article about our Community that your can put in your Newsletter or Email to your members.</p>";
					lblMessage.Text=lblMessage.Text + strSubmit;
					lblMessage.Text=lblMessage.Text + "<br><b>We look forward to seeing you and your members in and around our Community!</b>";
					lblMessage.Text=lblMessage.Text + " <br><br><a class='linkbluebu' href='car_clubs.aspx'><img src='images/buttons/back.gif' border='0'></a> &nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
					lblMessage.Text=lblMessage.Text + " <a class='linkbluebu' href='home.aspx'><img src='images/buttons/return_to_home_page.gif' width='194' height='23' border='0'></a>";
					fnSetText("submitclub");					
				}
				// This branch and several after it set strHead and strTitle directly instead of
				// calling fnSetText.
				if(Request.QueryString["type"].ToString()=="NewsSignup")
				{
					imgThanks.Visible=false;
					strHead="NEWSLETTER SIGN-UP";
                    strTitle = "www.vintagecarhub.example - Newsletter Sign Up";
					lblMessage.Text="<b>Thank you for subscribing to Vintage Car Hub Newsletter.</b>";
					lblMessage.Text=lblMessage.Text + "<br><br>Watch your in box for our latest upcoming issue!";
					lblMessage.Text=lblMessage.Text + " <br><br><a class='linkbluebu' href='javascript:history.go(-2);'><img src='images/buttons/back.gif' border='0'></a> &nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
					lblMessage.Text=lblMessage.Text + " <a class='linkbluebu' href='default.aspx'><img src='images/buttons/return_to_home_page.gif' width='194' height='23' border='0'></a>";
				}
				// Hides the header image and shows a contact prompt. The back link steps one entry
				// back in history.
				if(Request.QueryString["type"].ToString()=="trial")
				{
					imgThanks.Visible=false;
					strHead="TRIAL DEALER";
                    strTitle = "www.vintagecarhub.example - Trial Dealer";
					lblMessage.Text="<b>Please contact us to get access.</b>";
					lblMessage.Text=lblMessage.Text + " <br><br><a class='linkbluebu' href='javascript:history.go(-1);'><img src='images/buttons/back.gif' border='0'></a> &nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
					lblMessage.Text=lblMessage.Text + " <a class='linkbluebu' href='default.aspx'><img src='images/buttons/return_to_home_page.gif' width='194' height='23' border='0'></a>";
				}
				// The confirmation links to members_my_valuation_guide.aspx twice and has no back
				// button.
				if(Request.QueryString["type"].ToString()=="hvtsub")
				{
					imgThanks.Visible=false;
					strHead="HISTORICAL VALUATION GUIDE";
                    strTitle = "www.vintagecarhub.example - Historical Valuation Guide";
					lblMessage.Text="<b>Thank you for subscribing to the Vintage Car Hub Historical Valuation Guide!";
					lblMessage.Text=lblMessage.Text + "<br><br>You may now access your guide in your <a class='linkbluebu' href='members_my_valuation_guide.aspx'>Member Console</a> under the <a class='linkbluebu' href='members_my_valuation_guide.aspx'>My Valuation Guide</a> Tab!</b>";
					lblMessage.Text=lblMessage.Text + " <br><br>";
					lblMessage.Text=lblMessage.Text + " <a class='linkbluebu' href='default.aspx'><img src='images/buttons/return_to_home_page.gif' width='194' height='23' border='0'></a>";
				}
				// The header image is hidden and strHead stays empty, so only the message and the
				// two buttons show.
				if(Request.QueryString["type"].ToString()=="Invite")
				{
					imgThanks.Visible=false;
					lblMessage.Text="<b>Thank You for Inviting Your Friend. </b>";
					lblMessage.Text=lblMessage.Text + "<br><br>";
					lblMessage.Text=lblMessage.Text + " <br><br><a class='linkbluebu' href='javascript:history.go(-2);'><img src='images/buttons/back.gif' border='0'></a> &nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
					lblMessage.Text=lblMessage.Text + " <a class='linkbluebu' href='default.aspx'><img src='images/buttons/return_to_home_page.gif' width='194' height='23' border='0'></a>";
				}
				if(Request.QueryString["type"].ToString()=="Contact")
				{
					imgThanks.Visible=false;
					strHead="CONTACTING VINTAGE CAR HUB";
                    strTitle = "www.vintagecarhub.example - Contacting Us";
					lblMessage.Text="<b>Thank you for contacting us via our online form.   All inquires will be responded to either same day or next business day! </b>";
					lblMessage.Text=lblMessage.Text + "<br><br>";
					lblMessage.Text=lblMessage.Text + " <br><br><a class='linkbluebu' href='javascript:history.go(-2);'><img src='images/buttons/back.gif' border='0'></a> &nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
					lblMessage.Text=lblMessage.Text + " <a class='linkbluebu' href='default.aspx'><img src='images/buttons/return_to_home_page.gif' width='194' height='23' border='0'></a>";
				}
				// This branch and "error" below show a short message with only the home-page
				// button.
				if(Request.QueryString["type"].ToString()=="BugInsert")
				{
					imgThanks.Visible=false;
					lblMessage.Text="<b>We will fix the bug on site as soon as possible.</b>";
					lblMessage.Text=lblMessage.Text + "<br><br>";
					lblMessage.Text=lblMessage.Text + " <a class='linkbluebu' href='default.aspx'><img src='images/buttons/return_to_home_page.gif' width='194' height='23' border='0'></a>";
				}
				if(Request.QueryString["type"].ToString()=="error")
				{
					imgThanks.Visible=false;
					lblMessage.Text="<b>Website under construction. </b>";
					lblMessage.Text=lblMessage.Text + "<br><br>";
					lblMessage.Text=lblMessage.Text + " <a class='linkbluebu' href='default.aspx'><img src='images/buttons/return_to_home_page.gif' width='194' height='23' border='0'></a>";
				}
				//Member Registration
				if(Request.QueryString["type"].ToString()=="MR")
				{
					// Clears the "regMid" session value left from registration, so it is not
					// reused on later requests.
					if(Session["regMid"]!=null)
						Session["regMid"]=null;
					imgThanks.Visible=false;
					strHead="WELCOME TO THE VINTAGE CAR HUB COMMUNITY!";
                    strTitle = "www.vintagecarhub.example - Welcome to the Vintage Car Hub Community!";
					lblMessage.Text="<br><b>Your Membership has been accepted.  You can log on at anytime using your Username and Password!</b>";
				}
				//Member User Registration
				if(Request.QueryString["type"].ToString()=="MUR")
				{
					imgThanks.ImageUrl="images/hd_my_obrotix.gif";
					toppart_dealers1.Visible=false;
					toppart_members1.Visible=true;
					lblMessage.Text="<b>Your membership profile has been updated successfully.</b>";
					lblMessage.Text=lblMessage.Text + "<br>";
					lblMessage.Text=lblMessage.Text + " <a class='linkbluebu' href='default.aspx'><img src='images/buttons/return_to_home_page.gif' width='194' height='23' border='0'></a>";
				}
				//Unauthorized
				if(Request.QueryString["type"].ToString()=="ua")
				{
					imgThanks.Visible=false;
					toppart_dealers1.Visible=false;
					toppart_members1.Visible=true;
					lblMessage.Text="<b>You are not the authorized person to edit this ad. </b>";
					lblMessage.Text=lblMessage.Text + "<br><br>";
					lblMessage.Text=lblMessage.Text + " <a class='linkbluebu' href='default.aspx'><img src='images/buttons/return_to_home_page.gif' width='194' height='23' border='0'></a>";
				}
				//renew
				if(Request.QueryString["type"].ToString()=="renew")
				{
					// Both cookie checks are independent ifs. A value other than "member" or
					// "dealer" leaves both top bars as they were.
					if (Request.Cookies["cUserType"].Value == "member")
					{
						toppart_dealers1.Visible=false;
						toppart_members1.Visible=true;
					}
					if (Request.Cookies["cUserType"].Value == "dealer")
					{
						toppart_dealers1.Visible=true;
						toppart_members1.Visible=false;
					}                     						
					imgThanks.Visible=false;					
					lblMessage.Text="<b>Ad has been successfully renewed. </b>";
					lblMessage.Text=lblMessage.Text + "<br><br>";
					lblMessage.Text=lblMessage.Text + " <a class='linkbluebu' href='default.aspx'><img src='images/buttons/return_to_home_page.gif' width='194' height='23' border='0'></a>";
				}

				//Edit Photos information
				if(Request.QueryString["type"].ToString()=="editphotos")
				{
					if (Request.Cookies["cUserType"].Value == "member")
					{
						imgThanks.ImageUrl="images/hd_my_obrotix.gif";
						toppart_dealers1.Visible=false;
						toppart_members1.Visible=true;
					}

					if (Request.Cookies["cUserType"].Value == "dealer")
					{
						imgThanks.ImageUrl="images/head_my_classic.gif";
						toppart_dealers1.Visible=true;
						toppart_members1.Visible=false;
					}					
					lblMessage.Text="<b>Your vehicle information has been updated successfully.</b>";
					lblMessage.Text=lblMessage.Text + "<br><br>";
					lblMessage.Text=lblMessage.Text + " <a class='linkbluebu' href='default.aspx'><img src='images/buttons/return_to_home_page.gif' width='194' height='23' border='0'></a>";
				}
				//Add an event
				if(Request.QueryString["type"].ToString()=="addEvent")
				{
					// Both top bars are hidden, and imgThanks is explicitly made visible, before
					// the event-calendar back button is added.
					toppart_dealers1.Visible=false;
					toppart_members1.Visible=false;
					imgThanks.ImageUrl="images/head_submit_event.gif";
					imgThanks.Visible=true;
					lblMessage.Text="<b>Your \tevent has been submitted successfully..</b>";
					lblMessage.Text=lblMessage.Text + "<br><br>";
					lblMessage.Text=lblMessage.Text + "<a href='events_calendar.aspx'><img border='0' src='images/buttons/back_to_events_calendar.gif' alt='Back to Events Calendar' width='219' height='23'></a>";
				}
				//DealerMembership
				if(Request.QueryString["type"].ToString()=="DRP")
				{
					// When the registration credentials are still in session, this branch logs the
					// new dealer in directly. Without them, it shows the welcome text in the else
					// branch.
					if(Session["regMUserName"]!=null && Session["regMPassword"]!=null)
					{
						clsMember clsMember=new clsMember();
						clsMember.VcUsername=Session["regMUserName"].ToString();
						clsMember.VcPassword=Session["regMPassword"].ToString();
						// The client address and the session id go to MemberLogin together with
						// the username and password.
						clsMember.VcIP=Request.ServerVariables["REMOTE_ADDR"];
						clsMember.VcSession=Session.SessionID.ToString();
						// MemberLogin returns 0 when the call itself completed. IntSuccess == 1
						// then means the login was accepted, and any other value means
						// registration is incomplete.
						if (clsMember.MemberLogin() == 0)
						{
							if (clsMember.IntSuccess == 1)
							{
								// These are the same four cookies the "sesexp" path clears. Here
								// they are set from the login result so later pages see the user
								// as logged in.
								Response.Cookies["mid"].Value = clsMember.IntMemberId.ToString();
								Response.Cookies["cUserType"].Value = clsMember.CUserType.Trim();
								Response.Cookies["Username"].Value=Session["regMUserName"].ToString();
								Response.Cookies["intPlanType"].Value=System.Convert.ToString(clsMember.IntPlantype);
								string user=Session["regMUserName"].ToString();
								// The username is copied to a local variable first. Then both
								// session credentials are cleared before the redirect, so they are
								// not kept after this request.
								Session["regMUserName"]=null;
								Session["regMPassword"]=null;
								// The second argument is false, so the authentication cookie is
								// not persistent and lasts only for the browser session.
								FormsAuthentication.RedirectFromLoginPage(user,false);
							}
							else
							{
								imgThanks.Visible=false;
								lblMessage.Text="Registration process not completed.";
							}
						}
						else
						{
							imgThanks.Visible=false;
							lblMessage.Text="Invalid Username and Password";
						}
					}
					else
					{
						// The session held no credentials, for example because they were already
						// used, so the page shows a static acceptance message.
						imgThanks.Visible=false;
						strHead="DEALER MEMBERSHIP ACCEPTED";
                        strTitle = "www.vintagecarhub.example - Dealer Membership Accepted!";
						lblMessage.Text="<b> Welcome to the Vintage Car Hub!  Your membership has been accepted! </b>";
						lblMessage.Text=lblMessage.Text + "<br><br>";
						lblMessage.Text=lblMessage.Text + "<p align='left'>When you log on www.vintagecarhub.example you will taken to your 'OUR ADS' section of your Dealer Console.  If you ever need any assistance with any of the areas of our community, don't hesitate to contact us!</p>"; 
						lblMessage.Text=lblMessage.Text + " <a class='linkbluebu' href='default.aspx'><img src='images/buttons/return_to_home_page.gif' width='194' height='23' border='0'></a>";
					}
				}
				//Dealer User Registration
				if(Request.QueryString["type"].ToString()=="DUR")
				{
					// This branch and "DUP" show the dealer top bar and the dealer header image
					// whatever the cookie says.
					imgThanks.ImageUrl="images/head_my_classic.gif";
					toppart_dealers1.Visible=true;
					toppart_members1.Visible=false;
					lblMessage.Text="<b>Your membership profile has been updated successfully.</b>";
					lblMessage.Text=lblMessage.Text + "<br><br>";
					lblMessage.Text=lblMessage.Text + " <a class='linkbluebu' href='default.aspx'><img src='images/buttons/return_to_home_page.gif' width='194' height='23' border='0'></a>";
				}
				if(Request.QueryString["type"].ToString()=="DUP")
				{
					imgThanks.ImageUrl="images/head_my_classic.gif";
					toppart_dealers1.Visible=true;
					toppart_members1.Visible=false;
					lblMessage.Text="<b>Your membership plan has been updated successfully.</b>";
					lblMessage.Text=lblMessage.Text + "<br><br>";
					lblMessage.Text=lblMessage.Text + " <a class='linkbluebu' href='default.aspx'><img src='images/buttons/return_to_home_page.gif' width='194' height='23' border='0'></a>";
				}
				// Only this branch and "DUV" show pnlGrey and fill lblTitle. "DV" adds no
				// navigation button.
				if(Request.QueryString["type"].ToString()=="DV")
				{
					imgThanks.ImageUrl="images/head_my_classic.gif";
					toppart_dealers1.Visible=true;
					toppart_members1.Visible=false;
					pnlGrey.Visible=true;
					lblTitle.Text="Add Vehicle to Inventory";
					lblMessage.Text="<b>Your vehicle information has been added to your inventory list successfully.</b>";
				}
				if(Request.QueryString["type"].ToString()=="DUV")
				{
					imgThanks.ImageUrl="images/head_my_classic.gif";
					toppart_dealers1.Visible=true;
					toppart_members1.Visible=false;
					pnlGrey.Visible=true;
					lblTitle.Text="Edit Vehicle Details";
					lblMessage.Text="<b>Your vehicle information has been updated successfully. </b><br><br>";
					lblMessage.Text=lblMessage.Text + " <a class='linkbluebu' href='default.aspx'><img src='images/buttons/return_to_home_page.gif' width='194' height='23' border='0'></a>";
				}

				//Car Club Submit
				if(Request.QueryString["type"].ToString()=="\t")
				{
					imgThanks.ImageUrl="images/head_thankyou.gif";
					lblMessage.Text="Your Club Details Have Been Submitted Successfully";
					lblMessage.Text=lblMessage.Text + "<br><a class='linkblackbu' href='car_clubs.aspx'><img src='images/buttons/back.gif' border='0'></a>";
				}
				// This branch follows the "csc" pattern, with "member's" replacing "seller's" in
				// the text. It ends with fnSetText("memailsent"), which hides the header image set
				// at the top of the branch.
				if(Request.QueryString["type"].ToString()=="memailsent")
				{
					imgThanks.ImageUrl="images/head_thankyou.gif";
					lblMessage.Text="<b>Your message has been sent successfully!</b>";
					if(Request.Cookies["cUserType"].Value == "member")
						lblMessage.Text=lblMessage.Text + "<p align='left'>Come back often and check your <a class='linkbluebu' href='members_my_messagecenter.aspx'>MESSAGE CENTER</a> in your <a class='linkbluebu' href='members.aspx?goto=nt'>MY VINTAGE CAR HUB CONSOLE</a> for this member's response to your message.</p>";
					if(Request.Cookies["cUserType"].Value == "dealer")
						lblMessage.Text=lblMessage.Text + "<p align='left'>Come back often and check your <a class='linkbluebu' href='dealers_my_messagecenter.aspx'>MESSAGE CENTER</a> in your <a class='linkbluebu' href='members.aspx?goto=nt'>MY VINTAGE CAR HUB CONSOLE</a> for this member's response to your message.</p>";
					lblMessage.Text=lblMessage.Text + " <br><br><a class='linkblackbu' href='javascript:history.go(-2);'><img src='images/buttons/back.gif' border='0'></a> &nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
					lblMessage.Text=lblMessage.Text + " <a class='linkblackbu' href='default.aspx'><img src='images/buttons/return_to_home_page.gif' width='194' height='23' border='0'></a>";
					fnSetText("memailsent");
				}
				//AddFriend.aspx  Confirmation Window
				if(Request.QueryString["type"].ToString()=="addFriend")
				{
					imgThanks.ImageUrl="images/head_thankyou.gif";
					lblMessage.Text="<b>This Member has been added to your MY FRIENDS list.</b><br>";
					lblMessage.Text=lblMessage.Text + "<br> Click on <a class='linkbluebu' href='members.aspx?goto=nt'>MEMBER CONSOLE</a> to easily access your Friend's List.<br><br>It is a great way to keep your Friends List organized so you can send them future messages.";
					lblMessage.Text=lblMessage.Text + " <br><br><a class='linkblackbu' href='community.aspx'><img src='images/buttons/back.gif' border='0'></a> &nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
					lblMessage.Text=lblMessage.Text + " <a class='linkblackbu' href='default.aspx'><img src='images/buttons/return_to_home_page.gif' width='194' height='23' border='0'></a>";
					fnSetText("addFriend");
				}
				//AddFriend.aspx
				if(Request.QueryString["type"].ToString()=="FriendAdd" && Session["FriendID"]!=null)
				{
					AddFriend();				
				}
				//SendMessage
				if(Request.QueryString["type"].ToString()=="mmsgr")
				{
					imgThanks.ImageUrl="images/hd_my_obrotix.gif";
					lblMisc.Visible=false;				
					toppart_dealers1.Visible=false;
					toppart_members1.Visible=false;
					lblMessage.Text="<b>Your message has been sent successfully</b>";
					lblMessage.Text=lblMessage.Text + "<br><br>";
					lblMessage.Text=lblMessage.Text + "<br><a class='linkblackbu' href='members_my_messagecenter.aspx'><img src='images/buttons/but_return_messages.gif' width='237' height='23' border='0'></a><br><br>";			
				}
				if(Request.QueryString["type"].ToString()=="dmsgr")
				{
					imgThanks.ImageUrl="images/head_my_classic.gif";
					lblMisc.Visible=false;				
					toppart_dealers1.Visible=false;
					toppart_members1.Visible=false;
					lblMessage.Text="<b>Your message has been sent successfully</b>";
					lblMessage.Text=lblMessage.Text + "<br><br>";
					lblMessage.Text=lblMessage.Text + "<br><a class='linkblackbu' href='dealers_my_messagecenter.aspx'><img src='images/buttons/but_return_messages.gif' width='237' height='23' border='0'></a><br><br>";
				}		
				//Add to garage
				if(Request.QueryString["type"].ToString()=="grg")
					{
						imgThanks.ImageUrl="images/head_add_to_garage.gif";
						lblMisc.Visible=false;				
						toppart_dealers1.Visible=false;
						toppart_members1.Visible=false;
						lblMessage.Text="<b>The selected vehicle/part has been added to your garage successfully.</b>";
						lblMessage.Text=lblMessage.Text + "<br><br>";
						lblMessage.Text=lblMessage.Text + "<b>Click on <a href='members.aspx?goto=garg'>My Garage</a> to see all your  vehicles.<b><br><br>";
						lblMessage.Text=lblMessage.Text + "<br><a class='linkblackbu' href='search_results_details.aspx?aid=" + HttpUtility.HtmlAttributeEncode(HttpUtility.UrlEncode(Request.QueryString["aid"])) + "'><img src='images/buttons/back.gif' width='69' height='23' border='0'></a><br><br>";
						lblMessage.Text=lblMessage.Text + "<a class='linkblackbu' href='default.aspx'><img src='images/buttons/return_to_home_page.gif' width='194' height='23' border='0'></a>";						
					}			

				// Picks the top bar from the user-type cookie, then calls fnSetText("ccl"). That
				// call sets the heading and hides the header image.
				if(Request.QueryString["type"].ToString()=="ccl")
				{
					if (Request.Cookies["cUserType"].Value == "member")
					{
						toppart_dealers1.Visible=false;
						toppart_members1.Visible=true;
					}
					if (Request.Cookies["cUserType"].Value == "dealer")
					{
						toppart_dealers1.Visible=true;
						toppart_members1.Visible=false;
					}
					lblMessage.Text="<b>Your message has been sent to this Car Club successfully!</b><br>";
					lblMessage.Text=lblMessage.Text + " <br><br><a class='linkblackbu' href='car_clubs.aspx'><img src='images/buttons/back.gif' border='0'></a> &nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
					lblMessage.Text=lblMessage.Text + " <a class='linkblackbu' href='default.aspx'><img src='images/buttons/return_to_home_page.gif' width='194' height='23' border='0'></a>";
					fnSetText("ccl");
				}
			}
		}		
	}
}
