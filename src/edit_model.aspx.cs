/*
 * Lets an administrator change one model's make and name, with the model picked by the "mid" query
 * string. On the first request the make list is bound, and then the model's stored values are
 * selected into it, so the two loads must run in that order. The image button saves the changes
 * and returns to the model list, or shows the error text on the page.
 */
namespace Classic
{
	using System;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for edit_model.
	/// </summary>
	public class edit_model : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblMsg;
		protected System.Web.UI.WebControls.TextBox txtModel;
		protected System.Web.UI.WebControls.DropDownList drpMake;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrMake;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrModel;
		protected System.Web.UI.WebControls.ValidationSummary valsModel;
	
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
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Postbacks skip reloading so that the user's edits, kept in view state, are not
			// overwritten.
			if(!Page.IsPostBack)
			{
				GetMakes();
				GetModelDetails();
			}
		}

		public void GetMakes()
		{
			clsMake objMake = new clsMake();
			SqlDataReader dtrGetMakes = objMake.MakeSelectAll();
			
			if(dtrGetMakes.HasRows)
			{
				drpMake.DataSource = dtrGetMakes;
				drpMake.DataTextField = "vcMake";
				drpMake.DataValueField = "intMake";
				drpMake.DataBind();
				// The "All Makes" entry is dropped and an empty-valued "Select Make" prompt is put
				// first.
				ListItem itAllMake = drpMake.Items.FindByText("All Makes");
				drpMake.Items.Remove(itAllMake);
				drpMake.Items.Insert(0, new ListItem("Select Make",""));
			}
			else
			{
				lblMsg.Text = objMake.VcErrorMsg;
			}
			objMake.dbclose();
			objMake=null;
		}

		public void GetModelDetails()
		{
			clsAdmin objAdmin = new clsAdmin();
			// The query string must carry an integer "mid", because int.Parse throws otherwise.
			objAdmin.IntModel = int.Parse(Request.QueryString["mid"]);
			SqlDataReader dtrAdmin = objAdmin.GetModelDetails();
			if(dtrAdmin.HasRows)
			{
				while(dtrAdmin.Read())
				{
					if(dtrAdmin["vcMake"]!=System.DBNull.Value)
						drpMake.Items.FindByText(dtrAdmin["vcMake"].ToString()).Selected = true;
					if(dtrAdmin["vcModel"]!=System.DBNull.Value)
						txtModel.Text = dtrAdmin["vcModel"].ToString();
				}
				dtrAdmin.Close();
			}
			else
			{
				lblMsg.Text = objAdmin.VcErrorMsg;
			}
			objAdmin.dbclose();
			objAdmin = null;
		}

		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(!Page.IsValid)
				return;
			clsAdmin objAdmin = new clsAdmin();
			objAdmin.IntModel = int.Parse(Request.QueryString["mid"]);
			objAdmin.IntMake = int.Parse(drpMake.SelectedItem.Value);
			objAdmin.VcModel = txtModel.Text;
			// A zero return means success. Response.Redirect ends the request, so the cleanup
			// below runs only on the error path.
			if(objAdmin.UpdateModelDetails()==0)
			{
				objAdmin.dbclose();
				objAdmin = null;
				Response.Redirect("models_list.aspx?type=UpdateModel&nav=MOM");
			}
			else
			{
				lblMsg.Text = objAdmin.VcErrorMsg;
			}
			
			objAdmin.dbclose();
			objAdmin = null;
		}

	}
}
