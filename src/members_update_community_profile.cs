/*
 * Shows and saves a logged-in member's community profile. On first load it fills the category,
 * year, make and club lists, then reads the member's community row into the controls and puts the
 * image name and community id into response cookies. The chosen make drives the model list through
 * BindModels, both on load and when the make changes. On submit, answering "0" only clears the
 * profile flag. Any other answer checks the make, saves an optional photo through uploadFile1,
 * writes the community row, and rewrites its make and model links. Interest text is encoded by
 * parsetext on save and partly decoded on load.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Configuration;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Classic
{
    /// <summary>
    /// Code-behind page whose control fields are bound from the page markup by name.
    /// </summary>
    public class members_update_community_profile : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Label lblView;
        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;
        protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
        protected System.Web.UI.WebControls.Label lblMessage;
        protected System.Web.UI.WebControls.TextBox txtMake;
        protected System.Web.UI.WebControls.TextBox txtModel;
        protected System.Web.UI.WebControls.TextBox txtClub;
        protected System.Web.UI.WebControls.TextBox txtIandE;
        protected System.Web.UI.WebControls.DropDownList ddlCategory;
        protected System.Web.UI.WebControls.DropDownList ddlFYear;
        protected System.Web.UI.WebControls.DropDownList ddlTYear;
        protected System.Web.UI.WebControls.DropDownList ddlMake;
        protected System.Web.UI.WebControls.ListBox lstModel;
        protected System.Web.UI.WebControls.DropDownList ddlClub;
        protected System.Web.UI.WebControls.RadioButtonList rblDProfile;
        protected System.Web.UI.WebControls.RequiredFieldValidator rqlCategory;
        protected System.Web.UI.HtmlControls.HtmlInputFile commPhoto;
        /// <summary>
        /// Error text from uploadFile1; ibtnSubmit_Click saves nothing while it is non-empty and
        /// shows it in lblMessage instead.
        /// </summary>
        protected string photoErr = "";
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Lists and stored values are loaded only on the first request; postbacks keep the
            // user's edits through view state.
            if (!Page.IsPostBack)
            {
                // The lists must be bound before the reader loop, because the loop selects items
                // in them by value.
                BindCategories();
                BindYears();
                BindMakes();
                BindClubs();

                clsCommunity objComm = new clsCommunity();
                // The member id comes from the "mid" cookie; if that cookie is missing the indexer
                // returns null and this line throws.
                objComm.IntMemberId = Convert.ToInt32(Request.Cookies["mid"].Value);
                SqlDataReader dr = objComm.CommunitySelectByIntMemberId();
                // Cleared first so that a member with no stored image sends back an empty name,
                // which submit then uses as the current image.
                Response.Cookies["vcCommImage"].Value = "";
                // Each row overwrites the controls, so the last row wins; with no rows the
                // controls keep their bound defaults and the make/model block below is skipped.
                while (dr.Read())
                {
                    if (dr["bProfile"] != DBNull.Value)
                    {
                        // The index set here only starts the validator state; the check after the
                        // loop settles it from the selected value.
                        if ((bool)dr["bProfile"])
                        {
                            rblDProfile.SelectedIndex = 0;
                            rqlCategory.Enabled = true;
                        }
                        else
                        {
                            rblDProfile.SelectedIndex = 1;
                            rqlCategory.Enabled = false;
                        }
                    }

                    if (dr["intCategoryID"] != DBNull.Value)
                        ddlCategory.SelectedIndex = ddlCategory.Items.IndexOf(ddlCategory.Items.FindByValue(dr["intCategoryID"].ToString()));

                    if (dr["vcFDate"] != DBNull.Value)
                        ddlFYear.SelectedIndex = ddlFYear.Items.IndexOf(ddlFYear.Items.FindByValue(dr["vcFDate"].ToString()));

                    if (dr["vcTDate"] != DBNull.Value)
                        ddlTYear.SelectedIndex = ddlTYear.Items.IndexOf(ddlTYear.Items.FindByValue(dr["vcTDate"].ToString()));

                    if (dr["vcMake"] != DBNull.Value)
                        txtMake.Text = (string)dr["vcMake"];

                    if (dr["vcModel"] != DBNull.Value)
                        txtModel.Text = (string)dr["vcModel"];

                    if (dr["intClub"] != DBNull.Value)
                        ddlClub.SelectedIndex = ddlClub.Items.IndexOf(ddlClub.Items.FindByValue(dr["intClub"].ToString()));

                    if (dr["vcClub"] != DBNull.Value)
                        txtClub.Text = (string)dr["vcClub"];

                    if (dr["vcInterest"] != DBNull.Value)
                    {
                        // Reverses what parsetext stored: "a&nbsp;b<br>c<br>" becomes "a
                        // b\r\nc\r\n", and Trim then drops the trailing newline. Doubled single
                        // quotes are collapsed afterwards.
                        string str = dr["vcInterest"].ToString().Replace("<br>", "\r\n").Replace("&nbsp;", " ").Replace("&quot;", "\"");
                        txtIandE.Text = str.ToString().Trim().Replace("''","'");

                    }



                    if (dr["vcImage"] != DBNull.Value)
                    {
                        // vcCommImage is read back on submit to keep the current image when no new
                        // file is uploaded; the View link appears only when the stored name is
                        // non-empty.
                        Response.Cookies["vcImage"].Value = (string)dr["vcImage"];
                        Response.Cookies["vcCommImage"].Value = (string)dr["vcImage"];
                        if (Response.Cookies["vcImage"].Value.Length > 0)
                        {
                            lblView.Text = "<a href='#' onclick=Javascript:window.open('viewimage.aspx?type=c','window','toolbar=0,statusbar=0,scrollbars=1,resizable=1,location=0,menubar=0,width=900,height=600,top=50,left=50')>View</a>";
                            lblView.Visible = true;
                        }
                    }

                    // The community id is kept in a cookie so that the link queries below and the
                    // submit handler can find the row.
                    Response.Cookies["intComm"].Value = dr["intCommunity"].ToString();
                }

                // Settles the category validator from the final selection: a value of "0" turns it
                // off and clears the message, any other value turns it on.
                if (rblDProfile.SelectedValue == "0")
                {
                    rqlCategory.Enabled = false;
                    lblMessage.Text = "";
                }
                else
                    rqlCategory.Enabled = true;

                // HasRows is still readable after the loop because the reader has not been closed
                // yet; make and model links are loaded only for an existing community row.
                if (dr.HasRows)
                {
                    dr.Close();
                    objComm.dbclose();

                    // intComm is read back from the response, where it was just set: Mono's Request.Cookies
                    // does not show cookies added to Response.Cookies during the request.
                    objComm.IntCommunity = Convert.ToInt32(Response.Cookies["intComm"].Value);
                    SqlDataReader dr2 = objComm.CommunityMakeSelectAllByIntCommunity();
                    while (dr2.Read())
                    {
                        // Each linked make is selected in turn and its models rebound, so with
                        // several links the last make decides the model list.
                        ddlMake.SelectedIndex = ddlMake.Items.IndexOf(ddlMake.Items.FindByValue(dr2["intMake"].ToString()));
                        BindModels();
                    }


                    dr2.Close();
                    objComm.dbclose();

                    // bM records whether any stored model id matched an item in the rebuilt model
                    // list; when none did, the first item ("All Models") is selected.
                    bool bM = false;
                    SqlDataReader dr3 = objComm.CommunityModelSelectAllByIntCommunity();
                    while (dr3.Read())
                    {
                        // Every matching item is marked, so several stored models can end up
                        // selected together.
                        foreach (ListItem list in lstModel.Items)
                        {
                            if (list.Value == dr3["intModel"].ToString())
                            {
                                list.Selected = true;
                                bM = true;
                            }


                        }
                    }

                    if (!bM)
                        lstModel.SelectedIndex = 0;

                    dr3.Close();
                    objComm.dbclose();

                    objComm = null;

                    objComm = null;
                }

            }
        }

        /// <summary>
        /// Binds the category list with IntType 1. Insert(0, string) adds "Select..." with the same
        /// text and value.
        /// </summary>
        void BindCategories()
        {
            clsCategory objCategory = new clsCategory();
            objCategory.IntType = 1;
            ddlCategory.DataSource = objCategory.CategorySelectAll();
            ddlCategory.DataValueField = "intCategoryID";
            ddlCategory.DataTextField = "vcCategory";
            ddlCategory.DataBind();
            ddlCategory.Items.Insert(0, "Select...");
            objCategory.dbclose();
            objCategory = null;
        }
        /// <summary>
        /// Fills both year lists with every year from the "StartYear" setting up to the current
        /// year. After n years the loop leaves iYear at n + 1, so index iYear - 2 = n - 1 selects
        /// the current year in the To list.
        /// </summary>
        void BindYears()
        {
            int iYear = 1;
            for (int iStartYear = int.Parse(ConfigurationSettings.AppSettings["StartYear"].ToString());
                iStartYear <= DateTime.Today.Year; iStartYear++, iYear++)
            {
                ddlFYear.Items.Add(iStartYear.ToString());
                ddlTYear.Items.Add(iStartYear.ToString());
            }

            ddlTYear.SelectedIndex = iYear - 2;
        }

        /// <summary>
        /// Binds makes, puts "Select..." first, then moves the item with text "All Makes" to
        /// position 1, so real makes start at index 2.
        /// </summary>
        void BindMakes()
        {
            clsMake objMake = new clsMake();
            ddlMake.DataSource = objMake.MakeSelectAll();
            ddlMake.DataValueField = "intMake";
            ddlMake.DataTextField = "vcMake";
            ddlMake.DataBind();
            ddlMake.Items.Insert(0, "Select...");
            ListItem liSearch = ddlMake.Items.FindByText("All Makes");
            ddlMake.Items.Remove(liSearch);
            ddlMake.Items.Insert(1, liSearch);
            objMake.dbclose();
            objMake = null;
        }

        /// <summary>
        /// Any index above 0 counts as a chosen make, "All Makes" included. Its value is converted
        /// to int and used to load that make's models.
        /// </summary>
        void BindModels()
        {
            if (ddlMake.SelectedIndex > 0)
            {
                clsModel objModel = new clsModel();
                objModel.IntMake = Convert.ToInt32(ddlMake.SelectedItem.Value);
                lstModel.DataSource = objModel.ModelGet();
                lstModel.DataValueField = "intModel";
                lstModel.DataTextField = "vcModel";
                lstModel.DataBind();

                // "All Models" is moved to the top with value "Select...". Submit skips that value
                // and treats index 0 as "no model chosen".
                ListItem liSearch = lstModel.Items.FindByText("All Models");
                lstModel.Items.Remove(liSearch);
                lstModel.Items.Insert(0, new ListItem("All Models", "Select..."));
                objModel.dbclose();
                objModel = null;
            }
            else
                lstModel.Items.Clear();
        }

        void BindClubs()
        {
            clsClubCategory objClub = new clsClubCategory();
            ddlClub.DataSource = objClub.PresentClubCategorySelectAllByIntCategoryID();
            ddlClub.DataValueField = "intClub";
            ddlClub.DataTextField = "vcClub";
            ddlClub.DataBind();
            ddlClub.Items.Insert(0, "Select...");
            objClub.dbclose();
            objClub = null;
        }

        /// <summary>
        /// Turns the category validator on unless the profile answer's value is 0.
        /// </summary>
        private void rblDProfile_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (Convert.ToInt32(rblDProfile.SelectedValue) == 0)
                rqlCategory.Enabled = false;
            else
                rqlCategory.Enabled = true;
        }

        private void ddlMake_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindModels();
        }

        /// <summary>
        /// Runs only when page validation passes. An answer of 0 only turns the profile off; any
        /// other answer saves the full profile and its links.
        /// </summary>
        private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {

            if (Page.IsValid)
            {
                // Opting out clears BProfile only when the member already has a community row; the
                // redirect happens either way.
                if (Convert.ToInt32(rblDProfile.SelectedValue) == 0)
                {
                    clsCommunity objComm = new clsCommunity();
                    if (Request.Cookies["mid"] != null)
                    {
                        objComm.IntMemberId = Convert.ToInt32(Request.Cookies["mid"].Value);
                        SqlDataReader dr = objComm.CommunitySelectByIntMemberId();
                        if (dr.HasRows)
                        {
                            objComm.BProfile = false;
                            int iRetVal = objComm.CommunityUpdateByIntMemberId();
                        }

                        objComm.dbclose();
                    }

                    objComm = null;
                    Response.Redirect("members_update_business_profile.aspx?type=nav");
                }
                else
                {
                    // A make is needed from either the list or the text box; index 0 is
                    // "Select...".
                    if (ddlMake.SelectedIndex == 0 && txtMake.Text.Length == 0)
                        lblMessage.Text = "<table class='validation'><tr><td>Please Enter the following</td></tr><tr><td>Make</td></tr></table>";
                    else
                    {
                        string strImageName = "";
                        // FileName is empty when no file was chosen, and then no upload is
                        // attempted.
                        string strImage = commPhoto.PostedFile.FileName.ToString();
                        if (strImage != "")
                            strImageName = uploadFile1(strImage, ConfigurationSettings.AppSettings["CommunityPath"]);

                        if (photoErr.Length == 0)
                        {
                            clsCommunity objComm = new clsCommunity();
                            objComm.IntMemberId = Convert.ToInt32(Request.Cookies["mid"].Value);
                            // This branch never has the value 0, so a value of 1 gives true and
                            // anything else gives false.
                            if (Convert.ToInt32(rblDProfile.SelectedValue) == 1)
                                objComm.BProfile = true;
                            else
                                objComm.BProfile = false;

                            objComm.IntCategoryID = Convert.ToInt32(ddlCategory.SelectedValue);
                            objComm.VcFDate = ddlFYear.SelectedItem.Text;
                            objComm.VcTDate = ddlTYear.SelectedItem.Text;
                            objComm.VcMake = txtMake.Text;
                            objComm.VcModel = txtModel.Text;

                            // IntClub is set only for a real club; otherwise it keeps whatever
                            // default clsCommunity gives it.
                            if (ddlClub.SelectedIndex > 0)
                                objComm.IntClub = Convert.ToInt32(ddlClub.SelectedValue);
                            objComm.VcClub = txtClub.Text;
                            objComm.VcInterest = parsetext(txtIandE.Text, false);
                            // Image priority: the newly uploaded name, then the name carried in
                            // vcCommImage from page load, then empty.
                            if (strImageName.Length > 0)
                                objComm.VcImage = strImageName;
                            else if (Request.Cookies["vcCommImage"] != null)
                                objComm.VcImage = Request.Cookies["vcCommImage"].Value;
                            else
                                objComm.VcImage = "";
                            // A make chosen from the list wins and blanks the typed make;
                            // otherwise the typed make is stored with id 0. This overrides the
                            // assignment above.
                            if (ddlMake.SelectedIndex > 0)
                            {
                                objComm.IntMake = Convert.ToInt32(ddlMake.SelectedValue);
                                objComm.VcMake = "";
                            }
                            else
                            {
                                objComm.VcMake = txtMake.Text.Trim();
                                objComm.IntMake = 0;
                            }

                            // SelectedIndex returns the first selected item's index, so 0 ("All
                            // Models") or no selection falls back to the typed model with id 0.
                            if (lstModel.SelectedIndex > 0)
                            {
                                objComm.IntModel = Convert.ToInt32(lstModel.SelectedValue);
                                objComm.VcModel = "";
                            }
                            else
                            {
                                objComm.VcModel = txtModel.Text.Trim();
                                objComm.IntModel = 0;
                            }


                            // The community id, make and model are read back from the object after
                            // the insert. A positive id refreshes the intComm cookie that the link
                            // steps below read.
                            int iRetVal = objComm.MemberCommunityInsert();
                            int iComm = objComm.IntCommunity;
                            int iMake = objComm.IntMake;
                            int iModel = objComm.IntModel;
                            if (iComm > 0)
                                Response.Cookies["intComm"].Value = iComm.ToString();
                            // Links are rewritten only when the insert returns 0; the object is
                            // closed here only when IntSuccess is 1.
                            if (iRetVal == 0)
                            {
                                if (objComm.IntSuccess == 1)
                                {
                                    objComm.dbclose();
                                    objComm = null;
                                }

                                clsCommunity objComm2 = new clsCommunity();

                                objComm2.IntCommunity = Convert.ToInt32(Response.Cookies["intComm"].Value);
                                // All make links for the community are deleted and exactly one is
                                // inserted: the list choice, or iMake (0 when the make was typed).
                                objComm2.CommunityMakeDelete();

                                if (ddlMake.SelectedIndex > 0)
                                {
                                    objComm2.IntMake = Convert.ToInt32(ddlMake.SelectedValue);
                                    objComm2.CommunityMakeInsert();
                                }
                                else
                                {
                                    objComm2.IntMake = iMake;
                                    objComm2.CommunityMakeInsert();
                                }


                                objComm2.dbclose();
                                objComm2 = null;

                                // Model links are deleted and re-added for each selected item
                                // except the "Select..." placeholder value; bM records whether any
                                // were added.
                                bool bM = false;
                                if (lstModel.Items.Count > 0)
                                {
                                    clsCommunity objComm1 = new clsCommunity();
                                    objComm1.IntCommunity = Convert.ToInt32(Response.Cookies["intComm"].Value);
                                    objComm1.CommunityModelDelete();
                                    foreach (ListItem list in lstModel.Items)
                                    {
                                        if (list.Selected == true)
                                        {
                                            if (list.Value != "Select...")
                                            {
                                                objComm1.IntModel = Convert.ToInt32(list.Value);
                                                objComm1.CommunityModelInsert();
                                                bM = true;
                                                objComm1.dbclose();
                                            }
                                        }
                                    }
                                    objComm1 = null;
                                }
                                // When no model link was added, one row is written with iModel,
                                // which is 0 for a typed model.
                                if (!bM)
                                {

                                    clsCommunity objComm1 = new clsCommunity();
                                    objComm1.IntCommunity = iComm;
                                    objComm1.IntModel = iModel;
                                    objComm1.CommunityModelInsert();


                                    objComm1.dbclose();
                                    objComm1 = null;
                                }
                            }

                            // The redirect follows any insert result once the photo step has
                            // passed.
                            Response.Redirect("members_update_business_profile.aspx?type=nav");
                        }
                        else
                            lblMessage.Text = photoErr;
                    }
                }
            }

        }

        /// <summary>
        /// Returns the saved image file name, or "" after setting photoErr. The name is rejected
        /// when it is empty, the content has zero length, the folder is empty, the size exceeds
        /// 1,048,576 bytes, or the extension is not listed. Otherwise it saves the file, writes a
        /// JPEG cropped copy and returns the copy's name.
        /// </summary>
        public string uploadFile1(string fileName, string folderName)
        {
            if (fileName == "")
            {
                photoErr = "Invalid filename supplied";
                return "";
            }
            if (commPhoto.PostedFile.ContentLength == 0)
            {
                photoErr = "Invalid file content";
                return "";
            }
            // GetFileName drops any client-side directory part and keeps only the name.
            fileName = System.IO.Path.GetFileName(fileName);
            if (folderName == "")
            {
                photoErr = "Path not found";
                return "";
            }
            try
            {
                if (commPhoto.PostedFile.ContentLength <= 1048576)
                {
                    string myExtension;
                    // GetExtension includes the dot and is lowercased. The comma-separated
                    // "AllowedImages" entries are compared exactly as written, without trimming or
                    // case folding.
                    myExtension = System.IO.Path.GetExtension(fileName).ToLower();
                    string strAllowExt = ConfigurationSettings.AppSettings["AllowedImages"];
                    char[] arrSplit = { ',' };
                    bool bAllow = false;
                    string[] sArray = strAllowExt.Split(arrSplit);
                    for (int i = 0; i < sArray.Length; i++)
                    {
                        if (myExtension == sArray[i].ToString())
                            bAllow = true;
                    }
                    if (bAllow)
                    {

                        // The current minute prefixes the name. If "7car.jpg" exists, the loop
                        // tries "7_1car.jpg", then "7_2car.jpg", until a free name is found.
                        string strminute = DateTime.Now.Minute.ToString();
                        for (int intCopy = 1; System.IO.File.Exists(this.Server.MapPath(folderName) + "\\" + strminute + fileName); intCopy++)
                            strminute = DateTime.Now.Minute.ToString() + "_" + intCopy.ToString();
                        string strTemp = strminute.ToString() + fileName;
                        commPhoto.PostedFile.SaveAs(this.Server.MapPath(folderName) + "\\" + strTemp);
                        // The cropped copy gets "_imgcrop" before the extension, e.g.
                        // "7car_imgcrop.jpg". It is saved as JPEG whatever the extension says, and
                        // its name replaces the original as the return value.
                        string strTemp1 = strminute.ToString() + System.IO.Path.GetFileNameWithoutExtension(fileName) + "_imgcrop" + System.IO.Path.GetExtension(fileName);
                        try
                        {

                            System.Drawing.Image myNewImage = null;
                            myNewImage = clsGeneral.CropCenter(System.Drawing.Image.FromFile(this.Server.MapPath(folderName) + "/" + strTemp));
                            myNewImage.Save(Server.MapPath(folderName) + "/" + strTemp1, System.Drawing.Imaging.ImageFormat.Jpeg);
                            strTemp = strTemp1;
                            myNewImage.Dispose();

                        }
                        catch (Exception ex)
                        {
                            // Any failure while cropping or saving the copy returns "" with this
                            // message, so the profile is not saved.
                            photoErr = ex.Message + "Permission to upload file denied";

                            return "";
                        }
                        return strTemp;
                    }
                    else
                    {
                        photoErr = "Invalid file type";
                        return "";
                    }
                }
                else
                {
                    photoErr = "Unable to upload,file exceeds maximum limit";
                    return "";
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                photoErr = ex.Message + "Permission to upload file denied";
                return "";
            }



        }

        /// <summary>
        /// Encodes text for HTML storage. Each pair of spaces becomes &amp;nbsp;, and when allow is
        /// false, &lt;, &gt; and quotes are escaped. Every line, including the last, then gets
        /// "&lt;br&gt;". Example: "a  b\r\nc" gives "a&amp;nbsp;b&lt;br&gt;c&lt;br&gt;". Empty
        /// input gives "".
        /// </summary>
        public static string parsetext(string text, bool allow)
        {
            StringBuilder txt = new StringBuilder(text);
            txt.Replace("  ", "&nbsp;");
            if (!allow)
            {
                txt.Replace("<", "&lt;");
                txt.Replace(">", "&gt;");
                txt.Replace("\"", "&quot;");
            }
            System.IO.StringReader reader = new System.IO.StringReader(txt.ToString());
            System.IO.StringWriter writer = new System.IO.StringWriter();
            while (reader.Peek() > -1)
            {
                writer.Write(reader.ReadLine() + "<br>");
            }
            return writer.GetStringBuilder().ToString();
        }

        #region Web Form Designer generated code
        /// <summary>
        /// InitializeComponent runs before base.OnInit, so the Load and control handlers are
        /// attached before the page raises those events.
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.rblDProfile.SelectedIndexChanged += new System.EventHandler(this.rblDProfile_SelectedIndexChanged);
            this.ddlMake.SelectedIndexChanged += new System.EventHandler(this.ddlMake_SelectedIndexChanged);
            this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
