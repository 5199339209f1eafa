using System;

namespace Classic
{
	/// <summary>
	/// Summary description for forum_login.
	/// </summary>
	public partial class forum_login : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txtUserName;
		protected System.Web.UI.WebControls.TextBox txtPassword;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlUsername;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlPassword;
		protected System.Web.UI.WebControls.ImageButton ibtnLogin;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if (Page.IsPostBack == false)
			{
				// The sign-out message is shown once. Blanking the session value stops it
				// reappearing on a later visit.
				if(Session["msg"] != null)
				{
					if(Session["msg"].ToString() == "SignOut")
					{
						lblMessage.Text="You have successfully Signed Out.";
						lblMessage.Visible=true;
						Session["msg"]="";
					}
				}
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ibtnLogin.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnLogin_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void ibtnLogin_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Nothing is checked against the database unless every validator on the page passed.
			if (Page.IsValid)
			{
				lblMessage.Visible=true;
				
				//check in the database
				clsMember objMember = new clsMember();
				objMember.VcUsername=txtUserName.Text.Trim();
				objMember.VcPassword=txtPassword.Text.Trim();
				// A non-zero status means the login call itself failed, and VcErrorMsg holds the
				// text. Zero with IntSuccess 1 means the credentials matched.
				int intErrorStatus=objMember.MemberLogin();
				if (intErrorStatus == 0)
				{
					// check result
					if (objMember.IntSuccess == 1)
					{
						//store the mid in cookie
						Response.Cookies["mid"].Value=objMember.IntMemberId.ToString();
						Response.Cookies["cUserType"].Value="forumuser";
						Response.Cookies["Username"].Value=txtUserName.Text.Trim();
						objMember.dbclose();
						objMember=null;
						// The cookies are set first so they travel with this response.
						// RedirectFromLoginPage ends it with a redirect and issues a
						// non-persistent sign-in cookie.
						System.Web.Security.FormsAuthentication.RedirectFromLoginPage(txtUserName.Text , false);
					}
					else
					{
						lblMessage.Text="Invalid Username and Password";
						objMember.dbclose();
						objMember=null;
					}
					
				}
				else
				{
					lblMessage.Text=objMember.VcErrorMsg;
					objMember.dbclose();
					objMember=null;
				}
			}//end isvalid

		}


	}
}
