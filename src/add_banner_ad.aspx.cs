/*
 * Adds a banner ad from a form. The posted image is checked for name, size and extension, saved
 * under a free name in the folder from the BannerAds setting, and checked for pixel size before a
 * clsBannerAds record is inserted. The page dropdown is filled once on first load, and its
 * selected value sets both the ad type and the required image size. lblMessage carries state
 * between the steps: each check writes its error there, and the click handler goes on only while
 * it is still empty. A saved image that fails the size check is deleted again.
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
using System.IO;

	/// <summary>
	/// Summary description for add_banner_ad.
	/// </summary>
	public class add_banner_ad : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList ddlPage;
        protected System.Web.UI.WebControls.Label lblMessage;
        protected System.Web.UI.WebControls.ImageButton ibtnAddNew;
        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;
        protected System.Web.UI.WebControls.TextBox txtBannerName;
        protected System.Web.UI.WebControls.TextBox txtMember;
        protected System.Web.UI.WebControls.TextBox txtEmailAddress;
        protected System.Web.UI.WebControls.TextBox txtURL;
        protected System.Web.UI.WebControls.RequiredFieldValidator valrMember;
        protected System.Web.UI.HtmlControls.HtmlInputFile fleImage;
        protected System.Web.UI.WebControls.RequiredFieldValidator valrURL;
        protected System.Web.UI.WebControls.RequiredFieldValidator valrPage;
        protected System.Web.UI.WebControls.RequiredFieldValidator valrImage;
        protected System.Web.UI.WebControls.RequiredFieldValidator valrEmailAddress;
        protected System.Web.UI.WebControls.RequiredFieldValidator valrBanner;
        protected System.Web.UI.WebControls.RegularExpressionValidator valRegURL;
        protected System.Web.UI.WebControls.RegularExpressionValidator valRegEmailAddress;
			/// <summary>
			/// The page list is filled only on the first request. On postbacks the dropdown keeps
			/// its items and selection from view state, so rebinding here would reset the user's
			/// choice.
			/// </summary>
			private void Page_Load(object sender, System.EventArgs e)
			{
				// Put user code to initialize the page here
                if (!Page.IsPostBack)
                    BindDataToddlPage();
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
                this.ibtnAddNew.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnAddNew_Click);
                this.Load += new System.EventHandler(this.Page_Load);
			}
			#endregion

            /// <summary>
            /// IntType is set to 1 before SelectBannerPagesList is called. The list shows
            /// vcPageDesc and posts vcPage, and a "Select" entry is put at index 0 and selected;
            /// its text and value are both "Select".
            /// </summary>
            private void BindDataToddlPage()
            {
                clsBannerAds clsbanner = new clsBannerAds();
                clsbanner.IntType = 1;
                ddlPage.DataSource = clsbanner.SelectBannerPagesList();
                ddlPage.DataTextField = "vcPageDesc";
                ddlPage.DataValueField = "vcPage";
                ddlPage.DataBind();
                ddlPage.Items.Insert(0, "Select");
                ddlPage.SelectedIndex = 0;
                
            }

            private void ibtnAddNew_Click(object sender, ImageClickEventArgs e)
            {
                int intRetVal ;

                // This runs only when every validator passes, and the steps must keep this order.
                // IsValidFile clears lblMessage and checks the posted file. UploadAdImage saves it
                // and writes to lblMessage on failure. HasValidDimensions then opens the saved
                // copy from disk, so the image must already be on disk before its size can be
                // read.
                if (this.Page.IsValid)
                {
                    lblMessage.Text = "";

                    if (IsValidFile(fleImage))
                    {
                        clsBannerAds clsybanner = new clsBannerAds();
                        clsybanner.VcPage = ddlPage.SelectedValue.ToString();
                        // A page value containing "FooterAd" makes this a type 3 ad, and any other
                        // value gives type 1. HasValidDimensions uses the same test to pick the
                        // required image size.
                        if (ddlPage.SelectedValue !=null)
                            if (ddlPage.SelectedValue.ToString().IndexOf("FooterAd")>=0)
                                clsybanner.IntType = 3;
                            else
                                clsybanner.IntType = 1;
                        else
                            clsybanner.IntType = 1;


                        clsybanner.VcName = txtMember.Text.Trim();
                        clsybanner.VcBannerName = txtBannerName.Text.Trim();
                        clsybanner.VcEmailAddress = txtEmailAddress.Text.Trim();
                        clsybanner.VcFileName = UploadAdImage(fleImage);
                        clsybanner.VcWebAddress = txtURL.Text.Trim();

                        // An empty lblMessage here means the upload succeeded. UploadAdImage
                        // leaves a message on access denial, and in that case nothing is inserted.
                        if (lblMessage.Text == "")
                            if (HasValidDimensions(Server.MapPath("../" + ConfigurationSettings.AppSettings["BannerAds"]) + "//" + clsybanner.VcFileName))
                            {
                                intRetVal = clsybanner.BannerAdInsert();
                                // Zero from BannerAdInsert means success: the connection is
                                // closed, Session["type"] is set to "A" and the user is sent to
                                // the list page. Response.Redirect ends the request, so nothing
                                // after it runs. Any other value shows the class's VcErrorMsg.
                                if (intRetVal == 0)
                                {
                                    clsybanner.dbclose();
                                    clsybanner = null;
                                    Session["type"] = "A";
                                    Response.Redirect("banner_ads_list.aspx?nav=BNM");
                                }
                                else
                                {
                                    lblMessage.Text = clsybanner.VcErrorMsg;
                                    clsybanner.dbclose();
                                    clsybanner = null;
                                }
                            }
                            else
                            {
                                // The image is the wrong size, so the saved copy is removed from
                                // the banner folder. lblMessage already holds the size message set
                                // by HasValidDimensions.
                                DeleteFile(clsybanner.VcFileName);
                                clsybanner = null;
                            }
                    }
                }
            }
       
		/// <summary>
		/// Checks the saved image against a fixed size chosen by the page selection. Pages whose
		/// value contains "FooterAd" need 468 by 60 pixels, and every other page needs 120 by 600.
		/// Width and height must both match exactly, so a 470 by 60 image for a footer page fails
		/// and sets lblMessage to "Dimensions of the Image needs to be 468 * 60".
		/// </summary>
		private bool HasValidDimensions(string lcFilename)
		{
            int lnWidth = 0;
            int lnHeight = 0;

                        
            if (ddlPage.SelectedValue != null)
                if (ddlPage.SelectedValue.ToString().IndexOf("FooterAd") >= 0)
                {
                    lnWidth = 468;
                    lnHeight = 60;
                }
                else
                {
                    lnWidth = 120;
                    lnHeight = 600;
                }
            else 
            {
                lnWidth = 120;
                lnHeight = 600;
            }

            // The bitmap is disposed on both branches so the file is released, which lets
            // DeleteFile remove it afterwards.
            System.Drawing.Bitmap loImage = new System.Drawing.Bitmap(lcFilename);
            if (loImage.Width == lnWidth && loImage.Height == lnHeight)
            {
                
                loImage.Dispose();
                loImage = null;
                return true;
            }
            else
            {
                loImage.Dispose();
                loImage = null;    
                lblMessage.Text = "Dimensions of the Image needs to be " + lnWidth.ToString() + " * " + lnHeight.ToString();
                return false;
            }
		}

		/// <summary>
		/// Saves the posted image into the banner folder, creating the folder if it is missing, and
		/// returns the name used. If a file of the posted name exists, the current year, month and
		/// day are appended without zero padding. If that name is also taken, a counter starting at
		/// 1 is added as well. So logo.gif becomes logo_YMD.gif, then logo_YMD_1.gif,
		/// logo_YMD_2.gif and so on.
		/// </summary>
		private string UploadAdImage(HtmlInputFile fleAdImage)
		{
            string lcSourceFilename = fleAdImage.PostedFile.FileName;
            try
            {
                int lnCount=0;
                string lcFilename = Path.GetFileName(lcSourceFilename);
                string lcPhysicalFolder;
                lcPhysicalFolder = CreateFolder(Server.MapPath("../" + ConfigurationSettings.AppSettings["BannerAds"]));

                while(File.Exists(lcPhysicalFolder + "\\" + lcFilename))
                {
                    if (lnCount == 0)
                        lcFilename = Path.GetFileNameWithoutExtension(lcSourceFilename) + "_" + Convert.ToString(DateTime.Now.Year)+ Convert.ToString(DateTime.Now.Month) + Convert.ToString(DateTime.Now.Day) + Path.GetExtension(lcSourceFilename);
                    else
                        lcFilename = Path.GetFileNameWithoutExtension(lcSourceFilename) + "_" + Convert.ToString(DateTime.Now.Year)+ Convert.ToString(DateTime.Now.Month) + Convert.ToString(DateTime.Now.Day) + "_" + Convert.ToString(lnCount) + Path.GetExtension(lcSourceFilename);
                    
                    lnCount = lnCount + 1;
                }

                fleAdImage.PostedFile.SaveAs(lcPhysicalFolder + "\\" + lcFilename);

                lblMessage.Text = "";
                return lcFilename;
            }
            catch (UnauthorizedAccessException Err)
            {
                // On access denial the error is appended to lblMessage and the posted name is
                // returned unchanged. The non-empty message then stops the insert in the click
                // handler.
                lblMessage.Text = lblMessage.Text + "<br>" + Err.Message + "Permission to upload file denied";
                return lcSourceFilename;
            }
		}

        /// <summary>
        /// Returns the folder path, creating the folder first if it does not exist. If that fails,
        /// the exception message goes to lblMessage and the literal "Error" is returned in place of
        /// a path.
        /// </summary>
        private string CreateFolder(string Path)
        {
            try
            {

                if (!Directory.Exists(Path))
                {
                    Directory.CreateDirectory(Path);
                }

                return Path;
            }
            catch (Exception Err)
            {
                lblMessage.Text = Err.Message;
                return "Error";
            }

        }

        /// <summary>
        /// Checks the posted file in this order: a non-empty name, non-zero content, a size no
        /// larger than the BannerAdImageSize setting in bytes, and an extension listed in the
        /// comma-separated AllowedBannerAdImages setting. Each failure sets its own lblMessage
        /// text.
        /// </summary>
        private bool IsValidFile(HtmlInputFile fleAdImage)
        {
            string lcSourceFilename = fleAdImage.PostedFile.FileName;
            int lnMaxFileSize = Int32.Parse(ConfigurationSettings.AppSettings["BannerAdImageSize"]);


            lblMessage.Text = "";
            if (lcSourceFilename == "")
            {
                lblMessage.Text = "Invalid filename supplied";
                return false;
            }
            else if (fleAdImage.PostedFile.ContentLength == 0)
            {
                lblMessage.Text = "Invalid file content";
                return false;
            }
            else if (fleAdImage.PostedFile.ContentLength <= lnMaxFileSize)
            {
                string lcFileExt;
                lcFileExt = Path.GetExtension(lcSourceFilename);

                string lcAllowedFiles;
                lcAllowedFiles = ConfigurationSettings.AppSettings["AllowedBannerAdImages"];
                char[] lnSep;
                lnSep = new char[1];
                lnSep[0] = char.Parse(",");

                string[] larrAllowedFiles;
                larrAllowedFiles = lcAllowedFiles.Split(lnSep);

                int lnLoop;
                // The extension is compared exactly and case-sensitively, with its leading dot,
                // and the entries are not trimmed. So a setting of ".jpg, .gif" accepts ".jpg" but
                // rejects both ".JPG" and ".gif", because the second entry is " .gif".
                for (lnLoop = 0; lnLoop < larrAllowedFiles.Length; lnLoop++)
                    if (lcFileExt == larrAllowedFiles[lnLoop].ToString())
                        return true;
                        
                
                lblMessage.Text = "Invalid filetype supplied.";
                return false;
            }
            else
            {
                lblMessage.Text = "Unable to upload,file exceeds maximum limit";
                return false;
            }
        }

        /// <summary>
        /// Removes the named file from the banner folder. Any exception is caught and reported only
        /// as a false result.
        /// </summary>
        private bool DeleteFile(string filename)
        {
            try
            {
                File.Delete(Server.MapPath("../" + ConfigurationSettings.AppSettings["BannerAds"]) + "//" + filename);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
	}
}
