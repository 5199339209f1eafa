namespace Classic.valbeVo {
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for report_couponcode_memberlist.
	/// </summary>
	public class report_couponcode_memberlist : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgMembers;
		private DataView dv;
		protected System.Web.UI.WebControls.Label lblMessage;

		#region "Bindmembers"
		private void Bindmembers()
		{
			clsAdTitle obj=new clsAdTitle();
			// The cc query value is required; without it ToString is called on null and the page
			// fails.
			obj.VcCouponCode = Request.QueryString["cc"].ToString(); ;
			//1 -------> AD
			//2 -------> HVT
			//3 -------> Signup
			if(Request.QueryString["type"]!=null)
			{
				// Type 1 limits rows to ads, 2 to HVT and 3 to sign-ups; any other value or none
				// leaves Vcwhere unset.
				if(Request.QueryString["type"] =="1")
					obj.Vcwhere=" intAD=1 ";
				if(Request.QueryString["type"] =="2")
					obj.Vcwhere=" intHvt=1 ";
				if(Request.QueryString["type"] =="3")
					obj.Vcwhere=" intSignUp=1 ";
			}
			// Only the first result table is shown, through its default view.
			dv=obj.GetMembersOrAdWithCouponCode().Tables[0].DefaultView ;
			dgMembers.DataSource=dv;
			dgMembers.DataBind();
			// Items holds only the current page, so the message shows only when there are no rows
			// at all.
			if(dgMembers.Items.Count == 0)
			{
				lblMessage.Text="There are no members";
				dgMembers.Visible=false;
			}
			obj.dbclose();	
			obj=null;

		}
		#endregion

		#region "dgMembers_PageIndexChanged"
		private void dgMembers_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.dgMembers.CurrentPageIndex=e.NewPageIndex;
			this.Bindmembers();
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgMembers.PageIndexChanged +=new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgMembers_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region " Page Load. "
		// ***********************************************
		// Function Name: Page_Load
		// Purpose: Common page level events
		// Created On: 07/07/05
		// ***********************************************
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
				this.Bindmembers();
		}
		#endregion
		
	}
}
