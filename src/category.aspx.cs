/*
 * Lists categories in a paged DataGrid, with a text search and per-row delete. On the first
 * request, Page_Load shows a status message from the query string and calls BindCategories. After
 * that, the search button, delete command and paging handlers wired in InitializeComponent each
 * rebind the grid. Each handler creates its own clsCategory and calls dbclose once the grid is
 * bound.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
namespace Classic
{
	/// <summary>
	/// Summary description for category.
	/// </summary>
	public class view_category : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgCategories;
		protected System.Web.UI.WebControls.ImageButton ibtnSearch;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.TextBox txtSearch;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.IsPostBack)
			{
				if(Request.QueryString["status"] != null)
				{
					if(Request.QueryString["status"] == "sca")
						lblMessage.Text = "Category added Successfully";
					if(Request.QueryString["status"] == "scu")
						lblMessage.Text = "Category updated Successfully";
				}
				BindCategories();
			}
		}

		private void BindCategories()
		{
			clsCategory objCategory  = new clsCategory();
			dgCategories.DataSource = objCategory.GetAllCategories();
			dgCategories.DataBind();
			// Items holds only the current page's rows; with none, the grid is hidden and this
			// text overwrites any status message.
			if(dgCategories.Items.Count == 0)
			{
				lblMessage.Text = "There are no Categories";
				dgCategories.Visible = false;
			}
			objCategory.dbclose();
			objCategory=null;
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
			this.ibtnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSearch_Click);
			this.dgCategories.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgCategories_ItemCommand_1);
			this.dgCategories.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgCategories_PageIndexChanged);
			this.dgCategories.SelectedIndexChanged += new System.EventHandler(this.dgCategories_SelectedIndexChanged);
			this.dgCategories.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgCategories_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void dgCategories_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void ibtnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			clsCategory objCategory = new clsCategory();
			// Builds a filter fragment for clsCategory's query. Single quotes are doubled so the
			// text stays inside the literal: O'Neil becomes '%O''Neil%'. The results are ordered
			// by intType.
			objCategory.VcSearch = " and vcCategory like '%" + txtSearch.Text.Trim().Replace("'", "''") + "%' order by intType";
			dgCategories.DataSource = objCategory.GetSearchedCategories();
			dgCategories.DataBind();
			// Unlike BindCategories, an empty search result leaves the grid visible and only sets
			// the message.
			if(dgCategories.Items.Count == 0)
				lblMessage.Text = "There are no Categories";
			objCategory.dbclose();
			objCategory=null;		
	}
	private void dgCategories_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
	{
			
	}

		private void dgCategories_ItemCommand_1(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if(e.CommandName == "Delete")
			{
				clsCategory objCategory = new clsCategory();
				// CommandArgument holds the row's category id; int.Parse throws if it is not
				// numeric.
				objCategory.IntCategoryId = int.Parse(e.CommandArgument.ToString());
				objCategory.IntStatus=0;
				int result = objCategory.CategoryDelete();
				objCategory.dbclose();
				objCategory=null;
				
				// Steps back one page before rebinding: page 3 becomes 2, and page 0 stays 0.
				dgCategories.CurrentPageIndex = (dgCategories.CurrentPageIndex >0) ? dgCategories.CurrentPageIndex-1 : 0;
				
				lblMessage.Visible = true;
				// CategoryDelete returning 0 shows the success text; other values show the failure
				// text.
				if(result == 0)
					lblMessage.Text = "Category deleted successfully  ";
				else
					lblMessage.Text = "Failed to delete Category";
				BindCategories();
			}
		}

		private void dgCategories_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
			{
				ImageButton ibtnDelete = (ImageButton) e.Item.FindControl("ibtnDelete");
				// Cancelling the dialog makes onclick return false, which stops the postback, so
				// no Delete command reaches the server.
				ibtnDelete.Attributes["onclick"] = "javascript:return confirm('Are you sure you want to Delete this Category')";
			}
		}

		private void dgCategories_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Rebinds through BindCategories, so after a search the new page shows the full,
			// unfiltered list.
			dgCategories.CurrentPageIndex = e.NewPageIndex;
			BindCategories();
		}
	}
}
