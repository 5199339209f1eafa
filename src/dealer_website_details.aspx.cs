/*
 * Shows the details of one vehicle ad, picked by the "aid" query value, and can style the page
 * with the dealer's site colour. On the first request, a numeric "mid" cookie selects a stylesheet
 * link. On every request that has "aid", Page_Load fills the labels and main image from the ad's
 * row, sets memid, and then calls GetPhotos. GetPhotos binds the photo grid, and
 * dgPhotos_ItemDataBound builds each thumbnail URL from memid, so memid must be set before that
 * binding happens.
 */
using System;
using System.Configuration;
using System.Data.OleDb;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;


namespace Classic
{
	/// <summary>
	/// Summary description for dealer_website_details.
	/// </summary>
	public class dealer_website_details : System.Web.UI.Page
	{
		/// <summary>
		/// Receives a raw link tag, so the text is written into the page as markup.
		/// </summary>
		protected System.Web.UI.WebControls.Literal ltStyleSheet;
		protected System.Web.UI.WebControls.Label lblPhone;
		protected System.Web.UI.WebControls.Label lblLocation;
		protected System.Web.UI.WebControls.Label lblMileage;
		protected System.Web.UI.WebControls.Label lblEC;
		protected System.Web.UI.WebControls.Label lblIC;
		protected System.Web.UI.WebControls.Label lblTransmission;
		protected System.Web.UI.WebControls.Label lblEngine;
		protected System.Web.UI.WebControls.Label lblModel;
		protected System.Web.UI.WebControls.Label lblMake;
		protected System.Web.UI.WebControls.Label lblYear;
		protected System.Web.UI.WebControls.Label lblPrice;
		protected System.Web.UI.HtmlControls.HtmlImage imageDefault;
		/// <summary>
		/// The ad owner's member id as text, copied from intMemberId. The main image path and each
		/// thumbnail URL are built from it. It stays empty when no row supplies that column.
		/// </summary>
		protected string memid="";
		protected System.Web.UI.WebControls.DataGrid dgPhotos;
		protected System.Web.UI.WebControls.Label lblDesc;
		protected System.Web.UI.WebControls.Label lblAdTitle;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			
			int intDealerId = 0;
			// The stylesheet is chosen only on the first request, and only when the "mid" cookie
			// holds an integer. TryParse leaves intDealerId at 0 and skips the block for a missing
			// or non-numeric cookie.
			if(!Page.IsPostBack && Request.Cookies["mid"] != null && int.TryParse(Request.Cookies["mid"].Value, out intDealerId))
			{
			    clsWebsite objWeb = new clsWebsite();
				objWeb.IntDealerId = intDealerId;
				SqlDataReader dr = objWeb.SelectDealerSiteDetailsByDealerId();
				if(dr.Read())
				{
					// For a vcsitecolor of "blue", this builds a link to "Controls/blue_
					// style_sheet.css".
					ltStyleSheet.Text = "<link href=\"Controls/" + dr["vcsitecolor"].ToString() + "_ style_sheet.css\" type=\"text/css\" rel=\"stylesheet\">";
				}
				dr.Close();
				objWeb.dbclose();
				objWeb = null;
			}
			// Unlike the stylesheet block, this runs on postbacks too. A non-numeric "aid" makes
			// Convert.ToInt32 throw a FormatException.
			if(Request.QueryString["aid"] != null)
			{
				clsAdTitle objAd = new clsAdTitle();
				objAd.IntAdTitle = Convert.ToInt32(Request.QueryString["aid"].ToString());
				SqlDataReader dr = objAd.AdTitleSelectDifByAdId();
				// Every returned row is read, and each non-null column overwrites the label set by
				// earlier rows, so the last row's values win.
				while(dr.Read())
				{
					if(dr["intMemberId"] != System.DBNull.Value)
                        memid = dr["intMemberId"].ToString();
					if(dr["vcTitle"] != System.DBNull.Value)
						lblAdTitle.Text = dr["vcTitle"].ToString();
					if(dr["mPrice"] != System.DBNull.Value)
						lblPrice.Text = dr["mPrice"].ToString();
					if(dr["vcYear"] != System.DBNull.Value)
						lblYear.Text = dr["vcYear"].ToString();
					if(dr["vcMake1"] != System.DBNull.Value)
						lblMake.Text = (string)dr["vcMake1"];
					// When both make columns are non-null, vcMake2 replaces vcMake1. The model
					// columns below follow the same rule.
					if(dr["vcMake2"] != System.DBNull.Value)
						lblMake.Text = (string)dr["vcMake2"];
					if(dr["vcModel1"] != System.DBNull.Value)
						lblModel.Text = (string)dr["vcModel1"];
					if(dr["vcModel2"] != System.DBNull.Value)
						lblModel.Text = (string)dr["vcModel2"];
					if(dr["vcCity"] != System.DBNull.Value)
					{
						lblLocation.Text = (string)dr["vcCity"];
						// The state is appended only when a city exists, giving for example
						// "Austin - TX". A state with no city is not shown.
						if(dr["vcState"] != System.DBNull.Value)
							lblLocation.Text = lblLocation.Text + " - " + (string)dr["vcState"];
					}
					if(dr["vcPhone"] != System.DBNull.Value)
						lblPhone.Text = (string)dr["vcPhone"];
					if(dr["vcDescription"] != System.DBNull.Value)
						lblDesc.Text = (string)dr["vcDescription"];
					if(dr["vcImageName"] != System.DBNull.Value)
						imageDefault.Src = ConfigurationSettings.AppSettings["AdImagesPath"] + "/" + Convert.ToInt32(memid) + "/" + dr["vcImageName"].ToString();
					if(dr["vcEngine"] != System.DBNull.Value)
						lblEngine.Text = (string)dr["vcEngine"];
					if(dr["vcTransmission"] != System.DBNull.Value)
						lblTransmission.Text = (string)dr["vcTransmission"];
					if(dr["vcInteriorColor"] != System.DBNull.Value)
						lblIC.Text = (string)dr["vcInteriorColor"];
					if(dr["vcExteriorColor"] != System.DBNull.Value)
						lblEC.Text = (string)dr["vcExteriorColor"];
					if(dr["vcMileage"] != System.DBNull.Value)
						lblMileage.Text = (string)dr["vcMileage"];
				}
				dr.Close();
				objAd.dbclose();
				objAd = null;
				// Called only after the loop, so memid is already set when the photo rows bind.
				GetPhotos();
			}
		}
		
		private void GetPhotos()
		{
			clsAdTitle objAd = new clsAdTitle();
			// Reads "aid" again, so it relies on the same query value as Page_Load.
			objAd.IntAdTitle = Convert.ToInt32(Request.QueryString["aid"].ToString());
			dgPhotos.DataSource = objAd.AdPhotoSelectAllByIntAdTitle();
			dgPhotos.DataBind();
			objAd.dbclose();
			objAd = null;
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit, so the Load and ItemDataBound handlers
			// are attached before those events fire.
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgPhotos.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgPhotos_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void dgPhotos_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data rows hold the template's imgPhoto and lblPhotoName controls. Header,
			// footer and pager rows are skipped.
			if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				Image imgPhoto = new Image();
				imgPhoto = (Image)e.Item.FindControl("imgPhoto");
				// With memid "12" and a photo named "a.jpg", this gives
				// "MakeThumbNail.aspx?h=339&w=452&id=12&file=a.jpg".
				imgPhoto.ImageUrl = "MakeThumbNail.aspx?h=339&w=452&id=" + Convert.ToInt32(memid) + "&file=" + ((Label)e.Item.FindControl("lblPhotoName")).Text ;
			}
		}
	}
}
