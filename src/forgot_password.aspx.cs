/*
 * Handles a password-recovery form. When the image button is clicked, the entered username goes to
 * clsGeneral, which returns a SqlDataReader of matching rows. For each row, an HTML email holding
 * the username and password is built and sent from the configured AdminEmail address. A send
 * result of 0 redirects to thankyou.aspx with type=fp; otherwise the mailer's error text, or any
 * exception message, is shown in lblMessage. InitializeComponent wires up the click handler, and
 * OnInit calls it before the base initialization.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Classic
{
	public class forgot_password : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.RegularExpressionValidator Regularexpressionvalidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlUsername;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;

		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			try
			{
				clsGeneral objGeneral = new clsGeneral();
				objGeneral.VcName = txtName.Text;
				// The reader stays open until the finally block, which closes it and calls dbclose
				// even when reading or sending throws.
				System.Data.SqlClient.SqlDataReader dr = objGeneral.ForgotPassword();
				try
				{
				// An empty result shows a prompt to check the username, and no mail is sent.
				if(dr.HasRows)
				{
					while(dr.Read())
					{
						string strEmail = "";
						string strPassword = "";
						string strMessage = "";
						string strUsername = "";
						string strName = "";
						//get the email,password and username from DB
						strEmail = dr["vcEmail"].ToString();
						strUsername = dr["vcUsername"].ToString();
						strPassword = dr["vcPassword"].ToString();
						strName = dr["vcFirstName"].ToString();

						//gernerate email message along with password
						strMessage = "<html><head><title>www.carsite.example</title></head><body>";
						strMessage = strMessage + "Dear " + strName + ",<BR>";
						strMessage = strMessage + "Your Username: " + strUsername + "<BR>";
						strMessage = strMessage + "Your Password: " + strPassword + "<BR><BR>";
						strMessage = strMessage + "Thank you,<BR>Administrator,<BR>";
						// The url appSetting must exist, because a missing key makes ToString
						// throw, and the outer catch then shows that message.
						string strURL = System.Configuration.ConfigurationSettings.AppSettings["url"].ToString();
						strMessage = strMessage + "<a href='" + strURL + "'>" + strURL + "</a><BR></body></html>";
						clsGeneral objMail = new clsGeneral();
						// Only a zero return counts as success; any other value shows VcErrorMsg
						// and moves on to the next row.
						if(objMail.SendMail(System.Configuration.ConfigurationSettings.AppSettings["AdminEmail"],strEmail,"CarSite::Password Recoverd",strMessage) == 0)
							Response.Redirect("thankyou.aspx?type=fp");
						else
							lblMessage.Text = objMail.VcErrorMsg;
						objMail = null;
					}
				}
				else
					lblMessage.Text = "Verify your registered username";
				}
				finally
				{
					dr.Close();
					objGeneral.dbclose();
				}
				objGeneral = null;
			}
			catch(Exception exc)
			{
				lblMessage.Text = exc.Message;
			}		
		}

		private void InitializeComponent()
		{    
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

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
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			
		}
	}
}
