/*
 * Shows the business categories in a paged DataGrid and lets the user delete rows. On the first
 * request, Page_Load turns a status code from the query string into a message and then fills the
 * grid through BindBusinessCategories. On postbacks, the delete and paging handlers wired in
 * InitializeComponent rebind through that same method. Each database use creates its own
 * clsBusinessCategory and calls dbclose on it after binding.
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
	/// Summary description for Business_category.
	/// </summary>
	public class view_Business_category : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgBusinessCategories;
		protected System.Web.UI.WebControls.Label lblMessage;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binding happens only on the first request; on postbacks the handlers rebind when
			// they need to.
			if(!this.IsPostBack)
			{
				if(Request.QueryString["status"] != null)
				{
					if(Request.QueryString["status"] == "sbca")
						lblMessage.Text = "Business Category added Successfully";
					if(Request.QueryString["status"] == "sbcu")
						lblMessage.Text = "Business Category updated Successfully";
				}
				BindBusinessCategories();
			}
		}

		private void BindBusinessCategories()
		{
			clsBusinessCategory objCategory  = new clsBusinessCategory();
			dgBusinessCategories.DataSource = objCategory.GetAllBusinessCategories();
			dgBusinessCategories.DataBind();
			// Items counts only the current page's rows; when it is zero the grid is hidden and
			// this text overwrites any status message from Page_Load.
			if(dgBusinessCategories.Items.Count == 0)
			{
				lblMessage.Text = "There are no Business Categories";
				dgBusinessCategories.Visible = false;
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
			this.dgBusinessCategories.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgBusinessCategories_ItemCommand);
			this.dgBusinessCategories.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgBusinessCategories_PageIndexChanged);
			this.dgBusinessCategories.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgBusinessCategories_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void dgBusinessCategories_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if(e.CommandName == "Delete")
			{
				clsBusinessCategory objCategory = new clsBusinessCategory();
				// CommandArgument carries the row's category id; int.Parse throws if it is not
				// numeric.
				objCategory.IntBusinessId = int.Parse(e.CommandArgument.ToString());
				objCategory.IntStatus=0;
				int result = objCategory.BusinessCategoryDelete();
				objCategory.dbclose();
				objCategory=null;
				
				// Steps back one page before rebinding, so page 2 becomes 1 and page 0 stays 0.
				dgBusinessCategories.CurrentPageIndex = (dgBusinessCategories.CurrentPageIndex >0) ? dgBusinessCategories.CurrentPageIndex-1 : 0;
				
				lblMessage.Visible = true;
				// BusinessCategoryDelete returning 0 is reported as success; any other value is
				// reported as failure.
				if(result == 0)
					lblMessage.Text = "Business Category deleted successfully  ";
				else
					lblMessage.Text = "Failed to delete Business Category";
				BindBusinessCategories();
			}
		}

		private void dgBusinessCategories_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
			{
				ImageButton ibtnDelete = (ImageButton) e.Item.FindControl("ibtnDelete");
				// Cancelling the dialog makes onclick return false, so no postback happens and the
				// Delete command never reaches ItemCommand.
				ibtnDelete.Attributes["onclick"] = "javascript:return confirm('Are you sure you want to Delete this Category')";
			}
		}

		private void dgBusinessCategories_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgBusinessCategories.CurrentPageIndex = e.NewPageIndex;
			BindBusinessCategories();
		}
	}
}
