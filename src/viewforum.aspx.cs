/*
 * Lists the topics of one forum post, chosen by the forumid query value, in a paged grid with
 * inline edit, rename and delete. Every grid event sets EditItemIndex or CurrentPageIndex and then
 * calls BindDataTodgForum, which queries clsForum again and hides the grid behind a status label
 * when no topic comes back. Update and delete treat a return of 0 as success; any other value
 * shows VcErrorMsg and leaves the grid unbound.
 */
namespace Classic
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for viewforum.
	/// </summary>
	public class viewforum : System.Web.UI.Page
	{
		#region "Variables..."
		#region "Page Objects..."
		protected System.Web.UI.WebControls.DataGrid dgForum;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Label lblStatusMessage;
		#endregion
		#endregion

		#region "Events..."

		#region "dgForum_ItemCommand..."
		private void dgForum_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if(e.CommandName == "Edit")
			{
				dgForum.EditItemIndex = e.Item.ItemIndex;
				BindDataTodgForum();
			}
			else if(e.CommandName == "Update")
			{
				clsForum ObjForum;
				ObjForum = new clsForum();
				// CommandArgument carries the topic id; int.Parse throws if it is not numeric.
				ObjForum.IntForumTopicId = int.Parse(e.CommandArgument.ToString());
				ObjForum.VcTopic = ((TextBox) e.Item.FindControl("txtTopic")).Text.Trim();

				// On failure the grid is not rebound and EditItemIndex is unchanged, so the row
				// stays in edit mode.
				if(ObjForum.ForumTopicUpdate() == 0)
				{
					dgForum.EditItemIndex = -1;
					lblMessage.Text = "Topic updated succesfully.";

					ObjForum.dbclose();
					ObjForum = null;
					BindDataTodgForum();
				}
				else
				{
					lblMessage.Text = ObjForum.VcErrorMsg;

					ObjForum.dbclose();
					ObjForum = null;
				}
			}
			else if(e.CommandName == "Cancel")
			{
				dgForum.EditItemIndex = -1;
				BindDataTodgForum();
			}
			else if(e.CommandName == "Delete")
			{
				clsForum ObjForum;
				ObjForum = new clsForum();
				ObjForum.IntForumTopicId = int.Parse(e.CommandArgument.ToString());

				if(ObjForum.ForumTopicDelete() == 0)
				{
					dgForum.EditItemIndex = -1;
					lblMessage.Text = "Topic deleted succesfully.";
					// Items.Count still holds the rows shown before the delete; if the removed
					// topic was alone on a page past the first, step back one page, so deleting
					// the only row on page index 3 rebinds page 2.
					if(dgForum.Items.Count == 1 && dgForum.CurrentPageIndex > 0)
						dgForum.CurrentPageIndex--;

					ObjForum.dbclose();
					ObjForum = null;
					BindDataTodgForum();
				}
				else
				{
					lblMessage.Text = ObjForum.VcErrorMsg;

					ObjForum.dbclose();
					ObjForum = null;
				}
			}
		}
		#endregion

		#region "dgForum_ItemDataBound..."
		private void dgForum_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Each row's delete button gets a browser confirm; answering Cancel returns false and
			// stops the postback.
			if(e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
				((ImageButton) e.Item.FindControl("ibtnDelete")).Attributes.Add("onClick", "javascript: return confirm('Are you sure want to delete this Topic?');");
		}
		#endregion

		#region "dgForum_PageIndexChanged..."
		private void dgForum_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgForum.CurrentPageIndex = e.NewPageIndex;
			BindDataTodgForum();
		}
		#endregion
		#endregion

		#region "Methods..."

		#region "BindDataTodgForum..."
		/// <summary>
		/// Queries with today's year, month -1 and type 1; a missing forumid makes int.Parse throw.
		/// </summary>
		private void BindDataTodgForum()
		{
			clsForum ObjForum;
			ObjForum = new clsForum();
			ObjForum.IntForumPostId = int.Parse(Request.QueryString["forumid"]);
			ObjForum.IntYear = System.DateTime.Now.Date.Year;
			ObjForum.IntMonth = -1;
			ObjForum.IntType = 1;
			dgForum.DataSource = ObjForum.SelectForumTopicsByForumPostId();
			dgForum.DataBind();

			ObjForum.dbclose();
			ObjForum = null;

			// Items.Count covers only the current page after binding, so an empty page also swaps
			// the grid for the status label.
			if(dgForum.Items.Count == 0)
			{
				lblStatusMessage.Visible = true;
				dgForum.Visible = false;
			}
			else
			{
				lblStatusMessage.Visible = false;
				dgForum.Visible = true;
			}
		}
		#endregion
		#endregion

		#region "Web Form Designer generated code..."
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
			this.dgForum.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgForum_ItemCommand);
			this.dgForum.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgForum_PageIndexChanged);
			this.dgForum.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgForum_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region "Page_Load..."
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(this.Page.IsPostBack == false)
					BindDataTodgForum();
		}
		#endregion
	}
}
