namespace Classic
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;	
	using System.Web.UI.HtmlControls;
	/// <summary>
	///		Summary description for models_list.
	/// </summary>
	public class models_list : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgModels;
		private DataView dv;
		protected System.Web.UI.WebControls.Label lblMessage;
		/// <summary>
		/// The field belongs to this page instance, so each request has its own copy. The delete
		/// handler sets it just before DeleteModel reads it.
		/// </summary>
		int intModel=0;

		#region DeleteModel
		public void DeleteModel()
		{
			clsAdmin objAdmin=new clsAdmin();
			objAdmin.IntModel=intModel;

			// A return of 0 means success and the grid is rebound. Otherwise the grid is not
			// rebound and the error text from clsAdmin is shown.
			if(objAdmin.DeleteModel()==0)
			{
				lblMessage.Text="Model Deleted Successfully";
				GetModels();
			}
			else
				lblMessage.Text=objAdmin.VcErrorMsg;
			objAdmin.dbclose();
			objAdmin=null;
			
		}
		#endregion
		#region dgModels_ItemCommand
		private void dgModels_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if(e.CommandName == "Delete")
			{
				// Cells[0] must hold the numeric model id, or int.Parse throws.
				intModel = int.Parse(e.Item.Cells[0].Text);
				DeleteModel();
			}
		}
		#endregion
		#region dgModels_ItemDataBound
		private void dgModels_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				ImageButton ibtnDel = ((ImageButton)e.Item.FindControl("ibtnDelete"));
				ibtnDel.Attributes["onclick"] = "javascript:return confirm('Are you sure you want to Delete this Model')";

			}

		}
		#endregion
		#region dgModels_PageChanged
		private void dgModels_PageChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgModels.CurrentPageIndex = e.NewPageIndex;
			GetModels();
		}
		#endregion
		#region Get Models
		public void GetModels()
		{
			// The grid is shown again here because an empty result hides it.
			dgModels.Visible=true;
			clsAdmin objAdmin=new clsAdmin();
			dv = objAdmin.GetModels().Tables[0].DefaultView;
			if(dgModels.CurrentPageIndex > 0 && dgModels.CurrentPageIndex * dgModels.PageSize >= dv.Count)
				dgModels.CurrentPageIndex = Math.Max(0, (dv.Count - 1) / dgModels.PageSize);
			dgModels.DataSource = dv;
			dgModels.DataBind();
			if(dgModels.Items.Count == 0)
			{
				lblMessage.Text = "There are no Models";
				dgModels.Visible=false;
			}
			objAdmin.dbclose();
			objAdmin=null;			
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
			this.dgModels.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgModels_ItemCommand);
			this.dgModels.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgModels_PageChanged);
			this.dgModels.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgModels_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region Page_Load
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if(!Page.IsPostBack)
			{
				// Only "UpdateModel" and "AddModel" set a message. Any other type value is
				// ignored.
				if(Request.QueryString["type"]!=null)
				{
					if(Request.QueryString["type"]=="UpdateModel")
						lblMessage.Text="Model Updated Successfully";
					if(Request.QueryString["type"]=="AddModel")
						lblMessage.Text="Model Added Successfully";
				}
				GetModels();

			}
		}
		#endregion

	}
}
