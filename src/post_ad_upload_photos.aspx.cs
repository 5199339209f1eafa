/*
 * Handles the photo step of posting an ad. The first load builds one upload row per allowed photo,
 * sized by the "plan" cookie. The submit handler walks those rows, saving each chosen file under a
 * folder named after the "mid" cookie, storing a center-cropped JPEG copy and recording it against
 * the ad in the "adid" cookie. uploadFile reads the posted file from the imgUpload field, so the
 * handler points that field at each row's input before calling it. Failures come back as "0" with
 * the reason in lblMessage, which the handler gathers into lblMsg.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Text;
using System.Messaging;
using System.IO;
using System.Configuration;

namespace Classic
{
	/// <summary>
	/// Summary description for post_ad_upload_photos.
	/// </summary>
	public class post_ad_upload_photos : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgPhotos;
		protected System.Web.UI.HtmlControls.HtmlInputFile imgUpload;
		/// <summary>
		/// Static, so one counter is shared by every request to this page; uploadFile increments it
		/// on each call and appends it to new file names.
		/// </summary>
		public static int intCount=0;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Label lblMsg;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.HtmlControls.HtmlTableCell tdHV;
		protected System.Web.UI.HtmlControls.HtmlTableCell tdPayment;
		protected System.Web.UI.HtmlControls.HtmlTableCell tdReg;
		protected System.Web.UI.HtmlControls.HtmlTableCell tdStepTitle;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;

		public string CreateFolder(string Path,string folderName)
		{ 
			// Both paths are normalized and end in "/" so the prefix test compares whole folder
			// names: with Path "C:\ads" and folderName "12", base is "C:/ads/" and target
			// "C:/ads/12/", which passes, while a folderName such as "..\x" resolves outside the
			// base and throws.
			string strBase = System.IO.Path.GetFullPath(Path).Replace('\\', '/').TrimEnd('/') + "/";
			string strTarget = System.IO.Path.GetFullPath(Path + @"\" + folderName).Replace('\\', '/').TrimEnd('/') + "/";
			if(!strTarget.StartsWith(strBase, StringComparison.OrdinalIgnoreCase))
			{
				throw new ArgumentException("Invalid folder name.", "folderName");
			}
			// An existing folder is reused, so the same path comes back either way.
			if(!System.IO.Directory.Exists(Path + @"\" + folderName) )
			{				
				System.IO.Directory.CreateDirectory(Path + @"\" + folderName);
				return Path + @"\" + folderName;
			}
			else
			{
				return Path + @"\" + folderName;
			}			
		}
		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			bool blnCheck=true;
			lblMsg.Text="";
			if(Page.IsValid == true)
			{
				foreach(DataGridItem dgi in dgPhotos.Items)
				{
								
					// Must be assigned before uploadFile runs, since that method reads the posted
					// file through this field.
					imgUpload=(HtmlInputFile)(dgi.FindControl("upload"));
					String strFileName= imgUpload.PostedFile.FileName.ToString(); 
					string strUploadedfile=uploadFile(strFileName,ConfigurationSettings.AppSettings["AdImagesPath"]);		
					
					TextBox txtCaption=new TextBox();
					txtCaption.Text=((TextBox)dgi.FindControl("txtCaption")).Text;

					// "0" marks a failed upload; it is blanked so no row is inserted, and the
					// 1-based row number plus lblMessage's reason are added to the list. An empty
					// result means no file was chosen in that row.
					if(strUploadedfile =="0")
					{
						blnCheck=false;
						strUploadedfile="";						
						lblMsg.Text= lblMsg.Text + " Upload Photo "+Convert.ToInt32(dgi.DataSetIndex+1)+" - "+ lblMessage.Text + "<br>";
					}      
						
					clsAdTitle objAdTitle=new clsAdTitle();
					// Rows that failed or were left empty are skipped; every other row is inserted
					// regardless of earlier failures.
					if(strUploadedfile.Length>0)
					{
						objAdTitle.IntAdTitle=Convert.ToInt32(Request.Cookies["adid"].Value);
						objAdTitle.VcImageName=strUploadedfile;	
						objAdTitle.VcCaption=txtCaption.Text;						
						int intResult = objAdTitle.AdPhotoInsert();
						objAdTitle.dbclose();
						objAdTitle=null;
					}	
				}
				// Only when no row failed is the ad id cleared and the user sent on; otherwise the
				// page stays with the collected messages.
				if(blnCheck)
				{	
					Response.Cookies["adid"].Value=null;
					Response.Redirect("post_ad_upload_photos_confirmation.aspx");
				}
				else				
				{
					lblMsg.Text=lblMsg.Text + "Other photos are uploaded successfully. Click submit to proceed.";
				}								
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
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				int intImgCount=0;
				// Plan 1 gives 24 rows, 2 gives 12 and 3 gives 1; a missing cookie leaves the grid
				// unbound, and any other value binds an empty table.
				if(Request.Cookies["plan"] != null)
				{	if(Request.Cookies["plan"].Value=="1")
					{
						intImgCount=24;
					}
					else if(Request.Cookies["plan"].Value=="2")
					{
						intImgCount=12;
					}
					else if(Request.Cookies["plan"].Value=="3")
					{
						intImgCount=1;
					}
						
					DataSet ds = new DataSet();
					DataTable dt1 = new DataTable();
					dt1.Columns.Add("sno",System.Type.GetType("System.String"));

					for(int iC = 1; iC < intImgCount+1; iC++)
					{
						String tmpeqno;
						DataRow dr1 = dt1.NewRow();
						// Row 1 is the primary photo; rows 2 to 9 get two non-breaking spaces
						// before the number, rows 10 and up a single plain space.
						if (iC == 1)
						{
							tmpeqno = "Primary Photo";
							tmpeqno = tmpeqno.ToString() + "&nbsp;&nbsp;&nbsp;";
						}
						else if (int.Parse(iC.ToString()) >1 && (int.Parse(iC.ToString())) < 10)
							tmpeqno = " Upload Photo" + " &nbsp;&nbsp;" + iC.ToString();
						else
							tmpeqno = "Upload Photo" + " " + iC.ToString();
						dr1[0] = tmpeqno;
						dt1.Rows.Add(dr1);
					}
					dgPhotos.DataSource=dt1;
					dgPhotos.DataBind();
					dgPhotos.Columns[0].Visible = false;
				}	

				// The "cUserType" cookie must be present; dealers see "Step 3 of 3" with the three
				// extra step cells hidden, everyone else "Step 6 of 6".
				if(Request.Cookies["cUserType"].Value=="dealer")
				{
					tdHV.Style.Add("display","none");
					tdPayment.Style.Add("display","none");
					tdReg.Style.Add("display","none");
					tdStepTitle.InnerHtml="<b>Step 3 of 3</b>";
				}
				else
				{
					tdHV.Style.Add("display","block");
					tdPayment.Style.Add("display","block");
					tdReg.Style.Add("display","block");
					tdStepTitle.InnerHtml="<b>Step 6 of 6</b>";
				}
			}
		}

		//------------------------------------------------------------------------
		private int RandomNumber(int min, int max)
		{ 
			Random random = new Random();
			// The upper bound is exclusive, so RandomNumber(100,999) yields 100 to 998.
			return random.Next(min, max); 
		}
		
		private string RandomString(int size, bool lowerCase)
		{ 
			StringBuilder builder = new StringBuilder();
			Random random = new Random();
			for (int i = 0; i < size; i++)
			{
				// Floor of 26 times a value in [0,1) plus 65 gives 65 to 90, that is 'A' to 'Z'.
				char ch = Convert.ToChar(Convert.ToInt32(Math.Floor(26 * random.NextDouble() + 65)));
				builder.Append(ch);
			}
			if (lowerCase)
				return builder.ToString().ToLower();
			return builder.ToString();
		}      
		//------------------------------------------------------------------------
		public string uploadFile(string fileName, string folderName)
		{   
			// Counted before any check, so calls for empty rows also advance the shared counter.
			intCount++;
			
			if(fileName=="")
			{
				return "";			
			}

			// Checks the file held in imgUpload, not fileName, so the caller must have set that
			// field to the matching row.
			if(imgUpload.PostedFile.ContentLength==0)
			{
				lblMessage.Text = "Invalid file content";
				return "0";
			}

			// Keeps only the file name, dropping any client directory part.
			fileName=Path.GetFileName(fileName);

			if(folderName=="")
			{
				lblMessage.Text="Path not found";
				return "0";
			}
					
			try
			{
				// 1048576 bytes is 1 MB; larger files are refused before anything is written.
				if(imgUpload.PostedFile.ContentLength>1048576)
				{
					lblMessage.Text="Unable to upload,file exceeds maximum limit";
					return "0";						
				}
				String extn = Path.GetExtension(fileName).ToLower(); 
				String imageList = ConfigurationSettings.AppSettings["AllowedImages"];
				char[] splitter = {','};

				Boolean blnValid=false;
				string[] AllowedImages = imageList.Split(splitter); 
				// The lowercase extension, dot included, must equal one comma-separated
				// AllowedImages entry exactly, so entries with capitals or spaces never match.
				for(int i=0;i<AllowedImages.Length;i++)if (extn == AllowedImages[i].ToString()) blnValid=true;
				if(blnValid)
				{
					// The name joins "can", the current time, a random three-digit number and the
					// counter.
					String strNewFileName = "can"+ System.DateTime.Now.ToString("ddMMyyyyhhmmssmm") +  RandomNumber(100,999) + intCount.ToString();
					String strImageNewFile = strNewFileName.ToString() + Path.GetExtension(fileName);  
					String strWaterMarkNewFile = strNewFileName.ToString() + "_imgcrop" + Path.GetExtension(fileName);

					// create physical file			
					try
					{
						string strMemberFolder = CreateFolder(Server.MapPath(folderName),Request.Cookies["mid"].Value);
						imgUpload.PostedFile.SaveAs(strMemberFolder + @"\" + strImageNewFile);
						System.Drawing.Image imgOriginal = null;    
						// The saved original is reopened, center-cropped by clsGeneral and written
						// as JPEG under the "_imgcrop" name, which keeps the uploaded extension;
						// that cropped name is what the method returns.
						imgOriginal = clsGeneral.CropCenter(System.Drawing.Image.FromFile((strMemberFolder + @"\" + strImageNewFile).Replace("\\","/")));
						imgOriginal.Save((strMemberFolder + @"\" + strWaterMarkNewFile).Replace("\\","/"), System.Drawing.Imaging.ImageFormat.Jpeg);
						strImageNewFile = strWaterMarkNewFile; 
						imgOriginal.Dispose();
					}
					catch (Exception fileException)
					{
						// Any failure while creating the folder or writing or cropping the files,
						// including an invalid folder name from CreateFolder, is reported as "0".
						lblMessage.Text = fileException.Message + "Unable to upload file.";
						return "0";
					}
					
					return strImageNewFile;
					
				}
				else
				{
					lblMessage.Text="Invalid file type";
					return "0";
				}
			}
			catch(System.UnauthorizedAccessException err)
			{
				// Only access errors are caught here; other exceptions from the checks above
				// propagate to the caller.
				lblMessage.Text=err.Message+"Permission to upload file denied";
				return "0";
			}
		}

	}
}
