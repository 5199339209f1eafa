/*
 * Lets a member manage the photos of one ad through a grid of upload slots, whose count depends on
 * the ad plan held in session. On load, the ad's stored photos go into dsPhotos before a
 * placeholder table is bound, so ItemDataBound can fill each row with the next stored photo or
 * mark it as an empty slot with id 0. On submit, each row's file passes through uploadFile, which
 * saves it under a folder named by the "mid" cookie and returns the stored name, "" when no file
 * was chosen, or "0" on failure. Each row then inserts or updates a photo record through
 * clsAdTitle.
 */
namespace Classic {
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Text;
	using FredCK.FCKeditorV2;
	using HandleUrl;
	using System.IO;
	using System.Configuration;

	public class members_edit_ads_photos : System.Web.UI.Page 
	{
		protected System.Web.UI.WebControls.DataGrid dgPhotos;
		protected System.Data.DataSet dsPhotos;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.HtmlControls.HtmlInputFile imgUpload;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Label lblMsg;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;

		/// <summary>
		/// Static, so it is shared by every request in the application and keeps growing;
		/// uploadFile appends it to generated file names so uploads made in the same second still
		/// differ.
		/// </summary>
		public static int intCount=0;
		/// <summary>
		/// Cursor into dsPhotos rows, advanced only when a grid row is filled from a stored photo.
		/// </summary>
		protected int i=0;

		//Creates Photo directory, if the directory doesn't exist
		public string CreateFolder(string Path,string folderName)
		{
			// folderName comes from the "mid" cookie, so a value such as "..\\x" would resolve
			// outside Path and is refused here; inside uploadFile the surrounding catch turns this
			// exception into a "0" result.
			if (!IsInsideFolder(Path + "\\", Path + "\\" + folderName))
				throw new UnauthorizedAccessException("Invalid folder name. ");
			if (Directory.Exists(Path + "\\" + folderName) == false)
			{
				Directory.CreateDirectory(Path + "\\" + folderName);
				return Path + "\\" + folderName;
			}
			else
				return Path + "\\" + folderName;
		}

		//Checks that the target path lies below the base folder
		private static bool IsInsideFolder(string baseFolder, string target)
		{
			// GetFullPath resolves ".." segments. The trailing separator added below stops
			// "D:\\img2\\a" from matching a base of "D:\\img".
			string baseFull = System.IO.Path.GetFullPath(baseFolder);
			if (!baseFull.EndsWith("\\") && !baseFull.EndsWith("/"))
				baseFull = baseFull + "\\";
			string targetFull = System.IO.Path.GetFullPath(target);
			// Requiring a strictly longer path rejects a target equal to the base folder itself.
			return targetFull.Length > baseFull.Length
				&& targetFull.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
		}

		private void dgPhotos_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{

			if( (e.Item.ItemType==ListItemType.Item) | (e.Item.ItemType==ListItemType.AlternatingItem))
			{
				// Stored photos fill the first rows in the order the data set returns them.
				// Columns used are 0 for photo id, 2 for file name and 3 for caption.
				if (i < dsPhotos.Tables[0].Rows.Count) 
				{
					Label lblMid = new Label();
					lblMid = (Label)e.Item.FindControl("lblPhotoId");
					lblMid.Text=dsPhotos.Tables[0].Rows[i][0].ToString();
					ImageButton imgMPhoto = new ImageButton();
					imgMPhoto = (ImageButton)e.Item.FindControl("imgPhoto");
					imgMPhoto.ImageUrl="MakeThumbNail.aspx?h=81&w=53&id=" + Request.Cookies["mid"].Value + "&file=" + dsPhotos.Tables[0].Rows[i][2].ToString();
					// The file name is kept in AlternateText so the submit handler can reuse it
					// when no new file is uploaded.
					imgMPhoto.AlternateText=dsPhotos.Tables[0].Rows[i][2].ToString();

					TextBox txtCaption = new TextBox();
					txtCaption =(TextBox)e.Item.FindControl("txtCaption");
					txtCaption.Text=dsPhotos.Tables[0].Rows[i][3].ToString();
					i++;
				} 
				else
				{
					Label lblMid = new Label();
					lblMid = (Label)e.Item.FindControl("lblPhotoId");
					// Id "0" marks an empty slot; the submit handler inserts a new record only for
					// such rows.
					lblMid.Text="0";
					ImageButton imgMPhoto = new ImageButton();
					imgMPhoto = (ImageButton)e.Item.FindControl("imgPhoto");
					imgMPhoto.ImageUrl="MakeThumbNail.aspx?h=81&w=53&id=" + Request.Cookies["mid"].Value + "&file=";
				}
			}
		}

		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			bool isUploaded=true;
			lblMsg.Text="";
		
			if(this.Page.IsValid)
			{
				foreach (DataGridItem itm in dgPhotos.Items)
				{
					// The field is reassigned per row because uploadFile reads the posted file
					// from imgUpload, not from its fileName argument.
					imgUpload = (HtmlInputFile)itm.FindControl("upload");
					string sFilePath;
					sFilePath =imgUpload.PostedFile.FileName.ToString();
					string finalName=uploadFile(sFilePath,ConfigurationSettings.AppSettings["AdImagesPath"]);
					
					// "0" is uploadFile's failure result; lblMessage holds its reason.
					// DataSetIndex is zero-based, so the first row is reported as photo 1.
					if(finalName=="0")
					{isUploaded=false;finalName="";lblMsg.Text=lblMsg.Text+" Upload Photo "+ Convert.ToInt32(itm.DataSetIndex +1) + " - " + lblMessage.Text+"<br>";}

					
					clsAdTitle Uppho= new clsAdTitle();
					Label lblPhotoId= new Label();
			
					int intPhotoId=Convert.ToInt32(((Label)itm.FindControl("lblPhotoId")).Text);
					TextBox txtCaption = new TextBox();
					txtCaption.Text=((TextBox)itm.FindControl("txtCaption")).Text;			
					Uppho.VcCaption=txtCaption.Text;

					//Inserting Records
					if(finalName.Length>0 && intPhotoId==0)
					{
						Uppho.IntAdTitle=Convert.ToInt32(Request.QueryString["adid"].ToString());						
						Uppho.VcImageName=finalName;
						int status=Uppho.AdPhotoInsert();
						Uppho.dbclose();
						Uppho=null;
					}

					//Updation the records
					if(intPhotoId>0)
					{
						// For an existing photo, a new file replaces the name. Otherwise the old
						// name is kept unless "remove" is ticked, which stores an empty name.
						Uppho.IntAdPhotoId=intPhotoId;
						if (finalName.Length>0)
							Uppho.VcImageName=finalName;
						else
						{
							CheckBox chkRemove = new CheckBox();
							chkRemove=(CheckBox)itm.FindControl("chkRemove");
							if(chkRemove.Checked==false)
							{
								ImageButton imgAlt=new ImageButton();
								imgAlt=(ImageButton)itm.FindControl("imgPhoto");
								Uppho.VcImageName=imgAlt.AlternateText;
							}
							else
								Uppho.VcImageName="";
						
						}

						int status=Uppho.AdPhotoUpdate();
						Uppho.dbclose();
						Uppho=null;
						
					}

				}//End of datagrid

				// Only when every row uploaded without failure is the adid cookie cleared and the
				// member redirected. Otherwise the grid is rebound so it shows the records just
				// saved.
				if(isUploaded)
				{
					Response.Cookies["adid"].Value=null;
					Response.Redirect("thankyou.aspx?type=editphotos");
				}
				else
				{
					lblMsg.Text=lblMsg.Text + "Click update to proceed.";
					PageLoad();
				}

			}//End of Is Page Valid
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
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgPhotos.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgPhotos_ItemDataBound);
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Only the member who owns the ad sees and adds its photos.
			if(!members_edit_ads.IsMemberAd(Convert.ToInt32(Request.QueryString["adid"])))
				Response.Redirect("thankyou.aspx?type=ua");
			// Binding happens only on the first request; on postback the grid keeps its rows, and
			// the submit handler relies on that.
			if (!Page.IsPostBack && Session["adplan"]!=null)
			{
				int count=0;
			   clsAdTitle adphoto= new clsAdTitle();
				adphoto.IntAdTitle=Convert.ToInt32(Request.QueryString["adid"].ToString());
				dsPhotos= adphoto.AdPhotoSelectAllByIntAdTitle();

				// Plan "1" gives 24 slots, "2" gives 12 and "3" gives 1; any other value gives 0
				// rows and an empty grid.
				if (Session["adplan"].ToString() == "1") count = 24;
				else if (Session["adplan"].ToString() == "2") count = 12;
				else if (Session["adplan"].ToString() == "3") count = 1;

				DataSet ds = new DataSet();
				DataTable dsTable = new DataTable();
				dsTable.Columns.Add("sno",System.Type.GetType("System.String"));
				for (int i=1;i<count+1;i++)
				{
					string str;
					DataRow myrow = dsTable.NewRow();
		
					if (i==1)
					{
						str="Primary Photo";
						str = str.ToString() +  "&nbsp;&nbsp;";
					}
					else if (int.Parse(i.ToString())> 1 && int.Parse(i.ToString()) <10)
						str=" Upload Photo&nbsp;&nbsp;" + i.ToString();
					else
						str=" Upload Photo" + i.ToString();
					myrow[0]=str;
					dsTable.Rows.Add(myrow);	
				}

				dgPhotos.DataSource=dsTable;
				// dsPhotos must be loaded before this call, because DataBind raises ItemDataBound
				// for each row, which reads it.
				dgPhotos.DataBind();
				dgPhotos.Columns[0].Visible=false;
			}
		}

		/// <summary>
		/// Repeats the first-load binding without the IsPostBack check, so the submit handler can
		/// redraw the grid after a failed upload.
		/// </summary>
		public void PageLoad()
		{
			if (Session["adplan"]!=null)
			{
				int count=0;
				clsAdTitle adphoto= new clsAdTitle();
				adphoto.IntAdTitle=Convert.ToInt32(Request.QueryString["adid"].ToString());
				dsPhotos= adphoto.AdPhotoSelectAllByIntAdTitle();

				if (Session["adplan"].ToString() == "1") count = 24;
				else if (Session["adplan"].ToString() == "2") count = 12;
				else if (Session["adplan"].ToString() == "3") count = 1;

				DataSet ds = new DataSet();
				DataTable dsTable = new DataTable();
				dsTable.Columns.Add("sno",System.Type.GetType("System.String"));
				for (int i=1;i<count+1;i++)
				{
					string str;
					DataRow myrow = dsTable.NewRow();
		
					if (i==1)
					{
						str="Primary Photo";
						str = str.ToString();
					}
					else
						str=" Upload Photo" + i.ToString();
					myrow[0]=str;
					dsTable.Rows.Add(myrow);	
				}

				dgPhotos.DataSource=dsTable;
				dgPhotos.DataBind();
				dgPhotos.Columns[0].Visible=false;
			}
		}

		#region Random Generator
		/// <summary>
		///     Given the range (numbers from min inclusive to max exclusive),
		///     return a random integer in that range.
		/// </summary>
		/// <param name="min">
		///     minimum number to return
		/// </param>
		/// <param name="max">
		///     upper bound, not returned
		/// </param>
		/// <returns>
		///     random number from min inclusive to max exclusive
		/// </returns>
		private int RandomNumber(int min, int max)
		{
			Random random = new Random();
			return random.Next(min, max);
		}

		/// <summary>
		///     Generates a random string with the given length
		/// </summary>
		/// <param name="size">
		///     Size of the string
		/// </param>
		/// <param name="lowerCase">
		///     If true, generate lowercase string
		/// </param>
		/// <returns>
		///     Random string
		/// </returns>
		private string RandomString(int size, bool lowerCase)
		{
			StringBuilder builder = new StringBuilder();
			Random random = new Random();
			char ch;
			for (int i=0; i<size; i++)
			{
				// 26 × NextDouble() lies in [0, 26); flooring and adding 65 gives codes 65 to 90,
				// the letters A to Z.
				ch = Convert.ToChar(Convert.ToInt32(Math.Floor(26 * random.NextDouble() + 65)));
				builder.Append(ch);
			}
			if (lowerCase)
				return builder.ToString().ToLower();

			return builder.ToString();
		}
		#endregion Random Generator

		//File Uploading
		public string uploadFile(string fileName,string folderName)
		{
			// The counter advances on every call, including rows with no file.
			intCount++;

			// An empty name means no file was chosen for this row; "" tells the caller there is
			// nothing to store, which is not an error.
			if (fileName=="")
				return "";
			if (imgUpload.PostedFile.ContentLength==0)
			{
				lblMessage.Text="Invalid file content";
				return "0";
			}
			else
				fileName=Path.GetFileName(fileName);

				
			if(folderName=="")
			{
				lblMessage.Text="Path not found";
				return "0";
			}
			else
			{
				try
				{
					// The limit is 1048576 bytes (1 MB); a file of exactly that size is accepted.
					if(imgUpload.PostedFile.ContentLength<=1048576)
					{
						string imgUploadexe= Path.GetExtension(fileName).ToLower();
									
						string AllowedImagestype=ConfigurationSettings.AppSettings["AllowedImages"];
						char[] delimiters = new char[]{','};
						bool istrue=false;
						// The comparison is exact, with no trimming: configured entries must
						// include the dot and be lower case, for example ".jpg", to match the
						// lowered extension.
						string[] ImageExe=AllowedImagestype.Split(delimiters);
						for(int i=0;i<ImageExe.Length;i++)
						{if (imgUploadexe==ImageExe[i].ToString()){istrue = true;}}

						if (istrue==true)
						{
							
							// The name joins "can", the current time, a random number from 100 to
							// 998 and intCount, so two uploads in the same second differ at least
							// by the counter.
							string imgUploadnewname="can" + DateTime.Now.ToString("ddMMyyyyhhmmssmm") + RandomNumber(100,999)+intCount.ToString();

							string img1,img2;
							img1=imgUploadnewname.ToString()+Path.GetExtension(fileName);
							img2=imgUploadnewname.ToString()+"_imgcrop" +Path.GetExtension(fileName);

							//save original image
							try
							{									
								imgUpload.PostedFile.SaveAs(CreateFolder(Server.MapPath(folderName),Request.Cookies["mid"].Value)+ "\\" + img1);

								
								System.Drawing.Image imgCrop_lg=null;
								// The saved original is reopened, cropped around its center and
								// written next to it with "_imgcrop" added, in JPEG format
								// whatever the extension.
								imgCrop_lg=clsGeneral.CropCenter(System.Drawing.Image.FromFile((Server.MapPath(folderName+"\\"+Request.Cookies["mid"].Value)+"\\"+img1).Replace("\\","/")));
								imgCrop_lg.Save((CreateFolder(Server.MapPath(folderName),Request.Cookies["mid"].Value)+"\\"+img2).Replace("\\","/"),System.Drawing.Imaging.ImageFormat.Jpeg);
								// The cropped copy's name is what gets returned and stored; the
								// original file stays on disk under img1's first name.
								img1=img2;
								imgCrop_lg.Dispose();
							}
							catch(Exception ex)
							{
								// Any failure while saving or cropping, including a rejected
								// folder name, turns into "0" with the exception text shown.
								lblMessage.Text=ex.Message+"Unable to upload file.";
								return "0";
							}

							return img1;
						}
						else
						{
							lblMessage.Text="Invalid file type";
							return "0";
						}
					
					}
					else
					{	
						lblMessage.Text="Unable to upload,file exceeds maximum limit";
						return "0";			
					}
				}				
				catch(UnauthorizedAccessException ex)
				{
					lblMessage.Text=ex.Message+"Permission to upload file denied";
					return "0";
				}	
			}
		}
	}
}
