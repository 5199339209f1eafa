/*
 * Handles a web form that submits a community event with a required photo. On first load the page
 * fills the state list. On a valid submit it first saves the uploaded image under the configured
 * EventPath folder and writes a centre-cropped JPEG copy beside it. Only if that upload succeeds
 * does it copy the form fields and the cropped file name into a clsCommunity object. It then
 * inserts the event and redirects to a thank-you page. The upload step reports errors through the
 * shared strMsg field and passes the stored image name to the insert through FName.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Configuration;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Text;
using System.Web.Mail;

namespace Classic
{
	/// <summary>
	/// Summary description for submit_event.
	/// </summary>
	public class submit_event : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList ddlState;
		protected System.Web.UI.WebControls.DropDownList drpType;
		protected System.Web.UI.HtmlControls.HtmlInputFile file;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.TextBox txtCPerson;
		protected System.Web.UI.WebControls.TextBox txtDescription;
		protected System.Web.UI.WebControls.TextBox txtEdate;
		protected System.Web.UI.WebControls.TextBox txtEmail;
		protected System.Web.UI.WebControls.TextBox txtFax;
		protected System.Web.UI.WebControls.TextBox txtPhone;
		protected System.Web.UI.WebControls.TextBox txtSDate;
		protected System.Web.UI.WebControls.TextBox txtTitle;
		protected System.Web.UI.WebControls.TextBox txtVaddress;
		protected System.Web.UI.WebControls.TextBox txtVCity;
		protected System.Web.UI.WebControls.TextBox txtWebsite;
		protected System.Web.UI.WebControls.TextBox txtZipCode;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrCity;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrCPerson;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrDescription;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrEDate;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrEmail;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrETitle;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrfile;
		protected System.Web.UI.WebControls.RegularExpressionValidator valrgEmail;
		protected System.Web.UI.WebControls.RegularExpressionValidator valrgFax;
		protected System.Web.UI.WebControls.RegularExpressionValidator valrgPhone;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrPhone;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrSDate;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrType;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrVaddress;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrZip;
		/// <summary>
		/// Set by uploadFile1 during the same postback and read by ibtnSubmit_Click for the event's
		/// image column. Ends up holding the cropped copy's name.
		/// </summary>
		string  FName = "";
		/// <summary>
		/// Collects upload error text. Most failure paths append a "&lt;BR&gt;"-prefixed message,
		/// but a crop failure replaces it.
		/// </summary>
		protected string strMsg = "";
		
		#region CreateFolder
		/// <summary>
		/// Joins Path and folderName with a backslash, creates the directory when it is missing,
		/// and returns the joined path in both cases.
		/// </summary>
		public string CreateFolder(string Path,string folderName)
		{
			if(!System.IO.Directory.Exists(Path +"\\"+folderName))
			{
				System.IO.Directory.CreateDirectory(Path +"\\"+folderName);
				return Path +"\\"+folderName;
			}
			else
				return Path +"\\"+folderName;
			
		}
		#endregion

		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(Page.IsValid)
			{
				
				// Stays false unless a file was posted and uploadFile1 succeeded, so a submit
				// without a photo inserts nothing.
				bool res =false;
							
					//upload file
					if(file.PostedFile.FileName != "")
					{
						// EventPath is a virtual path; uploadFile1 maps it with Server.MapPath
						// before saving.
						if(uploadFile1(file.PostedFile.FileName.ToString(),  ConfigurationSettings.AppSettings["EventPath"]) )
							res = true;
						else
							lblMessage.Text = strMsg;
					}
				
				if(res)	
				{
					clsCommunity objcomm =new clsCommunity();
					objcomm.VcTitle=txtTitle.Text; 
					// Both dropdown values are parsed as integers, so a non-numeric selected value
					// makes int.Parse throw.
					objcomm.IntType=int.Parse(drpType.SelectedItem.Value); 
					objcomm.DtStartDate=DateTime.Parse(txtSDate.Text); 
					objcomm.DtEndDate=DateTime.Parse(txtEdate.Text); 
					objcomm.VcStartTime="";
					objcomm.VcEndTime=""; 
					objcomm.VcVenueName="";
					objcomm.VcVenueAddress=txtVaddress.Text; 
					objcomm.VcVenueCity=txtVCity.Text; 
					objcomm.IntStateID=int.Parse(ddlState.SelectedItem.Value); 
					objcomm.VcZip=txtZipCode.Text; 
					objcomm.VcVenueImage=FName.ToString(); 
					// Passing false makes parsetext HTML-encode angle brackets and quotes before
					// the description is stored.
					objcomm.VcVenueDescription=parsetext(txtDescription.Text,false); 
					objcomm.VcContactPerson=txtCPerson.Text; 
					objcomm.VcEmail=txtEmail.Text; 
					objcomm.VcPhone=txtPhone.Text; 
					objcomm.VcFax=txtFax.Text; 
					objcomm.VcWebsite=txtWebsite.Text; 
					
					// A return of 0 means the insert succeeded. Response.Redirect ends the
					// response by default, so the cleanup after the else is not reached on
					// success.
					if(objcomm.EventsInsert()== 0)
					{
						objcomm.dbclose();
						objcomm=null;
						Response.Redirect("thankyou.aspx?type=addEvent");
					}
					else
						lblMessage.Text = objcomm.VcErrorMsg;
			
						objcomm.dbclose();
						objcomm=null;
				}
			}
								
		}
	
		/// <summary>
		/// Turns plain text into HTML. Each pair of spaces becomes &amp;nbsp;, and when allow is
		/// false &lt;, &gt; and " are encoded. Each line then gets a trailing &lt;br&gt;, so "a
		/// b\nc" becomes "a&amp;nbsp;b&lt;br&gt;c&lt;br&gt;". An empty string gives an empty result
		/// because Peek returns -1 at once.
		/// </summary>
		public static string parsetext(string text,bool allow)
		{
			StringBuilder sb=new StringBuilder(text);
			// preserve any multiple whitespace
			sb.Replace("  " ,"&nbsp;" );
			// See if we want to allow html tags ...
			if(!allow)
			{
				sb.Replace("<","&lt;" );
				sb.Replace(">","&gt;" );
				//Also replace double quotes
				sb.Replace("\"","&quot;" );
			}
			
			StringReader sr=new StringReader(sb.ToString());
			StringWriter sw=new StringWriter();			
			//Keep reading until we hit the end.
			while(sr.Peek()>-1)
			{
				//Write the text and add the <br> tags 
				sw.Write(sr.ReadLine()+"<br>");
			}
			
			return sw.GetStringBuilder().ToString();
		}

		#region web form designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// InitializeComponent runs first so the Click and Load handlers are attached before
			// the base class raises later events.
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{   
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		
		/// <summary>
		/// Binding only on the first request lets postbacks keep the user's state choice from view
		/// state.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if(!Page.IsPostBack )
				StateGet();
		}

		public void StateGet()
		{
			clsGeneral objStateGet=new clsGeneral();
			// The country value is passed as the string shown and selects which states
			// clsGeneral.StateGet returns.
			objStateGet.VcCountryname="233";
			ddlState.DataSource=objStateGet.StateGet ();
			ddlState.DataTextField="vcStateName";
			ddlState.DataValueField="intStateID";
			ddlState.DataBind();
			// The placeholder is inserted after DataBind, since binding rebuilds the item list.
			// Its value is its own text rather than a state ID.
			ddlState.Items.Insert(0,"Select...");
			ddlState.SelectedIndex=0;
			objStateGet.dbclose();
			objStateGet=null;
		}

		# region uploadFile1//function for uploading file on server
		/// <summary>
		/// Checks the posted file in this order: size not zero, folder set, at most 402400 bytes,
		/// extension allowed. It then saves the file with a date suffix, writes the cropped copy
		/// and returns true. Any failed check returns false with a message in strMsg.
		/// </summary>
		public bool uploadFile1(string fileName, string folderName)
		{
			strMsg="";
			if (fileName == "")
			{
				strMsg +="<BR>Upload Photo Invalid filename supplied";
				return true; 
			}
			
			// checking the size of file
			if (file.PostedFile.ContentLength == 0)
			{
				strMsg +="<BR>Upload Photo Invalid file content";
				return false; 
			}
			
			// Drops any client-side directory part so only the bare file name is used for the
			// saved names.
			fileName = System.IO.Path.GetFileName(fileName);
			
			if(folderName=="" )
			{
				strMsg +="<BR>Upload Photo Path not found";
				return false;
			}
			else
			{
				
				try		//for the check of the secured folder and these types not accessable
				{
					if(file.PostedFile.ContentLength <= 402400)
					{
						string strFile =System.IO.Path.GetExtension(fileName);
						strFile = strFile.ToLower();
						string AllowedImages=ConfigurationSettings.AppSettings["AllowedImages"];
						char[] splitter = {','};	
						bool found=false;
						// GetExtension includes the dot and is lower-cased, while entries are
						// compared exactly without trimming. A match therefore needs entries such
						// as ".jpg" with no spaces.
						string[] arrayImage=AllowedImages.Split(splitter);
						for (int i=0;i<arrayImage.Length;i++)
						{
							if (strFile==arrayImage[i].ToString())
								found =true;
						}
						//Filters the files allow these extension
						if (found)
						{
							// Day, month and year are joined without separators or padding, and
							// "_imgcrop" is added. For example, "pic.png" becomes "pic_" + those
							// digits + "_imgcrop.png" for the cropped copy.
							string str3=System.IO.Path.GetFileNameWithoutExtension(fileName) + "_" + System.DateTime.Today.Day + System.DateTime.Today.Month + System.DateTime.Today.Year + "_imgcrop"+ System.IO.Path.GetExtension(fileName);
							fileName = System.IO.Path.GetFileName(fileName);
							FName=fileName;
							string str2=System.IO.Path.GetFileNameWithoutExtension(fileName) + "_" + System.DateTime.Today.Day + System.DateTime.Today.Month + System.DateTime.Today.Year + System.IO.Path.GetExtension(fileName);
							fileName = str2;
							FName=fileName;
							
							// The uncropped upload is saved first because the crop below reads it
							// back from disk.
							file.PostedFile.SaveAs(Server.MapPath(folderName) + "\\" + fileName);	// in EventPath, where it is cropped from below
							
							try
							{
								System.Drawing.Image objImage=null;
								objImage=clsGeneral.CropCenter(System.Drawing.Image.FromFile (Server.MapPath(folderName) + "/"+ fileName));
								// The copy is always encoded as JPEG, whatever extension its name
								// carries.
								objImage.Save(Server.MapPath(folderName) + "/"+ str3,System.Drawing.Imaging.ImageFormat.Jpeg);
								FName = str3;
								objImage.Dispose();
							}
							catch(Exception ex)
							{
								// Replaces rather than appends, so earlier messages are lost. The
								// caller shows strMsg in lblMessage.
								strMsg=ex.Message + "Permission to upload file denied";
								return false;
							}
							lblMessage.Text="File Uploaded  successfully";
							return true;

						}
						else	
						{
							strMsg +="<BR>Upload Photo Invalid file type";
							return false;

						}
					}
					else
					{	
						strMsg +="<BR>Upload Photo Unable to upload,file exceeds maximum limit";
						return false;
					}
				}

				// catching the exception when access to the folder is denied
				catch(System.UnauthorizedAccessException e)
				{
					// Covers access errors from the save, which throws outside the inner crop try
					// block.
					strMsg =strMsg + "<BR>" + e.Message + "Upload Photo Permission to upload file denied";
					return false;
				}
			}
		
		}
		#endregion
	


	

	}
}
