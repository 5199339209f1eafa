/*
 * Renders a dealer's site page from stored content selected by the "mid" cookie. On first load it
 * parses the cookie as an integer, reads the dealer's site details through clsWebsite, and fills
 * the stylesheet link and two text labels from the first row. A missing or non-numeric cookie
 * returns early, which leaves all three controls empty.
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

namespace Classic
{
	public class dealer_website : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblTopPart;
		protected System.Web.UI.WebControls.Literal ltStyleSheet;
		protected System.Web.UI.WebControls.Label lblBottomPart;
		
		#region "PAGE LOAD"
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				HttpCookie dealerCookie=Request.Cookies["mid"];
				int dealerId;
				if(dealerCookie==null || !int.TryParse(dealerCookie.Value, out dealerId))
				{
					return;
				}
				clsWebsite objWebsite=new clsWebsite();
				objWebsite.IntDealerId=dealerId;
				SqlDataReader sdr=objWebsite.SelectDealerSiteDetailsByDealerId();
				if(sdr.Read())
				{
                    // The site colour forms the stylesheet name, so "blue" yields a link to
                    // "Controls/blue_ style_sheet.css".
                    ltStyleSheet.Text = "<link href=\"Controls/" + sdr["vcsitecolor"].ToString() + "_ style_sheet.css\" type=\"text/css\" rel=\"stylesheet\">";
                    lblTopPart.Text=sdr["vcHomeText"].ToString();
					lblBottomPart.Text=sdr["vcServicesText"].ToString();
				}
				// When no row is returned, the controls keep their defaults; the reader is closed
				// before the connection.
				sdr.Close();
				objWebsite.dbclose();
				objWebsite=null;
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
