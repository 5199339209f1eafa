/*
 * Lets an admin filter forums by category and delete them from a paged grid. The category
 * drop-down must be filled before the grid is bound, because BindDataTodgForums reads its selected
 * value as the category id. Page_Load shows a one-time add or update message from the session. The
 * category change, delete and page change handlers all refresh the grid through
 * BindDataTodgForums. Each call creates its own clsForum and calls dbclose on it afterwards.
 */
namespace Classic
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	
	/// <summary>
	///		Summary description for forum_moderation.
	/// </summary>
	public class forum_moderation : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList ddlCategory;
		protected System.Web.UI.WebControls.DataGrid dgForums;
		protected System.Web.UI.WebControls.Label lblMessage;

		#region Page Load routine
		private void Page_Load(object sender, System.EventArgs e)
		{
			lblMessage.Text = "";
			if(!Page.IsPostBack)
			{
				if (Session["type"] != null)
				{
					switch(Session["type"].ToString())
					{
						case "A":
							lblMessage.Text = "Forum Added Succesfully.";
							break;
						case "E":
							lblMessage.Text = "Forum Updated Succesfully.";
							break;
					}	
					// Cleared so the add or update message appears only on the first load after it
					// was set.
					Session["type"] = null;
				}
				BindCategories();
				BindDataTodgForums();
			}
		}
		#endregion
		#region Bind Categories
		/// <summary>
		/// To Bind Categories to ddlCategory drop down list 
		/// </summary>
		private void BindCategories()
		{
			clsForum accForum = new clsForum();
			ddlCategory.DataSource = accForum.ForumCategoryList();
			ddlCategory.DataBind();
			accForum.dbclose();
			accForum = null;
			// The "Select" entry is inserted after DataBind, which would otherwise replace it. It
			// sits at index 0, so on first load the selected value is "0".
			ddlCategory.Items.Insert(0,new ListItem("Select","0"));
		}
		#endregion
		#region Bind data to Forum grid
		/// <summary>
		/// To Bind Data to Forum Grid
		/// </summary>
		private void BindDataTodgForums()
		{
			clsForum accForum = new clsForum();
			// SelectedValue must parse as an integer, so every bound category value has to be
			// numeric. While "Select" is chosen, the id passed is 0.
			accForum.IntCatId = int.Parse(ddlCategory.SelectedValue);
			dgForums.DataSource = accForum.ForumPostsSelectByCategoryId();
			dgForums.DataBind();
			accForum.dbclose();
			accForum = null;
			// An empty result replaces any delete confirmation set just before this call.
			if (dgForums.Items.Count == 0)
			{
				dgForums.Visible = false;
				lblMessage.Text = "There are no forums";					
			}
			else
				dgForums.Visible = true;	
		}
		#endregion
		#region ddlCategory_SelectedIndexChanged
		private void ddlCategory_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindDataTodgForums();
		}
		#endregion
		#region dgForums item command
		private void dgForums_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if(e.CommandName == "Delete")
			{
				clsForum accForum = new clsForum();
				accForum.IntForumPostId = int.Parse(e.CommandArgument.ToString());
				if(accForum.ForumPostDelete() == 0)
				{ 
					lblMessage.Text = "Forum Deleted Successfully.";
					// Reset to the first page, since the deleted post may have been the only row
					// on the current page.
					dgForums.CurrentPageIndex = 0;
					BindDataTodgForums();
				}
				else
				{
					lblMessage.Text= accForum.VcErrorMsg;
				}
				accForum.dbclose();
				accForum = null;

			}
		}
		#endregion		
		#region Item Data Bound
		private void dgForums_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
			{
				ImageButton btnDelete = (ImageButton)e.Item.FindControl("ibtnDelete");
				// A false return from confirm cancels the postback of the delete button.
				btnDelete.Attributes.Add("onClick","javascript: return confirm('Are you sure want to delete this Forum?');");
			}			
		}
		#endregion
		#region Page Index Changed handler
		private void dgForums_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgForums.CurrentPageIndex = e.NewPageIndex;
			BindDataTodgForums();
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
			this.ddlCategory.SelectedIndexChanged += new System.EventHandler(this.ddlCategory_SelectedIndexChanged);
			this.dgForums.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgForums_ItemCommand);
			this.dgForums.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgForums_PageIndexChanged);
			this.dgForums.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgForums_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
