namespace Classic
{
	using System;
	using System.Data.SqlClient;
	using System.Configuration;

	/// <summary>
	///		Summary description for rightbannerad.
	/// </summary>
	public class rightbannerad : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.ImageButton ibtnBannerAd;

        #region Page Level Variables
        
        private string vcPage;

        /// <summary>
        /// VcPage must be set before Load, because the ad lookup reads it on the first request.
        /// </summary>
        public string VcPage
        {
            get{ return vcPage;}
            set{ vcPage = value;}
        }
        #endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if(!this.Page.IsPostBack)
				GetRightBannerAd();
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
			this.ibtnBannerAd.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnBannerAd_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Function to Get the Banner Ad
		/// </summary>
		private void GetRightBannerAd()
		{
			clsBannerAds objBannerAd = new clsBannerAds();
			objBannerAd.VcPage = vcPage;
			SqlDataReader sqldr = objBannerAd.GetRightBannerAdByvcPage();
			// Only the first row returned is used.
			if(sqldr.Read())
			{
				ibtnBannerAd.ImageUrl = "../" + @ConfigurationSettings.AppSettings["BannerAds"] +  @"/" + sqldr["vcFileName"].ToString();
				ibtnBannerAd.Attributes.Add("onClick","javascript: OpenBannerAd('" + @sqldr["vcWebAddress"].ToString() + "');");
				ibtnBannerAd.CommandName = "BannerAdClick";
				ibtnBannerAd.CommandArgument = sqldr["intBannerId"].ToString();
				sqldr.Close();
			}
			else
			{
				// With no ad, an empty CommandName makes the click handler do nothing.
				ibtnBannerAd.ImageUrl = "../images/banner_ads_48x483.gif";
				ibtnBannerAd.CommandName = "";
			}
			objBannerAd.dbclose();
			objBannerAd = null;
		}

		private void ibtnBannerAd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// CommandName and CommandArgument are set on the first request and rely on view state
			// to survive the postback.
			if(ibtnBannerAd.CommandName == "BannerAdClick")
			{
				clsBannerAds objBannerAd = new clsBannerAds();
				objBannerAd.IntBannerId = int.Parse(ibtnBannerAd.CommandArgument.ToString());
				objBannerAd.BannerAdClickIncrement();
				objBannerAd.dbclose();
				objBannerAd = null;
			}
		}
	}
}
