/*
 * Shows one parts listing, chosen by the "aid" query value. Page_Load reads the ad through
 * clsAdTitle, fills the labels and the page caption, and stores the owner's member id in memid. It
 * then binds the photo grid, whose ItemDataBound handler builds its thumbnail URLs from memid, so
 * the photos have to be bound after the read loop. Adding to the garage works across a login: a
 * signed-out click sets Session["from"] to "login" and redirects to the members page. When the
 * member returns, Page_Load sees the flag and calls AddToMyGarage. The other handlers redirect to
 * the contact, friend-mail and parts-search pages.
 */
#region Using Directives

using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


#endregion

namespace Classic
{
	/// <summary>
	///		Summary description for parts_details.
	/// </summary>
	public class parts_details : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Label lblYear;
		protected System.Web.UI.WebControls.Label lblMake;
		protected System.Web.UI.WebControls.Label lblModel;
		protected System.Web.UI.WebControls.Label lblDealerDetails;
		protected System.Web.UI.WebControls.Label lblLocation;
		protected System.Web.UI.WebControls.Label lblCurrency;
		protected System.Web.UI.WebControls.Label lblPrice;
		protected System.Web.UI.WebControls.Label lblPhone;
		protected System.Web.UI.WebControls.Label lblDesc;
		protected System.Web.UI.WebControls.Label lblAdTitle;
		protected System.Web.UI.WebControls.Label lblAdTitleD;
		protected System.Web.UI.WebControls.DataGrid dgPhotos;
		protected System.Web.UI.WebControls.Panel pnlGarage;
		protected System.Web.UI.WebControls.ImageButton ibtnBack;
		

		protected System.Web.UI.HtmlControls.HtmlImage imageDefault;
		protected System.Web.UI.WebControls.Label lblAdNo;
		protected System.Web.UI.WebControls.Label lblView;
		protected System.Web.UI.WebControls.LinkButton lbnAddGarage;
		protected System.Web.UI.WebControls.LinkButton lbnParts;
		protected System.Web.UI.WebControls.LinkButton lbnEmailaFrieind;
		protected System.Web.UI.WebControls.ImageButton ibtnAskSeller;
		protected Classic.rightbannerad Rightbannerad1;
		protected System.Web.UI.WebControls.Label lblType;
		protected System.Web.UI.WebControls.Label lblCategory;

		
		/// <summary>
		/// Owner's member id, taken from the ad row. It stays empty if no row is read or the row
		/// has no member id.
		/// </summary>
		protected string memid="";
protected System.Web.UI.HtmlControls.HtmlGenericControl PageCaption;

	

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
			this.lbnAddGarage.Click += new System.EventHandler(this.lbnAddGarage_Click);
			this.lbnParts.Click += new System.EventHandler(this.lbnParts_Click);
			this.lbnEmailaFrieind.Click += new System.EventHandler(this.lbnEmailaFrieind_Click);
			this.ibtnAskSeller.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnAskSeller_Click);
			this.dgPhotos.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgPhotos_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			//Put user code to initialize the page here
			Rightbannerad1.VcPage = "parts_details.aspx";
			// This runs before the ad is read. On success AddToMyGarage redirects, and
			// Response.Redirect ends the response, so the rest of the page never loads.
			if(Session["from"]!=null && Session["from"].ToString()=="login")
			{
				AddToMyGarage();
				
			}

			// Without "aid" the page renders with its labels unfilled and no photos bound.
			if(Request.QueryString["aid"]!=null)
			{	
				lblAdNo.Text=HttpUtility.HtmlEncode(Request.QueryString["aid"].ToString());
				clsAdTitle objAdTitle=new clsAdTitle();
				// Convert.ToInt32 throws a FormatException if "aid" is not numeric.
				objAdTitle.IntAdTitle=Convert.ToInt32(Request.QueryString["aid"].ToString());
				System.Data.SqlClient.SqlDataReader dr=objAdTitle.AdTitleSelectDifByAdId();
				// Each row sets the labels again, so if the reader returns several rows, the last
				// row's values are shown.
				while(dr.Read())
				{
					if(dr["intMemberId"]!=System.DBNull.Value)
					{
						memid=dr["intMemberId"].ToString();
					}
					if(dr["vcTitle"]!=System.DBNull.Value)
					{
						lblAdTitle.Text=HttpUtility.HtmlEncode(dr["vcTitle"].ToString());							
					}
					if(dr["vcYear"]!=System.DBNull.Value)
					{
						lblYear.Text=HttpUtility.HtmlEncode(dr["vcYear"].ToString());
						PageCaption.InnerText=dr["vcYear"].ToString();						
					}
					if(dr["vcMake1"]!=DBNull.Value)
					{
						lblMake.Text=HttpUtility.HtmlEncode((string)dr["vcMake1"]);
					}	
					// A non-null vcMake2 replaces vcMake1 in the label, and only vcMake2 is added
					// to the caption. The model fields below follow the same rule.
					if(dr["vcMake2"]!=DBNull.Value)
					{
						lblMake.Text=HttpUtility.HtmlEncode((string)dr["vcMake2"]);
						PageCaption.InnerText += " " + (string)dr["vcMake2"];
					}
					if(dr["vcModel1"]!=DBNull.Value)
					{
						lblModel.Text=HttpUtility.HtmlEncode((string)dr["vcModel1"]);
					}	
					if(dr["vcModel2"]!=DBNull.Value)
					{
						lblModel.Text=HttpUtility.HtmlEncode((string)dr["vcModel2"]);
						PageCaption.InnerText += " " + (string)dr["vcModel2"];
					}
					// Status 4 shows SOLD and hides the garage panel. Otherwise, when a price
					// exists, ad types 3 and 4 show "Wanted!". A price of -1.00 shows CALL, and
					// any other price is shown as stored. If intStatus is null, no price text is
					// set.
					if(dr["intStatus"]!=System.DBNull.Value)
					{
						if(Convert.ToInt32(dr["intStatus"].ToString())==4)
						{
							lblCurrency.Text = "";
							lblPrice.Text = "<b>SOLD</b>";
							pnlGarage.Visible =false;
							PageCaption.InnerText += " Sold";
						}
						else if(dr["mPrice"]!=System.DBNull.Value)
						{	
							if(dr["intAdType"].ToString()=="3" || dr["intAdType"].ToString()=="4")
							{
								lblPrice.Text = "<b>Wanted!</b>";
								lblCurrency.Text = "";								
								PageCaption.InnerText += " Wanted";

							}
							else
							{
								// This compares the price's string form, so it matches only when
								// the value formats with exactly two decimals.
								if(dr["mPrice"].ToString()=="-1.00")
								{
									lblCurrency.Text = "";
									lblPrice.Text = "<b>CALL</b>";
								}
								else
								{
									lblPrice.Text = dr["mPrice"].ToString();
								}
								PageCaption.InnerText += " For Sale";						
							}
						}
					}
					// The heading takes the caption before the site suffix is added, for example
					// "1967 Ford Mustang For Sale".
					lblAdTitleD.Text =  HttpUtility.HtmlEncode(PageCaption.InnerText);
					PageCaption.InnerText += " On MotorMarket.example";

					// City alone if the state is null, "City - State" if the state is non-empty,
					// and an empty location if the state is an empty string.
					if(dr["vcCity"]!=DBNull.Value)
					{
						lblLocation.Text=HttpUtility.HtmlEncode((string)dr["vcCity"]);
						if(dr["vcState"]!=DBNull.Value)
						{ 
							if(dr["vcState"].ToString()!="")
							{
								lblLocation.Text=lblLocation.Text + " - " + HttpUtility.HtmlEncode((string)dr["vcState"]);
							}
							else
							{
								lblLocation.Text ="";
							}
						}
					}	
					if(dr["vcPhone"]!=DBNull.Value)
					{
						lblPhone.Text=HttpUtility.HtmlEncode((string)dr["vcPhone"]);
					}
					// vcDescription is stored as HTML (parsetext escaped its markup when posted), so it is shown as is.
					if(dr["vcDescription"]!=DBNull.Value)
					{
						lblDesc.Text=(string)dr["vcDescription"];					
					}
					if(dr["vcImageName"]!=System.DBNull.Value)
					{
						// Main image thumbnail at 366 by 275, built from the owner id and the
						// stored file name.
						imageDefault.Src ="MakeThumbNail.aspx?h=366&w=275&id="+ Convert.ToInt32(memid) +"&file="+ dr["vcImageName"].ToString();
					}
					else
					{
						imageDefault.Src="/images/no-photo.jpg";
					}
					if(dr["vcCategory"]!=System.DBNull.Value)
					{
						lblCategory.Text=HttpUtility.HtmlEncode((string)dr["vcCategory"]);
					}  
					if(dr["vcPartName"]!=System.DBNull.Value)
					{
						lblType.Text=HttpUtility.HtmlEncode((string)dr["vcPartName"]);
					}   

					// When the viewer's "mid" cookie matches the owner, the garage, ask-seller and
					// dealer controls are hidden.
					if(Request.Cookies["mid"]!=null && Request.Cookies["mid"].Value==memid)
					{
						pnlGarage.Visible = false;
						ibtnAskSeller.Visible = false;
						lblDealerDetails.Visible = false;
					}

					// The dealer inventory link is set only for rows whose trimmed cUserType is
					// "dealer" and that have a company name.
					if(dr["cUserType"]!= System.DBNull.Value && dr["cUserType"].ToString().Trim()=="dealer" && dr["vcCompanyName"]!= System.DBNull.Value)
					{
						lblDealerDetails.Text="<font class='textblack12b'>Click Here to See More Inventory by: </font><A class='linkbluenew' href='dealer_details.aspx?prfid="+HttpUtility.HtmlAttributeEncode(memid)+"'>"+ HttpUtility.HtmlEncode(dr["vcCompanyName"].ToString()) +"</A>";
						
					}
					// Print link that calls the client-side openWins function with PartPrint.aspx
					// for the same ad.
					lblView.Text = "<a class='linkver12b' href='#' onclick=Javascript:openWins('PartPrint.aspx?aid=" + Request.QueryString["aid"] + "','','scrollbars=yes')>Print<br>Listing</a>";
					lblView.Visible =true; 

				}
			
				dr.Close();
				// The reader is closed before dbclose. GetPhotos then opens its own clsAdTitle.
				objAdTitle.dbclose();
				objAdTitle = null;
				GetPhotos();
			}
			
		}

		/// <summary>
		/// Binds the ad's photo rows to dgPhotos. DataBind raises dgPhotos_ItemDataBound for each
		/// row.
		/// </summary>
		private void GetPhotos()
		{
			clsAdTitle objAdTitle = new clsAdTitle();
			objAdTitle.IntAdTitle=Convert.ToInt32(Request.QueryString["aid"].ToString());
			dgPhotos.DataSource=objAdTitle.AdPhotoSelectAllByIntAdTitle();
			dgPhotos.DataBind();  
			objAdTitle.dbclose();
			objAdTitle = null;
		}

		private void dgPhotos_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data rows hold imgPhoto and lblPhotoName. Header and footer rows are skipped.
			if(e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem )
			{
				Image img = new Image();
				img = (Image)e.Item.FindControl("imgPhoto");
				// Larger 452 by 339 thumbnail for the photo named in the row's lblPhotoName label.
				img.ImageUrl="MakeThumbNail.aspx?h=452&w=339&id="+ Convert.ToInt32(memid) +"&file="+ ((Label)e.Item.FindControl("lblPhotoName")).Text;
			}
		}

		private void ibtnAskSeller_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Signed-out users go to the members page with contact_seller as the return URL.
			// Session["Type"] is set to "CM" first.
			if(!User.Identity.IsAuthenticated)
			{
				Session["Type"]="CM";
				Response.Redirect("members.aspx?returnurl=contact_seller.aspx?aid=" + Request.QueryString["aid"]);
			}
			else
			{				
				Response.Redirect("contact_seller.aspx?aid=" + Request.QueryString["aid"]);
			}
		}

		/// <summary>
		/// Needs both "aid" and the "mid" cookie as numbers. It clears Session["from"] before
		/// redirecting so the login return does not add the ad twice. Any non-zero result shows the
		/// "already in garage" message.
		/// </summary>
		private void AddToMyGarage()
		{
			clsAdTitle objAdTitle = new clsAdTitle();
			objAdTitle.IntAdTitle=Convert.ToInt32(Request.QueryString["aid"].ToString());
			objAdTitle.IntMemberId=Convert.ToInt32(Request.Cookies["mid"].Value);						
			int intErrNo=objAdTitle.AddToMyGarage();
			Session["from"] =null;
			if(intErrNo==0)
			{	
				Response.Redirect("thankyou.aspx?type=grg&aid=" + Request.QueryString["aid"].ToString());
			}
			else
			{
				lblMessage.Text="Already is in your garage";
			}
		}
		private void lbnAddGarage_Click(object sender, System.EventArgs e)
		{
			// Signed-in users are added at once. Others log in first and come back to this page
			// with the flag set.
			if(!User.Identity.IsAuthenticated)
			{
				Session["from"] ="login";
				Response.Redirect("members.aspx?returnurl=parts_details.aspx?aid=" + Request.QueryString["aid"]);
			}
			else
			{
				AddToMyGarage();

			}
		}

		private void lbnParts_Click(object sender, System.EventArgs e)
		{
			// Page_Load has no postback check, so it refills the labels before this handler runs.
			// The encoded text is decoded back to plain make and model.
			string strMake = HttpUtility.HtmlDecode(lblMake.Text).Trim();
			string strModel = HttpUtility.HtmlDecode(lblModel.Text).Trim();
			// Quotes are doubled for the SQL literal, for example O'Brien becomes O''Brien.
			// intAdType=2 limits the results to parts ads.
			Session["Search"] = "and b.vcMake like '" + strMake.Replace("'", "''") + "' and c.vcModel like '" + strModel.Replace("'", "''") + "' and a.intAdType=2";
			// A colon-delimited summary of the search criteria, stored for the results page.
			Session["SearchDetails"] = ":,:" + strMake + ":" + strModel + ":,:::";
			Response.Redirect("parts_search_results.aspx");
		}

		private void lbnEmailaFrieind_Click(object sender, System.EventArgs e)
		{
			// Passes the ad id with type "p" to the show-to-friend page.
			Response.Redirect("show_to_friend.aspx?type=p&aid=" + Request.QueryString["aid"]);

		}
	}
}
