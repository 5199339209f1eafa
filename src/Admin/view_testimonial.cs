/*
 * Shows one testimonial to an administrator. Page_Load calls GetTestimonialDetails only on first
 * load. That method reads the record for the tid query string id and fills the name, location,
 * post date and description labels. When nothing is returned, it shows the admin object's error
 * message instead.
 */
#region "Namespaces"

using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

#endregion

namespace Classic.Admin
{
	public class view_testimonial : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblMsg;
		protected System.Web.UI.WebControls.Label lblName;
		protected System.Web.UI.WebControls.Label lblLocation;
		protected System.Web.UI.WebControls.Label lblDate;
		protected System.Web.UI.WebControls.Label lblDescription;

		#region "Page_Load"
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				GetTestimonialDetails();
			}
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region Get Testimonial Details
		public void GetTestimonialDetails()
		{
			clsAdmin objAdmin=new clsAdmin();
			// int.Parse throws when tid is absent or not numeric.
			objAdmin.IntTestmonialid=int.Parse(Request.QueryString["tid"]);
			SqlDataReader drd=objAdmin.GetTestimonialDetails();
			if(drd.HasRows)
			{
				// Each row read overwrites the labels, so with several rows the last one is shown;
				// a null column leaves its label as it was.
				while(drd.Read())
				{
					if(drd["vcName"]!=System.DBNull.Value)
						lblName.Text=drd["vcName"].ToString();
					if(drd["vcLocation"]!=System.DBNull.Value)
						lblLocation.Text=drd["vcLocation"].ToString();
					if(drd["dtPost"]!=System.DBNull.Value)
						lblDate.Text=DateTime.Parse(drd["dtPost"].ToString()).ToShortDateString();
					if(drd["vcDescription"]!=System.DBNull.Value)
						lblDescription.Text=drd["vcDescription"].ToString();
				}
				drd.Close();
			}
			else
				lblMsg.Text=objAdmin.VcErrorMsg;

			objAdmin.dbclose();
			objAdmin=null;				
		}
		#endregion
	}
}
