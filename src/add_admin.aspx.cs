/*
 * Web Forms page that adds an administrator account. On submit, once the page validators pass, it
 * checks the password length, fills a clsAdmin object with the user name, password and e-mail, and
 * calls AdminInsert. A successful insert redirects to the admin list, and a duplicate or an error
 * shows a message in lblMsg. OnInit wires the click and load handlers before the base class runs
 * its own init.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
namespace Classic
{    
    public class add_admin:System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
        protected System.Web.UI.WebControls.Label lblMsg;
        protected System.Web.UI.WebControls.TextBox txtConfirmPassword;
        protected System.Web.UI.WebControls.TextBox txtEmail;
        protected System.Web.UI.WebControls.TextBox txtPassword;
        protected System.Web.UI.WebControls.TextBox txtUserName;
        protected System.Web.UI.WebControls.CompareValidator valcConformPassword;
        protected System.Web.UI.WebControls.RegularExpressionValidator valeEmailID;
        protected System.Web.UI.WebControls.RequiredFieldValidator valrConformPassword;
        protected System.Web.UI.WebControls.RequiredFieldValidator valrEmailID;
        protected System.Web.UI.WebControls.RequiredFieldValidator valrPassword;
        protected System.Web.UI.WebControls.RequiredFieldValidator valrUserName;
        protected System.Web.UI.WebControls.ValidationSummary valsAdminLogin;

        private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Page.IsValid is true only when every validator declared on the page passed, so
            // nothing below runs for a rejected form.
            if(Page.IsValid)
            {
                lblMsg.Text="";
                string validationerror="";
                bool flag=true;

                // Only a password shorter than six characters is rejected here; for example
                // "abc12" (five characters) sets flag to false, and the message is shown instead
                // of an insert.
                if(txtPassword.Text.Length<6)
                {
                    // Each message starts with a line break so that several messages could be
                    // appended into one label text.
                    validationerror+="<br>Password Between 6 to 12 charecters.";
                    flag=false;
                }

                if(flag==true)
                {
                    clsAdmin objclsAdmin =new clsAdmin();
                    objclsAdmin.VcUsername=txtUserName.Text;
                    objclsAdmin.VcPassword=txtPassword.Text;
                    objclsAdmin.VcEmail=txtEmail.Text;

                    // A return of 0 means the insert call completed and IntSuccess holds the
                    // outcome (1 saved, 2 user name taken, 3 e-mail taken). Any other return shows VcErrorMsg
                    // instead.
                    if(objclsAdmin.AdminInsert()==0)
                    {
                        if(objclsAdmin.IntSuccess==1)
                        {
                            // The connection is closed before redirecting because
                            // Response.Redirect with one argument ends the request, so later lines
                            // would not run.
                            objclsAdmin.dbclose ();
                            objclsAdmin=null;
                            Response.Redirect("admin_list.aspx?type=addAdmin&nav=ADL");
                        }
                        else if(objclsAdmin.IntSuccess==2)
                        {
                            lblMsg.Text="User Name already exist.";
                            objclsAdmin.dbclose ();
                            objclsAdmin=null;
                        }
                        else if(objclsAdmin.IntSuccess==3)
                        {
                            lblMsg.Text="E-mail already exist.";
                            objclsAdmin.dbclose ();
                            objclsAdmin=null;
                        }
                    }
                    else
                    {
                        lblMsg.Text=objclsAdmin.VcErrorMsg;
                        objclsAdmin.dbclose ();
                        objclsAdmin=null;
                    }
                }
                else
                    lblMsg.Text=validationerror;
            }
        }

        /// <summary>
        /// Hooks the submit button and the Load event; it is called from OnInit so that the
        /// handlers exist before postback events are raised.
        /// </summary>
        private void InitializeComponent()
        {    
            this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Nothing is done on the first request; the form starts empty.
            if(!Page.IsPostBack)
            {
            }
        }
    }
}
