/*
 * Shows one classified ad chosen by the aid query value. On the first request Page_Load reads the
 * ad through clsAdTitle, fills the labels, picks the vehicle or part panel from intAdType and
 * keeps the owner's member id in memid. It then calls GetPhotos, which binds the ad's photos to
 * dgPhotos. Each bound row fires dgPhotos_ItemDataBound, which builds its thumbnail URL from
 * memid, so memid must be set before GetPhotos runs.
 */
namespace Classic
{
	using System;
	using System.Data.SqlClient;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for view_ad.
	/// </summary>
	public class view_ad : System.Web.UI.Page 
	{
		#region "Variables..."
		#region "Page Objects..."
		protected System.Web.UI.WebControls.DropDownList ddlMember;
		protected System.Web.UI.WebControls.DataGrid dgPhotos;
		protected System.Web.UI.WebControls.Label lblAdTitle;
		protected System.Web.UI.WebControls.Label lblCategory;
		protected System.Web.UI.WebControls.Label lblCurrency;
		protected System.Web.UI.WebControls.Label lblDesc;
		protected System.Web.UI.WebControls.Label lblDescType;
		protected System.Web.UI.WebControls.Label lblEC;
		protected System.Web.UI.WebControls.Label lblEngine;
		protected System.Web.UI.WebControls.Label lblIC;
		protected System.Web.UI.WebControls.Label lblInfo;
		protected System.Web.UI.WebControls.Label lblLocation;
		protected System.Web.UI.WebControls.Label lblMake;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Label lblMileage;
		protected System.Web.UI.WebControls.Label lblModel;
		protected System.Web.UI.WebControls.Label lblPartName;
		protected System.Web.UI.WebControls.Label lblPhone;
		protected System.Web.UI.WebControls.Label lblPrice;
		protected System.Web.UI.WebControls.Label lblTransmission;
		protected System.Web.UI.WebControls.Label lblYear;
		protected System.Web.UI.WebControls.Panel pnlPart;
		protected System.Web.UI.WebControls.Panel pnlVehicle;
		/// <summary>
		/// Filled by Page_Load from intMemberId and read for every photo row; if the row has no
		/// member id it stays empty, and Convert.ToInt32 of an empty string throws a
		/// FormatException.
		/// </summary>
		protected string memid = "";
		#endregion
		#endregion

		#region "Event handlers..."

		#region "dgPhotos_ItemDataBound..."
		private void dgPhotos_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data rows hold the imgPhoto and lblPhotoName template controls; header, footer
			// and pager rows are skipped.
			if(e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
			{
				System.Web.UI.WebControls.Image imgPhoto = new System.Web.UI.WebControls.Image();

				// The Image created above is discarded, so only the template's own control is
				// changed.
				imgPhoto = (System.Web.UI.WebControls.Image) e.Item.FindControl("imgPhoto");
				// Asks MakeThumbNail.aspx for a 452 by 339 image of the named file under the
				// owner's id; for memid 17 and photo car.jpg this gives
				// ../MakeThumbNail.aspx?h=339&w=452&id=17&file=car.jpg.
				imgPhoto.ImageUrl = "../MakeThumbNail.aspx?h=339&w=452&id=" + System.Convert.ToInt32(memid) + "&file=" + ((Label) e.Item.FindControl("lblPhotoName")).Text;
			}
		}
		#endregion
		#endregion

		#region "Methods..."

		#region "GetPhotos..."
		/// <summary>
		/// Binds every photo of the ad named by aid to dgPhotos, which raises
		/// dgPhotos_ItemDataBound per row, then closes its own clsAdTitle connection.
		/// </summary>
		private void GetPhotos()
		{
			clsAdTitle ObjAdTitle = new clsAdTitle();
			ObjAdTitle.IntAdTitle = System.Convert.ToInt32(Request.QueryString["aid"].ToString());

			dgPhotos.DataSource = ObjAdTitle.AdPhotoSelectAllByIntAdTitle();
			dgPhotos.DataBind();
			
			ObjAdTitle.dbclose();
			ObjAdTitle = null;
		}
		#endregion
		#endregion

		#region "Web Form Designer generated code..."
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
			this.dgPhotos.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgPhotos_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region "Page_Load..."
		/// <summary>
		/// Runs only on the first request; without aid the page keeps its markup defaults and loads
		/// no photos.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if(this.Page.IsPostBack == false)
			{
				if(Request.QueryString["aid"] != null)
				{
					clsAdTitle ObjAdTitle = new clsAdTitle();
					ObjAdTitle.IntAdTitle = System.Convert.ToInt32(Request.QueryString["aid"].ToString());
					// Each row read below overwrites the labels, so if several rows come back, the
					// last non-null value of each column is shown.
					SqlDataReader dr = ObjAdTitle.AdTitleSelectDifByAdId();
				
					while(dr.Read())
					{
						// intAdType 1 and 3 show the vehicle panel, 2 and 4 the part panel with
						// part name and category; any other value leaves both panels as the markup
						// declares them.
						if(dr["intAdType"] != System.DBNull.Value)
						{
							if(dr["intAdType"].ToString() == "1")
							{
								lblInfo.Text = "Vehicle Information:";	
								lblDescType.Text = "Vehicle Description";
								
								pnlPart.Visible = false;
								pnlVehicle.Visible = true;
							}
							if(dr["intAdType"].ToString() == "2")
							{
								lblInfo.Text = "Part Information:";
								lblDescType.Text = "Part Description";
								
								pnlPart.Visible = true;
								pnlVehicle.Visible = false;

								if(dr["vcPartName"] != System.DBNull.Value)
									lblPartName.Text = dr["vcPartName"].ToString();
								
								if(dr["vcCategory"] != System.DBNull.Value)
									lblCategory.Text = (string) dr["vcCategory"];

							}
							if(dr["intAdType"].ToString() == "3")
							{
								lblInfo.Text = "Wanted Ad Vehicle Information:";	
								lblDescType.Text = "Vehicle Description";
								
								pnlPart.Visible = false;
								pnlVehicle.Visible = true;
							}
							if(dr["intAdType"].ToString() == "4")
							{
								lblInfo.Text = "Wanted Part Information:";
								lblDescType.Text = "Part Description";
								
								pnlPart.Visible = true;
								pnlVehicle.Visible = false;

								if(dr["vcPartName"] != System.DBNull.Value)
									lblPartName.Text = dr["vcPartName"].ToString();
								
								if(dr["vcCategory"] != System.DBNull.Value)
									lblCategory.Text = (string) dr["vcCategory"];

							}
						}

						// Kept for the photo URLs built later in dgPhotos_ItemDataBound.
						if(dr["intMemberId"] != System.DBNull.Value)
							memid =  dr["intMemberId"].ToString();

						if(dr["vcTitle"] != System.DBNull.Value)
							lblAdTitle.Text = Server.HtmlEncode(dr["vcTitle"].ToString());

						// Types 3 and 4 show Wanted! and hide the currency label; otherwise a
						// price whose text is exactly -1.00 shows CALL, and any other price prints
						// as stored. Nothing is set when mPrice is null.
						if(dr["mPrice"] != System.DBNull.Value)
							if(dr["intAdType"].ToString() == "3" || dr["intAdType"].ToString() == "4")
							{
								lblCurrency.Visible = false;
								lblPrice.Text = "<b>Wanted!</b>";
							}
							else if(dr["mPrice"].ToString()=="-1.00")
							{
								lblCurrency.Visible = false;
								lblPrice.Text = "<b>CALL</b>";
							}
							else
								lblPrice.Text = dr["mPrice"].ToString();

						if(dr["vcYear"] != System.DBNull.Value)
							lblYear.Text = dr["vcYear"].ToString();

						// The second make and model columns are read last, so when both columns
						// are present the second one wins.
						if(dr["vcMake1"] != System.DBNull.Value)
							lblMake.Text = (string) dr["vcMake1"];

						if(dr["vcMake2"] != System.DBNull.Value)
							lblMake.Text = (string) dr["vcMake2"];

						if(dr["vcModel1"] != System.DBNull.Value)
							lblModel.Text = (string) dr["vcModel1"];

						if(dr["vcModel2"] != System.DBNull.Value)
							lblModel.Text = (string) dr["vcModel2"];

						// State is appended only after a city, giving City - State; a state
						// without a city shows nothing.
						if(dr["vcCity"] != System.DBNull.Value)
						{
							lblLocation.Text = (string)dr["vcCity"];
							if(dr["vcState"] != System.DBNull.Value)
								lblLocation.Text = lblLocation.Text + " - " + (string)dr["vcState"];
						}

						if(dr["vcPhone"] != System.DBNull.Value)
							lblPhone.Text = (string) dr["vcPhone"];

						if(dr["vcDescription"] != System.DBNull.Value)
							lblDesc.Text = (string) dr["vcDescription"];

						if(dr["vcEngine"] != System.DBNull.Value)
							lblEngine.Text = (string) dr["vcEngine"];

						if(dr["vcTransmission"] != System.DBNull.Value)
							lblTransmission.Text = (string) dr["vcTransmission"];

						if(dr["vcInteriorColor"] != System.DBNull.Value)
							lblIC.Text = (string) dr["vcInteriorColor"];

						if(dr["vcExteriorColor"] != System.DBNull.Value)
							lblEC.Text = (string) dr["vcExteriorColor"];

						if(dr["vcMileage"] != System.DBNull.Value)
							lblMileage.Text = (string) dr["vcMileage"];
					}

					// Reader and connection are closed before GetPhotos, which opens its own
					// clsAdTitle.
					dr.Close();
					ObjAdTitle.dbclose();
					ObjAdTitle = null;
					GetPhotos();
				}
			}
		}
		#endregion
	}
}
