/*
 * Lets a member add, replace, caption or clear the photos of an ad. On the first request,
 * Page_Load loads the ad's stored photos into dsPhotos and binds the grid to a number of blank
 * slots chosen by the "plan" query value. dgPhotos_ItemDataBound then fills the slots in order
 * from dsPhotos, using the counter i. On submit, ibtnSubmit_Click walks the grid rows and gives
 * each row's file input to uploadFile, which checks, saves and crops the image under a folder
 * named by the "mid" query value; the row is then inserted or updated through clsAdTitle. If any
 * upload fails, the messages are gathered in lblMsg and PageLoad rebuilds the grid instead of
 * redirecting.
 */
using System;
using System.Data;
using System.Configuration;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts; 
using System.Web.UI.HtmlControls;
using FredCK.FCKeditorV2;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;

namespace Classic.valbeVo
{
    public class members_edit_ads_photos : System.Web.UI.Page
    {
        protected DataGrid dgPhotos;
        /// <summary>
        /// Holds the ad's stored photo rows. Page_Load or PageLoad fills it before DataBind,
        /// because dgPhotos_ItemDataBound reads it by row position.
        /// </summary>
        protected DataSet dsPhotos;
        protected ImageButton ibtnSubmit;
        /// <summary>
        /// This field is pointed at each grid row's file control in turn, and that is how
        /// uploadFile knows which posted file to read.
        /// </summary>
        protected HtmlInputFile imgUpload;
        protected Label lblMessage;
        protected Label lblMsg;

        /// <summary>
        /// Static, so one counter is shared by every request in the process. uploadFile bumps it on
        /// each call and appends it to generated names as an extra distinguishing suffix.
        /// </summary>
        public static int intCount = 0;
        
        //This function would create a folder with the specified folderName under the specified path
        public string CreateFolder(string Path, string folderName)
        {
            // Returns the combined path whether or not the folder already existed.
            // Directory.CreateDirectory also creates any missing parent folders.
            if (Directory.Exists(Path + "\\" + folderName) == false)
            {
                DirectoryInfo dirInfo = Directory.CreateDirectory(Path + "\\" + folderName);
                return Path + "\\" + folderName;
            }
            else
            {
                return Path + "\\" + folderName;
            }
        }
        //This function checks that the specified path lies within the specified base folder
        private static bool IsWithinFolder(string basePath, string childPath)
        {
            // GetFullPath resolves ".." segments and a trailing separator is added, so "C:\ads2"
            // does not count as inside "C:\ads". For example, base C:\ads with child C:\ads\..\x
            // resolves to C:\x\, which fails the prefix test. An empty child name resolves to the
            // base itself and passes.
            string root = Path.GetFullPath(basePath).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(childPath).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
        //This function will generate a random number with the specified range
        private int RandomNumber(int min, int max)
        {
            // A fresh Random is seeded from the clock, so calls in quick succession can return the
            // same value. The upper bound is exclusive, so RandomNumber(100, 999) yields 100 to
            // 998.
            Random random = new Random();
            return random.Next(min, max);
        }
        //This function will generate a random string with the specified size and case.
        private string RandomString(int size, bool lowerCase)
        {
            StringBuilder builder = new StringBuilder();
            Random random = new Random();
            char ch;
            for (int i = 0; i < size; i++)
            {
                // Math.Floor(26 * NextDouble() + 65) lies in 65..90, which maps to the capital
                // letters 'A' to 'Z'.
                ch = Convert.ToChar(Convert.ToInt32(Math.Floor(26 * random.NextDouble() + 65)));
                builder.Append(ch);
            }
            if (lowerCase)
                return builder.ToString().ToLower();
            return builder.ToString();
        }

        //This function would upload the uploaded file to the specified folderName and return the name with which it is uploaded. Returns "0" if unsuccessful.
        public string uploadFile(string fileName, string folderName)
        {
            // The counter advances before any check, so empty or rejected files also consume a
            // number.
            intCount = intCount + 1;
            //Checks if the filename is empty
            if (fileName.Equals(""))
            {
                // An empty name returns "" rather than "0", so the caller treats the row as having
                // no new file instead of as a failure.
                return "";
            }
            //Checks if the files contents are valid
            if (imgUpload.PostedFile.ContentLength == 0)
            {
                lblMessage.Text = "Invalid file content";
                return "0";
            }
            // Drops any client-side directory part, so "C:\pics\a.JPG" becomes "a.JPG".
            fileName = Path.GetFileName(fileName);
            if (folderName == "")
            {
                lblMessage.Text = "Path not found";
                return "0";
            }

            try
            {
                // Check the file size
                if (imgUpload.PostedFile.ContentLength > 1048576)
                {
                    lblMessage.Text = "Unable to upload,file exceeds maximum limit";
                    return "0";
                }
                // Check the file type
                string sExt = Path.GetExtension(fileName).ToLower();
                string AllowedTypes = ConfigurationSettings.AppSettings["AllowedImages"];
                char[] comma = { ',' };
                bool isAllowed = false;
                string[] values = AllowedTypes.Split(comma);
                for (int i = 0; i < values.Length; i++)
                {
                    if (sExt.Equals(values[i].ToString()))
                        isAllowed = true;
                }
                if (isAllowed == true)
                {
                    //generate new filename string
                    string filename = "can" + DateTime.Now.ToString("ddMMyyyyhhmmssmm") + RandomNumber(100, 999) + intCount.ToString();
                    string newFilename = filename.ToString() + Path.GetExtension(fileName);
                    // The cropped copy keeps the uploaded extension, although it is written as
                    // JPEG below.
                    string filenameOld = filename.ToString() + "_imgcrop" + Path.GetExtension(fileName);
                    try
                    {
                        string baseFolder = Server.MapPath(folderName);
                        // Rejects a "mid" value that would resolve outside the mapped base folder.
                        // This runs before any folder is created or file written.
                        if (!IsWithinFolder(baseFolder, baseFolder + "\\" + Request.QueryString["mid"]))
                        {
                            lblMessage.Text = "Path not found";
                            return "0";
                        }
                        // Save the file to the specified folder
                        imgUpload.PostedFile.SaveAs(CreateFolder(Server.MapPath(folderName), Request.QueryString["mid"]) + "\\" + newFilename);

                        //Generating cropped image

                        System.Drawing.Image img = null;
                        // The original upload is saved first because the crop is read back from
                        // disk. Both files remain in the folder. The image library opens these
                        // paths itself, so it is given "/" separators.
                        img = clsGeneral.CropCenter(System.Drawing.Image.FromFile((Server.MapPath(folderName + "\\" + Request.QueryString["mid"]) + "\\" + newFilename).Replace("\\", "/")));
                        // The crop is written as JPEG next to the original. newFilename is then
                        // switched, so the caller stores the cropped file's name, not the
                        // original's.
                        img.Save((CreateFolder(Server.MapPath(folderName), Request.QueryString["mid"]) + "\\" + filenameOld).Replace("\\", "/"), System.Drawing.Imaging.ImageFormat.Jpeg);
                        newFilename = filenameOld;
                        img.Dispose();
                    }
                    catch (Exception ex)
                    {
                        // Any failure in this block, including a file that cannot be read as an
                        // image, is reported with the exception text and returns "0".
                        lblMessage.Text = ex.Message + "Unable to upload file.";
                        return "0";
                    }
                    return newFilename; //Returns the new filename
                }
                else
                {
                    lblMessage.Text = "Invalid file type";
                    return "0";
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                // The outer handler only covers permission errors raised during the checks and
                // saving above.
                lblMessage.Text = ex.Message + "Permission to upload file denied";
                return "0";
            }

        }
        /// <summary>
        /// Cursor into dsPhotos rows, advanced once per bound item, so the n-th slot shows the n-th
        /// stored photo. A new page instance starts it at 0.
        /// </summary>
        protected int i = 0;
        private void dgPhotos_ItemDataBound(Object sender, DataGridItemEventArgs e)
        {
            
            // Header and footer items have no slot controls and are skipped.
            if ((e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem))
            {
                if (i < dsPhotos.Tables[0].Rows.Count)
                {

                    Label lblPhotoId = new Label();
                    lblPhotoId = (Label)e.Item.FindControl("lblPhotoId");
                    // Rows are read by position: column 0 gives the photo id, column 2 the file
                    // name and column 3 the caption.
                    lblPhotoId.Text = dsPhotos.Tables[0].Rows[i][0].ToString();
                    ImageButton imgPhoto = new ImageButton();
                    imgPhoto = (ImageButton)e.Item.FindControl("imgPhoto");
                    imgPhoto.ImageUrl = "../MakeThumbNail.aspx?h=81&w=53&id=" + Request.QueryString["mid"] + "&file=" + dsPhotos.Tables[0].Rows[i][2].ToString();
                    // Holding the stored file name here lets ibtnSubmit_Click write it back when
                    // no new file is chosen and remove is unchecked.
                    imgPhoto.AlternateText = dsPhotos.Tables[0].Rows[i][2].ToString();
                    TextBox txtCaption = new TextBox();
                    txtCaption = (TextBox)e.Item.FindControl("txtCaption");
                    txtCaption.Text = dsPhotos.Tables[0].Rows[i][3].ToString();
                    i++;
                }
                else
                {
                    Label lblPhotoId = new Label();
                    lblPhotoId = (Label)e.Item.FindControl("lblPhotoId");
                    // Slots beyond the stored photos get id "0", which ibtnSubmit_Click treats as
                    // a place for a new record.
                    lblPhotoId.Text = "0";
                    ImageButton imgPhoto = new ImageButton();
                    imgPhoto = (ImageButton)e.Item.FindControl("imgPhoto");
                    imgPhoto.ImageUrl = "../MakeThumbNail.aspx?h=81&w=53&id=" + Request.QueryString["mid"] + "&file=";
                }

            }
        }

        private void ibtnSubmit_Click(object sender, ImageClickEventArgs e)
        {
            
            // Stays true only while no row's upload has returned "0".
            bool bypass = true;
            lblMsg.Text = "";
            if (this.Page.IsValid)
            {
                foreach (DataGridItem gridrow in dgPhotos.Items)
                {
                    

                    imgUpload = (HtmlInputFile)gridrow.FindControl("upload");
                    string upload = imgUpload.PostedFile.FileName.ToString();
                    // The folder is relative ("../" plus AdImagesPath). uploadFile maps it with
                    // Server.MapPath.
                    string file = uploadFile(upload, "../" + ConfigurationSettings.AppSettings["AdImagesPath"]);
                    if (file == "0")
                    {
                        bypass = false;
                        // A failed upload is cleared, so the row is still handled as if no file
                        // had been chosen. An existing photo's caption is therefore still saved.
                        file = "";
                        // DataSetIndex is zero-based, so adding 1 gives the slot number shown to
                        // the user.
                        lblMsg.Text = lblMsg.Text + " Upload Photo " + Convert.ToInt32(gridrow.DataSetIndex + 1) + " - " + lblMessage.Text + "<br>";
                    }


                    clsAdTitle clsphoto = new clsAdTitle();
                    Label lblPhotoId = new Label();
                    int PhotoId = Convert.ToInt32(((Label)gridrow.FindControl("lblPhotoId")).Text);
                    TextBox txtPhotoCaption = new TextBox();
                    txtPhotoCaption.Text = ((TextBox)gridrow.FindControl("txtCaption")).Text;
                    clsphoto.VcCaption = txtPhotoCaption.Text;
                    // A new record is written only for an empty slot that received a saved file.
                    // An empty slot with no file does nothing.
                    if (file.Length > 0 && PhotoId == 0)
                    {
                        clsphoto.IntAdTitle = Convert.ToInt32(Request.QueryString["aid"].ToString());
                        clsphoto.VcImageName = file;
                        int result = clsphoto.AdPhotoInsert();
                        clsphoto.dbclose();
                        clsphoto = null;

                    }
                    // For an existing photo, a new file replaces the stored name. Otherwise the
                    // old name from AlternateText is kept unless remove is checked, which stores
                    // "". The record is updated either way, never deleted here.
                    if (PhotoId > 0)
                    {
                        clsphoto.IntAdPhotoId = PhotoId;
                        if (file.Length > 0)
                        {
                            clsphoto.VcImageName = file;
                        }
                        else
                        {
                            CheckBox chkRemove = new CheckBox();
                            chkRemove = (CheckBox)gridrow.FindControl("chkRemove");
                            if (chkRemove.Checked == false)
                            {
                                ImageButton imgPhoto = new ImageButton();
                                imgPhoto = (ImageButton)gridrow.FindControl("imgPhoto");
                                clsphoto.VcImageName = imgPhoto.AlternateText;
                            }
                            else
                                clsphoto.VcImageName = "";
                        }
                        int result = clsphoto.AdPhotoUpdate();
                        clsphoto.dbclose();
                        clsphoto = null;
                    }
                }
                // Redirects only when every row's upload succeeded or had no file.
                if (bypass == true)
                    Response.Redirect("ads_list.aspx?nav=ADM&type=update&mid=" + Request.QueryString["mid"]);
                else
                {
                    lblMsg.Text = lblMsg.Text + "Click submit to proceed.";
                    // Rebinds the grid on this postback so the failure messages show beside slots
                    // that match the stored records.
                    PageLoad();
                }
            }
        }

        #region Web Form Designer generated code

        /// <summary>
        /// InitializeComponent wires the grid, button and load handlers before base.OnInit raises
        /// Init.
        /// </summary>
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

        private void Page_Load(object sender, EventArgs e)
        {
            
            // Binding happens only on the first request and only when "plan" is present. On
            // postback, ibtnSubmit_Click or PageLoad handles rebinding.
            if (!Page.IsPostBack && Request.QueryString["plan"] != null)
            {
                int noOfPhoto=0;
                clsAdTitle clsphoto = new clsAdTitle();
                clsphoto.IntAdTitle = Convert.ToInt32(Request.QueryString["aid"].ToString());
                dsPhotos = clsphoto.AdPhotoSelectAllByIntAdTitle();

                // Plan "1" gives 24 slots, "2" gives 12 and "3" gives 1. Any other value leaves 0,
                // so the grid is bound empty.
                if (Request.QueryString["plan"] == "1")
                {
                    noOfPhoto = 24;
                }
                else if (Request.QueryString["plan"] == "2")
                {
                    noOfPhoto = 12;
                }
                else if (Request.QueryString["plan"] == "3")
                {
                    noOfPhoto = 1;
                }
                DataSet dsAdPhoto = new DataSet();
                DataTable dtPhotos = new DataTable();
                dtPhotos.Columns.Add("sno");
                string PhotoText;
                // Builds rows 1 to noOfPhoto. The first is labelled "Primary Photo" and the rest
                // "Upload Photo n"; plan "2" yields Primary Photo, then Upload Photo 2 to Upload
                // Photo 12.
                for (int i = 1; i < noOfPhoto+1; i++)
                {
                    DataRow dr = dtPhotos.NewRow();
                    if (i == 1)
                    {
                        PhotoText = "Primary Photo";
                        PhotoText = PhotoText.ToString();
                    }
                    else
                        PhotoText = "Upload Photo " + i.ToString();
                    dr["sno"] = PhotoText;
                    dtPhotos.Rows.Add(dr);


                }
                dgPhotos.DataSource = dtPhotos;
                // DataBind raises ItemDataBound for each slot, which pairs slots with dsPhotos
                // rows. This is why dsPhotos is loaded first.
                dgPhotos.DataBind();
                // The first column is hidden only after binding, so its cells are still created.
                dgPhotos.Columns[0].Visible = false;

            }

        }
        /// <summary>
        /// Repeats Page_Load's binding without the postback check, so it can be called from the
        /// submit handler. On that postback, i is still 0 because Page_Load did not bind.
        /// </summary>
        public void PageLoad()
        {
            if (Request.QueryString["plan"] != null)
            {
                int noOfPhoto = 0;
                clsAdTitle clsphoto = new clsAdTitle();
                clsphoto.IntAdTitle = Convert.ToInt32(Request.QueryString["aid"].ToString());
                dsPhotos = clsphoto.AdPhotoSelectAllByIntAdTitle();

                if (Request.QueryString["plan"] == "1")
                {
                    noOfPhoto = 24;
                }
                else if (Request.QueryString["plan"] == "2")
                {
                    noOfPhoto = 12;
                }
                else if (Request.QueryString["plan"] == "3")
                {
                    noOfPhoto = 1;
                }
                DataSet dsAdPhoto = new DataSet();
                DataTable dtPhotos = new DataTable();
                dtPhotos.Columns.Add("sno");
                string PhotoText;
                for (int i = 1; i < noOfPhoto + 1; i++)
                {
                    DataRow dr = dtPhotos.NewRow();
                    if (i == 1)
                    {
                        PhotoText = "Primary Photo";
                        PhotoText = PhotoText.ToString();
                    }
                    else
                        PhotoText = "Upload Photo " + i.ToString();
                    dr["sno"] = PhotoText;
                    dtPhotos.Rows.Add(dr);


                }
                dgPhotos.DataSource = dtPhotos;
                dgPhotos.DataBind();
                // Hides the first column again, as Page_Load does after its bind.
                dgPhotos.Columns[0].Visible = false;

            }
        }

    }
}
