/*
 * Stores a referral id and its kind from the query string in session state, then may redirect to a
 * registration page.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace Classic
{
	public partial class refferal : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Request.QueryString["refid"]!=null)
			{
				clsGeneral c = new clsGeneral();
				Session["refid"]=(c.Decrypt(Request.QueryString["refid"],true));
				if(Request.QueryString["type"]!=null)
				{
					// Any type value other than "a", even empty, sets refSU rather than refAd.
					if(Request.QueryString["type"]=="a")
						Session["refAd"]="1";
					else
						Session["refSU"]="1";

					// Redirects happen only when refid, type and regi are all present; otherwise
					// the page renders normally.
					if(Request.QueryString["regi"]!=null)
					{	
						// Any regi value other than "m" goes to dealer registration.
						if(Request.QueryString["regi"]=="m")
							Response.Redirect("members_registration.aspx");
						else
							Response.Redirect("dealer_registration.aspx");
					}
				}
			}
		}

		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}
