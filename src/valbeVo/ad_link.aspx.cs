/*
 * Builds HTML link code for search results on the site in the url setting. The admin picks a make,
 * a model, a from year and a to year, and the page writes a text link and an image link to labels
 * and text areas. The make, model and year lists are filled on first load, and a change of make
 * reloads the models. Images for the image link are listed from the images/LinkImages folder, and
 * btnUpload adds a new one there before the list is rebuilt.
 */
namespace Classic.valbeVo
{
using System;
using System.Configuration;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.IO;
	/// <summary>
	/// Summary description for ad_link.
	/// </summary>
	public class ad_link : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblMsg;
		protected System.Web.UI.WebControls.DropDownList ddlFYear; 
		protected System.Web.UI.WebControls.DropDownList ddlTYear; 
		protected System.Web.UI.WebControls.DropDownList drpMake;
		protected System.Web.UI.WebControls.DropDownList drpModel;
		protected ImageButton ibtnSubmit;
    protected HyperLink hlkSearch;
    protected System.Web.UI.HtmlControls.HtmlInputFile upload;
    protected System.Web.UI.HtmlControls.HtmlInputFile imgUpload;
    protected Button btnUpload;
    protected ListBox lstFiles;
    protected System.Web.UI.HtmlControls.HtmlTextArea txtaLinkCode;
    protected System.Web.UI.HtmlControls.HtmlTextArea txtaLinkCodeImg;
    protected Label lblLink;
    protected Label lblLinkImg;

		private void Page_Load(object sender, System.EventArgs e)
		{
            if (!IsPostBack)
            {
                BindYears();
                GetMakes();
                // GetModels must run after GetMakes, because it reads the make list's selection.
                GetModels();
                GetFiles();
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
			this.drpMake.SelectedIndexChanged += new System.EventHandler(this.drpMake_SelectedIndexChanged);
			this.ibtnSubmit.Click+=new ImageClickEventHandler(ibtnSubmit_Click);
            this.btnUpload.Click+=new EventHandler(btnUpload_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Binds all makes from clsMake, drops the "All Makes" entry and puts a "Select Make" entry
		/// with an empty value at index 0. With no rows, the class's error message is shown instead
		/// and the list is not bound.
		/// </summary>
		public void GetMakes()
		{
			clsMake objmake = new clsMake();
			SqlDataReader objReader = objmake.MakeSelectAll();
			if (objReader.HasRows)
			{
				drpMake.DataSource = objReader; 
				drpMake.DataTextField ="vcMake";
				drpMake.DataValueField ="intMake";
				drpMake.DataBind();
				ListItem li = drpMake.Items.FindByText("All Makes");//Removing "All Makes" from Listitems
				drpMake.Items.Remove(li);		
				drpMake.Items.Insert(0,new ListItem("Select Make",""));
			}
			else
			{
				lblMsg.Text = objmake.VcErrorMsg;
			}
			objmake.dbclose();
			objmake = null;
		}

		public void GetModels()
		{
			SqlDataReader objReader;
			clsModel objmodel = new clsModel();
			// Index 0 is the "Select Make" entry. So with no make chosen, as on first load, every
			// model is listed; otherwise only the models of the chosen make, found by its integer
			// value.
			if (drpMake.SelectedIndex != 0)
			{
				objmodel.IntMake = int.Parse(drpMake.SelectedItem.Value.ToString());
				objReader = objmodel.ModelGet();
			}
			else
				objReader = objmodel.ModelSelectAll();

			if (objReader.HasRows)
			{
				drpModel.DataSource = objReader; 
				drpModel.DataTextField ="vcModel";
				drpModel.DataValueField ="intModel";
				drpModel.DataBind();
				ListItem li = drpModel.Items.FindByText("All Models");//Removing "All Models" from Listitems
				drpModel.Items.Remove(li);		
				drpModel.Items.Insert(0,new ListItem("Select Model",""));
			}
			else
			{
				lblMsg.Text = objmodel.VcErrorMsg;
			}
			objmodel.dbclose();
			objmodel = null;
		}

		private void drpMake_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			GetModels();
		}

		private bool flag = false;
		/// <summary>
		/// Builds the query string from the chosen filters in a fixed order: make, model, fyear,
		/// then tyear. With make X, model Y and years F to T it gives
		/// make=X&amp;model=Y&amp;fyear=F&amp;tyear=T, and with only a model chosen it starts at
		/// model=Y. Placeholder entries at index 0 are left out, while the years are added whenever
		/// the year lists have a selection.
		/// </summary>
		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string vcLink="";
			string vcDir="";
            if (drpMake.SelectedIndex != 0)
            {
                vcLink = "make=" + drpMake.SelectedItem.ToString();
                vcDir = drpMake.SelectedItem.ToString() + ".aspx";
            }

            if (drpModel.SelectedIndex != 0)
                if (vcLink.Length > 0)
                {
                    vcLink += "&model=" + drpModel.SelectedItem.ToString();
                    vcDir = drpMake.SelectedItem.ToString() + "/" + drpModel.SelectedItem.ToString() + ".aspx";
                }
                else
                {
                    vcLink = "model=" + drpModel.SelectedItem.ToString();
                    vcDir =drpModel.SelectedItem.ToString() +".aspx";

                }

			if(vcLink.Length  >0)
				vcLink +="&fyear=" + ddlFYear.SelectedItem.ToString();
			else
				vcLink = "fyear=" + ddlFYear.SelectedItem.ToString();

			if(ddlTYear.SelectedIndex>=0)
				if(vcLink.Length>0)
					vcLink +="&tyear=" + ddlTYear.SelectedItem.ToString();
				else
					vcLink = "tyear=" + ddlTYear.SelectedItem.ToString();

			// The link is the url setting followed by search_results.aspx, so the setting must end
			// with a slash.
			string vcUrl = ConfigurationSettings.AppSettings["url"].ToString();

			// The selected list value is already a full image URL built in GetFiles. It is
			// attribute-encoded before going into the src attribute.
			string vcImgSrc = HttpUtility.HtmlAttributeEncode(lstFiles.SelectedValue);

			if(vcLink.Length >0)
			{
				string vcSearchUrl = vcUrl + "search_results.aspx?" + vcLink;
				// The href is attribute-encoded and the shown text is HTML-encoded, so characters
				// such as & and quotes in the URL do not break the markup.
				lblLink.Text= "<a target='_blank' href='" + HttpUtility.HtmlAttributeEncode(vcSearchUrl) +"'>" + HttpUtility.HtmlEncode(vcSearchUrl) + "</a>";
				lblLink.Font.Bold = true;

				lblLinkImg.Text= "<a target='_blank' href='" + HttpUtility.HtmlAttributeEncode(vcSearchUrl) +"'><img border='0' src='" + vcImgSrc + "'></img></a>";
			}
			else
			{
				string vcSearchUrl = vcUrl + "search_results.aspx";
				lblLink.Text= "<a target='_blank' href='" + HttpUtility.HtmlAttributeEncode(vcSearchUrl) + "'>" + HttpUtility.HtmlEncode(vcSearchUrl) + "</a>";
				lblLink.Font.Bold = true;

				lblLinkImg.Text= "<a target='_blank' href='" + HttpUtility.HtmlAttributeEncode(vcSearchUrl) + "'><img border='0' src='" + vcImgSrc + "'></img></a>";
			}

			

			// The text areas get the same HTML as the labels so it can be copied. When no image is
			// selected, the image link is cleared from both the label and its text area.
			txtaLinkCode.Value = lblLink.Text;
			if(lstFiles.SelectedIndex>=0)
				txtaLinkCodeImg.Value = lblLinkImg.Text;
			else
			{
				lblLinkImg.Text ="";
				txtaLinkCodeImg.Value ="";
			}


		}

		/// <summary>
		/// Fills both year lists from the StartYear setting up to the current year inclusive. i
		/// starts at 1 and grows once per year, so i-2 is the last index. With three years, i ends
		/// at 4 and index 2, the current year, is selected in the to-year list, while the from-year
		/// list starts at the first year.
		/// </summary>
		private void BindYears()
		{
			int i=1;
			int j;
			for(j= int.Parse(ConfigurationSettings.AppSettings["StartYear"].ToString());j<=DateTime.Today.Year;j++)
			{
				ddlFYear.Items.Add(j.ToString());
				ddlTYear.Items.Add(j.ToString());
				i+=1;
			}
			ddlFYear.SelectedIndex = 0;
			ddlTYear.SelectedIndex = i-2; //Assigning current year as the default
		}

        private void btnUpload_Click(object sender, System.EventArgs e)
        {
            // The handler works on the control with ID "upload" and stores it in imgUpload,
            // because uploadFile reads the posted file from that field.
            imgUpload = (HtmlInputFile)Page.FindControl("upload");

            string vcFileName = imgUpload.PostedFile.FileName.ToString();
            string NewFile = "";

            NewFile = uploadFile(vcFileName, "../images/LinkImages/");

            if(NewFile =="0")
            {
            }

            // The list is rebuilt after every upload attempt so that a newly saved file appears.
            GetFiles();
        }

        /// <summary>
        /// Lists every file in the site-root images/LinkImages folder. Each item shows the file
        /// name, and its value is the url setting plus images/LinkImages/ plus the name. Any
        /// exception leaves a single "Error" item.
        /// </summary>
        public void GetFiles()
        {
            lstFiles.Items.Clear();

            string url= ConfigurationSettings.AppSettings["url"].ToString();
            try
            {
                DirectoryInfo objDir = new DirectoryInfo(Server.MapPath("/images/LinkImages"));
                FileInfo[] fi = objDir.GetFiles();


                if (fi.Length!=0)
                {

                    ListItem li;
                    foreach (FileInfo f in fi)
                    {
                        li = new ListItem(f.Name, url + "images/LinkImages/" + f.Name);
                        lstFiles.Items.Add(li);

                    }

                }
            }
            catch(Exception)
            {
                lstFiles.Items.Add("Error");
            }

        }

        /// <summary>
        /// Returns "" for an empty name and the saved base name on success. It returns "0", with a
        /// lblMsg message, for empty content, an empty folder, a file over 1048576 bytes, an
        /// unlisted extension or access denial. The file keeps its posted name: unlike the other
        /// upload code here, no prefix or counter is added.
        /// </summary>
        public string uploadFile(string fileName, string folderName)
        {
            if (fileName == "")
                return "";

            if (imgUpload.PostedFile.ContentLength != 0)
            {
                fileName = System.IO.Path.GetFileName(fileName);
                if (folderName != "")
                {
                    try
                    {
                        if (imgUpload.PostedFile.ContentLength <= 1048576)
                        {
                            string fileExt;
							// The lower-cased extension, with its dot, is compared exactly with
							// the AllowedImages entries.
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

                            for (i = 0; i < arrAllowedFiles.Length; i++)
                            {
                                if (fileExt == arrAllowedFiles[i].ToString())
                                {
                                    IsValidImage = true;
                                }

                            }

                            if (IsValidImage)
                            {
                                imgUpload.PostedFile.SaveAs(Server.MapPath(folderName) + "\\" + fileName);

                                return fileName;
                            }
                            else
                            {
                                lblMsg.Text = "Invalid file type";
                                return "0";
                            }
                        }
                        else
                        {
                            lblMsg.Text = "Unable to upload,file exceeds maximum limit";
                            return "0";
                        }

                    }
                    catch (UnauthorizedAccessException Err)
                    {
                        lblMsg.Text = Err.Message + "Permission to upload file denied";
                        return "0";
                    }
                }
                else
                {
                    lblMsg.Text = "Path not found";
                    return "0";
                }
            }
            else
            {
                lblMsg.Text = "Invalid file content";
                return "0";

            }
        }
	}
}
