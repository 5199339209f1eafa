/*
 * Shows one bug report to an administrator. On first load it reads the report whose id comes from
 * the bid query string and copies its name, email and description into labels. When no row comes
 * back, it shows the admin object's error message instead.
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
	public class view_bug : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblName;
		protected System.Web.UI.WebControls.Label lblEmail;
		protected System.Web.UI.WebControls.Label lblMsg;
		protected System.Web.UI.WebControls.Label lblDescription;

		#region"Page_Load"
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				clsAdmin objAdmin=new clsAdmin();
				// int.Parse throws if bid is missing or not a number, so the page needs a numeric
				// id.
				objAdmin.IntBugReport=int.Parse(Request.QueryString["bid"]);
				SqlDataReader drd=objAdmin.GetBugReportDetails();
				if(drd.HasRows)
				{
					// If several rows come back, each overwrites the labels, so the last row wins;
					// a null column leaves its label unchanged.
					while(drd.Read())
					{
						if(drd["vcName"]!=System.DBNull.Value)
							lblName.Text=drd["vcName"].ToString();
						if(drd["vcEmail"]!=System.DBNull.Value)
							lblEmail.Text=drd["vcEmail"].ToString();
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
	}
}
