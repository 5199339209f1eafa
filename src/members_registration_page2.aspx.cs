/*
 * Second step of member registration. It reads the member id that an earlier step left in
 * Session["regMid"]. It lets that member add an optional driving profile with a community photo
 * and an optional business profile with a business photo. The first request fills every list from
 * the data classes, and each postback first saves any posted photos through uploadallfiles,
 * keeping the stored names in ViewState so they survive later postbacks. Radio lists and the
 * country list turn validators and the state input on and off. Submit checks the upload errors set
 * earlier in the same request, inserts the chosen profiles, then redirects to dealer payment, to a
 * stored target page after logging in, or to a thank-you page.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;
using System.Text;
using System.IO;

namespace Classic
{
	/// <summary>
	/// Code-behind whose protected fields match server controls in the page markup; its handlers
	/// are attached in InitializeComponent.
	/// </summary>
	public class members_registration_page2 : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList ddlCategory;
		protected System.Web.UI.WebControls.DropDownList ddlFYear;
		protected System.Web.UI.WebControls.DropDownList ddlTYear;
		protected System.Web.UI.WebControls.TextBox txtModel;
		protected System.Web.UI.WebControls.TextBox txtIandE;
		protected System.Web.UI.WebControls.TextBox txtBEmail;
		protected System.Web.UI.WebControls.TextBox txtBFax;
		protected System.Web.UI.WebControls.TextBox txtBPhone;
		protected System.Web.UI.WebControls.TextBox txtBZip;
		protected System.Web.UI.WebControls.TextBox txtBState;
		protected System.Web.UI.WebControls.TextBox txtBCity;
		protected System.Web.UI.WebControls.TextBox txtBStreet2;
		protected System.Web.UI.WebControls.RadioButtonList rblBusiness;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;
		protected System.Web.UI.WebControls.TextBox txtBStreet1;
		protected System.Web.UI.WebControls.TextBox txtBURL;
		protected System.Web.UI.WebControls.TextBox txtBAboutus;
		protected System.Web.UI.WebControls.DropDownList ddlBCategory;
		protected System.Web.UI.WebControls.TextBox txtBCompany;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlBZip;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlBState;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlBStatetxt;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlBCity;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlBPhone;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlBCategory;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlBCompany;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlBStreet1;
		protected System.Web.UI.WebControls.RegularExpressionValidator regEmail;
		protected System.Web.UI.WebControls.RegularExpressionValidator regZip;
		protected System.Web.UI.WebControls.RegularExpressionValidator regBZip;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlBAboutus;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlBCountry;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.HtmlControls.HtmlInputFile busiPhoto;
		protected System.Web.UI.HtmlControls.HtmlInputFile commPhoto;
		protected System.Web.UI.WebControls.Label lblbusiPhoto;
		protected System.Web.UI.WebControls.Label lblcommPhoto;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidCommPhoto;
		protected System.Web.UI.WebControls.ListBox lstModel;
		protected System.Web.UI.WebControls.TextBox txtMake;
		protected System.Web.UI.WebControls.DropDownList ddlMake;
		protected System.Web.UI.WebControls.RadioButtonList rblDProfile;
		protected System.Web.UI.WebControls.DropDownList ddlBCountry;
		protected System.Web.UI.WebControls.DropDownList ddlBState;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlCategory;
		protected System.Web.UI.WebControls.CheckBox chkPolicy;
		protected System.Web.UI.WebControls.RadioButtonList rblBP;
		protected System.Web.UI.WebControls.TextBox txtClub;
		protected System.Web.UI.WebControls.DropDownList ddlClub;
		protected System.Web.UI.HtmlControls.HtmlGenericControl spStar;
		/// <summary>
		/// Names of the files posted for the community and business photos; rebuilt on each
		/// postback from the upload or from ViewState, since instance fields do not survive between
		/// requests.
		/// </summary>
		public string strFilename1;
		public string strFilename2;
		/// <summary>
		/// Stored names of the cropped business and community photos, filled in uploadallfiles and
		/// read by ibtnSubmit_Click; an empty string means no photo.
		/// </summary>
		public string imgBName = "";
		public string imgCName = "";
		/// <summary>
		/// Upload error text for the community photo (photoErr1) and the business photo
		/// (photoErr2), where empty means no error. Set by uploadFile1 and uploadFile2 during
		/// Page_Load and read by ibtnSubmit_Click later in the same postback.
		/// </summary>
		protected string photoErr1 = "";
		protected string photoErr2 = "";
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Nothing here can be saved without the member id from the earlier registration step,
			// so the visitor is sent away; Response.Redirect ends the response here.
			if (Session["regMid"] == null)
				Response.Redirect("thankyou.aspx?type=exp");
			if (!Page.IsPostBack)
			{
				// Order matters: BindCountries must preselect a country before StateGet reads it
				// to load the states. BindModels finds no make selected yet, so the model list
				// starts empty.
				BindCategories();
				BindYears();
				BindMakes();
				BindModels();
				BindBusinessCategory();
				BindCountries();
				StateGet();
				BindClubs();
				// Seeds the ViewState keys with empty strings so uploadallfiles and the label code
				// below can call ToString on them in every later postback.
				ViewState["FileName1"] = "";
				ViewState["FileName2"] = "";
				ViewState["imgBName"] = "";
				ViewState["imgCName"] = "";
			}
			else
			{
				// Runs before any change or click handler, so photoErr1, photoErr2, imgCName and
				// imgBName are already set when ibtnSubmit_Click checks them.
				uploadallfiles();
				//For opening the uploaded images in separeate window
				hidCommPhoto.Value  = commPhoto.Value ;
				// A non-empty stored name means a photo was saved in this or an earlier postback;
				// the label then offers a link that opens adminviewimage.aspx in a popup, passing
				// the URL-encoded name.
				if(ViewState["imgBName"].ToString().Length  > 0)
					lblbusiPhoto.Text = "Your Business Profile Photo has been succesfully uploaded. <a href='#' onclick=\"Javascript:window.open('adminviewimage.aspx?imageb=" + Server.UrlEncode(ViewState["imgBName"].ToString()) + "','window','toolbar=0,statusbar=0,scrollbars=1,resizable=1,location=0,menubar=0,width=900,height=600,top=50,left=50')\">Click here</a> to view.";
				if(ViewState["imgCName"].ToString().Length  > 0)
					lblcommPhoto.Text = "Your Community Photo has been succesfully uploaded. <a href='#' onclick=\"Javascript:window.open('adminviewimage.aspx?imagec=" + Server.UrlEncode(ViewState["imgCName"].ToString()) + "','window','toolbar=0,statusbar=0,scrollbars=1,resizable=1,location=0,menubar=0,width=900,height=600,top=50,left=50')\">Click here</a> to view.";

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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.rblDProfile.SelectedIndexChanged += new System.EventHandler(this.rblDProfile_SelectedIndexChanged);
			this.ddlMake.SelectedIndexChanged += new System.EventHandler(this.ddlMake_SelectedIndexChanged);
			this.rblBusiness.SelectedIndexChanged += new System.EventHandler(this.rblBusiness_SelectedIndexChanged);
			this.ddlBCountry.SelectedIndexChanged += new System.EventHandler(this.ddlBCountry_SelectedIndexChanged);
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		
		//To Bind Categories Details
		private void BindCategories()
		{
			clsCategory objCtg = new clsCategory();
			// IntType is set to 1 before PresentCategories is called to load the list.
			objCtg.IntType=1;
			ddlCategory.DataSource = objCtg.PresentCategories();
            ddlCategory.DataValueField = "intCategoryID";
            ddlCategory.DataTextField = "vcCategory";
			ddlCategory.DataBind();
			// Placeholder at index 0, so a real category always has index 1 or higher.
			ddlCategory.Items.Insert(0,"Select...");
			objCtg.dbclose();
			objCtg =null;
		}

		//To Bind Years
		private void BindYears()
		{
			int i=1;
			int j;
			// Adds one entry per year, from the configured StartYear up to the current year, to
			// both the from and to lists.
			for(j=int.Parse(System.Configuration.ConfigurationSettings.AppSettings["StartYear"].ToString()); j<= DateTime.Today.Year; j++)
			{
				ddlFYear.Items.Add(j.ToString());
				ddlTYear.Items.Add(j.ToString());
				i++;
			}
			// i starts at 1 and rises once per year, so i-2 is the last index. For example, with
			// StartYear three years back, four years are added, i ends at 5, and index 3 (the
			// current year) is preselected in the to list.
			ddlTYear.SelectedIndex = i-2;
		}

		//To bind Make Details
		private void BindMakes()
		{
			clsAdmin objAdmin = new clsAdmin();
			ddlMake.DataSource = objAdmin.GetMakes();
			ddlMake.DataValueField = "intMake";
			ddlMake.DataTextField = "vcMake";
			ddlMake.DataBind();
			ddlMake.Items.Insert(0,"Select...");
			// Moves the "All Makes" item from wherever the data put it to index 1, just below the
			// "Select..." placeholder.
			ListItem li = ddlMake.Items.FindByText("All Makes");
			ddlMake.Items.Remove(li);
			ddlMake.Items.Insert(1,li);
			objAdmin.dbclose();
			objAdmin =null;
		}

		//To Bind Model Details
		private void BindModels()
		{
			// Models load only for a real make. With the placeholder at index 0 selected, the list
			// is emptied, which the submit code then treats as no model chosen.
			if(ddlMake.SelectedIndex > 0)
			{
				clsModel objModel = new clsModel();
				objModel.IntMake = Convert.ToInt32(ddlMake.SelectedItem.Value);
				lstModel.DataSource = objModel.PresentModelsByMake();
				lstModel.DataValueField = "intModel";
				lstModel.DataTextField = "vcModel";
				lstModel.DataBind();
				// Drops the data's own "All Models" row and puts one at the top whose value is
				// "Select...". The submit loop skips that value, so picking this row stores no
				// model row.
				ListItem li = lstModel.Items.FindByText("All Models");
				lstModel.Items.Remove(li);
				lstModel.Items.Insert(0, new ListItem("All Models","Select..."));
				objModel.dbclose();
				objModel =null;
			}
			else lstModel.Items.Clear();
		}

		//To Bind Business Category Details
		private void BindBusinessCategory()
		{
			clsBusinessCategory objBusinessCategory = new clsBusinessCategory();
			ddlBCategory.DataSource = objBusinessCategory.GetAllBusinessCategories();
            ddlBCategory.DataValueField = "intBusinessId";
            ddlBCategory.DataTextField = "vcName";
			ddlBCategory.DataBind();
			ddlBCategory.Items.Insert(0,"Select...");
			objBusinessCategory.dbclose();
			objBusinessCategory = null;
		}

		//To Bind Countries
        public void BindCountries()
		{
			clsGeneral objCountry = new clsGeneral();
			ddlBCountry.DataSource=objCountry.CountrySelectAll();
			ddlBCountry.DataValueField="intCountry";
			ddlBCountry.DataTextField="CName";
			ddlBCountry.DataBind();
			// Placeholder at 0, so every data row shifts down by one position.
			ddlBCountry.Items.Insert(0,"Select...");
			// Preselects by position in the list (counting the placeholder), not by country value;
			// StateGet then loads the states for whatever country sits at that position.
			ddlBCountry.SelectedIndex=233;
			objCountry.dbclose();
			objCountry=null;
		}

		//To Decide whether to Display Region as TextBox or Dropdown
		private void ddlBCountry_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only the countries whose values are "233" and "43" get the state dropdown from
			// StateGet. Any other country gets the free-text state box, and the star marking the
			// state as required is hidden.
			if(ddlBCountry.SelectedItem.Value =="233"  || ddlBCountry.SelectedItem.Value =="43")
			{
				StateGet();
				rqlBStatetxt.Enabled = false;

			}
			else
			{
				txtBState.Visible = true;
				rqlBStatetxt.Enabled = false;
				ddlBState.Visible = false;
				rqlBState.Enabled = false;
				spStar.Style.Add("display","none");
			}
		}

		//To Bind Region
		public void StateGet()
		{
			// Shows the dropdown in place of the text box, along with the required star. The
			// dropdown's validator follows the business radio list, as a state is only required
			// when a business profile is being entered.
			txtBState.Visible = false;
			rqlBStatetxt.Enabled = false;
			ddlBState.Visible  = true;
			spStar.Style.Add("display","inline");
			// Needs rblBusiness to have a selected value, since that value is converted to a
			// number.
			if(Convert.ToInt32(rblBusiness.SelectedValue) == 1)
			rqlBState.Enabled = true;
			else
			rqlBState.Enabled = false;
			clsGeneral objState=new clsGeneral();
			// The selected country's value is passed through VcCountryname to choose which states
			// are loaded.
			objState.VcCountryname = ddlBCountry.SelectedItem.Value;
			ddlBState.DataSource=objState.StateGet();
			ddlBState.DataTextField="vcStateName";
			ddlBState.DataValueField="intStateID";
			ddlBState.DataBind();
			ddlBState.Items.Insert(0,"Select...");
			// Resets the choice to the placeholder each time the country changes or the page first
			// loads.
			ddlBState.SelectedIndex=0;
			objState.dbclose();
			objState=null;
		}


		//To Enable or disable Business Profile Details
		private void rblBusiness_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Value 1 turns on the business profile validators as a group. Any other value turns
			// them off, so an empty business section does not block the submit.
			if(Convert.ToInt32(rblBusiness.SelectedValue) == 1)
			{			
				rqlBCompany.Enabled = true;
				rqlBCategory.Enabled = true;
				rqlBPhone.Enabled = true;
				regEmail.Enabled = true;
       			rqlBStreet1.Enabled = true;
				rqlBCity.Enabled = true;
				rqlBCountry.Enabled = true;
				rqlBState.Enabled = true;
				rqlBZip.Enabled = true;
				regZip.Enabled = true;
				rqlBAboutus.Enabled = true;
				
			}
			else
			{
				rqlBCompany.Enabled = false;
				rqlBCategory.Enabled = false;
				rqlBPhone.Enabled = false;
				regEmail.Enabled = false;
				rqlBStreet1.Enabled = false;
				rqlBCity.Enabled = false;
				rqlBCountry.Enabled = false;
				rqlBState.Enabled = false;
				rqlBStatetxt.Enabled = false;
				rqlBZip.Enabled = false;
				regZip.Enabled = false;
				rqlBAboutus.Enabled = false;

			}
		}

		//To Enable or Disable Driving Profile Details
		private void rblDProfile_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// rqlCategory tracks the driving profile choice. lblMessage is cleared either way so
			// an earlier submit message does not linger.
			if(Convert.ToInt32(rblDProfile.SelectedValue) == 1)
			{			
				rqlCategory.Enabled = true;
				lblMessage.Text ="";
			}
			else 
			{
				rqlCategory.Enabled = false;
				lblMessage.Text ="";
			}
		}

		//To Bind Model Details Given Make
		private void ddlMake_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Reloads the model list for the newly chosen make, replacing the earlier models.
			BindModels();
		}

		//To Submit the Form
		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Checks the server-side result of all enabled validators; nothing is saved when any
			// of them fails.
			if(Page.IsValid ==true)
			{
				// boolFile stays true only when each selected profile's photo upload reported no
				// error. The driving profile is checked against the community photo error and the
				// business profile against the business photo error; the first error found is
				// shown.
				bool boolFile = false;
				if(rblDProfile.SelectedValue == "1")
				{
					if(photoErr1.Length ==0)boolFile = true;
					else 
					{
						boolFile = false;
						lblMessage.Text = photoErr1;
					}
				}
				else boolFile = true;

				if(rblBusiness.SelectedValue == "1")
				{
					if(boolFile)
					{
						if(photoErr2.Length ==0)boolFile = true;
						else 
						{
							boolFile = false;
							lblMessage.Text = photoErr2;
						}
					}
				}
				if(boolFile)
				{
					int intResult, intCommunityid, intCommunityUpd,intmakeid,intmodelid;
					//Driving Profile
					if (Convert.ToInt32(rblDProfile.SelectedValue) == 1)
					{
						// A make must come from the dropdown or the text box. A model must come
						// from the list or the text box, and index 0 ("All Models") does not
						// count. Otherwise the message is shown and nothing is saved.
						if(ddlMake.SelectedIndex==0 && txtMake.Text.Trim().Length==0)
						{
							lblMessage.Text="<table class='validation'><tr><td>Please Enter the following</td></tr><tr><td>Favorite Make</td></tr></table>";
							return;
						}
						if(lstModel.SelectedIndex<=0 && txtModel.Text.Trim().Length==0)
						{
							lblMessage.Text="<table class='validation'><tr><td>Please Enter the following</td></tr><tr><td>Favorite Model</td></tr></table>";
							return;
						}
                        clsCommunity objCommunity = new clsCommunity();
						objCommunity.IntMemberId = Convert.ToInt32(Session["regMid"].ToString());
						objCommunity.BProfile = true;
						objCommunity.IntCategoryID = Convert.ToInt32(ddlCategory.SelectedValue);
						objCommunity.VcFDate = ddlFYear.SelectedItem.Text;
						objCommunity.VcTDate = ddlTYear.SelectedItem.Text;
						objCommunity.VcMake = txtMake.Text;
						objCommunity.VcModel = txtModel.Text;
						// IntClub is set only for a real club past the placeholder, while the
						// typed club text is always stored.
						if(ddlClub.SelectedIndex >0)objCommunity.IntClub = Convert.ToInt32(ddlClub.SelectedValue);
						objCommunity.VcClub = txtClub.Text;
						// parsetext with false escapes markup characters and turns line breaks
						// into <br> before storing.
						objCommunity.VcInterest = parsetext(txtIandE.Text,false);
						if(imgCName.Length >0)objCommunity.VcImage = imgCName; else objCommunity.VcImage ="";
						// A dropdown make is stored by id with empty text; a typed make is stored
						// as text with id 0. Models follow the same rule below.
						if(ddlMake.SelectedIndex >0)
						{
							objCommunity.IntMake = Convert.ToInt32(ddlMake.SelectedValue);
							objCommunity.VcMake = "";
						}
						else
						{
							objCommunity.VcMake = txtMake.Text.Trim();
							objCommunity.IntMake=0;
						}
						if(lstModel.SelectedIndex >0)
						{
							objCommunity.IntModel= Convert.ToInt32(lstModel.SelectedValue);
							objCommunity.VcModel = "";
						}
						else
						{
							objCommunity.VcModel = txtModel.Text.Trim();
							objCommunity.IntModel=0;
						}
						// After the insert, the new community id and the make and model ids are
						// read back from the object for the link rows written below.
						intResult = objCommunity.MemberCommunityInsert();
						intCommunityid = objCommunity.IntCommunity;
						intmakeid = objCommunity.IntMake;
						intmodelid = objCommunity.IntModel;
						// Link rows are written only when the insert returned 0.
						if(intResult ==0)
						{
							if(objCommunity.IntSuccess ==1)
							{
								objCommunity.dbclose();
								objCommunity = null;
							}
							//To Insert to Community-make 
							if(ddlMake.SelectedIndex >0)
							{
								clsCommunity otherCommunity = new clsCommunity();
								otherCommunity.IntCommunity = intCommunityid;
								otherCommunity.IntMake = Convert.ToInt32(ddlMake.SelectedValue);
								otherCommunity.CommunityMakeInsert();
								otherCommunity.dbclose();
								otherCommunity=null;
							}
							else
							{
								clsCommunity otherCommunity = new clsCommunity();
								otherCommunity.IntCommunity = intCommunityid;
								otherCommunity.IntMake = intmakeid;
								otherCommunity.CommunityMakeInsert();
								otherCommunity.dbclose();
								otherCommunity=null;
							}

							//To Insert to Community-model 
							bool intinserted =false;
							// The list allows several selections, so one community-model row is
							// written per selected model, skipping the "All Models" row whose
							// value is "Select...".
							if(lstModel.Items.Count >0)
							{
								clsCommunity otherCommunity = new clsCommunity();
								otherCommunity.IntCommunity = intCommunityid;
								foreach(ListItem structListItem in
									lstModel.Items)
								{
									if(structListItem.Selected == true && structListItem.Value !="Select...")
									{
										otherCommunity.IntModel= Convert.ToInt32(structListItem.Value);
										otherCommunity.CommunityModelInsert();
										intinserted =true;
										otherCommunity.dbclose();
															
									}
								}
								otherCommunity=null;
							}
							// When no model row came from the list, a single row is written with
							// the model id read back after the insert.
							if(!intinserted)
							{
								clsCommunity otherCommunity = new clsCommunity();
								otherCommunity.IntCommunity = intCommunityid;
								otherCommunity.IntModel = intmodelid;
								otherCommunity.CommunityModelInsert();
								otherCommunity.dbclose();
								otherCommunity=null;
							}
						}
						objCommunity= null;
					}

					//For Business Profile
					if (Convert.ToInt32(rblBusiness.SelectedValue) == 1)
					{
						int intBusinessID;
						clsMemberBusiness objBusiness = new clsMemberBusiness();
						objBusiness.BCater=true;
						objBusiness.IntMemberId = Convert.ToInt32(Session["regMid"].ToString());
						objBusiness.VcCompanyName = txtBCompany.Text;
						if(ddlBCategory.SelectedIndex>0)objBusiness.IntBusinessId = Convert.ToInt32(ddlBCategory.SelectedValue);
						objBusiness.VcPhone = txtBPhone.Text;
						objBusiness.VcFax = txtBFax.Text ;
						objBusiness.VcURL = txtBURL.Text;
						objBusiness.VcBEmail = txtBEmail.Text;
						objBusiness.VcSAddress =txtBStreet1.Text;
						objBusiness.VcSAddress2 =txtBStreet2.Text;
						objBusiness.VcCity = txtBCity.Text;
						// The state comes from whichever input StateGet or the country handler
						// left visible. From the dropdown, its display text is stored rather than
						// its id.
						if(txtBState.Visible)
							objBusiness.VcState = txtBState.Text;
						else
							objBusiness.VcState = ddlBState.SelectedItem.Text;
						objBusiness.VcZip = txtBZip.Text;
						objBusiness.IntCountry = Convert.ToInt32(ddlBCountry.SelectedValue);
						// Same escaping and line-break handling as the interests text.
						objBusiness.VcAboutUs = parsetext(txtBAboutus.Text,false);
						// imgBName holds the cropped business photo name from this or an earlier
						// postback.
						if(imgBName.Length >0)objBusiness.VcImage = imgBName;else objBusiness.VcImage = "";
						objBusiness.VcMiniSiteName = "";
						//Business Profile
						intBusinessID = objBusiness.MemberBusinessInsert();

						objBusiness.dbclose();
						objBusiness = null;
					}
					// Dealers go on to payment. Response.Redirect ends the response, so the code
					// below runs only for other registrants.
					if(Session["regType"] != null && Session["regType"].ToString() == "dealer")
						Response.Redirect("dealers_registration_payment.aspx");

					// When an earlier page stored a target in Session["PgName"], the member is
					// logged in with the user name and password kept in session, cookies are
					// written and the member is sent on. Otherwise the thank-you page follows.
					if(Session["PgName"] != null)
					{
						clsMember objMember = new clsMember();
						objMember.VcUsername = Session["UName"].ToString();
						objMember.VcPassword = Session["UPwd"].ToString();
						objMember.VcIP = Request.ServerVariables["REMOTE_ADDR"];
						objMember.VcSession = Session.SessionID.ToString();
						intResult = objMember.MemberLogin();
						string strPgName = "";
						if(intResult == 0)
						{
							if(objMember.IntSuccess == 1)
							{
								Response.Cookies["mid"].Value = objMember.IntMemberId.ToString();
								Response.Cookies["cUserType"].Value = objMember.CUserType.Trim();
								Response.Cookies["Username"].Value = Session["UName"].ToString();
								Response.Cookies["intPlanType"].Value = Convert.ToString(objMember.IntPlantype);
							
								FormsAuthentication.RedirectFromLoginPage(Session["UName"].ToString(), false);
								// The "ref" target maps to the referral page for the member's user
								// type; any other value is used as the page name itself.
								if(Session["PgName"].ToString()== "ref")
								{
									if (objMember.CUserType.Trim() == "member")
										strPgName = "members_referral_layout.aspx";
									if(objMember.CUserType.Trim() == "dealer")
										strPgName = "dealers_referral_layout.aspx";
								}
								else
									strPgName = Session["PgName"].ToString();
								// Cleared before the redirect so the same target is not reused
								// later in this session.
								Session["PgName"]= null;
								Response.Redirect(strPgName);
							}
							else
							{
								lblMessage.Text = "Invalid Username and Password";
							}
						}
						objMember.dbclose();
						objMember = null;
						}
					else
						Response.Redirect("thankyou.aspx?type=MR");
				}
			}
		}

		//this function will parse all the "<" and ">" characters and 
		//replace them with character entity references so that nothing 
		//nasty can be embedded with in the text

		public static string parsetext(string text,bool allow)
		{
			// Runs of two spaces become &nbsp; first. Then each line is closed with "<br>",
			// including the last one. For example, "a  b" followed by a newline and "c" gives
			// "a&nbsp;b<br>c<br>". An empty input returns an empty string.
			StringBuilder sb = new StringBuilder(text);
			sb.Replace("  ","&nbsp;");
			// The &nbsp; entities from the step above contain none of these characters, so this
			// escaping leaves them intact.
			if(!allow)
			{
				sb.Replace("<","&lt;");
				sb.Replace(">","&gt;");
				sb.Replace("\"","&quot;");
			}
			StringReader sr=new StringReader(sb.ToString());
			StringWriter sw=new StringWriter();
			// Peek returns -1 at the end of the text. ReadLine drops each line break, which is
			// written back as "<br>".
			while(sr.Peek()>-1)
			{
				sw.Write(sr.ReadLine()+ "<br>");
			}
			return sw.GetStringBuilder().ToString();
		}

		//To upload the community and business photos to the folders set in the config file
		private void uploadallfiles()
		{
			//upload community photo
			if(commPhoto.PostedFile.FileName.ToString().Length  >0) 
			{
				// A file was posted with this request, so its name is kept in ViewState and the
				// file is saved and cropped.
				strFilename1 = commPhoto.PostedFile.FileName.ToString();
				ViewState["FileName1"] = strFilename1.ToString();
				if(strFilename1 != "")
				{
					imgCName = uploadFile1(strFilename1,System.Configuration.ConfigurationSettings.AppSettings["CommunityPath"]);
					ViewState["imgCName"] = imgCName;
				}
			}
			else
			{
				// No file was posted, so the names from an earlier postback are restored and
				// submit can still use that photo.
				strFilename1 = ViewState["FileName1"].ToString();
				imgCName = ViewState["imgCName"].ToString();
			}
			if(busiPhoto.PostedFile.FileName.ToString().Length >0) 
			{
				// The business photo follows the same steps, using uploadFile2 and its own
				// ViewState keys.
				strFilename2 = busiPhoto.PostedFile.FileName.ToString();
				if(strFilename2 != "")
				{
					imgBName = uploadFile2(strFilename2,System.Configuration.ConfigurationSettings.AppSettings["BusinessPath"]);
					ViewState["imgBName"] = imgBName;
				}
			}
			else
			{
				strFilename2 = ViewState["FileName2"].ToString();
				imgBName = ViewState["imgBName"].ToString();
			}
		}
		
		public String uploadFile1(String fileName, String folderName)
		{
			// Each failure leaves its reason in photoErr1 and returns an empty name, which
			// uploadallfiles then stores as no photo.
			if(fileName == "")
			{
				photoErr1 = "Invalid filename supplied";
				return "";
			}
			if(commPhoto.PostedFile.ContentLength == 0)
			{
				photoErr1 = "Invalid file content";
				return "";
			}
			else
			{
				// Keeps only the file name part, since the posted name can include the client's
				// path.
				fileName = Path.GetFileName(fileName);
				if(folderName == "")
				{
					photoErr1 = "Path not found";
					return "";
				}
				try
				{
					// 1048576 bytes is 1024 × 1024, the largest photo accepted.
					if(commPhoto.PostedFile.ContentLength <= 1048576)
					{
						//get the extension, to check it's allowed
						String ext = Path.GetExtension(fileName).ToLower();
						//read the list of allowed extensions from the config file
						String strAllowedImages = System.Configuration.ConfigurationSettings.AppSettings["AllowedImages"];
						// AllowedImages is a comma-separated list. Each entry is compared exactly
						// against the lowercased extension with its dot, so entries must look like
						// ".jpg".
						char[] splitChar = {','};
						bool blCanUpload = false;
						String[] allowedExts;
						allowedExts = strAllowedImages.Split(splitChar);
						for(int i=0;i<allowedExts.Length;i++)
						{
							if(ext == allowedExts[i].ToString()) blCanUpload = true;
						}
						if(blCanUpload == true)
						{
							//full name of the file to be 
							// convert them (minute + name) to make it unique, counting on while that name is taken
							String PhotoCounter1 = DateTime.Now.Minute.ToString();
							// Prefixes the name with the current minute and, while that file
							// exists, with minute, underscore and a counter. For example, at
							// minute 7, "car.jpg" becomes "7car.jpg", then "7_1car.jpg",
							// "7_2car.jpg" and so on.
							for(int intCopy = 1; File.Exists(Server.MapPath(folderName) + "\\" + PhotoCounter1 + fileName); intCopy++)
								PhotoCounter1 = DateTime.Now.Minute.ToString() + "_" + intCopy.ToString();
							String strFileName = PhotoCounter1.ToString() + fileName;
							//save the data to the filepath in config file
							commPhoto.PostedFile.SaveAs(Server.MapPath(folderName) + "\\" + strFileName);
							//To create cropped Image
							String strCropFile = PhotoCounter1.ToString() + Path.GetFileNameWithoutExtension(fileName) + "_imgcrop" + Path.GetExtension(fileName);
							try
							{
								System.Drawing.Image mThumbnailImg;
								mThumbnailImg = null;
								// CropCenter works on the saved full-size file. On success the
								// returned name is the cropped one, and the full-size upload stays
								// in the folder as well.
								mThumbnailImg = Classic.clsGeneral.CropCenter(System.Drawing.Image.FromFile(Server.MapPath(folderName) + "/" + strFileName)); 
								mThumbnailImg.Save(Server.MapPath(folderName) + "/" + strCropFile, System.Drawing.Imaging.ImageFormat.Jpeg);
								strFileName = strCropFile;
								mThumbnailImg.Dispose();
							}
							catch(Exception ex)
							{
								// Any failure while loading, cropping or saving the image ends the
								// upload with this message and an empty name.
								photoErr1 = ex.Message + "Permission to upload file denied";
								return "";
							}
							return strFileName;
						}
						else
						{
							photoErr1 = "Invalid file type";
							return "";
						}
					}
					else
					{
						photoErr1 = "Unable to upload,file exceeds maximum limit";
						return "";
					}
				}
				catch(UnauthorizedAccessException e)
				{
					// Catches access errors from the steps above, including SaveAs; other
					// exceptions from those steps are not caught here.
					photoErr1 = e.Message + "Permission to upload file denied";
					return "";
				}
			}
		}
		/// <summary>
		/// Same steps, limits and naming as uploadFile1, but reads busiPhoto and reports through
		/// photoErr2.
		/// </summary>
		public String uploadFile2(String fileName, String folderName)
		{
			if(fileName == "")
			{
				photoErr2 = "Invalid filename supplied";
				return "";
			}
			if(busiPhoto.PostedFile.ContentLength == 0)
			{
				photoErr2 = "Invalid file content";
				return "";
			}
			else
			{
				fileName = Path.GetFileName(fileName);
				if(folderName == "")
				{
					photoErr2 = "Path not found";
					return "";
				}
				try
				{
					if(busiPhoto.PostedFile.ContentLength <= 1048576)
					{
						//get the extension, to check it's allowed
						String ext = Path.GetExtension(fileName).ToLower();
						//read the list of allowed extensions from the config file
						String strAllowedImages = System.Configuration.ConfigurationSettings.AppSettings["AllowedImages"];
						char[] splitChar = {','};
						bool blCanUpload = false;
						String[] allowedExts;
						allowedExts = strAllowedImages.Split(splitChar);
						for(int i=0;i<allowedExts.Length;i++)
						{
							if(ext == allowedExts[i].ToString()) blCanUpload = true;
						}
						if(blCanUpload == true)
						{
							//full name of the file to be 
							// convert them (minute + name) to make it unique, counting on while that name is taken
							String PhotoCounter1 = DateTime.Now.Minute.ToString();
							for(int intCopy = 1; File.Exists(Server.MapPath(folderName) + "\\" + PhotoCounter1 + fileName); intCopy++)
								PhotoCounter1 = DateTime.Now.Minute.ToString() + "_" + intCopy.ToString();
							String strFileName = PhotoCounter1.ToString() + fileName;
							//save the data to the filepath in config file
							busiPhoto.PostedFile.SaveAs(Server.MapPath(folderName) + "\\" + strFileName);
							//To create cropped Image
							String strCropFile = PhotoCounter1.ToString() + Path.GetFileNameWithoutExtension(fileName) + "_imgcrop" + Path.GetExtension(fileName);
							try
							{
								System.Drawing.Image mThumbnailImg;
								mThumbnailImg = null;
								mThumbnailImg = Classic.clsGeneral.CropCenter(System.Drawing.Image.FromFile(Server.MapPath(folderName) + "/" + strFileName)); 
								mThumbnailImg.Save(Server.MapPath(folderName) + "/" + strCropFile, System.Drawing.Imaging.ImageFormat.Jpeg);
								strFileName = strCropFile;
								mThumbnailImg.Dispose();
							}
							catch(Exception ex)
							{
								photoErr2 = ex.Message + "Permission to upload file denied";
								return "";
							}
							return strFileName;
						}
						else
						{
							photoErr2 = "Invalid file type";
							return "";
						}
					}
					else
					{
						photoErr2 = "Unable to upload,file exceeds maximum limit";
						return "";
					}
				}
				catch(UnauthorizedAccessException e)
				{
					photoErr2 = e.Message + "Permission to upload file denied";
					return "";
				}
			}
		}

		//To Bind Club
		private void BindClubs()
		{
            // Club list with a "Select..." placeholder at index 0, which submit skips when setting
            // IntClub.
            clsClubCategory objClub = new clsClubCategory();
			ddlClub.DataSource = objClub.PresentClubCategorySelectAllByIntCategoryID();
			ddlClub.DataValueField = "intClub";
			ddlClub.DataTextField = "vcClub";
			ddlClub.DataBind();
			ddlClub.Items.Insert(0,"Select...");
			objClub.dbclose();
			objClub = null;
		}
	}
}
