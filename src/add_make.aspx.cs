/*
 * Admin page for adding a make: on submit, the text box value goes to clsAdmin.MakeInsert, and the
 * outcome either redirects to the makes list or shows a message in lblMsg.
 */
namespace Classic
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using HandleUrl;

	public class add_make : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.WebControls.Label lblMsg;
		protected System.Web.UI.WebControls.TextBox txtMake;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrMake;
		protected System.Web.UI.WebControls.ValidationSummary valsMake;
		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			clsAdmin objAdmin = new clsAdmin();
			objAdmin.VcMake = txtMake.Text;
			// A zero return leads to the IntSuccess check; any other return shows VcErrorMsg.
			if (objAdmin.MakeInsert() == 0)
			{
				if (objAdmin.IntSuccess == 1)
				{
					// Closed here because Response.Redirect ends the request, so the close below
					// would not run.
					objAdmin.dbclose();
					objAdmin = null;
					Response.Redirect("makes_list.aspx?type=AddMake&nav=MAM");
				}
				else
				{
					lblMsg.Text = "Make Already Exists";
				}
			}
			else
			{
				lblMsg.Text = objAdmin.VcErrorMsg;
			}
			// Runs for both message outcomes.
			objAdmin.dbclose();
			objAdmin = null;
		}

		private void InitializeComponent()
		{    
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		protected override void OnInit(System.EventArgs e)
		{
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			InitializeComponent();
			base.OnInit(e);
		}
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				
			} 
		}
	}
}
