namespace Classic.valbeVo
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
    using System.Web.UI;

	/// <summary>
	/// Lists all the members to have signed up with referral code  
	/// </summary>
	public class clubs_referral_memberslist : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgMembers;
		private DataView dv;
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
			this.dgMembers.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgMembers_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void BindMembers()
		{
			clsClubCategory c = new clsClubCategory () ;
			// The cid query value is required; if it is missing, ToString throws, and a
			// non-numeric value makes the conversion throw.
			c.IntClub = System.Convert.ToInt32(Request.QueryString["cid"].ToString());
			// Type 1, 2 or 3 narrows the members to one flag column; any other value leaves the
			// restriction unset.
			if (Request.QueryString["type"] != null)
			{
				if (Request.QueryString["type"] == "1")
					c.VcRestriction = " intAd=1 ";
				if (Request.QueryString["type"] == "2")
					c.VcRestriction = " intHVT=1 ";
				if (Request.QueryString["type"] == "3")
					c.VcRestriction = " intSignUp=1 ";
			}
			dv = c.GetMembersWithRefferalCode().Tables[0].DefaultView;
			dgMembers.DataSource = dv;
			dgMembers.DataBind();
			if(dgMembers.Items.Count == 0)
			{
				lblMessage.Text = "There are no members";
				dgMembers.Visible = false;
			}
			c.dbclose () ;
			c = null;
		}

		/// <summary>
		/// Binding on every load, including postbacks, means paging runs the query twice per click.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			BindMembers();
		}

		private void dgMembers_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Set CurrentPageIndex to the page the user clicked.
			dgMembers.CurrentPageIndex = e.NewPageIndex;
			// Rebind the data. 
			BindMembers();
		}
	}
}
