namespace Classic.valbeVo
{
	using System;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for view_bug.
	/// </summary>
	public class view_bug : System.Web.UI.Page 
	{
		#region "Variables..."
		#region "Page Objects..."
		protected System.Web.UI.WebControls.Label lblName;
		protected System.Web.UI.WebControls.Label lblEmail;
		protected System.Web.UI.WebControls.Label lblMsg;
		protected System.Web.UI.WebControls.Label lblDescription;
		#endregion
		#endregion

		#region "Web Form Designer generated code..."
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region "page_load..."
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(this.Page.IsPostBack == false)
			{
				
				clsAdmin ObjAdmin = new clsAdmin();
				// The bid query value must be present and a valid integer. int.Parse throws on a
				// missing or non-numeric value.
				ObjAdmin.IntBugReport = int.Parse(Request.QueryString["bid"]);
				
				SqlDataReader dr = ObjAdmin.GetBugReportDetails();
				// If several rows come back, each one overwrites the labels, so the last row's
				// non-null values are the ones shown.
				if(dr.HasRows)
				{
					while(dr.Read())
					{
						if(dr["vcName"] != System.DBNull.Value)
							lblName.Text = dr["vcName"].ToString();

						if(dr["vcEmail"] != System.DBNull.Value)
							lblEmail.Text = dr["vcEmail"].ToString();

						if(dr["vcDescription"] != System.DBNull.Value)
							lblDescription.Text = dr["vcDescription"].ToString();

					}

					dr.Close();
				}
				else
					lblMsg.Text = ObjAdmin.VcErrorMsg;

				// This runs on both the found and the not-found paths.
				ObjAdmin.dbclose();
				ObjAdmin = null;
			}
		}
		#endregion
	}
}
