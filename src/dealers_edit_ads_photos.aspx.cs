/*
 * Lets the owner of an ad upload, replace, caption or clear its photos in a grid whose row count
 * comes from the session's ad plan. Page_Load first runs the ad check from the query string, then
 * on first load reads the stored photos into dsPhotos and binds one placeholder row per allowed
 * photo, and dgPhotos_ItemDataBound fills those rows in order from dsPhotos. On submit, each row's
 * file goes through uploadFile, which checks it, saves it in a folder named from the "mid" cookie
 * and stores a center-cropped copy. A row with no photo id is inserted and a row with an id is
 * updated; if any upload fails, PageLoad rebinds the grid instead of redirecting.
 */
namespace Classic
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.IO;
	using System.Web;
	using System.Configuration;
	using System.Text;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Drawing;
	using System.Drawing.Imaging;
	using HandleUrl;

	public class dealers_edit_ads_photos : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgPhotos;
		protected System.Data.DataSet dsPhotos;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.HtmlControls.HtmlInputFile imgUpload;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Label lblMsg;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;

		/// <summary>
		/// Position in dsPhotos.Tables[0] for the next bound row; it advances only while stored
		/// photos remain, so photos fill the grid rows in table order.
		/// </summary>
		protected int i=0;	
		/// <summary>
		/// Static, so the one counter is shared by every request in the application; uploadFile
		/// adds it to file names.
		/// </summary>
		public	static int intCount=0;
		/// <summary>
		/// Returns the combined folder path whether it already existed or was just created.
		/// </summary>
		public string CreateFolder(string Path,string folderName)
		{
			if(!Directory.Exists(Path+"\\"+folderName)) 
			{							 
				Directory.CreateDirectory(Path+"\\"+folderName); 				
				return Path+"\\"+folderName;
				
			}
			else
				return Path+"\\"+folderName;
		}
		/// <summary>
		/// Column 0 of dsPhotos is the photo id, column 2 the file name and column 3 the caption.
		/// For example, with 2 stored photos and 12 rows, rows 1 and 2 show those photos and rows 3
		/// to 12 get id "0" and an empty file parameter.
		/// </summary>
		private void dgPhotos_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType.Equals(ListItemType.Item)||e.Item.ItemType.Equals(ListItemType.AlternatingItem))
				if(i<dsPhotos.Tables[0].Rows.Count)
				{
					Label lblPhotoId=new Label();
					lblPhotoId = (Label)(e.Item.FindControl("lblPhotoId"));
					lblPhotoId.Text =dsPhotos.Tables[0].Rows[i][0].ToString() ;

					ImageButton imgPhoto=new ImageButton();
					imgPhoto = (ImageButton)(e.Item.FindControl("imgPhoto"));
					imgPhoto.ImageUrl="MakeThumbNail.aspx?h=81&w=53&id="+Request.Cookies["mid"].Value.ToString()+"&file="+dsPhotos.Tables[0].Rows[i][2];
					// The stored file name kept here is read back on submit to keep the current
					// photo when no new file is sent.
					imgPhoto.AlternateText=dsPhotos.Tables[0].Rows[i][2].ToString();

					TextBox txtCaption=new TextBox();
					txtCaption = (TextBox)(e.Item.FindControl("txtCaption"));
					txtCaption.Text=dsPhotos.Tables[0].Rows[i][3].ToString();

					i++;
				}
				else
				{
					Label lblPhotoId=new Label();
					lblPhotoId = (Label)(e.Item.FindControl("lblPhotoId"));
					lblPhotoId.Text ="0";

					ImageButton imgPhoto=new ImageButton();
					imgPhoto = (ImageButton)(e.Item.FindControl("imgPhoto"));
					imgPhoto.ImageUrl="MakeThumbNail.aspx?h=81&w=53&id="+Request.Cookies["mid"].Value.ToString()+"&file=";
				}
		}
		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			bool flag=true;
			lblMsg.Text="";
			if(Page.IsValid)
			{
				foreach(DataGridItem DG in dgPhotos.Items)
				{
					// Assigns the page field that uploadFile reads, so it must be set before that
					// call.
					imgUpload = (HtmlInputFile)(DG.FindControl("upload"));

					string fileName=imgUpload.PostedFile.FileName.ToString();
					string imgNm=uploadFile(fileName,ConfigurationSettings.AppSettings["AdImagesPath"]);

					// "0" marks a failed upload; the message gives the 1-based row number, and
					// clearing imgNm stops an insert while still letting a stored row be updated
					// with its old name.
					if(imgNm=="0")
					{
						flag=false;
						imgNm="";
						object temp=lblMsg.Text;
						lblMsg.Text=temp + " Upload Photo " + Convert.ToInt32(DG.DataSetIndex + 1) + " - " + lblMessage.Text + "<br>" ;
					}

					

					clsAdTitle ClsAdTitle=new clsAdTitle();

					Label lblPhotoId=new Label();
					int photoId=Convert.ToInt32(((Label)(DG.FindControl("lblPhotoId"))).Text);

					TextBox txtCaption=new TextBox();
					txtCaption.Text=((TextBox)(DG.FindControl("txtCaption"))).Text;
					ClsAdTitle.VcCaption=txtCaption.Text;
				    
					// Inserts only when a new file was saved and the row has no stored photo; an
					// empty row with no file does nothing.
					if(imgNm.Length>0 && photoId==0)	//Insert
					{
						ClsAdTitle.IntAdTitle=Convert.ToInt32(Request.QueryString["adid"].ToString());
						ClsAdTitle.VcImageName=imgNm;
						int t=ClsAdTitle.AdPhotoInsert();
						ClsAdTitle.dbclose();				
						ClsAdTitle=null;
					}

					// A new file replaces the stored name; without one, the current name is kept
					// unless the remove box is ticked, which writes an empty name.
					if(photoId>0)  //Update
					{
						ClsAdTitle.IntAdPhotoId=photoId;
						if(imgNm.Length>0)
							ClsAdTitle.VcImageName=imgNm;
						else
						{						
							CheckBox chkRemove=new CheckBox();
							chkRemove = (CheckBox)(DG.FindControl("chkRemove"));
							if(chkRemove.Checked==false)
							{								
								ImageButton imgPhoto=new ImageButton();
								imgPhoto = (ImageButton)(DG.FindControl("imgPhoto"));
								ClsAdTitle.VcImageName=imgPhoto.AlternateText;
							}
							else
								ClsAdTitle.VcImageName="";
						}
						int t=ClsAdTitle.AdPhotoUpdate();
						ClsAdTitle.dbclose();				
						ClsAdTitle=null;
					}
				}
				// Rows saved earlier in the loop stay saved even when a later row fails.
				if(flag)
				{
					Response.Cookies["adid"].Value=null;
					Response.Redirect("thankyou.aspx?type=editphotos");					
				}
				else
				{
					lblMsg.Text=lblMsg.Text + "Click update to proceed.";
					PageLoad();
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
		///		Designer support - do not modify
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
			// Only the dealer who owns the ad sees and adds its photos.
			if(!members_edit_ads.IsMemberAd(Convert.ToInt32(Request.QueryString["adid"])))
				Response.Redirect("thankyou.aspx?type=ua");
			if(!Page.IsPostBack)
			{
				if(Session["adplan"]!=null)
				{
					int rows=0;
					clsAdTitle ClsAdTitle=new clsAdTitle();
					ClsAdTitle.IntAdTitle=Convert.ToInt32(Request.QueryString["adid"].ToString());
					dsPhotos=ClsAdTitle.AdPhotoSelectAllByIntAdTitle();


					// Plan "1" gives 24 rows, "2" gives 12, "3" gives 1, and any other value gives
					// 0 rows and an empty grid.
					if(Session["adplan"].ToString()=="1")
						rows=24;
					else if(Session["adplan"].ToString()=="2")
						rows=12;
					else if(Session["adplan"].ToString()=="3")
						rows=1;

					DataSet ds=new DataSet();
					DataTable dt=new DataTable();
					
					dt.Columns.Add("sno",Type.GetType("System.String"));

					for(int j=1;j<rows+1;j++)
					{
						DataRow dr = dt.NewRow();
						string userName;
						// Labels for 2 to 9 get extra padding to line up with two-digit numbers,
						// e.g. "Upload Photo&nbsp;&nbsp;5" but "Upload Photo 10".
						if(j==1)
						{
							userName="Primary Photo";
							userName=userName.ToString() + "&nbsp;&nbsp;";
						}
						else if(int.Parse(j.ToString())>1 && int.Parse(j.ToString())<10)
							userName="Upload Photo&nbsp;&nbsp;"+ j;
						else
							userName="Upload Photo "+ j;

						dr[0]=userName;
						dt.Rows.Add(dr);
					}

					dgPhotos.DataSource=dt;
					dgPhotos.DataBind();
					// Column 0 is hidden after binding.
					dgPhotos.Columns[0].Visible=false;
				}
			}		
		}
		/// <summary>
		/// Rebuilds the same grid after a failed submit, without the IsPostBack test and with
		/// unpadded labels.
		/// </summary>
		public void PageLoad()
		{
			if(Session["adplan"]!=null)
			{
				int rows=0;
				clsAdTitle ClsAdTitle=new clsAdTitle();
				ClsAdTitle.IntAdTitle=Convert.ToInt32(Request.QueryString["adid"].ToString());
				dsPhotos=ClsAdTitle.AdPhotoSelectAllByIntAdTitle();

				if(Session["adplan"].ToString()=="1")
					rows=24;
				else if(Session["adplan"].ToString()=="2")
					rows=12;
				else if(Session["adplan"].ToString()=="3")
					rows=1;


				DataSet ds=new DataSet();
				DataTable dt=new DataTable();
					
				dt.Columns.Add("sno",Type.GetType("System.String"));

				for(int j=1;j<rows+1;j++)
				{
					DataRow dr = dt.NewRow();
					string userName;
					if(j==1)
					{
						userName="Primary Photo";
						userName=userName.ToString();
					}
					else
						userName="Upload Photo "+ j;

					dr[0]=userName;
					dt.Rows.Add(dr);
				}

				dgPhotos.DataSource=dt;
				dgPhotos.DataBind();
				dgPhotos.Columns[0].Visible=false;
			}
		}
		private bool IsInsideFolder(string baseFolder, string path)
		{
			string fullBase=Path.GetFullPath(baseFolder).TrimEnd('\\','/')+Path.DirectorySeparatorChar;
			string fullPath=Path.GetFullPath(path);
			return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
		}
		/// <summary>
		/// Each call seeds a new Random from the clock, and max is exclusive, so (100,999) yields
		/// 100 to 998.
		/// </summary>
		private int RandomNumber(int min, int max)
		{
			Random random = new Random();
			return random.Next(min, max);
		}
		private string RandomString(int size, bool lowerCase)
		{
			StringBuilder builder = new StringBuilder();
			Random random = new Random();
			for(int i = 0; i < size; i++)
			{
				// 65 plus floor(26 × a value in [0,1)) gives codes 65 to 90, the letters A to Z.
				char ch = Convert.ToChar(Convert.ToInt32(Math.Floor(26 * random.NextDouble() + 65)));
				builder.Append(ch);
			}

			if (lowerCase)
				return builder.ToString().ToLower();
			return builder.ToString();
		}

		

		/// <summary>
		/// Returns "" when no file was chosen, "0" on any failure with the reason in lblMessage, or
		/// the saved cropped file name on success.
		/// </summary>
		public string uploadFile(string fileName,string folderName)
		{
			// Incremented before any check, so empty rows also advance the counter.
			intCount++;
			if(fileName=="")
			{
				return "";
			}
			if(imgUpload.PostedFile.ContentLength==0)
			{
				lblMessage.Text="Invalid file content";
				return "0";
			}
			fileName = Path.GetFileName(fileName);
			if(folderName=="")
			{
				lblMessage.Text="Path not found";
				return "0";
			}
			try
			{
				// 1048576 bytes is 1 MB.
				if (imgUpload.PostedFile.ContentLength <= 1048576)
				{
				
				
				// The lowercased extension must equal one comma-separated entry exactly, so
				// entries need their dot, lowercase letters and no spaces, as in ".jpg,.png".
				string extension=Path.GetExtension(fileName).ToLower();
				string extDoc=ConfigurationSettings.AppSettings["AllowedImages"];
				char[] charSeparators = new char[] {','};
				bool flag=false;
				string[] arrExtDoc=extDoc.Split(charSeparators);
				for(int i=0;i<arrExtDoc.Length;i++)
				{
					if(extension==arrExtDoc[i].ToString() )
						flag=true;
				}

				if(flag)
				{

					/* Save with new random name */
				
					string t=	"can"+
						   DateTime.Now.ToString("ddMMyyyyhhmmssmm")+
						   RandomNumber(100,999)+						    //Some more number added for uniqueness
						   intCount.ToString();

					// The name joins "can", a timestamp formatted with the 12-hour hh and minutes
					// written twice, a number from 100 to 998 and the shared counter.
					string strImageName=t.ToString();
					string strOrgImageName=strImageName.ToString() + Path.GetExtension(fileName);
					// The crop name keeps the uploaded extension even though the cropped image is
					// saved in JPEG format.
					string strCropImageName=strImageName.ToString() + "_imgcrop" + Path.GetExtension(fileName);
					
					try
					{
						string uploadFolder=Server.MapPath(folderName);
						string memberFolderName=Request.Cookies["mid"].Value;
						// The member folder from the cookie must resolve inside the upload folder
						// before it is created or written to.
						if(!IsInsideFolder(uploadFolder,Path.Combine(uploadFolder,memberFolderName)))
						{
							lblMessage.Text="Invalid folder";
							return "0";
						}
						string memberFolder=CreateFolder(uploadFolder,memberFolderName);
						//Upload Picture to Folder
						imgUpload.PostedFile.SaveAs(memberFolder+"\\" + strOrgImageName );
						//Crop Picture in Center
						System.Drawing.Image img=null;
						// The uploaded original is saved first and then loaded back from disk to
						// make the center crop.
						img=clsGeneral.CropCenter(System.Drawing.Image.FromFile((memberFolder+"/" + strOrgImageName).Replace("\\","/")));
						img.Save((memberFolder+"/" + strCropImageName).Replace("\\","/"), System.Drawing.Imaging.ImageFormat.Jpeg);
						//Set Name of Image to Database
						strOrgImageName=strCropImageName;
						img.Dispose();
					}
					catch (Exception fileException)
					{
						lblMessage.Text=fileException.Message + "Unable to upload file.";
						return "0";
					}

					return strOrgImageName;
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
			catch (UnauthorizedAccessException unauthorized)
			{
				lblMessage.Text=unauthorized.Message + "Permission to upload file denied";
				return "0";
			}
		}

	}
}
