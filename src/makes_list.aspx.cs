/*
 * Shows the makes returned by clsAdmin.GetMakes in a paged grid and deletes one on request. The
 * delete command stores the id from the row's first cell in intMake. DeleteMake then passes it to
 * clsAdmin and, on success, rebinds through GetMakes. Page_Load shows an add or update message
 * named in the query string before the first bind.
 */
namespace Classic
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	
	/// <summary>
	///		Summary description for makes_list.
	/// </summary>
	public class makes_list : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgMakes;
		protected System.Web.UI.WebControls.Label lblMessage;

		#region members
		private DataView dv;
		/// <summary>
		/// Set by dgMakes_ItemCommand just before DeleteMake reads it. It is not kept between
		/// requests.
		/// </summary>
		private int intMake = 0;
		#endregion
		
		#region members methods
		public void DeleteMake()
		{
			clsAdmin accAdmin = new clsAdmin();
			accAdmin.IntMake = intMake;

			if (accAdmin.DeleteMake() == 0)
			{
				lblMessage.Text = "Make Deleted Successfully";
				GetMakes();
			}
			else
				lblMessage.Text = accAdmin.VcErrorMsg;    
			accAdmin.dbclose();
			accAdmin = null;
		}
		#endregion

		#region OnItemCommand
		private void dgMakes_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if(e.CommandName == "Delete")
			{
				// The first cell must hold the make id as plain numeric text for int.Parse to
				// succeed.
				intMake = int.Parse(e.Item.Cells[0].Text);
				DeleteMake();
			}
		}
		#endregion
		#region Item Data Bound
		private void dgMakes_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
			{
				ImageButton btnDelete = (ImageButton)e.Item.FindControl("ibtnDelete");
				btnDelete.Attributes["onclick"] = "javascript:return confirm('Are you sure you want to Delete this Make')";
			}			
		}
		#endregion
		#region Page Index Changed handler
		private void dgMakes_PageChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgMakes.CurrentPageIndex = e.NewPageIndex;
			GetMakes();
	}
	#endregion
		#region Page Load routine
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				if(Request.QueryString["type"] != null)
				{
					if (Request.QueryString["type"]== "UpdateMake")
						lblMessage.Text = "Make Updated Successfully";
					if (Request.QueryString["type"] == "AddMake")
						lblMessage.Text = "Make Added Successfully";	
				}
				GetMakes();
			}
		}
		#endregion
		public void GetMakes()
		{
			// Made visible first, so a grid hidden by an earlier empty result shows again once
			// rows exist.
			dgMakes.Visible = true; 
			clsAdmin accAdmin= new clsAdmin();
			dv = accAdmin.GetMakes().Tables[0].DefaultView;
			dgMakes.DataSource = dv;
			// Pulls the page index back when the page would start past the last row. With PageSize
			// 10 and 21 rows, deleting the only row on page index 2 leaves 20 rows. Since 2 * 10
			// >= 20, the index becomes (20 - 1) / 10 = 1. With no rows left, integer division
			// gives 0.
			if (dgMakes.CurrentPageIndex > 0 && dgMakes.CurrentPageIndex * dgMakes.PageSize >= dv.Count)
				dgMakes.CurrentPageIndex = Math.Max(0, (dv.Count - 1) / dgMakes.PageSize);
			dgMakes.DataBind();
			if( dgMakes.Items.Count == 0)
			{
				lblMessage.Text ="There are no Makes";
				dgMakes.Visible = false;
			}
			accAdmin.dbclose();
			accAdmin = null; 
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
			this.dgMakes.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgMakes_ItemCommand);
			this.dgMakes.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgMakes_PageChanged);
			this.dgMakes.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgMakes_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
}
}
