/*
 * Lets a dealer manage the photos of the vehicle whose id is in Session["vid"]: list them with
 * thumbnails, delete one, pick the default, and upload a new one. BindVehiclePhotos loads the
 * photo rows into dsPhotos, then binds the DataList to a table that only holds row numbers. Each
 * ItemDataBound call reads the photo at the shared counter i. The submit handler saves the upload
 * into a folder named after the "mid" cookie, inserts its record, then writes every list row's
 * default flag before redirecting.
 */
namespace Classic

{
	using Microsoft.VisualBasic;
	using System;
	using System.Configuration;
	using System.Data;
	using System.IO;	
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;

    public class dealers_edit_photo_inventory : System.Web.UI.Page
    {
		protected System.Web.UI.WebControls.DataList dlPhotos;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
        /// <summary>
        /// Filled only by BindVehiclePhotos, so it is null on a postback until that method runs;
        /// ItemDataBound depends on it being loaded before DataBind.
        /// </summary>
        protected System.Data.DataSet dsPhotos;
        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;
        protected System.Web.UI.WebControls.Label lblMessage;
        protected System.Web.UI.HtmlControls.HtmlInputFile vehiclePhoto;        
        protected System.Web.UI.WebControls.TextBox txtCaption;

		/// <summary>
		/// Row index into dsPhotos shared by successive ItemDataBound calls; it starts at 0 because
		/// each request builds a new page instance.
		/// </summary>
		protected int i=0;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{	
				BindVehiclePhotos();				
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
            this.dlPhotos.ItemCommand += new System.Web.UI.WebControls.DataListCommandEventHandler(this.dlPhotos_ItemCommand);
            this.dlPhotos.ItemDataBound += new System.Web.UI.WebControls.DataListItemEventHandler(this.dlPhotos_ItemDataBound);
            this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

		/// <summary>
		/// Throws if Session["vid"] is missing, since ToString is called on it.
		/// </summary>
		private void BindVehiclePhotos()
		{
			clsAdTitle objAdTitle=new clsAdTitle();
			objAdTitle.IntAdTitle=Convert.ToInt32(Session["vid"].ToString());
            dsPhotos = objAdTitle.AdPhotoSelectAllByIntAdTitle();
			objAdTitle.dbclose();
			objAdTitle=null;			

			// The bound table carries only a counter: three photo rows give sno rows "1", "2",
			// "3", and the real values are taken from dsPhotos by index during ItemDataBound.
			DataSet ds = new DataSet();
			DataTable dt = new DataTable();
			dt.Columns.Add("sno");
            for (int R = 1; R <= dsPhotos.Tables[0].Rows.Count; R++)
			{
				DataRow dr = dt.NewRow();
				string sno=R.ToString();
				dr[0] = sno;
				dt.Rows.Add(dr);
			}

			this.dlPhotos.DataSource=dt;
			this.dlPhotos.DataBind();			 
		}

		private void dlPhotos_ItemDataBound(object sender, System.Web.UI.WebControls.DataListItemEventArgs e)
		{
			// Header, footer and separator items are skipped so that i advances once per photo
			// row, in the same order as dsPhotos.
			if((e.Item.ItemType==ListItemType.Item)||(e.Item.ItemType==ListItemType.AlternatingItem))
			{
								
				Label lblID= new Label();
				lblID=(Label)e.Item.FindControl("lblID");
				// Column 0 is used as the photo id, column 2 as the file name, column 3 as the alt
				// text, and column 4 as the default flag, where "1" means default.
				lblID.Text=dsPhotos.Tables[0].Rows[i][0].ToString();
				RadioButton rbnDefault= new RadioButton();
				rbnDefault=(RadioButton)e.Item.FindControl("rbnDefault");
				if(dsPhotos.Tables[0].Rows[i][4].ToString()=="1")
					rbnDefault.Checked=true;
				
				LinkButton lbnDelete=new LinkButton();
				lbnDelete=(LinkButton)e.Item.FindControl("lbnDelete");
				lbnDelete.CommandArgument=dsPhotos.Tables[0].Rows[i][0].ToString();                
				lbnDelete.Attributes.Add("onclick","javascript:return confirm('Are you sure? You want to delete.')");

				Label lblImage=new Label();
				lblImage=(Label)e.Item.FindControl("lblImage");
                // The thumbnail is requested with the "mid" cookie and the stored file name,
                // matching the per-"mid" folder that uploadFile saves into.
                string strPhotoPath = "MakeThumbNail.aspx?h=81&w=53&id=" + Request.Cookies["mid"].Value + "&file=" + dsPhotos.Tables[0].Rows[i][2].ToString();
                lblImage.Text = "<img border='0' width='81' height='53' class='imgbrdr' vspace='5' src='" + strPhotoPath + "' alt='" + HttpUtility.HtmlEncode(dsPhotos.Tables[0].Rows[i][3].ToString().Trim()).Replace("'", "&#39;") + "'>";

				// Without this step every item would show the first photo.
				i=i+1;
			}
		
		}
	
		private void dlPhotos_ItemCommand(object source, System.Web.UI.WebControls.DataListCommandEventArgs e)
		{      
			if(e.CommandName=="Delete") 
			{
				clsAdTitle objAdTitle=new clsAdTitle();
				// The argument is the photo id placed on the delete link in ItemDataBound.
				objAdTitle.IntAdPhotoId=int.Parse(e.CommandArgument.ToString());
				objAdTitle.IntStatus = 3;
				int delete=objAdTitle.VehiclePhotoDelete();
				objAdTitle.dbclose();
				objAdTitle=null;
				// Rebinding reloads dsPhotos so the deleted photo drops out of the list.
				BindVehiclePhotos();
			}	
		}

		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(this.Page.IsValid)
			{
                string filenameSource = vehiclePhoto.PostedFile.FileName.ToString();
                // Returns the stored file name, or "" after putting the reason in lblMessage.
                string fName = uploadFile(filenameSource, ConfigurationSettings.AppSettings["AdImagesPath"]);
				clsAdTitle objPhoto=new clsAdTitle();
				// An empty name means nothing was saved, so no record is inserted.
				if(fName.Length>0)
				{
					objPhoto.IntAdTitle=Convert.ToInt32(Session["vid"].ToString());
					objPhoto.VcImageName=fName;
					objPhoto.VcCaption=txtCaption.Text;
					int result=objPhoto.AdPhotoInsert();
					objPhoto.dbclose();
					objPhoto=null; 
				}
				// Runs whether or not the upload worked. Each row's id comes from its lblID, and
				// the flag is 1 only if its radio button is checked.
				foreach(DataListItem item in this.dlPhotos.Items) 
				{	
					RadioButton rbnDefault=new RadioButton();			 
					rbnDefault=(RadioButton)item.FindControl("rbnDefault");
					Label lblID=new Label();			 
					lblID=(Label)item.FindControl("lblID");
                    clsAdTitle objAdTitle = new clsAdTitle();
					objAdTitle.IntAdPhotoId=Convert.ToInt32(lblID.Text);
					if(rbnDefault.Checked==true)
						objAdTitle.IntDefault=1;
					else
						objAdTitle.IntDefault=0;
					objAdTitle.VehiclePhotoDefault();	
					objAdTitle.dbclose();	
					objAdTitle=null;
				}
				// Redirects after a saved upload or when no file was chosen; a chosen file that
				// was rejected keeps the page open so lblMessage shows why.
				if (fName.Length > 0 || filenameSource == "")
					Response.Redirect("thankyou.aspx?type=DUV");
			}
				
		}

        public string uploadFile(string fileName, string folderName)
        {
            // The checks run in order and the first failure wins: empty name, empty content, empty
            // folder, size, extension, then the "mid" cookie.
            if (fileName == "")
            {
                lblMessage.Text = "Invalid filename supplied";
                return "";
            }
            if (vehiclePhoto.PostedFile.ContentLength == 0)
            {
                lblMessage.Text = "Invalid file content";
                return "";
            }
            // Drops any client-side directory part, keeping only the file name.
            fileName = Path.GetFileName(fileName);
            if (folderName == "")
            {
                lblMessage.Text = "Path not found";
                return "";
            }
            try
            {
                if (vehiclePhoto.PostedFile.ContentLength <= 400024)
                {
                    string strExtension = Path.GetExtension(fileName);
                    string strAllowedImages = ConfigurationSettings.AppSettings["AllowedImages"];
                    char[] ch = { ',' };
                    bool blTrue = false;

                    // Matching is exact and case-sensitive against the comma-split AppSettings
                    // list: ".jpg" matches ".jpg" but not ".JPG", and a list written ".jpg, .gif"
                    // holds " .gif", which never matches.
                    string[] arrImages = strAllowedImages.Split(ch);
                    for (int i = 0; i < arrImages.Length; i++)
                    {
                        if (strExtension == arrImages[i].ToString())
                        {
                            blTrue = true;
                        }
                    }

                    if (blTrue)
                    {
                        string strMid = Request.Cookies["mid"].Value;
                        // Rejects a cookie value that holds directory parts or is made only of
                        // dots, so it can only name one folder inside the mapped images path.
                        if (strMid != Path.GetFileName(strMid) || strMid.Trim('.').Length == 0)
                        {
                            lblMessage.Text = "Path not found";
                            return "";
                        }
                        string strTargetFolder = CreateFolder(Server.MapPath(folderName), strMid);
                        // The current minute is used as a prefix: "car.jpg" at minute 7 becomes
                        // "7car.jpg", then "7_1car.jpg", "7_2car.jpg" and so on while a file of
                        // that name exists.
                        string filenameTarget = DateTime.Now.Minute.ToString() + fileName;
                        for (int intCopy = 1; File.Exists(strTargetFolder + "\\" + filenameTarget); intCopy++)
                            filenameTarget = DateTime.Now.Minute.ToString() + "_" + intCopy.ToString() + fileName;
                        vehiclePhoto.PostedFile.SaveAs(strTargetFolder + "\\" + filenameTarget);
                        lblMessage.Text = "File Uploaded  successfully";
                        return filenameTarget;
                    }
                    else
                    {
                        lblMessage.Text = "Invalid file type";
                        return "";
                    }

                }
                else
                {
                    lblMessage.Text = "Unable to upload,file exceeds maximum limit";
                    return "";
                }
            }
            catch (System.UnauthorizedAccessException UnAthExp)
            {
                // Only this exception type is caught; any other error while saving propagates out
                // of the handler.
                lblMessage.Text = UnAthExp.Message + "Permission to upload file denied";
                return "";
            }
        }

        /// <summary>
        /// Here Path is the string parameter, not System.IO.Path. The method returns the same
        /// combined path whether it had to create the folder or not.
        /// </summary>
        public string CreateFolder(string Path, string folderName)
        {
            if (!Directory.Exists(Path + "\\" + folderName))
            {
                Directory.CreateDirectory(Path + "\\" + folderName);
                return Path + "\\" + folderName;
            }
            else
                return Path + "\\" + folderName;

        }
		
    }

}
