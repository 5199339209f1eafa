/*
 * Handles admin sign-in and sign-out. A first request carrying a Log query-string key signs the
 * user out of forms authentication. A valid login click asks clsAdmin.AdminLogin to check the
 * credentials. On a match it writes cookies holding the user name, the admin id and the user type,
 * then redirects through FormsAuthentication.
 */
namespace Classic
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	
	/// <summary>
	///		Summary description for login.
	/// </summary>
	public class login : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblMsg;
		protected System.Web.UI.HtmlControls.HtmlForm frm;
		protected System.Web.UI.WebControls.TextBox txtUserName;
		protected System.Web.UI.WebControls.TextBox txtPassword;
		protected System.Web.UI.WebControls.ImageButton ibtnLogin;
		protected System.Web.UI.WebControls.ValidationSummary valsLogin;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!(Page.IsPostBack))
			{
				lblMsg.Text = "";
				// Only the presence of the Log key is tested, not its value.
				if(Request.QueryString["Log"] !=null)
				{ 
					Request.Cookies.Clear();
					System.Web.Security.FormsAuthentication.SignOut();					
					lblMsg.Text= "You Have Successfully Logged Out";
				}
			}
		}

		#region Login
		private void ibtnLogin_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// IsValid reflects the two required-field validators on the user name and password
			// boxes.
			if(Page.IsValid)
			{
				lblMsg.Text="";
				clsAdmin accAdmin= new clsAdmin();
				accAdmin.VcUsername=txtUserName.Text;
				accAdmin.VcPassword=txtPassword.Text;
				// A zero return means the call itself ran. IntSuccess then tells whether the
				// credentials matched, with 1 meaning they did.
				if(accAdmin.AdminLogin()==0)
				{
					if(accAdmin.IntSuccess==1)
					{
						Response.Cookies["vcUserName"].Value = System.Convert.ToString(txtUserName.Text);
						Response.Cookies["intAdmin"].Value = System.Convert.ToString(accAdmin.IntAdmin);
						Response.Cookies["cUserType"].Value = "Admin";
						// The false argument makes the authentication cookie non-persistent, so it
						// ends with the browser session.
						System.Web.Security.FormsAuthentication.RedirectFromLoginPage(txtUserName.Text, false);
					}
					else
					{
						lblMsg.Text="Username/Password are not valid";
					}
				}
				else
				{
					// VcErrorMsg is shown whenever AdminLogin returns anything other than zero.
					lblMsg.Text=accAdmin.VcErrorMsg;
				}

				accAdmin.dbclose();
				accAdmin=null;
			}
		}
		#endregion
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
			this.ibtnLogin.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnLogin_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		protected System.Web.UI.WebControls.RequiredFieldValidator RetxtUserName;
		protected System.Web.UI.WebControls.RequiredFieldValidator RetxtPassword;
	}
}
