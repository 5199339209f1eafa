/*
 * Admin page that lists bug reports, filtered by a status taken from the query string, and lets
 * the admin delete or update a report from the grid's row buttons. GetBugList loads and binds the
 * data. The row command handler copies the clicked row's id from the first cell into intBugReport,
 * then DeleteBug or UpdateBug acts on it and rebinds the list on success. Each data access object
 * is closed after use.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Classic.Admin
{
	/// <summary>
	/// Summary description for bugreport_list.
	/// </summary>
	public class bugreport_list : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgBugs;
		protected System.Web.UI.WebControls.Label lblMessage;
		private DataView dv;

		private static int Featured=0;
		/// <summary>
		/// Id of the report being acted on; dgBugs_ItemCommand sets it just before calling
		/// DeleteBug or UpdateBug, which read it, so it only has meaning within that postback.
		/// </summary>
		private int intBugReport=0;

		/// <summary>
		/// Binds only on the first request; on postbacks the grid comes back from view state, and
		/// the event handlers rebind after their changes.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if (!Page.IsPostBack)
				GetBugList();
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
			this.dgBugs.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgBugs_ItemCommand);
			this.dgBugs.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgBugs_PageChanged);
			this.dgBugs.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgBugs_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		public void GetBugList()
		{	
			lblMessage.Text="";
			dgBugs.Visible=true;
			clsAdmin objBug = new clsAdmin();
			// The type parameter chooses the status filter and defaults to 1; a non-numeric value
			// makes int.Parse throw.
			if(Request.QueryString["type"] !=null)
				objBug.IntStatus = int.Parse(Request.QueryString["type"]);
			else
				objBug.IntStatus =1;

			dv = objBug.GetAllBugReports().Tables[0].DefaultView;
			dgBugs.DataSource = dv;
			dgBugs.DataBind();			

			// Checked after DataBind because Items is only filled by binding; an empty result
			// hides the grid and shows the message instead.
			if(dgBugs.Items.Count ==0)
			{
				lblMessage.Text="There are no Bugs Reported";
				dgBugs.Visible=false;
			}
			objBug.dbclose();
			objBug=null;
		}
		
		private void dgBugs_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if(e.CommandName=="Delete")
			{
				// Cells[0] must hold the numeric report id, and both commands read it from there.
				intBugReport=int.Parse(e.Item.Cells[0].Text);
				DeleteBug();
			}
			if(e.CommandName=="BugReported")
			{
				intBugReport=int.Parse(e.Item.Cells[0].Text);
				UpdateBug();
			}
		}

		private void dgBugs_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if( e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem )
			{
				// Cells[1] holds the status: 1 swaps in the close icon, 2 hides the button, and
				// any other value keeps the markup's defaults.
				Featured = int.Parse(e.Item.Cells[1].Text);
				
				ImageButton ibtnFeatured =(ImageButton ) e.Item.FindControl("ibtnFeatured");
				if(Featured == 1)
				{
					ibtnFeatured.ImageUrl="../images/admin/close_icon1.gif";
					ibtnFeatured.ToolTip="Bug Open";				
				}
				if(Featured ==2)
					ibtnFeatured.Visible=false;
				
				ImageButton ibtnDelete =(ImageButton) e.Item.FindControl("ibtnDelete");
				// The confirm returns false when the user cancels, which stops the postback so no
				// Delete command fires.
				ibtnDelete.Attributes["onclick"]="javascript:return confirm('Are you sure you want to Delete this Bug Reported')";

			}
		}

		private void dgBugs_PageChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid does not keep its data source across postbacks, so the new page must be
			// rebound from fresh data.
			dgBugs.CurrentPageIndex = e.NewPageIndex;
			GetBugList();
		}

		public void DeleteBug()
		{
			clsAdmin objBug = new clsAdmin();
			objBug.IntBugReport=intBugReport;
			int intResult = objBug.DeleteBug();
			// The list is rebound only on success; otherwise the data object's error text is shown
			// and the grid keeps its view-state rows.
			if(intResult ==(int) enumResultType.Success)
			{
				lblMessage.Text="Bug report Deleted Succssflly";
				GetBugList();
			}
			else
				lblMessage.Text = objBug.VcErrorMsg;

			objBug.dbclose();
			objBug=null;	
		}

		public void UpdateBug()
		{
			clsAdmin objBug = new clsAdmin();
			objBug.IntBugReport=intBugReport;
			int intResult = objBug.UpdateBug();
			if(intResult ==(int) enumResultType.Success)
			{
				lblMessage.Text="Bug report Updated Succssflly";
				GetBugList();
			}
			else
				lblMessage.Text = objBug.VcErrorMsg;

			objBug.dbclose();
			objBug=null;
		}
	}
}
