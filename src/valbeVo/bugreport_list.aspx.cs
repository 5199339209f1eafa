namespace Classic.valbeVo
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using FredCK.FCKeditorV2;
    using System.Web.UI;

	/// <summary>
	///		Summary description for bugreport_list.
	/// </summary>
	public class bugreport_list : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgBugs;
		private DataView dv;
		protected System.Web.UI.WebControls.Label lblMessage;
		/// <summary>
		/// The selected bug id is held in an instance field, so it belongs to the current request
		/// only.
		/// </summary>
		int intBugReport = 0;
		/// <summary>
		/// Static and shared across requests; it only carries the status of the row being
		/// bound.
		/// </summary>
		static int Featured = 0;

		//for delete
		public void DeleteBug()
		{
            clsAdmin objAdmin = new clsAdmin();
            objAdmin.IntBugReport = intBugReport;
			if(objAdmin.DeleteBug() == 0)
			{
				lblMessage.Text = "Bug report Deleted Succssflly";
				GetBugList();
			}
			else
			{
				lblMessage.Text = objAdmin.VcErrorMsg;
			}
            objAdmin.dbclose();
            objAdmin = null;		
		}

				
		private void dgBugs_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if(e.CommandName == "Delete")
			{
				// Cell 0 must hold the numeric bug id; a non-numeric cell makes int.Parse throw.
				intBugReport = int.Parse(e.Item.Cells[0].Text);
				DeleteBug();
			}
			if(e.CommandName == "BugReported")
			{
				intBugReport = int.Parse(e.Item.Cells[0].Text);
				UpdateBug();
			}
		}

		private void dgBugs_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
			{
				// Cell 1 holds the status: 1 shows the open icon, 2 hides the button, any other
				// value leaves the markup default.
				Featured = int.Parse(e.Item.Cells[1].Text);
				ImageButton ibtnFeatured = (ImageButton)e.Item.FindControl("ibtnFeatured");
				if(Featured == 1)
				{
					ibtnFeatured.ImageUrl = "../images/admin/close_icon1.gif";
					ibtnFeatured.ToolTip = "Bug Open";
				}
				else if(Featured == 2)
				{
					ibtnFeatured.Visible = false;
				}
				ImageButton ibtnDelete = (ImageButton)e.Item.FindControl("ibtnDelete");
				// The client-side confirm cancels the postback when the admin declines, so no
				// Delete command is raised.
				ibtnDelete.Attributes["onclick"] = "javascript:return confirm('Are you sure you want to Delete this Bug Reported')";
			}
		}

		private void dgBugs_PageChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgBugs.CurrentPageIndex = e.NewPageIndex;
			GetBugList();
		}

		public void GetBugList()
		{
			lblMessage.Text = "";
			dgBugs.Visible = true;
			clsAdmin objAdmin = new clsAdmin();
			// The type query value selects which status is listed; without it status 1 is used,
			// and a non-numeric value throws.
			if (Request.QueryString["type"] != null)
				objAdmin.IntStatus = int.Parse(Request.QueryString["type"]);
			else
				objAdmin.IntStatus = 1;
            dv = objAdmin.GetAllBugReports().Tables[0].DefaultView;
			dgBugs.DataSource = dv;
			if (dgBugs.AllowPaging && !dgBugs.AllowCustomPaging && dgBugs.CurrentPageIndex > 0 && dgBugs.CurrentPageIndex * dgBugs.PageSize >= dv.Count)
				dgBugs.CurrentPageIndex = Math.Max(0, (dv.Count - 1) / dgBugs.PageSize);
			dgBugs.DataBind();
			// An empty result hides the grid so only the message shows.
			if(dgBugs.Items.Count == 0)
			{
				lblMessage.Text = "There are no Bugs Reported";
				dgBugs.Visible = false;
			}
            objAdmin.dbclose();
            objAdmin = null;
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
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgBugs.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgBugs_ItemCommand);
			this.dgBugs.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgBugs_PageChanged);
			this.dgBugs.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgBugs_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if (!Page.IsPostBack)
			{
				// Binding only on first load lets paging and row commands rebind themselves after
				// acting.
				GetBugList();
			}			
		}

		//for Updateting the Featured Column
		public void UpdateBug()
		{
			clsAdmin objAdmin = new clsAdmin();
			objAdmin.IntBugReport = intBugReport;
			if(objAdmin.UpdateBug() == 0)
			{
				lblMessage.Text = "Bug report Updated Succssflly";
				GetBugList();
			}
			else
			{
				lblMessage.Text = objAdmin.VcErrorMsg;
			}
			objAdmin.dbclose();
			objAdmin = null;		
		}
	}
}
