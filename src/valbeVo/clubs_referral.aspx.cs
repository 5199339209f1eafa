namespace Classic.valbeVo
{
	using System;
	using System.Data;
    using System.Web;
    using System.Web.UI;
	using System.Web.UI.WebControls;

	/// <summary>
	/// Lists the clubs that have referral codes
	/// </summary>
	public class clubs_referral : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgClub;
		protected System.Web.UI.WebControls.Label lblMessage;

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
			this.dgClub.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgClub_PageIndexChanged);
			this.dgClub.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgClub_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		//bind the data grid
		private void BindClubs()
		{
			clsClubCategory objClubs = new clsClubCategory();
			// This empty view is replaced on the next line; only the returned default view is
			// bound.
			DataView dvClubs= new DataView();			
			dvClubs = objClubs.GetClubsWithRefferalCode().Tables[0].DefaultView;

			dgClub.DataSource = dvClubs;
			dgClub.DataBind();
			
			// The message is set but the grid stays visible, unlike the other lists.
			if(dgClub.Items.Count == 0)
				lblMessage.Text = "There are no clubs.";

			objClubs.dbclose();
			objClubs = null;
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The grid is rebound on every request, postbacks included; the page-change handler
			// then binds again with the new index.
			BindClubs();
		}

		private void dgClub_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
		}

		private void dgClub_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Set CurrentPageIndex to the page the user clicked.
			dgClub.CurrentPageIndex = e.NewPageIndex;
			// Rebind the data. 
			BindClubs();
		}
	}
}
