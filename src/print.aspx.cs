/*
 * Shows a printable view of one ad, chosen by the "aid" query string. On the first request,
 * Page_Load reads the ad through clsAdTitle, fills the labels (mostly HTML-encoded), stores the
 * owner's member id in memid and then calls GetPhotos. GetPhotos binds the ad's photo list to
 * dgPhotos, which raises dgPhotos_ItemDataBound for each row. That handler builds each photo URL
 * from memid, so memid must be set before GetPhotos runs. Postbacks do no loading.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;

namespace Classic
{
	public class print : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlImage imageDefault;
		protected System.Web.UI.WebControls.Label lblAdTitle;
		protected System.Web.UI.WebControls.Label lblDesc;
		protected System.Web.UI.WebControls.Label lblYear;
		protected System.Web.UI.WebControls.Label lblMake;
		protected System.Web.UI.WebControls.Label lblModel;
		protected System.Web.UI.WebControls.Label lblPrice;
		protected System.Web.UI.WebControls.Label lblName;
		protected System.Web.UI.WebControls.Label lblPhone;
		protected System.Web.UI.WebControls.Label lblPhone1;
		protected System.Web.UI.WebControls.Label lblEmail;
		protected System.Web.UI.WebControls.Label lblURL;
		protected System.Web.UI.WebControls.Label lblEngine;
		/// <summary>
		/// Owner's member id, set by Page_Load and read by dgPhotos_ItemDataBound. It stays null if
		/// no row has intMemberId, and a null string adds nothing to the URL.
		/// </summary>
		protected string memid;
		protected System.Web.UI.WebControls.DataGrid dgPhotos;
		protected System.Web.UI.WebControls.Label lblTransmission;
		protected System.Web.UI.WebControls.Label lblIC;
		protected System.Web.UI.WebControls.Label lblEC;
		protected System.Web.UI.WebControls.Label lblMileage;
		protected System.Web.UI.WebControls.Label lblLocation;
		protected System.Web.UI.WebControls.Label lblCity;
		protected System.Web.UI.WebControls.Label lblState;
		protected System.Web.UI.WebControls.Label lblCurrency;
	
		/// <summary>
		/// Only data rows (Item and AlternatingItem) are handled, because header and footer rows
		/// lack imgPhoto and lblPhotoName.
		/// </summary>
		private void dgPhotos_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.Item||e.Item.ItemType ==ListItemType.AlternatingItem)
			{
				System.Web.UI.WebControls.Image i =new System.Web.UI.WebControls.Image();
				i =(System.Web.UI.WebControls.Image)e.Item.FindControl("imgPhoto");
				// Example: memid "12" and photo "a.jpg" give
				// "MakeThumbNail.aspx?h=339&w=452&id=12&file=a.jpg".
				i.ImageUrl ="MakeThumbNail.aspx?h=339&w=452&id="+memid+"&file="+((Label)e.Item.FindControl("lblPhotoName")).Text;
			}
		}

		private void GetPhotos()
		{
			clsAdTitle c=new clsAdTitle();
			// Unlike Page_Load, a missing aid throws here, because ToString is called on null.
			c.IntAdTitle=Convert.ToInt32(Request.QueryString["aid"].ToString());
			this.dgPhotos.DataSource=c.AdPhotoSelectAllByIntAdTitle();
			this.dgPhotos.DataBind();
			// The database connection is closed only after DataBind has consumed the data source.
			c.dbclose();
			c=null;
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
			this.dgPhotos.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgPhotos_ItemDataBound);

		}
		#endregion

		/// <summary>
		/// Labels keep their text through view state, so only the first request queries the
		/// database.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if(!Page.IsPostBack)
			{
				clsAdTitle c=new clsAdTitle();
				// Convert.ToInt32 turns a missing aid into 0 rather than throwing.
				c.IntAdTitle=Convert.ToInt32(Request.QueryString["aid"]);
				SqlDataReader r=c.AdTitleSelectDifByAdId();
				// Every row is read, and a later non-null value overwrites an earlier one.
				while(r.Read())
				{
					if(r["intMemberId"]!=System.DBNull.Value)
						memid=r["intMemberId"].ToString();
					if(r["vcTitle"]!=System.DBNull.Value)
						lblAdTitle.Text=HttpUtility.HtmlEncode(r["vcTitle"].ToString());
					if(r["intStatus"]!=System.DBNull.Value)
					{
						// The price is chosen in this order: status 4 shows SOLD. Otherwise, when
						// mPrice is present, ad type 3 or 4 shows Wanted!, "-1.00" shows CALL, and
						// anything else shows the encoded price. For example, status 1, type 1 and
						// "15000.00" show "15000.00" with the currency label left alone. A null
						// mPrice leaves the price unset.
						if(Convert.ToInt32(r["intStatus"].ToString())==4)
						{
							lblCurrency.Text="";
							lblPrice.Text="<b>SOLD</b>";
						}
						else
						{
							if(r["mPrice"]!=System.DBNull.Value)
							{
								if(r["intAdType"].ToString()=="3"||r["intAdType"].ToString()=="4")
								{
									lblCurrency.Text="";
									lblPrice.Text="<b>Wanted!</b>";
								}
								else
								{
									if(r["mPrice"].ToString()=="-1.00") //call price
									{
										lblCurrency.Text="";
										lblPrice.Text="<b>CALL</b>";
									}
									else
									{
										lblPrice.Text=HttpUtility.HtmlEncode(r["mPrice"].ToString());
									}
								}
							}
						}
					}
					if(r["vcYear"]!=System.DBNull.Value)
						lblYear.Text=HttpUtility.HtmlEncode(r["vcYear"].ToString());
					if(r["vcMake1"]!=System.DBNull.Value)
						lblMake.Text=HttpUtility.HtmlEncode((string)r["vcMake1"]);
					// When both make columns are present, vcMake2 replaces vcMake1; models work
					// the same way.
					if(r["vcMake2"]!=System.DBNull.Value)
						lblMake.Text=HttpUtility.HtmlEncode((string)r["vcMake2"]);
					if(r["vcModel1"]!=System.DBNull.Value)
						lblModel.Text=HttpUtility.HtmlEncode((string)r["vcModel1"]);
					if(r["vcModel2"]!=System.DBNull.Value)
						lblModel.Text=HttpUtility.HtmlEncode((string)r["vcModel2"]);
					if(r["vcPhone"]!=System.DBNull.Value)
					{
						lblPhone.Text=HttpUtility.HtmlEncode((string)r["vcPhone"]);
						lblPhone1.Text=HttpUtility.HtmlEncode((string)r["vcPhone"]);
					}
					// vcDescription is stored as HTML (parsetext escaped its markup when posted), so it is shown as is.
					if(r["vcDescription"]!=System.DBNull.Value)
						lblDesc.Text=(string)r["vcDescription"];
					if(r["vcImageName"]!=System.DBNull.Value)
					{
						// Example: AdImagesPath "/ads", member 12 and "car.jpg" give
						// "/ads/12/car.jpg".
						this.imageDefault.Src=ConfigurationSettings.AppSettings["AdImagesPath"]+"/"+r["intMemberId"].ToString()+"/"+r["vcImageName"].ToString();
					}
					if(r["vcEngine"]!=System.DBNull.Value)
						lblEngine.Text=HttpUtility.HtmlEncode((string)r["vcEngine"]);
					if(r["vcTransmission"]!=System.DBNull.Value)
						lblTransmission.Text=HttpUtility.HtmlEncode((string)r["vcTransmission"]);
					if(r["vcInteriorColor"]!=System.DBNull.Value)
						lblIC.Text=HttpUtility.HtmlEncode((string)r["vcInteriorColor"]);
					if(r["vcExteriorColor"]!=System.DBNull.Value)
						lblEC.Text=HttpUtility.HtmlEncode((string)r["vcExteriorColor"]);
					if(r["vcMileage"]!=System.DBNull.Value)
						lblMileage.Text=HttpUtility.HtmlEncode((string)r["vcMileage"]);
					if(r["vcCity"]!=System.DBNull.Value)
					{
						lblLocation.Text=HttpUtility.HtmlEncode((string)r["vcCity"]);
						lblCity.Text=HttpUtility.HtmlEncode((string)r["vcCity"]);
						// A null state leaves the location as the city alone. A non-null empty
						// state clears the location, while lblCity keeps the city.
						if(r["vcState"]!=System.DBNull.Value)
							if(r["vcState"].ToString()!="")
								lblLocation.Text=lblLocation.Text+" - "+HttpUtility.HtmlEncode((string)r["vcState"]);
							else
								lblLocation.Text="";
					}
					if(r["vcMileage"]!=System.DBNull.Value)
						lblMileage.Text=HttpUtility.HtmlEncode((string)r["vcMileage"]);
				}
				// The reader is closed before dbclose. GetPhotos runs last, once memid is set, and
				// uses its own clsAdTitle.
				r.Close();
				c.dbclose();
				c=null;
				GetPhotos();
			}
		}
	}
}
