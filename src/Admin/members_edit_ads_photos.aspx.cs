/*
 * Admin page for editing an ad's photos: it shows a fixed number of upload slots set by the plan
 * query parameter, fills the first slots with the ad's existing photos, and saves each slot's
 * upload and caption on submit. Page_Load loads dsPhotos and binds a numbered placeholder table,
 * and dgPhotos_ItemDataBound walks dsPhotos with the counter i to match photos to slots in order.
 * ibtnSubmit_Click then inserts photos for empty slots that received a file, updates filled slots,
 * and redirects to the ad list. uploadFile stores the files in a per-member folder named by mid.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;

namespace Classic.Admin
{
	/// <summary>
	/// Summary description for members_edit_ads_photos.
	/// </summary>
	public class members_edit_ads_photos : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Data.DataSet dsPhotos;
		protected System.Web.UI.HtmlControls.HtmlInputFile imgUpload;
		protected System.Web.UI.WebControls.DataGrid dgPhotos;

		/// <summary>
		/// Index of the next photo in dsPhotos to place; only dgPhotos_ItemDataBound advances it,
		/// so it relies on the grid being bound once per request.
		/// </summary>
		protected int i = 0;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				if(Request.QueryString["plan"]!=null)
				{
					int cnt=0;
					clsAdTitle objAdTitle = new clsAdTitle();
					objAdTitle.IntAdTitle = Convert.ToInt32(Request.QueryString["aid"].ToString());
					// dsPhotos must be loaded before the DataBind below, because
					// dgPhotos_ItemDataBound reads it for every row.
					dsPhotos = objAdTitle.AdPhotoSelectAllByIntAdTitle();
					// Plan 1 gives 24 slots, plan 2 gives 12 and plan 3 gives 1; any other value
					// gives none, which leaves the grid empty.
					if(Request.QueryString["plan"]=="1")
						cnt=24;
					else if(Request.QueryString["plan"]=="2")
						cnt=12;
					else if(Request.QueryString["plan"]=="3")
						cnt=1;

					DataSet dsPhoto = new DataSet();
					DataTable dtphoto = new DataTable();
					dtphoto.Columns.Add("sno");
					// Builds rows numbered 1 to cnt; only their count matters, since the photo
					// data comes from dsPhotos.
					for(int k=1;k<cnt+1;k++)
					{
						DataRow dr = dtphoto.NewRow();
						string strID = k.ToString();
						dr[0] = strID;
						dtphoto.Rows.Add(dr);
					}
					dgPhotos.DataSource = dtphoto;
					dgPhotos.DataBind();
					dgPhotos.Columns[0].Visible = false;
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
			this.dgPhotos.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgPhotos_ItemDataBound);
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		
		private void dgPhotos_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				// For example, plan 2 with 3 existing photos gives 12 rows: rows 1 to 3 take the
				// id, file name and caption from columns 0, 2 and 3, and rows 4 to 12 get id 0.
				if(i < dsPhotos.Tables[0].Rows.Count)
				{
					Label lblID = new Label();
					lblID = (Label)e.Item.FindControl("lblPhotoId");
					lblID.Text=dsPhotos.Tables[0].Rows[i][0].ToString();
				
					ImageButton img = new ImageButton();
					img = (ImageButton)e.Item.FindControl("imgPhoto");
					img.ImageUrl="../MakeThumbNail.aspx?h=81&w=53&id="+Request.QueryString["mid"]+"&file="+dsPhotos.Tables[0].Rows[i][2].ToString(); 
					// The file name is kept in AlternateText so submit can reuse it when no new
					// file is uploaded.
					img.AlternateText = dsPhotos.Tables[0].Rows[i][2].ToString();

					TextBox txt = new TextBox();
					txt = (TextBox)e.Item.FindControl("txtCaption");
					txt.Text = dsPhotos.Tables[0].Rows[i][3].ToString();
					i = i +1;
				}
				else
				{
					Label lblID1 = new Label();
					lblID1 = (Label)e.Item.FindControl("lblPhotoId");
					// Id 0 marks an empty slot, which submit treats as a candidate for insert.
					lblID1.Text="0";
				
					ImageButton img1 = new ImageButton();
					img1 = (ImageButton)e.Item.FindControl("imgPhoto");
					img1.ImageUrl="../MakeThumbNail.aspx?h=81&w=53&id="+Request.QueryString["mid"]+"&file=";   
				}
			}
		}

		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(Page.IsValid)
			{
				foreach (DataGridItem drItem in dgPhotos.Items)
				{
					// imgUpload is reassigned for each row before uploadFile runs, because
					// uploadFile reads the posted file from this field rather than from its
					// argument.
					imgUpload = (HtmlInputFile)drItem.FindControl("upload"); 
					string fName = imgUpload.PostedFile.FileName.ToString();
					string strFile = uploadFile(fName,"../"+ System.Configuration.ConfigurationSettings.AppSettings["AdImagesPath"]);

					clsAdTitle objAdTitle = new clsAdTitle();
					Label lblAdTitle = new Label();
					int intAdPhotoId=Convert.ToInt32(((Label)drItem.FindControl("lblPhotoId")).Text);
					TextBox txtCaption = new TextBox();
					txtCaption.Text=((TextBox)drItem.FindControl("txtCaption")).Text;
					objAdTitle.VcCaption=txtCaption.Text;

					
					// A slot with id 0 is inserted only when a file was actually saved; empty
					// slots without an upload are skipped.
					if(strFile.Length>0 && intAdPhotoId ==0)
					{
						objAdTitle.IntAdTitle = Convert.ToInt32(Request.QueryString["aid"].ToString());
						objAdTitle.VcImageName=strFile;
						int intPhotoReslt = objAdTitle.AdPhotoInsert();
						objAdTitle.dbclose();
						objAdTitle=null;
					}
					// Existing photos are always updated, with the caption and either the new file
					// name or the previous one taken from AlternateText.
					if(intAdPhotoId >0)
					{
						objAdTitle.IntAdPhotoId=intAdPhotoId;
						if(strFile.Length>0)
							objAdTitle.VcImageName=strFile;
						else
						{
							ImageButton imgPhoto = new ImageButton();
							imgPhoto=(ImageButton)drItem.FindControl("imgPhoto");
							objAdTitle.VcImageName=imgPhoto.AlternateText;
						}
						int intphoto = objAdTitle.AdPhotoUpdate();
						objAdTitle.dbclose();
						objAdTitle=null;
					}
				}
				Response.Redirect("ads_list.aspx?nav=ADM&type=update&mid="+Request.QueryString["mid"]);			
			}
			
		}

	
		public string uploadFile(string fileName, string folderName)
		{
			// Every early return of an empty string means nothing was saved, and callers treat an
			// empty result as no upload.
			if(fileName=="")
				return "";
			if(imgUpload.PostedFile.ContentLength==0)
				return "";
			fileName = System.IO.Path.GetFileName(fileName);
			if(folderName=="")
				return "";

			try
			{
				// Files over 400024 bytes are refused.
				if(imgUpload.PostedFile.ContentLength <=400024)
				{
					char[] arrSplit = {','};
					string strAllowTypes = System.Configuration.ConfigurationSettings.AppSettings["AllowedImages"];
					bool blnAllow=false;
					string strExt = System.IO.Path.GetExtension(fileName);
					string[] ImageTypes = strAllowTypes.Split(arrSplit);
					foreach(string ImageType in	ImageTypes)
					{						
						// Compared exactly and case-sensitively with the extension as
						// Path.GetExtension returns it, leading dot included, so AllowedImages
						// entries must use the same form.
						if(strExt == ImageType.ToString())
							blnAllow = true;
					}
					if(blnAllow)
					{
						string strBasePath = Server.MapPath(folderName);
						// Refuses a mid that resolves outside the base folder, before any folder
						// is created.
						if(!IsInsideFolder(strBasePath,Request.QueryString["mid"]))
							return "";
						string strPath=CreateFolder(strBasePath,Request.QueryString["mid"]);
						// Names take the current minute as a prefix, and a counter is added on a
						// clash: at minute 7, car.jpg tries 7car.jpg, then 7_1car.jpg, then
						// 7_2car.jpg until a free name is found.
						string strPrefix = System.DateTime.Now.Minute.ToString();
						string strNewFile = strPrefix + fileName;
						int intCopy = 1;
						while(System.IO.File.Exists(strPath+"\\"+strNewFile))
						{
							strNewFile = strPrefix + "_" + intCopy.ToString() + fileName;
							intCopy = intCopy + 1;
						}
						imgUpload.PostedFile.SaveAs(strPath+"\\"+strNewFile);
						return strNewFile;
					}
					else
						return "";
				}						
				else
					return "";
			
			}

			catch(UnauthorizedAccessException)
			{	
				// Only access-denied errors become an empty result; other exceptions propagate to
				// the caller.
				return "";
			}
		}

		private static bool IsInsideFolder(string basePath, string folderName)
		{
			// Both paths end with a backslash so that a sibling such as ads2 does not count as
			// inside ads; a mid of ..\x resolves outside the base and fails.
			string strBase = System.IO.Path.GetFullPath(basePath).TrimEnd('\\') + "\\";
			string strTarget = System.IO.Path.GetFullPath(basePath + "\\" + folderName).TrimEnd('\\') + "\\";
			return strTarget.StartsWith(strBase, StringComparison.OrdinalIgnoreCase);
		}

		public string CreateFolder(string Path, string folderName)
		{
			// Creates the member folder when it is missing; the same path is returned in both
			// cases.
			if (!System.IO.Directory.Exists(Path + "\\" + folderName))
			{
				System.IO.Directory.CreateDirectory(Path + "\\" + folderName );
				
				return Path + "\\" + folderName;
			}
			else
				return Path + "\\"+ folderName;
		
		}
	}
}
