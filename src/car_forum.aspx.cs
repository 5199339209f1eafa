/*
 * Shows the current-year forum index as a repeater of categories, each holding a grid of its
 * forums. BindDataTorptForums loads both datasets into fields and binds the repeater to the
 * categories table. For each row, rptForums_ItemDataBound filters the forums table by that
 * category's intCatId and binds the nested grid.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Classic
{
	public class car_forum : System.Web.UI.Page
	{
		private System.Data.DataSet dsForumCategories;
		private System.Data.DataSet dsForums;
		protected System.Web.UI.WebControls.HyperLink hlinkArchives;
		protected System.Web.UI.WebControls.HyperLink hlinkCurrentForum;
		protected System.Web.UI.WebControls.Label lblStatusMessage;
		protected System.Web.UI.WebControls.Repeater rptForums;
		private void BindDataTorptForums()
		{
			clsForum clsDAForum = new clsForum();
			// The filter is the current year, month 0 and type 1, the same values car_viewforum
			// uses outside archive mode.
			clsDAForum.IntYear = DateTime.Now.Date.Year;
			clsDAForum.IntMonth = 0;
			clsDAForum.IntType = 1;

			dsForumCategories = clsDAForum.ForumCategoriesSelectByForumTopicYear();
			dsForums = clsDAForum.SelectForums();

			// dsForums is filled above before this DataBind, because ItemDataBound reads it for
			// every row.
			rptForums.DataSource = dsForumCategories.Tables[0]; 
			rptForums.DataBind();

			// No categories hides the repeater and shows lblStatusMessage instead.
			if (rptForums.Items.Count == 0)
			{
				lblStatusMessage.Visible = true;
				rptForums.Visible = false;
			}
			else
			{
				lblStatusMessage.Visible = false;
				rptForums.Visible = true;
			}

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
			this.rptForums.ItemDataBound += new System.Web.UI.WebControls.RepeaterItemEventHandler(this.rptForums_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binding happens only on the first request; postbacks rely on the repeater's
			// persisted state.
			if (!Page.IsPostBack)
				BindDataTorptForums();

		}

		private void rptForums_ItemDataBound(object sender, RepeaterItemEventArgs e)
		{
			// Header, footer and separator items have no dgForums and no data row, so they are
			// skipped.
			if ( (e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem) ) 
			{
				DataGrid dgForums = (DataGrid) e.Item.FindControl("dgForums");

				DataView dvForums = new DataView(dsForums.Tables[0]);
				// ItemIndex picks the matching row of the categories table. For example, if item
				// 2's row has intCatId 7, the filter becomes "intCatId = 7" and the grid shows
				// only that category's forums.
				dvForums.RowFilter = "intCatId = " + ((DataTable) ((Repeater) sender).DataSource).Rows[e.Item.ItemIndex]["intCatId"].ToString();
				dgForums.DataSource = dvForums;
				dgForums.DataBind();
			}
		}
	}
}
