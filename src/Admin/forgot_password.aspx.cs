/*
 * Handles the admin forgotten-password form. Username and email go to
 * clsAdmin.AdminForgotPassword, whose result is read at two levels: Success means the call ran,
 * and IntSuccess of 1 means the pair matched, with VcPassword then holding the password. The page
 * then builds an HTML mail body with the login details and sends it through clsGeneral.SendMail. A
 * sent mail leads to the login page with type=ADforgot, while a mismatch, a failed lookup or a
 * mail error leaves a message in lblMsg.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
namespace Classic.Admin
{
	/// <summary>
	/// Summary description for forgot_password.
	/// </summary>
    public class forgot_password : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.TextBox txtUserName;
        protected System.Web.UI.WebControls.TextBox txtEmail;
        protected System.Web.UI.HtmlControls.HtmlForm frm;
        protected System.Web.UI.WebControls.Label lblMsg;
        protected System.Web.UI.WebControls.ValidationSummary valsForgot;
        protected System.Web.UI.WebControls.RequiredFieldValidator RetxtUserName;
        protected System.Web.UI.WebControls.RequiredFieldValidator RetxtEmail;
        protected System.Web.UI.WebControls.RegularExpressionValidator RgtxtEmail;
        protected System.Web.UI.WebControls.ImageButton ibtnSend;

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
            this.ibtnSend.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSend_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void ibtnSend_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Both required fields and the email format check must pass before anything is looked
            // up.
            if (this.Page.IsValid)
            {
                clsAdmin objMem = new clsAdmin();
                objMem.VcUsername = txtUserName.Text;
                objMem.VcEmail = txtEmail.Text;
                int intRes = objMem.AdminForgotPassword();
                if (intRes == (int)enumResultType.Success)
                {
                    // Separates a call that ran but found no matching username and email pair
                    // (shown as "Invalid UserName/Email") from a match.
                    if (objMem.IntSuccess == 1)
                    {
                        clsGeneral objGen = new clsGeneral();
                        string strBody = "";

                        string strUname = txtUserName.Text;
                        // Calling ToString on VcPassword requires it to be set whenever IntSuccess
                        // is 1.
                        string strPwd = objMem.VcPassword.ToString();
                        // Lines are joined with <BR>, so the body is meant to be read as HTML; the
                        // greeting uses the username as typed, not a stored value.
                        strBody = strBody + "Dear " + strUname + ",<BR>";
                        strBody = strBody + "You Login details are:<BR>";
                        strBody = strBody + "Username:" + strUname + "<BR>";
                        strBody = strBody + "Password:" + strPwd + "<BR><BR>";
                        strBody = strBody + "Thanks,<BR>";
                        strBody = strBody + "Administrator.<BR>";
                        // The AdminEmail app setting is the sender and the address typed in the
                        // form is the recipient; a missing setting makes ToString throw.
                        int intResult = objGen.SendMail(System.Configuration.ConfigurationSettings.AppSettings["AdminEmail"].ToString(), txtEmail.Text, "Classic Auto Admin :: Password Retrieved", strBody);
                        if (intResult == (int)enumResultType.Success)
                        {
                            // Redirect ends the response, so on this path the objGen and objMem
                            // cleanup lines do not run.
                            Response.Redirect("../login.aspx?type=ADforgot");
                        }
                        else if (intResult == (int)enumResultType.Error)
                            lblMsg.Text = objGen.VcErrorMsg;
                        objGen = null;
                    }
                    else
                        lblMsg.Text = "Invalid UserName/Email";
                }
                else
                    lblMsg.Text = objMem.VcErrorMsg;
                // Runs on every path that does not redirect.
                objMem.dbclose();
                objMem = null;
            }
        }
    }
}
