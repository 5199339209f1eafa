/*
 * Builds a grid of file-upload rows sized by the "plan" query value, then on submit saves each
 * posted image under a per-member folder and records it with its caption against the ad. Page_Load
 * binds a table of row numbers to dgPhotos on first load only. ibtnSubmit_Click walks the grid
 * rows, points the shared imgUpload field at each row's "upload" control, then calls uploadFile,
 * which reads imgUpload, so that assignment must come first. uploadFile returns the saved name or
 * an empty string, and only a non-empty name leads to an insert through clsAdTitle.
 */
#region "Namespaces"

using System;
using System.Configuration;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

#endregion



namespace Classic.Admin
{
	public class post_ad_upload_photos : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.WebControls.DataGrid dgPhotos;
		protected System.Web.UI.HtmlControls.HtmlInputFile imgUpload;
	
		#region Page Load
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				int numRows=0;
				if(Request.QueryString["plan"]!=null)
				{
					// Plan "1" gives 24 rows, "2" gives 12 and "3" gives 1; any other value leaves
					// numRows at 0 and the grid binds with no rows.
					if(Request.QueryString["plan"]=="1")
						numRows=24;
					else if(Request.QueryString["plan"]=="2")
						numRows=12;
					else if(Request.QueryString["plan"]=="3")
						numRows=1;

					DataSet ds=new DataSet();
					DataTable tbl=new DataTable();
					tbl.Columns.Add("sno");
					// Rows are numbered from 1 to numRows, so plan "2" yields sno values "1"
					// through "12".
					for(int i=1;i<numRows+1;i++)
					{
						DataRow RowVal;
						RowVal=tbl.NewRow();
						string rownum=i.ToString();
						RowVal[0]=rownum;
						tbl.Rows.Add(RowVal);
					}
			
					dgPhotos.DataSource=tbl;
					dgPhotos.DataBind();
					// The first column holds sno, which is needed only to create the rows and is
					// hidden from view.
					dgPhotos.Columns[0].Visible=false;
				}
			}
		}
		#endregion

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
			ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		#region "Upload Photo" 
		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(Page.IsValid)
			{
				foreach(DataGridItem dgItem in dgPhotos.Items)
				{
					// Reassigning the page field makes uploadFile check and save this row's posted
					// file rather than another row's.
					imgUpload=(HtmlInputFile)dgItem.FindControl("upload");

					//Get the name of the  picture to be uploaded 
					string fileName=imgUpload.PostedFile.FileName.ToString();
					
					//Get the file name
					string file=uploadFile(fileName,"../"+ConfigurationSettings.AppSettings["AdImagesPath"]);

					TextBox txtCaption=new TextBox();
					txtCaption.Text=((TextBox)dgItem.FindControl("txtCaption")).Text;

					//insert into ad photo table
					clsAdTitle objLot=new clsAdTitle();
					// An empty name means the row had no file or was rejected, so no photo record
					// is written for it.
					if(file.Length >0)
					{
						objLot.IntAdTitle=Convert.ToInt32(Request.QueryString["adid"]);
						objLot.VcImageName=file;
						objLot.VcCaption=txtCaption.Text;
						int intLocRes=objLot.AdPhotoInsert();
                        objLot.dbclose();
					    objLot=null;
					}
				}
				// Runs after every row is handled and carries the same "mid" back to the ad list.
				Response.Redirect("ads_list.aspx?nav=ADM&mid="+Request.QueryString["mid"]);
			}
		}
		#endregion
		#region FileUpload
		public string uploadFile(string fileName, string folderName)
		{
			if (fileName == "")
				{
					return "";
				}

			// A zero-length post means no file was chosen for this row.
			if (imgUpload.PostedFile.ContentLength == 0)
				{
					return "";
				}

			fileName = System.IO.Path.GetFileName(fileName);

			if (folderName == "")
			{
					return "";
			}
			
			string path = folderName;
			try
				{
					//limiting size of the uploaded image to 400 kb
					if (imgUpload.PostedFile.ContentLength >400024)
					{
						return "";
					}
					else
					{
						string extension=System.IO.Path.GetExtension(fileName);
						string allowedFiles=ConfigurationSettings.AppSettings["AllowedImages"];
						char[] split={','};
						
						bool boolFileCheck=false;
						// Each comma-separated entry of AllowedImages is compared exactly with the
						// extension, including its dot and letter case, so ".JPG" does not match
						// ".jpg" and a space after a comma stops a match.
						string[] arrFiles=allowedFiles.Split(split);
						for(int i=0;i<arrFiles.Length;i++)
						{
							if(extension==arrFiles[i].ToString())
								boolFileCheck=true;
						}
						if(boolFileCheck)
						{
							string basePath=System.IO.Path.GetFullPath(Server.MapPath(folderName)).TrimEnd('\\');
							string memberFolder=Request.QueryString["mid"];
							string targetPath=System.IO.Path.GetFullPath(System.IO.Path.Combine(basePath+"\\",memberFolder==null?"":memberFolder)).TrimEnd('\\');
							// Rejects a "mid" whose combined path resolves outside basePath; for
							// example "..\x" resolves to a sibling of basePath and returns an
							// empty name.
							if(!targetPath.Equals(basePath,StringComparison.OrdinalIgnoreCase) && !targetPath.StartsWith(basePath+"\\",StringComparison.OrdinalIgnoreCase))
							{
								return "";
							}
							// The current minute is prefixed to the name; if "17photo.jpg" exists,
							// the loop tries "17_1photo.jpg", then "17_2photo.jpg", until one is
							// free, and each check also creates the member folder when it is
							// missing.
							string filename= DateTime.Now.Minute.ToString()+fileName;
							for(int intCopy=1;System.IO.File.Exists(CreateFolder(Server.MapPath(folderName),Request.QueryString["mid"]) + "\\" + filename);intCopy++)
								filename= DateTime.Now.Minute.ToString()+"_"+intCopy.ToString()+fileName;
							imgUpload.PostedFile.SaveAs(CreateFolder(Server.MapPath(folderName),Request.QueryString["mid"]) + "\\" + filename);
							return filename;
						}
						else
						{
							return "";
						}
					}
				}
			catch(System.UnauthorizedAccessException)
				{
					// Only access-denied errors become an empty name; other exceptions from the
					// file system pass to the caller.
					return "";
				}
		}
		#endregion
		#region "Create Folder"
		/// <summary>
		/// Returns Path, a backslash and folderName, creating that directory first when it is
		/// absent; both branches return the same string.
		/// </summary>
		public string CreateFolder(string Path, string folderName)
		{
			#region create folder
			if(!System.IO.Directory.Exists(Path + "\\" + folderName))
			{
				System.IO.Directory.CreateDirectory(Path + "\\" + folderName);
				return Path + "\\" + folderName;
			}
			else
			{
				return Path + "\\" + folderName;
			}
			#endregion
		}
		#endregion
	}
}
