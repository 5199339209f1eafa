/*
 * Web Forms page that collects a new club submission, stores it, and can also store an uploaded
 * club image. On the first request, Page_Load fills the affiliate, year, make, country and state
 * lists. On later postbacks, change events on club type, country and make refill the controls that
 * depend on them. The submit handler picks one of four insert paths, depending on whether a listed
 * make is chosen and whether a file was posted. The upload paths run uploadFile first, which
 * leaves the saved image name in FName for the insert method to store. A successful insert
 * redirects to the club list, and failures are reported through lblMsg.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;


namespace Classic
{
	public class add_club : System.Web.UI.Page
	{
    	  protected System.Web.UI.WebControls.RegularExpressionValidator RgtxtCEmail;
	  protected System.Web.UI.WebControls.TextBox txtWebsite;
	  protected System.Web.UI.WebControls.TextBox txtFax;
	  protected System.Web.UI.WebControls.TextBox txtPhone;
	  protected System.Web.UI.WebControls.TextBox txtZipCode;
	  protected System.Web.UI.WebControls.TextBox txtCity;
	  protected System.Web.UI.WebControls.TextBox txtAddress1;
	  protected System.Web.UI.WebControls.TextBox txtAddress2;
	  protected System.Web.UI.WebControls.TextBox txtCFirstName;
	  protected System.Web.UI.WebControls.TextBox txtCLastName;
	  protected System.Web.UI.WebControls.TextBox txtCEmail;
	  protected System.Web.UI.WebControls.TextBox txtAbout;
	  protected System.Web.UI.WebControls.TextBox txtDues;
	  protected System.Web.UI.WebControls.TextBox txtRestrictions;
	  protected System.Web.UI.WebControls.TextBox txtNoMembers;
	  protected System.Web.UI.WebControls.DropDownList drpYears2;
	  protected System.Web.UI.WebControls.DropDownList drpYears1;
	  protected System.Web.UI.WebControls.TextBox txtAffiliate;
	  protected System.Web.UI.WebControls.DropDownList drpNewsLetter;
	  protected System.Web.UI.WebControls.DropDownList drpAffiliate;
	  protected System.Web.UI.WebControls.DropDownList drpClubType;
	  protected System.Web.UI.WebControls.DropDownList drpFound;
	  protected System.Web.UI.WebControls.TextBox txtClubName;
	  protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
	  protected System.Web.UI.WebControls.Label lblMsg;
	  protected System.Web.UI.HtmlControls.HtmlInputFile fileUpload;
	  protected System.Web.UI.WebControls.RequiredFieldValidator RedrpAffliate;
	  protected System.Web.UI.WebControls.RequiredFieldValidator RedrpClubType;
	  protected System.Web.UI.WebControls.RequiredFieldValidator RedrpFound;
	  protected System.Web.UI.WebControls.RequiredFieldValidator RetxtClubName;
	  protected System.Web.UI.WebControls.RequiredFieldValidator RetxtDues;
	  protected System.Web.UI.WebControls.RequiredFieldValidator RetxtRestrictions;
	  protected System.Web.UI.WebControls.RequiredFieldValidator RetxtNoMembers;
	  protected System.Web.UI.WebControls.RequiredFieldValidator RedrpNewsLetter;
	  protected System.Web.UI.WebControls.RequiredFieldValidator RetxtAbout;
	  protected System.Web.UI.WebControls.RequiredFieldValidator RetxtCFirstName;
	  protected System.Web.UI.WebControls.RequiredFieldValidator RetxtLastName;
	  protected System.Web.UI.WebControls.RequiredFieldValidator RetxtEmail;
	  protected System.Web.UI.WebControls.RequiredFieldValidator RetxtAddress1;
	  protected System.Web.UI.WebControls.RequiredFieldValidator RetxtCity;
	  protected System.Web.UI.WebControls.RequiredFieldValidator RedrpState;
	  protected System.Web.UI.WebControls.RequiredFieldValidator RedrpCountry;
	  protected System.Web.UI.WebControls.RequiredFieldValidator RetxtZipCode;
	  protected System.Web.UI.WebControls.RequiredFieldValidator RetxtPhone;
	  protected System.Web.UI.WebControls.RequiredFieldValidator RetxtWebsite;
	  protected System.Web.UI.WebControls.RegularExpressionValidator RgtxtZipCode;
	  protected System.Web.UI.WebControls.DropDownList drpCountry;
	  protected System.Web.UI.WebControls.DropDownList drpState;
	  /// <summary>
	  /// Free-text state box shown in place of drpState for countries other than USA and Canada;
	  /// RedrpState is pointed at whichever of the two is visible.
	  /// </summary>
	  protected System.Web.UI.WebControls.TextBox txtState;
	  protected System.Web.UI.WebControls.ValidationSummary valSubmitClub;
	  protected System.Web.UI.WebControls.DropDownList drpMake;
	  protected System.Web.UI.WebControls.TextBox txtMake;
	  protected System.Web.UI.WebControls.TextBox txtModel;
	  protected System.Web.UI.WebControls.ListBox lsbCategories;
	  protected System.Web.UI.WebControls.ListBox lsbModels;
	  protected System.Web.UI.WebControls.TextBox txtReferralCode;

		#region codeexplansion
					/// <summary>
					/// The insert methods read this list's value with bool.Parse, so its values
					/// must be boolean strings. Only the exact string "true" disables the affiliate
					/// list here; any other value re-enables it and rebinds it from the database.
					/// </summary>
					private void drpClubType_SelectedIndexChanged(object sender, System.EventArgs e)
		{

			if(drpClubType.SelectedValue=="true")
				drpAffiliate.Enabled=false;
			else
			{
				drpAffiliate.Enabled=true;
				GetAffiliates();
			}
			
		}

		/// <summary>
		/// Index 0 is the "Select Country" entry added by GetCountries. The state control is chosen
		/// by the country's display text, not its value.
		/// </summary>
		private void drpCountry_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			lblMsg.Text ="";
			
			if(drpCountry.SelectedIndex == 0)
				lblMsg.Text="Select A Country";
			else if (drpCountry.SelectedItem.Text=="USA" || 
				drpCountry.SelectedItem.Text=="Canada")
			{
				drpState.Visible=true;
				txtState.Visible=false;
				// Moving the required-field validator's target keeps the state check on the
				// control the user can actually see.
				RedrpState.ControlToValidate="drpState";
				GetStates();
			}
			else
			{
				drpState.Visible = false;
				txtState.Visible =true;
				RedrpState.ControlToValidate="txtState";
			}
			
		}

		/// <summary>
		/// Index 0 is the "Select Make" entry, which submit treats as "make not listed"; the model
		/// list is then reset to a single selected "All Models" entry with an empty value.
		/// </summary>
		private void drpMake_SelectedIndexChanged(object sender, System.EventArgs e)
		{
				
			lblMsg.Text="";
			if(drpMake.SelectedIndex == 0)
			{
				lblMsg.Text = "Select A Make";
				lsbModels.Items.Clear();
				lsbModels.Items.Insert(0,new ListItem("All Models", ""));
				lsbModels.SelectedIndex =0;
			}
			else
			{
				clsModel objModel=new clsModel();
				// Parses the intMake value bound in GetMakes.
				objModel.IntMake=int.Parse(drpMake.SelectedItem.Value.ToString());
				SqlDataReader objReader;
				objReader=objModel.ModelGet();
				
				if(objReader.HasRows)
				{
					lsbModels.DataSource = objReader;
					lsbModels.DataTextField = "vcModel";
					lsbModels.DataValueField="intModel";
					lsbModels.DataBind();
					// Any bound row with the text "All Models" is removed and re-added at the top
					// with an empty value, so it is always index 0. The submit code relies on this
					// when it skips index 0.
					ListItem item=lsbModels.Items.FindByText("All Models");
					lsbModels.Items.Remove(item);
					lsbModels.Items.Insert(0,new ListItem("All Models", ""));
				}
				else
					lblMsg.Text=objModel.VcErrorMsg;
				// The reader is fully consumed by DataBind, so the data object can be closed right
				// after binding.
				objModel.dbclose();
				objModel = null;
			}
		}


		#endregion
		
		#region GetAffiliates

		/// <summary>
		/// The placeholder gets the value "0", which the insert methods read as "no affiliate
		/// chosen" and replace with the typed txtAffiliate text. Submit also passes int.Parse of
		/// this value, so "0" parses to 0.
		/// </summary>
		public void GetAffiliates()
		{
			lblMsg.Text="";
			clsClubCategory ClubCategory=new clsClubCategory();
			SqlDataReader aff_reader=ClubCategory.AffiliateSelectAll();
			if(aff_reader.HasRows)
			{
				drpAffiliate.DataSource = aff_reader;
				drpAffiliate.DataTextField = "vcClub";
				drpAffiliate.DataValueField="intClub";
				drpAffiliate.DataBind();
				drpAffiliate.Items.Insert(0,new ListItem("Select Affliation", "0"));
			}
			else
				lblMsg.Text = ClubCategory.VcErrorMsg;
			ClubCategory.dbclose();
			ClubCategory=null;			
		}

		#endregion

		#region GetCategories

		/// <summary>
		/// Binds categories of IntType 1 into lsbCategories, with a leading placeholder whose value
		/// is empty.
		/// </summary>
		public void GetCategories()
		{
			lblMsg.Text="";
			clsCategory Category=new clsCategory();
			Category.IntType = 1;
			SqlDataReader cat_reader=Category.CategorySelectAll();
			if(cat_reader.HasRows)
			{
				lsbCategories.DataSource = cat_reader;
				lsbCategories.DataTextField = "vcCategory";
				lsbCategories.DataValueField="intCategoryID";
				lsbCategories.DataBind();
				lsbCategories.Items.Insert(0,new ListItem("Select Category(s)", ""));
			}
			else
				lblMsg.Text = Category.VcErrorMsg;
			Category.dbclose();
			Category=null;			
		}

		#endregion	
		#region GetCountries

		/// <summary>
		/// After binding, a "Select Country" placeholder is put at index 0, and the default
		/// selection is then set by position.
		/// </summary>
		public void GetCountries()
		{            
			clsGeneral General=new clsGeneral();
			drpCountry.DataSource=General.CountrySelectAll();
			drpCountry.DataValueField="intCountry";
			drpCountry.DataTextField="CName";
			
			drpCountry.DataBind();
			drpCountry.Items.Insert(0,new ListItem("Select Country", ""));
			General.dbclose();
			General=null;
			// The index counts the placeholder, so which country ends up preselected depends on
			// the order and number of rows returned.
			drpCountry.SelectedIndex=233;
		}

		#endregion

		#region GetMakes

		/// <summary>
		/// After binding, "Select Make" is inserted at index 0 and the "All Makes" row is moved to
		/// index 1. For example, if "All Makes" was bound third, it ends up directly under the
		/// placeholder.
		/// </summary>
		public void GetMakes()
		{
			clsMake Make = new clsMake();
			SqlDataReader objMake;
			objMake=Make.MakeSelectAll();
			if(objMake.HasRows)
			{
				drpMake.DataSource=objMake;
				drpMake.DataTextField ="vcMake";
				drpMake.DataValueField="intMake";
				drpMake.DataBind();
				drpMake.Items.Insert(0,new ListItem("Select Make", ""));
				ListItem item=drpMake.Items.FindByText("All Makes");
				drpMake.Items.Remove(item);
				drpMake.Items.Insert(1,item);
				
			}
			else
				lblMsg.Text=Make.VcErrorMsg;
			// The model list is seeded with a selected "All Models" entry even when no makes were
			// loaded.
			lsbModels.Items.Insert(0,new ListItem("All Models", ""));
			lsbModels.SelectedIndex =0;
			Make.dbclose();
			Make=null;
		}

		#endregion

		#region GetStates

		/// <summary>
		/// Filters states by the selected country's value (intCountry). On the first request this
		/// runs after GetCountries, so it uses the preselected country.
		/// </summary>
		public void GetStates()
		{
	
			clsGeneral General=new clsGeneral();
			General.VcCountryname=drpCountry.SelectedItem.Value;
			drpState.DataSource=General.StateGet();
			drpState.DataTextField="vcStateName";
			
			drpState.DataValueField="intStateID";
			drpState.DataBind();
			drpState.Items.Insert(0,new ListItem("Select State", ""));
			General.dbclose();
			General=null;
		}

		#endregion
		#region Function

		#region ibtnSubmit_Click

		/// <summary>
		/// Index 0 of drpMake means no listed make, so both a typed make and a typed model are
		/// required. A non-empty fileUpload value selects the path that uploads before inserting.
		/// </summary>
		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			lblMsg.Text="";
			if(drpMake.SelectedIndex == 0)
			{
				if(txtMake.Text.Trim() !="")
				{
					if(txtModel.Text.Trim() !="")
					{
						if(fileUpload.Value =="")
						{
							this.InsertClubNotListed();
						}
						else
						{
							// The affiliate text is passed only when a real affiliate is selected;
							// the placeholder passes an empty name and its value "0".
							if(drpAffiliate.SelectedIndex !=0)
								this.InsertClubDetailsNotListed(drpAffiliate.SelectedItem.Text.ToString(),int.Parse(drpAffiliate.SelectedItem.Value));
							else
								this.InsertClubDetailsNotListed("",int.Parse(drpAffiliate.SelectedItem.Value));
						}
					}
					else
						lblMsg.Text="Please select or enter Model";
				}
				else
					lblMsg.Text = "Please select or enter Make";
			}	
			else
			{
				if(fileUpload.Value.Trim() =="")
				{
					this.InsertClubListed();
				
				}
				else
				{
					if(drpAffiliate.SelectedIndex !=0)
						this.InsertClubDetailsListed(drpAffiliate.SelectedItem.Text.ToString(),int.Parse(drpAffiliate.SelectedItem.Value));
					else
						this.InsertClubDetailsListed("",int.Parse(drpAffiliate.SelectedItem.Value));
				
			}
			
			
			}
		}

		#endregion

		#region Insert New Club

		/// <summary>
		/// Saves the posted image under the folder named by the ClubPath app setting, then inserts
		/// the club with its listed make and models. If the upload fails, the specific message
		/// uploadFile wrote is overwritten with "File Upload Error".
		/// </summary>
		public void InsertClubDetailsListed(string Affliate, int intAffliateID)
		{
			string strImage=fileUpload.PostedFile.FileName.ToString();

			if(uploadFile(strImage,ConfigurationSettings.AppSettings["ClubPath"]))
			{
					this.InsertClubListed();
			}
			else
				lblMsg.Text="File Upload Error";
											
		}
		/// <summary>
		/// Same upload step as InsertClubDetailsListed, followed by the insert that stores a typed
		/// make and model.
		/// </summary>
		public void InsertClubDetailsNotListed(string Affliate, int intAffliateID)
		{
			string strImage=fileUpload.PostedFile.FileName.ToString();
			
			if(uploadFile(strImage,ConfigurationSettings.AppSettings["ClubPath"]))
			{
				this.InsertClubNotListed();
			}
			else
				lblMsg.Text="File Upload Error";
			
		}
	
		/// <summary>
		/// Builds the club record from the form and submits it, then links the chosen make id and
		/// each selected model id to the new club. FName is empty unless uploadFile succeeded
		/// earlier in the same request, because a new page instance is created for each request.
		/// </summary>
		public void InsertClubListed()
		{
			
			clsClubCategory NewClub=new clsClubCategory();
			NewClub.VcClub = txtClubName.Text;
			NewClub.DtFound = drpFound.SelectedItem.Text;
			NewClub.BType = bool.Parse((drpClubType.SelectedValue));
			// A club whose type is false, and which has a real affiliate selected, stores that
			// affiliate's id and name. Every other case stores id 0 and the typed affiliation
			// text.
			if(NewClub.BType == false)
			{
				if(drpAffiliate.SelectedItem.Value.Trim() != "0")
				{
					NewClub.IntClubAffliateId =int.Parse(drpAffiliate.SelectedItem.Value);
					NewClub.VcAffliation = drpAffiliate.SelectedItem.Text;
				}
				else
				{
					NewClub.IntClubAffliateId =0;
					NewClub.VcAffliation = txtAffiliate.Text;
				}
			}
			else
			{
				NewClub.IntClubAffliateId =0;
				NewClub.VcAffliation = txtAffiliate.Text;
			}
			NewClub.DtFDate=drpYears1.SelectedItem.Text;
			NewClub.DtTDate=drpYears2.SelectedItem.Text;
			NewClub.VcNoMember=txtNoMembers.Text;
			NewClub.VcRestriction=txtRestrictions.Text;
			NewClub.IntNewsLetter=int.Parse(drpNewsLetter.SelectedItem.Value);
			NewClub.VcDues=txtDues.Text;
			// The about text is HTML-encoded and has its line breaks turned into br tags before
			// storage.
			NewClub.VcAbout = parsetext(txtAbout.Text,false);		
			NewClub.VcImage=FName;
			NewClub.VcFirstName=txtCFirstName.Text;		
			NewClub.VcLastName=txtCLastName.Text;
			NewClub.VcEmail=txtCEmail.Text;
			NewClub.VcStreet1=txtAddress1.Text;
			NewClub.VcStreet2=txtAddress2.Text;
			NewClub.VcCity=txtCity.Text;
			if(drpState.Visible==true)
				NewClub.VcState=drpState.SelectedItem.Text;
			else
				NewClub.VcState=txtState.Text;
			NewClub.IntCountry=int.Parse(drpCountry.SelectedItem.Value);
			NewClub.VcZip=txtZipCode.Text;
			NewClub.VcPhone=txtPhone.Text;
			NewClub.VcFax=txtFax.Text;		
			NewClub.VcWebsite=txtWebsite.Text;
			// Keeps drawing codes until GetReferralCode returns 0 and IntSuccess is 0. A code is
			// three capital letters followed by a number from 1000 to 9998, for example "KQD4821".
			bool isReferralCode =false;
			while(!isReferralCode)
			{
				string randString=RandomString(3,false) + RandomNumber(1000,9999);
				NewClub.VcReferralCode = randString;
				if(NewClub.GetReferralCode()==0 && NewClub.IntSuccess==0)
				{
					isReferralCode=true;
					break;
				}
			
			}
			// A return of 0 means success, after which IntClub holds the new club's id.
			if(NewClub.SubmitNewClub()==0)
			{
				intClub=NewClub.IntClub;
				clsClubCategory ClubMake=new clsClubCategory();
				ClubMake.IntClub=intClub;
				ClubMake.IntMake=int.Parse(drpMake.SelectedItem.Value);
                   
				if(ClubMake.SubmitClubMake() == 0)
				{
					clsClubCategory ClubModel=new clsClubCategory();
					ClubModel.IntClub =intClub;
					foreach(ListItem item in lsbModels.Items)
					{
						// The test uses the first selected index, not the item. If "All Models"
						// (index 0) is among the selections, it is the first one, so no models are
						// stored at all.
						if(lsbModels.SelectedIndex !=0 && item.Selected ==true)
						{
							ClubModel.IntModel = int.Parse(item.Value);
							int ret =ClubModel.SubmitClubModels();
						}
					}
					ClubModel.dbclose();
					ClubModel=null;
					// Response.Redirect ends the request here, so the dbclose calls below this
					// point run only when a step fails.
					Response.Redirect("clubs_list.aspx?type=submitclub");
				}
				else
					lblMsg.Text=ClubMake.VcErrorMsg;
				ClubMake.dbclose();
				ClubMake=null;
				
					
			}
			else
				lblMsg.Text=NewClub.VcErrorMsg;
			NewClub.dbclose();
			NewClub=null;
		}
		/// <summary>
		/// Same club record and referral-code steps as InsertClubListed. The make and model are
		/// then saved as the trimmed typed text in a single call, instead of as ids.
		/// </summary>
		public void InsertClubNotListed()
		{
			
			clsClubCategory NewClub=new clsClubCategory();
			NewClub.VcClub = txtClubName.Text;
			NewClub.DtFound = drpFound.SelectedItem.Text;
			NewClub.BType = bool.Parse((drpClubType.SelectedValue));
			if(NewClub.BType == false)
			{
				if(drpAffiliate.SelectedItem.Value.Trim() != "0")
				{
					NewClub.IntClubAffliateId =int.Parse(drpAffiliate.SelectedItem.Value);
					NewClub.VcAffliation = drpAffiliate.SelectedItem.Text;
				}
				else
				{
					NewClub.IntClubAffliateId =0;
					NewClub.VcAffliation = txtAffiliate.Text;
				}
			}
			else
			{
				NewClub.IntClubAffliateId =0;
				NewClub.VcAffliation = txtAffiliate.Text;
			}
			NewClub.DtFDate=drpYears1.SelectedItem.Text;
			NewClub.DtTDate=drpYears2.SelectedItem.Text;
			NewClub.VcNoMember=txtNoMembers.Text;
			NewClub.VcRestriction=txtRestrictions.Text;
			NewClub.IntNewsLetter=int.Parse(drpNewsLetter.SelectedItem.Value);
			NewClub.VcDues=txtDues.Text;
			NewClub.VcAbout = parsetext(txtAbout.Text,false);		
			NewClub.VcImage=FName;
			NewClub.VcFirstName=txtCFirstName.Text;		
			NewClub.VcLastName=txtCLastName.Text;
			NewClub.VcEmail=txtCEmail.Text;
			NewClub.VcStreet1=txtAddress1.Text;
			NewClub.VcStreet2=txtAddress2.Text;
			NewClub.VcCity=txtCity.Text;
			if(drpState.Visible==true)
				NewClub.VcState=drpState.SelectedItem.Text;
			else
				NewClub.VcState=txtState.Text;
			NewClub.IntCountry=int.Parse(drpCountry.SelectedItem.Value);
			NewClub.VcZip=txtZipCode.Text;
			NewClub.VcPhone=txtPhone.Text;
			NewClub.VcFax=txtFax.Text;		
			NewClub.VcWebsite=txtWebsite.Text;
			bool isReferralCode =false;
			while(!isReferralCode)
			{
				string randString=RandomString(3,false) + RandomNumber(1000,9999);
				NewClub.VcReferralCode = randString;
				if(NewClub.GetReferralCode()==0 && NewClub.IntSuccess==0)
				{
					isReferralCode=true;
					break;
				}
			
			}
			if(NewClub.SubmitNewClub()==0)
			{
				intClub=NewClub.IntClub;
				clsClubCategory ClubMake=new clsClubCategory();
				ClubMake.IntClub=intClub;
				ClubMake.VcMake=txtMake.Text.Trim();
				ClubMake.VcModel=txtModel.Text.Trim();
			
				if(ClubMake.SubmitClubMakeandModelNotListedAdd() == 0)
					Response.Redirect("clubs_list.aspx?type=submitclub");
				else
					lblMsg.Text=ClubMake.VcErrorMsg;
				ClubMake.dbclose();
				ClubMake=null;
				
			}
			else
				lblMsg.Text=NewClub.VcErrorMsg;
			NewClub.dbclose();
			NewClub=null;
		}

		#endregion



		#endregion
#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent attaches the event handlers before base.OnInit runs.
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

		#region Page Load

		/// <summary>
		/// The lists are filled only on the first request; postbacks keep them through view state.
		/// GetCountries must run before GetStates, because GetStates reads the country selection.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				GetAffiliates();
				PopulateYears();
				PopulateFoundYears();
				GetMakes();
				GetCountries();
				GetStates();
			}
		}

		#endregion

		#region  Properties
		/// <summary>
		/// Each pair of spaces becomes one &amp;nbsp;, so "a   b" (three spaces) becomes
		/// "a&amp;nbsp; b". When allow is false, &lt;, &gt; and double quotes are encoded.
		/// </summary>
		public static string parsetext(string text, bool allow) {
			System.Text.StringBuilder sb = new System.Text.StringBuilder(text);
			sb.Replace("  ", "&nbsp;");
			if (!allow) {
				sb.Replace("<", "&lt;");
				sb.Replace(">", "&gt;");
				sb.Replace("\"", "&quot;");
			}
			System.IO.StringReader reader = new System.IO.StringReader(sb.ToString());
			System.IO.StringWriter writer = new System.IO.StringWriter();
			// Every line, including the last, gets a trailing br: "a\r\nb" becomes "a<br>b<br>".
			// An empty input returns an empty string.
			while(reader.Peek() > -1) {
				writer.Write(reader.ReadLine() + "<br>");
			} 
			return writer.GetStringBuilder().ToString();
		}

		
		/// <summary>
		/// Name of the saved club image, set by uploadFile and stored by the insert methods. It
		/// stays empty when no file was uploaded.
		/// </summary>
		string FName="";		
		/// <summary>
		/// Id of the newly submitted club, used to link its make and models.
		/// </summary>
		int intClub=0;
		#endregion

		/// <summary>
		/// Years from 1900 through the current year, ascending, with a "Select Founded" entry whose
		/// value is empty at the top.
		/// </summary>
		public void PopulateFoundYears()
		{
			for(int intYear = 1900;intYear <= DateTime.Now.Year; intYear++)
				drpFound.Items.Add(intYear.ToString());
			drpFound.Items.Insert(0,new ListItem("Select Founded",""));

		}
		/// <summary>
		/// The "from" list runs upward from 1900 and the "to" list runs downward from the current
		/// year. Neither has a placeholder, so their defaults are 1900 and the current year.
		/// </summary>
		public void PopulateYears()
		{
			for(int intYear = 1900;intYear <= DateTime.Now.Year; intYear++)
				drpYears1.Items.Add(intYear.ToString());
			for(int intYear = DateTime.Now.Year;intYear >= 1900;intYear--)
				drpYears2.Items.Add(intYear.ToString());
		}

		/// <summary>
		/// Random.Next excludes max, so (1000, 9999) yields values from 1000 to 9998.
		/// </summary>
		private string RandomNumber(int min, int max)
		{
			Random rnd = new Random();
			return rnd.Next(min,max).ToString();
		}
		private string RandomString(int size, bool lowerCase)
		{
			StringBuilder sb = new StringBuilder();
			Random rnd = new Random();
			for(int i = 0; i< size; i++)
			{
				// NextDouble is in [0,1), so the value is in 65..90, which maps to 'A'..'Z'. For
				// example, 0.5 gives floor(13 + 65) = 78, which is 'N'.
				char ch =Convert.ToChar(Convert.ToInt32(Math.Floor(26 * rnd.NextDouble() + 65)));
				sb.Append(ch);
			}
			
			if (lowerCase)
				return sb.ToString().ToLower();
			return sb.ToString();
		}

		#region uploadFile

		/// <summary>
		/// Rejects, in order: an empty name, empty content, an empty folder setting, files over
		/// 1024*1024 = 1,048,576 bytes, and extensions not in the AllowedImages setting. It returns
		/// true only after both the original and its cropped copy are saved, leaving FName set to
		/// the cropped file's name.
		/// </summary>
		public bool uploadFile(string fileName,String folderName)
		{
			if(fileName =="")
			{
				lblMsg.Text="Invalid filename supplied";
				return false;
			}
			else if (fileUpload.PostedFile.ContentLength ==0)
			{
				lblMsg.Text="Invalid file content";
				return false;
			}
			else
			{
				// Reduces the posted name to its file-name part, dropping any client-side path.
				fileName=System.IO.Path.GetFileName(fileName);
				if(folderName=="")
				{
					lblMsg.Text="Path not found";
					return false;
				}

				try
				
				{
					if (fileUpload.PostedFile.ContentLength <= (1024 * 1024))
					{
						
						string file_ext = System.IO.Path.GetExtension(fileName).ToLower();
						string strAllowedImages = ConfigurationSettings.AppSettings["AllowedImages"];
						char[] splStrAllowed ={','};
						bool isAllowed=false;
						// Entries are compared unchanged with the lowercased extension, which
						// includes its dot. Setting values therefore need the form ".jpg", written
						// without spaces.
						string[] strAllowed=strAllowedImages.Split(splStrAllowed);
						for(int i=0;i<strAllowed.Length;i++)
							if(file_ext == strAllowed[i].ToString())
								isAllowed=true;
						if(isAllowed==true)
						{
							// A name another club's image already has gets a count in front: "logo.png" is saved as "1_logo.png".
							string strName = fileName;
							// Each candidate is rebuilt from strName, so counts do not stack: a
							// second clash tries "2_logo.png", not "2_1_logo.png".
							for(int intCopy=1;System.IO.File.Exists(Server.MapPath("../" + folderName) + "\\" + fileName);intCopy++)
								fileName = intCopy.ToString() + "_" + strName;
							// The cropped copy's name comes from the deduplicated name:
							// "1_logo.png" becomes "1_logo_imgcrop.png". It is saved in JPEG
							// format whatever its extension.
							string ImageNameNoExt = System.IO.Path.GetFileNameWithoutExtension(fileName) + "_imgcrop" +  System.IO.Path.GetExtension(fileName);
							
							fileName = System.IO.Path.GetFileName(fileName);
							FName = fileName;
							string str3 = "../";
							// The folder is resolved relative to the parent of the page's
							// directory.
							folderName= str3 + folderName;
							fileUpload.PostedFile.SaveAs(Server.MapPath(folderName) + "\\" +  fileName );
						

								
							try
							{
								
								
								System.Drawing.Image img = null;
								// Loads the just-saved original from disk, crops it with
								// clsGeneral.CropCenter, and saves the result next to the
								// original.
								img = clsGeneral.CropCenter((System.Drawing.Image.FromFile(Server.MapPath(folderName) + "/" + fileName)));
								img.Save(Server.MapPath(folderName) + "/" + ImageNameNoExt, System.Drawing.Imaging.ImageFormat.Jpeg);
								FName=ImageNameNoExt;
								img.Dispose();
							
							}
							catch(Exception ex)
							{
								// Any exception during cropping returns false, with the permission
								// text appended. The original file stays saved on disk.
								lblMsg.Text=ex.Message + "Permission to upload file denied";
								return false;
							}

							lblMsg.Text = "File Uploaded  successfully";
							return true;
						}
						else
						{
							lblMsg.Text = "Invalid file type";
							return false;
						}
					}
					else
					{
						lblMsg.Text="Unable to upload,file exceeds maximum limit";
						return false;
					}

				}
				catch (UnauthorizedAccessException ex)
				{
					lblMsg.Text=ex.Message + "Permission to upload file denied";
					return false;
				}
				
			}
		}


		#endregion

	}
}
