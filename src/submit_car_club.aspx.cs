/*
 * Serves a form for submitting a car club: on first load it fills the affiliate, year, make,
 * country and state lists from the data classes, and on each postback it first saves any posted
 * club photo. Dropdown handlers adjust dependent controls, such as the model list for a chosen
 * make, or a state dropdown versus a free-text state box. The submit button picks one of two
 * inserts: a make chosen from the list stores make and model ids, while the placeholder make
 * requires typed make and model text. Both inserts take the photo name from the FName field, draw
 * a referral code, save the club and redirect to a thank-you page.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.IO;
using System.Text;

namespace Classic
{
	/// <summary>
	/// Summary description for submit_car_club.
	/// </summary>
	public class submit_car_club : System.Web.UI.Page
	{
		/// <summary>
		/// Protected control fields are bound by ASP.NET to the controls with the same IDs in the
		/// page markup.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList drpAffiliate;
		protected System.Web.UI.WebControls.DropDownList drpClubType;
		protected System.Web.UI.WebControls.DropDownList drpCountry;
		protected System.Web.UI.WebControls.DropDownList drpFound;
		protected System.Web.UI.WebControls.DropDownList drpMake;
		protected System.Web.UI.WebControls.DropDownList drpNewsLetter;
		protected System.Web.UI.WebControls.DropDownList drpState;
		protected System.Web.UI.WebControls.DropDownList drpYears1;
		protected System.Web.UI.WebControls.DropDownList drpYears2;
		protected System.Web.UI.HtmlControls.HtmlInputFile fileUpload;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidCommPhoto;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.WebControls.Label lblcommPhoto;
		protected System.Web.UI.HtmlControls.HtmlGenericControl lblLocalClub;
		protected System.Web.UI.WebControls.Label lblMsg;
		protected System.Web.UI.WebControls.ListBox lsbCategories;
		protected System.Web.UI.WebControls.ListBox lsbModels;
		/// <summary>
		/// RedrpState is retargeted at runtime between drpState and txtState by
		/// drpCountry_SelectedIndexChanged.
		/// </summary>
		protected System.Web.UI.WebControls.RequiredFieldValidator RedrpAffliate;
		protected System.Web.UI.WebControls.RequiredFieldValidator RedrpClubType;
		protected System.Web.UI.WebControls.RequiredFieldValidator RedrpCountry;
		protected System.Web.UI.WebControls.RequiredFieldValidator RedrpFound;
		protected System.Web.UI.WebControls.RequiredFieldValidator RedrpNewsLetter;
		protected System.Web.UI.WebControls.RequiredFieldValidator RedrpState;
		protected System.Web.UI.WebControls.RequiredFieldValidator RetxtAbout;
		protected System.Web.UI.WebControls.RequiredFieldValidator RetxtAddress1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RetxtCFirstName;
		protected System.Web.UI.WebControls.RequiredFieldValidator RetxtCity;
		protected System.Web.UI.WebControls.RequiredFieldValidator RetxtClubName;
		protected System.Web.UI.WebControls.RequiredFieldValidator RetxtDues;
		protected System.Web.UI.WebControls.RequiredFieldValidator RetxtEmail;
		protected System.Web.UI.WebControls.RequiredFieldValidator RetxtLastName;
		protected System.Web.UI.WebControls.RequiredFieldValidator RetxtNoMembers;
		protected System.Web.UI.WebControls.RequiredFieldValidator RetxtPhone;
		protected System.Web.UI.WebControls.RequiredFieldValidator RetxtRestrictions;
		protected System.Web.UI.WebControls.RequiredFieldValidator RetxtWebsite;
		protected System.Web.UI.WebControls.RequiredFieldValidator RetxtZipCode;
		protected System.Web.UI.WebControls.RegularExpressionValidator RgtxtCEmail;
		protected System.Web.UI.WebControls.RegularExpressionValidator RgtxtZipCode;
		/// <summary>
		/// Client-side name of the last posted photo, restored from ViewState["FileName1"] on
		/// postbacks with no new file.
		/// </summary>
		public string strFilename1;
		protected System.Web.UI.WebControls.TextBox txtAbout;
		protected System.Web.UI.WebControls.TextBox txtAddress1;
		protected System.Web.UI.WebControls.TextBox txtAddress2;
		protected System.Web.UI.WebControls.TextBox txtAffiliate;
		protected System.Web.UI.WebControls.TextBox txtCEmail;
		protected System.Web.UI.WebControls.TextBox txtCFirstName;
		protected System.Web.UI.WebControls.TextBox txtCity;
		protected System.Web.UI.WebControls.TextBox txtCLastName;
		protected System.Web.UI.WebControls.TextBox txtClubName;
		protected System.Web.UI.WebControls.TextBox txtDues;
		protected System.Web.UI.WebControls.TextBox txtFax;
		protected System.Web.UI.WebControls.TextBox txtMake;
		protected System.Web.UI.WebControls.TextBox txtModel;
		protected System.Web.UI.WebControls.TextBox txtNoMembers;
		protected System.Web.UI.WebControls.TextBox txtPhone;
		protected System.Web.UI.WebControls.TextBox txtRestrictions;
		protected System.Web.UI.WebControls.TextBox txtState;
		protected System.Web.UI.WebControls.TextBox txtWebsite;
		protected System.Web.UI.WebControls.TextBox txtZipCode;
		protected System.Web.UI.WebControls.ValidationSummary valSubmitClub;

		/// <summary>
		/// The selected value is parsed as a Boolean by the inserts; "true" disables the affiliate
		/// list, and any other value re-enables it and reloads it from the database.
		/// </summary>
		private void drpClubType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.drpClubType.SelectedValue== "true")
			{
				this.lblLocalClub.Visible = true;
				this.drpAffiliate.Enabled = false;
				
			}
			else
			{
				this.lblLocalClub.Visible = true;
				this.drpAffiliate.Enabled = true;
				GetAffiliates();
				
			}

		}

		/// <summary>
		/// Only the display texts "USA" and "Canada" get a state dropdown; other countries get a
		/// free-text box. Both inserts read the state from whichever control is visible, so
		/// visibility and the validator target must change together.
		/// </summary>
		private void drpCountry_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			lblMsg.Text = "";
			if(this.drpCountry.SelectedIndex == 0)
				lblMsg.Text = "Select A Country";
			else if(this.drpCountry.SelectedItem.Text == "USA" || this.drpCountry.SelectedItem.Text =="Canada")
			{
				this.drpState.Visible = true;
				this.txtState.Visible = false;
				this.RedrpState.ControlToValidate = "drpState";
				// Reloads states for the newly chosen country, because GetStates reads
				// drpCountry's current selection.
				GetStates();
			}
			else
			{
				this.drpState.Visible = false;
				this.txtState.Visible = true;
				this.RedrpState.ControlToValidate = "txtState";
			}
		
		}

		/// <summary>
		/// Rebinds the model list for the chosen make; choosing the placeholder at index 0 resets
		/// the list to the single "All Models" entry.
		/// </summary>
		private void drpMake_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			lblMsg.Text = "";
			if(drpMake.SelectedIndex == 0)
			{
				this.lblMsg.Text = "Select A Make";
				lsbModels.Items.Clear();
				// "All Models" carries the value "Select...", which is never parsed as a model id
				// because InsertClubListed skips models when index 0 is selected.
				this.lsbModels.Items.Insert(0,new ListItem("All Models","Select..."));
				lsbModels.SelectedIndex = 0;
				return;
			}

			clsModel Model = new clsModel();
			// The make's value is an intMake id from GetMakes; the placeholder's empty value never
			// reaches here because index 0 returns above.
			Model.IntMake = int.Parse(drpMake.SelectedItem.Value.ToString());
			SqlDataReader	drModel = Model.ModelGet();
			if(drModel.HasRows)
			{
				lsbModels.DataSource = drModel;
				lsbModels.DataTextField = "vcModel";
				lsbModels.DataValueField = "intModel"; 
				lsbModels.DataBind();
				// Any "All Models" row the query returns is moved to the top so it lines up with
				// the reset case.
				ListItem liCity = lsbModels.Items.FindByText("All Models");
				lsbModels.Items.Remove(liCity);
				lsbModels.Items.Insert(0,new ListItem("All Models","Select..."));
			}
			else
				lblMsg.Text = Model.VcErrorMsg;
			Model.dbclose();
			Model = null;

		}

		/// <summary>
		/// Binds affiliate clubs and puts a "Select Affliation" entry with value "0" at the top;
		/// the inserts treat "0" as no affiliate chosen.
		/// </summary>
		public void GetAffiliates()
		{
			lblMsg.Text = "";
			clsClubCategory Club = new clsClubCategory();
			SqlDataReader drClub = Club.AffiliateSelectAll();
			if(drClub.HasRows)
			{
				drpAffiliate.DataSource = drClub;
				drpAffiliate.DataTextField = "vcClub";
				drpAffiliate.DataValueField = "intClub";
				drpAffiliate.DataBind();
				drpAffiliate.Items.Insert(0,new ListItem("Select Affliation","0"));
			}
			else
			{
				drpAffiliate.Items.Insert(0,new ListItem("Select Affliation","0"));
				lblMsg.Text = Club.VcErrorMsg;
			}
			Club.dbclose();
			Club = null;
		}


		/// <summary>
		/// Categories are requested with IntType 1, and the placeholder has an empty value.
		/// </summary>
		public void GetCategories()
		{
			lblMsg.Text = "";
			clsCategory Categoory = new clsCategory();
			Categoory.IntType = 1;
			SqlDataReader drCategory = Categoory.CategorySelectAll();
			if(drCategory.HasRows)
			{
				lsbCategories.DataSource = drCategory;
				lsbCategories.DataTextField = "vcCategory";
				lsbCategories.DataValueField = "intCategoryID";
				lsbCategories.DataBind();
				lsbCategories.Items.Insert(0,new ListItem("Select Category(s)",""));
			}
			else
				lblMsg.Text = Categoory.VcErrorMsg;
			Categoory.dbclose();
			Categoory = null;
		
		}


		/// <summary>
		/// Binds countries with a "Select Country" placeholder at index 0, so every data row is
		/// shifted one position down.
		/// </summary>
		public void GetCountries()
		{

			clsGeneral General = new clsGeneral();
			this.drpCountry.DataSource = General.CountrySelectAll();
			this.drpCountry.DataValueField = "intCountry";
			this.drpCountry.DataTextField = "CName";
			this.drpCountry.DataBind();
			this.drpCountry.Items.Insert(0,new ListItem("Select Country",""));
			General.dbclose();
			General = null;
			// Preselects by position rather than by value, so the chosen country depends on the
			// row order CountrySelectAll returns.
			this.drpCountry.SelectedIndex = 233;
		}
		/// <summary>
		/// Binds makes with "Select Make" at index 0 and moves the "All Makes" row to index 1. The
		/// model list is seeded with "All Models" whether or not makes were found.
		/// </summary>
		public void GetMakes()
		{
			clsMake Make = new clsMake();
			SqlDataReader drMake = Make.MakeSelectAll();
			if(drMake.HasRows)
			{
				drpMake.DataSource = drMake;
				drpMake.DataTextField = "vcMake";
				drpMake.DataValueField = "intMake";
				drpMake.DataBind();
				drpMake.Items.Insert(0,new ListItem("Select Make",""));
				ListItem liZipCode = drpMake.Items.FindByText("All Makes");
				drpMake.Items.Remove(liZipCode);
				drpMake.Items.Insert(1,liZipCode);
			}
			else
			{
				lblMsg.Text = Make.VcErrorMsg;
			}
			this.lsbModels.Items.Insert(0,new ListItem("All Models","Select..."));
			lsbModels.SelectedIndex = 0;
			Make.dbclose();
			Make = null;

		}

		/// <summary>
		/// Binds states for the selected country, passing its value (the intCountry column) as
		/// VcCountryname, and adds an empty-valued placeholder.
		/// </summary>
		public void GetStates()
		{
			clsGeneral General = new clsGeneral();
			General.VcCountryname = this.drpCountry.SelectedItem.Value;
			this.drpState.DataSource = General.StateGet();
			this.drpState.DataTextField = "vcStateName";
			this.drpState.DataValueField = "intStateID";
			this.drpState.DataBind();
			this.drpState.Items.Insert(0,new ListItem("Select State",""));
			General.dbclose();
			General = null;

		}


		/// <summary>
		/// Make index 0 is the "Select Make" placeholder, which means the make is not listed and
		/// must be typed. Any other index, including "All Makes" at 1, takes the listed path. A
		/// posted file only selects the Details variant.
		/// </summary>
		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			lblMsg.Text = "";

			if(drpMake.SelectedIndex == 0)
			{
				if(txtMake.Text.Trim() != "")
				{
					if(txtModel.Text.Trim() != "")
					{
						if(fileUpload.Value == "")
						{
							InsertClubNotListed();
						}
						else
						{
							// The affiliate value is parsed in both branches; at index 0 it is the
							// placeholder's "0".
							if(drpAffiliate.SelectedIndex != 0)
								InsertClubDetailsNotListed(drpAffiliate.SelectedItem.Text.ToString(), Int32.Parse(drpAffiliate.SelectedItem.Value));
							else
								InsertClubDetailsNotListed("", Int32.Parse(drpAffiliate.SelectedItem.Value));
						}
					}
					else
						lblMsg.Text = "Please select or enter Model";
				}
				else
					lblMsg.Text = "Please select or enter Make";
			}
			else
			{
				if(fileUpload.Value == "")
				{
					InsertClubListed();
				}
				else
				{
					if(drpAffiliate.SelectedIndex != 0)
						InsertClubDetailsListed(drpAffiliate.SelectedItem.Text.ToString(), Int32.Parse(drpAffiliate.SelectedItem.Value));
					else
						InsertClubDetailsListed("", Int32.Parse(drpAffiliate.SelectedItem.Value));
				}
			}
	
		}

		/// <summary>
		/// Runs the same insert as the no-file path; the image name was already stored in FName
		/// while the page loaded.
		/// </summary>
		public void InsertClubDetailsListed(string Affliate, int intAffliateID)
		{
			string path = fileUpload.PostedFile.FileName.ToString();
			InsertClubListed();
		}

		public void InsertClubDetailsNotListed(string Affliate, int intAffliateID)
		{
			InsertClubNotListed();	// the photo was saved at page load, as for a listed make
		}

		/// <summary>
		/// Copies the form into a clsClubCategory, saves the club, links it to the chosen make id,
		/// then links each selected model.
		/// </summary>
		public void InsertClubListed()
		{
			clsClubCategory Club = new clsClubCategory();
			Club.VcClub = txtClubName.Text;
			Club.DtFound = drpFound.SelectedItem.Text;
			Club.BType = Boolean.Parse(drpClubType.SelectedValue);

			// for Ckecking local or National
			if(Club.BType == false)
			{
				if(drpAffiliate.SelectedItem.Value.Trim() != "0")
				{
					Club.IntClubAffliateId = Int32.Parse(drpAffiliate.SelectedItem.Value);
					Club.VcAffliation = drpAffiliate.SelectedItem.Text;
				}
				else
				{
					Club.IntClubAffliateId = 0;
					Club.VcAffliation = txtAffiliate.Text;
				}
			}
			else
			{
				Club.IntClubAffliateId = 0;
				Club.VcAffliation = txtAffiliate.Text;
			}
			Club.DtFDate = drpYears1.SelectedItem.Text;
			Club.DtTDate = drpYears2.SelectedItem.Text;
			Club.VcNoMember = txtNoMembers.Text;
			Club.VcRestriction = txtRestrictions.Text;
			Club.IntNewsLetter = int.Parse(drpNewsLetter.SelectedItem.Value);
			Club.VcDues = txtDues.Text;
			Club.VcAbout = parsetext(txtAbout.Text, false);
			// FName was set this request by uploadallfile or uploadFile1 during Page_Load, so it
			// is empty when no photo was ever uploaded.
			Club.VcImage = FName;
			Club.VcFirstName = txtCFirstName.Text;
			Club.VcLastName = txtCLastName.Text;
			Club.VcEmail = txtCEmail.Text;
			Club.VcStreet1 = txtAddress1.Text;
			Club.VcStreet2 = txtAddress2.Text;
			Club.VcCity = txtCity.Text;
			// Reads the state from whichever control drpCountry_SelectedIndexChanged left visible.
			if(drpState.Visible == true)
				Club.VcState = drpState.SelectedItem.Text;
			else
				Club.VcState = txtState.Text;
			Club.IntCountry = int.Parse(drpCountry.SelectedItem.Value);
			Club.VcZip = txtZipCode.Text;
			Club.VcWebsite = txtWebsite.Text;
			Club.VcPhone = txtPhone.Text;
			Club.VcFax = txtFax.Text;

			bool _flag = false;
			// Keeps drawing codes of three capital letters and four digits, for example "QXB4821",
			// until GetReferralCode returns 0 and IntSuccess is 0.
			while (_flag == false)
			{
				string RefCode = RandomString(3, false) + RandomNumber(1000, 9999);
				Club.VcReferralCode = RefCode;
				if(Club.GetReferralCode()==0 && Club.IntSuccess == 0)
				{
					_flag = true;
					break;
				}
			}
			// A return of 0 means success here; the new club's id is then read from Club.IntClub.
			int i = Club.SubmitNewClub();
			if(i==0)
			{
				intClub = Club.IntClub;
				clsClubCategory cls = new clsClubCategory();
				cls.IntClub = intClub;
				cls.IntMake = int.Parse(this.drpMake.SelectedItem.Value);

				int intReturn = cls.SubmitClubMake();
				if(intReturn == 0)
				{
					clsClubCategory cls1 = new clsClubCategory();
					cls1.IntClub = intClub;
					int i1;

					foreach(ListItem item in lsbModels.Items)
					{
						// SelectedIndex is the lowest selected index, so when "All Models" at
						// index 0 is among the selections, no model rows are submitted.
						if((lsbModels.SelectedIndex != 0) && item.Selected)
						{
							cls1.IntModel = int.Parse(item.Value);
							i1 = cls1.SubmitClubModels();

						}
					}
					cls1.dbclose();
					cls1 = null;
					cls.dbclose();
					Club.dbclose();
					// Response.Redirect ends the request, so the connections closed just above are
					// the only ones closed on this path.
					Response.Redirect("thankyou.aspx?type=submitclub");
				}
				else
					lblMsg.Text = cls.VcErrorMsg;
				
				
				cls.dbclose();
				cls = null;

			}
			else
				lblMsg.Text = Club.VcErrorMsg;

			Club.dbclose();
			Club = null;

		
		}

		
		/// <summary>
		/// Same steps as InsertClubListed, but the make and model are sent as trimmed text through
		/// SubmitClubMakeandModelNotListedAdd instead of ids.
		/// </summary>
		public void InsertClubNotListed()
		{
			clsClubCategory Club = new clsClubCategory();
			Club.VcClub = txtClubName.Text;
			Club.DtFound = drpFound.SelectedItem.Text;
			Club.BType = Boolean.Parse(drpClubType.SelectedValue);

			// for Ckecking local or National
			if(Club.BType == false)
			{
				if(drpAffiliate.SelectedItem.Value.Trim() != "0")
				{
					Club.IntClubAffliateId = Int32.Parse(drpAffiliate.SelectedItem.Value);
					Club.VcAffliation = drpAffiliate.SelectedItem.Text;
				}
				else
				{
					Club.IntClubAffliateId = 0;
					Club.VcAffliation = txtAffiliate.Text;
				}
			}
			else
			{
				Club.IntClubAffliateId = 0;
				Club.VcAffliation = txtAffiliate.Text;
			}
			Club.DtFDate = drpYears1.SelectedItem.Text;
			Club.DtTDate = drpYears2.SelectedItem.Text;
			Club.VcNoMember = txtNoMembers.Text;
			Club.VcRestriction = txtRestrictions.Text;
			Club.IntNewsLetter = int.Parse(drpNewsLetter.SelectedItem.Value);
			Club.VcDues = txtDues.Text;
			Club.VcAbout = parsetext(txtAbout.Text, false);
			Club.VcImage = FName;
			Club.VcFirstName = txtCFirstName.Text;
			Club.VcLastName = txtCLastName.Text;
			Club.VcEmail = txtCEmail.Text;
			Club.VcStreet1 = txtAddress1.Text;
			Club.VcStreet2 = txtAddress2.Text;
			Club.VcCity = txtCity.Text;
			if(drpState.Visible == true)
				Club.VcState = drpState.SelectedItem.Text;
			else
				Club.VcState = txtState.Text;
			Club.IntCountry = int.Parse(drpCountry.SelectedItem.Value);
			Club.VcZip = txtZipCode.Text;
			Club.VcWebsite = txtWebsite.Text;
			Club.VcPhone = txtPhone.Text;
			Club.VcFax = txtFax.Text;

			bool _flag = false;
            while (_flag == false)
            {
                string RefCode = RandomString(3, false) + RandomNumber(1000, 9999);
                Club.VcReferralCode = RefCode;
                if (Club.GetReferralCode() == 0 && Club.IntSuccess == 0)
                {
                    _flag = true;
                    break;
                }
            }
            int i = Club.SubmitNewClub();
			if(i==0)
			{
				intClub = Club.IntClub;
				clsClubCategory cls = new clsClubCategory();
				cls.IntClub = intClub;
				cls.VcMake = txtMake.Text.Trim();
				cls.VcModel = txtModel.Text.Trim();

				int intReturn = cls.SubmitClubMakeandModelNotListedAdd();
				cls.dbclose();
				if(intReturn == 0)
				{
					Club.dbclose();
					Response.Redirect("thankyou.aspx?type=submitclub");				
				}
				else
					lblMsg.Text = Club.VcErrorMsg;
				
				
			}
			else
				lblMsg.Text = Club.VcErrorMsg;

			Club.dbclose();
			Club = null;

		
		}



		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent attaches the handlers, including Page_Load, before base.OnInit, so
		/// they are in place before Load fires.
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
			this.drpClubType.SelectedIndexChanged += new System.EventHandler(this.drpClubType_SelectedIndexChanged);
			this.drpMake.SelectedIndexChanged += new System.EventHandler(this.drpMake_SelectedIndexChanged);
			this.drpCountry.SelectedIndexChanged += new System.EventHandler(this.drpCountry_SelectedIndexChanged);
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Load runs before control events such as ibtnSubmit_Click, so the photo is saved and
		/// FName set before either insert reads it.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if(!Page.IsPostBack)
			{
				GetAffiliates();
				PopulateYears();
				PopulateFoundYears();
				GetMakes();
				GetCountries();
				// Must follow GetCountries, since it loads states for the preselected country.
				GetStates();
				// Seeds both keys with "" so the ToString calls on later postbacks never see null.
				ViewState["FileName1"] = "";
				ViewState["imgCName"] = "";
			}
			else
			{
				// Runs on every postback, including dropdown changes, so a file chosen before any
				// postback is saved at that moment.
				uploadallfile();
				hidCommPhoto.Value = fileUpload.Value;
				// imgCName is empty when no upload succeeded, so the view link appears only after
				// a saved photo.
				if(ViewState["imgCName"].ToString().Length > 0)
					lblcommPhoto.Text = "Your Club Photo has been succesfully uploaded." +
                        " <a href='#' onclick=\"Javascript:window.open('adminviewimage.aspx?imagecl=" + Server.UrlEncode(ViewState["imgCName"].ToString()) + "','window','toolbar=0,statusbar=0,scrollbars=1,resizable=1,location=0,menubar=0,width=900,height=600,top=50,left=50')\">Click here</a> to view.";
			}
		}

		/// <summary>
		/// HTML-encodes free text for display. Each double space becomes one &amp;nbsp;, then (when
		/// allow is false) &lt;, &gt; and " are escaped, and every line, including the last, gets
		/// "&lt;br&gt;" appended. For example, "a  b\nc" becomes
		/// "a&amp;nbsp;b&lt;br&gt;c&lt;br&gt;", and an empty string yields "".
		/// </summary>
		public static string parsetext(string text, bool allow) 
		{
			StringBuilder sb = new StringBuilder(text);
			sb.Replace("  ", "&nbsp;");
			if (!allow) 
			{
				sb.Replace("<", "&lt;");
				sb.Replace(">", "&gt;");
				sb.Replace("\"", "&quot;");
			}
			StringReader tr = new StringReader(sb.ToString());
			StringWriter tw = new StringWriter();
			while (tr.Peek() > -1)
				tw.Write(tr.ReadLine() + "<br>");
			return tw.GetStringBuilder().ToString();
		}

		/// <summary>
		/// Founding years run from 1900 up to the current year, after an empty-valued "Select
		/// Founded" placeholder.
		/// </summary>
		public void PopulateFoundYears() 
		{
			for (int i=1900;i<=System.DateTime.Now.Year;i++) 
			{
				drpFound.Items.Add(i.ToString());
			}
			drpFound.Items.Insert(0, new ListItem("Select Founded", ""));
		}
		/// <summary>
		/// Without a placeholder, drpYears1 defaults to 1900 and the descending drpYears2 defaults
		/// to the current year.
		/// </summary>
		public void PopulateYears() 
		{
			int i = 1900;
			for (;i<=System.DateTime.Now.Year;i++) 
			{
				drpYears1.Items.Add(i.ToString());
			}
			for (int j = DateTime.Now.Year; j>=1900; j--) 
			{
				drpYears2.Items.Add(j.ToString());
			}
		}

		/// <summary>
		/// Random.Next excludes max, so (1000, 9999) gives 1000 through 9998, which is always four
		/// digits.
		/// </summary>
		private string RandomNumber(int min, int max)
		{
			System.Random random = new System.Random();
			return random.Next(min, max).ToString();
		}

		private string RandomString(int size, bool lowerCase)
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			System.Random random = new Random();
			for(int i =0; i<size; i++)
			{
				// 26 times NextDouble lies in [0, 26), and adding 65 then flooring gives 65 to 90,
				// the ASCII codes 'A' to 'Z'.
				char ch = Convert.ToChar(Convert.ToInt32(Math.Floor(26*random.NextDouble() + 65)));
				builder.Append(ch);
			}

			if(lowerCase)     
				return builder.ToString().ToLower();
			return builder.ToString();
			
		}


		/// <summary>
		/// A new file is saved and its names are kept in ViewState. With no new file, the earlier
		/// names come back from ViewState and FName is reset to the saved image name, because
		/// fields do not survive between requests.
		/// </summary>
		private void uploadallfile()
		{
			//	upload file1
			if(fileUpload.PostedFile.FileName.ToString().Length > 0)
			{
				this.strFilename1 = fileUpload.PostedFile.FileName.ToString();
				this.ViewState["FileName1"] = this.strFilename1;
				if (this.strFilename1 != "") 
				{
					// ClubPath from appSettings is a virtual folder that uploadFile1 resolves with
					// Server.MapPath. A failed upload returns "", which clears imgCName.
					this.imgCName = uploadFile1(strFilename1, System.Configuration.ConfigurationSettings.AppSettings["ClubPath"]);
					this.ViewState["imgCName"] = this.imgCName;
				}
			}
			else
			{
				this.strFilename1 = this.ViewState["FileName1"].ToString();
				this.imgCName = this.ViewState["imgCName"].ToString();
				this.FName = this.imgCName;
			}
			
		}
		
		
		// For Thumbnail Image 
		public string uploadFile1(string fileName, string folderName) 
		{
			// Checks run in order: empty name, zero-length content, empty folder, size of at most
			// 1,048,576 bytes, then extension. Each failure sets lblMsg and returns "".
			if (fileName == "") 
			{
				lblMsg.Text="Invalid filename supplied";
				return "";
			}
			else if(fileUpload.PostedFile.ContentLength == 0)
			{
				lblMsg.Text = "Invalid file content";
				return "";
			}
				
			// Strips any client-side directory, so only the bare file name is used on the server.
			fileName = System.IO.Path.GetFileName(fileName);
			if (folderName == "") 
			{
				lblMsg.Text="Path not found";
				return "";
			}
			try 
			{
				if(fileUpload.PostedFile.ContentLength <= 1048576) 
				{			
					// The lowercased extension, dot included, must equal one AllowedImages entry
					// exactly; entries are split on commas only, so ".jpg,.png" matches ".png" but
					// ".jpg, .png" does not.
					string strFileExtension = System.IO.Path.GetExtension(fileName).ToLower();
					string strAllowedImagesList = System.Configuration.ConfigurationSettings.AppSettings["AllowedImages"];
					char[] charImges = new char[]{','};
					bool fileExt = false;
					string[] arrAllowedImag = strAllowedImagesList.Split(charImges);	
					for(int n = 0; n < arrAllowedImag.Length; n++)
					{
						if(strFileExtension == arrAllowedImag[n].ToString())
							fileExt = true;
					}
					if (fileExt) 
					{
						// A name another club's image already has gets a count in front: "logo.png" is saved as "1_logo.png".
						string strName = fileName;
						for(int intCopy = 1; System.IO.File.Exists(Server.MapPath(folderName) + "\\" + fileName); intCopy++)
							fileName = intCopy.ToString() + "_" + strName;
						// The cropped copy keeps the numbered base name, so "1_logo.png" gives
						// "1_logo_imgcrop.png", though it is written in JPEG format whatever the
						// extension.
						string strCropFile = Path.GetFileNameWithoutExtension(fileName) + "_imgcrop" + Path.GetExtension(fileName);

						fileName = System.IO.Path.GetFileName(fileName);
						// FName holds the original saved name until cropping succeeds; if the crop
						// fails, it keeps that name while the method returns "".
						FName = fileName ;
						fileUpload.PostedFile.SaveAs(Server.MapPath(folderName) + "\\" + fileName);
						try 
						{

							System.Drawing.Image img;
							img = System.Drawing.Image.FromFile(Server.MapPath(folderName) + "/" + fileName);

							System.Drawing.Image imgS = null;

							imgS = clsGeneral.CropCenter(img);

							// For Crop Image
							imgS.Save(Server.MapPath(folderName) + "/" + strCropFile, System.Drawing.Imaging.ImageFormat.Jpeg);

							// The cropped file's name is what gets stored with the club and
							// returned to uploadallfile.
							FName = strCropFile;
							imgS.Dispose();
							img.Dispose();
						}
						catch (Exception newE) 
						{
							lblMsg.Text = newE.Message + "Permission to upload file denied";
							return "";
						}
						return FName;
					}
					else
					{
						lblMsg.Text = "Invalid file type";
						return "";
					}
			
				} 
				else 
				{
					lblMsg.Text="Unable to upload,file exceeds maximum limit";
					return "";
				}
			}
			catch (UnauthorizedAccessException eOpen) 
			{
				lblMsg.Text = eOpen.Message + "Permission to upload file denied" ;
				return "";
			}
		}

		/// <summary>
		/// Name of the saved cropped photo, mirrored in ViewState["imgCName"] for the view link and
		/// for later postbacks.
		/// </summary>
		public string imgCName = "";
        /// <summary>
        /// Image name that both inserts store as VcImage.
        /// </summary>
        string FName = "";
        /// <summary>
        /// Id of the newly saved club, used to link its make and models.
        /// </summary>
        int intClub = 0;

	}
}
