/*
 * Shows one testimonial, chosen by the numeric "tid" query-string value, in labels when the page
 * is first requested. Page_Load calls GetTestimonialDetails only on non-postback requests. That
 * method gives the id to a clsAdmin object, reads the returned rows, and copies each non-null
 * column into its label. If no rows come back, it shows the object's error message instead, and it
 * calls dbclose on both paths.
 */
namespace Classic.valbeVo
{
	using System;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for view_testimonial.
	/// </summary>
	public class view_testimonial : System.Web.UI.Page 
	{
		#region "Variables..."
		#region "Page Objects..."
		protected System.Web.UI.WebControls.Label lblDate;
		protected System.Web.UI.WebControls.Label lblDescription;
		protected System.Web.UI.WebControls.Label lblLocation;
		protected System.Web.UI.WebControls.Label lblMsg;
		protected System.Web.UI.WebControls.Label lblName;
		#endregion
		#endregion

		#region "Events..."
		#region "page_load..."
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Postbacks skip the reload, so the label text shown then comes from view state.
			if(this.Page.IsPostBack == false)
			{
				GetTestimonialDetails();
			}
		}
		#endregion
		#endregion

		#region "Methods..."
		#region "GetTestimonialDetails..."
		public void GetTestimonialDetails()
		{
			clsAdmin ObjAdmin = new clsAdmin();
			// If "tid" is missing or not an integer, int.Parse throws.
			ObjAdmin.IntTestmonialid = int.Parse(Request.QueryString["tid"]);

			SqlDataReader dr = ObjAdmin.GetTestimonialDetails();
			if(dr.HasRows)
			{
				// Every row overwrites the labels, so when several rows come back, the last row's
				// non-null values are the ones shown.
				while(dr.Read())
				{
					if(dr["vcName"] != System.DBNull.Value)
						lblName.Text = dr["vcName"].ToString();

					if(dr["vcLocation"] != System.DBNull.Value)
						lblLocation.Text = dr["vcLocation"].ToString();

					if(dr["dtPost"] != System.DBNull.Value)
						lblDate.Text = DateTime.Parse(dr["dtPost"].ToString()).ToShortDateString();
					
					if(dr["vcDescription"] != System.DBNull.Value)
						lblDescription.Text = dr["vcDescription"].ToString();
				}

				dr.Close();
			}
			else
				lblMsg.Text = ObjAdmin.VcErrorMsg;

			ObjAdmin.dbclose();
			ObjAdmin = null;
		}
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
	}
}
