/*
 * Lets a form edit the business details of the member whose id arrives in the "mid" query string,
 * and sends the user back to the member or dealer list depending on the "type" query value. On
 * first load it binds the category, country and state lists, then copies each non-null column of
 * the member's business record into the controls, switching between a state drop-down and a
 * free-text state box by country. On update, the non-business choice only clears the catering flag
 * on an existing record. Otherwise an optional photo goes through uploadFile, which reports
 * failure in the shared photoErr field, and all fields are saved with
 * MemberBuisnessInsertWithFeatured. SetValControls keeps the required validators in step with the
 * business choice.
 */
namespace Classic
{
	using System;
	using System.Data.SqlClient;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Configuration;
  
	using System.IO;
	using System.Text;
	using classes = Classic;

	///	<summary>
	///		Summary description for edit_member_business.
	///	</summary>
	public class edit_member_business : System.Web.UI.Page
	{
		protected HtmlInputFile busiPhoto;
		protected CheckBox chkFeatured;
		protected DropDownList ddlBCategory;
		protected DropDownList ddlBCountry;
		protected DropDownList ddlBState;
		protected ImageButton ibtnUpdate;
		protected Label lblHead;
		protected Label lblImageName;
		protected Label lblMessage;
		protected Label lblView;
		protected RadioButtonList rblBusiness;
		protected RegularExpressionValidator regZip;
		protected RequiredFieldValidator rqlBAboutus;
		protected RequiredFieldValidator rqlBCategory;
		protected RequiredFieldValidator rqlBCity;
		protected RequiredFieldValidator rqlBCompany;
		protected RequiredFieldValidator rqlBCoutry;
		protected RequiredFieldValidator rqlBPhone;
		protected RequiredFieldValidator rqlBState;
		protected RequiredFieldValidator rqlBStatetxt;
		protected RequiredFieldValidator rqlBStreet1;
		protected RequiredFieldValidator rqlBZip;
		/// <summary>
		/// Asterisk beside the state field; StateGet shows it and the free-text state mode hides
		/// it.
		/// </summary>
		protected HtmlGenericControl spStar;
		protected TextBox txtBAboutus;
		protected TextBox txtBCity;
		protected TextBox txtBCompany;
		protected TextBox txtBEmail;
		protected TextBox txtBFax;
		protected TextBox txtBPhone;
		protected TextBox txtBState;
		protected TextBox txtBStreet1;
		protected TextBox txtBStreet2;
		protected TextBox txtBURL;
		protected TextBox txtBZip;
		protected ValidationSummary ValidationSummary;

			/// <summary>
			/// Upload error text written by uploadFile and read by ibtnUpdate_Click right after the
			/// upload call; empty means no failure, including when no file was posted.
			/// </summary>
			protected string photoErr="";

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if(!Page.IsPostBack)
			{
				// Only the value "member" gives the member heading; any other value gives the
				// dealer heading, and a missing value leaves the heading from the markup.
				if(Request.QueryString["type"]!=null) 
				{
					if(Request.QueryString["type"]=="member") 				
						lblHead.Text="Edit Member Business: ";
					else				
						lblHead.Text="Edit Dealer Business: ";
				}	

				// The lists are bound before the record is read because the record selects items
				// in them by value or text.
				BindBusinessCategory();
				BindCountries();
				StateGet("233");
			
						
				// Without "mid" nothing is loaded and SetValControls is not called on first load.
				clsMemberBusiness objMemBus=new clsMemberBusiness();	

				if(Request.QueryString["mid"]!=null)
				{
					objMemBus.IntMemberId = System.Convert.ToInt32(Request.QueryString["mid"]);

					SqlDataReader dr = objMemBus.MemberBuisnessSelectByIntMemberId();

		
					// Every row overwrites the controls, so if several rows come back the last one
					// wins.
					while(dr.Read())
					{

                        if (dr["bFeatured"] != System.DBNull.Value)
						    if(dr["bFeatured"].ToString()=="True")
							    chkFeatured.Checked=true;
						    else
							    chkFeatured.Checked=false;
						    
						if(dr["bCater"]!=System.DBNull.Value)
							if((bool)dr["bCater"]==true)
								rblBusiness.SelectedIndex=0;//catering
							else
								rblBusiness.SelectedIndex=1;//non catering

						if(dr["vcCompanyName"]!=System.DBNull.Value)
							txtBCompany.Text=(string)dr["vcCompanyName"];
						// When no item matches, FindByValue returns null, IndexOf gives -1, and
						// the selection is cleared.
						if(dr["intBusinessId"]!=System.DBNull.Value)
							ddlBCategory.SelectedIndex=ddlBCategory.Items.IndexOf(ddlBCategory.Items.FindByValue(dr["intBusinessId"].ToString()));
						if(dr["vcPhone"]!=System.DBNull.Value)
							txtBPhone.Text=(string)dr["vcPhone"];
						if(dr["vcFax"]!=System.DBNull.Value)
							txtBFax.Text=(string)dr["vcFax"];
						if(dr["vcURL"]!=System.DBNull.Value)
							txtBURL.Text=(string)dr["vcURL"];
						if(dr["vcBEmail"]!=System.DBNull.Value)
							txtBEmail.Text=(string)dr["vcBEmail"];
						if(dr["vcSAddress"]!=System.DBNull.Value)
							txtBStreet1.Text=(string)dr["vcSAddress"];
						if(dr["vcSAddress2"]!=System.DBNull.Value)
							txtBStreet2.Text=(string)dr["vcSAddress2"];
						if(dr["vcCity"]!=System.DBNull.Value)
							txtBCity.Text=(string)dr["vcCity"];
						if(dr["intCountry"]!=System.DBNull.Value)
						{
							ddlBCountry.SelectedIndex=ddlBCountry.Items.IndexOf(ddlBCountry.Items.FindByValue(dr["intCountry"].ToString()));
						
							if(dr["vcState"]!=System.DBNull.Value)
							{
								if (ddlBCountry.SelectedItem.Value=="233" || ddlBCountry.SelectedItem.Value=="43") //if Country selected is US or canada
								{
									// Rebinding resets the state list to its prompt, so the stored
									// state is selected only after it.
									StateGet(ddlBCountry.SelectedItem.Value);
									txtBState.Visible=false;
									rqlBStatetxt.Enabled=false;
									ddlBState.Visible=true;
									rqlBState.Enabled=true;
									// Matched by text, because the update stores the selected
									// state's name rather than its id.
									ddlBState.SelectedIndex=ddlBState.Items.IndexOf(ddlBState.Items.FindByText((string)dr["vcState"]));

								}
								else
								{
									// Other countries use the free-text box, and the asterisk is
									// hidden.
									txtBState.Visible=true;
									rqlBStatetxt.Enabled=false;
									ddlBState.Visible=false;
									rqlBState.Enabled=false;
									txtBState.Text=dr["vcState"].ToString();
									spStar.Style.Add("display","none");
								}
								
							}
							
						}
						if(dr["vcZip"]!=System.DBNull.Value)
							txtBZip.Text=(string)dr["vcZip"];
						if(dr["vcAboutUs"]!=System.DBNull.Value)
						{
							// Undoes parsetext: <br> becomes a line break again, &nbsp; and &quot;
							// become characters again, and doubled apostrophes collapse to one.
							string temp=dr["vcAboutUs"].ToString().Replace("<br>","\r\n").Replace("&nbsp;"," ").Replace("&quot;","\"");
							txtBAboutus.Text=temp.ToString().Trim().Replace("''","'");
						}
						if(dr["vcImage"]!=System.DBNull.Value)
						{
							string imageName=dr["vcImage"].ToString().Trim();
							// The label holds the HTML-encoded name; the update decodes it again,
							// so a name with & or < survives the round trip.
							lblImageName.Text=HttpUtility.HtmlEncode(imageName);
							if(imageName.Length >0)
							{
								// UrlEncode leaves apostrophes alone, so they become %27 because
								// the URL sits inside a single-quoted JavaScript string.
								// HtmlAttributeEncode then protects the onclick attribute.
								string imageUrl="viewimage.aspx?img="+HttpUtility.UrlEncode(imageName).Replace("'","%27")+"&type=b";
								lblView.Text="<a href='#' onclick=\"Javascript:window.open('"+HttpUtility.HtmlAttributeEncode(imageUrl)+"','window','toolbar=0,statusbar=0,scrollbars=1,resizable=1,location=0,menubar=0,width=900,height=600,top=50,left=50')\">View</a>";
								lblView.Visible=true;
								Response.Cookies["vcImage"].Value =(string)dr["vcImage"] ;
							}
						}
						
					}
					// The reader is closed before the connection. SetValControls runs last so the
					// validators match the catering choice just loaded.
					dr.Close();
					objMemBus.dbclose();	
					objMemBus=null;
					SetValControls();
				}
			}
			
		}

		#region "Other Procudures"


		/// <summary>
		/// Stores free text as HTML. With allow false, "a  b\r\nc&lt;d" becomes
		/// "a&amp;nbsp;b&lt;br&gt;c&amp;lt;d&lt;br&gt;": each double space becomes one &amp;nbsp;,
		/// angle brackets and quotes are escaped, and every line, the last included, ends in
		/// &lt;br&gt;. Empty text gives "".
		/// </summary>
		public static string parsetext(string text, bool allow)
		{
			StringBuilder str = new StringBuilder(text);
			str.Replace("  ", "&nbsp;");
			if (!allow) 
			{
				str.Replace("<", "&lt;");
				str.Replace(">", "&gt;");
				str.Replace("\"", "&quot;");
			}
			StringReader sr = new StringReader(str.ToString());
			StringWriter sw = new StringWriter();
			while (sr.Peek() > -1) 
			{
				sw.Write(sr.ReadLine() + "<br>");
			}
			return sw.GetStringBuilder().ToString();
		}

		#endregion

		#region Dropdownbind
		public void BindCountries()
		{
			clsGeneral objGen = new clsGeneral();

			ddlBCountry.DataSource = objGen.CountrySelectAll();
			ddlBCountry.DataValueField = "intCountry";
			ddlBCountry.DataTextField = "CName";
			ddlBCountry.DataBind();
			// The prompt shifts every bound country down one position.
			ddlBCountry.Items.Insert(0,"Select...");
			ddlBCountry.SelectedIndex = 233;
			objGen.dbclose();	
			objGen=null;

		}

		private void BindBusinessCategory()
		{
			clsBusinessCategory objBusCat = new clsBusinessCategory();
			ddlBCategory.DataSource = objBusCat.BusinessCategorySelectAll();
			ddlBCategory.DataValueField = "intBusinessId";
			ddlBCategory.DataTextField = "vcName";
			ddlBCategory.DataBind();
			// The prompt sits at index 0; the update skips the category when the selection is at
			// index 0.
			ddlBCategory.Items.Insert(0,"Select...");	
			objBusCat.dbclose();	
			objBusCat=null;

		}
		#endregion

		#region "Control Events"

		private void ddlBCountry_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
			// The two country values that have a state list show the drop-down and its validator;
			// every other country gets the free-text box and a hidden asterisk.
			if(ddlBCountry.SelectedItem.Value=="233" || ddlBCountry.SelectedItem.Value=="43")
			{
				StateGet(ddlBCountry.SelectedItem.Value);
				ddlBState.Visible=true;
				rqlBState.Enabled=true;
				txtBState.Visible=false;
				rqlBStatetxt.Enabled=false;
			}
			else
			{
				txtBState.Visible=true;
				rqlBStatetxt.Enabled=false;
				ddlBState.Visible=false;
				rqlBState.Enabled=false;
				spStar.Style.Add("display","none");
			}
		
			
		}
		
		#endregion

		#region Business
		

		private void ibtnUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(Page.IsValid)
			{
				if (rblBusiness.SelectedValue=="0")//if Member chooses he/she is not a business
				{
					clsMemberBusiness objMemBus=new clsMemberBusiness();
					if(Request.QueryString["mid"]!=null)
					{
						objMemBus.IntMemberId = System.Convert.ToInt32(Request.QueryString["mid"]);
			
						// Only an existing record is updated; if none exists nothing is written.
						// The update runs with only the member id and BCater set on this object.
						SqlDataReader dr1 = objMemBus.MemberBuisnessSelectByIntMemberId();

						if(dr1.HasRows)
						{
							objMemBus.BCater=false;
							int result=objMemBus.MemberBuisnessUpadteByIntMemberId();
						}
						objMemBus.dbclose();	
					}
					objMemBus=null;
					// Without a "type" value the page simply re-renders after the change.
					if(Request.QueryString["type"]!=null) 
					{
						if(Request.QueryString["type"]=="member") 				
							Response.Redirect("members.aspx?status=smu&nav=UML");
						else				
							Response.Redirect("dealers.aspx?status=smu&nav=UDL");
					}
				}
				else
				{
					string imgName = "";

					// An empty name means no file was chosen, and the previously stored image is
					// kept through lblImageName.
					string NewPhotoPath=busiPhoto.PostedFile.FileName.ToString().Trim();
	
					if (NewPhotoPath != "")
						imgName = uploadFile(NewPhotoPath, "../" + System.Configuration.ConfigurationSettings.AppSettings["BusinessPath"]);
					
					// Empty both after a successful upload and when no upload was attempted.
					if(photoErr.Length==0)//no error in uploading file
					{

						clsMemberBusiness objMemBus=new clsMemberBusiness();	

						objMemBus.IntMemberId=System.Convert.ToInt32(Request.QueryString["mid"]);
						
						objMemBus.BFeatured=chkFeatured.Checked;//featured true

						if (System.Convert.ToInt32(rblBusiness.SelectedValue) == 1)//it is a catering business
							objMemBus.BCater=true;
						else
							objMemBus.BCater=false;
						
						
						objMemBus.VcCompanyName=txtBCompany.Text;
						
                        if (ddlBCategory.SelectedIndex > 0)
						    objMemBus.IntBusinessId=System.Convert.ToInt32(ddlBCategory.SelectedValue) ;
						
						objMemBus.VcPhone=txtBPhone.Text;
						objMemBus.VcFax=txtBFax.Text;
						objMemBus.VcURL=txtBURL.Text;
						objMemBus.VcBEmail=txtBEmail.Text;
						objMemBus.VcSAddress=txtBStreet1.Text;
						objMemBus.VcSAddress2=txtBStreet2.Text;
						objMemBus.VcCity= txtBCity.Text;
						
						// Visibility of txtBState, set by StateGet and the country handler, tells
						// which control currently holds the state.
						if(txtBState.Visible)
							objMemBus.VcState=txtBState.Text;
						else
							objMemBus.VcState= ddlBState.SelectedItem.Text.ToString();
						
						objMemBus.VcZip=txtBZip.Text;
						objMemBus.IntCountry=System.Convert.ToInt32(ddlBCountry.SelectedValue);
						// Encoded here and decoded again in Page_Load when the record is shown.
						objMemBus.VcAboutUs=parsetext(txtBAboutus.Text,false);
						// Order of precedence: the newly uploaded crop name, then the name already
						// on the page, then empty.
						if(imgName.Length >0)
							objMemBus.VcImage=imgName;
						else if(lblImageName.Text.Length > 0)
							objMemBus.VcImage=HttpUtility.HtmlDecode(lblImageName.Text.Trim());
						else
							objMemBus.VcImage="";
						objMemBus.VcMiniSiteName="";

					
						
						// A zero return is success. Without a "type" value the page stays without
						// a message; any other return shows a generic prompt.
						if(objMemBus.MemberBuisnessInsertWithFeatured()==0)
						{

							if(Request.QueryString["type"]!=null) 
							{
								if(Request.QueryString["type"]=="member")//if the execution comes from members.aspx
									Response.Redirect("members.aspx?status=smu&nav=UML");
								else //if the execution comes from dealers.aspx
									Response.Redirect("dealers.aspx?status=smu&nav=UDL");
							}


						}
						else
						{
							lblMessage.Text="Please review all the fields";
						}

					}
					else
						lblMessage.Text=photoErr;//error message in uploading file

				}
			}
		}

		/// <summary>
		/// Switches the state controls to drop-down mode, shows the asterisk and binds the states
		/// of the country value given. Any earlier selection is discarded and the "Select..."
		/// prompt at index 0 is selected, so callers must pick the state afterwards.
		/// </summary>
		public void StateGet(string strCountry)
		{
			txtBState.Visible=false;
			rqlBStatetxt.Enabled=false;
			ddlBState.Visible=true; 
			rqlBState.Enabled=true; 
				
			clsGeneral objStateCtrl = new clsGeneral();
			spStar.Style.Add("display","inline");

			objStateCtrl.VcCountryname = strCountry;

			ddlBState.DataSource = objStateCtrl.StateGet();

			ddlBState.DataTextField = "vcStateName";

			ddlBState.DataValueField = "intStateID";

			ddlBState.DataBind();

			ddlBState.Items.Insert(0,  "Select...");

			ddlBState.SelectedIndex = 0;

			objStateCtrl.dbclose();	

			objStateCtrl=null;
		}

		#endregion

		#region "Web Form Designer generated code"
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
			this.rblBusiness.SelectedIndexChanged += new System.EventHandler(this.rblBusiness_SelectedIndexChanged);
			this.ddlBCountry.SelectedIndexChanged += new System.EventHandler(this.ddlBCountry_SelectedIndexChanged);
			this.ibtnUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnUpdate_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region Methods
		
		#region SetValidators
		private void rblBusiness_SelectedIndexChanged(object sender, EventArgs e)
		{
			SetValControls();
		}

				
		/// <summary>
		/// For the non-business choice the business validators are turned off so the form can post
		/// with empty fields. Otherwise they are turned on, with the state drop-down required only
		/// for the two countries that have a state list.
		/// </summary>
		private void SetValControls()
		{
			if(rblBusiness.SelectedValue=="0")
			{
				rqlBCompany.Enabled=false;
				rqlBCategory.Enabled=false;
				rqlBPhone.Enabled=false;
				rqlBStreet1.Enabled=false;
				rqlBCity.Enabled=false;
				rqlBCoutry.Enabled=false;
				rqlBState.Enabled=false;
				rqlBZip.Enabled=false;
				rqlBAboutus.Enabled=false;
				lblMessage.Text="";
			}
			else
			{
				rqlBCompany.Enabled=true;
				rqlBCategory.Enabled=true;
				rqlBPhone.Enabled=true;
				rqlBStreet1.Enabled=true;
				rqlBCity.Enabled=true;
				rqlBCoutry.Enabled=true;
				if(ddlBCountry.SelectedItem.Value=="233" || ddlBCountry.SelectedItem.Value=="43")
					rqlBState.Enabled=true;
				else
					rqlBState.Enabled=false;
				rqlBZip.Enabled=true;
				rqlBAboutus.Enabled=true;
								
			}
		}

		#endregion
				
		#region PhotoUpload
		/// <summary>
		/// Checks run in this order: name, content length, folder, size, extension. Each failure
		/// sets photoErr and returns "". On success the original and a center-cropped copy both
		/// stay in the folder, and the crop's name is returned.
		/// </summary>
		public string uploadFile(string fileName, string folderName)
		{
			//fileName The name of the file to upload e.g. c:\temp\nws.gif 
			//folderName The name of the folder to place the uploaded files e.g. upload (This folder must exist)	

			if(fileName=="")
			{
				photoErr = "Invalid filename supplied";
				return "";
			}			
				
			if(busiPhoto.PostedFile.ContentLength == 0)
			{
				photoErr = "Invalid file content";
				return "";
			}

			// Strips any client path, so "c:\temp\car.png" becomes "car.png".
			fileName = Path.GetFileName(fileName);

			if(folderName=="")
			{
				photoErr = "Path not found";
				return "";
			}
			
			try
			{
				
				// Limit is 1,048,576 bytes (1024 × 1024); one more byte is rejected.
				if(busiPhoto.PostedFile.ContentLength <= 1048576)
				{
					
					string strExtn=Path.GetExtension(fileName).ToLower();

					// The lowercased extension, dot included as GetExtension returns it, must
					// equal an entry of this comma-separated setting exactly, so entries with
					// spaces or capitals never match.
					string strAllowedImages=ConfigurationSettings.AppSettings["AllowedImages"];

					char[] seperator = {','};

					bool bExtn=false;

					string[] strfilename = strAllowedImages.Split(seperator);

					for(int i = 0 ; i < strfilename.Length ; i++)
						if(strExtn==strfilename[i].ToString())
							bExtn=true;

					if(bExtn)
					{

						// The current minute (0 to 59) prefixes both names, with a count added while a
						// file of that name exists. At 14:07, "car.png" is saved as "7car.png" (or
						// "7_1car.png") and cropped to "7car_imgcrop.png".
						string strMinute=System.DateTime.Now.Minute.ToString();
						// The loop counts up from 1 until no file with the prefixed name exists in
						// the mapped folder.
						for(int intCopy=1;File.Exists(Server.MapPath(folderName) + "\\" + strMinute + fileName);intCopy++)
							strMinute=System.DateTime.Now.Minute.ToString() + "_" + intCopy.ToString();
						string filename1=strMinute.ToString() + fileName ; 
					
						busiPhoto.PostedFile.SaveAs(Server.MapPath(folderName) + "\\" + filename1);

						
						string filenameReturn;
						string filenameCrop;

						filenameCrop=strMinute.ToString() + Path.GetFileNameWithoutExtension(fileName) + "_imgcrop"+ Path.GetExtension(fileName);

						try
						{
							System.Drawing.Image objImage=null;
							// The saved original is loaded, passed to clsGeneral.CropCenter, and
							// the result is written in JPEG format under the crop name.
							objImage=classes.clsGeneral.CropCenter(System.Drawing.Image.FromFile(Server.MapPath(folderName) + "/" + filename1));
							objImage.Save(Server.MapPath(folderName) + "/" + filenameCrop,System.Drawing.Imaging.ImageFormat.Jpeg);
							filenameReturn=filenameCrop;		
							objImage.Dispose();
							
						}
						catch(Exception e_Crop)
						{
							// Any crop or save failure stops the update through photoErr; the
							// original already saved stays on disk.
							photoErr=e_Crop.Message + "Permission to upload file denied";
							return "";
						}
			

						return filenameReturn;
					}
					else
					{
						photoErr = "Invalid file type";
						return "";
					}

				}
				else
				{
					photoErr = "Unable to upload,file exceeds maximum limit";
					return "";
				}
			}
			catch(UnauthorizedAccessException e_UnauthorizedAccess)
			{
				photoErr=e_UnauthorizedAccess.Message + "Permission to upload file denied";
				return "";
			}

		}
		#endregion

		#endregion
	}
}
