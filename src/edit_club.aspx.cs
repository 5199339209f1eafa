/*
 * An ASP.NET Web Forms page that loads one car club into an edit form and writes the edited
 * profile back. The club is identified by the "clid" query-string value. On the first request
 * Page_Load fills the lookup lists and only then calls GetDetials, because GetDetials marks saved
 * values by finding them among those list items. During postbacks, change events on club type,
 * make and country rebuild the dependent lists. On submit the page takes either a listed-make path
 * or a typed make-and-model path; each optionally stores an uploaded image, updates the profile,
 * runs DeleteDetails, writes the new make and model rows, and redirects to the club list.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;

namespace Classic
{
	public class edit_club : System.Web.UI.Page
	{
		protected DropDownList drpAffiliate;
		protected DropDownList drpClubType;
		protected DropDownList drpCountry;
		protected DropDownList drpFound;
		protected DropDownList drpMake;
		protected DropDownList drpNewsLetter;
		protected DropDownList drpState;
		protected DropDownList drpYears1;
		protected DropDownList drpYears2;
		protected HtmlInputFile fileUpload;
		protected ImageButton ibtnSubmit;
		protected HtmlGenericControl lblLocalClub;
		protected Label lblMsg;
		protected ListBox lsbCategories;
		protected ListBox lsbModels;
		protected RequiredFieldValidator RedrpClubType;
		protected RequiredFieldValidator RedrpCountry;
		protected RequiredFieldValidator RedrpFound;
		protected RequiredFieldValidator RedrpNewsLetter;
		protected RequiredFieldValidator RedrpState;
		protected RequiredFieldValidator RetxtAbout;
		protected RequiredFieldValidator RetxtAddress1;
		protected RequiredFieldValidator RetxtCFirstName;
		protected RequiredFieldValidator RetxtCity;
		protected RequiredFieldValidator RetxtClubName;
		protected RequiredFieldValidator RetxtDues;
		protected RequiredFieldValidator RetxtEmail;
		protected RequiredFieldValidator RetxtLastName;
		protected RequiredFieldValidator RetxtNoMembers;
		protected RequiredFieldValidator RetxtPhone;
		protected RequiredFieldValidator RetxtRestrictions;
		protected RequiredFieldValidator RetxtWebsite;
		protected RequiredFieldValidator RetxtZipCode;
		protected RegularExpressionValidator RgtxtCEmail;
		protected RegularExpressionValidator RgtxtZipCode;
		protected TextBox txtAbout;
		protected TextBox txtAddress1;
		protected TextBox txtAddress2;
		protected TextBox txtAffiliate;
		protected TextBox txtCEmail;
		protected TextBox txtCFirstName;
		protected TextBox txtCity;
		protected TextBox txtCLastName;
		protected TextBox txtClubName;
		protected TextBox txtDues;
		protected TextBox txtFax;
		protected TextBox txtMake;
		protected TextBox txtModel;
		protected TextBox txtNoMembers;
		protected TextBox txtPhone;
		protected TextBox txtReferralCode;
		protected TextBox txtRestrictions;
		protected TextBox txtState;
		protected TextBox txtWebsite;
		protected TextBox txtZipCode;
		protected ValidationSummary valSubmitClub;

		/// <summary>
		/// Image file name saved with the club. GetDetials sets it from the stored record and
		/// uploadFile sets it from a new upload. It is kept in view state because each postback
		/// builds a new page instance.
		/// </summary>
		string FName = "";
		/// <summary>
		/// Club id taken from the profile object after a successful update, then used for the make
		/// and model rows.
		/// </summary>
		int intClub = 0;
		#region " Web Form Designer Generated Code "
		
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		// NOTE: The following procedure is required by the Web Form Designer
		// It can be modified using the Web Form Designer.  
		// DO NOT MODIFY IT USING THE CODE EDITOR.
		//
		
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
		/// Lists are filled only on the first request; on postback the controls keep their items
		/// through view state, and only FName must be restored by hand.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				GetAffiliates();
				PopulateYears();
				PopulateFoundYears();
				GetMakes();
				GetCountries();
				// Must stay last, since it selects stored values among the items the calls above
				// have just added.
				GetDetials();
			}
			else if (ViewState["FName"] != null)
			{
				FName = (string)ViewState["FName"];
			}
		}
		
		/// <summary>
		/// Deletes stored detail rows for the club in the "clid" query string. A nonzero return
		/// from DeleteCarClubDetails is treated as failure and its message is shown. Both update
		/// methods call it after the profile update succeeds and before the new make and model rows
		/// are written.
		/// </summary>
		public void DeleteDetails()
		{
			clsClubCategory clb = new clsClubCategory();
			
			clb.IntClub =Convert.ToInt32(Request.QueryString["clid"]);
			
			
			if (clb.DeleteCarClubDetails() != 0)
				this.lblMsg.Text =clb.VcErrorMsg;
				
			clb.dbclose();
			clb = null;
			
		}
		/// <summary>
		/// The value "true" disables the affiliate list, and the update methods then store
		/// affiliate id 0 and an empty name. Any other value re-enables the list and reloads it
		/// from the database.
		/// </summary>
		private void drpClubType_SelectedIndexChanged(object sender, EventArgs e)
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
		/// Index 0 is the "Select Country" placeholder. For USA or Canada, matched by display text,
		/// a bound state list is shown; any other country gets a free-text box. The required-field
		/// validator is pointed at whichever control is visible, so validation follows the shown
		/// input.
		/// </summary>
		private void drpCountry_SelectedIndexChanged(object sender, EventArgs e)
		{
			lblMsg.Text="";
			if(drpCountry.SelectedIndex==0)
			{
				lblMsg.Text="Select A Country";
			}
			else
			{
				if(drpCountry.SelectedItem.Text=="USA" || drpCountry.SelectedItem.Text=="Canada")
				{
					drpState.Visible =true;
					txtState.Visible = false;
					RedrpState.ControlToValidate="drpState";
					GetStates();
				}
				else
				{
					drpState.Visible=false;
					txtState.Visible=true;
					RedrpState.ControlToValidate="txtState";
				}
			}			
		}
		
		/// <summary>
		/// Rebinds the model list for the chosen make, like GetModels; choosing the placeholder
		/// clears the list instead.
		/// </summary>
		private void drpMake_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			lblMsg.Text="";
			if(drpMake.SelectedIndex==0)
			{
				lblMsg.Text = "Select A Make";
				lsbModels.Items.Clear();
			}
			else
			{
				clsModel mod = new clsModel();
				// The placeholder's empty value would fail int.Parse, but the index check above
				// keeps it out of this branch.
				mod.IntMake=int.Parse((drpMake.SelectedItem.Value.ToString()));
				SqlDataReader dr = mod.ModelGet();
				
				if(dr.HasRows)
				{
					lsbModels.DataSource = dr;
					lsbModels.DataTextField="vcModel";
					lsbModels.DataValueField = "intModel";
					lsbModels.DataBind();
					ListItem liModelAll = lsbModels.Items.FindByText("All Models");
					lsbModels.Items.Remove(liModelAll);
					// A data row named "All Models" is dropped and re-added at the top with an
					// empty value, so index 0 always means all models.
					lsbModels.Items.Insert(0,new ListItem ("All Models",""));
				}
				else
				{
					lblMsg.Text=mod.VcErrorMsg;
				}
				mod.dbclose();
				mod = null;
			}			
		}
		
		/// <summary>
		/// Binds affiliates with a placeholder at index 0 whose value is "0"; ibtnSubmit_Click
		/// treats index 0 as no affiliate and still parses that value to 0.
		/// </summary>
		public void GetAffiliates()
		{
			lblMsg.Text ="";
			clsClubCategory c = new clsClubCategory();
			SqlDataReader dr = c.AffiliateSelectAll();
			if(dr.HasRows)
			{
				drpAffiliate.DataSource = dr;
				drpAffiliate.DataTextField = "vcClub";
				drpAffiliate.DataValueField = "intClub";
				drpAffiliate.DataBind();
				drpAffiliate.Items.Insert(0,new ListItem("Select Affliation","0"));
			}
			else
			{
				lblMsg.Text=c.VcErrorMsg;
			}		
			
			c.dbclose();
			c = null;			
		}
		
		/// <summary>
		/// Binds categories of type 1 into the list box behind a placeholder with an empty value.
		/// </summary>
		public void GetCategories()
		{
			lblMsg.Text="";
			clsCategory cat= new clsCategory();
			cat.IntType = 1;
			SqlDataReader dr = cat.CategorySelectAll();
			if(dr.HasRows)
			{
				lsbCategories.DataSource = dr;
				lsbCategories.DataTextField="vcCategory";
				lsbCategories.DataValueField="intCategoryID";
				lsbCategories.DataBind();
				lsbCategories.Items.Insert(0,new ListItem("Select Category(s)",""));
			}
			else
			{
				lblMsg.Text= cat.VcErrorMsg;
			}
			cat.dbclose();
			cat = null;
		}
		
		/// <summary>
		/// Binds countries by id and name, with an empty-valued placeholder at index 0.
		/// </summary>
		public void GetCountries()
		{
			clsGeneral cls=new clsGeneral();
			drpCountry.DataSource=cls.CountrySelectAll();
			drpCountry.DataValueField="intCountry";
			drpCountry.DataTextField="CName";
			drpCountry.DataBind();
			drpCountry.Items.Insert(0,new ListItem("Select Country",""));
			
			cls.dbclose();
			cls=null;
		}
		
		/// <summary>
		/// Reads the club's record and copies each non-null column into its control. For list
		/// controls a value is selected with FindByText or FindByValue inside an empty catch: when
		/// the stored value is not an item, the lookup returns null, setting Selected throws, and
		/// that control keeps its default. If several rows come back, later rows overwrite earlier
		/// ones. Make and model selection waits until after the loop, because the model list can
		/// only be bound once a make is selected.
		/// </summary>
		public void GetDetials()
		{
			
			clsClubCategory clb= new clsClubCategory();
			clb.IntClub = Convert.ToInt32(Request.QueryString["clid"]);
			SqlDataReader dr = clb.GetClubDetails();
			string cats="";
			string makes="";
			string models="";
			string Make = "";
			string Model = "";
			if(dr.HasRows)
			{
				while(dr.Read())
				{
					if(dr["vcClub"]!=System.DBNull.Value)
						txtClubName.Text = dr["vcClub"].ToString();
					if(dr["dtFound"]!=System.DBNull.Value)
					{
						try
						{
							// For example, a founding year before 1900 is not among the items
							// PopulateFoundYears adds.
							drpFound.Items.FindByText(dr["dtFound"].ToString()).Selected = true;
						}
						catch
						{
						}
					}
					if(dr["bType"]!=System.DBNull.Value)
					{
						// A bit column converts with ToString to "True" or "False".
						if(dr["bType"].ToString().Trim()=="True")
						{
							drpClubType.Items.FindByValue("true").Selected=true;
							drpAffiliate.Enabled=false;
						}
						else
						{
							drpClubType.Items.FindByValue("false").Selected=true;
							drpAffiliate.Enabled=true;
							GetAffiliates();
						}
					}
					// An affiliate id of 0 means none, so no selection is attempted.
					if(dr["intClubAffliateId"]!=System.DBNull.Value && dr["intClubAffliateId"].ToString().Trim()!="0")
					{
						try
						{
							drpAffiliate.Items.FindByValue(dr["intClubAffliateId"].ToString()).Selected=true;
						}
						catch
						{
						}
					}
					if(dr["vcCategories"]!=System.DBNull.Value)
					{
						// Stored as a comma-separated list; Trim(',') strips outer commas, so
						// ",3,5," becomes "3,5".
						cats =dr["vcCategories"].ToString().Trim(',');
					}
					if(dr["dtFDate"]!=System.DBNull.Value)
					{
						try
						{
							drpYears1.Items.FindByText(dr["dtFDate"].ToString()).Selected =true;
						}
						catch
						{
						}
					}
					if(dr["dtTDate"]!=System.DBNull.Value)
					{
						try
						{
							drpYears2.Items.FindByText(dr["dtTDate"].ToString()).Selected =true;
						}
						catch
						{
						}
					}
					if(dr["vcMake"]!=System.DBNull.Value)
						Make = dr["vcMake"].ToString();
					if(dr["vcModel"]!=System.DBNull.Value)
						Model = dr["vcModel"].ToString();
					if(dr["vcMakes"]!=System.DBNull.Value)
					{
						makes = dr["vcMakes"].ToString().Trim().Trim(',');
					}
					if(dr["vcModels"]!=System.DBNull.Value)
					{
						models=dr["vcModels"].ToString().Trim(',');
					}
					if(dr["vcNoMember"]!=System.DBNull.Value)
						txtNoMembers.Text= dr["vcNoMember"].ToString();
					if(dr["vcRestriction"]!=System.DBNull.Value)
						txtRestrictions.Text = dr["vcRestriction"].ToString();
					if(dr["intNewsLetter"]!=System.DBNull.Value)
					{
						try
						{
							drpNewsLetter.Items.FindByValue(dr["intNewsLetter"].ToString()).Selected = true;
						}
						catch
						{
						}
					}
					if(dr["vcDues"]!=System.DBNull.Value)
						txtDues.Text= dr["vcDues"].ToString();
					if(dr["vcReferralCode"]!=System.DBNull.Value)
						txtReferralCode.Text = dr["vcReferralCode"].ToString();
					if(dr["vcAbout"]!=System.DBNull.Value)
					{
						// Reverses parsetext's output: "<br>" back to line breaks, "&nbsp;" to a
						// space, "&quot;" to a quote. Because parsetext turned each double space
						// into one "&nbsp;", "a  b" returns as "a b".
						string strSearchAbout = dr["vcAbout"].ToString().Replace("<br>","\r\n").Replace("&nbsp;"," ").Replace("&quot;","\""); 
						txtAbout.Text  = strSearchAbout.ToString().Trim().Replace("''","'");
					}
					if(dr["vcFirstName"]!=System.DBNull.Value)
						txtCFirstName.Text = dr["vcFirstName"].ToString();
					if(dr["vcLastName"]!=System.DBNull.Value)
						txtCLastName.Text = dr["vcLastName"].ToString();
					if(dr["vcEmail"]!=System.DBNull.Value)
						txtCEmail.Text = dr["vcEmail"].ToString();
					if(dr["vcStreet1"]!=System.DBNull.Value)
						txtAddress1.Text = dr["vcStreet1"].ToString();
					if(dr["vcStreet2"]!=System.DBNull.Value)
						txtAddress2.Text = dr["vcStreet2"].ToString();
					if(dr["vcCity"]!=System.DBNull.Value)
						txtCity.Text = dr["vcCity"].ToString();
					if(dr["Cname"]!=System.DBNull.Value)
					{
						// GetStates reads drpCountry's selected value, so the country must be
						// selected before it runs.
						drpCountry.Items.FindByText(dr["Cname"].ToString()).Selected =true;
						GetStates();
					}
					// Chooses between the state list and the text box by country, the same rule as
					// drpCountry_SelectedIndexChanged.
					if(drpCountry.SelectedItem.Text=="USA" || drpCountry.SelectedItem.Text=="Canada")
					{
						try
						{
							drpState.Items.FindByText(dr["vcState"].ToString()).Selected = true;
						}
						catch{}
					}
					else
						txtState.Text = dr["vcState"].ToString();
					if(dr["vcZip"]!=System.DBNull.Value)
						txtZipCode.Text = dr["vcZip"].ToString();
					if(dr["vcPhone"]!=System.DBNull.Value)
						txtPhone.Text = dr["vcPhone"].ToString();
					if(dr["vcFax"]!=System.DBNull.Value)
						txtFax.Text = dr["vcFax"].ToString();
					
					if(dr["vcWebsite"]!=System.DBNull.Value)
						txtWebsite.Text= dr["vcWebsite"].ToString();
					if(dr["vcImage"]!=System.DBNull.Value)
						FName = dr["vcImage"].ToString();
				}
				dr.Close();
				// Saving the stored image name here lets a later submit keep the existing image
				// when no new file is posted.
				ViewState["FName"] = FName;
				
				
				// The stored make is matched by text against the make list, and GetModels then
				// binds that make's models. When there is no listed make, the typed make text goes
				// to txtMake instead.
				if(makes.Length>0)
				{
					try
					{
						drpMake.Items.FindByText(makes.ToString()).Selected=true;							
						GetModels();
					}
					catch
					{
					}
				}
				else
				{
					txtMake.Text = Make.ToString();
				}
				if(models.Length>0)
				{
					// Each stored model name is selected by text; names missing from the bound
					// list are skipped.
					string[] arMod = models.Split(',');
					for(int i =0 ; i< arMod.Length ;i++)
					{
						
						try
						{
							lsbModels.Items.FindByText (arMod[i].ToString ()).Selected =true;
						
						}
						catch
						{
						}						
					}
				}	
				else
				{
					// No stored models selects "All Models" at index 0.
					lsbModels.SelectedIndex = 0;
				}			
			}
			else
			{
				lblMsg.Text=clb.VcErrorMsg;
			}
			
			clb.dbclose();
			clb=null;
		}
		
		/// <summary>
		/// Index 0 holds the "Select Make" placeholder, which ibtnSubmit_Click reads as a request
		/// to use the typed make. Any "All Makes" row is then moved to index 1.
		/// </summary>
		public void GetMakes()
		{
			clsMake mk = new clsMake();
			SqlDataReader dr = mk.MakeSelectAll();
			if(dr.HasRows)
			{
				drpMake.DataSource = dr;
				drpMake.DataTextField = "vcMake";
				drpMake.DataValueField = "intMake";
				drpMake.DataBind();
				drpMake.Items.Insert(0, new ListItem("Select Make",""));
				ListItem liMakeAll = drpMake.Items.FindByText("All Makes");
				drpMake.Items.Remove(liMakeAll);
				drpMake.Items.Insert(1, liMakeAll);
				
			}
			else
			{
				lblMsg.Text = mk.VcErrorMsg;
			}			
			
			mk.dbclose();
			mk = null;
		}
		
		
		
		/// <summary>
		/// Binds models for the selected make, moving "All Models" to the top with an empty value.
		/// The reader is closed before the connection.
		/// </summary>
		public void GetModels()
		{
			clsModel mod = new clsModel();
			mod.IntMake=int.Parse((drpMake.SelectedItem.Value.ToString()));
			SqlDataReader dr = mod.ModelGet();
			if(dr.HasRows)
			{
				lsbModels.DataSource = dr;
				lsbModels.DataTextField="vcModel";
				lsbModels.DataValueField = "intModel";
				lsbModels.DataBind();
				ListItem liModelAll = lsbModels.Items.FindByText("All Models");
				lsbModels.Items.Remove(liModelAll);
				lsbModels.Items.Insert(0,new ListItem ("All Models",""));
			}
			else
			{
				lblMsg.Text=mod.VcErrorMsg;
			}
			dr.Close();
			mod.dbclose();
			mod = null;
		}
		
		public void GetStates()
		{
			clsGeneral gen = new clsGeneral();
			// The country's Value is its intCountry id, bound in GetCountries.
			gen.VcCountryname = drpCountry.SelectedItem.Value;
			drpState.DataSource = gen.StateGet();
			drpState.DataTextField="vcStateName";
			drpState.DataValueField="intStateID";
			drpState.DataBind();
			drpState.Items.Insert(0,new ListItem("Select State",""));
			gen.dbclose();
			gen = null;			
		}
		
		/// <summary>
		/// With the make placeholder chosen, both a typed make and a typed model are required, and
		/// the not-listed path runs. Otherwise the listed path runs. Affiliate index 0 passes an
		/// empty name and its value "0" parsed to 0.
		/// </summary>
		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			lblMsg.Text="";
			if(drpMake.SelectedIndex ==0)
			{
				if(txtMake.Text.Trim()!="")
				{
					if(txtModel.Text.Trim()!="")
					{
						if(drpAffiliate.SelectedIndex!=0)
							UpdateClubNotListed(drpAffiliate.SelectedItem.Text.ToString(),Int32.Parse(drpAffiliate.SelectedItem.Value));						
						else
							UpdateClubNotListed("",Int32.Parse(drpAffiliate.SelectedItem.Value));
					}
					else
						lblMsg.Text="Please select or enter Model";
				}
				else
					lblMsg.Text="Please select or enter Make";				
			}
			else
			{
				if(drpAffiliate.SelectedIndex!=0)
					UpdateClubDetailsListed(drpAffiliate.SelectedItem.Text.ToString(),Int32.Parse(drpAffiliate.SelectedItem.Value));
				else
					UpdateClubDetailsListed("",Int32.Parse(drpAffiliate.SelectedItem.Value));
			}						
		}
		
		
		
		/// <summary>
		/// Years 1900 through the current year, ascending, behind a "Select Founded" placeholder.
		/// </summary>
		public void PopulateFoundYears()
		{
			for (int i = 1900; i <= System.DateTime.Now.Year; i++)
				drpFound.Items.Add(i.ToString());
			drpFound.Items.Insert(0, new ListItem("Select Founded", ""));
		}
		
		public void PopulateYears()
		{

			// No placeholders are added, so index 0 of each list is a real year. The From list
			// ascends from 1900; the To list descends from the year after the current one, so if
			// the current year is Y it starts at Y+1.
			for (int i = 1900; i <= System.DateTime.Now.Year; i++)
				drpYears1.Items.Add(i.ToString());
			for (int i = System.DateTime.Now.Year +1; i >= 1900; i--)
				drpYears2.Items.Add(i.ToString());
		}
		
		public void UpdateClubDetailsListed(string Affliate, int intAffliateID)
		{			
			
			// With no file posted, uploadFile returns false and sets its message, and the length
			// check lets the update go on with FName unchanged.
			string fileName = fileUpload.PostedFile.FileName.ToString();
				if (uploadFile(fileName, (string)ConfigurationSettings.AppSettings["ClubPath"]) || fileName.Length ==0)
				{
					
					clsClubCategory clb = new clsClubCategory();
					
					clb.IntClub=Convert.ToInt32(Request.QueryString["clid"]);
					clb.VcClub = txtClubName.Text;
					clb.DtFound = (this.drpFound.SelectedItem.Text);
					// Club type values are "true" or "false", which bool.Parse accepts.
					clb.BType = bool.Parse(this.drpClubType.SelectedValue);
					if(!clb.BType)
					{
						clb.IntClubAffliateId = intAffliateID;
						clb.VcAffliation = Affliate.Trim();
					}
					else
					{
						clb.IntClubAffliateId =0;
						clb.VcAffliation="";
					}
					
					clb.DtFDate = (this.drpYears1.SelectedItem.Text);
					clb.DtTDate = (this.drpYears2.SelectedItem.Text);
					
					clb.VcNoMember = this.txtNoMembers.Text.ToString();
					clb.VcRestriction = this.txtRestrictions.Text.ToString();
					clb.IntNewsLetter = int.Parse(this.drpNewsLetter.SelectedItem.Value);
					clb.VcDues = txtDues.Text;
					clb.VcReferralCode = txtReferralCode.Text;
					// allow is false, so markup typed by the user is escaped before storing.
					clb.VcAbout = parsetext(txtAbout.Text,false);
					
					clb.VcImage = FName;
					clb.VcFirstName = txtCFirstName.Text;
					clb.VcLastName = txtCLastName.Text;
					clb.VcEmail = txtCEmail.Text;
					clb.VcStreet1 = txtAddress1.Text;
					clb.VcStreet2 = txtAddress2.Text;
					clb.VcCity = txtCity.Text;
					// The state comes from whichever control drpCountry_SelectedIndexChanged or
					// GetDetials made visible.
					if(drpState.Visible)
						clb.VcState = drpState.SelectedItem.Text;
					else
						clb.VcState = txtState.Text;
					// Needs a real country, since the placeholder's empty value is rejected by
					// int.Parse.
					clb.IntCountry = int.Parse(this.drpCountry.SelectedItem.Value);
					clb.VcZip = txtZipCode.Text;
					clb.VcPhone = txtPhone.Text;
					clb.VcFax = txtFax.Text;
					clb.VcWebsite= txtWebsite.Text;
					
					// A return of 0 is read as success, as with the other data calls here.
					if (clb.ClubUpdateProfile() == 0)
					{
						// Runs only after the profile update succeeds and before the new make and
						// model rows are written.
						this.DeleteDetails();

						intClub = clb.IntClub;
						
						clsClubCategory c1 = new clsClubCategory();
						c1.IntClub=intClub;		
						
						c1.IntMake = int.Parse(this.drpMake.SelectedItem.Value) ;
						
						if (c1.SubmitClubMake() == 0)
						{
							clsClubCategory c = new clsClubCategory();
								c.IntClub = intClub;
								foreach(ListItem li in this.lsbModels.Items)
								{
									// SelectedIndex is the lowest selected index. If "All Models"
									// at index 0 is selected, no model rows are written, even when
									// other models are selected too; for example, selecting
									// indices 0 and 3 writes none.
									if(this.lsbModels.SelectedIndex !=0)
										if(li.Selected)
										{
											c.IntModel = Int32.Parse(li.Value);
											int ret = c.SubmitClubModels();
										}

								}
							c.dbclose();
							c = null;
							c1.dbclose();
							clb.dbclose();
								// Response.Redirect(string) ends the response, so on success the
								// code after it is not reached; the connections are closed first
								// for that reason.
								Response.Redirect("clubs_list.aspx?type=updateClub&nav=CLM");
						}
						else
						{
							lblMsg.Text = c1.VcErrorMsg ;
						}
						
						c1.dbclose();
						c1 = null;
						
					}
					else
					{
						lblMsg.Text = clb.VcErrorMsg ;
					}
					
					clb.dbclose();
					clb = null;


				}
				else
					lblMsg.Text="File Upload Error";
		}
		
		/// <summary>
		/// Same profile update as UpdateClubDetailsListed, but the typed make and model text are
		/// stored together through a single call instead of as listed ids.
		/// </summary>
		public void UpdateClubNotListed(string Affliate, int intAffliateID)
		{			
			
			string fileName = fileUpload.PostedFile.FileName.ToString();
				if (uploadFile(fileName, (string)ConfigurationSettings.AppSettings["ClubPath"]) || fileName.Length ==0)
				{
					
					
					clsClubCategory clb = new clsClubCategory();
					
					
					clb.IntClub=Convert.ToInt32(Request.QueryString["clid"]);
					clb.VcClub = txtClubName.Text;
					clb.DtFound = (this.drpFound.SelectedItem.Text);
					clb.BType = bool.Parse(this.drpClubType.SelectedValue);
					if(!clb.BType)
					{
						clb.IntClubAffliateId = intAffliateID;
						clb.VcAffliation = Affliate.Trim();
					}
					else
					{
						clb.IntClubAffliateId =0;
						clb.VcAffliation="";
					}
					
					clb.DtFDate = (this.drpYears1.SelectedItem.Text);
					clb.DtTDate = (this.drpYears2.SelectedItem.Text);
					
					clb.VcNoMember = this.txtNoMembers.Text.ToString();
					clb.VcRestriction = this.txtRestrictions.Text.ToString();
					clb.IntNewsLetter = int.Parse(this.drpNewsLetter.SelectedItem.Value);
					clb.VcDues = txtDues.Text;
					clb.VcReferralCode = txtReferralCode.Text;
					clb.VcAbout = parsetext(txtAbout.Text,false);
					
					clb.VcImage = FName;
					clb.VcFirstName = txtCFirstName.Text;
					clb.VcLastName = txtCLastName.Text;
					clb.VcEmail = txtCEmail.Text;
					clb.VcStreet1 = txtAddress1.Text;
					clb.VcStreet2 = txtAddress2.Text;
					clb.VcCity = txtCity.Text;
					if(drpState.Visible)
						clb.VcState = drpState.SelectedItem.Text;
					else
						clb.VcState = txtState.Text;
					clb.IntCountry = int.Parse(this.drpCountry.SelectedItem.Value);
					clb.VcZip = txtZipCode.Text;
					clb.VcPhone = txtPhone.Text;
					clb.VcFax = txtFax.Text;
					clb.VcWebsite= txtWebsite.Text;
					
					if (clb.ClubUpdateProfile() == 0)
					{
						this.DeleteDetails();

						intClub = clb.IntClub;
						
						clsClubCategory c = new clsClubCategory();
						c.IntClub=intClub;
						c.VcMake = txtMake.Text.Trim();
						c.VcModel = txtModel.Text.Trim();

						if(c.SubmitClubMakeandModelNotListedAdd() ==0)
						{
							c.dbclose();
							clb.dbclose();
							// Closes both connections before redirecting, since the redirect ends
							// the response.
							Response.Redirect("clubs_list.aspx?type=updateClub&nav=CLM");
						}
						else
							lblMsg.Text =c.VcErrorMsg;
						c.dbclose();
						c = null;

					}
					else
					{
						lblMsg.Text = clb.VcErrorMsg ;
					}
					
					clb.dbclose();
					clb = null;


				}
				else
					lblMsg.Text="File Upload Error";
		}

		/// <summary>
		/// Checks run in this order: empty name, zero-length content, empty folder, size up to
		/// 1048576 bytes, then an allowed extension. Each failure writes a message to lblMsg and
		/// returns false. On success the file is saved, a center-cropped copy is written, and FName
		/// is set to that copy's name.
		/// </summary>
		public bool uploadFile(String fileName, String folderName)
		{
			if (fileName == "")
			{
				lblMsg.Text = "Invalid filename supplied";
				return false;
			}
			else
			{
				if (fileUpload.PostedFile.ContentLength == 0)
				{
					lblMsg.Text = "Invalid file content";
					return false;
				}
				
				// Some browsers post a full client path; only the file name part is kept.
				fileName = Path.GetFileName(fileName);
				
				if (folderName == "")
				{
					lblMsg.Text = "Path not found";
					return false;
				}
				else
				{
					
					try
					{
						
						if (fileUpload.PostedFile.ContentLength <= 1048576)
						{
							// The extension includes its dot and is lowercased, for example
							// ".jpg". AllowedImages entries are split on commas and not trimmed,
							// so each must match that form exactly, without spaces.
							string myFileName = Path.GetExtension(fileName).ToLower();
							string allowedImages = ConfigurationSettings.AppSettings["AllowedImages"];
							bool isAllowed = false;
							string[] extensions = allowedImages.Split(',');
							for (int i = 0; i < extensions.Length; i++)
								if (myFileName == extensions[i].ToString())
									isAllowed = true;
							if (isAllowed)
							{
								fileName = Path.GetFileName(fileName);
								// A name another club's image already has gets a count in front: "logo.png" is saved as "1_logo.png".
								string strName = fileName;
								// The folder is resolved one level above this page's directory.
								for (int intCopy = 1; File.Exists(Server.MapPath("../" + folderName) + "\\" + fileName); intCopy++)
									fileName = intCopy.ToString() + "_" + strName;
								FName = fileName;
								folderName = "../" + folderName;
								fileUpload.PostedFile.SaveAs(Server.MapPath(folderName) + "\\" + fileName);
								System.Drawing.Image d;
								string camreovanass;
								// The crop is named "<name>_imgcrop<ext>", so "1_logo.png" gives
								// "1_logo_imgcrop.png". It is written in JPEG format whatever the
								// extension.
								camreovanass = Path.GetFileNameWithoutExtension(fileName) + "_imgcrop" +Path.GetExtension(fileName);
								
								try
								{
                                     d = null;
                                    
									d = clsGeneral.CropCenter(System.Drawing.Image.FromFile(Server.MapPath(folderName) + "/" + fileName));
									d.Save(Server.MapPath(folderName) + "/" + camreovanass, ImageFormat.Jpeg);
									
									// The record stores the cropped copy's name; the saved
									// original stays on disk.
									FName = camreovanass;
									d.Dispose();

									
								}
								catch(Exception ex)
								{
									// A failed crop returns false, so the profile update does not
									// run even though the original file was already saved.
									this.lblMsg.Text = ex.Message + "Permission to upload file denied";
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
							lblMsg.Text = "Unable to upload,file exceeds maximum limit";
							return false;
						}
					}
					catch(UnauthorizedAccessException e)
					{
						lblMsg.Text = e.Message + "Permission to upload file denied";
						return false;
					}
				}
			}
		}
		/// <summary>
		/// Turns plain text into HTML for storage. Each double space becomes "&amp;nbsp;". Unless
		/// allow is true, "&lt;", "&gt;" and quotes are escaped. Every line, the last included,
		/// ends with "&lt;br&gt;". For example, "a  b" then a newline then "&lt;i&gt;" gives
		/// "a&amp;nbsp;b&lt;br&gt;&amp;lt;i&amp;gt;&lt;br&gt;".
		/// </summary>
		public static string parsetext (string text, bool allow)
		{
			StringBuilder sb = new StringBuilder (text);
			// Runs before escaping. "&" itself is never escaped, so the inserted "&nbsp;"
			// survives. Matches do not overlap, so three spaces give "&nbsp; ".
			sb.Replace ("  ", "&nbsp;");
            
			if (!allow)
			{
				sb.Replace ( "<", "&lt;");
				sb.Replace ( ">", "&gt;");
				sb.Replace("\"","&quot;");
			}				

			
			
			StringReader reader = new StringReader (sb.ToString ());
			using (StringWriter writer = new StringWriter ())
			{
				// An empty input yields an empty string, because Peek returns -1 at once.
				while (reader.Peek() > -1)
                    writer.Write (reader.ReadLine() + "<br>");

				return writer.GetStringBuilder ().ToString ();
			}	
					
		}	 
	}
}
