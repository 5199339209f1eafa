/*
 * Shows one vehicle ad chosen by the aid query value. On first load it records a hit when type is
 * cnt, reads the ad row to fill the labels, price, caption and main image, then binds the photo
 * grid. On every request it writes a script array of thumbnails and a startup script that calls
 * fillup and shows the conveyor element. The ad owner's id, read from the row, is kept in memid
 * and in view state, and every thumbnail URL depends on it. The button handlers lead to contact,
 * parts search, mail-a-friend or the garage flow, and the login round trips for these return to
 * this page.
 */
namespace Classic {
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;

	/// <summary>
	///	Summary description for search_results_details.
	/// </summary>
	public class search_results_details : System.Web.UI.Page {
		protected System.Web.UI.WebControls.Label lblYear;
		protected System.Web.UI.WebControls.Label lblMake;
		protected System.Web.UI.WebControls.Label lblModel;
		protected System.Web.UI.WebControls.Label lblPrice;
		protected System.Web.UI.WebControls.Label lblLocation;
		protected System.Web.UI.WebControls.Label lblPhone;
		protected System.Web.UI.WebControls.Label lblDesc;
		protected System.Web.UI.HtmlControls.HtmlGenericControl PageCaption;
		protected rightbannerad Rightbannerad1;
		protected System.Web.UI.WebControls.DataGrid dgPhotos;
		protected System.Web.UI.WebControls.ImageButton ibtnContact;
		protected System.Web.UI.WebControls.LinkButton lbnAddGarage;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hid_Image_Scroll;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hid_Total_Images;
		protected System.Web.UI.WebControls.Label lblTransmission;
		protected System.Web.UI.WebControls.Label lblIC;
		protected System.Web.UI.WebControls.Label lblEC;
		protected System.Web.UI.WebControls.Label lblMileage;
		protected System.Web.UI.WebControls.Label lblDispImages;
		protected System.Web.UI.WebControls.Panel pnlGarage;
		protected System.Web.UI.HtmlControls.HtmlImage imageDefault;
		protected System.Web.UI.WebControls.Label lblCurrency;
		protected System.Web.UI.WebControls.Label lblView;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Label lblDealerDetails;
		protected System.Web.UI.WebControls.LinkButton lbnEmailaFrieind;
		protected System.Web.UI.WebControls.Panel pnlVehicle;
		protected System.Web.UI.WebControls.Label lblAdNo;
		protected System.Web.UI.WebControls.Label lblEngine;
		protected System.Web.UI.WebControls.Label lblDealerDeatails;
		protected System.Web.UI.WebControls.Label lblAdTitle;
		protected System.Web.UI.WebControls.Label lblAdTitleD;
		protected System.Web.UI.WebControls.LinkButton lbnParts;
		protected System.Web.UI.WebControls.Label lblInfo;
		protected System.Web.UI.WebControls.Label lblDesctype;

		protected System.Web.UI.HtmlControls.HtmlGenericControl conveyor;

		/// <summary>
		/// Owner member id from the ad row. It is filled only during the first-load reader loop, so
		/// it is empty on postbacks, where the copy in ViewState["memid"] is read instead.
		/// </summary>
		protected string memid="";
		private void Page_Load(object sender, System.EventArgs e) {
			Rightbannerad1.VcPage="search_results_details.aspx";

			// Runs on every request, before the postback check. lbnAddGarage_Click sends a user to
			// log in with Session["from"] set to yes, and when that user returns with the mid
			// cookie, the ad is added to the garage automatically.
			if (Session["from"]!=null && Session["from"].ToString()=="yes" && Request.Cookies["mid"]!=null)
				AddToMyGarage();
			if (!(Page.IsPostBack)) {
				// A link carrying type=cnt stores a hit with the current time and the client
				// address. A nonzero result shows the error text from clsAdTitle.
				if (Request.QueryString["type"]!=null && Request.QueryString["aid"]!=null && Request.QueryString["type"]=="cnt") {
					clsAdTitle objAd1=new clsAdTitle();
					objAd1.IntAdTitle=	Convert.ToInt32(Request.QueryString["aid"].ToString());
					objAd1.DtHitDate=DateTime.Now;
					objAd1.VcIPAddress=Request.UserHostAddress.ToString();
					if (objAd1.AdHitInsert()==0)
						lblMessage.Text="";
					else
						lblMessage.Text=objAd1.VcErrorMsg;
					objAd1.dbclose();
					objAd1=null;
				}
				if (Request.QueryString["aid"]!=null)
				{
					lblAdNo.Text=Request.QueryString["aid"];
					clsAdTitle objAd=new clsAdTitle();
					objAd.IntAdTitle=	Convert.ToInt32(Request.QueryString["aid"].ToString());
					SqlDataReader dr=objAd.AdTitleSelectDifByAdId();
					// Each row read overwrites the labels, so if several rows come back the last
					// one wins.
					while (dr.Read())
					{
 						// Ad types 2 and 4 are shown by parts_details.aspx. Response.Redirect ends
 						// the response here, so nothing below runs for them.
 						if (dr["intAdType"].ToString()=="2" || dr["intAdType"].ToString()=="4") {
 							Response.Redirect("parts_details.aspx?aid=" + Request.QueryString["aid"].ToString());
 						}
						if (dr["intMemberId"] != System.DBNull.Value) {
							memid = dr["intMemberId"].ToString();
							ViewState["memid"] = memid;
						}
						if (dr["vcTitle"] != System.DBNull.Value)
 							lblAdTitle.Text=dr["vcTitle"].ToString();
//Title Generation
						if(dr["vcYear"] != System.DBNull.Value)
						{
							lblYear.Text=dr["vcYear"].ToString();
							PageCaption.InnerText = dr["vcYear"].ToString();
						}
						
						if (dr["vcMake1"] != System.DBNull.Value)
							lblMake.Text=(string) dr["vcMake1"];
						// vcMake2 overrides vcMake1 in the label, and only vcMake2 is added to the
						// caption. The model fields below follow the same rule.
						if (dr["vcMake2"] != System.DBNull.Value)
						{
							lblMake.Text=(string) dr["vcMake2"];
							PageCaption.InnerText = PageCaption.InnerText + ' ' + (string) dr["vcMake2"];
						}
						if (dr["vcModel1"] != System.DBNull.Value)
							lblModel.Text=(string) dr["vcModel1"];
						if (dr["vcModel2"] != System.DBNull.Value)
						{
							lblModel.Text=(string) dr["vcModel2"];
							PageCaption.InnerText = PageCaption.InnerText + ' ' + (string) dr["vcModel2"];
						}

						// Status 4 shows SOLD, hides the garage panel and skips the price branch.
						// Otherwise, when a price exists, types 3 and 4 read Wanted and other
						// types show the price, with a stored -1.00 shown as CALL. A null price
						// adds no status word.
						if (dr["intStatus"] != DBNull.Value)
							if (Convert.ToInt32(dr["intStatus"].ToString()) == 4) {
								lblCurrency.Text = "";
								lblPrice.Text = "<b>SOLD</b>";
								pnlGarage.Visible = false;
								PageCaption.InnerText = PageCaption.InnerText + " Sold";	
							} else if (dr["mPrice"] != System.DBNull.Value)
								if (dr["intAdType"].ToString()=="3" || dr["intAdType"].ToString()=="4")
								{
									PageCaption.InnerText = PageCaption.InnerText + " Wanted";	
									lblPrice.Text = "<b>Wanted!</b>";
									lblCurrency.Text="";
								}							
								else	
								{
									if (dr["mPrice"].ToString()=="-1.00")
									{									
										lblCurrency.Text="";
										lblPrice.Text="<b>CALL</b>";
									}
									else
										lblPrice.Text=dr["mPrice"].ToString();

									PageCaption.InnerText = PageCaption.InnerText + " For Sale";	
								
								}
						// lblAdTitleD keeps the caption without the site suffix that is added
						// next.
						lblAdTitleD.Text = PageCaption.InnerText;
						PageCaption.InnerText = PageCaption.InnerText + " On ObroTix.com";
						
						// The state is appended as " - state" only when it is non-empty. An empty
						// state string clears the whole location, while a null state leaves just
						// the city.
						if (dr["vcCity"] != System.DBNull.Value)
						{
							lblLocation.Text=(string) dr["vcCity"];
							if (dr["vcState"] != System.DBNull.Value)
								if (dr["vcState"].ToString()!="")
									lblLocation.Text=lblLocation.Text + " - " + (string) dr["vcState"];
								else
									lblLocation.Text="";
						}
						if (dr["vcPhone"] != System.DBNull.Value)
							lblPhone.Text=(string) dr["vcPhone"];
						if (dr["vcDescription"] != System.DBNull.Value)
							lblDesc.Text=(string) dr["vcDescription"];
						// The main image is a 366 by 275 thumbnail request keyed by memid, which
						// has already been read from this row. Without an image name a fixed
						// no-photo picture is used.
						if (dr["vcImageName"] != System.DBNull.Value) {
							imageDefault.Src = "MakeThumbNail.aspx?h=366&w=275&id=" + Convert.ToInt32(memid)+"&file="+dr["vcImageName"].ToString();
						} else {
							imageDefault.Src = "/images/no-photo.jpg";
						}
						
						if (dr["vcEngine"] != System.DBNull.Value)
							lblEngine.Text=(string) dr["vcEngine"];							
						if (dr["vcTransmission"] != System.DBNull.Value)
							lblTransmission.Text=(string) dr["vcTransmission"];	
						if (dr["vcInteriorColor"] != System.DBNull.Value)
							lblIC.Text=(string) dr["vcInteriorColor"];	
						if (dr["vcExteriorColor"] != System.DBNull.Value)
							lblEC.Text=(string) dr["vcExteriorColor"];	
						if (dr["vcMileage"] != System.DBNull.Value)
							lblMileage.Text=(string)dr["vcMileage"];
						
						// When the mid cookie matches the ad owner, the visitor is looking at
						// their own ad, so the garage, contact and dealer links are hidden.
						if (Request.Cookies["mid"]!=null && Request.Cookies["mid"].Value==memid)
						{
							pnlGarage.Visible=false;							
							ibtnContact.Visible=false;
							lblDealerDetails.Visible=false;
						}
						// Only dealer accounts that have a company name get a link to their
						// inventory. The name is HTML-encoded before it goes into the markup.
						if (dr["cUserType"]!=System.DBNull.Value && dr["cUserType"].ToString().Trim()=="dealer" && dr["vcCompanyName"]!=System.DBNull.Value )
						{
							lblDealerDetails.Text="<font class='textblack12b'>Click Here to See More Inventory by: </font><A class='linkbluenew' href='dealer_details.aspx?prfid=" + memid + "'>" + Server.HtmlEncode(dr["vcCompanyName"].ToString()) + "</A>";
						}
						
						lblView.Text="<a class='linkver12b' href='#' onclick=Javascript:openWins('print.aspx?aid=" + Request.QueryString["aid"] + "','','scrollbars=yes')>Print<br>Listing</a>";
						lblView.Visible=true;
					}
					dr.Close();
					objAd.dbclose();
					objAd=null;
					// GetPhotos runs after the reader loop so that memid is already set when
					// dgPhotos_ItemDataBound builds each image URL.
					GetPhotos();
				}
			}
			// The thumbnail script and the startup call are written on every request, postbacks
			// included. The startup script is registered under key2, so it is added once per page.
			CsToJsArray();
			string _ScriptString;
			_ScriptString = "";
			_ScriptString = "<Script language='javascript'>";
			_ScriptString += "fillup();";
			_ScriptString += "document.getElementById('conveyor').style.display='block';";
			_ScriptString += "</script>";

			RegisterStartupScript("key2",_ScriptString);
		}

		/// <summary>
		/// Writes a script block into lblDispImages that declares the slider sizes and a
		/// leftrightslide array with one linked thumbnail per slide. It uses the owner id in
		/// ViewState["memid"] and the photo rows for aid.
		/// </summary>
		public void CsToJsArray() {
			clsAdTitle objAdTitle = new clsAdTitle();
			objAdTitle.IntAdTitle = Convert.ToInt32(Request.QueryString["aid"]);
			DataTable dtb = objAdTitle.AdPhotoSelectAllByIntAdTitle().Tables[0].Copy();
			string vcCaption;
			string vcImgName;
			string _ScriptString;
			_ScriptString = "";
			_ScriptString += "<script language=JavaScript>\n";
			_ScriptString += "var leftrightslide=new Array();\n";
			_ScriptString += "var finalslide='';\n";
			_ScriptString += "var dvWidth=645;\n";
			_ScriptString += "var dvHeight=92;\n";
			_ScriptString += "var dvSilderGap = 5;\n";

			// make sure that images will be displayed in 2 rows and not in 3 with 2 images
			int _Total_Img_Rec = dtb.Rows.Count;
			int _Total_Img = 0;
			int i;
			// Few photos are repeated so the slider fills two rows: 1 to 3 photos give 6 slides, 4
			// give 8, 5 give 10, and 0 or 6 and more are used as they are. With 3 photos the loop
			// picks rows 0,1,2,0,1,2 through i%3. With 0 photos the loop never runs, so the modulo
			// never divides by zero.
			if(_Total_Img_Rec == 0 || _Total_Img_Rec >= 6)
			{	
				_Total_Img = _Total_Img_Rec;
			}
			else if (_Total_Img_Rec == 4)
			{
				_Total_Img = 8;
			}
			else if (_Total_Img_Rec == 5)
			{
				_Total_Img= 10;
			}
			else
			{
				_Total_Img = 6;
			}
			_ScriptString += "var dvTotalImages = " + _Total_Img + ";\n";
			for(i=0;i< _Total_Img; i++)
			{
				vcCaption = Server.UrlEncode(dtb.Rows[i%_Total_Img_Rec]["vcCaption"].ToString());
				vcImgName = Server.UrlEncode(dtb.Rows[i%_Total_Img_Rec]["vcImageName"].ToString());
				string _OnMouseOverImgPath;
				_OnMouseOverImgPath= "";
				// The mouse-over handler swaps imageDefault to the full image at the AdImagesPath
				// setting, then the owner id, then the file name. Quotes are backslash-escaped so
				// they survive inside both the single-quoted script string and the double-quoted
				// attribute.
				_OnMouseOverImgPath=_OnMouseOverImgPath + "document.getElementById(" +"\\'" + "imageDefault" +"\\'" + ").src=" + "\\'" + System.Configuration.ConfigurationSettings.AppSettings["AdImagesPath"] + "/" + Convert.ToInt32(ViewState["memid"].ToString()) + "/" + ((dtb.Rows[i%_Total_Img_Rec]["vcImageName"].ToString()).Replace("'","\\\\\\'")) + "\\'";

			// Each entry is a single-quoted script string. It holds an anchor that calls
			// fnwinPopup with the owner id and the URL-encoded file name and caption, wrapped
			// around a 120 by 90 thumbnail whose title is the caption.
			_ScriptString = _ScriptString +"leftrightslide[" + i + "] = '<a href=javascript:fnwinPopup("+Convert.ToInt32(ViewState["memid"].ToString())+",\"" + vcImgName.Replace("'","\\'") + "\",\"" + vcCaption.Replace("'","\\'") + "\");><img id=\"imgPhoto"+i+"\" src=\"MakeThumbNail.aspx?h=120&w=90&id=" + Convert.ToInt32(ViewState["memid"].ToString()) +"&file="+ dtb.Rows[i%_Total_Img_Rec]["vcImageName"].ToString().Replace("'","\\'") + "\" border=\"1\" Title=\"" + dtb.Rows[i%_Total_Img_Rec]["vcCaption"].ToString().Replace("'","\\'") + "\" onmouseover=\"" + _OnMouseOverImgPath + "\";></a>\'\n";

			}
			_ScriptString = _ScriptString + "</script>";
		

			lblDispImages.Text = _ScriptString;
			objAdTitle.dbclose();
			objAdTitle = null;
		}
		/// <summary>
		/// Binds the same photo query to dgPhotos. The image URL for each item is set in
		/// dgPhotos_ItemDataBound during DataBind.
		/// </summary>
		private void GetPhotos() {
			clsAdTitle objAdTitle1 = new clsAdTitle();
			objAdTitle1.IntAdTitle=Convert.ToInt32(Request.QueryString["aid"].ToString());
			dgPhotos.DataSource = objAdTitle1.AdPhotoSelectAllByIntAdTitle();
			dgPhotos.DataBind();
			objAdTitle1.dbclose();
			objAdTitle1 = null;
		}
		/// <summary>
		/// Anonymous users go to login with a return address to the contact page, and
		/// Session["Type"] is set to CM for the members page.
		/// </summary>
		private void ibtnContact_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
			if (User.Identity.IsAuthenticated) {
				Response.Redirect("contact_seller.aspx?aid="+Request.QueryString["aid"]);
			} else {
				Session["Type"]="CM";
				Response.Redirect("members.aspx?returnurl=contact_seller.aspx?aid=" + Request.QueryString["aid"]);
			}		
		}
		private void lbnParts_Click(object sender, System.EventArgs e) {
			// Stores a filter fragment for the parts results page. It matches the shown make and
			// model, with apostrophes doubled, and limits results to ad types 2 and 4.
			// SearchDetails carries the same make and model in a colon-separated form.
			Session["Search"]="and b.vcMake like '"+ lblMake.Text.Trim().Replace("'","''")+"' and c.vcModel like '"+lblModel.Text.Trim().Replace("'","''")+"' and a.intAdType in ( 2 , 4)";
			Session["SearchDetails"]=":,:"+ lblMake.Text.Trim()+":"+lblModel.Text.Trim()+":,:::";
			Response.Redirect("parts_search_results.aspx");
		}
		private void lbnAddGarage_Click(object sender, System.EventArgs e) {
			if (User.Identity.IsAuthenticated) {
				AddToMyGarage();
			} else {
				// Setting Session["from"] to yes makes Page_Load add the ad once the user comes
				// back from login with the mid cookie.
				Session["from"]="yes";
				Response.Redirect("members.aspx?returnurl=search_results_details.aspx?aid=" + Request.QueryString["aid"]);
			}
		}
		/// <summary>
		/// Adds the aid ad to the garage of the member in the mid cookie. Session["from"] is
		/// cleared so the automatic add in Page_Load happens once. A zero result redirects to the
		/// thank-you page, and any other result shows the already-in-garage message.
		/// </summary>
		private void AddToMyGarage() {
				clsAdTitle objAdTitle2 = new clsAdTitle();
				objAdTitle2.IntAdTitle=Convert.ToInt32(Request.QueryString["aid"].ToString());
				objAdTitle2.IntMemberId=Convert.ToInt32(Request.Cookies["mid"].Value);
				int i = objAdTitle2.AddToMyGarage();
				Session["from"]=null;
				if (i==0) {
					objAdTitle2.dbclose();
					objAdTitle2 = null;
					Response.Redirect("thankyou.aspx?type=grg&aid="+Request.QueryString["aid"].ToString());		
				}
				else
					lblMessage.Text="Already is in your garage";
				objAdTitle2.dbclose();
				objAdTitle2 = null;
		}
		private void lbnEmailaFrieind_Click(object sender, System.EventArgs e) {
			Response.Redirect("show_to_friend.aspx?type=v&aid=" + Request.QueryString["aid"]);
		}
		/// <summary>
		/// For data rows only, sets a 452 by 339 thumbnail built from the hidden lblPhotoName text
		/// and memid. A click opens adminviewimage.aspx with the file name and caption in a new
		/// window.
		/// </summary>
		private void dgPhotos_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e) {
			if (e.Item.ItemType==ListItemType.Item||e.Item.ItemType==ListItemType.AlternatingItem)  {
				System.Web.UI.WebControls.Image MyImg = new System.Web.UI.WebControls.Image();
				MyImg=(System.Web.UI.WebControls.Image)e.Item.FindControl("imgPhoto");
				MyImg.ImageUrl="MakeThumbNail.aspx?h=452&w=339&id="+Convert.ToInt32(memid)+"&file="+((Label)e.Item.FindControl("lblPhotoName")).Text;
				MyImg.Attributes.Add("onclick","javascript:window.open('adminviewimage.aspx?id="+	Convert.ToInt32(memid)+"&file="+((Label)e.Item.FindControl("lblPhotoName")).Text.Replace("'","\\'")+"&title="+((Label)e.Item.FindControl("lblPhotoCaption")).Text.Replace("'","\\'")+"','window','toolbar=0,statusbar=0,scrollbars=1,resizable=1, location=0, menubar=0,width=900,height=600,top=50,left=50')");
			}			
		}
		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent attaches the handlers before base.OnInit, so Page_Load is wired
		/// before the Load event fires.
		/// </summary>
		override protected void OnInit(EventArgs e) {
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{    
			this.lbnAddGarage.Click += new System.EventHandler(this.lbnAddGarage_Click);
			this.lbnParts.Click += new System.EventHandler(this.lbnParts_Click);
			this.lbnEmailaFrieind.Click += new System.EventHandler(this.lbnEmailaFrieind_Click);
			this.ibtnContact.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnContact_Click);
			this.dgPhotos.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgPhotos_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
