/*
 * Lets the user browse archived forums by year and month. After the page validates, the same
 * category repeater with nested forum grids as the current forum page is bound for the chosen
 * period with type -1. The year list is built once on first load, and binding happens only on the
 * Go button, so the repeater stays empty until then. ItemDataBound reads dsForums, which
 * BindDataTorptForums fills just before the repeater binds.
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
	/// <summary>
	/// Summary description for carforumarchives.
	/// </summary>
	public class carforumarchives : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList ddlMonth;
		protected System.Web.UI.WebControls.DropDownList ddlYear;
		private System.Data.DataSet dsForumCategories;
		private System.Data.DataSet dsForums;
		protected System.Web.UI.WebControls.HyperLink hlinkArchives;
		protected System.Web.UI.WebControls.HyperLink hlinkCurrentForum;
		protected System.Web.UI.WebControls.ImageButton ibtnGo;
		protected System.Web.UI.WebControls.Label lblStatusMessage;
		protected System.Web.UI.WebControls.Repeater rptForums;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrMonth;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrYear;
		protected System.Web.UI.WebControls.ValidationSummary valscarforumarchives;
		
		private void BindDataToddlYear()
		{
			// With current year Y, items run from Y-1 down to 2004, so the current year is never
			// offered; if Y-1 is below 2004 the loop adds nothing.
			for (int i=DateTime.Now.Year-1; i>=2004; i--)
			{
				ListItem liItem = new ListItem(i.ToString(), i.ToString());
				ddlYear.Items.Add(liItem);
			}

			// The "Select" placeholder has value "0", which still parses as an integer in
			// BindDataTorptForums.
			ddlYear.Items.Insert(0, new ListItem("Select", "0"));
		}

		private void BindDataTorptForums()
		{
			clsForum clsDAForum = new clsForum();
			// Both selected values must parse as integers; ddlMonth's items are not set in this
			// class.
			clsDAForum.IntYear = int.Parse(ddlYear.SelectedValue);
			clsDAForum.IntMonth = int.Parse(ddlMonth.SelectedValue);
			clsDAForum.IntType = -1;

			dsForumCategories = clsDAForum.ForumCategoriesSelectByForumTopicYear();
			dsForums = clsDAForum.SelectForums();

			rptForums.DataSource = dsForumCategories.Tables[0]; 
			rptForums.DataBind();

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

		private void ibtnGo_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The button binds only when Page.IsValid is true; otherwise the repeater keeps
			// whatever it showed before.
			if (Page.IsValid)
				BindDataTorptForums();
			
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
			this.ibtnGo.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnGo_Click);
			this.rptForums.ItemDataBound += new System.Web.UI.WebControls.RepeaterItemEventHandler(this.rptForums_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The year list is built once, since its items persist across postbacks and rebuilding
			// would duplicate them.
			if (!Page.IsPostBack)
				BindDataToddlYear();

		}

		private void rptForums_ItemDataBound(object sender, RepeaterItemEventArgs e)
		{
			// Only data items carry a dgForums grid and a category row.
			if ( (e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem) ) 
			{
				DataGrid dgForums = (DataGrid) e.Item.FindControl("dgForums");

				DataView dvForums = new DataView(dsForums.Tables[0]);
				// ItemIndex selects the category row, and its intCatId filters the forums table.
				// For example, intCatId 4 gives "intCatId = 4".
				dvForums.RowFilter = "intCatId = " + ((DataTable) ((Repeater) sender).DataSource).Rows[e.Item.ItemIndex]["intCatId"].ToString();
				dgForums.DataSource = dvForums;
				dgForums.DataBind();
			}
		}

	}
}
