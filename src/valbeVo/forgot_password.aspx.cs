/*
 * Handles password recovery. On submit it looks up the entered username through clsGeneral. For
 * each matching record it builds an HTML message with the stored username and password, plus a
 * link to the site root taken from the "url" app setting, and mails it from the "AdminEmail"
 * address. If SendMail returns 0 the user is redirected to the thank-you page with type=fp;
 * otherwise the mailer's error text appears in lblMessage.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace Classic.valbeVo
{
	public class forgot_password : System.Web.UI.Page
	{
		#region Variable Declaration
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlUsername;
		protected System.Web.UI.WebControls.RegularExpressionValidator Regularexpressionvalidator1;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		#endregion
	
		#region Control Events
            /// <summary>
            /// Runs only from the image button click wired in InitializeComponent.
            /// </summary>
            private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
            {
                // Declared outside the try so the finally block can still close the connection if
                // an exception leaves it set.
                clsGeneral objGeneral=null;
                try
                {
                    objGeneral=new clsGeneral();
                    // ForgotPassword works from VcName, so the username must be assigned before
                    // the call.
                    objGeneral.VcName=txtName.Text;
                    SqlDataReader objSqlDataReader=objGeneral.ForgotPassword();			
                
                    // An empty result means no account matched, and the user is asked to check the
                    // username instead.
                    if(objSqlDataReader.HasRows)					
                    {
                        while(objSqlDataReader.Read())
                        {
                            string vcEmail="";
                            string vcPassword="";
                            string vcMessage="";
                            string vcName="";

                            string vcFirstName="";

                            vcEmail=objSqlDataReader["vcEmail"].ToString();
                            vcName=objSqlDataReader["vcUsername"].ToString();
                            vcPassword=objSqlDataReader["vcPassword"].ToString();
                            vcFirstName=objSqlDataReader["vcFirstName"].ToString();
                            vcMessage="<html><head><title>www.ObroTix.com</title></head><body>";
                            vcMessage="Dear "+vcFirstName+",<BR>Your Username: "+vcName+"<BR>Your Password: "+vcPassword+"<BR><BR>Thank you,<BR>Administrator,<BR>";                    
                    
                            string sSiteRoot;
                            // If the "url" key is absent, ToString throws, and the catch block
                            // shows that message.
                            sSiteRoot=System.Configuration.ConfigurationSettings.AppSettings["url"].ToString();
                            vcMessage=vcMessage+"<a href='"+sSiteRoot+"'>"+sSiteRoot+"</a><BR></body></html>";

                            // A separate clsGeneral instance handles the mail, so its VcErrorMsg
                            // describes only this send.
                            clsGeneral objGenralEmail=new clsGeneral();
                
                            if(objGenralEmail.SendMail(System.Configuration.ConfigurationSettings.AppSettings["AdminEmail"],vcEmail,"ObroTixs::Password Recoverd",vcMessage)==0)
                                Response.Redirect("../thankyou.aspx?type=fp");
                            else
                                lblMessage.Text=objGenralEmail.VcErrorMsg;
                            objGenralEmail=null;
                        }
                    }
                    else
                        lblMessage.Text = "Verify your registered username";

                    // Setting the object to null after closing stops the finally block from
                    // closing it a second time.
                    objGeneral.dbclose();
                    objGeneral = null;
                }
                catch(Exception ex)
                {
                    // Any exception from the lookup, the configuration reads or the mail setup is
                    // shown on the page as its message text.
                    lblMessage.Text = ex.Message;
                }
                finally
                {
                    if(objGeneral != null)
                        objGeneral.dbclose();
                }
            }
	
		#endregion
	
		#region Web Designer Source
		
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{    
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

	    /// <summary>
	    /// Empty; all the work happens in the submit handler.
	    /// </summary>
	    private void Page_Load(object sender, System.EventArgs e)
        {
        }
	}
}
