/*
 * Renders a dealer profile page for the member whose numeric id arrives in the prfid query string:
 * business details, a sortable and pageable vehicle grid, and a scrolling strip of inventory
 * thumbnails. Every data call creates a clsBusinessCategory or clsMember object, sets IntMemberId
 * from prfid, reads the data and then calls dbclose. The grid's sort column and direction are kept
 * in two hidden inputs, so sort clicks, page changes and rebinds all go through GetGarageDetails
 * with the stored column. The thumbnail strip is written out as inline JavaScript variables that
 * client-side script on the page reads.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;
using System.Data.SqlClient;
namespace Classic
{
	/// <summary>
	/// Summary description for dealer_details.
	/// </summary>
	public class dealer_details : System.Web.UI.Page
	{
		#region Variable Declartion
		protected System.Web.UI.WebControls.DataGrid dgGarage;
		/// <summary>
		/// Holds the last sort column so that paging and later requests re-sort by it.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdnSort;
		/// <summary>
		/// Holds "ASC", "DESC" or empty; all six sort handlers share this one value.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdnSortOrder;
		/// <summary>
		/// Reassigned on every GetGarageDetails call and used as the grid's data source.
		/// </summary>
		public System.Data.DataView dv;
		protected System.Web.UI.WebControls.Label lblCity;
		protected System.Web.UI.WebControls.Label lblCountry;
		protected System.Web.UI.WebControls.Label lblFax;
		protected System.Web.UI.WebControls.Label lblMsg;
		protected System.Web.UI.WebControls.Label lblPhone;
		protected System.Web.UI.WebControls.Label lblState;
		protected System.Web.UI.WebControls.Label lblZipCode;
		protected System.Web.UI.WebControls.Label lblCompanyName;
		protected System.Web.UI.WebControls.Label lblAddress;
		protected System.Web.UI.WebControls.Label lblAbout;
		protected System.Web.UI.WebControls.Image imgDealer;
		protected System.Web.UI.WebControls.HyperLink hlnkWebsite;
		protected System.Web.UI.WebControls.Repeater repVehicles;
		protected System.Web.UI.HtmlControls.HtmlAnchor lnkSeeOurVehicle;
		protected System.Web.UI.WebControls.ImageButton ibtnSMessage;
		/// <summary>
		/// Its Text is raw script markup, so whatever CsToJsArray or GetInventoryImages writes here
		/// is emitted into the page unchanged.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblDispImages;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hid_Image_Scroll;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hid_Total_Images;
		/// <summary>
		/// Static, so one value is shared by every request in the application domain.
		/// </summary>
		private static string Email ="";
		private static string Name ="";
		protected System.Web.UI.HtmlControls.HtmlGenericControl conveyor;
		protected System.Web.UI.HtmlControls.HtmlTableCell tdVehicleDetails;
		protected System.Web.UI.WebControls.Label lblCompanyName1;
		protected System.Web.UI.HtmlControls.HtmlGenericControl PageCaption;
		/// <summary>
		/// Static and shared across requests; GetMembersBusinessDetails overwrites it on each first
		/// load with the last row's intmemberId.
		/// </summary>
		public static int MemberID =0;
		protected System.Web.UI.WebControls.Panel pnlImages;
		#endregion

		#region pageLoad
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Details and grid load only on the first request; on postbacks the sort and paging
			// handlers rebind the grid themselves.
			if (!this.IsPostBack)
				{
					GetMembersBusinessDetails();
					GetGarageDetails(hdnSort.Value);
					
				}
			// Runs on every request because the script it writes into lblDispImages and registers
			// at startup is produced anew each time.
			GetInventoryImages();
		}
		#endregion
	
		#region ConverstionCStoJS
		/// <summary>
		/// Writes the slider's JavaScript globals into lblDispImages, with one leftrightslide entry
		/// per slide. Each entry links to fnwinPopup with the row's intAdTitle and shows a 120x90
		/// thumbnail whose mouseover swaps imgDealer to the full image under
		/// AdImagesPath/intMemberId/.
		/// </summary>
		public void CsToJsArray()
		{	
			int i;
			clsBusinessCategory objSite = new clsBusinessCategory();
			objSite.IntMemberId = System.Convert.ToInt32(Request.QueryString["prfid"].ToString());
			DataSet DS		= objSite.GetInventoryImages();
			DataTable dtDS	= DS.Tables[0].Copy(); 
			string strScript="";
			strScript+="<script language=JavaScript>\n";
			strScript+="var leftrightslide=new Array();\n";
			strScript+="var finalslide='';\n";
			strScript+="var dvWidth=760;\n";
			strScript+="var dvHeight=92;\n";
			strScript+="var dvSilderGap = 5;\n";
			// Fewer than six images are repeated to fill the strip. An empty table or six or more
			// images go through the else branch, one slide per row.
			if (dtDS.Rows.Count!=0 && dtDS.Rows.Count<6)
			{
				int GalTotcnt,k;
				k=0;
				// With 1–3 rows, k becomes 6.
				switch(dtDS.Rows.Count)
				{
					case 1:k=6;
					break;
					case 2:k=6;
					break;
					case 3:k=6;
					break;
				}
				// With 4 rows k becomes 8, and with 5 rows it becomes 10.
				switch(dtDS.Rows.Count)
				{
					case 4:k=8;
					break;
					case 5:k=10;	
					break;
				}
				GalTotcnt=k;
				strScript+="var dvTotalImages = "+GalTotcnt+";\n";
				// i%rowCount cycles through the rows: with 2 rows and k=6, the slides use rows
				// 0,1,0,1,0,1.
				for(i=0;i<GalTotcnt;i++)
				{
					string strTempname="";
					// The handler sits inside an HTML attribute that is itself inside a
					// single-quoted JavaScript string, so quotes in the image name are escaped for
					// both layers of parsing.
					strTempname="document.getElementById(\\'imgDealer\\').src=\\'"+System.Configuration.ConfigurationSettings.AppSettings["AdImagesPath"]+DS.Tables[0].Rows[i%dtDS.Rows.Count]["intMemberId"] +"/"+ dtDS.Rows[i%dtDS.Rows.Count]["vcImageName"].ToString().Replace("'","\\\\\\'") +"\\'";
					// Only the title goes through HtmlEncode; the file name only has its single
					// quotes escaped for the outer JavaScript string.
					strScript+="leftrightslide["+i+"] = '<a href=javascript:fnwinPopup("+ DS.Tables[0].Rows[i%dtDS.Rows.Count]["intAdTitle"] +");><img id=\"imgPhoto"+i+"\" src=\"MakeThumbNail.aspx?h=120&w=90&id="+ DS.Tables[0].Rows[i%dtDS.Rows.Count]["intMemberId"] +"&file="  + dtDS.Rows[i%dtDS.Rows.Count]["vcImageName"].ToString().Replace("'","\\'") + "\" border=\"1\" Title=\"" +Server.HtmlEncode(dtDS.Rows[i%dtDS.Rows.Count]["vcTitle"].ToString()).Replace("'","\\'") +"\" onmouseover=\"" + strTempname + "\";></a>';\n";
				}
			}
			else
			{
				// dvTotalImages equals the real row count here, so the slider gets exactly one
				// slide per image.
				strScript+="var dvTotalImages = "+dtDS.Rows.Count+";\n";
				for(i=0;i<dtDS.Rows.Count;i++)
				{
					string strTempname="";
					strTempname="document.getElementById(\\'imgDealer\\').src=\\'"+System.Configuration.ConfigurationSettings.AppSettings["AdImagesPath"]+DS.Tables[0].Rows[i]["intMemberId"] +"/"+ dtDS.Rows[i]["vcImageName"].ToString().Replace("'","\\\\\\'") +"\\'";
					strScript+="leftrightslide["+i+"] = '<a href=javascript:fnwinPopup("+ DS.Tables[0].Rows[i]["intAdTitle"] +");><img id=\"imgPhoto"+i+"\" src=\"MakeThumbNail.aspx?h=120&w=90&id="+ DS.Tables[0].Rows[i]["intMemberId"] +"&file="  + dtDS.Rows[i]["vcImageName"].ToString().Replace("'","\\'") + "\" border=\"1\" Title=\"" +Server.HtmlEncode(dtDS.Rows[i]["vcTitle"].ToString()).Replace("'","\\'") +"\" onmouseover=\"" + strTempname + "\";></a>';\n";
				}
			}
			strScript+="</script>";
			// Replaces any earlier script in the label; dbclose runs only if nothing above throws.
			lblDispImages.Text = strScript;
			objSite.dbclose();
			objSite = null;
		}
		#endregion

		#region ItemDataBound of Datagrid

		/// <summary>
		/// Changes the lblPrice label in data rows, using cell 1 as a type code and cell 2 as the
		/// formatted price.
		/// </summary>
		private void dgGarage_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			
						
			if ((e.Item.ItemType==ListItemType.Item) || (e.Item.ItemType==ListItemType.AlternatingItem))
			{	
				// Type codes "3" and "4" show "Wanted!" instead of a price.
				switch (e.Item.Cells[1].Text.Trim()) 
				{
					case "3":
					case "4":
						Label wantedPriceLabelObj = new Label();
						wantedPriceLabelObj = (Label)e.Item.FindControl("lblPrice");
						wantedPriceLabelObj.Text = "<b>Wanted!</b>";
						break;
				}
				// A price of -1.00 shows "CALL". This check runs after the type check, so it wins
				// when both match.
				if (e.Item.Cells[2].Text.Trim() == "-1.00") 
				{
					Label callPriceLabelObj = new Label();
					callPriceLabelObj = (Label)e.Item.FindControl("lblPrice");
					callPriceLabelObj.Text = "<b>CALL</b>";
				}
			}
				
		}
		#endregion

		#region Custom Sort

		/// <summary>
		/// The direction toggles from empty to ASC, from ASC to DESC, and from anything else back
		/// to ASC. Because the value is shared, clicking a different column also flips it. For
		/// example, SortPrice after one earlier click gives "mPrice DESC".
		/// </summary>
		public void SortDateListed (object sender, System.EventArgs e)
		{
			lblMsg.Text ="";
			if (hdnSortOrder.Value =="") 
				hdnSortOrder.Value = "ASC";
			else if (hdnSortOrder.Value =="ASC")
				hdnSortOrder.Value = "DESC";
			else
				hdnSortOrder.Value = "ASC";		
			GetGarageDetails("dtDate");
		}
		public void SortLocation (object sender, System.EventArgs e)
		{
			lblMsg.Text ="";
			if (hdnSortOrder.Value =="") 
				hdnSortOrder.Value = "ASC";
			else if (hdnSortOrder.Value =="ASC")
				hdnSortOrder.Value = "DESC";
			else
				hdnSortOrder.Value = "ASC";		
			 GetGarageDetails("vcState");
		}
		public void SortMake (object sender, System.EventArgs e)
		{
			lblMsg.Text ="";
			if (hdnSortOrder.Value =="") 
				hdnSortOrder.Value = "ASC";
			else if (hdnSortOrder.Value =="ASC")
				hdnSortOrder.Value = "DESC";
			else
				hdnSortOrder.Value = "ASC";		
			GetGarageDetails("vcMake2");
		}
		public void SortModel (object sender, System.EventArgs e)
		{
			lblMsg.Text ="";
			if (hdnSortOrder.Value =="") 
				hdnSortOrder.Value = "ASC";
			else if (hdnSortOrder.Value =="ASC")
				hdnSortOrder.Value = "DESC";
			else
				hdnSortOrder.Value = "ASC";		
			GetGarageDetails("vcModel2");
		}
		public void SortPrice (object sender, System.EventArgs e)
		{
			lblMsg.Text ="";
			if (hdnSortOrder.Value =="") 
				hdnSortOrder.Value = "ASC";
			else if (hdnSortOrder.Value =="ASC")
				hdnSortOrder.Value = "DESC";
			else
				hdnSortOrder.Value = "ASC";		
			GetGarageDetails("mPrice");
		}
		public void SortYear (object sender, System.EventArgs e)
		{
			lblMsg.Text ="";
			if (hdnSortOrder.Value =="") 
				hdnSortOrder.Value = "ASC";
			else if (hdnSortOrder.Value =="ASC")
				hdnSortOrder.Value = "DESC";
			else
				hdnSortOrder.Value = "ASC";		
			GetGarageDetails("vcYear");
		}
		#endregion

		#region GetMembersBusinessDetails
		
		/// <summary>
		/// Fills the profile labels from a data reader. Each row read overwrites the previous
		/// values, so with several rows the last one wins. The page caption is built as company,
		/// then city and state, then a fixed suffix.
		/// </summary>
		public void GetMembersBusinessDetails() 
		{
			try
			{
				clsBusinessCategory objSite = new clsBusinessCategory();
				SqlDataReader dr;
				objSite.IntMemberId = System.Convert.ToInt32(Request.QueryString["prfid"].ToString());
				dr = objSite.GetMembersBuisnessDetails();
				string VcImages = "";
				if (dr != null) 
				{
					while( dr.Read() ) 
					{
						
						// A DBNull check guards each column, so a missing value leaves that
						// label's earlier text in place.
						if( dr["intmemberId"] != System.DBNull.Value ) 
						{
							MemberID = int.Parse(dr["intmemberId"].ToString());
						}

						if(dr["vcCompanyName"] != System.DBNull.Value) 
						{
							lblCompanyName.Text = Server.HtmlEncode(dr["vcCompanyName"].ToString());
							lblCompanyName1.Text = Server.HtmlEncode(dr["vcCompanyName"].ToString());
							PageCaption.InnerText = dr["vcCompanyName"].ToString();
						}
											
						if(dr["vcSAddress"] != System.DBNull.Value) 
							lblAddress.Text = Server.HtmlEncode(dr["vcSAddress"].ToString());
						// The second address line is appended only when it is non-blank, joined
						// with " - ".
						if(dr["vcSAddress2"] != System.DBNull.Value && dr["vcSAddress2"].ToString().Trim() != "") 
							lblAddress.Text = lblAddress.Text + " - " + Server.HtmlEncode(dr["vcSAddress2"].ToString());
						if(dr["vcCity"] != System.DBNull.Value) 
						{						
							lblCity.Text = Server.HtmlEncode(dr["vcCity"].ToString());
							PageCaption.InnerText = PageCaption.InnerText + " " + dr["vcCity"];
						}
						if(dr["vcState"] != System.DBNull.Value) 
						{						
							lblState.Text = Server.HtmlEncode(dr["vcState"].ToString());
							PageCaption.InnerText = PageCaption.InnerText + " " + dr["vcState"];
						}
						// The suffix is added even when company, city and state are all null.
						PageCaption.InnerText = PageCaption.InnerText + " Found On MotorShowcase.example";
						if(dr["vcZip"] != System.DBNull.Value) 
							lblZipCode.Text = Server.HtmlEncode(dr["vcZip"].ToString());
						if(dr["Cname"] != System.DBNull.Value) 
							lblCountry.Text = Server.HtmlEncode(dr["Cname"].ToString());
						if(dr["vcPhone"] != System.DBNull.Value) 
							lblPhone.Text = Server.HtmlEncode(dr["vcPhone"].ToString());

						if(dr["vcFax"] != System.DBNull.Value) 
							lblFax.Text = Server.HtmlEncode(dr["vcFax"].ToString());
											
						if( dr["vcImage"] != System.DBNull.Value) 
						{
							VcImages = dr["vcImage"].ToString();
						}
						
						if(dr["vcURL"] != System.DBNull.Value) 
						{
							string heading =dr["vcURL"].ToString();
							hlnkWebsite.Text=Server.HtmlEncode(heading);
							hlnkWebsite.NavigateUrl=heading;

						}						
						if(dr["vcAboutUs"] != System.DBNull.Value) 
							lblAbout.Text = dr["vcAboutUs"].ToString();

					}
					// After the loop, the profile thumbnail is built from the last vcImage read,
					// or from an empty name if none was found.
					dr.Close();
					// set the profile image 
					imgDealer.ImageUrl ="MakeThumbNail.aspx?h=366&w=275&prof=" + System.Configuration.ConfigurationSettings.AppSettings["BusinessPath"] + "/" + VcImages.ToString().Trim() + "&img=" + VcImages.ToString().Trim() ;
				}
				else 
					lblMsg.Text =objSite.VcErrorMsg;
				objSite.dbclose();
				objSite = null;
			}
			catch(Exception Ex)
			{
				// Any exception, including a missing or non-numeric prfid, is caught here, and the
				// method returns with the labels set so far.
				string Error = Ex.ToString();
			}
		}
		#endregion

		#region GetGarageDetails
		
		/// <summary>
		/// Reloads the whole garage table on every call and sorts it in a DataView. The grid and
		/// its surrounding cell and link are hidden when the bound page has no items.
		/// </summary>
		public void GetGarageDetails(string SortExpression) 
		{
			lblMsg.Text = "";
			dgGarage.Visible = true;
			tdVehicleDetails.Visible = true;
			lnkSeeOurVehicle.Visible = true;
			clsMember objvehicle = new clsMember();
			objvehicle.IntMemberId = System.Convert.ToInt32(Request.QueryString["prfid"].ToString());
			DataSet ds = objvehicle.GetGarageDetails();
			dv = ds.Tables[0].DefaultView;
			dv.Sort = SortExpression;
			
			dgGarage.DataSource =dv;
			hdnSort.Value = SortExpression;
			// Overwrites the sort set above: "mPrice" with DESC gives "mPrice DESC", while an
			// empty column sorts by intMemberId in the stored direction.
			if(SortExpression != "") 
			{
				hdnSort.Value = SortExpression;
				dv.Sort =  hdnSort.Value + " " + hdnSortOrder.Value;
			}
			else
				dv.Sort = "intMemberId " + hdnSortOrder.Value;
			dgGarage.DataBind();
			if(dgGarage.Items.Count == 0) 
			{
				dgGarage.Visible=false;
				tdVehicleDetails.Visible = false;
				lnkSeeOurVehicle.Visible = false;
			}
			ds.Dispose();
			ds = null;
			objvehicle.dbclose();
			objvehicle = null;
		}
		#endregion

		private void dgGarage_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Accepts any index from 0 up to PageCount, then rebinds with the stored sort column.
			if(e.NewPageIndex >=0 && e.NewPageIndex <= dgGarage.PageCount)
			{
				dgGarage.CurrentPageIndex = e.NewPageIndex;
				GetGarageDetails(hdnSort.Value);
			}
		}
	
		#region GetInventoryImages
				
		/// <summary>
		/// Queries the inventory images once to decide whether to show the image panel. CsToJsArray
		/// then queries the same data again to build the slides.
		/// </summary>
		public void GetInventoryImages() 
		{
			clsBusinessCategory objSite = new clsBusinessCategory();
			objSite.IntMemberId = System.Convert.ToInt32(Request.QueryString["prfid"].ToString());
			DataSet DS = objSite.GetInventoryImages();
			if(DS.Tables[0].Rows.Count ==0) 
			{
				pnlImages.Visible = false;
			}
			if(DS.Tables[0].Rows.Count >0) 
			{
				pnlImages.Visible = true;
				// The startup script calls fillup() and shows the conveyor element. It needs the
				// globals that CsToJsArray has just written into lblDispImages.
				CsToJsArray();
				string strScript;
				strScript = "";
				strScript= "<Script language='javascript'>";
				strScript+= "fillup();";
				strScript+= "document.getElementById('conveyor').style.display='inline';";
				strScript+= "</script>";
				this.RegisterStartupScript("key2", strScript);
			}
			else
			{
				string strScript1;
				strScript1="";
				// With no images, zero-sized globals are still declared so that client script
				// reading them finds them defined.
				strScript1+="<script language=JavaScript>\n";
				strScript1+="var leftrightslide=new Array();\n";
				strScript1+="var finalslide='';\n";
				strScript1+="var dvWidth=0;\n";
				strScript1+="var dvHeight=0;\n";
				strScript1+="var dvSilderGap = 5;\n";
				strScript1+="var dvTotalImages =0;\n";
				strScript1+="</script>";
				lblDispImages.Text =strScript1;
			}
			objSite.dbclose();
			objSite = null;
		}
		#endregion

		#region SmallMessageClick

		private void ibtnSMessage_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string id = Request.QueryString["prfid"];
			// Anonymous users set Session["Type"] to "CM" and go to members.aspx, with
			// contact_seller.aspx and the same prfid as the return URL.
			if(!User.Identity.IsAuthenticated) 
			{
				Session["Type"] = "CM";
				Response.Redirect("members.aspx?returnurl=contact_seller.aspx?prfid=" + Request.QueryString["prfid"]);
			}
			else
				Response.Redirect("contact_seller.aspx?prfid=" + Request.QueryString["prfid"]);
		}
		#endregion


		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent wires the click, paging, item-bound and load handlers before the
		/// base OnInit runs, so Page_Load is subscribed before the Load event fires.
		/// </summary>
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
			this.ibtnSMessage.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSMessage_Click);
			this.dgGarage.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgGarage_PageIndexChanged);
			this.dgGarage.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgGarage_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
