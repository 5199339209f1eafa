/*
 * Handles password recovery for the entered email address. On a valid submit,
 * clsGeneral.ForgotPassword returns the matching accounts, and for each row an HTML message with
 * the stored username and password is sent through SendMail. The first successful send redirects
 * to the thank-you page; otherwise the page shows an error.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Configuration;

namespace Classic
{
	/// <summary>
	/// Summary description forum_forgot_password.
	/// </summary>
	public partial class forum_forgot_password : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox  txtEmail;
		protected System.Web.UI.WebControls.RegularExpressionValidator regEmail;
		protected System.Web.UI.WebControls.RequiredFieldValidator  rqlEmail;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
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
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	 
		/// <summary>
		/// Page.IsValid reflects the required-field and regular-expression validators on txtEmail.
		/// </summary>
		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (Page.IsValid==true)
			{
				clsGeneral objGeneral = new clsGeneral();
				objGeneral.VcName = txtEmail.Text;
				SqlDataReader rdrUser= objGeneral.ForgotPassword();

				// When the reader returns no rows, the user is asked to verify the address.
				if(rdrUser.HasRows)
					while(rdrUser.Read())
					{
						string fromEmail = "";
						string password = "";
						string mailBody = "";
						string userName="";
						string FirstName="";
				
						
						fromEmail=txtEmail.Text;
						userName=rdrUser["vcUsername"].ToString();
						password = rdrUser["vcPassword"].ToString();
						FirstName=rdrUser["vcFirstName"].ToString();
						
						mailBody = "Dear " + FirstName +",<BR>";
						mailBody = mailBody + "Your Username:" + userName  +",<BR>";
						mailBody = mailBody + "Your Password:" + password  +",<BR>";
						mailBody = mailBody + "Thankyou," + "<BR>";
						mailBody = mailBody + "Administrator" + ",<BR>";						
						mailBody = mailBody + "<a href='www.vehiclesite.example'>www.vehiclesite.example</a>."+ "<BR>";
						clsGeneral objGeneral1 = new clsGeneral();
						// SendMail is passed the AdminEmail app setting and then the entered
						// address. A return value of 0 means the mail was sent.
						int iRetVal = objGeneral1.SendMail(ConfigurationSettings.AppSettings["AdminEmail"], fromEmail, "Save On Support::Password Recoverd", mailBody);
		
						if(iRetVal == 0)
						{
							objGeneral.dbclose();
							objGeneral1 = null;
							// The redirect ends the response, so only the first matching account
							// is mailed when sending succeeds.
							Response.Redirect("forumthankyou.aspx?type=fp");
							
						}
						else
						{
							lblMessage.Text = objGeneral1.VcErrorMsg;
							objGeneral.dbclose();
							objGeneral1 = null;
							// On a send failure the error text is shown and the loop stops, so no
							// further accounts are mailed.
							break;
						}
					}
				else
				   lblMessage.Text =  "Verify your Email address";

				objGeneral.dbclose();	
				objGeneral =null;
			}

		}

	}
}
