/*
 * Builds a printable view of one ad, picked by the "aid" query value. On load it reads the ad's
 * row into labels and the main image, then binds the ad's photo list to a grid. The member id read
 * from that row is kept in a field, and both the main image path and each grid thumbnail URL use
 * it. Nothing is shown when "aid" is absent.
 */
using System;
using System.Web.UI.WebControls;
using System.Configuration;
using System.Data.SqlClient;


namespace Classic
{
	/// <summary>
	/// Summary description for PartPrint.
	/// </summary>
	public class PartPrint : System.Web.UI.Page 
	{
		/// <summary>
		/// Set from the ad row in Page_Load. It is still null if that column is DBNull, and
		/// Convert.ToInt32 then turns it into 0 in the image paths.
		/// </summary>
		protected string memid;
		protected System.Web.UI.WebControls.DataGrid dgPhotos;
		protected System.Web.UI.HtmlControls.HtmlImage imageDefault;
		protected System.Web.UI.WebControls.Label lblAdTitle;
		protected System.Web.UI.WebControls.Label lblCategory;
		protected System.Web.UI.WebControls.Label lblCurrency;
		protected System.Web.UI.WebControls.Label lblDesc;
		protected System.Web.UI.WebControls.Label lblLocation;
		protected System.Web.UI.WebControls.Label lblMake;
		protected System.Web.UI.WebControls.Label lblModel;
		protected System.Web.UI.WebControls.Label lblPhone;
		protected System.Web.UI.WebControls.Label lblPrice;
		protected System.Web.UI.WebControls.Label lblType;
		protected System.Web.UI.WebControls.Label lblYear;

		private void dgPhotos_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			// Only data rows hold the imgPhoto and lblPhotoName controls, so header and footer
			// rows are skipped.
			if(e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem)
			{
				Image imgPhotos = new Image();
				imgPhotos =(Image) e.Item.FindControl("imgPhoto");
				// For example, memid "17" and file "a.jpg" give
				// MakeThumbNail.aspx?h=339&w=452&id=17&file=a.jpg.
				imgPhotos.ImageUrl = "MakeThumbNail.aspx?h=339&w=452&id=" + Convert.ToInt32(memid) + "&file=" + ((Label) e.Item.FindControl("lblPhotoName")).Text ; 
			}
		}

		#region MethodGetPhotos
		private void GetPhotos()
		{
			clsAdTitle objAd = new clsAdTitle();
			// A non-numeric "aid" makes Convert.ToInt32 throw a FormatException.
			objAd.IntAdTitle = Convert.ToInt32(Request.QueryString["aid"].ToString());
			dgPhotos.DataSource = objAd.AdPhotoSelectAllByIntAdTitle();
			dgPhotos.DataBind();
			objAd.dbclose();
			objAd = null;
		}
		#endregion

		private void InitializeComponent()
		{    
			this.dgPhotos.ItemDataBound += new DataGridItemEventHandler(dgPhotos_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}


		private void Page_Load(object sender, EventArgs e)
		{
			if(Request.QueryString["aid"] != null)
			{			
				clsAdTitle objAd = new clsAdTitle();
				objAd.IntAdTitle = Convert.ToInt32(Request.QueryString["aid"].ToString());
				SqlDataReader sqldr = objAd.AdTitleSelectDifByAdId();
				while (sqldr.Read())
				{
					if(sqldr["intMemberId"] != System.DBNull.Value) memid = sqldr["intMemberId"].ToString();
					if(sqldr["vcTitle"] != System.DBNull.Value) lblAdTitle.Text = sqldr["vcTitle"].ToString();
					if(sqldr["intStatus"] != System.DBNull.Value)
					{
						// Status 4 shows SOLD and hides the currency. It is checked before the
						// price, so a sold ad never shows its price.
						if(Convert.ToInt32(sqldr["intStatus"].ToString())==4)
						{
							lblCurrency.Text = ""; 
							lblPrice.Text = "<b>SOLD</b>"; 
						}
						else
							if(sqldr["mPrice"] != System.DBNull.Value)
						{
							// Ad types 3 and 4 show Wanted! instead of a price. A price whose text
							// is exactly "-1.00" shows CALL.
							if(sqldr["intAdType"].ToString() == "3" || sqldr["intAdType"].ToString() == "4" )
							{
								lblCurrency.Text = ""; 
								lblPrice.Text = "<b>Wanted!</b>"; 
							}
							else
								if(sqldr["mPrice"].ToString() == "-1.00")
							{
								lblCurrency.Text = ""; 
								lblPrice.Text = "<b>CALL</b>"; 
							}
							else
								lblPrice.Text = sqldr["mPrice"].ToString();
						}
					}


					if(sqldr["vcYear"] != System.DBNull.Value) lblYear.Text = sqldr["vcYear"].ToString();
					if(sqldr["vcMake1"] != System.DBNull.Value) lblMake.Text = (string) sqldr["vcMake1"];
					// When both columns hold a value, vcMake2 overwrites vcMake1. The model lines
					// below do the same.
					if(sqldr["vcMake2"] != System.DBNull.Value) lblMake.Text = (string) sqldr["vcMake2"];

					if(sqldr["vcModel1"] != System.DBNull.Value) lblModel.Text = (string) sqldr["vcModel1"];
					if(sqldr["vcModel2"] != System.DBNull.Value) lblModel.Text = (string) sqldr["vcModel2"];
	
					if(sqldr["vcCity"] != System.DBNull.Value)
					{
						lblLocation.Text = (string) sqldr["vcCity"];
						if(sqldr["vcState"] != System.DBNull.Value)
						{
							// An empty state clears the whole location, city included, while a
							// DBNull state keeps the city alone. For example, city "X" with state
							// "Y" gives "X - Y", and with state "" it gives "".
							if(sqldr["vcState"].ToString() != "")
                                lblLocation.Text = lblLocation.Text + " - " + (string) sqldr["vcState"];
							else  lblLocation.Text = "";
						}
					}
					if(sqldr["vcPhone"] != System.DBNull.Value) lblPhone.Text = (string) sqldr["vcPhone"]; 
					if(sqldr["vcDescription"] != System.DBNull.Value) lblDesc.Text = (string) sqldr["vcDescription"]; 

					if(sqldr["vcImageName"] != System.DBNull.Value)
						imageDefault.Src = ConfigurationSettings.AppSettings["AdImagesPath"] + "/" + Convert.ToInt32(memid) + "/" + sqldr["vcImageName"].ToString();

					if(sqldr["vcCategory"] != System.DBNull.Value) lblCategory.Text = (string) sqldr["vcCategory"];
					if(sqldr["vcPartName"] != System.DBNull.Value) lblType.Text = (string) sqldr["vcPartName"];
				}
				// The reader and its connection are closed before GetPhotos opens its own.
				sqldr.Close();
				objAd.dbclose();
				objAd = null;
				
				// This runs after the loop so that memid is already set when ItemDataBound builds
				// the thumbnail URLs.
				GetPhotos();
			}
		}

		protected override void OnInit(EventArgs e)
		{
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			InitializeComponent();
			// The handlers are wired before base.OnInit, so Page_Load is attached before the Load
			// event is raised.
			base.OnInit(e);
		}
		
	}
}
