namespace Classic
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for _default.
	/// </summary>
	public class default1 : System.Web.UI.Page
	{ 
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

		/// <summary>
		/// Signed-in users are sent to a start page chosen by the cUserType cookie. Members are
		/// further split by Session["hvtSubscribed"]. A signed-in user without that cookie stays on
		/// this page.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if (Page.IsPostBack == false )
				if (User.Identity.IsAuthenticated)
				{
					if (Request.Cookies["cUserType"] != null)
						if (Request.Cookies["cUserType"].Value == "member")
						{
							if (Session["hvtSubscribed"] != null && Session["hvtSubscribed"].ToString() == "true")
								Response.Redirect("members_my_saved_searches.aspx");
							else
								Response.Redirect("Classic_Car_Price_Guide.aspx");							
						}
						else if (Request.Cookies["cUserType"].Value == "dealer")
							Response.Redirect("dealers_our_ads.aspx");
						else if (Request.Cookies["cUserType"].Value == "forumuser")
							Response.Redirect("car_forum.aspx");
						else if (Request.Cookies["cUserType"].Value == "Admin")
							Response.Redirect("valbeVo/index.aspx?nav=AHM");
						else
							Response.Redirect("home.aspx");
					
				}
				else
				{
					
					Session["msg"] = "";
					// Clear only drops cookies queued in this response. The lines below then
					// re-add mid, cUserType and Username with empty values, which replace the
					// browser's copies.
					Response.Cookies.Clear();
					// Zero makes the response expire at once, so the browser does not reuse a
					// cached copy.
					Response.Expires=0;
					Response.Cookies["mid"].Value=null;
					Response.Cookies["cUserType"].Value= null;
					Response.Cookies["Username"].Value= null;
					Response.Redirect("home.aspx");
				}
		}
	}
}
