/*
 * Registers a community profile and a business profile for the member id held in
 * Session["regMid"], both from one form. On the first request Page_Load fills the category, year,
 * make, model, business-category, country, state and club lists. On every postback it first saves
 * any posted photos through uploadallfiles, which calls uploadFile1 or uploadFile2 and records the
 * saved names and any errors in fields and ViewState. The change handlers switch which validators
 * apply and which state input is shown. ibtnSubmit_Click runs after that load step, reads the
 * photo errors and names it set, writes the community rows and the business row, then redirects by
 * the type query value.
 */
namespace Classic
{
	using System;
	using System.Drawing;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Configuration;
	using System.Text;
	using System.IO;

	public partial class add_member_community : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;
		protected System.Web.UI.WebControls.RadioButtonList rblDProfile;

		//Community Profile
		protected System.Web.UI.WebControls.DropDownList ddlCategory;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlCategory;
		protected System.Web.UI.WebControls.DropDownList ddlFYear, ddlTYear;
		protected System.Web.UI.WebControls.DropDownList ddlMake;
		protected System.Web.UI.WebControls.TextBox txtMake;
		protected System.Web.UI.WebControls.ListBox lstModel;
		protected System.Web.UI.WebControls.TextBox txtModel;

		protected System.Web.UI.WebControls.DropDownList ddlClub;
		protected System.Web.UI.WebControls.TextBox txtClub;
		protected System.Web.UI.WebControls.TextBox txtIandE;
		protected System.Web.UI.HtmlControls.HtmlInputFile commPhoto;

		//Business Profile
		protected string photoErr1 = "";
		/// <summary>
		/// photoErr1 and this field hold the error text set by uploadFile1 and uploadFile2. Each
		/// request gets a new page object, so both start empty, and a request that uploads no new
		/// photo has no photo error when ibtnSubmit_Click checks them.
		/// </summary>
		protected string photoErr2 = "";
		protected System.Web.UI.WebControls.RadioButtonList rblBusiness;
		protected System.Web.UI.WebControls.TextBox txtBCompany;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlBCompany;
		protected System.Web.UI.WebControls.DropDownList ddlBCategory;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlBCategory;
		protected System.Web.UI.WebControls.TextBox txtBPhone;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlBPhone;
		protected System.Web.UI.WebControls.TextBox txtBFax;
		protected System.Web.UI.WebControls.TextBox txtBURL;
		protected System.Web.UI.WebControls.TextBox txtBEmail;
		protected System.Web.UI.WebControls.RegularExpressionValidator regEmail;
		protected System.Web.UI.WebControls.TextBox txtBStreet1;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlBStreet1;
		protected System.Web.UI.WebControls.TextBox txtBStreet2;
		protected System.Web.UI.WebControls.TextBox txtBCity;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlBCity;
		protected System.Web.UI.WebControls.DropDownList ddlBCountry;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlBCountry;
		protected System.Web.UI.WebControls.DropDownList ddlBState;
		protected System.Web.UI.WebControls.TextBox txtBState;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlBState; 
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlBStatetxt; 
		protected System.Web.UI.WebControls.TextBox txtBZip;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlBZip;
		protected System.Web.UI.WebControls.RegularExpressionValidator regZip;
		protected System.Web.UI.WebControls.TextBox txtBAboutus;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlBAboutus;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.HtmlControls.HtmlInputFile busiPhoto;

		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.HtmlControls.HtmlGenericControl spStar;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidCommPhoto;
		protected System.Web.UI.WebControls.Label lblcommPhoto;
		protected System.Web.UI.WebControls.Label lblbusiPhoto;

		/// <summary>
		/// These hold the names under which the community and business photos were saved after
		/// cropping, or are empty when none was saved. uploadallfiles sets them on each postback,
		/// from a fresh upload or from ViewState, before ibtnSubmit_Click stores them in the
		/// profile records.
		/// </summary>
		public string imgCName = ""; 
		public string imgBName = "";

	
		/// <summary>
		/// Client file names of the two photos, either as posted or as restored from ViewState when
		/// no file comes with the postback.
		/// </summary>
		public string strFilename1;
		public string strFilename2;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// BindMakes must run before BindModels, and BindCountries before StateGet, because
			// BindModels reads the make selection and StateGet reads the selected country to
			// choose which states to load.
			if(!Page.IsPostBack)
			{
				BindCategories();
				BindYears();
				BindMakes();
				BindModels();

				BindBusinessCategory();
				BindCountries();
				StateGet();
				BindClubs();
			
				// These keys are read with ToString() on every postback, so they are set to empty
				// strings here to keep them from being null.
				ViewState["FileName1"] = "";
				ViewState["FileName2"] = "";
				ViewState["imgBName"]="";
				ViewState["imgCName"]="";
			
			}
			else
			{
				lblMessage.Text = "";
				// Uploading happens in Load, which ASP.NET raises before postback change and click
				// events. So photoErr1, photoErr2, imgCName and imgBName are already set when
				// ibtnSubmit_Click reads them.
				uploadallfiles();
				hidCommPhoto.Value = commPhoto.Value;
				// A stored name means a photo was saved on this or an earlier postback; the label
				// links to a viewer page with the name URL-encoded into the query string.
				if(ViewState["imgBName"].ToString().Length > 0)
					lblbusiPhoto.Text = "Your Business Profile Photo has been succesfully uploaded. <a href='#' onclick=\"Javascript:window.open('adminviewimage.aspx?imageb=" + Server.UrlEncode(ViewState["imgBName"].ToString()) + "','window','toolbar=0,statusbar=0,scrollbars=1,resizable=1,location=0,menubar=0,width=900,height=600,top=50,left=50')\">Click here</a> to view."; 
				if(ViewState["imgCName"].ToString().Length > 0)
					lblcommPhoto.Text = "Your Community Photo has been succesfully uploaded. <a href='#' onclick=\"Javascript:window.open('adminviewimage.aspx?imagec=" + Server.UrlEncode(ViewState["imgCName"].ToString()) + "','window','toolbar=0,statusbar=0,scrollbars=1,resizable=1,location=0,menubar=0,width=900,height=600,top=50,left=50')\">Click here</a> to view."; 
			}
		}

		/// <summary>
		/// Handlers are wired before base.OnInit so they are attached before Load and the postback
		/// events fire.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.rblDProfile.SelectedIndexChanged += new System.EventHandler(this.rblDProfile_SelectedIndexChanged);
			this.ddlMake.SelectedIndexChanged += new System.EventHandler(this.ddlMake_SelectedIndexChanged);
			this.rblBusiness.SelectedIndexChanged += new System.EventHandler(this.rblBusiness_SelectedIndexChanged);
			this.ddlBCountry.SelectedIndexChanged += new System.EventHandler(this.ddlBCountry_SelectedIndexChanged);
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		/// <summary>
		/// Lists the categories for IntType 1, puts a "Select..." entry at index 0, and calls
		/// dbclose once the list is bound.
		/// </summary>
		private void BindCategories()
		{
			clsCategory cls_category = new clsCategory();
			cls_category.IntType = 1;//All
			ddlCategory.DataSource = cls_category.CategorySelectAll();
			ddlCategory.DataValueField = "intCategoryID";
			ddlCategory.DataTextField = "vcCategory";
			ddlCategory.DataBind();
			ddlCategory.Items.Insert(0,"Select...");
			cls_category.dbclose();
			cls_category = null;
		}
		
		/// <summary>
		/// Fills both year lists from the StartYear setting up to the current year and selects the
		/// last entry in the To list. i starts at 1 and rises once per year added, so after n years
		/// it is n + 1, and i - 2 = n - 1 is the last index. For example, with StartYear three
		/// years back, four years are added, i ends at 5, and index 3, the current year, is
		/// selected.
		/// </summary>
		private void BindYears()
		{
			int intYear;
			int i = 1;

			intYear = int.Parse(ConfigurationSettings.AppSettings["StartYear"].ToString());
			for(; intYear <= DateTime.Today.Year; intYear++, i++)
			{
				ddlFYear.Items.Add(intYear.ToString());
				ddlTYear.Items.Add(intYear.ToString());
			}
			ddlTYear.SelectedIndex = i-2;
		}

		private void BindMakes()
		{
			clsMake  cls_make = new clsMake();
			ddlMake.DataSource = cls_make.MakeSelectAll();
			ddlMake.DataValueField = "intMake";
			ddlMake.DataTextField = "vcMake";
			ddlMake.DataBind();
			ddlMake.Items.Insert(0, "Select...");
			cls_make.dbclose();
			cls_make = null;
		}
		
		/// <summary>
		/// With a make chosen (index above 0) this loads that make's models; otherwise it empties
		/// the list. Either way "Select..." is put at index 0 and selected, so ibtnSubmit_Click
		/// sees SelectedIndex 0 until a model is picked. Called on first load and whenever the make
		/// changes.
		/// </summary>
		private void BindModels()
		{

			if(ddlMake.SelectedIndex > 0)
			{
				clsModel cls_Model = new clsModel();
				cls_Model.IntMake = Convert.ToInt32(ddlMake.SelectedItem.Value);
				lstModel.DataSource = cls_Model.ModelGet();
				lstModel.DataValueField = "intModel";
				lstModel.DataTextField = "vcModel";
				lstModel.DataBind();
				cls_Model.dbclose();
				cls_Model = null;
			}	
			else
			{
				lstModel.Items.Clear();
			}		
			lstModel.Items.Insert(0, "Select...");
			lstModel.SelectedIndex = 0;
		}

		/// <summary>
		/// The club is optional on submit: ibtnSubmit_Click stores a club id only when an entry
		/// past "Select..." is chosen.
		/// </summary>
		private void BindClubs()
		{
			clsClubCategory cls_club = new clsClubCategory();
			ddlClub.DataSource = cls_club.PresentClubCategorySelectAllByIntCategoryID();
			ddlClub.DataValueField = "intClub";
			ddlClub.DataTextField = "vcClub";
			ddlClub.DataBind();
			ddlClub.Items.Insert(0,"Select...");
			cls_club.dbclose();
			cls_club = null;
		}

		private void BindBusinessCategory()
		{
			clsBusinessCategory cls_REF = new clsBusinessCategory();
            ddlBCategory.DataSource = cls_REF.BusinessCategorySelectAll();
			ddlBCategory.DataValueField = "intBusinessId";
			ddlBCategory.DataTextField = "vcName";
			ddlBCategory.DataBind();
			ddlBCategory.Items.Insert(0, "Select...");
			cls_REF.dbclose();
			cls_REF = null;
		}
		
		/// <summary>
		/// Binds the countries with "Select..." at index 0, then preselects the item at index 233;
		/// StateGet reads that selection on first load to pick its state list.
		/// </summary>
		public void BindCountries()
		{
			clsGeneral cls_general = new clsGeneral();
			ddlBCountry.DataSource = cls_general.CountrySelectAll();
			ddlBCountry.DataValueField= "intCountry";
			ddlBCountry.DataTextField = "CName";
			ddlBCountry.DataBind();
			ddlBCountry.Items.Insert(0,"Select...");
			ddlBCountry.SelectedIndex = 233;
			cls_general.dbclose();
			cls_general = null;
		}

		/// <summary>
		/// Puts the state input into dropdown mode: shows ddlBState, hides the text box and stops
		/// validating it, and shows the required marker. The dropdown's validator is enabled only
		/// when the business option has value 1. States are loaded for the selected country's
		/// value, and "Select..." is put first and selected.
		/// </summary>
		public void StateGet()
		{
			txtBState.Visible = false;
			rqlBStatetxt.Enabled = false; 
			ddlBState.Visible = true;
			spStar.Style.Add("display","inline");
		
			clsGeneral cls_Gen = new clsGeneral();
			if(Convert.ToInt32(rblBusiness.SelectedValue)==1) 
				rqlBState.Enabled = true;
			else
				rqlBState.Enabled = false;
			
			cls_Gen.VcCountryname = ddlBCountry.SelectedItem.Value;//us or ca
			ddlBState.DataSource = cls_Gen.StateGet();
			ddlBState.DataTextField = "vcStateName";
			ddlBState.DataValueField = "intStateID";
			ddlBState.DataBind();
			
			ddlBState.Items.Insert(0,"Select...");
			ddlBState.SelectedIndex = 0;
			cls_Gen.dbclose();
			cls_Gen = null;
		}


		/// <summary>
		/// Turns plain text into HTML for storage. Each pair of spaces becomes one &amp;nbsp;, and
		/// when allow is false the characters &lt;, &gt; and double quote are replaced by entities.
		/// Every line, the last one included, then gets &lt;br&gt; appended, so "a  b", a newline
		/// and "c" become "a&amp;nbsp;b&lt;br&gt;c&lt;br&gt;". Empty text gives an empty string
		/// because Peek returns -1 at once.
		/// </summary>
		public static string parsetext(string text, bool allow)
		{
			StringBuilder subtext = new StringBuilder(text);
			subtext.Replace("  ","&nbsp;");
			if(!allow)
			{
				subtext.Replace("<","&lt;");
				subtext.Replace(">","&gt;");
				subtext.Replace("\"","&quot;");
			}
			StringReader strREader = new StringReader(subtext.ToString());
			StringWriter strWriter = new StringWriter();
			string line="";
			while(strREader.Peek() > -1)
			{
				line = strREader.ReadLine();
				strWriter.Write(line+ "<br>");
			}
			string parsedtext = strWriter.GetStringBuilder().ToString();
			return parsedtext;
		}

		private void ddlMake_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindModels();
		}

		private void ddlBCountry_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only these two country values use the state dropdown through StateGet. Any other
			// country switches to the free-text state box and turns off both state validators and
			// the marker.
			if(ddlBCountry.SelectedItem.Value == "233" || ddlBCountry.SelectedItem.Value == "43") //US and CA
			{
				StateGet();
				// rqlBStatetxt is off in both branches, so the typed state box is not enforced by
				// a validator.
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

		/// <summary>
		/// Saves the profiles after server-side validation. Only the validators left enabled by the
		/// radio-button handlers take part in Page.IsValid.
		/// </summary>
		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(Page.IsValid)
			{
				// val stays true only if each selected profile's photo has no upload error. The
				// business photo is checked only while val is still true, so when both fail
				// lblMessage shows the community error.
				bool val = false;
				if(rblDProfile.SelectedValue == "1")
				{
					if(photoErr1.Length == 0)
						val = true;
					else
					{
						val = false;
						lblMessage.Text = photoErr1;						
					}
				}
				else
					val = true;

				if(rblBusiness.SelectedValue == "1")	
				{
					if(val)
					{
						if(photoErr2.Length == 0)
							val = true;
						else
						{
							val = false;
							lblMessage.Text = photoErr2;						
						}					
					}
				}

				if(val)
				{
					//Insert into MemberCommunity
					if(Convert.ToInt32(rblDProfile.SelectedValue)==1)
					{
						// With no make chosen from the list (index 0), a typed make is required. A
						// model is required the same way, where SelectedIndex -1 (nothing
						// selected) counts like the placeholder.
						if(ddlMake.SelectedIndex ==0)
						{
							if(txtMake.Text.Trim().Length == 0)
							{
								lblMessage.Text = "<table color='red'><tr><td>Please Enter the following</td></tr><tr><td>Make</td></tr></table>";
								return;
							}
						}
						if(lstModel.SelectedIndex <= 0)
						{
							if(txtModel.Text.Trim().Length == 0)
							{
								lblMessage.Text = "<table color='red'><tr><td>Please Enter the following</td></tr><tr><td>Model</td></tr></table>";
								return;
							}
						}

						clsCommunity cls_comm = new clsCommunity();
						cls_comm.IntMemberId	= Convert.ToInt32(Session["regMid"].ToString());
						cls_comm.BProfile		= true;
						cls_comm.IntCategoryID	= Convert.ToInt32(ddlCategory.SelectedValue);
						cls_comm.VcFDate		= ddlFYear.SelectedItem.Text;
						cls_comm.VcTDate		= ddlTYear.SelectedItem.Text;
						cls_comm.VcMake			= txtMake.Text;
						cls_comm.VcModel		= txtModel.Text;
						if(ddlClub.SelectedIndex > 0)
							cls_comm.IntClub		= Convert.ToInt32(ddlClub.SelectedValue);
						cls_comm.VcClub			= txtClub.Text;
						cls_comm.VcInterest		= parsetext(txtIandE.Text,false);
						// imgCName is the cropped file name from uploadallfiles, or empty when no
						// photo has been saved.
						if(imgCName.Length > 0)
							cls_comm.VcImage = imgCName  ;
						else
							cls_comm.VcImage = "";
						// A make is stored either as a list id with empty text or as trimmed typed
						// text with id 0, overriding the text set earlier; models follow the same
						// rule below. For example, "Select..." with "Roadster " typed gives
						// IntMake 0 and VcMake "Roadster".
						if(ddlMake.SelectedIndex > 0)
						{
							cls_comm.IntMake 		= Convert.ToInt32(ddlMake.SelectedValue);
							cls_comm.VcMake			= "";
						}
						else
						{
							cls_comm.VcMake			= txtMake.Text.Trim();
							cls_comm.IntMake		= 0;
						}
						if(lstModel.SelectedIndex > 0)
						{
							cls_comm.IntModel		= Convert.ToInt32(lstModel.SelectedValue);
							cls_comm.VcModel		= "";
						}
						else
						{
							cls_comm.VcModel		= txtModel.Text.Trim();
							cls_comm.IntModel		= 0;
						}

                        // The insert result, the new community id and the make and model ids are
                        // copied out of cls_comm right away. cls_comm may be released in the next
                        // step, and the later inserts use these copies.
                        int i = cls_comm.MemberCommunityInsert();
                        int intlastCommID = cls_comm.IntCommunity;
                        int intMake = cls_comm.IntMake;
                        int intModel = cls_comm.IntModel; 
                        
						if(i == 0)//sucessfully inserted into memberCommunity table
						{
							if(cls_comm.IntSuccess == 1)
							{
								cls_comm.dbclose();
								cls_comm = null;
							}
							//Inserting all makes afer corssing check saved make			
							if(ddlMake.SelectedIndex > 0)
							{							
								clsCommunity cls_commMake = new clsCommunity();
								cls_commMake.IntCommunity = intlastCommID;
								cls_commMake.IntMake	  = Convert.ToInt32(ddlMake.SelectedValue); 								
								cls_commMake.CommunityMakeInsert();
								cls_commMake.dbclose();
								cls_commMake = null;
							}
							else
							{
								clsCommunity cls_commMake = new clsCommunity();
								cls_commMake.IntCommunity = intlastCommID;
								cls_commMake.IntMake	  = intMake; 								
								cls_commMake.CommunityMakeInsert();
								cls_commMake.dbclose();
								cls_commMake = null;
							}

							bool bval = false;
							if(lstModel.Items.Count > 0)
							{//inserting all models after crossing check saved model
								clsCommunity commModels = new clsCommunity();
								commModels.IntCommunity = intlastCommID;
								foreach(ListItem item in  lstModel.Items )
								{
									// The "Select..." entry was added with Insert(0, string), so
									// its value equals its text and is skipped here. Every other
									// selected model gets its own row under the same community id,
									// and bval records that at least one was written.
									if(item.Selected && item.Value != "Select...")
									{
										commModels.IntModel	     = Convert.ToInt32(item.Value); 
										commModels.CommunityModelInsert();										
										bval = true;
										commModels.dbclose();
									}
								}
								commModels = null;
							}

							if(!bval) //inserting default modelname if user has not selected any model
							{
								clsCommunity CommMake = new clsCommunity();
								CommMake.IntCommunity = intlastCommID;
								CommMake.IntModel	  = intModel; 								
								CommMake.CommunityModelInsert();										
								CommMake.dbclose();
								CommMake = null;
							}
						}
						cls_comm = null;
					}

					// The business record is written whatever happened to the community insert,
					// whenever the business option has value 1.
					if(Convert.ToInt32(rblBusiness.SelectedValue)==1)
					{
						clsMemberBusiness cls_busi = new clsMemberBusiness();
						cls_busi.BCater			 = true;
						cls_busi.IntMemberId	 = Convert.ToInt32(Session["regMid"].ToString());
						cls_busi.VcCompanyName	 = txtBCompany.Text;
                        // The business category id is set only when an entry past "Select..." is
                        // chosen.
                        if (ddlBCategory.SelectedIndex > 0) 
							cls_busi.IntBusinessId=Convert.ToInt32(ddlBCategory.SelectedValue);
						cls_busi.VcPhone		 = txtBPhone.Text;
						cls_busi.VcFax			 = txtBFax.Text;
						cls_busi.VcURL			 = txtBURL.Text;
						cls_busi.VcBEmail		 = txtBEmail.Text;
						cls_busi.VcSAddress		 = txtBStreet1.Text;
						cls_busi.VcSAddress2	 = txtBStreet2.Text;
						cls_busi.VcCity			 = txtBCity.Text;
						// txtBState is visible only after a country outside the two state-list
						// values was chosen, so its text is stored. Otherwise the selected
						// dropdown item's text, not its id, is stored.
						if(txtBState.Visible)
							cls_busi.VcState =txtBState.Text ;
						else
							cls_busi.VcState     = ddlBState.SelectedItem.Text ;
						cls_busi.VcZip			 = txtBZip.Text;
						cls_busi.IntCountry		 = Convert.ToInt32(ddlBCountry.SelectedValue);
						cls_busi.VcAboutUs		 = parsetext(txtBAboutus.Text,false);
						if(imgBName.Length > 0)
							cls_busi.VcImage = imgBName ;
						else
							cls_busi.VcImage = "";
						cls_busi.VcMiniSiteName	=  "";
						int i = cls_busi.MemberBusinessInsert();
						cls_busi.dbclose();
						cls_busi = null;
					}
					// Response.Redirect ends the response, so at most one redirect happens. With
					// no type value or any other value, the page is shown again.
					if(Request.QueryString["type"]!= null)
					{
                        if (Request.QueryString["type"] == "member")
                            Response.Redirect("members.aspx?status=sma&nav=UML");
						if(Request.QueryString["type"]== "dealer")
							Response.Redirect("dealers.aspx?status=sma&nav=UDL");					
					}
				}
			}
		}
		
		/// <summary>
		/// Saves the community photo under the given folder and returns the name of its cropped
		/// copy, or "" after putting the reason in photoErr1. The checks run in order: non-empty
		/// name, non-empty content, non-empty folder, size of at most 1048576 bytes (1 MiB), then
		/// extension. The lowercased extension is compared exactly with each comma-separated
		/// AllowedImages entry, so entries must include the dot and match without spaces, as in
		/// ".jpg".
		/// </summary>
		public string uploadFile1(String fileName, String folderName)
		{
			if (fileName == "") 
			{
				photoErr1 = "Invalid filename supplied";
				return "";
			}
			if (commPhoto.PostedFile.ContentLength == 0) 
			{
				photoErr1 = "Invalid file content";
				return "";
			}
			// Drops any folder part of the posted name, so only the last segment, such as
			// "car.png", is used.
			fileName = Path.GetFileName(fileName);
			if (folderName == "") 
			{
				photoErr1 = "Path not found";
				return "";
			}
			try 
			{
				if (commPhoto.PostedFile.ContentLength <= 1048576)
				{
					String sExt = Path.GetExtension(fileName).ToLower(); 
					String allowableatch = ConfigurationSettings.AppSettings["AllowedImages"]; 
					char[] del = {','}; 
					bool val = false;

					for(int i=0; i<allowableatch.Split(del).Length;i++)//to read types from config file
					{             
						if(sExt == allowableatch.Split(del)[i].ToString()) 
							val = true;            
					}

					if(val)
					{				
						// The current minute is prefixed to the name, with a count added while a file
						// of that name exists. At minute 7, "car.png" is saved as "7car.png" (or
						// "7_1car.png") and cropped to "7car_imgcrop.png".
						DateTime d = System.DateTime.Now;
						string m = d.Minute.ToString();
						for(int intCopy = 1; File.Exists(Server.MapPath(folderName) + "\\" + m + fileName); intCopy++)
							m = d.Minute.ToString() + "_" + intCopy.ToString();
						string sImage = m + fileName;
						commPhoto.PostedFile.SaveAs(Server.MapPath(folderName) + "\\"+sImage);
					
						// The cropped copy takes the same prefix with _imgcrop before the
						// extension, and it is encoded as JPEG whatever that extension says. Its
						// name, not the uploaded file's name, is what the method returns.
						string sCrop = m + Path.GetFileNameWithoutExtension(fileName) + "_imgcrop" + Path.GetExtension(fileName);
						try
						{
							System.Drawing.Image imgNew = null;
							System.Drawing.Image img = System.Drawing.Image.FromFile(Server.MapPath(folderName) + "/" + sImage);
							imgNew = clsGeneral.CropCenter(img);
							imgNew.Save(Server.MapPath(folderName) + "/" + sCrop, System.Drawing.Imaging.ImageFormat.Jpeg);
							sImage = sCrop;
							imgNew.Dispose();
						}
						catch(Exception s)
						{
							photoErr1 = s.Message + "Permission to upload file denied"; 
							return "";
						}
						return sImage;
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
			catch (UnauthorizedAccessException unEx) 
			{
				photoErr1 = unEx.Message + "Permission to upload file denied";
				return "";
			}
		}

		/// <summary>
		/// Applies the same checks, naming and cropping as uploadFile1 to busiPhoto, writing errors
		/// to photoErr2; uploadallfiles calls it with the BusinessPath folder.
		/// </summary>
		public string uploadFile2(String fileName, String folderName)
		{
			if (fileName == "") 
			{
				photoErr2 = "Invalid filename supplied";
				return "";
			}
			if (busiPhoto.PostedFile.ContentLength == 0) 
			{
				photoErr2 = "Invalid file content";
				return "";
			}
			fileName = Path.GetFileName(fileName);
			if (folderName == "") 
			{
				photoErr2 = "Path not found";
				return "";
			}
			try 
			{
				if (busiPhoto.PostedFile.ContentLength <= 1048576)
				{
					String sExt = Path.GetExtension(fileName).ToLower(); 
					String allowableatch = ConfigurationSettings.AppSettings["AllowedImages"]; 
					char[] del = {','}; 
					bool val = false;

					for(int i=0; i<allowableatch.Split(del).Length;i++)//to read types from config file
					{             
						if(sExt == allowableatch.Split(del)[i].ToString()) 
							val = true;            
					}

					if(val)
					{				
						DateTime d = System.DateTime.Now;
						string m = d.Minute.ToString();
						for(int intCopy = 1; File.Exists(Server.MapPath(folderName) + "\\" + m + fileName); intCopy++)
							m = d.Minute.ToString() + "_" + intCopy.ToString();
						string sImage = m + fileName;
						busiPhoto.PostedFile.SaveAs(Server.MapPath(folderName) + "\\"+sImage);
                        
						string sCrop = m + Path.GetFileNameWithoutExtension(fileName) + "_imgcrop" + Path.GetExtension(fileName);
						try
						{
							System.Drawing.Image imgNew = null ;
							System.Drawing.Image img = System.Drawing.Image.FromFile(Server.MapPath(folderName) + "/" + sImage);
							imgNew = clsGeneral.CropCenter(img);
							imgNew.Save(Server.MapPath(folderName) + "/" + sCrop, System.Drawing.Imaging.ImageFormat.Jpeg);
							sImage = sCrop ;
							imgNew.Dispose();
						}
						catch(Exception s)
						{
							photoErr2 = s.Message + "Permission to upload file denied"; 
							return "";
						}	
							return sImage;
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
			catch (UnauthorizedAccessException unEx) 
			{
				photoErr2 = unEx.Message + "Permission to upload file denied";
				return "";
			}
		}

		/// <summary>
		/// Turns all eleven business validators on when the option value is 1 and off otherwise, so
		/// Page.IsValid ignores the business fields when no business profile is wanted.
		/// rqlBStatetxt is not among them.
		/// </summary>
		private void rblBusiness_SelectedIndexChanged(object sender, System.EventArgs e)
		{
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
				rqlBZip.Enabled = false;	
				regZip.Enabled = false;	
				rqlBAboutus.Enabled = false;	
			}
		}

		//Upload all the files dynamically.
		private void uploadallfiles()
		{
			// A posted file is uploaded now, and its result, "" on failure, replaces the stored
			// name. With no file in this postback the earlier name comes back from ViewState, so a
			// photo saved on one postback is still there when the form is finally submitted.
			if(commPhoto.PostedFile.FileName.ToString().Length > 0)
			{
				strFilename1 = commPhoto.PostedFile.FileName.ToString();			
				ViewState["FileName1"] = strFilename1;
				if(strFilename1 != "")
				{
					imgCName =  uploadFile1(strFilename1,"../"+ ConfigurationSettings.AppSettings["CommunityPath"]);
					ViewState["imgCName"] = imgCName;
				}
			}
			else
			{
				strFilename1 = ViewState["FileName1"].ToString();
				imgCName = ViewState["imgCName"].ToString();
			}
		


			if(busiPhoto.PostedFile.FileName.ToString().Length > 0)
			{
				strFilename2 = busiPhoto.PostedFile.FileName.ToString();			
				
				if(strFilename2 != "")
				{
					imgBName = uploadFile2(strFilename2,"../"+ ConfigurationSettings.AppSettings["BusinessPath"]);
					ViewState["imgBName"] = imgBName;
				}
			}
			else
			{
				strFilename2 = ViewState["FileName2"].ToString();
				imgBName = ViewState["imgBName"].ToString();
			}
		}

		/// <summary>
		/// Requires a category only when the community option value is 1, and clears any earlier
		/// message either way.
		/// </summary>
		private void rblDProfile_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(Convert.ToInt32(rblDProfile.SelectedValue) == 1)
			{
				rqlCategory.Enabled = true;
				lblMessage.Text = "";
			}
			else
			{
				rqlCategory.Enabled = false;
				lblMessage.Text = "";
			}
		}
	}
}
