/*
 * An ASP.NET Web Forms page lets a signed-in member edit one of their own ads, which is picked by
 * the "aid" query string. On first load, Page_Load requires the "mid" cookie and fills the year,
 * make and state lists. It then reads the ad row and, when the row's member id matches the cookie,
 * copies its values into the form and shows the panels for the ad's type 1 to 4; otherwise it
 * redirects. Postbacks from the make and category lists rebuild the dependent model and part-type
 * lists. On submit, IsMemberAd checks ownership again, the form is copied into a clsAdTitle and
 * saved, and a result of 0 moves on to the photos page for the same ad id.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using HandleUrl;
using System.Text;
using System.Configuration;
namespace Classic
{
	public class members_edit_ads : System.Web.UI.Page
	{
		#region WebControls
		/// <summary>
		/// The ad's "no price" flag is read from this HTML checkbox on load and on save; when
		/// checked, the stored price is -1.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputCheckBox cbPrice;
		protected System.Web.UI.WebControls.CheckBox chkPrice;
		protected System.Web.UI.WebControls.CompareValidator cmpPrice;
		protected System.Web.UI.WebControls.DropDownList ddlCategory;
		protected System.Web.UI.WebControls.DropDownList ddlMake;
		protected System.Web.UI.WebControls.DropDownList ddlModel;
		protected System.Web.UI.WebControls.DropDownList ddlPartType;
		protected System.Web.UI.WebControls.DropDownList ddlState;
		protected System.Web.UI.WebControls.DropDownList ddlYear;
		/// <summary>
		/// Holds the price as loaded, next to the text box that calls the client-side
		/// fnPriceChange.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidPrice;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.WebControls.Label lblCall;
		protected System.Web.UI.WebControls.Label lblCategory;
		protected System.Web.UI.WebControls.Label lblCInfo;
		protected System.Web.UI.WebControls.Label lblInfo;
		protected System.Web.UI.WebControls.Label lblLocation;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Label lblPartType;
		protected System.Web.UI.WebControls.Label lblPrice;
		protected System.Web.UI.WebControls.Panel pnlPartType;
		protected System.Web.UI.WebControls.Panel pnlVehicle;
		protected System.Web.UI.WebControls.Panel pnlVhlLocation;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlAdtitle;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlCategory;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlCity;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlDescription;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlMake;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlPartType;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlPhone;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlPrice;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlState;
		protected System.Web.UI.WebControls.TextBox txtAdtitle;
		protected System.Web.UI.WebControls.TextBox txtCity;
		protected System.Web.UI.WebControls.TextBox txtDescription;
		protected System.Web.UI.WebControls.TextBox txtEngine;
		protected System.Web.UI.WebControls.TextBox txtExterior;
		protected System.Web.UI.WebControls.TextBox txtInterior;
		protected System.Web.UI.WebControls.TextBox txtMake;
		protected System.Web.UI.WebControls.TextBox txtMileage;
		protected System.Web.UI.WebControls.TextBox txtModel;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.TextBox txtPhone;
		protected System.Web.UI.WebControls.TextBox txtPrice;
		protected System.Web.UI.WebControls.TextBox txtTransmission;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;
		#endregion
		#region Methods And Function
		/// <summary>
		/// Ad types 2 and 4 (part ads) load category set 2, and every other type loads set 1, so
		/// type 3 gets set 1. The "Select..." placeholder is inserted after DataBind at index 0, so
		/// SelectedIndex &gt; 0 means a real category; the source is bound before dbclose closes
		/// the connection.
		/// </summary>
		void BindCategories(int intType)
		{
			clsCategory category=new clsCategory();
			if(intType==2||intType==4)
				category.IntType=2;
			else
				category.IntType=1;
			ddlCategory.DataSource=category.PresentCategories();
			ddlCategory.DataValueField="intCategoryID";
			ddlCategory.DataTextField="vcCategory";
			ddlCategory.DataBind();
			ddlCategory.Items.Insert(0,"Select...");
			category.dbclose();
			category=null;
		}
		void BindMakes()
		{
			clsMake objMake = new clsMake();

			
			ddlMake.DataSource=objMake.MakeSelectAll();				
			ddlMake.DataValueField="intMake";
			ddlMake.DataTextField="vcMake";
			ddlMake.DataBind();			
			ddlMake.Items.Insert(0,"Select...");
			// Drops the "All Makes" entry that the full make list carries, because an ad must name
			// one make.
			ListItem li=ddlMake.Items.FindByText("All Makes");
			ddlMake.Items.Remove(li);
			objMake.dbclose();
			objMake=null;
		}
		/// <summary>
		/// Rebuilds the model list for the chosen make and retargets rqlMake: with a make picked
		/// and no typed make, the validator checks the dropdown against "Select..."; with no make
		/// picked, it requires txtMake instead. The model list always ends with "Select..." at
		/// index 0, so it holds only the placeholder when no make is chosen.
		/// </summary>
		void BindModels()
		{
			ddlModel.Items.Clear();			
			if(ddlMake.SelectedIndex>0)
			{
				clsModel objModel = new clsModel();
				objModel.IntMake=Convert.ToInt32(ddlMake.SelectedItem.Value);
				ddlModel.DataSource=objModel.ModelGet();
				ddlModel.DataValueField="intModel";
				ddlModel.DataTextField="vcModel";
				ddlModel.DataBind();				
				objModel.dbclose();
				objModel=null;
				if(txtMake.Text.Trim().Length==0)
				{
					rqlMake.ControlToValidate="ddlMake";
					rqlMake.InitialValue="Select...";
					rqlMake.ErrorMessage="Select Make";
				}
			}
			else
			{
				rqlMake.ControlToValidate="txtMake";
				rqlMake.InitialValue="";
				rqlMake.ErrorMessage="Enter Make";
			}
			ddlModel.Items.Insert(0,"Select...");
		}
		void BindPartTypes()
		{
			ddlPartType.Items.Clear();
			// The selected category id is passed through the IntType property before
			// PresentPartTypeOfCategory runs.
			if(ddlCategory.SelectedIndex>0)
			{
				clsCategory category = new clsCategory();
				category.IntType=Convert.ToInt32(ddlCategory.SelectedItem.Value);
				ddlPartType.DataSource=category.PresentPartTypeOfCategory();
				ddlPartType.DataValueField="intPartTypeID";
				ddlPartType.DataTextField="vcPartType";
				ddlPartType.DataBind();				
				category.dbclose();
				category=null;
			}
			ddlPartType.Items.Insert(0,"Select...");
		}
		/// <summary>
		/// Fills years from the StartYear app setting up to next year, inclusive. For example, a
		/// setting of N in current year Y gives Y + 2 − N entries. A missing or non-numeric setting
		/// throws.
		/// </summary>
		void BindYears()
		{
			DateTime dt=DateTime.Now.AddYears(1);
			for(int i=int.Parse(ConfigurationSettings.AppSettings["StartYear"].ToString());i<=dt.Year;i++)
				ddlYear.Items.Add(i.ToString());
		}
		/// <summary>
		/// Disabling the price box together with both of its validators lets a form with no price
		/// pass page validation; unchecking restores all three.
		/// </summary>
		private void chkPrice_CheckedChanged(object sender, System.EventArgs e)
		{
			if(chkPrice.Checked)
			{
				txtPrice.Enabled=false;
				rqlPrice.Enabled=false;
				cmpPrice.Enabled=false;
			}
			else
			{
				txtPrice.Enabled=true;
				rqlPrice.Enabled=true;
				cmpPrice.Enabled=true;
			}
		}
		private void ddlCategory_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindPartTypes();
		}
		private void ddlMake_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindModels();			
			// The script is registered under the key "SetFocus", so it is emitted at most once per
			// response and moves the cursor to the freshly bound model list.
			this.RegisterStartupScript("SetFocus","<script>document.getElementById('" + ddlModel.ClientID + "').focus();</script>");
		}
		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(this.IsValid)
			{
				// Ownership is checked again on every save rather than trusted from the first
				// load, because the query string arrives anew with each post.
				if(!IsMemberAd(Convert.ToInt32(Request.QueryString["aid"].ToString())))
				{
					Response.Redirect("thankyou.aspx?type=ua");
					return;
				}
				clsAdTitle objAdTitle=new clsAdTitle();
				objAdTitle.IntAdTitle=Convert.ToInt32(Request.QueryString["aid"].ToString());
				objAdTitle.BInventory=false;
				objAdTitle.VcStockNumber="";
				objAdTitle.BAuction=true;
				// The expiry date comes from ViewState, where Page_Load stored it; an ad loaded
				// without exDate leaves this entry null.
				objAdTitle.ExDate=Convert.ToDateTime(ViewState["exDate"].ToString());
				objAdTitle.VcTitle=txtAdtitle.Text.Trim();
				// -1 is the stored "no price" marker that Page_Load recognises as "-1.00".
				if(cbPrice.Checked)
					objAdTitle.MPrice=Convert.ToDecimal("-1");
				else
					objAdTitle.MPrice=Convert.ToDecimal(txtPrice.Text);             
				objAdTitle.VcYear=ddlYear.SelectedItem.Value;
				// A typed make takes priority over the dropdown. If text is typed, or the dropdown
				// is still on "Select...", IntMake is 0 and the typed text becomes the name. For
				// example, a picked make plus typed text "Custom" saves IntMake 0 and VcMake
				// "Custom".
				if(ddlMake.SelectedIndex==0 || txtMake.Text.Trim()!="")
				{
					objAdTitle.IntMake=0;
					objAdTitle.VcMake=txtMake.Text.Trim();
				}
				else
				{
					objAdTitle.IntMake=Convert.ToInt32(ddlMake.SelectedValue);
					objAdTitle.VcMake=ddlMake.SelectedItem.Text;
				}
				if(ddlModel.SelectedIndex==0 || txtModel.Text.Trim()!="")
				{
					objAdTitle.IntModel=0;
					objAdTitle.VcModel=txtModel.Text.Trim();
				}
				else
				{
					objAdTitle.IntModel=Convert.ToInt32(ddlModel.SelectedValue);
					objAdTitle.VcModel=ddlModel.SelectedItem.Text;
				}
				// No validator covers the model, so this check does: with no model picked or
				// typed, a message is shown and nothing is saved.
				if(ddlModel.SelectedIndex==0 && txtModel.Text.Trim().Length==0)
				{
					lblMessage.Visible=true;
					lblMessage.Text="Please Enter Model";
				}
				else
				{
					// Relies on a real category being chosen, because the placeholder's value
					// "Select..." is not a number.
					objAdTitle.IntCategoryID=Convert.ToInt32(ddlCategory.SelectedValue);
					objAdTitle.VcEngine=txtEngine.Text;
					objAdTitle.VcTransmission=txtTransmission.Text;
					objAdTitle.VcInteriorColor=txtInterior.Text;
					objAdTitle.VcExteriorColor=txtExterior.Text;
					objAdTitle.VcMileage=txtMileage.Text;
					if(ddlPartType.SelectedIndex>0)
						objAdTitle.VcPartName=ddlPartType.SelectedItem.Text;
					else
						objAdTitle.VcPartName="";
					// Passing false HTML-encodes angle brackets and quotes and turns line breaks
					// into <br>; Page_Load reverses part of this when it refills the box.
					objAdTitle.VcDescription=parsetext(txtDescription.Text,false);				
					objAdTitle.VcCity=txtCity.Text;
					if(ddlState.SelectedIndex>0)
						objAdTitle.VcState=ddlState.SelectedItem.Text;
					else
						objAdTitle.VcState="";
					objAdTitle.VcName="";
					objAdTitle.VcPhone=txtPhone.Text;
					objAdTitle.VcEmail="";
					// Only a return of 0 moves on to the photo step; any other value leaves the
					// user on this page without a message.
					if(objAdTitle.AdTitleUpdateByAdId()==0)
						Response.Redirect("members_edit_ads_photos.aspx?adid=" + Request.QueryString["aid"].ToString());
				}
			
			}
		}
		#region Web Form Code Generated By ASP.NET
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit, so the Load and control event handlers
			// are attached before those events can fire.
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.ddlMake.SelectedIndexChanged += new System.EventHandler(this.ddlMake_SelectedIndexChanged);
			this.ddlCategory.SelectedIndexChanged += new System.EventHandler(this.ddlCategory_SelectedIndexChanged);
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		#endregion
		private void Page_Load(object sender, System.EventArgs e)
		{
			txtPrice.Attributes.Add("onChange","fnPriceChange()");
			// Loading happens only on the first request that carries an aid; on postbacks the
			// controls keep their values from view state.
			if(!IsPostBack && Request.QueryString["aid"]!=null)
			{                              				
				// Response.Redirect(string) ends the response, so without the cookie none of the
				// loading below runs.
				if(Request.Cookies["mid"]==null)
					Response.Redirect("members.aspx?returnurl=members_edit_ads.aspx?aid=" + Request.QueryString["aid"]);
				BindYears();
				BindMakes();
				clsBusinessCategory objMember = new clsBusinessCategory();				
				objMember.IntMemberId=Convert.ToInt32(Request.Cookies["mid"].Value);
				// States come from the member's business country. With several rows, each non-null
				// country rebinds the list and the last one wins; with no rows, "233" is used.
				SqlDataReader drCart = objMember.GetMembersBuisnessDetails();
				if(drCart.HasRows)
				{
					while(drCart.Read())
					{                                                
						if(drCart["intCountry"]!=System.DBNull.Value)
							StateGet(drCart["intCountry"].ToString());
					}                                                
				}
				else
				{
					StateGet("233");
				}
				drCart.Close();
				objMember.dbclose();
				objMember=null;
				clsAdTitle objAdTitle=new clsAdTitle();
				objAdTitle.IntAdTitle=Convert.ToInt32(Request.QueryString["aid"].ToString());
				SqlDataReader dr=objAdTitle.AdTitleSelectByAdId();
				while(dr.Read())
				{
					// The row is shown only when its member id equals the cookie value; any other
					// row sends the user to the unauthorised page.
					if(dr["intAdType"]!=null && dr["intMemberId"].ToString()==Request.Cookies["mid"].Value)
					{
						if(dr["vcTitle"]!=System.DBNull.Value)
							txtAdtitle.Text=(string)dr["vcTitle"];                        
						if(dr["mPrice"]!=System.DBNull.Value)
						{
							// The string comparison depends on the price formatting with two
							// decimals, as the stored -1 marker is written back as "-1.00".
							if(dr["mPrice"].ToString()=="-1.00")
							{
								cbPrice.Checked=true;
							}
							else
							{
								txtPrice.Text=dr["mPrice"].ToString();
								hidPrice.Value=dr["mPrice"].ToString();
							}
						}
						if(dr["vcYear"]!=System.DBNull.Value)
							ddlYear.SelectedIndex=ddlYear.Items.IndexOf(ddlYear.Items.FindByValue(dr["vcYear"].ToString()));					
						if(dr["intMake"]!=System.DBNull.Value)
						{
							ddlMake.SelectedIndex=ddlMake.Items.IndexOf(ddlMake.Items.FindByValue(dr["intMake"].ToString()));
							BindModels();
						}
						// Models are rebound here as well, so that the list for the row's make
						// exists before the stored model is selected.
						if(dr["intModel"]!=System.DBNull.Value)
						{
							BindModels();
							ddlModel.SelectedIndex=ddlModel.Items.IndexOf(ddlModel.Items.FindByValue(dr["intModel"].ToString()));
						}
						// The categories are bound for every ad (not only one with a listed model): the save reads
						// ddlCategory.SelectedValue as a number.
						if(dr["intAdType"]!=System.DBNull.Value)
						{
							BindCategories(Convert.ToInt32(dr["intAdType"].ToString()));
							// The category is matched by value (its id), and the part types are
							// then rebuilt for that category before the type-specific branches
							// select a part.
							ddlCategory.SelectedIndex=ddlCategory.Items.IndexOf(ddlCategory.Items.FindByValue(dr["intCategoryID"].ToString()));
							BindPartTypes();
						}
						// Types 1 and 2 show the location panel and types 3 and 4 hide it; 1 and 3
						// show vehicle fields, while 2 and 4 show part fields and make the
						// category list post back.
						if(dr["intAdType"].ToString()=="1")
						{
							lblInfo.Text="Vehicle Information"; 
							lblCategory.Text="Vehicle Category";
							pnlPartType.Visible=false;
							pnlVehicle.Visible=true;                         									
							pnlVhlLocation.Visible=true;
							lblLocation.Text="Vehicle Location";
							lblCInfo.Text="Contact Information to Display";
						}
						else if(dr["intAdType"].ToString()=="2")
						{
							lblInfo.Text="Part Information";
							lblCategory.Text="Part Category";
							pnlPartType.Visible=true;
							
							if(dr["vcPartName"]!=System.DBNull.Value)
								ddlPartType.SelectedIndex=ddlPartType.Items.IndexOf(ddlPartType.Items.FindByText(dr["vcPartName"].ToString()));
							pnlVehicle.Visible=false;					
							pnlVhlLocation.Visible=true;
							ddlCategory.AutoPostBack=true;
							lblLocation.Text="Part Location";
							lblCInfo.Text="Contact Information to Display";
						}
						else if(dr["intAdType"].ToString()=="3")
						{
							lblInfo.Text="Vehicle Information";
							lblCategory.Text="Vehicle Category";
							pnlPartType.Visible=false;
							pnlVehicle.Visible=true;
							pnlVhlLocation.Visible=false;
							lblCInfo.Text="Contact Information";
						}
						else if(dr["intAdType"].ToString()=="4")
						{
							lblInfo.Text="Part Information";
							lblCategory.Text="Part Category";							
							pnlVhlLocation.Visible=false;
							pnlPartType.Visible=true;
							pnlVehicle.Visible=false;
							ddlCategory.AutoPostBack=true;
							rqlCategory.ErrorMessage="Part Category";
							lblCInfo.Text="Contact Information";
							if(dr["vcPartName"]!=System.DBNull.Value)
								ddlPartType.SelectedIndex=ddlPartType.Items.IndexOf(ddlPartType.Items.FindByText(dr["vcPartName"].ToString()));
						}
						// For types 3 and 4 the price entry, its validators and the no-price
						// checkbox are hidden, and lblPrice is shown in their place.
						if(dr["intAdType"].ToString()=="3" || dr["intAdType"].ToString()=="4")
						{
							txtPrice.Visible=false;
							rqlPrice.Enabled=false;
							cmpPrice.Enabled=false;
							cbPrice.Visible=false;
							lblCall.Visible=false;
							lblPrice.Visible=true;
						}

						if(dr["vcEngine"]!=System.DBNull.Value)
							txtEngine.Text=(string)dr["vcEngine"];
						if(dr["vcTransmission"]!=System.DBNull.Value)
							txtTransmission.Text=(string)dr["vcTransmission"];                    
						if(dr["vcInteriorColor"]!=System.DBNull.Value)
							txtInterior.Text=(string)dr["vcInteriorColor"];
						if(dr["vcExteriorColor"]!=System.DBNull.Value)
							txtExterior.Text=(string)dr["vcExteriorColor"];
						if(dr["vcMileage"]!=System.DBNull.Value)
							txtMileage.Text=(string)dr["vcMileage"];
						if(dr["vcDescription"]!=System.DBNull.Value)
						{
							// Undoes parsetext's <br>, &nbsp; and &quot; and then collapses
							// doubled apostrophes. Because parsetext turns two spaces into one
							// &nbsp;, "a  b" is saved as "a&nbsp;b" and comes back as "a b".
							string strDesc=dr["vcDescription"].ToString().Replace("<br>","\r\n").Replace("&nbsp;"," ").Replace("&quot;","\"");
							txtDescription.Text=strDesc.ToString().Trim().Replace("''","'");
						}                        
						if(dr["vcCity"]!=System.DBNull.Value)
							txtCity.Text=(string)dr["vcCity"];
						if(dr["vcState"]!=System.DBNull.Value)
							ddlState.SelectedIndex=ddlState.Items.IndexOf(ddlState.Items.FindByText(dr["vcState"].ToString()));
						if(dr["vcPhone"]!=System.DBNull.Value)
							txtPhone.Text=(string)dr["vcPhone"];
						// The ad plan is kept in Session, while the expiry date goes into
						// ViewState so the save can write it back unchanged.
						if(dr["intAdPlan"]!=System.DBNull.Value)
							Session["adplan"]=dr["intAdPlan"].ToString();
						if(dr["exDate"]!=System.DBNull.Value)
							ViewState["exDate"]=dr["exDate"].ToString();                        
					}
					else
					{
						Response.Redirect("thankyou.aspx?type=ua");
					}
				}
				dr.Close();
				objAdTitle.dbclose();
				objAdTitle=null;                                
			}
		}
		/// <summary>
		/// Returns true only when at least one row exists and every row's member id equals the
		/// "mid" cookie. No rows gives false, and a missing cookie gives false whenever a row
		/// exists. It reads the cookie through HttpContext.Current because the method is static.
		/// </summary>
		internal static bool IsMemberAd(int intAdTitle)
		{
			bool found=false;
			bool owner=true;
			HttpCookie cookie=HttpContext.Current.Request.Cookies["mid"];
			clsAdTitle objAd=new clsAdTitle();
			objAd.IntAdTitle=intAdTitle;
			SqlDataReader dr=objAd.AdTitleSelectByAdId();
			while(dr.Read())
			{
				found=true;
				if(cookie==null || dr["intMemberId"].ToString()!=cookie.Value)
					owner=false;
			}
			dr.Close();
			objAd.dbclose();
			objAd=null;
			return found && owner;
		}
		/// <summary>
		/// Steps run in order: each pair of spaces becomes one &amp;nbsp;, then, unless allow is
		/// true, &lt;, &gt; and " are encoded, then every line gets "&lt;br&gt;" appended,
		/// including the last. For example, "a&lt;b\r\nc" becomes
		/// "a&amp;lt;b&lt;br&gt;c&lt;br&gt;", and empty text returns an empty string.
		/// </summary>
		public static string parsetext (string text, bool allow) 
		{
			StringBuilder builder = new StringBuilder (text);
			builder.Replace ("  ", "&nbsp;");
			
			if (! allow) {
				builder.Replace ("<", "&lt;");
				builder.Replace (">", "&gt;");
				builder.Replace ("\"", "&quot;");
			}
					
			StringReader reader = new StringReader(builder.ToString ());
			StringWriter writer = new StringWriter ();
			
			while (reader.Peek () > -1) {
				writer.Write (reader.ReadLine () + "<br>");
			}
			return writer.GetStringBuilder ().ToString ();
		}
		/// <summary>
		/// The country value is passed through the VcCountryname property, and the list is reset to
		/// the "Select..." placeholder, so a later FindByText match must set the state explicitly.
		/// </summary>
		public void StateGet(string intCountry)
		{
			clsGeneral GeneralMgr = new clsGeneral();
			GeneralMgr.VcCountryname=intCountry;
			ddlState.DataSource=GeneralMgr.StateGet();
			ddlState.DataTextField="vcStateName";
			ddlState.DataValueField="intStateID";    
			ddlState.DataBind();                    
			ddlState.Items.Insert(0,"Select...");
			ddlState.SelectedIndex=0;
			GeneralMgr.dbclose();
			GeneralMgr=null;
		}
	}
}
