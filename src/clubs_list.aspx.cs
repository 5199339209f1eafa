/*
 * Lists car clubs in a paged grid where each row can be deleted or switched between featured and
 * not featured. The club ID is read from the first grid cell and the featured flag from the
 * second, so the column order must stay fixed. The command handlers store these values in the
 * intClub and Featured fields. DeleteClub or UpdateClub then passes them through a new
 * clsClubCategory and rebinds through GetClubs. Fields reset on every request, so the values last
 * only for the postback that sets them.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Classic
{
	/// <summary>
	/// Summary description for clubs_list.
	/// </summary>
	public class clubs_list : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgClubs;
		protected System.Web.UI.WebControls.Label lblMessage;
		private int intClub=0;
		/// <summary>
		/// Written both by row binding and by the Featured command, so the command path must pass
		/// it to UpdateClub before any rebind overwrites it.
		/// </summary>
		private bool Featured = false;
		DataView dv;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.IsPostBack)
			{
				// A type of "submitclub" reports an add; any other non-null type reports an
				// update.
				if(Request.QueryString["type"] == "submitclub")
					lblMessage.Text = "Club Added Successfully" ;
				else if(Request.QueryString["type"] != null)
					lblMessage.Text = "Club Profile Updated Successfully" ;
				GetClubs("");
			}	
		}
		
		public void GetClubs(string SortExpression)
		{
			// Made visible again because an earlier empty result may have hidden the grid.
			dgClubs.Visible =true;

			clsClubCategory objClubs = new clsClubCategory();
			dv = objClubs.GetAllClubs().Tables[0].DefaultView;			
			// An empty sort expression keeps the rows in the order the data set returns them.
			dv.Sort = SortExpression;
			dgClubs.DataSource = dv;
			dgClubs.DataBind();
			
			if(dgClubs.Items.Count == 0)
			{
				lblMessage.Text = "There are no Clubs";
				dgClubs.Visible =false;
			}

			objClubs.dbclose();
			objClubs=null;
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
			this.dgClubs.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgClubs_ItemCommand);
			this.dgClubs.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgClubs_PageChanged);
			this.dgClubs.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgClubs_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void dgClubs_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if(e.CommandName == "Delete")
			{
				intClub = int.Parse(e.Item.Cells[0].Text);
				DeleteClub();
			}
			if(e.CommandName == "Featured")
			{
				intClub = int.Parse(e.Item.Cells[0].Text);
				// The current state is read from the row's image. The active image means the club
				// is featured now, so the command turns it off; any other image turns it on.
				if( ((System.Web.UI.WebControls.Image)e.Item.FindControl("ibtnFeatured")).ImageUrl == ("../images/admin/active.gif"))
					Featured = false;
				else
					Featured = true;
				UpdateClub();
			}
		}

		private void dgClubs_PageChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgClubs.CurrentPageIndex = e.NewPageIndex;
			GetClubs("");
		}

		private void dgClubs_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
			{
				// Cells[1] must hold text that bool.Parse accepts, such as True or False, or
				// binding throws.
				Featured = bool.Parse(e.Item.Cells[1].Text);
				ImageButton ibtnFeatured = (ImageButton) e.Item.FindControl("ibtnFeatured");

				if(Featured )
				{
					ibtnFeatured.ImageUrl = "../images/admin/active.gif";
					ibtnFeatured.ToolTip ="Featured";
				}
				else
				{
					ibtnFeatured.ImageUrl = "../images/admin/inactive.gif";
					ibtnFeatured.ToolTip ="inFeatured";
				}
				
				ImageButton ibtnDelete = (ImageButton) e.Item.FindControl("ibtnDelete");
				ibtnDelete.Attributes["onclick"] = "javascript:return confirm('Are you sure you want to Delete this Club')";
			}
		}

		public void DeleteClub()
		{		
			clsClubCategory objClubCategory = new clsClubCategory();
			objClubCategory.IntClub = intClub;			
			
			if(objClubCategory.DeleteCarClub() == 0)
			{
				lblMessage.Text = "Club Deleted Successfully" ;
				// Items.Count is the number of rows on the current page. For example, with
				// PageSize 10 and 21 clubs there are 3 pages, and the last page shows 1 row, so
				// the remainder is 1. The index is then set to 1, which becomes the last page once
				// that row is gone.
				int remainder= dgClubs.Items.Count % dgClubs.PageSize ;
				if(remainder==1 && dgClubs.PageCount > 1)
				dgClubs.CurrentPageIndex= dgClubs.PageCount-2;
				GetClubs("");
			}
			else
				lblMessage.Text = objClubCategory.VcErrorMsg;
			
			objClubCategory.dbclose();
			objClubCategory=null;
		}	

		public void UpdateClub()
		{		
			clsClubCategory objClubCategory = new clsClubCategory();
			objClubCategory.IntClub = intClub;			
			objClubCategory.BFeatured = Featured;

			// A return of 0 counts as success and triggers a rebind; otherwise the grid stays as
			// it is and VcErrorMsg is shown.
			if(objClubCategory.UpdateFeaturedClub() == 0)
			{
				lblMessage.Text = "Club Updated Successfully" ;
				GetClubs("");
			}
			else
				lblMessage.Text = objClubCategory.VcErrorMsg;
			
			objClubCategory.dbclose();
			objClubCategory=null;
		}	
	}
}
