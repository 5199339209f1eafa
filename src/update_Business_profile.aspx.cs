/*
 * Lets a member view and edit a business profile. On first load, Page_Load fills the category,
 * country and state dropdowns. It then reads the member's business row into the controls, using
 * the id in the "mid" cookie, and keeps any saved image name in cookies. A country change switches
 * between a state dropdown (country values "233" and "43") and a free-text state box, and the
 * business radio list turns the required validators on or off through SetValControls. On submit,
 * ibtnUpdate_Click either clears the business flag, or uploads an optional photo through
 * uploadFile, encodes the about-us text with parsetext and saves the profile; upload failures come
 * back in the shared photoErr field.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Classic 
{
	public class members_update_Business_profile : System.Web.UI.Page 
	{
		protected System.Web.UI.WebControls.RadioButtonList rblBusiness;
		protected System.Web.UI.WebControls.TextBox txtBCompany;
		protected System.Web.UI.WebControls.DropDownList ddlBCategory;
		protected System.Web.UI.WebControls.TextBox txtBPhone;
		protected System.Web.UI.WebControls.TextBox txtBFax;
		protected System.Web.UI.WebControls.TextBox txtBURL;
		protected System.Web.UI.WebControls.TextBox txtBEmail;
		protected System.Web.UI.WebControls.TextBox txtBStreet1;
		protected System.Web.UI.WebControls.TextBox txtBStreet2;
		protected System.Web.UI.WebControls.TextBox txtBCity;
		protected System.Web.UI.WebControls.DropDownList ddlBCountry;
		protected System.Web.UI.WebControls.DropDownList ddlBState;
		protected System.Web.UI.WebControls.TextBox txtBState;
		protected System.Web.UI.WebControls.TextBox txtBZip;
		protected System.Web.UI.WebControls.TextBox txtBAboutus;
		protected System.Web.UI.WebControls.CheckBox chkPolicy;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlBCompany;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlBCategory;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlBPhone;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlBStreet1;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlBCity;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlBCountry;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlBCoutry;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlBZip;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlBAboutus;
		protected System.Web.UI.WebControls.CustomValidator vldPrivacyCheck;
		protected System.Web.UI.WebControls.ImageButton ibtnUpdate;
		protected System.Web.UI.HtmlControls.HtmlInputFile busiPhoto;
		protected System.Web.UI.WebControls.RegularExpressionValidator regZip;
		protected System.Web.UI.WebControls.RegularExpressionValidator regBZip;
		/// <summary>
		/// Error text from uploadFile; an empty string means the upload succeeded or never ran, and
		/// ibtnUpdate_Click only saves when it is still empty.
		/// </summary>
		protected string photoErr = "";
		/// <summary>
		/// Guards the state dropdown, while rqlBStatetxt guards the state text box; each is toggled
		/// together with the visibility of its control.
		/// </summary>
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlBState;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlBStatetxt;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Label lblView;
		protected System.Web.UI.HtmlControls.HtmlInputCheckBox chk1;
		/// <summary>
		/// Marker shown inline when the state dropdown is in use and hidden when the free-text
		/// state box is shown.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlGenericControl spStar;

	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if(!Page.IsPostBack)
			{
				BindBusinessCategory();
	
				BindCountries();
				// Preloads states for country value "233"; if the saved country differs, the state
				// handling inside the loop rebinds or hides this list.
				StateGet("233");
				clsMemberBusiness bal = new clsMemberBusiness();
				bal.IntMemberId = Convert.ToInt32(Request.Cookies["mid"].Value);
				SqlDataReader dr = bal.MemberBuisnessSelectByIntMemberId();
				// Cleared first so a member with no saved image posts back an empty name rather
				// than a previous member's value.
				Response.Cookies["vcBusiImage"].Value = "";
				while(dr.Read())
				{
					if(dr["bCater"]!=System.DBNull.Value)
					{
						// A true bCater selects the first radio item and a false one the second; a
						// null value leaves the list unselected.
						if((bool)dr["bCater"])
							rblBusiness.SelectedIndex=0;
						else
							rblBusiness.SelectedIndex=1;
					}
					if(dr["vcCompanyName"]!=System.DBNull.Value)
						txtBCompany.Text= (string)dr["vcCompanyName"];
					// FindByValue returns null when the saved id is not in the list, and IndexOf
					// then gives -1.
					if(dr["intBusinessId"]!=System.DBNull.Value)
						ddlBCategory.SelectedIndex = (ddlBCategory.Items.IndexOf 
							(ddlBCategory.Items.FindByValue(dr["intBusinessId"].ToString())));
					if(dr["vcPhone"]!=System.DBNull.Value)
						txtBPhone.Text= (string)dr["vcPhone"];
					if(dr["vcFax"]!=System.DBNull.Value)
						txtBFax.Text= (string)dr["vcFax"];
					if(dr["vcURL"]!=System.DBNull.Value)
						txtBURL.Text= (string)dr["vcURL"];
					if(dr["vcBEmail"]!=System.DBNull.Value)
						txtBEmail.Text= (string)dr["vcBEmail"];
					if(dr["vcSAddress"]!=System.DBNull.Value)
						txtBStreet1.Text= (string)dr["vcSAddress"];
					if(dr["vcSAddress2"]!=System.DBNull.Value)
						txtBStreet2.Text= (string)dr["vcSAddress2"];
					if(dr["vcCity"]!=System.DBNull.Value)
						txtBCity.Text= (string)dr["vcCity"];
					if(dr["intCountry"]!=System.DBNull.Value)
					{
						ddlBCountry.SelectedIndex = (ddlBCountry.Items.IndexOf 
							(ddlBCountry.Items.FindByValue(dr["intCountry"].ToString())));
						if(dr["vcState"]!=System.DBNull.Value)
						{
							// The state is matched by text because the profile stores the state
							// name, not the dropdown's intStateID value.
							if(ddlBCountry.SelectedItem.Value =="233" || ddlBCountry.SelectedItem.Value =="43")
							{
								StateGet(ddlBCountry.SelectedItem.Value);
								txtBState.Visible = false;
								rqlBStatetxt.Enabled = false;
								ddlBState.Visible = true;
								rqlBState.Enabled = true;
								ddlBState.SelectedIndex = (ddlBState.Items.IndexOf 
									(ddlBState.Items.FindByText((string)dr["vcState"])));
							}
							else
							{
								txtBState.Visible = true;
								rqlBStatetxt.Enabled = false;
								ddlBState.Visible = false;
								rqlBState.Enabled = false;
								txtBState.Text=dr["vcState"].ToString();
								spStar.Style.Add("display","none");

							}

						}
					}
					if(dr["vcZip"]!=System.DBNull.Value)
						txtBZip.Text= (string)dr["vcZip"];
					if(dr["vcAboutUs"]!=System.DBNull.Value)
					{
						// Reverses parsetext for editing. For example, "a&nbsp;b<br>c<br>" becomes
						// "a b\r\nc\r\n", and Trim then drops the trailing line break.
						string str2=dr["vcAboutUs"].ToString().Replace("<br>","\r\n").Replace("&nbsp;"," ").Replace("&quot;","\"");
						txtBAboutus.Text=str2.ToString().Trim().Replace("''","'");
					}
					if(dr["vcImage"]!=System.DBNull.Value)
					{
						// The image name goes out in response cookies; on the next postback
						// ibtnUpdate_Click reads vcBusiImage back as the image to keep when no new
						// file is uploaded.
						Response.Cookies["vcImage"].Value= (string)dr["vcImage"];
						Response.Cookies["vcBusiImage"].Value= (string)dr["vcImage"];
						if((Response.Cookies["vcImage"].Value).Length>0)
						{
							lblView.Text = ("<a href='#' onclick=Javascript:window.open('viewimage.aspx?type=b','window','toolbar=0,statusbar=0,scrollbars=1,resizable=1,location=0,menubar=0,width=900,height=600,top=50,left=50')>View</a>");
							lblView.Visible=true;
						}
					}
				}
				dr.Close();
				bal.dbclose();
				bal = null;
				// Runs after the radio list is set from the saved row, so the validators match the
				// stored business choice.
				SetValControls();
			}//if
		}
		#region Business Category and Location logic 11 dec 2006
		private void BindBusinessCategory()
		{
			clsBusinessCategory bal = new clsBusinessCategory();
			ddlBCategory.DataSource = bal.BusinessCategorySelectAll();
			ddlBCategory.DataValueField="intBusinessId";
			ddlBCategory.DataTextField="vcName";
			ddlBCategory.DataBind();
			// The placeholder sits at index 0, which is why ibtnUpdate_Click reads the category
			// only when SelectedIndex is above 0.
			ddlBCategory.Items.Insert(0,"Select...");
			bal.dbclose();
			bal =null;
		}

		public void BindCountries()
		{
			clsGeneral bal = new clsGeneral();
			ddlBCountry.DataSource = bal.CountrySelectAll();
			ddlBCountry.DataValueField="intCountry";
			ddlBCountry.DataTextField="CName";
			ddlBCountry.DataBind();
			ddlBCountry.Items.Insert(0,"Select...");
			// Selects the item by position, and position 0 is the placeholder, so this is the
			// 233rd data row, not the item whose value is "233".
			ddlBCountry.SelectedIndex = 233;
			bal.dbclose();
			bal=null;
		}
		/// <summary>
		/// Binds the states for the given country value and shows the dropdown in place of the text
		/// box. The selection always resets to the "Select..." placeholder, so callers that restore
		/// a saved state must set it afterwards.
		/// </summary>
		public void StateGet(string strCountry)
		{
			txtBState.Visible = false;
			rqlBStatetxt.Enabled = false;
			ddlBState.Visible = true;
			rqlBState.Enabled = true;
			clsGeneral bal = new clsGeneral();
			spStar.Style.Add("display","inline");
			// VcCountryname receives the country value string, such as "233", not a display name.
			bal.VcCountryname = strCountry;
			ddlBState.DataSource = bal.StateGet();
			ddlBState.DataTextField="vcStateName";
			ddlBState.DataValueField="intStateID";
			ddlBState.DataBind();
			ddlBState.Items.Insert(0,"Select...");
			ddlBState.SelectedIndex = 0;
			bal.dbclose();
			bal = null;
		}

		#endregion

		/// <summary>
		/// Runs on postback when the country changes. Only country values "233" and "43" get a
		/// bound state dropdown; every other country gets the free-text box with no required
		/// marker.
		/// </summary>
		private void ddlBCountry_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ddlBCountry.SelectedItem.Value =="233" || ddlBCountry.SelectedItem.Value =="43")
			{
				StateGet(ddlBCountry.SelectedItem.Value);
				ddlBState.Visible = true;
				rqlBState.Enabled = true;
				txtBState.Visible = false;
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

		private void rblBusiness_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SetValControls();
		}
		/// <summary>
		/// Turns the required validators off when the radio value is "0" and on otherwise. In the
		/// on case, the state dropdown validator is enabled only for countries "233" and "43",
		/// which keeps the form's required set in line with the visible state control.
		/// </summary>
		private void SetValControls()
		{
			if(rblBusiness.SelectedValue=="0")
			{
				rqlBCompany.Enabled = false;
				rqlBCategory.Enabled = false;
				rqlBPhone.Enabled = false;
				rqlBStreet1.Enabled = false;
				rqlBCity.Enabled = false;
				rqlBCoutry.Enabled = false;
				rqlBState.Enabled = false;
				rqlBZip.Enabled = false;
				rqlBAboutus.Enabled = false;
				lblMessage.Text="";
			}
			else
			{
				rqlBCompany.Enabled = true;
				rqlBCategory.Enabled = true;
				rqlBPhone.Enabled = true;
				rqlBStreet1.Enabled = true;
				rqlBCity.Enabled = true;
				rqlBCoutry.Enabled = true;
				//State Required or not
				if(ddlBCountry.SelectedItem.Value=="233" || ddlBCountry.SelectedItem.Value=="43")
					rqlBState.Enabled = true;
				else
					rqlBState.Enabled = false;
				rqlBZip.Enabled = true;
				rqlBAboutus.Enabled = true;
			}
		}
		#region Submit button logic
		private void ibtnUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(Page.IsValid)
			{
				// Value 0 skips all field handling: an existing business row just has BCater set
				// false and is updated, and the member is always redirected.
				if(Convert.ToInt32(rblBusiness.SelectedValue)==0)//Not a member
				{
					clsMemberBusiness p = new clsMemberBusiness();
					if(Request.Cookies["mid"]!=null)
					{
						p.IntMemberId=Convert.ToInt32(Request.Cookies["mid"].Value);
						// Without an existing row nothing is written, so declining a business
						// never creates a profile.
						if(p.MemberBuisnessSelectByIntMemberId().HasRows)
						{
							p.BCater = false;
							int i4=p.MemberBuisnessUpadteByIntMemberId();
						}
						p.dbclose();
					}
					p=null;				
					Response.Redirect("thankyou.aspx?type=MUR");
				}
				else
				{

					string strFile="";
					// An empty file box means no upload, so strFile stays empty and the saved
					// image name is reused below.
					string fname = busiPhoto.PostedFile.FileName.ToString().Trim();
					if(fname!="")
						strFile = uploadFile(fname,ConfigurationSettings.AppSettings["BusinessPath"]);

					if(photoErr.Length ==0)
					{
						clsMemberBusiness bal = new clsMemberBusiness();
						bal.IntMemberId = Convert.ToInt32(Request.Cookies["mid"].Value);
						#region upadte logic

						// This branch only runs for nonzero values, so only a value of 1 sets
						// BCater true.
						if(Convert.ToInt32(rblBusiness.SelectedValue)==1)
							bal.BCater=true;
						else
							bal.BCater=false;
						bal.VcCompanyName=txtBCompany.Text;
						if(ddlBCategory.SelectedIndex>0)
							bal.IntBusinessId = Convert.ToInt32(ddlBCategory.SelectedValue);
						bal.VcPhone=txtBPhone.Text;
						bal.VcFax=txtBFax.Text;
						bal.VcURL=txtBURL.Text;
						bal.VcBEmail=txtBEmail.Text;
						bal.VcSAddress=txtBStreet1.Text;
						bal.VcSAddress2=txtBStreet2.Text;
						bal.VcCity=txtBCity.Text;
						// The visible state control decides the source: free text for other
						// countries, the selected dropdown text otherwise.
						if(txtBState.Visible==true)
							bal.VcState=txtBState.Text;
						else
							bal.VcState=ddlBState.SelectedItem.Text;
						bal.VcZip=txtBZip.Text;
						bal.IntCountry = Convert.ToInt32(ddlBCountry.SelectedValue);
						bal.VcAboutUs = parsetext(txtBAboutus.Text,false);
						// A new upload takes priority. Otherwise the name kept in the vcBusiImage
						// cookie since page load is reused, and if the cookie is absent the image
						// is set empty.
						if(strFile.Length>0)
							bal.VcImage = strFile;
						else if(Request.Cookies["vcBusiImage"]!=null)
							bal.VcImage = Request.Cookies["vcBusiImage"].Value;
						else
							bal.VcImage ="";
						bal.VcMiniSiteName="";
						#endregion
						// A return of 0 is treated as success and redirects; any other value keeps
						// the member on the page with a message.
						if(bal.MemberBusinessInsert()==0)
						{
							Response.Redirect("thankyou.aspx?type=MUR");
						}
						else
						{
							lblMessage.Text = "Please review all the fields";
						}
					}//if(photoErr.Length ==0)
					else
					{
						lblMessage.Text = photoErr;
					}
				}
			}//if
		}
		#endregion
       #region code for uploading file
		/// <summary>
		/// Saves busiPhoto into the mapped folder and writes a centre-cropped JPEG copy next to it.
		/// It returns the cropped file's name, or "" with photoErr set on any failure. The
		/// uncropped upload stays on disk.
		/// </summary>
		public string uploadFile(string fileName,string folderName) 
		{
			// preliminary validation
			if (fileName=="") 
			{
				photoErr="Invalid filename supplied";
				return "";
			}
			if (busiPhoto.PostedFile.ContentLength == 0) 
			{
				photoErr="Invalid file content";
				return "";
			}

			// Strip off the path if IE supplied it.
			fileName = System.IO.Path.GetFileName(fileName);

			// Abort if the folderName is not supplied.
			if (folderName=="") 
			{
				photoErr="Path not found";
				return "";
			}

			// Write the file to the specified folder or abort if error.
			try 
			{
				// The limit is 1048576 bytes, one megabyte.
				if(busiPhoto.PostedFile.ContentLength <= 1048576) 
				{
					// GetExtension keeps the dot and is lowercased, so AllowedImages entries must
					// be comma-separated, lowercase, include the dot (".jpg") and have no spaces
					// to match.
					string mFileExtension = System.IO.Path.GetExtension(fileName).ToLower();
					string allowedExtensions = System.Configuration.ConfigurationSettings.AppSettings["AllowedImages"];
					char[] seperator = {','};
					bool allow = false;
					string[] strArray = allowedExtensions.Split(seperator);
					for(int j = 0 ; j < strArray.Length ; j++ )
					{
						if (mFileExtension == strArray[j].ToString())
							allow=true;
					}
					if(allow)
					{
						string strMinute = System.DateTime.Now.Minute.ToString();
						// Names are prefixed with the current minute and gain a counter until
						// unused. For example, at minute 7, "logo.png" becomes "7logo.png", or
						// "7_1logo.png" if that file exists, then "7_2logo.png", and so on.
						for(int intCopy=1;System.IO.File.Exists(Server.MapPath(folderName)  + "\\" + strMinute + fileName);intCopy++)
							strMinute = System.DateTime.Now.Minute.ToString() + "_" + intCopy.ToString();
						string mfile = strMinute + fileName;
						busiPhoto.PostedFile.SaveAs(Server.MapPath(folderName)  + "\\" + mfile);
						// The crop name keeps the original extension even though the crop is saved
						// in JPEG format: "7logo.png" gives "7logo_imgcrop.png".
						string strnewFileName = strMinute + System.IO.Path.GetFileNameWithoutExtension(fileName) + "_imgcrop" + (System.IO.Path.GetExtension(fileName)); //new file name for crop
						System.Drawing.Image mImage;
						try
						{
							mImage = null;
							mImage = Classic.clsGeneral.CropCenter(System.Drawing.Image.FromFile(Server.MapPath(folderName) + "/" + mfile)); // croping image from center
							mImage.Save(Server.MapPath(folderName) + "/" + strnewFileName, System.Drawing.Imaging.ImageFormat.Jpeg);
							mfile = strnewFileName;
							mImage.Dispose();	
						}
						catch (Exception err)
						{
							// Any failure in loading, cropping or saving the crop is reported with
							// this same permission message after the exception text.
							photoErr =err.Message + "Permission to upload file denied";
							return "";
						}
						return mfile;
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
			catch (UnauthorizedAccessException err) 
			{
				photoErr= err.Message + "Permission to upload file denied";
				return "";
			}
		}
        #endregion
		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent wires the Load, click and selection handlers before base.OnInit, so
		/// they are attached before the page raises those events.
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
			this.rblBusiness.SelectedIndexChanged += new System.EventHandler(this.rblBusiness_SelectedIndexChanged);
			this.ddlBCountry.SelectedIndexChanged += new System.EventHandler(this.ddlBCountry_SelectedIndexChanged);
			this.ibtnUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnUpdate_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		/// <summary>
		/// Encodes plain text for storage. Double spaces become "&amp;nbsp;", and when allow is
		/// false the characters &lt;, &gt; and " are escaped. Each line then gets "&lt;br&gt;"
		/// appended, so "a  b\r\nc" yields "a&amp;nbsp;b&lt;br&gt;c&lt;br&gt;".
		/// </summary>
		public static string parsetext(string text, bool allow)
		{
			//This is the StringBuilder that will be returned
			StringBuilder build = new StringBuilder(text);

			//Replace double spaces with a nonBreaking Space - 
			//this is to preserve user spacing
			build.Replace("  ","&nbsp;");

			//If allow is false, then don't allow HTML, and parse all tags
			if(allow == false)
			{
				build.Replace("<","&lt;");
				build.Replace(">","&gt;");
				build.Replace("\"","&quot;");
			}
			//Next, we need to create space for the line breaks that need to be
			//added. We do that with a stringreader and a stringwriter that
			//moves the string from the stringbuilder to the stringwriter,
			//adding <br> as it goes.
			StringReader read = new StringReader(build.ToString());
			StringWriter write = new StringWriter();	
			// Peek returns -1 only at the end, so a text ending in a line break does not gain an
			// extra empty "<br>", and an empty text returns "".
			while(read.Peek() > -1)
			{
				write.Write(read.ReadLine() + "<br>");
			}

			//we then return the stringwriter as a string back to the
			//StringBuilder
			return write.GetStringBuilder().ToString();
		}

	}
}
