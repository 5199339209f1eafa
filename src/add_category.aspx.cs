/*
 * Adds a category with an optional picture. When a file is posted, uploadFile1 checks it, saves it
 * under a name that does not clash in the CategoryPath folder, and stores a centre-cropped copy
 * whose file name is what gets recorded. photoErr carries any upload error back to the click
 * handler, which inserts the clsCategory record only when photoErr is empty.
 */
namespace Classic
{
using System;
using System.Configuration;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

	/// <summary>
	/// Summary description for add_category.
	/// </summary>
	public class add_category : System.Web.UI.Page
	{
        protected System.Web.UI.WebControls.Label lblMessage;
        protected System.Web.UI.WebControls.ImageButton ibtnAdd;
        protected System.Web.UI.WebControls.TextBox txtCategoryName;
        protected System.Web.UI.WebControls.RequiredFieldValidator rqlCategory;
        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;
        protected System.Web.UI.WebControls.DropDownList ddlType;
		protected System.Web.UI.HtmlControls.HtmlInputFile imgPhoto;
		/// <summary>
		/// Holds error text from uploadFile1, and an empty value means no error. A new page object
		/// serves each request, so it starts empty on every postback.
		/// </summary>
		protected string photoErr="" ;

			
		private void Page_Load(object sender, System.EventArgs e)
		{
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
            this.ibtnAdd.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnAdd_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

        private void ibtnAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (this.Page.IsValid)
            {
				string NewFileName = "";
				string vcFileName = "";
				vcFileName = imgPhoto.PostedFile.FileName.ToString();

				// With no file chosen, NewFileName stays empty and photoErr is untouched, so the
				// category is still added, with an empty image name.
				if(vcFileName!="")
                    NewFileName = uploadFile1(vcFileName, "../"+ ConfigurationSettings.AppSettings["CategoryPath"]);
				
								
				if(photoErr.Length==0)
				{
                    clsCategory objType = new clsCategory();

					// The type comes from the selected item's value, which must parse as an
					// integer.
					objType.IntType = Convert.ToInt32(ddlType.SelectedItem.Value);
                    objType.VcCategory = txtCategoryName.Text;

					if(NewFileName.Length>0)
						objType.VcImage = NewFileName;
					else
						objType.VcImage ="";

                    int rv = objType.CategoryInsert();

                    // A zero result redirects to the list, which ends the request. The close below
                    // runs only after a non-zero result.
                    if (rv == 0)
                    {
                        objType.dbclose();
                        objType = null;
                        Response.Redirect("categories_list.aspx?status=sca&nav=CAM");
                    }
                    else
                        lblMessage.Text = "Failed to add Category";

                    objType.dbclose();
                    objType = null;
				}
				else
					lblMessage.Text = photoErr;
            }
        }

		
		/// <summary>
		/// Returns the saved image's file name, or "" with photoErr set when any check fails. The
		/// checks are: the name or content is empty, the folder argument is empty, the file is over
		/// 1048576 bytes (1 MiB), the extension is not listed, or saving or cropping fails.
		/// </summary>
		public string uploadFile1(string fileName, string folderName)
		{
			if (fileName == "")
			{
					photoErr="Invalid filename supplied";
					return "";
			}

			if (imgPhoto.PostedFile.ContentLength ==0)
			{
					photoErr="Invalid file content";
					return "";
			}

			fileName =System.IO.Path.GetFileName(fileName);
			if (folderName =="")
			{
					photoErr="Path not found";
					return "";
			}			

			try
			{
				if (imgPhoto.PostedFile.ContentLength <=1048576)
				{
					string fileExt;
					// The extension is lower-cased and keeps its leading dot. So the
					// comma-separated AllowedImages entries must be lower case, include the dot
					// (as in ".jpg") and have no spaces.
					fileExt = System.IO.Path.GetExtension(fileName).ToLower();

					string allowedFiles;
					allowedFiles = ConfigurationSettings.AppSettings["AllowedImages"];
					char[] sep;
					sep = new char[1];
					sep[0] = char.Parse(",");

					bool IsValidImage;
					IsValidImage = false;

					string[] arrAllowedFiles;
					int i;
					arrAllowedFiles = allowedFiles.Split(sep);

					for (i=0;i<arrAllowedFiles.Length;i++) 
					{
							if(fileExt == arrAllowedFiles[i].ToString())
							{
									IsValidImage = true;
							}

					}

					if(IsValidImage)
					{
						// The current minute (0 to 59) is put before the name, and a count after it
						// while a file of that name exists, so that uploads do not overwrite each
						// other. For car.png at minute 7 the upload is 7car.png (7_1car.png if that
						// exists) and the crop is 7car_imgcrop.png.
						string minute =DateTime.Now.Minute.ToString();
						for(int intCopy=1;System.IO.File.Exists(Server.MapPath(folderName) + "\\" + minute+fileName);intCopy++)
							minute =DateTime.Now.Minute.ToString()+"_"+intCopy.ToString();
						string newFileName = minute.ToString()+fileName;
						string vcFileName = minute.ToString()+ System.IO.Path.GetFileNameWithoutExtension(fileName)+"_imgcrop"+ System.IO.Path.GetExtension(fileName);

						// The upload is saved under the prefixed name first because the crop is
						// read back from that file.
						imgPhoto.PostedFile.SaveAs(Server.MapPath(folderName) + "\\" + newFileName ); 

						try 
						{
							System.Drawing.Image objImg = null;
							// The crop is saved in JPEG format whatever the original extension.
							// Its name, with "_imgcrop" added, replaces the returned name, so the
							// record points at the cropped copy.
							objImg = clsGeneral.CropCenter(System.Drawing.Image.FromFile(Server.MapPath(folderName) + "/" + newFileName));;	
							objImg.Save(Server.MapPath(folderName)+"/"+vcFileName, System.Drawing.Imaging.ImageFormat.Jpeg);
							newFileName = vcFileName;
							objImg.Dispose();
						}
						catch(Exception ex)
						{
							// Any failure while loading, cropping or saving the crop is reported
							// through photoErr, and "" is returned.
							photoErr=ex.Message+"Permission to upload file denied";
							return "";
						}

						return newFileName;
					}
					else
					{
							photoErr ="Invalid file type";
							return "";
					}
				}
				else
				{
						photoErr="Unable to upload,file exceeds maximum limit";
						return "";
				}

			}
			catch (UnauthorizedAccessException Err)
			{
					photoErr = Err.Message+"Permission to upload file denied";
					return "";
			}
		}

	}
}
