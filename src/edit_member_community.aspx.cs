/*
 * Loads a member's or dealer's community profile into a form, lets the user change it, and saves
 * it back. Page_Load fills the category, year, make and club lists first, then reads the community
 * row for the "mid" query value and selects matching entries, so binding must come before
 * selection. Both image buttons save through CommunityUpdate, with a flag choosing where to
 * redirect. Saving may upload and crop a photo through uploadFile1, which reports failure through
 * the shared photoErr field. The community's make and model link rows are rewritten by deleting
 * them and inserting the current choices.
 */
using System;
using System.Configuration;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;

namespace Classic
{
	/// <summary>
	/// Summary description for edit_member_community.
	/// </summary>
	public class edit_member_community : System.Web.UI.Page
	{
		/// <summary>
		/// Holds intCommunity from the last row read in Page_Load and feeds the make and model
		/// queries there; it is not kept across postbacks.
		/// </summary>
		protected int comid = 0; 
		protected System.Web.UI.HtmlControls.HtmlInputFile commPhoto;
		protected System.Web.UI.WebControls.DropDownList ddlCategory;
		protected System.Web.UI.WebControls.DropDownList ddlClub;
		protected System.Web.UI.WebControls.DropDownList ddlFYear;
		protected System.Web.UI.WebControls.DropDownList ddlMake;
		protected System.Web.UI.WebControls.DropDownList ddlTYear;
		protected System.Web.UI.WebControls.ImageButton ibtnNoContinue;
		protected System.Web.UI.WebControls.ImageButton ibtnYesContinue;
		protected System.Web.UI.WebControls.Label lblHead;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Label lblView;
		protected System.Web.UI.WebControls.Label lblImageName;
		protected System.Web.UI.WebControls.ListBox lstModel;
		/// <summary>
		/// Empty means no upload error; uploadFile1 fills it and CommunityUpdate checks it before
		/// saving anything.
		/// </summary>
		protected string photoErr = "";
		protected System.Web.UI.WebControls.RadioButtonList rblDProfile;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlCategory;
		protected System.Web.UI.WebControls.TextBox txtClub;
		protected System.Web.UI.WebControls.TextBox txtIandE;
		protected System.Web.UI.WebControls.TextBox txtMake;
		protected System.Web.UI.WebControls.TextBox txtModel;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;


		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent runs first so the control and Load handlers are attached before the
		/// rest of the page lifecycle.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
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
			this.ibtnYesContinue.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnYesContinue_Click);
			this.ibtnNoContinue.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnNoContinue_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


		private void Page_Load(object sender, System.EventArgs e)
		{
			// On postback the controls keep their values from view state, so binding and loading
			// happen only on the first request; rebinding here would wipe the user's edits.
			if (!Page.IsPostBack)
			{
				BindCategories();
				BindYears();
				BindMakes();
				BindClubs();

				// Any type value other than "member" gets the dealer heading.
				if(Request.QueryString["type"]!=null)
				{
					if(Request.QueryString["type"]=="member")
					{
						lblHead.Text="Edit Member Community: ";
					}
					else
					{
						lblHead.Text="Edit Dealer Community: ";
					}
				}

				if(Request.QueryString["mid"]!=null)
				{	
					clsCommunity objComm=new clsCommunity();
					objComm.IntMemberId=Convert.ToInt32(Request.QueryString["mid"]);
					SqlDataReader dr=objComm.CommunitySelectByIntMemberId();
					// If several rows come back, later rows overwrite the form values, and comid
					// ends as the last row's community.
					while(dr.Read())
					{							
						if(dr["bProfile"]!=DBNull.Value)
						{
							if((bool)dr["bProfile"]==true)
							{
								rblDProfile.SelectedIndex=0;
							}
							else
							{
								rblDProfile.SelectedIndex=1;
							}
						}

						if(dr["intCategoryID"]!=DBNull.Value)
						{
							// If the stored value is not in the list, FindByValue gives null and
							// IndexOf gives -1, which leaves nothing selected.
							ddlCategory.SelectedIndex=ddlCategory.Items.IndexOf(ddlCategory.Items.FindByValue(dr["intCategoryID"].ToString()));
						}

						if(dr["vcFDate"]!=DBNull.Value)
						{
							ddlFYear.SelectedIndex=ddlFYear.Items.IndexOf(ddlFYear.Items.FindByValue(dr["vcFDate"].ToString()));
						}

						if(dr["vcTDate"]!=DBNull.Value)
						{
							ddlTYear.SelectedIndex=ddlTYear.Items.IndexOf(ddlTYear.Items.FindByValue(dr["vcTDate"].ToString()));
						}

						if(dr["vcMake"]!=DBNull.Value)
						{
							txtMake.Text=(string)dr["vcMake"];
						}
							
						if(dr["vcModel"]!=DBNull.Value)
						{
							txtModel.Text=(string)dr["vcModel"];
						}

						if(dr["intClub"]!=DBNull.Value)
						{
							ddlClub.SelectedIndex=ddlClub.Items.IndexOf(ddlClub.Items.FindByValue(dr["intClub"].ToString()));						
						}

						if(dr["vcClub"]!=DBNull.Value)
						{
							txtClub.Text=(string)dr["vcClub"];
						}

						if(dr["vcInterest"]!=DBNull.Value)
						{
							// Undoes the encoding parsetext applies on save: <br> back to line
							// breaks, &nbsp; and &quot; back to plain characters; doubled single
							// quotes are then collapsed.
							string str=dr["vcInterest"].ToString().Replace("<br>","\r\n").Replace("&nbsp;"," ").Replace("&quot;","\"");
							txtIandE.Text=str.ToString().Trim().Replace("''","'");
						}

						if(dr["vcImage"]!=System.DBNull.Value) 
						{
							// The image name goes both into a response cookie and into
							// lblImageName; the View link appears only when the name is non-empty.
							Response.Cookies["vcImage"].Value	=(string)dr["vcImage"];
							lblImageName.Text=(string)dr["vcImage"];	// kept as the photo when a save uploads none
							if(Response.Cookies["vcImage"].Value.Length>0)
							{
								lblView.Text="<a href='#' onclick=Javascript:window.open('viewimage.aspx?type=c','window','toolbar=0,statusbar=0,scrollbars=1,resizable=1,location=0,menubar=0,width=900,height=600,top=50,left=50')>View</a>";
								lblView.Visible=true; 
							}						
						}
						comid=Convert.ToInt32(dr["intCommunity"].ToString());        

					}

					// The reader and connection are closed before each further query on the same
					// objComm.
					if(dr.HasRows)
					{	
						dr.Close();
						objComm.dbclose();
						objComm.IntCommunity=comid;
						SqlDataReader drMake=objComm.CommunityMakeSelectAllByIntCommunity();
						while(drMake.Read())
						{
							// Each make row selects that make and rebinds the models, so with
							// several rows the last make wins and the model list matches it.
							ddlMake.SelectedIndex=ddlMake.Items.IndexOf(ddlMake.Items.FindByValue(drMake["intMake"].ToString()));
							BindModels();
						}

						drMake.Close();
						objComm.dbclose();
						SqlDataReader drModel=objComm.CommunityModelSelectAllByIntCommunity();
						while(drModel.Read())
						{
							// Several model rows can select several items in the list box.
							foreach(ListItem li in lstModel.Items)
							{
								if(li.Value==drModel["intModel"].ToString())
								{
									li.Selected=true;
								}
							}
						}

						drModel.Close();
						objComm.dbclose();
						objComm=null;
						objComm=null;
					}
					else
					{
						dr.Close();
						objComm.dbclose();
					}
				}


				// Same rule as rblDProfile_SelectedIndexChanged, so the category requirement
				// agrees on first load and after later changes.
				if(rblDProfile.SelectedValue=="0")
				{
					this.rqlCategory.Enabled=false;
					this.lblMessage.Text="";
				}
				else
				{
					this.rqlCategory.Enabled=true;
				}
			}
		}

		
		private void BindCategories()
		{
			//Bind data to dropdown box
			clsCategory objCategory=new clsCategory();
			objCategory.IntType=1;
			ddlCategory.DataSource=objCategory.CategorySelectAll();
			ddlCategory.DataValueField="intCategoryID";
			ddlCategory.DataTextField="vcCategory";
			ddlCategory.DataBind();
			// The "Select..." placeholder at index 0 means nothing chosen; code elsewhere tests
			// SelectedIndex > 0.
			ddlCategory.Items.Insert(0,"Select...");
			objCategory.dbclose();
			objCategory=null;		
		}	
	

		private void BindYears()
		{
			//Bind data to dropdown box
			int i=1;
			// Adds every year from StartYear to the current year inclusive to both lists. For
			// example, if StartYear is five years back, six items are added and i ends at 7.
			for(int j=int.Parse(ConfigurationSettings.AppSettings["StartYear"].ToString());j<=DateTime.Today.Year;j++)
			{
				ddlFYear.Items.Add(j.ToString());
				ddlTYear.Items.Add(j.ToString());
				i=i+1;
			}
			// With i at 7 this selects index 5, the current year. If StartYear is after this year,
			// no items are added and the index is -1.
			ddlTYear.SelectedIndex=i-2;
		}
	

		private void BindMakes()
		{
			clsMake objMake=new clsMake();
			ddlMake.DataSource=objMake.MakeSelectAll();
			ddlMake.DataValueField="intMake";
			ddlMake.DataTextField="vcMake";
			ddlMake.DataBind();
			ddlMake.Items.Insert(0,"Select...");
			objMake.dbclose();
			objMake=null;
		}


		private void BindClubs()
		{
			clsClubCategory objClub=new clsClubCategory();
			ddlClub.DataSource=objClub.PresentClubCategorySelectAllByIntCategoryID();
			ddlClub.DataValueField="intClub";
			ddlClub.DataTextField="vcClub";
			ddlClub.DataBind();
			ddlClub.Items.Insert(0,"Select...");
			objClub.dbclose();
			objClub=null;
		}


		private void BindModels()
		{
			// Index 0 is the placeholder, so with no make chosen the model list is emptied.
			if(ddlMake.SelectedIndex>0)
			{

				clsModel objModel=new clsModel();
				objModel.IntMake=Convert.ToInt32(ddlMake.SelectedItem.Value);
				lstModel.DataSource=objModel.ModelGet();
				lstModel.DataValueField="intModel";
				lstModel.DataTextField="vcModel";
				lstModel.DataBind();
				// The placeholder's value is its own text, which the save loop skips.
				lstModel.Items.Insert(0,"Select...");
				objModel.dbclose();
				objModel=null;
			}
			else
			{
				lstModel.Items.Clear();
			}
		}


		/// <summary>
		/// go 0 returns to the member or dealer list; any other value moves on to the business edit
		/// page.
		/// </summary>
		private void CommunityUpdate(int go)
		{

			if(Page.IsValid)
			{
				// Profile value "0" only clears BProfile on an existing record; no other field is
				// saved.
				if(rblDProfile.SelectedValue=="0")
				{
					clsCommunity objComm=new clsCommunity();
					if(Request.QueryString["mid"]!=null)
					{
						objComm.IntMemberId=Convert.ToInt32(Request.QueryString["mid"]);
						SqlDataReader dr=objComm.CommunitySelectByIntMemberId();
						if(dr.HasRows)
						{	
							objComm.BProfile=false;
							int ival=objComm.CommunityUpdateByIntMemberId();
						}
					}
				
					objComm.dbclose();
					objComm=null;

					if(Request.QueryString["type"]!=null)
					{
						if(go==0)
						{
							if(Request.QueryString["type"]=="member")
							{
								Response.Redirect("members.aspx?status=smu&nav=UML");
							}
							else
							{
								Response.Redirect("dealers.aspx?status=smu&nav=UDL");
							}
						}
						else
						{
							Response.Redirect("edit_member_business.aspx?mid="+Request.QueryString["mid"]+"&type="+Request.QueryString["type"]);
						}
					}
				}
				else
				{
					// A make must come from the list or the text box, and likewise a model.
					// SelectedIndex <= 0 covers both no selection (-1) and the placeholder.
					if(ddlMake.SelectedIndex==0 && txtMake.Text.Length==0)
					{
						lblMessage.Text="<table class='validation'>" +
							"<tr><td>Please Enter the following</td></tr>" +
							"<tr><td>Make</td></tr>" +
							"</table>";
					}
					else if(lstModel.SelectedIndex<=0 && txtModel.Text.Length==0)
					{
						lblMessage.Text="<table class='validation'>" +
							"<tr><td>Please Enter the following</td></tr>" +
							"<tr><td>Model</td></tr>" +
							"</table>";
					}
					else
					{

				
						string szFilename = "";
						// An empty name means no file was posted, so the upload is skipped and the
						// name in lblImageName is kept.
						string szimgFilename = commPhoto.PostedFile.FileName.ToString();
						if (szimgFilename!="") 
						{
							szFilename = uploadFile1(szimgFilename,"../" + ConfigurationSettings.AppSettings["CommunityPath"]);
						}
						// A non-empty photoErr means the upload failed; nothing is saved and the
						// message is shown instead.
						if (photoErr.Length == 0)
						{
							clsCommunity objComm=new clsCommunity();
							objComm.IntMemberId=Convert.ToInt32(Request.QueryString["mid"]);
							if(Convert.ToInt32(rblDProfile.SelectedValue)==1)
							{
								objComm.BProfile=true;
							}
							else
							{
								objComm.BProfile=false;
							}

							objComm.IntCategoryID=Convert.ToInt32(ddlCategory.SelectedValue);
							objComm.VcFDate=ddlFYear.SelectedItem.Text;
							objComm.VcTDate=ddlTYear.SelectedItem.Text;
							objComm.VcMake=txtMake.Text;
							objComm.VcModel=txtModel.Text;

							if(ddlClub.SelectedIndex>0)
							{
								objComm.IntClub=Convert.ToInt32(ddlClub.SelectedValue);
							}

							objComm.VcClub=txtClub.Text;
							objComm.VcInterest=parsetext(txtIandE.Text,false);

							// The image is the new upload if any, else the previously stored name,
							// else empty.
							if (szFilename.Length>0) 
							{
								objComm.VcImage = szFilename;
							}
							else if (lblImageName.Text.Length>0)
							{
								objComm.VcImage = lblImageName.Text.Trim();
							}
							else
							{
								objComm.VcImage = "";
							}

							// A list choice wins over typed text: the id is set and the text
							// cleared; otherwise the text is kept and the id is 0.
							if(ddlMake.SelectedIndex>0)
							{
								objComm.IntMake=Convert.ToInt32(ddlMake.SelectedValue);
								objComm.VcMake="";	
							}
							else
							{
								objComm.VcMake=txtMake.Text.Trim();
								objComm.IntMake=0;
							}

							if(lstModel.SelectedIndex>0)
							{						
								objComm.IntModel=Convert.ToInt32(lstModel.SelectedValue);
								objComm.VcModel="";
							}
							else
							{
								objComm.VcModel=txtModel.Text.Trim();
								objComm.IntModel=0;
							}

							// Link rows are rewritten only when the insert returns 0; the make,
							// model and community ids are read from objComm after the insert.
							int iVal=objComm.MemberCommunityInsert();
							int MakeCurr=objComm.IntMake;
							int ModelCurr=objComm.IntModel;
							int CommunityCurr=objComm.IntCommunity;
							if(iVal==0)
							{
								if(objComm.IntSuccess==1)
								{
									objComm.dbclose();
									objComm=null;
								}
								clsCommunity objCommMD=new clsCommunity();
								objCommMD.IntCommunity=CommunityCurr;
								// Existing make links are deleted, then exactly one is inserted:
								// the selected make, or MakeCurr when only text was typed.
								objCommMD.CommunityMakeDelete();
								if(ddlMake.SelectedIndex>0)
								{
									objCommMD.IntMake=Convert.ToInt32(ddlMake.SelectedValue);
									objCommMD.CommunityMakeInsert();
								}
								else
								{
									objCommMD.IntMake=MakeCurr;
									objCommMD.CommunityMakeInsert();
								}
								objCommMD.dbclose();
								objCommMD=null;

								bool bol=false;
								// Every selected model except the placeholder gets its own row;
								// bol records whether any was inserted.
								if(lstModel.Items.Count>0)
								{
									clsCommunity objCommMD2=new clsCommunity();
									objCommMD2.IntCommunity=CommunityCurr;
									objCommMD2.CommunityModelDelete();
									foreach(ListItem li in lstModel.Items)
									{
										if(li.Selected)
										{
											if(li.Value!="Select...")
											{
												objCommMD2.IntModel=Convert.ToInt32(li.Value);
												objCommMD2.CommunityModelInsert();
												bol=true;
												objCommMD2.dbclose();
											}
										}
									}
									objCommMD2=null;
								}

								// When no model row was inserted, one row with ModelCurr is added
								// so the community keeps a model link.
								if(!bol)
								{
									clsCommunity objCommMD3=new clsCommunity();
									objCommMD3.IntCommunity=CommunityCurr;
									objCommMD3.IntModel=ModelCurr;
									objCommMD3.CommunityModelInsert();
									objCommMD3.dbclose();
									objCommMD3=null;
								}
							}
							if(Request.QueryString["type"]!=null)
							{
								if(go==0)
								{
									if(Request.QueryString["type"]=="member")
									{
										Response.Redirect("members.aspx?status=smu&nav=UML");
									}
									else
									{
										Response.Redirect("dealers.aspx?status=smu&nav=UDL");
									}
								}
								else
								{
									Response.Redirect("edit_member_business.aspx?mid="+Request.QueryString["mid"]+"&type="+Request.QueryString["type"]);
								}
							}
							else
							{
								// Without a type query value the save still happens, then the user
								// goes to login.aspx.
								Response.Redirect("login.aspx");
							}
						}
						else
						{
							lblMessage.Text=photoErr;
						}
					}
				}
			}
		}

		/// <summary>
		/// Turns two spaces into &amp;nbsp;, escapes &lt;, &gt; and " unless allow is true, and
		/// ends every line, the last included, with &lt;br&gt;. For example "a  b\r\nc" becomes
		/// "a&amp;nbsp;b&lt;br&gt;c&lt;br&gt;"; an empty string gives an empty result.
		/// </summary>
		public static String parsetext(String text, bool allow) 
		{
			StringBuilder sb = new StringBuilder(text);
			sb.Replace("  ", "&nbsp;");

			if (!allow) {
				sb.Replace("<", "&lt;");
				sb.Replace(">", "&gt;");
				sb.Replace("\"", "&quot;");
			}

			StringReader sr = new StringReader(sb.ToString());
			StringWriter sw = new StringWriter();

			// ReadLine splits on \r\n, \n or \r; Peek returns -1 once all text is read.
			while (sr.Peek() > -1) 
			{

				sw.Write(sr.ReadLine() + "<br>");
			}
			return sw.GetStringBuilder().ToString();

		}
		
		
		private void ibtnNoContinue_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Saves and returns to the list page.
			CommunityUpdate(0);	
		}


		private void ibtnYesContinue_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Saves and moves on to the business edit page.
			CommunityUpdate(1);

		}
		//The error message is passed out through photoErr
		public string uploadFile1(string fileName, string folderName)
		{
			//update image
			if (fileName =="") 
			{
				//File name not supplied
				photoErr = "Invalid filename supplied";
				// Every failure path sets photoErr and returns an empty name; callers tell failure
				// by photoErr, not by the empty string.
				return "" ;
			}
			else if (commPhoto.PostedFile.ContentLength==0) 
			{
				photoErr = "Invalid file content";
				return "" ;
            }
			else 
			{
				//Get the file name only
				fileName = Path.GetFileName(fileName);

				if (folderName == "") 
				{
					photoErr = "Path not found";
					return "" ;
				}
				else 
				{
					try
					{
						//check for fileformat and size
						if(commPhoto.PostedFile.ContentLength <= 1048576) // the file size can't be more then 1 MB;
						{
							//New file name
							string extension = Path.GetExtension(fileName).ToLower();
							// Entries are split on commas and compared exactly with the lowercased
							// extension, dot included. For example, an entry ".jpg" matches
							// photo.JPG, but " .jpg" with a space does not.
							string allowedExtensions = ConfigurationSettings.AppSettings["AllowedImages"];
							char[] charSeparators = new char[] {','};
							string[] result;
							bool IsOK = false;
							result = allowedExtensions.Split(charSeparators);
							for (int j = 0; j < result.Length; j++) 
							{
								if (extension == result[j].ToString())			
									IsOK = true;
							}
							if (IsOK) 
							{
								string minute = DateTime.Now.Minute.ToString();
								// Prefixes the name with the current minute and, while that file
								// exists, adds a counter. For example, at minute 7, photo.jpg
								// becomes 7photo.jpg, or 7_1photo.jpg if that is taken.
								for(int intCopy = 1; File.Exists(Server.MapPath(folderName) + "\\" + minute + fileName); intCopy++)
									minute = DateTime.Now.Minute.ToString() + "_" + intCopy.ToString();
								string uniqueFileName = minute.ToString() + fileName;
								//Save the file to the file system
								commPhoto.PostedFile.SaveAs(Server.MapPath(folderName) + "\\" + uniqueFileName);

								//add the cutted image
								string strDestinationFile = minute.ToString() + Path.GetFileNameWithoutExtension(fileName) + "_imgcrop" +  Path.GetExtension(fileName);

								try
								{										
									System.Drawing.Image img = null;
									// The centre-cropped copy is saved as JPEG under the same
									// prefix with _imgcrop, for example 7photo_imgcrop.jpg. That
									// cropped name is what gets returned and stored; the uncropped
									// upload stays on disk.
									img=clsGeneral.CropCenter(System.Drawing.Image.FromFile(Server.MapPath(folderName) + "/" + uniqueFileName));
									img.Save(Server.MapPath(folderName) + "/" + strDestinationFile, ImageFormat.Jpeg);
									uniqueFileName = strDestinationFile ;

									//Release the object once done
									img.Dispose();					
								}
								catch (Exception err) 
								{
									//Permission Error
									photoErr = err.Message + "Permission to upload file denied";
									// A crop or save failure returns empty even though the
									// uncropped file was already written.
									return "";
								}

								return uniqueFileName;
							}
							else 
							{
								//invalid file type
								photoErr="Invalid file type";
								return "";

							}
						}
						else
						{
							//file exceeds maximum allowed size
							photoErr="Unable to upload,file exceeds maximum limit";
							return "";

						}
					}
					catch(UnauthorizedAccessException err) 
					{
						// Covers access errors thrown while saving the posted file.
						photoErr = err.Message + "Permission to upload file denied";
						return "";
					}
				}
			}
		}
		private void ddlMake_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Rebinding replaces the model list, so earlier model selections are lost when the
			// make changes.
			BindModels();
		}

		private void rblDProfile_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Profile "0" drops the category requirement and clears any shown message; other
			// values require a category.
			if(rblDProfile.SelectedValue=="0")
			{
				this.rqlCategory.Enabled=false;
				this.lblMessage.Text="";
			}
			else
			{
				this.rqlCategory.Enabled=true;
			}
		}
	}
}
