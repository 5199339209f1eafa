/*
 * Lists forum categories in a paged grid and lets an admin delete one. Page_Load shows a one-time
 * add or update message read from the session and then binds the grid. The delete command and the
 * page change both refresh the grid through BindDataTodgCategory. Each data access creates its own
 * clsForum and calls dbclose on it when finished.
 */
namespace Classic
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	
	/// <summary>
	///		Summary description for forum_category.
	/// </summary>
	public class forum_category : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgCategory;
		protected System.Web.UI.WebControls.Label lblMessage;

		#region Page Load routine
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The label is reset on every request, so a message from an earlier postback is not
			// carried over by view state.
			lblMessage.Text = "";
			if(!(Page.IsPostBack))
			{
				if (Session["type"] != null)
				{
					switch(Session["type"].ToString())
					{
						case "A":
							lblMessage.Text = "Category Added Succesfully.";
							break;
						case "E":
							lblMessage.Text = "Category Updated Succesfully.";
							break;
					}	
					// Clearing the key makes the message show only once. Any value other than "A"
					// or "E" is dropped without a message.
					Session["type"] = null;
				}
				BindDataTodgCategory();
			}
		}
		#endregion
		#region Bind data to Category grid
		/// <summary>
		/// To Bind Data to Category Grid
		/// </summary>
		private void BindDataTodgCategory()
		{
			clsForum accForum = new clsForum();
			dgCategory.DataSource = accForum.ForumCategoriesSelect();
			dgCategory.DataBind();
			accForum.dbclose();
			accForum = null;
			// An empty result replaces any message set just before. Deleting the last category
			// therefore shows "There are no forum categories" rather than the delete confirmation.
			if (dgCategory.Items.Count == 0)
			{
				dgCategory.Visible = false;
				lblMessage.Visible = true;
				lblMessage.Text = "There are no forum categories";					
			}
			else
				dgCategory.Visible = true;	
		}
		#endregion
		#region dgcategory ItemCommand
		private void dgCategory_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if(e.CommandName == "Delete")
			{
				clsForum accForum = new clsForum();
				// CommandArgument must hold an integer id, or int.Parse throws.
				accForum.IntCatId = int.Parse(e.CommandArgument.ToString());
				if(accForum.ForumCategoryDelete() == 0)
				{ 
					lblMessage.Text = "Category deleted Successfully.";
					// Returning to the first page keeps the grid from pointing at a page that no
					// longer exists once the row is gone.
					dgCategory.CurrentPageIndex = 0;
					BindDataTodgCategory();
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
		private void dgCategory_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
			{
				ImageButton btnDelete = (ImageButton)e.Item.FindControl("ibtnDelete");
				// If the browser confirm is cancelled it returns false, which stops the postback,
				// so the delete command never reaches the server.
				btnDelete.Attributes.Add("onClick","javascript:return confirm('Are you sure want to delete this Category?');");
			}			
		}
		#endregion
		#region Page Index Changed handler
		private void dgCategory_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgCategory.CurrentPageIndex = e.NewPageIndex;
			BindDataTodgCategory();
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
			this.dgCategory.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgCategory_ItemCommand);
			this.dgCategory.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgCategory_PageIndexChanged);
			this.dgCategory.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgCategory_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
