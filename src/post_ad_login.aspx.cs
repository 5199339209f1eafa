/*
 * Logs a member in before they post an ad. When the validators pass, the trimmed username and
 * password, the client IP and the session id go to clsMember.MemberLogin. A return of 0 with
 * IntSuccess of 1 stores the member id, user type, username and plan type in cookies, which the
 * ad-posting pages read, and then completes forms authentication. Page_Load records the
 * vehicle-info page in session whenever a return URL is present.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace Classic
{
	/// <summary>
	/// Summary description for post_ad_login.
	/// </summary>
	public class post_ad_login : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlPassword;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlUsername;
		protected System.Web.UI.WebControls.TextBox txtPassword;
		protected System.Web.UI.WebControls.TextBox txtUsername;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;

	
		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// False when either required-field validator fails, and nothing is attempted then.
			if(Page.IsValid)
			{
				clsMember Member;
				Member = new clsMember();

				Member.VcUsername = txtUsername.Text.Trim();
				Member.VcPassword = txtPassword.Text.Trim();
				Member.VcIP = Request.ServerVariables["REMOTE_ADDR"];
				Member.VcSession = Session.SessionID.ToString();

				// Any nonzero return leaves the page unchanged with no message.
				if(Member.MemberLogin() == 0)
				{
					if(Member.IntSuccess == 1)
					{
						// These cookies have no expiry set, so they last only as long as the
						// browser session.
						Response.Cookies["mid"].Value = Member.IntMemberId.ToString();
						Response.Cookies["cUserType"].Value = Member.CUserType.Trim();
						Response.Cookies["Username"].Value = txtUsername.Text.Trim();
						Response.Cookies["intPlanType"].Value = Convert.ToString(Member.IntPlantype);

						// Issues a non-persistent authentication cookie and redirects to the
						// return URL, or to the default page if there is none.
						FormsAuthentication.RedirectFromLoginPage(txtUsername.Text, false);

					}
					else
					{
						lblMessage.Visible = true;
						lblMessage.Text = "Invalid Username and Password";
					}

				}
			}
		}

		private void InitializeComponent()
		{    
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Only whether returnurl is present is checked; its value is never read.
			if(Request.QueryString["returnurl"] != null)
				Session["PgName"] = "post_ad_vehicle_info.aspx";
		}

	}
}
