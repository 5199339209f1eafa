/*
 * Edits an administrator's username, password and email. The first request reads the id from the
 * query string into AdminID, which ViewState carries across postbacks, and fills the form. The
 * submit handler then checks the password and saves through clsAdmin.AdminUpdate, redirecting to
 * the admin list on success. Leaving both password boxes blank keeps the stored password, which
 * GetCurrentPassword fetches again.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace Classic
{
	/// <summary>
	/// Summary description for edit_admin.
	/// </summary>
	public class edit_admin : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ValidationSummary valsAdminLogin;
		protected System.Web.UI.WebControls.Label lblMsg;
		protected System.Web.UI.WebControls.TextBox txtUserName;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrUserName;
		protected System.Web.UI.WebControls.TextBox txtPassword;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrPassword;
		protected System.Web.UI.WebControls.TextBox txtConfirmPassword;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrConformPassword;
		protected System.Web.UI.WebControls.CompareValidator valcConformPassword;
		protected System.Web.UI.WebControls.TextBox txtEmail;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrEmailID;
		protected System.Web.UI.WebControls.RegularExpressionValidator valeEmailID;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		private int AdminID
		{
			// Reads 0 until AdminUserProfile has stored an id.
			get { return ViewState["AdminID"] != null ? (int)ViewState["AdminID"] : 0; }
			set { ViewState["AdminID"] = value; }
		}

		public void AdminUserProfile()
		{
			// Convert.ToInt32 gives 0 when the id is missing and throws on text that is not a
			// number.
			AdminID = Convert.ToInt32(Request.QueryString["id"]);
			clsAdmin objAdmin=new clsAdmin();
			objAdmin.IntAdmin = Convert.ToInt32(Request.QueryString["id"]);
			SqlDataReader dr=objAdmin.GetAdminDetails();
			while(dr.Read())
			{
				if(dr["vcUsername"] != System.DBNull.Value)
					txtUserName.Text = dr["vcUsername"].ToString();
				if(dr["vcEmail"]!=System.DBNull.Value)
					txtEmail.Text= dr["vcEmail"].ToString();
			
			}
			dr.Close();
			objAdmin.dbclose();
			objAdmin = null;
		}

		private string GetCurrentPassword()
		{
			string password = "";
			clsAdmin objAdmin=new clsAdmin();
			objAdmin.IntAdmin = AdminID;
			SqlDataReader dr=objAdmin.GetAdminDetails();
			while(dr.Read())
			{
				if(dr["vcPassword"] != System.DBNull.Value)
					password = dr["vcPassword"].ToString();
			}
			dr.Close();
			objAdmin.dbclose();
			objAdmin = null;
			return password;
		}

		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(Page.IsValid)
			{
				lblMsg.Text = "";
				string valMsg="";
				bool checkVal=true;
				string password = txtPassword.Text;
				// Both boxes empty means keep the current password; otherwise the typed value must
				// have at least 6 characters, e.g. a 5-character entry is rejected and nothing is
				// saved.
				if(password.Length == 0 && txtConfirmPassword.Text.Length == 0)
					password = GetCurrentPassword();
				else if(password.Length < 6)
				{
					valMsg += "<br>Password Between 6 to 12 charecters.";
					checkVal = false;
				}
				if(checkVal)
				{
					clsAdmin objAdmin=new clsAdmin();
					objAdmin.IntAdmin = AdminID;
					objAdmin.VcUsername=txtUserName.Text;
					objAdmin.VcPassword=password;
					objAdmin.VcEmail=txtEmail.Text;
					// A return of 0 means the update call ran; IntSuccess then gives the outcome,
					// 1 for saved and 2 for a username that is already taken.
					if(objAdmin.AdminUpdate() == 0)
					{
						if(objAdmin.IntSuccess == 1)
						{
							// The connection is closed before Response.Redirect, because the
							// redirect ends the request and code after it does not run.
							objAdmin.dbclose();
							objAdmin = null;
							Response.Redirect("admin_list.aspx?type=editAdmin&nav=ADL");
						}
						else if(objAdmin.IntSuccess == 2)
						{
							lblMsg.Text="Username already exist.";
							objAdmin.dbclose();
							objAdmin = null;
						}
					}
					else
					{
						// When AdminUpdate does not return 0, the error text comes from the data
						// class itself.
						lblMsg.Text = objAdmin.VcErrorMsg;
						objAdmin.dbclose();
						objAdmin = null;
					}
				}
				else
					lblMsg.Text=valMsg;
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
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The required-field validators on both password boxes are switched off on every
			// request, so a blank password can be submitted to keep the current one.
			valrPassword.Enabled = false;
			valrConformPassword.Enabled = false;
			if(!Page.IsPostBack)
			{
				AdminUserProfile();
			}
		}
	}
}
