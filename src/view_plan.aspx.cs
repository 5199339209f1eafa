namespace Classic
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for view_plan.
	/// </summary>
	public class view_plan : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgPlans;

		protected System.Web.UI.WebControls.Label lblMessage;
	
		#region Bind Ad Plans
		private void BindAdPlans()
		{
			clsAdTitle objAdTitle = new clsAdTitle();
			// The plans are bound straight from GetAllAdPlans, with no DataView or sorting.
			dgPlans.DataSource = objAdTitle.GetAllAdPlans();
			dgPlans.DataBind();
			if(dgPlans.Items.Count == 0)
				lblMessage.Text = "There are no Plans";
			objAdTitle.dbclose();
			objAdTitle=null;
		
		}
		#endregion
		#region dgPlans_PageIndexChanged
		private void dgPlans_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
	    {
		    // The page index must be set before rebinding. Each page change fetches all plans
		    // again.
		    dgPlans.CurrentPageIndex = e.NewPageIndex;
		    BindAdPlans();
            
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
			this.dgPlans.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgPlans_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region Page_Load
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if(!Page.IsPostBack)
			{
				// Only "spu" sets a message. Other status values are ignored.
				if(Request.QueryString["status"]!=null)
					if(Request.QueryString["status"]=="spu")
						lblMessage.Text="Price updated Successfully";
				BindAdPlans();


		
				
			}
		}
		#endregion
	
	}
}
