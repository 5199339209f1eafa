/*
 * Adds a model name under a chosen make. On first load GetMakes fills the make list; on a valid
 * submit, ibtnSubmit_Click inserts the model, then either redirects to models_list.aspx or shows
 * why the insert was refused.
 */
namespace Classic
{
	using System.Data.SqlClient;
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	public class add_model : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList drpMake;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrMake;
		protected System.Web.UI.WebControls.ValidationSummary valsMake;
		protected System.Web.UI.WebControls.TextBox txtModel;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrModel;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.WebControls.Label lblMsg;

		//****************************************  MAKE LIST   *************************************************//
		public void GetMakes()
		{
			// Binds the makes, removes the "All Makes" entry and puts "Select Make" with an empty
			// value at the top. If the reader has no rows the list stays empty and the data
			// object's error text is shown.
			clsMake	cls_Make	=	new	clsMake();
			SqlDataReader dr		=	cls_Make.MakeSelectAll();
			if(dr.HasRows)
			{
				drpMake.DataSource		=	dr;
				drpMake.DataTextField	=	"vcMake";
				drpMake.DataValueField	=	"intMake";
				drpMake.DataBind();
				ListItem item		=	drpMake.Items.FindByText("All Makes");
				drpMake.Items.Remove(item);
				drpMake.Items.Insert(0,new ListItem("Select Make",""));
			}
			else
			{
				lblMsg.Text		=	cls_Make.VcErrorMsg;
			}
			cls_Make.dbclose();
			cls_Make	=	null;
		}

		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(!Page.IsValid)
				return;
			clsAdmin cls_Admin = new clsAdmin();
			cls_Admin.IntMake = int.Parse(drpMake.SelectedItem.Value);
			cls_Admin.VcModel = txtModel.Text;
			int num = cls_Admin.ModelInsert();
			// A zero return with IntSuccess 1 means the model was added. A zero return with any
			// other IntSuccess is reported as an existing model, and a non-zero return shows
			// VcErrorMsg. dbclose runs before Response.Redirect because the redirect ends the
			// response and the closing lines below are not reached.
			if(num == 0)
			{
				if(cls_Admin.IntSuccess == 1)
				{
					cls_Admin.dbclose();
					cls_Admin = null;
					Response.Redirect("models_list.aspx?type=AddModel&nav=MOM");
				}
				else
					lblMsg.Text = "Model Alredady Exists For Same Make Or Different Make";
			}
			else
				lblMsg.Text = cls_Admin.VcErrorMsg;

			cls_Admin.dbclose();
			cls_Admin = null;
		}

		#region Web Form Code
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Makes are bound only on first load so the posted selection survives postbacks.
			if(!IsPostBack)
				GetMakes();
		}

		private void InitializeComponent()
		{    
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}
