/*
 * Builds a grid of upload slots sized by the plan query value. On submit it saves each posted
 * photo, writes a centre-cropped JPEG copy and records that copy against the ad. ibtnSubmit_Click
 * walks the grid rows and points the shared imgUpload field at each row's file input. It then
 * calls uploadFile, which reads that field and reports errors through lblMessage. uploadFile
 * returns "" for an empty slot, "0" on failure, or the cropped file name, and only non-empty names
 * are inserted through clsAdTitle. If every row succeeds the user is sent to the ad list;
 * otherwise the collected messages are shown.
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
using System.Text;

namespace Classic.valbeVo
{
	/// <summary>
	/// Summary description for post_ad_upload_photos.
	/// </summary>
	public class post_ad_upload_photos : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgPhotos;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.HtmlControls.HtmlInputFile imgUpload;
		protected System.Web.UI.WebControls.Label lblMsg;
		/// <summary>
		/// Static, so it is shared by all requests. It is incremented on every uploadFile call and
		/// appended to generated names, so names made within the same timestamp and random value
		/// still differ.
		/// </summary>
		public  static int intCount = 0;
		protected System.Web.UI.WebControls.Label lblMessage;
	
		/// <summary>
		/// Returns the combined path whether or not the folder had to be created.
		/// </summary>
		public string CreateFolder(string Path, string folderName)
		{
			if(System.IO.Directory.Exists(Path + @"\" + folderName)==false)
			{
				System.IO.Directory.CreateDirectory(Path + @"\" + folderName);
				return Path + @"\" + folderName;
			}
			else
				return Path + @"\" + folderName;
		}//func createfolder end;

		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			bool chkSuccess			=	true;
			lblMsg.Text				=	"";
			if(this.Page.IsValid)
			{
				foreach(DataGridItem dgItem in dgPhotos.Items)
				{
					// imgUpload must be reassigned before uploadFile runs, because uploadFile
					// checks imgUpload.PostedFile and not just the name passed in.
					imgUpload			=	((HtmlInputFile) dgItem.FindControl("upload"));
					string filename		=	imgUpload.PostedFile.FileName.ToString();
					string ImgName		=	uploadFile(filename,@"../" + System.Configuration.ConfigurationSettings.AppSettings["AdImagesPath"] + "");
					if(ImgName=="0")
					{
						chkSuccess			=	false;
						ImgName				=	"";
						// The row number is one-based, so the grid row at index 0 is reported as
						// "Upload Photo 1".
						lblMsg.Text			=	lblMsg.Text + " Upload Photo " + Convert.ToInt32(dgItem.DataSetIndex + 1) + " - " + lblMessage.Text + "<br>" + "";
					}

					TextBox txtCaption		=	new TextBox();
					txtCaption.Text			=	((TextBox)(dgItem.FindControl("txtCaption"))).Text;
				
					clsAdTitle adPhoto					=	new clsAdTitle();
					// An empty name means either no file was chosen or the upload failed, and both
					// cases skip the database insert.
					if(ImgName.Length > 0)
					{
						adPhoto.IntAdTitle					=	Convert.ToInt32(Request.QueryString["adid"]);
						adPhoto.VcImageName					=	ImgName. ToString();
						adPhoto.VcCaption					=	txtCaption.Text;
						int val								=	adPhoto.AdPhotoInsert();
						adPhoto.dbclose();
						adPhoto								=	null;
					}
				}

				// The redirect happens only when no row returned "0". Successful rows have already
				// been inserted either way.
				if(chkSuccess)
					Response.Redirect("ads_list.aspx?nav=ADM&mid=" + Request.QueryString["mid"] + "");
				else
					lblMsg.Text		=	lblMsg.Text + "Other photos are uploaded successfully. Click submit to proceed.";
				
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
			if(!Page.IsPostBack)
			{
				int intInt						=	0;
				if(Request.QueryString["plan"] != null)
				{
					// Plan 1 gives 24 slots, plan 2 gives 12 and plan 3 gives 1. Any other value
					// leaves 0 and binds an empty table.
					if(Request.QueryString["plan"]=="1")
						intInt						=	24;
					else if(Request.QueryString["plan"]=="2")
						intInt						=	12;
					else if(Request.QueryString["plan"]=="3")
						intInt						=	1;
					DataSet ds					=	new DataSet();
					DataTable d					=	new DataTable();
					d.Columns.Add(new DataColumn("sno",Type.GetType("System.String")));
					// Runs i from 1 to intInt. For plan 2 this makes "Primary Photo" followed by
					// "Upload Photo 2" through "Upload Photo 12".
					for(int i = 1; i < Convert.ToInt32(intInt + 1); i++)
					{
						DataRow dr = d.NewRow();
						string p;
						if(i==1)
						{
							p = "Primary Photo" ;
							p = p.ToString();

						}
						else
							p = "Upload Photo " + i + "";
						dr[0]	= p;
						d.Rows.Add(dr);
					}
                
					dgPhotos.DataSource			=	d;
					dgPhotos.DataBind();
					// Hides the first column after binding.
					dgPhotos.Columns[0].Visible	=	false;
				}
			}
		}

		private bool IsInsideFolder(string basePath, string subFolder)
		{
			// Both sides end in the platform's separator: where backslashes are mapped (Mono with
			// MONO_IOMAP) GetFullPath turns the \ into /, so a fixed \ never matched there.
			string root = System.IO.Path.GetFullPath(basePath).TrimEnd('\\', '/') + System.IO.Path.DirectorySeparatorChar;
			string full = System.IO.Path.GetFullPath(basePath + @"\" + subFolder).TrimEnd('\\', '/') + System.IO.Path.DirectorySeparatorChar;
			// Both paths end in a separator, so a base of "ads" does not accept "ads2". A
			// subfolder such as ".." resolves above the base and fails the check.
			return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
		}

		private int RandomNumber(int min, int max) 
		{
			// A new Random is created on each call.
			Random random = new Random();
			return random.Next(min, max);
		}
	
		private string RandomString(int size, bool lowerCase) 
		{
			StringBuilder builder	=	new StringBuilder();
			Random random			=	new Random();
			for (int i = 0; i < size; i++) 
			{
				// Floor of 26 * NextDouble() + 65 falls in 65 to 90, which is the uppercase
				// letters A to Z.
				char ch				= Convert.ToChar(Convert.ToInt32(Math.Floor(26 * random.NextDouble() + 65)));
				builder.Append(ch);
			}
			if (lowerCase)
				return builder.ToString().ToLower();
			return builder.ToString();
		}

		public string uploadFile(string fileName,string folderName)
		{
			intCount++;
			// An empty name returns "" without setting a message, so the caller treats the slot as
			// skipped rather than failed.
			if (fileName == "" )
			{
				return "" ;
			}
			else
			{
				// The counter has already been incremented before any of these early returns.
				if(imgUpload.PostedFile.ContentLength == 0)
				{
					lblMessage.Text	 = "Invalid file content";
					return "0";
				}

				fileName = System.IO.Path.GetFileName(fileName);
				if(folderName=="")
				{
					lblMessage.Text = "Path not found";
					return "0";
				}

				try
				{

					// The limit is 1,048,576 bytes, and a file of exactly that size is accepted.
					if(imgUpload.PostedFile.ContentLength <=1024 * 1024)
					{
						string ext = System.IO.Path.GetExtension(fileName).ToLower();
						string allowedImages = System.Configuration.ConfigurationSettings.AppSettings["AllowedImages"];
						char[] delimiterChars = {','};
						bool success = false;
			
						// GetExtension returns the dot and the result is lowercased here. Config
						// entries must therefore match exactly, as in ".jpg", with no spaces
						// around the commas.
						string[] strArr = allowedImages.Split(delimiterChars);
						for (int i = 0; i < strArr.Length; i++)
							if (ext == strArr[i].ToString())
								success = true; 
			
						//respond back if file type is not allowed
						if(success == true )
						{
							// The name is "can", then the timestamp, then a three-digit random
							// number from 100 to 998, then the call counter.
							string str		=	"can" + System.DateTime.Now.ToString("ddMMyyyyhhmmssmm") + this.RandomNumber(100,999) + intCount.ToString();
							string imgName	=	str.ToString() + System.IO.Path.GetExtension(fileName);
							string imgCrop	=	str.ToString() + "_imgcrop" + System.IO.Path.GetExtension(fileName);
							try
							{
								// The mid value is checked to stay inside the image folder before
								// any folder is created or file saved.
								if(!this.IsInsideFolder(Server.MapPath(folderName), Request.QueryString["mid"]))
								{
									lblMessage.Text = "Path not found";
									return "0";
								}

								//Obtain the path where the file is to be saved
								 imgUpload.PostedFile.SaveAs(this.CreateFolder(Server.MapPath(folderName),Request.QueryString["mid"]) + @"\" + imgName);

								System.Drawing.Image	imgPhoto	=	null;
								// The image library opens these paths itself, so it is given "/" separators.
								imgPhoto						=	clsGeneral.CropCenter(System.Drawing.Image.FromFile((Server.MapPath(folderName + @"\" + Request.QueryString["mid"])+ @"\" + imgName).Replace("\\","/")));
								// The crop is always written as JPEG, even though its name keeps
								// the uploaded file's extension.
								imgPhoto.Save((this.CreateFolder(Server.MapPath(folderName),Request.QueryString["mid"]) + @"\" + imgCrop).Replace("\\","/"),System.Drawing.Imaging.ImageFormat.Jpeg);
								// The cropped name is what gets returned and stored. The uncropped
								// upload stays on disk beside it.
								imgName					=	imgCrop;

								imgPhoto.Dispose();

							}
							catch(Exception ex)
							{
								
								// Any failure while saving, cropping or writing the crop lands
								// here and is reported as "0".
								lblMessage.Text = ex.Message + "Unable to upload file.";
								return "0";
							}
							return imgName;
						}
						else
						{
							lblMessage.Text = "Invalid file type" ;
							return "0";
						}
					}
					else
					{
						lblMessage.Text = "Unable to upload,file exceeds maximum limit";
						return "0";
					}
				}
				catch (UnauthorizedAccessException ex)
				{
					lblMessage.Text = ex.Message + "Permission to upload file denied";
					return "0";
				}
			}
		}

	}
}
