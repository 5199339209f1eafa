/*
 * Runs the member sign-in page. On first load it picks the title, heading and text from the
 * returnurl query value and shows sign-out or failure notices from session flags. Visitors whose
 * mid and cUserType cookies are already set are sent straight to the page named by the goto query
 * value. On submit, the credentials go to clsMember.MemberLogin. A successful login writes the
 * mid, cUserType, Username and intPlanType cookies, issues the forms ticket and redirects to the
 * page kept in Session PgName. The first request stores PgName, through fnSetText or the goto=ref
 * branch, and the submit handler reads it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Classic
{
	/// <summary>
	/// Summary description for adminmembers.
	/// </summary>
	public partial class adminmembers : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txtUsername;
		protected System.Web.UI.WebControls.TextBox txtPassword;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlUsername;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlPassword;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.WebControls.Image imgHead;
		protected System.Web.UI.WebControls.CheckBox chkRememberMe;
		protected System.Web.UI.WebControls.Label lblTextMsg;

	
		/// <summary>
		/// Runs only on the first request. Postbacks go to ibtnSubmit_Click, which sets the failure
		/// text itself.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{

			if(!Page.IsPostBack)
			{
				// This must run before the goto=ref branch, because its final else clears Session
				// PgName and would otherwise erase the "ref" marker set there.
				fnSetText();
				
				// A "yes" flag shows the failure notice once. Resetting it to empty keeps a reload
				// from showing the notice again.
				if(Session["inlogin"] != null && Session["inlogin"].ToString()=="yes")
				{
					lblMessage.Visible=true;
					lblMessage.Text="Invalid Username and Password";
					Session["inlogin"]="";
					fnSetText("fail");
				}
				if(Request.QueryString["type"]=="A")
				{
					// Response.Redirect ends the response here, so none of the checks below run
					// for type=A.
					Response.Redirect("logout.aspx");
				}

				if(Session["msg"] != null && Session["msg"].ToString()=="SignOut")
				{
					lblMessage.Text="You have successfully Signed Out.";
					lblMessage.Visible=true;
					Session["msg"]="";
				}

				if(Request.QueryString["goto"]!=null)
				{
					// The mid cookie holds the member id written at login. A non-blank value is
					// taken as an already signed-in user, whom the cUserType value ("member" or
					// "dealer") routes to the matching page.
					if(Request.QueryString["goto"]=="ss" && Request.Cookies["mid"]!=null && Request.Cookies["mid"].Value.Trim()!="" )
					{
						if(Request.Cookies["cUserType"].Value=="member")
							Response.Redirect("members_my_saved_searches.aspx");
						
						if(Request.Cookies["cUserType"].Value=="dealer")
							Response.Redirect("dealers_our_saved_searches.aspx");

					}					
	
						if(Request.QueryString["goto"]=="garg" && Request.Cookies["mid"]!=null && Request.Cookies["mid"].Value.Trim()!="" )
						{
							if(Request.Cookies["cUserType"].Value=="member")
								Response.Redirect("members_my_garage.aspx");
							if(Request.Cookies["cUserType"].Value=="dealer")
								Response.Redirect("dealers_my_garage.aspx");				
						}
					// Unlike the cookie branches, "mbr" and "fail" only set messages and leave the
					// visitor on the form.
					if(Request.QueryString["goto"]=="mbr")
					{
							
							lblMessage.Visible=true;
							lblMessage.Text="You are not a dealer, please login here";
					}
					if(Request.QueryString["goto"]=="fail")
					{
							
						lblMessage.Visible=true;
						lblMessage.Text="Invalid Username and Password";
						fnSetText("fail");
					}
					// For "nt", members go to saved searches while dealers go to their ads page.
					if(Request.QueryString["goto"]=="nt" && Request.Cookies["mid"]!=null && Request.Cookies["mid"].Value.Trim()!="" )
					{
						if(Request.Cookies["cUserType"].Value=="member")
							Response.Redirect("members_my_saved_searches.aspx");
						if(Request.Cookies["cUserType"].Value=="dealer")
							Response.Redirect("dealers_our_ads.aspx");				
					}
					if(Request.QueryString["goto"]=="hvt")
					{
						// Response.Redirect with true ends the request by raising
						// ThreadAbortException. The runtime raises it again after the catch block,
						// so the redirect still completes.
						try
						{
							Response.Redirect("Classic_Car_Price_Guide.aspx",true);
						}
						catch(Exception ee)
						{
							string q=ee.ToString();
						}
					}
					if(Request.QueryString["goto"]=="ref")
					{
						try
						{
							if(Request.Cookies["mid"]!=null && Request.Cookies["mid"].Value.Trim()!="" )
							{
								if(Request.Cookies["cUserType"].Value=="member")
									Response.Redirect("members_referral_layout.aspx");
								if(Request.Cookies["cUserType"].Value=="dealer")
									Response.Redirect("dealers_referral_layout.aspx");				
							}
							else
							{
								// A visitor with no mid cookie is marked so that ibtnSubmit_Click
								// can pick the member or dealer referral page once the login
								// succeeds.
								Session["PgName"]="ref";
							}
						}
						catch(Exception ee)
						{
							string q=ee.ToString();
						}
					}
				}
				//read from cookie for user name
				if(Request.Cookies["classicUser"]!=null)
				{
					// Prefills the username written by the remember-me option on an earlier
					// submit.
					txtUsername.Text=Request.Cookies["classicUser"].Value.ToString();
				}
			}
		}

		#region Web Form Designer generated code

        /// <summary>
        /// Page_Load and the submit handler are attached only inside InitializeComponent, so it
        /// must run before base.OnInit raises the page's init events.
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
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Page.IsValid is false when any validator on the page fails, and then no login is
			// attempted.
			if (Page.IsValid == true)
			{
				//Store cookie for user name if store user name checked
				if (chkRememberMe.Checked == true)
				{
					Response.Cookies["classicUser"].Expires = System.DateTime.Now.AddMonths(-1);
					Response.Cookies["classicUser"].Value = txtUsername.Text.Trim();
					// Only the last Expires value is sent, so the stored name lasts one month from
					// this submit.
					Response.Cookies["classicUser"].Expires=System.DateTime.Now.AddMonths(1);
				}
				clsMember mb=new clsMember();
				mb.VcUsername=txtUsername.Text.Trim();
				mb.VcPassword=txtPassword.Text.Trim();
				mb.VcIP=Request.ServerVariables["REMOTE_ADDR"];
				// The client address and session id go to MemberLogin along with the trimmed
				// credentials.
				mb.VcSession=Session.SessionID.ToString();
				//User Login and Handle Attempts
				int ret=mb.MemberLogin();
				// A return of 0 leads to the IntSuccess check, which decides between signing in
				// and the failure text. Any other return value leaves the form as it was, with no
				// message.
				if(ret==0)
				{
					if(mb.IntSuccess==1)
				{
					// These cookies have no Expires, so they end with the browser session.
					// Page_Load reads mid and cUserType to skip the form for signed-in users.
					Response.Cookies["mid"].Value=mb.IntMemberId.ToString();
					Response.Cookies["cUserType"].Value=mb.CUserType.Trim();
					Response.Cookies["Username"].Value=txtUsername.Text.Trim();
					Response.Cookies["intPlanType"].Value=Convert.ToString(mb.IntPlantype);
					// index.aspx sends a member whose valuation guide subscription is current on by Session["hvtSubscribed"]
					System.Data.SqlClient.SqlDataReader drHvt=mb.GetMemberHVTSubsciberDetails();
					// The flag is set only when a row exists with a non-null expiry that has not
					// yet passed. For example, an expiry a week ahead sets it, while a null or
					// past date leaves the session value untouched.
					if(drHvt!=null && drHvt.Read() && drHvt["dtExpiresOn"]!=DBNull.Value && Convert.ToDateTime(drHvt["dtExpiresOn"])>=DateTime.Now)
						Session["hvtSubscribed"]="true";
					if(drHvt!=null) drHvt.Close();

					// The false argument makes the ticket cookie last only for the browser
					// session. Execution continues past this call, so a PgName redirect below can
					// still send the user elsewhere.
					System.Web.Security.FormsAuthentication.RedirectFromLoginPage(txtUsername.Text, false);
					//If the user has specified some page then redirect to that page else redirect to default page //
					if(Session["PgName"]!=null)
					{
						// "ref" is the marker from Page_Load. Any other value is the full
						// returnurl saved by fnSetText, query string included.
						if (Session["PgName"].ToString()=="ref")
						{
							if(mb.CUserType.Trim()=="member")
								Response.Redirect("members_referral_layout.aspx");
							if(mb.CUserType.Trim()=="dealer")
								Response.Redirect("dealers_referral_layout.aspx");	
						}
						else
						Response.Redirect(Session["PgName"].ToString());
					}
				}
				else
				{
					lblMessage.Visible=true;
					lblMessage.Text="Invalid Username and Password";
					fnSetText("fail");
				}
				}
			}
		}

		/// <summary>
		/// To set Page Title, Heading and Text which is used on the user controls
		/// </summary>
   		public string strTitle="";
   		public string strHead="";
		/// <summary>
		/// Strips any query string from returnurl to match the bare page name, but stores the full
		/// text in Session PgName for the post-login redirect. For example,
		/// "contact_seller.aspx?id=5" matches "contact_seller.aspx" and stores the whole string.
		/// </summary>
		private void fnSetText()
		{
			string text = "";    
			string page="";
			if (Request.QueryString["returnurl"]!=null)
			{
				text=Request.QueryString["returnurl"].ToString(); 
				// The test is > 0, so a value starting with "?" is kept whole, matches no page and
				// falls through to the default branch.
				if(text.IndexOf("?")>0)
					page=text.Substring(0,text.IndexOf("?"));
				else
					page=text;
			}
			// With no returnurl, page stays empty and the default member console text is used.
			page=page.Trim();
			
			if(page=="members_my_saved_searches.aspx")
			{
				strTitle="heritagemotorcircle.example - Saving Searches";
				strHead="SAVING SEARCHES";
				lblTextMsg.Text="Saving searches for easy future access and emailed new listing alerts is just one of the many benefits of the free membership at Heritage Motor Circle.  If you have a membership with us, please sign in. ";
				lblTextMsg.Text+="<br><br>If you are new to Heritage Motor Circle, please take a few seconds to register now to save your searches and enjoy the many benefits of your community.";
				imgHead.Visible=false;
				Session["PgName"]=text;
			}
			else if(page=="contact_club.aspx")
			{
				strTitle="www.heritagemotorcircle.example - Contact Car Club";
				strHead="CONTACT CAR CLUB";
				lblTextMsg.Text="<b>It's great to see that you’re reaching out to one of the CAR CLUBS in the Heritage Motor Circle Community!   If you have a membership, please sign in to use your internal messaging system.</b>";
				lblTextMsg.Text+="<br><br>If your are new to Heritage Motor Circle, please take a few seconds to register now to contact this Car Club and enjoy the many communication and networking benefits of your community!";
				imgHead.Visible=false;
				Session["PgName"]=text;
			}
			else if(page=="contact_seller.aspx")
			{
				strTitle="www.heritagemotorcircle.example - Contact Seller";
				strHead="CONTACT SELLER";
				lblTextMsg.Text="<b>It's great to see that you’re inquiring about a listing in the Heritage Motor Circle Community!   If you have a membership, please sign in to use your internal messaging system.</b>";
				lblTextMsg.Text+="<br><br>If your are new to Heritage Motor Circle, please take a few seconds to register now to contact this seller and enjoy the many communication and networking benefits of your community!";
				imgHead.Visible=false;
				Session["PgName"]=text;
			}
			else if(page=="send_message.aspx")
			{
				strTitle="www.heritagemotorcircle.example - Contact Member";
				strHead="CONTACT MEMBER";
				lblTextMsg.Text="<b>It's great to see that you’re reaching out to one of the Members of the Heritage Motor Circle Community!   If you have a membership, please sign in to use your internal messaging system!   </b>";
				lblTextMsg.Text+="<br><br>If your are new to Heritage Motor Circle, please take a few seconds to register now to contact this member and enjoy the many communication and networking benefits of your community!";
				imgHead.Visible=false;
				Session["PgName"]=text;
			}
			else if(page=="search_results.aspx")
			{
				strTitle="www.heritagemotorcircle.example - Saving Searches";
				strHead="SAVING SEARCHES";
				lblTextMsg.Text="<b>Saving searches for easy future access is just one of the many benefits of the free membership at Heritage Motor Circle.  If you have a membership with us, please sign in. </b>";
				lblTextMsg.Text+="<br><br>If your are new to Heritage Motor Circle, please take a few seconds to register now to save your searches and enjoy the many communication and networking benefits of your community.";
				imgHead.Visible=false;
				Session["PgName"]=text;
			
			}
			else if(page=="hvtSubscription_payment.aspx")
			{
				strTitle="www.heritagemotorcircle.example - Historical Valuation Checkout";
				strHead="HISTORICAL VALUATION CHECKOUT";
				lblTextMsg.Text="<b>It takes just a few seconds to get you set up with access to the Historical Valuation Guide!   If you’re a member of the Heritage Motor Circle please sign in.     If you’re new to our Community, please fill out our short form for our Free Membership and then we will take you to the checkout!</b>";
				imgHead.Visible=false;
				Session["PgName"]=text;
			}
			else if(page=="car_postreply.aspx")
			{
				strTitle="www.heritagemotorcircle.example – Car Forum Sign In";
				strHead="HERITAGE MOTOR CIRCLE CAR FORUM";
				lblTextMsg.Text="<b>The Heritage Motor Circle Car Forum is a place where 1000’s of Auto Enthusiasts can come together and exchange ideas or ask questions on a wide variety of topics. </b>";
				lblTextMsg.Text+="<br><br>If you have a membership with us, please sign in.  If your are new to Heritage Motor Circle, take a few seconds to register now to access your Car Forum and enjoy the many communication and networking benefits of our community.";
				imgHead.Visible=false;
				Session["PgName"]=text;
			}
			else if(page=="parts_search_results.aspx" || page=="car_newtopic.aspx" || page=="members_profile.aspx" || page=="search_results_details.aspx")
			{
				strTitle="www.heritagemotorcircle.example - My Heritage Motor Circle";
				strHead="MEMBER CONSOLE";
				lblTextMsg.Text="<b> MEMBER CONSOLE is your personalized control center for our Community.  In this section, you can access several areas available to the Heritage Motor Circle Members.  Your Friends List, Your Saved Vehicles, Your Saved Searches, Your Ads, Your Valuation Guide and Your Private Message Center are just some of the areas accessible once you sign up for our Free Membership and log on.</b>";
				lblTextMsg.Text+="<br><br>If you have a membership with us, please sign in.  If your are new to Heritage Motor Circle, take a few seconds to register now to access your personalized <b>MEMBER CONSOLE</b> and enjoy the many communication and networking benefits of our community.";
				imgHead.Visible=false;
				Session["PgName"]=text;			
			}
			else
			{
				strTitle="www.heritagemotorcircle.example - My Heritage Motor Circle";
				strHead="MEMBER CONSOLE";
				lblTextMsg.Text="<b> MEMBER CONSOLE is your personalized control center for our Community.  In this section, you can access several areas available to the Heritage Motor Circle Members.  Your Friends List, Your Saved Vehicles, Your Saved Searches, Your Ads, Your Valuation Guide and Your Private Message Center are just some of the areas accessible once you sign up for our Free Membership and log on.</b>";
				lblTextMsg.Text+="<br><br>If you have a membership with us, please sign in.  If your are new to Heritage Motor Circle, take a few seconds to register now to access your personalized <b>MEMBER CONSOLE</b> and enjoy the many communication and networking benefits of our community.";
				imgHead.Visible=false;
				// Unmatched pages clear PgName, so after login only RedirectFromLoginPage decides
				// the destination.
				Session["PgName"]=null;
			}
		}
		
		/// <summary>
		/// Replaces the title, heading and text chosen by fnSetText() with the failed sign-in
		/// wording. It leaves Session PgName alone, so the stored return page survives a failed
		/// attempt.
		/// </summary>
		private void fnSetText(string strFail)
		{
			strTitle="www.heritagemotorcircle.example - My Heritage Motor Circle";
			strHead="USER NAME AND/OR PASSWORD";
			lblTextMsg.Text="<b>Were sorry but the Username and/or Password you entered doesn't seem to be found in our Community Database. Please check your Username and/or Password and reenter it now.</b>";
			lblTextMsg.Text+="<br><br>If you are new to Heritage Motor Circle Community, please take a few seconds now to enjoy the many communication and networking benefits of our community.";
			imgHead.Visible=false;
		}

	}
}
