/*
 * Lets a visitor choose one of four ad types and sends them on to the next step of posting an ad.
 * On first load, a member whose cUserType cookie is "dealer" has their plan type and active ad
 * count read through clsMember, and if the plan's cap is reached a message is shown and
 * client-side validation is attached to all four buttons. Each button's click handler reads the
 * same cookie again: dealers go straight to vehicle details, everyone else goes to plan selection,
 * with the chosen type passed in the query string.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Classic;
namespace Classic
{
	/// <summary>
	/// Summary description for post_ad.
	/// </summary>
	public partial class post_ad : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton iBtnAd2;
		protected System.Web.UI.WebControls.ImageButton iBtnAd1;
		protected System.Web.UI.WebControls.ImageButton iBtnAd3;
		protected System.Web.UI.WebControls.ImageButton iBtnAd4;
		protected System.Web.UI.WebControls.Label lblMessage;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Runs only on the first GET, so the session reset and the cap check are not repeated
			// on postbacks from the buttons.
			if(!(Page.IsPostBack))
			{
				// Clears any ad id left in session each time the page is freshly opened.
				Session["adid"] = null;
				if(Request.Cookies["cUserType"] != null)
				{
					if(Request.Cookies["cUserType"].Value == "dealer")
					{							
						// Both values stay 0 when the mid cookie is missing or a column is null,
						// and then no cap below is applied.
						int AdType = 0; //0 means basic;1 plus; 2 gold;3 platinum
						int AdCount = 0; //0 means no ad is available.
						clsMember member = new clsMember();
						if(Request.Cookies["mid"] != null)
						{
							member.IntMemberId = Convert.ToInt32(Request.Cookies["mid"].Value);
							// The mid cookie is set by the login page; Convert.ToInt32 throws if
							// its value is not numeric.
							SqlDataReader objRdr = member.GetAdStatusForDealer();
							if(objRdr.HasRows)
							{
								// If several rows come back, the values from the last row are the
								// ones kept.
								while(objRdr.Read())
								{
									if(objRdr["intPlantype"]!= System.DBNull.Value)
										AdType = Convert.ToInt32(objRdr["intPlantype"].ToString());
									if(objRdr["intActiveCount"]!= System.DBNull.Value)
										AdCount = Convert.ToInt32(objRdr["intActiveCount"].ToString());

								}
								objRdr.Close();
							}

}
						// Caps per plan type are 12, 24 and 48 active ads; type 0 has no cap here.
						// For example, type 2 with 24 active ads shows the message, while 23 does
						// not.
						if(AdType == 1 && AdCount >= 12)
						{
							lblMessage.Text="No more AD placement. Please upgrade your plan.";
							lblMessage.Visible = true;
							// The buttons then submit only if the page's Validate() script returns
							// true, because an onClick that returns false cancels the click.
							iBtnAd1.Attributes.Add("onClick","return Validate()");
							iBtnAd2.Attributes.Add("onClick","return Validate()");
							iBtnAd3.Attributes.Add("onClick","return Validate()");
							iBtnAd4.Attributes.Add("onClick","return Validate()");

						}
						else if(AdType == 2 && AdCount >= 24)
						{
							lblMessage.Text="No more AD placement. Please upgrade your plan.";
							lblMessage.Visible = true;
							iBtnAd1.Attributes.Add("onClick","return Validate()");
							iBtnAd2.Attributes.Add("onClick","return Validate()");
							iBtnAd3.Attributes.Add("onClick","return Validate()");
							iBtnAd4.Attributes.Add("onClick","return Validate()");
						}
						else if(AdType == 3 && AdCount >= 48)
						{
							lblMessage.Text="No more AD placement. Please upgrade your plan.";
							lblMessage.Visible = true;
							iBtnAd1.Attributes.Add("onClick","return Validate()");
							iBtnAd2.Attributes.Add("onClick","return Validate()");
							iBtnAd3.Attributes.Add("onClick","return Validate()");
							iBtnAd4.Attributes.Add("onClick","return Validate()");
						}
						// Called after the cap check on every dealer path, whether or not the mid
						// cookie was present.
						member.dbclose();
						member = null;

					}
				}
			}
		}

		/// <summary>
		/// The handlers must be wired before base.OnInit so that Load and the click events are
		/// subscribed in time for this request.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.iBtnAd1.Click += new System.Web.UI.ImageClickEventHandler(this.iBtnAd1_Click);
			this.iBtnAd2.Click += new System.Web.UI.ImageClickEventHandler(this.iBtnAd2_Click);
			this.iBtnAd3.Click += new System.Web.UI.ImageClickEventHandler(this.iBtnAd3_Click);
			this.iBtnAd4.Click += new System.Web.UI.ImageClickEventHandler(this.iBtnAd4_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		
		/// <summary>
		/// Method for the free ad placement if the member is a dealer
		/// and redirection method if the ad is free and member is not a dealer.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void iBtnAd1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(Request.Cookies["cUserType"] != null)
			{
				if(Request.Cookies["cUserType"].Value == "dealer")
				{
					// Redirect with one argument ends the response, so a dealer never reaches the
					// plan-selection redirect below.
					Response.Redirect("post_ad_vehicle_info.aspx?adtype=1");
				}
			}
			// Reached by non-dealers and by visitors with no cUserType cookie.
			Response.Redirect("post_ad_select_plan.aspx?adtype=1");
		}

		private void iBtnAd2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(Request.Cookies["cUserType"] != null)
			{
				if(Request.Cookies["cUserType"].Value == "dealer")
				{
					Response.Redirect("post_ad_vehicle_info.aspx?adtype=2");
				}
			}
			Response.Redirect("post_ad_select_plan.aspx?adtype=2");
		
		}

		private void iBtnAd3_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(Request.Cookies["cUserType"] != null)
			{
				if(Request.Cookies["cUserType"].Value == "dealer")
				{
					Response.Redirect("post_ad_vehicle_info.aspx?adtype=3");
				}
			}
			Response.Redirect("post_ad_select_plan.aspx?adtype=3");
		}

		private void iBtnAd4_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(Request.Cookies["cUserType"] != null)
			{
				if(Request.Cookies["cUserType"].Value == "dealer")
				{
					Response.Redirect("post_ad_vehicle_info.aspx?adtype=4");
				}
			}
			Response.Redirect("post_ad_select_plan.aspx?adtype=4");
		}
	}
}
