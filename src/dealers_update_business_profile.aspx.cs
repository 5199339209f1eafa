/*
 * Loads and saves a member's business profile. On the first request it fills the category, country
 * and state lists, then copies the member's stored business row (found by the "mid" cookie) into
 * the form. On submit it either only clears the business flag, when the radio list value is "0",
 * or saves every field, along with an optional uploaded image that is stored on disk plus a
 * center-cropped JPEG copy. SetValControls and the country handler switch validators on and off to
 * match the chosen options and the visible state control. The stored image name is kept between
 * requests in the "vcBusiImage" cookie.
 */
namespace Classic
{
	#region Using Directives
	using System;
	using System.IO;
	using System.Text;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Data.SqlClient;
	using System.Configuration;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	#endregion
	
	public class dealers_update_business_profile : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlInputFile busiPhoto;
		protected System.Web.UI.WebControls.RegularExpressionValidator regZip;
		protected System.Web.UI.HtmlControls.HtmlInputCheckBox chk1;
		protected System.Web.UI.HtmlControls.HtmlGenericControl spStar;
		protected System.Web.UI.WebControls.DropDownList ddlBCategory;
		protected System.Web.UI.WebControls.DropDownList ddlBState;
		protected System.Web.UI.WebControls.DropDownList ddlBCountry;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlBCompany;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlBCategory;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlBPhone;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlBStreet1;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlBCity;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlBCoutry;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlBState;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlBZip;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlBAboutus;
		protected System.Web.UI.WebControls.CustomValidator vldPrivacyCheck;
		protected System.Web.UI.WebControls.ImageButton ibtnUpdate;
		/// <summary>
		/// Empty means no upload error. uploadFile sets a message on each failure path, and
		/// ibtnUpdate_Click saves only while this is still empty.
		/// </summary>
		protected string photoErr="";
		protected System.Web.UI.WebControls.RadioButtonList rblBusiness;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlBStatetxt;
		protected System.Web.UI.WebControls.TextBox txtBCompany;
		protected System.Web.UI.WebControls.TextBox txtBAboutus;
		protected System.Web.UI.WebControls.TextBox txtBPhone;
		protected System.Web.UI.WebControls.TextBox txtBStreet1;
		protected System.Web.UI.WebControls.TextBox txtBCity;
		protected System.Web.UI.WebControls.TextBox txtBState;
		protected System.Web.UI.WebControls.TextBox txtBZip;
		protected System.Web.UI.WebControls.TextBox txtBStreet2;
		protected System.Web.UI.WebControls.TextBox txtBFax;
		protected System.Web.UI.WebControls.TextBox txtBURL;
		protected System.Web.UI.WebControls.TextBox txtBEmail;
		protected System.Web.UI.WebControls.Label lblView;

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
			this.ddlBCountry.SelectedIndexChanged += new System.EventHandler(this.ddlBCountry_SelectedIndexChanged);
			this.rblBusiness.SelectedIndexChanged += new System.EventHandler(this.rblBusiness_SelectedIndexChanged);
			this.ibtnUpdate.Click += new ImageClickEventHandler (this.ibtnUpdate_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Only the first request loads data. On postback the controls keep their posted values
			// and the event handlers run instead.
			if (!Page.IsPostBack) 
			{
				//'check if user has a trial account, if so redirect to thank you page
				if (Page.Request.Cookies["mid"]!=null && Page.Request.Cookies["mid"].Value.Length>0 && Page.Request.Cookies["intPlanType"]!=null && Page.Request.Cookies["intPlanType"].Value == "5")
                    Response.Redirect("thankyou.aspx?type=trial");

				// The lists must be bound before the stored values below are matched by
				// FindByValue and FindByText. The states for country value "233" are preloaded
				// before the stored country is known.
				BindBusinessCategory();
				BindCountries();
				this.StateGet("233");
				clsMemberBusiness mb=new clsMemberBusiness();
				// Requires the "mid" cookie to hold an integer member id.
				mb.IntMemberId = Convert.ToInt32(this.Request.Cookies["mid"].Value);
				SqlDataReader dr;
				dr = mb.MemberBuisnessSelectByIntMemberId();
				// Every returned row is copied into the same controls, so with several rows the
				// last non-null value for each column wins.
				while (dr.Read())
				{
					// The else pairs with the inner if. True selects the first radio item and
					// false the second. A null leaves the default selection.
					if (dr["bCater"]!= DBNull.Value)
						if ((bool)dr["bCater"])
							this.rblBusiness.SelectedIndex=0;
						else
							this.rblBusiness.SelectedIndex=1;					
					if(dr["vcCompanyName"] != DBNull.Value)
						this.txtBCompany.Text =(string) dr["vcCompanyName"];
					// When no item has the stored value, IndexOf gets -1 and the list ends up with
					// nothing selected.
					if(dr["intBusinessId"] != DBNull.Value)
						this.ddlBCategory.SelectedIndex = this.ddlBCategory.Items.IndexOf(this.ddlBCategory.Items.FindByValue( dr["intBusinessId"].ToString()));
					if(dr["vcPhone"] != DBNull.Value)
						this.txtBPhone.Text = (string) dr["vcPhone"];
					if(dr["vcFax"] != DBNull.Value)
						this.txtBFax.Text =  (string)dr["vcFax"];
					if(dr["vcURL"] != DBNull.Value)
						this.txtBURL.Text =  (string)dr["vcURL"];
					if(dr["vcBEmail"] != DBNull.Value)
						this.txtBEmail.Text =  (string)dr["vcBEmail"];
					if(dr["vcSAddress"] != DBNull.Value)
						this.txtBStreet1.Text =  (string)dr["vcSAddress"];
					if(dr["vcSAddress2"] != DBNull.Value)
						this.txtBStreet2.Text =  (string)dr["vcSAddress2"];
					if(dr["vcCity"] != DBNull.Value)
						this.txtBCity.Text =   (string)dr["vcCity"];
					if(dr["intCountry"] != DBNull.Value)
					{
						this.ddlBCountry.SelectedIndex= this.ddlBCountry.Items.IndexOf(this.ddlBCountry.Items.FindByValue( dr["intCountry"].ToString()));
						// The state is only restored when a country is stored. For country values
						// "233" and "43" the state list is rebound and matched by state name,
						// because the save path writes the dropdown's text, not its id. For any
						// other country the free-text box is shown and its asterisk is hidden.
						if(dr["vcState"] != DBNull.Value)
							if(ddlBCountry.SelectedItem.Value == "233" || ddlBCountry.SelectedItem.Value == "43")
							{
								StateGet(ddlBCountry.SelectedItem.Value);
								txtBState.Visible =false;
								rqlBStatetxt.Enabled=false;
								rqlBState.Enabled=true;
								ddlBState.Visible=true;
								ddlBState.SelectedIndex = ddlBState.Items.IndexOf(ddlBState.Items.FindByText( (string)dr["vcState"]));
							}
							else
							{
								txtBState.Visible =true;
								rqlBStatetxt.Enabled=false;
								ddlBState.Visible=false;
								rqlBState.Enabled=false;
								txtBState.Text =dr["vcState"].ToString();
								spStar.Style.Add("display","none");
							}
					}
					if(dr["vcZip"] != DBNull.Value)
						this.txtBZip.Text =  (string)dr["vcZip"];
					if(dr["vcAboutUs"] != DBNull.Value)
					{
						// Undoes parsetext's encoding for editing. For example, stored
						// "Hi<br>there" becomes "Hi\r\nthere". Doubled single quotes are then
						// collapsed to one.
						string strChange =dr["vcAboutUs"].ToString().Replace("<br>","\r\n").Replace("&nbsp;", " ").Replace("&quot;","\"");
						this.txtBAboutus.Text  = strChange.ToString().Trim().Replace("''","'");
					}
					if(dr["vcImage"] != DBNull.Value)
					{
						// Both cookies receive the stored image name. ibtnUpdate_Click reads
						// "vcBusiImage" back to keep the current image when no new file is posted.
						Response.Cookies["vcImage"].Value =(string) dr["vcImage"];
						Response.Cookies["vcBusiImage"].Value =(string) dr["vcImage"];
						if(Response.Cookies["vcImage"].Value.Length>0)
						{
							// The View link is shown only when an image name is stored. It opens
							// viewimage.aspx with type=b in a popup window.
							this.lblView.Text="<a href='#' onclick=Javascript:window.open('viewimage.aspx?type=b','window','toolbar=0,statusbar=0,scrollbars=1,resizable=1,location=0,menubar=0,width=900,height=600,top=50,left=50')>View</a>";
							lblView.Visible=true;
						}
					}
				}
				dr.Close();
				mb.dbclose();
				mb=null;
				// Runs after the radio selection is restored, so the validators match the loaded
				// business choice.
				SetValControls();
			}
		}

		private void ibtnUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Validators disabled by SetValControls are skipped, so the "0" choice passes with the
			// fields left empty.
			if (Page.IsValid) 
			{

				// Value 0 only sets the flag to false on an existing record and then redirects. No
				// record is inserted when none exists.
				if(Convert.ToInt32(this.rblBusiness.SelectedValue)==0)
				{
					//update the business tag to false for this member
					clsMemberBusiness mb=new clsMemberBusiness();
					if (Request.Cookies["mid"]!= null)
					{
						mb.IntMemberId=Convert.ToInt32(Request.Cookies["mid"].Value);
						if(mb.MemberBuisnessSelectByIntMemberId().HasRows)
						{
							mb.BCater=false;
							int retVal = mb.MemberBuisnessUpadteByIntMemberId();
						}
						mb.dbclose();
					}

					mb=null;
					Response.Redirect("thankyou.aspx?type=DUR");
				}
				else
				{
					// Upload is tried only when the browser sent a file name. A failed upload
					// leaves photoErr set, which blocks the save and shows the message instead.
					string tmpImageName="";
					string filename =  this.busiPhoto.PostedFile.FileName.ToString();
					if (filename!="")
						tmpImageName = uploadFile(filename, ConfigurationSettings.AppSettings["BusinessPath"]);
					if (photoErr.Length==0) 
					{
						clsMemberBusiness mb = new clsMemberBusiness();
                        mb.IntMemberId = Convert.ToInt32(Request.Cookies["mid"].Value);
						mb.BCater=(Convert.ToInt32(this.rblBusiness.SelectedValue)==1)?true:false;
						mb.VcCompanyName = this.txtBCompany.Text;
						// Index 0 is the "Select..." placeholder, so in that case IntBusinessId is
						// not assigned.
						if (this.ddlBCategory.SelectedIndex>0)
							mb.IntBusinessId = Convert.ToInt32(this.ddlBCategory.SelectedValue);
						mb.VcPhone = this.txtBPhone.Text;
						mb.VcFax =  this.txtBFax.Text ;
						mb.VcURL = this.txtBURL.Text;
						mb.VcBEmail = this.txtBEmail.Text;
						mb.VcSAddress = this.txtBStreet1.Text;
						mb.VcSAddress2 = this.txtBStreet2.Text;
						mb.VcCity = this.txtBCity.Text;
						// Visibility decides where the state comes from. The dropdown contributes
						// its text, matching the text lookup used when loading.
						if (this.txtBState.Visible )
							mb.VcState = this.txtBState.Text;
						else
							mb.VcState = this.ddlBState.SelectedItem.Text;
						mb.VcZip = this.txtBZip.Text;
						mb.IntCountry = Convert.ToInt32 (this.ddlBCountry.SelectedValue);
						// Stored with HTML disabled, so tags are escaped and line breaks become
						// <br>.
						mb.VcAboutUs = parsetext(this.txtBAboutus.Text, false);
						// With no new upload, the name saved in the cookie during the first load
						// is reused. Without that cookie the image is cleared.
						if(tmpImageName.Length>0)
							mb.VcImage = tmpImageName;
						else
						{
							if(this.Request.Cookies["vcBusiImage"]!=null)
								mb.VcImage= this.Request.Cookies["vcBusiImage"].Value;
							else
								mb.VcImage=  "";
						}
						mb.VcMiniSiteName="";
                            // A return value of 0 is treated as success and redirects. Any other
                            // value keeps the user on the form.
                            if (mb.MemberBusinessInsert() == 0)
                                Response.Redirect("thankyou.aspx?type=DUR");
                            else
                                lblMessage.Text = "Please review all the fields";
					}
					else
						lblMessage.Text =this.photoErr;
				}
			}	
		}

		private void rblBusiness_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.SetValControls();
		}

		/// <summary>
		/// Radio value "0" disables the required-field validators and clears the message. Any other
		/// value enables them all.
		/// </summary>
		private void SetValControls() 
		{
			if (this.rblBusiness.SelectedValue =="0") 
			{
				rqlBCompany.Enabled = false;
				rqlBAboutus.Enabled =false;
				rqlBCategory.Enabled = false;
				rqlBCity.Enabled = false;
				rqlBCoutry.Enabled = false;
				rqlBPhone.Enabled = false;
				rqlBState.Enabled = false;
				rqlBStreet1.Enabled = false;
				rqlBZip.Enabled = false;
				lblMessage.Text="";
			} 
			else 
			{
				rqlBCompany.Enabled = true;
				rqlBAboutus.Enabled =true;
				rqlBCategory.Enabled = true;
				rqlBCity.Enabled = true;
				rqlBCoutry.Enabled = true;
				rqlBPhone.Enabled = true;
				rqlBState.Enabled = true;
				rqlBStreet1.Enabled = true;
				rqlBZip.Enabled = true;				
			}
		}

		private void BindBusinessCategory() 
		{
			clsBusinessCategory bc =new clsBusinessCategory();
			this.ddlBCategory.DataSource = bc.BusinessCategorySelectAll();
			this.ddlBCategory.DataValueField ="intBusinessId";
			this.ddlBCategory.DataTextField = "vcName";
			this.ddlBCategory.DataBind();
			// The placeholder is inserted after binding, so data items start at index 1.
			this.ddlBCategory.Items.Insert(0,"Select...");
			bc.dbclose();
			bc=null;
		}

		public void BindCountries() 
		{
			clsGeneral gn = new clsGeneral ();
			this.ddlBCountry.DataSource = gn.CountrySelectAll();
			this.ddlBCountry.DataValueField="intCountry";
			this.ddlBCountry.DataTextField="CName";
			this.ddlBCountry.DataBind();
			this.ddlBCountry.Items.Insert(0,"Select...");
			// Selects by position, not by value: index 233 counts the placeholder at index 0.
			this.ddlBCountry.SelectedIndex=233;
			gn.dbclose();
			gn=null;
		}

		/// <summary>
		/// Switches the form to dropdown mode for the state. It loads the states for the given
		/// country value, passed through VcCountryname, and resets the selection to the
		/// placeholder. Callers that restore a stored state must select it after this call.
		/// </summary>
		public void StateGet(string strCountry) 
		{
			txtBState.Visible =false;
			rqlBStatetxt.Enabled=false;
			ddlBState.Visible=true;
			rqlBState.Enabled=true;
			clsGeneral gn = new clsGeneral ();
			spStar.Style.Add("display","inline");
			gn.VcCountryname   = strCountry;
			
			ddlBState.DataSource = gn.StateGet();
			ddlBState.DataTextField="vcStateName";
			ddlBState.DataValueField = "intStateID";
			ddlBState.DataBind();
			ddlBState.Items.Insert(0,"Select...");
			ddlBState.SelectedIndex=0;
			gn.dbclose();
			gn=null;
		}

		private void ddlBCountry_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//Check if selected country is United States of America
			if(ddlBCountry.SelectedItem.Value == "233" || ddlBCountry.SelectedItem.Value == "43")
			{
				StateGet(ddlBCountry.SelectedItem.Value);
				ddlBState.Visible = true;
				rqlBState.Enabled=true;
				txtBState.Visible = false;
				rqlBStatetxt.Enabled=false;
			}
			else
			{
				txtBState.Visible = true;
				rqlBStatetxt.Enabled=false;
				ddlBState.Visible=false;
				rqlBState.Enabled=false;
				this.spStar.Style.Add("display","none");
			}
		}

		/// <summary>
		/// Encodes user text for storage. Double spaces become &amp;nbsp; (non-overlapping, so
		/// three spaces give "&amp;nbsp; "). With allow false, &lt;, &gt; and " are escaped. Every
		/// line, including the last, gets a trailing &lt;br&gt;. Example: "a  b\n&lt;c&gt;" becomes
		/// "a&amp;nbsp;b&lt;br&gt;&amp;lt;c&amp;gt;&lt;br&gt;". Empty input returns "".
		/// </summary>
		public static string parsetext(string text, bool allow) 
		{
			StringBuilder sb = new StringBuilder(text);

			sb.Replace ( "  ", "&nbsp;" );    // doublespaces
			if ( !allow ) 
			{   // no HTML
				sb.Replace ( "<", "&lt;" );
				sb.Replace ( ">", "&gt;" );
				sb.Replace ( "\"", "&quot;" );    // double quotes
			}

			// generate the string
			StringReader sr = new StringReader(sb.ToString());
			StringWriter sw = new StringWriter();
			while (sr.Peek() > -1) 
			{
				// ReadLine accepts \r\n, \n or \r endings and drops them, so each kind of line
				// break becomes a single <br>.
				sw.Write(sr.ReadLine() + "<br>"); // Linebreaks (CRLF -> <br>)
			}
			return sw.GetStringBuilder().ToString();
		}

		/// <summary>
		/// Returns the stored file name, or "" with photoErr set. The checks run in order: a name
		/// is given, content is non-empty, a folder is given, the size is at most 1048576 bytes,
		/// and the extension is allowed. Only after all of them pass is the file saved and then
		/// cropped.
		/// </summary>
		public string uploadFile(string fileName,string folderName) 
		{
			if (fileName == "") 
			{
				photoErr="Invalid filename supplied";
				return "";
			}
			else if (this.busiPhoto.PostedFile.ContentLength == 0) 
			{
				photoErr="Invalid file content";
				return "";
			}
			else 
			{
				// strip out the file portion only.
				fileName = Path.GetFileName(fileName);
			}
			if (folderName == "") 
			{
				photoErr= "Path not found";
				return "";
			}
			try 
			{
				// check file size permitted (1MB value defined in bytes)
				if ( busiPhoto.PostedFile.ContentLength<=1048576) 
				{			
					//Check if uploaded file is valid type
					string tmpExt = Path.GetExtension (fileName).ToLower();
					char[] delimiter= new Char[]{','};
					Boolean validFile=false;
					// Path.GetExtension includes the dot and is lowercased, so entries in the
					// AllowedImages setting must be comma-separated, lowercase and dotted, such as
					// ".jpg", with no surrounding spaces.
					string[] imageTypes = System.Configuration.ConfigurationSettings.AppSettings["AllowedImages"].Split(delimiter);
					for (int i=0; i<imageTypes.Length;i++)
					{
						if ( tmpExt == imageTypes[i].ToString())
							validFile=true;
					}
	
					if (validFile) 
					{
						// The name is prefixed with the current minute. For example, at minute 7
						// "shop.jpg" becomes "7shop.jpg", and if that exists then "7_1shop.jpg",
						// "7_2shop.jpg" and so on until a free name is found.
						string tmpInd = System.DateTime.Now.Minute.ToString();
						for(int intCopy=1;System.IO.File.Exists(Server.MapPath(folderName)+ "\\"+tmpInd+fileName);intCopy++)
							tmpInd = System.DateTime.Now.Minute.ToString()+"_"+intCopy.ToString();
						string tmpImage=tmpInd+fileName;
						busiPhoto.PostedFile.SaveAs( Server.MapPath(folderName)+ "\\"+tmpImage);
						// For the example above this gives "7_1shop_imgcrop.jpg". The original
						// extension is kept even though the image is saved as JPEG.
						string thumbfileName =tmpInd.ToString()+System.IO.Path.GetFileNameWithoutExtension(fileName) +"_imgcrop"+ System.IO.Path.GetExtension(fileName);
						try 
						{
							System.Drawing.Image tmpBmp = null;
							tmpBmp = clsGeneral.CropCenter(System.Drawing.Image.FromFile(Server.MapPath(folderName)+ "/"+tmpImage));
							tmpBmp.Save(Server.MapPath(folderName)+ "/"+thumbfileName, System.Drawing.Imaging.ImageFormat.Jpeg);
							// The cropped copy's name, not the uploaded original's, is what gets
							// returned and stored.
							tmpImage=thumbfileName;
							tmpBmp.Dispose();
						}
						catch(Exception oe)
						{
							// Any failure while loading, cropping or saving the image is reported
							// here. The uploaded original stays on disk.
							photoErr = oe.Message + "Permission to upload file denied";
							return "";
						}

						return tmpImage;
					} 
					else 
					{
						photoErr="Invalid file type";
						return "";
					}
				} 
				else 
				{
					photoErr="Unable to upload,file exceeds maximum limit";
					return "";
				}			
			} 
			catch (UnauthorizedAccessException oe) 
			{
				photoErr = oe.Message + "Permission to upload file denied";
				return "";
			}
		}
	}
}
