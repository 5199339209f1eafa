/*
 * Lets a user edit an existing category, identified by the "cid" query-string value. On the first
 * request, Page_Load reads the category's type, name and image name into the form. On an
 * image-button click, ibtnEdit_Click may upload a new image through uploadFile1, then saves the
 * category and redirects to the list. The two methods share photoErr: uploadFile1 sets it on any
 * failure, and the click handler checks it before saving.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.IO;
using System.Configuration;

namespace Classic
{
	/// <summary>
	/// Summary description for edit_category.
	/// </summary>
	public class edit_category : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList ddlType;
		protected System.Web.UI.WebControls.ImageButton ibtnEdit;
		protected System.Web.UI.HtmlControls.HtmlInputFile imgPhoto;
		protected System.Web.UI.WebControls.Label lblImage;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlCategory;
		protected System.Web.UI.WebControls.TextBox txtCategoryName;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;
		/// <summary>
		/// An empty string means no upload error; each request gets a new page instance, so it
		/// starts empty on every postback.
		/// </summary>
		protected string photoErr="";

		private void ibtnEdit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(Page.IsValid)
			{
				string imgNameProduct="";
				// An empty FileName means no file was chosen, so the upload is skipped and the
				// existing image is kept.
				string imgLocn=imgPhoto.PostedFile.FileName.ToString();
				if (imgLocn!="")
					imgNameProduct=uploadFile1(imgLocn,"../"+ConfigurationSettings.AppSettings["CategoryPath"]);
				if(photoErr.Length==0)
				{
					clsCategory objEditCategory = new clsCategory();
					objEditCategory.IntCategoryId=Convert.ToInt32(Request.QueryString["cid"]);
					objEditCategory.IntType=Convert.ToInt32(ddlType.SelectedItem.Value);
					objEditCategory.VcCategory=txtCategoryName.Text;
					// The image name comes from the new upload first, then from the name Page_Load
					// put in lblImage, and otherwise is empty.
					if(imgNameProduct.Length>0)
						objEditCategory.VcImage=imgNameProduct;
					else if(lblImage.Text.Length>0)
						objEditCategory.VcImage=lblImage.Text.Trim();
					else
						objEditCategory.VcImage="";
					// A return of 0 is taken as success; any other value keeps the user on the
					// page with a failure message.
					if(objEditCategory.CategoryUpdate()==0)
						Response.Redirect("categories_list.aspx?status=scu"+"&nav=CAM");
					else
						lblMessage.Text="Failed to edit Category";
				}
				else
					lblMessage.Text=photoErr;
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
			this.ibtnEdit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnEdit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The form is filled only on the first request, so the user's posted edits are not
			// overwritten.
			if(!Page.IsPostBack)
			{
				if(Request.QueryString["cid"]!=null)
				{
					clsCategory objEditCategory = new clsCategory();
					objEditCategory.IntCategoryId=Convert.ToInt32(Request.QueryString["cid"]);
					SqlDataReader dr= objEditCategory.GetCategoryDetails();
					while(dr.Read())
					{
						if(dr["intType"]!=System.DBNull.Value)
						{
							// An intType of 1 selects the first item and 2 selects the second; any
							// other value leaves the default selection.
							if(dr["intType"].ToString()=="1")
								ddlType.SelectedIndex=0;
							if(dr["intType"].ToString()=="2")
								ddlType.SelectedIndex=1;
						}
						if(dr["vcCategory"]!=System.DBNull.Value)
							txtCategoryName.Text=dr["vcCategory"].ToString();
						if(dr["vcImage"]!=System.DBNull.Value)
							lblImage.Text=dr["vcImage"].ToString();

					}
					// The reader is closed before dbclose is called on the category object.
					dr.Close();
					objEditCategory.dbclose();
					objEditCategory = null;
				}
			}
		}
		/// <summary>
		///		Upload the file 
		/// </summary>
		public string uploadFile1(string fileName,string folderName)
		{
			if(fileName=="")
			{
				photoErr="Invalid filename supplied";
				return "";
			}
			// A named but empty upload is rejected before any file is written.
			if(imgPhoto.PostedFile.ContentLength==0)
			{
				photoErr="Invalid file content";
				return "";
			}
			fileName=Path.GetFileName(fileName);
			if(folderName=="")
			{
				photoErr="Path not found";
				return "";
			}
			try
			{
				int fileSize=imgPhoto.PostedFile.ContentLength;
				// ContentLength is in bytes, so 1,048,576 passes and 1,048,577 is rejected.
				if(fileSize<=Convert.ToInt64("1048576")) //1048576 = 1mb
				{
					// GetExtension keeps the dot, and the match is exact, so AllowedImages entries
					// must look like ".jpg", in lowercase and without spaces.
					string ext=Path.GetExtension(fileName).ToLower();
					string allowedImgs=ConfigurationSettings.AppSettings["AllowedImages"];
					char[] delimiterChars={','};
					bool vImg=false;
					string[]vExt=allowedImgs.Split(delimiterChars);   
					for (int i=0;i<vExt.Length ;i++)  
						if (ext==vExt[i].ToString())
							vImg=true;
					if(vImg==true)
					{
						string strMinute=DateTime.Now.Minute.ToString();
						// The current minute is used as a prefix, with a counter added on a clash;
						// at minute 7, "a.jpg" becomes "7a.jpg", or "7_1a.jpg" if that file
						// already exists.
						for(int intCopy=1;File.Exists(Server.MapPath(folderName)+"\\"+strMinute+fileName);intCopy++)
							strMinute=DateTime.Now.Minute.ToString()+"_"+intCopy.ToString();
						string fileActSav=strMinute+fileName;
						imgPhoto.PostedFile.SaveAs(Server.MapPath(folderName)+"\\"+fileActSav);
						// The cropped copy takes the same prefix, for example "7_1a_imgcrop.jpg",
						// and is kept beside the uploaded original.
						string imgCropName=strMinute+Path.GetFileNameWithoutExtension(fileName)+"_imgcrop"+Path.GetExtension(fileName);
                                
						//to crop the image
						try
						{
							System.Drawing.Image objimgcrop=null;
							objimgcrop = clsGeneral.CropCenter(System.Drawing.Image.FromFile(Server.MapPath(folderName)+"/"+fileActSav));
							objimgcrop.Save(Server.MapPath(folderName)+"/"+imgCropName,ImageFormat.Jpeg);
							// The cropped file's name is the one returned and stored for the
							// category.
							fileActSav = imgCropName;
							objimgcrop.Dispose();
						}
							//if crop is not possible then display error
						catch(Exception e)
						{
							// Any crop or save failure returns an empty name, and the click
							// handler then shows photoErr instead of saving.
							photoErr=e.Message+"Permission to upload file denied";
							return "";
						}
						return fileActSav;	//string having image name
					}
						//Invalid file type if else
					else
					{
						photoErr="Invalid file type";
						return "";
					}
				}
					//else file not uploaded > 1mb
				else
				{
					photoErr="Unable to upload,file exceeds maximum limit";
					return "";
				}
			}
			catch(UnauthorizedAccessException ex)
			{
				photoErr=ex.Message+"Permission to upload file denied";
				return "";
			}
		}

	}
}
