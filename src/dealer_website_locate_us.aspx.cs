using System;
using System.Data.OleDb;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Classic
{
	/// <summary>
	/// Summary description for dealer_website_locate_us.
	/// </summary>
	public class dealer_website_locate_us : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Literal ltStyleSheet;
		protected System.Web.UI.WebControls.Label lblLocateUs;
		/// <summary>
		/// The stylesheet and the locate-us text both come from the dealer record named by the
		/// "mid" cookie. If no row is found, both keep their defaults.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{

			if(!Page.IsPostBack)
			{
				clsWebsite objWeb = new clsWebsite();
				objWeb.IntDealerId = int.Parse(Request.Cookies["mid"].Value);
				SqlDataReader dr = objWeb.SelectDealerSiteDetailsByDealerId();
				if(dr.Read())
				{
					ltStyleSheet.Text = "<link href=\"Controls/" + dr["vcsitecolor"].ToString() + "_ style_sheet.css\" type=\"text/css\" rel=\"stylesheet\">";
					// A null vcLocateText gives an empty string through ToString. Any other value
					// is shown as stored.
					lblLocateUs.Text = dr["vcLocateText"].ToString();
				}
				dr.Close();
				objWeb.dbclose();
				objWeb = null;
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
