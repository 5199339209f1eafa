/*
 * Shows featured clubs in a paged grid: the first request binds the list, and each page change
 * sets the new index and rebinds.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Classic
{
	public class featured_clubs : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgResults;
		protected System.Web.UI.WebControls.Label lblMsg;

		private void dgResults_PageChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgResults.CurrentPageIndex = e.NewPageIndex;
			// Rebinding is needed because the grid keeps no data source across postbacks; without
			// it the new page would not render.
			this.GetFeaturedClubs();
		}

		#region Display Method

		public void GetFeaturedClubs()
		{
			clsClubCategory myClub = new clsClubCategory();
			dgResults.DataSource = myClub.GetFeaturedClubs();
			dgResults.DataBind();
			
			if(dgResults.Items.Count == 0)
				lblMsg.Text = "There are no Featured Clubs";

			myClub.dbclose();
			myClub = null;
			
		}
		#endregion
		private void InitializeComponent()
		{    
			this.dgResults.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgResults_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#region Web Form Designer generated code
		/// <summary>
		/// Handlers are wired here, before Load fires, so Page_Load runs.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Postbacks skip this; page changes rebind through the handler.
			if(!this.Page.IsPostBack)
				this.GetFeaturedClubs();
		}
	}
}
