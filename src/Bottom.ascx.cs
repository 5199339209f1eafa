/*
 * Fills the two footer ad image buttons from one banner-ad reader and records a click against the
 * shown banner's id. On the first request only, the first result set supplies the left ad and the
 * second supplies the right ad. If a result set has no row, the button shows a default image and
 * gets an empty CommandName. Each click handler counts a click only when CommandName still marks a
 * real ad.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;

namespace Classic {
	/// <summary>
	///		Summary description for Bottom.
	/// </summary>
	public class Bottom : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.ImageButton ibtnFooterBannerAdRight;
		protected System.Web.UI.WebControls.ImageButton ibtnFooterBannerAdLeft;
	
		private void Page_Load(object sender, System.EventArgs e) {
			// Set only on first load; on postback the click handlers rely on view state to hold
			// the buttons' CommandName and CommandArgument.
			if(!this.Page.IsPostBack) {			
				GetFooterBannerAd();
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
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ibtnFooterBannerAdLeft.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnFooterBannerAdLeft_Click);
			this.ibtnFooterBannerAdRight.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnFooterBannerAdRight_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region GetFooterBannerAd
		//To get the banner ad..
		private void GetFooterBannerAd() {
			clsBannerAds objBannerAds = new clsBannerAds();
			// to get the banner ads...
			SqlDataReader dtrBannerAds = objBannerAds.GetFooterBannerAds();
			if(dtrBannerAds != null) {
				// Only the first row of the first result set is read; its fields give the image
				// file, the web address opened by the client script, and the banner id.
				if(dtrBannerAds.Read()) {
					ibtnFooterBannerAdLeft.ImageUrl = "../" + ConfigurationSettings.AppSettings["BannerAds"] + "/" + dtrBannerAds["vcFileName"].ToString();					
					ibtnFooterBannerAdLeft.Attributes.Add("onClick","javascript: OpenFooterBannerAd('" + dtrBannerAds["vcWebAddress"].ToString() + "');");
					ibtnFooterBannerAdLeft.CommandName = "FooterBannerAdClickLeft";
					ibtnFooterBannerAdLeft.CommandArgument = dtrBannerAds["intBannerId"].ToString();
				}
				else {
					// An empty CommandName tells the left click handler not to count this default
					// image.
					ibtnFooterBannerAdLeft.ImageUrl = "../images/banner_bot.gif";
					ibtnFooterBannerAdLeft.CommandName = "";
				}
			}
			// Moves to the second result set, so the right button gets a different row from the
			// left button.
			if(dtrBannerAds != null) dtrBannerAds.NextResult();
			if(dtrBannerAds != null) {
				if(dtrBannerAds.Read()) {
					ibtnFooterBannerAdRight.ImageUrl = "../" + ConfigurationSettings.AppSettings["BannerAds"] + "/" + dtrBannerAds["vcFileName"].ToString();
					ibtnFooterBannerAdRight.Attributes.Add("onClick","javascript: OpenFooterBannerAd('" + dtrBannerAds["vcWebAddress"].ToString() + "');");
					ibtnFooterBannerAdRight.CommandName = "FooterBannerAdClickRight";
					ibtnFooterBannerAdRight.CommandArgument = dtrBannerAds["intBannerId"].ToString();
				}
				else {
					ibtnFooterBannerAdRight.ImageUrl = "../images/banner_bot.gif";
					ibtnFooterBannerAdRight.CommandName = "";
				}
			}
			// The reader is closed before the helper's connection is closed.
			if(dtrBannerAds != null) dtrBannerAds.Close();
			objBannerAds.dbclose();
			objBannerAds = null;
		}
		#endregion

		#region ibtnFooterBannerAdRight_Click
		private void ibtnFooterBannerAdRight_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
			// Skips counting when the default image was shown.
			if(ibtnFooterBannerAdRight.CommandName == "FooterBannerAdClickRight") {
				clsBannerAds objBannerAds = new clsBannerAds();
				// A stored CommandArgument of "42" gives IntBannerId 42, the banner whose count
				// goes up.
				objBannerAds.IntBannerId = int.Parse(ibtnFooterBannerAdRight.CommandArgument.ToString());
				objBannerAds.BannerAdClickIncrement();				
				objBannerAds.dbclose();
				objBannerAds = null;
			}
		}
		#endregion

		#region ibtnFooterBannerAdLeft_Click
		private void ibtnFooterBannerAdLeft_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
			// Same check as the right handler, but tested against the left button's command name.
			if(ibtnFooterBannerAdLeft.CommandName == "FooterBannerAdClickLeft") {
				clsBannerAds objBannerAds = new clsBannerAds();
				objBannerAds.IntBannerId = int.Parse(ibtnFooterBannerAdLeft.CommandArgument.ToString());
				objBannerAds.BannerAdClickIncrement();				
				objBannerAds.dbclose();
				objBannerAds = null;
			}
		}
		#endregion
	}
}
