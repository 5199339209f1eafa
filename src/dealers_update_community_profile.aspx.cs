/*
 * Lets a signed-in member view and edit a community profile. On the first GET, Page_Load turns
 * away trial-plan members and visitors with no "mid" cookie, fills the category, year, make and
 * club lists, and loads the member's stored record, with its make and model rows, into the
 * controls. On submit, ibtnSubmit_Click takes one of two paths. If the profile option is 0, it
 * only switches the existing profile off. Otherwise it uploads an optional photo through
 * uploadFile1, which reports failure through photoErr, saves the record, and replaces the make and
 * model rows under the id kept in the "intComm" response cookie. Cookies carry state between
 * requests: "mid" identifies the member and "vcCommImage" holds the previously stored image name.
 */
namespace Classic
{
    using FredCK.FCKeditorV2;
    using System;
    using System.Configuration;
    using System.Data.SqlClient;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Text;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    /// <summary>
    /// The protected control fields are matched by name to server controls declared in the page
    /// markup.
    /// </summary>
    public class dealers_update_community_profile : Page
    {
        protected HtmlInputFile commPhoto;
        protected DropDownList ddlCategory;
        protected DropDownList ddlClub;
        protected DropDownList ddlFYear;
        protected DropDownList ddlMake;
        protected DropDownList ddlTYear;
        protected ImageButton ibtnSubmit;
        protected Label lblMessage;
        protected Label lblView;
        protected ListBox lstModel;
        /// <summary>
        /// Error text written by uploadFile1. It stays empty when no file was posted or the upload
        /// succeeded, and the submit handler saves only while it is empty.
        /// </summary>
        protected string photoErr = "";
        protected RadioButtonList rblDProfile;
        protected RequiredFieldValidator rqlCategory;
        protected TextBox txtClub;
        protected TextBox txtIandE;
        protected TextBox txtMake;
        protected TextBox txtModel;
        protected ValidationSummary ValidationSummary;

        /// <summary>
        /// Binds categories of type 1, using intCategoryID as the value so Page_Load can restore a
        /// stored id with FindByValue.
        /// </summary>
        private void BindCategories()
        {
            clsCategory category = new clsCategory();
            category.IntType = 1;
            this.ddlCategory.DataSource = category.CategorySelectAll();
            this.ddlCategory.DataValueField = "intCategoryID";
            this.ddlCategory.DataTextField = "vcCategory";
            this.ddlCategory.DataBind();
            // The prompt is inserted after DataBind because binding replaces the item list. It
            // sits at index 0, so that index means no category chosen.
            this.ddlCategory.Items.Insert(0, "Select...");
            category.dbclose();
            category = null;
        }

        /// <summary>
        /// Same pattern as BindCategories. The prompt at index 0 is why the submit handler sets
        /// IntClub only when SelectedIndex is above 0.
        /// </summary>
        private void BindClubs()
        {
            clsClubCategory category = new clsClubCategory();
            this.ddlClub.DataSource = category.PresentClubCategorySelectAllByIntCategoryID();
            this.ddlClub.DataValueField = "intClub";
            this.ddlClub.DataTextField = "vcClub";
            this.ddlClub.DataBind();
            this.ddlClub.Items.Insert(0, "Select...");
            category.dbclose();
            category = null;
        }

        /// <summary>
        /// After binding, moves "All Makes" to index 1, just below the prompt. Because submit
        /// treats any index above 0 as a real make, "All Makes" is saved by its intMake value.
        /// </summary>
        private void BindMakes()
        {
            clsMake make = new clsMake();
            this.ddlMake.DataSource = make.MakeSelectAll();
            this.ddlMake.DataValueField = "intMake";
            this.ddlMake.DataTextField = "vcMake";
            this.ddlMake.DataBind();
            this.ddlMake.Items.Insert(0, "Select...");
            // Removing and then reinserting the same item moves it rather than duplicating it.
            ListItem item = this.ddlMake.Items.FindByText("All Makes");
            this.ddlMake.Items.Remove(item);
            this.ddlMake.Items.Insert(1, item);
            make.dbclose();
            make = null;
        }

        /// <summary>
        /// Fills the model list for the chosen make, or empties it when the prompt is selected so
        /// models of a previous make do not linger.
        /// </summary>
        private void BindModels()
        {
            if (this.ddlMake.SelectedIndex > 0)
            {
                clsModel model = new clsModel();
                model.IntMake = Convert.ToInt32(this.ddlMake.SelectedItem.Value);
                this.lstModel.DataSource = model.ModelGet();
                this.lstModel.DataValueField = "intModel";
                this.lstModel.DataTextField = "vcModel";
                this.lstModel.DataBind();
                // Any bound "All Models" row is replaced by one at index 0 whose value is
                // "Select...". Submit skips that value, and index 0 counts as no specific model.
                // Example: A, All Models, B becomes All Models, A, B.
                ListItem item = this.lstModel.Items.FindByText("All Models");
                this.lstModel.Items.Remove(item);
                this.lstModel.Items.Insert(0, new ListItem("All Models", "Select..."));
                model.dbclose();
                model = null;
            }
            else
            {
                this.lstModel.Items.Clear();
            }
        }

        /// <summary>
        /// Adds every year from the StartYear setting through the current year to both lists, with
        /// text equal to value so FindByValue works on the stored year strings.
        /// </summary>
        private void BindYears()
        {
            int num = 1;
            for (int i = int.Parse(ConfigurationSettings.AppSettings["StartYear"].ToString()); i <= DateTime.Today.Year; i++)
            {
                this.ddlFYear.Items.Add(i.ToString());
                this.ddlTYear.Items.Add(i.ToString());
                num++;
            }
            // num ends one above the item count, so num - 2 is the last index. Example: four years
            // leave num at 5 and select index 3, the current year, as the default end year.
            this.ddlTYear.SelectedIndex = num - 2;
        }

        /// <summary>
        /// Rebinding on a make change discards any models selected for the previous make.
        /// </summary>
        private void ddlMake_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.BindModels();
        }

        private void ibtnSubmit_Click(object sender, ImageClickEventArgs e)
        {
            // When validation fails nothing happens. rqlCategory is enabled or disabled by the
            // profile choice, which decides whether a category is required.
            if (this.Page.IsValid)
            {
                // Option 0 turns the profile off. Only an existing record gets BProfile false,
                // nothing else is saved, and the member moves on to the business profile page.
                if (Convert.ToInt32(this.rblDProfile.SelectedValue) == 0)
                {
                    clsCommunity community = new clsCommunity();
                    if (base.Request.Cookies["mid"] != null)
                    {
                        community.IntMemberId = Convert.ToInt32(base.Request.Cookies["mid"].Value);
                        if (community.CommunitySelectByIntMemberId().HasRows)
                        {
                            community.BProfile = false;
                            int num = community.CommunityUpdateByIntMemberId();
                        }
                        community.dbclose();
                    }
                    community = null;
                    base.Response.Redirect("dealers_update_business_profile.aspx?type=nav");
                }
                else if ((this.ddlMake.SelectedIndex == 0) && (this.txtMake.Text.Length == 0))
                {
                    // A make is required either as a dropdown choice beyond the prompt or as free
                    // text. The message is HTML written into lblMessage.
                    this.lblMessage.Text = "<table class='validation'><tr><td>Please Enter the following</td></tr><tr><td>Make</td></tr></table>";
                }
                else
                {
                    string str = "";
                    // An empty posted file name means no file was chosen, so no upload runs and
                    // str stays empty.
                    string fileName = this.commPhoto.PostedFile.FileName.ToString();
                    if (fileName != "")
                    {
                        str = this.uploadFile1(fileName, ConfigurationSettings.AppSettings["CommunityPath"]);
                    }
                    // photoErr is set only by a failed uploadFile1 call, so the save also goes
                    // ahead when no file was posted.
                    if (this.photoErr.Length == 0)
                    {
                        clsCommunity community2 = new clsCommunity();
                        community2.IntMemberId = Convert.ToInt32(base.Request.Cookies["mid"].Value);
                        // Only value 1 sets BProfile true.
                        if (Convert.ToInt32(this.rblDProfile.SelectedValue) == 1)
                        {
                            community2.BProfile = true;
                        }
                        else
                        {
                            community2.BProfile = false;
                        }
                        community2.IntCategoryID = Convert.ToInt32(this.ddlCategory.SelectedValue);
                        community2.VcFDate = this.ddlFYear.SelectedItem.Text;
                        community2.VcTDate = this.ddlTYear.SelectedItem.Text;
                        // The make is stored either as an id with empty text or as free text with
                        // id 0, never both.
                        if (this.ddlMake.SelectedIndex > 0)
                        {
                            community2.IntMake = Convert.ToInt32(this.ddlMake.SelectedValue);
                            community2.VcMake = "";
                        }
                        else
                        {
                            community2.VcMake = this.txtMake.Text.Trim();
                            community2.IntMake = 0;
                        }
                        // Index 0 is the "All Models" row, so choosing it, or choosing nothing,
                        // falls back to the free-text model.
                        if (this.lstModel.SelectedIndex > 0)
                        {
                            community2.IntModel = Convert.ToInt32(this.lstModel.SelectedValue);
                            community2.VcModel = "";
                        }
                        else
                        {
                            community2.VcModel = this.txtModel.Text.Trim();
                            community2.IntModel = 0;
                        }
                        if (this.ddlClub.SelectedIndex > 0)
                        {
                            community2.IntClub = Convert.ToInt32(this.ddlClub.SelectedValue);
                        }
                        // The free-text club is saved whether or not a club was picked from the
                        // list.
                        community2.VcClub = this.txtClub.Text;
                        // Encodes markup and turns line breaks into <br>. Page_Load reverses <br>,
                        // &nbsp; and &quot; when it shows the text again.
                        community2.VcInterest = parsetext(this.txtIandE.Text, false);
                        // Image precedence: a new upload, else the stored name Page_Load put in
                        // the vcCommImage cookie, else empty. This keeps the old image when no
                        // file is sent.
                        if (str.Length > 0)
                        {
                            community2.VcImage = str;
                        }
                        else if (base.Request.Cookies["vcCommImage"] != null)
                        {
                            community2.VcImage = base.Request.Cookies["vcCommImage"].Value;
                        }
                        else
                        {
                            community2.VcImage = "";
                        }
                        // A return of 0 is treated as success below. The id, make and model are
                        // read from community2 right after the call, since community2 may be
                        // released before they are used.
                        int num2 = community2.MemberCommunityInsert();
                        int icomm = community2.IntCommunity;
                        int intMake = community2.IntMake;
                        int intModel = community2.IntModel;
                        // Only a positive id is written to the intComm cookie that the make and
                        // model steps read back.
                        if (icomm > 0)
                        {
                            base.Response.Cookies["intComm"].Value = icomm.ToString();
                        }
                        // Make and model rows are rewritten only on a 0 result. The redirect below
                        // happens either way.
                        if (num2 == 0)
                        {
                            if (community2.IntSuccess == 1)
                            {
                                community2.dbclose();
                                community2 = null;
                            }
                            clsCommunity community3 = new clsCommunity();
                            // intComm was just set on the response (Mono's Request.Cookies does not show it).
                            community3.IntCommunity = Convert.ToInt32(base.Response.Cookies["intComm"].Value);
                            // Deletes the community's make rows and inserts one. That row holds
                            // the dropdown value, or intMake from community2, which is 0 when free
                            // text was typed.
                            community3.CommunityMakeDelete();
                            if (this.ddlMake.SelectedIndex > 0)
                            {
                                community3.IntMake = Convert.ToInt32(this.ddlMake.SelectedValue);
                                community3.CommunityMakeInsert();
                            }
                            else
                            {
                                community3.IntMake = intMake;
                                community3.CommunityMakeInsert();
                            }
                            community3.dbclose();
                            community3 = null;
                            bool flag = false;
                            // Replaces the model rows with one row per selected list item,
                            // skipping the "All Models" row by its "Select..." value.
                            if (this.lstModel.Items.Count > 0)
                            {
                                clsCommunity community4 = new clsCommunity();
                                community4.IntCommunity = Convert.ToInt32(base.Response.Cookies["intComm"].Value);
                                community4.CommunityModelDelete();
                                foreach (ListItem item in this.lstModel.Items)
                                {
                                    if (item.Selected && (item.Value != "Select..."))
                                    {
                                        community4.IntModel = Convert.ToInt32(item.Value);
                                        community4.CommunityModelInsert();
                                        flag = true;
                                        community4.dbclose();
                                    }
                                }
                                community4 = null;
                            }
                            // If no specific model was inserted (empty list, or only "All Models"
                            // or nothing selected), one row is inserted under icomm with intModel
                            // from community2. That value is 0 for free text or "All Models".
                            if (!flag)
                            {
                                clsCommunity community5 = new clsCommunity();
                                community5.IntCommunity = icomm;
                                community5.IntModel = intModel;
                                community5.CommunityModelInsert();
                                community5.dbclose();
                                community5 = null;
                            }
                        }
                        base.Response.Redirect("dealers_update_business_profile.aspx?type=nav");
                    }
                    else
                    {
                        // On an upload error nothing is saved and the page is shown again with the
                        // message.
                        this.lblMessage.Text = this.photoErr;
                    }
                }
            }
        }

        /// <summary>
        /// Attaches the event handlers. It runs from OnInit, so they are in place before postback
        /// events and Load fire.
        /// </summary>
        private void InitializeComponent()
        {
            this.rblDProfile.SelectedIndexChanged += new EventHandler(rblDProfile_SelectedIndexChanged);
            this.ddlMake.SelectedIndexChanged += new EventHandler(ddlMake_SelectedIndexChanged);
            this.ibtnSubmit.Click += new ImageClickEventHandler(ibtnSubmit_Click);
            base.Load += new EventHandler(Page_Load);
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void Page_Load(object sender, EventArgs e)
        {
            // Control values on postbacks come from view state, so binding and loading happen only
            // on the first request.
            if (this.Page.IsPostBack)
            {
                return;
            }
            // Members with a "mid" cookie and plan type "5" go to the trial page.
            // Response.Redirect(url) ends the response, so nothing below runs for them.
            if (((this.Page.Request.Cookies["mid"] != null) && (this.Page.Request.Cookies["mid"].Value.Length > 0)) && ((this.Page.Request.Cookies["intPlanType"] != null) && (this.Page.Request.Cookies["intPlanType"].Value == "5")))
            {
                base.Response.Redirect("thankyou.aspx?type=trial");
            }
            // Visitors without "mid" are sent to the login page with a return URL to this page.
            if (base.Request.Cookies["mid"] == null)
            {
                base.Response.Redirect("members.aspx?returnurl=dealers_update_community_profile.aspx");
            }
            // The lists are bound before the reader runs because each stored value is restored by
            // looking it up among the list items.
            this.BindCategories();
            this.BindYears();
            this.BindMakes();
            this.BindClubs();
            clsCommunity community = new clsCommunity();
            community.IntMemberId = Convert.ToInt32(base.Request.Cookies["mid"].Value);
            SqlDataReader reader = community.CommunitySelectByIntMemberId();
            // Each row overwrites the controls, so with several rows the last one wins.
            while (reader.Read())
            {
                string vcInterest;
                if (reader["bProfile"] != DBNull.Value)
                {
                    // A true bProfile selects index 0 and requires a category. A false one selects
                    // index 1 and drops that requirement.
                    if ((bool) reader["bProfile"])
                    {
                        this.rblDProfile.SelectedIndex = 0;
                        this.rqlCategory.Enabled = true;
                    }
                    else
                    {
                        this.rblDProfile.SelectedIndex = 1;
                        this.rqlCategory.Enabled = false;
                    }
                }
                if (reader["intCategoryID"] != DBNull.Value)
                {
                    // If the stored id is not in the list, IndexOf of the null lookup gives -1.
                    this.ddlCategory.SelectedIndex = this.ddlCategory.Items.IndexOf(this.ddlCategory.Items.FindByValue(reader["intCategoryID"].ToString()));
                }
                if (reader["vcFDate"] != DBNull.Value)
                {
                    this.ddlFYear.SelectedIndex = this.ddlFYear.Items.IndexOf(this.ddlFYear.Items.FindByValue(reader["vcFDate"].ToString()));
                }
                if (reader["vcTDate"] != DBNull.Value)
                {
                    this.ddlTYear.SelectedIndex = this.ddlTYear.Items.IndexOf(this.ddlTYear.Items.FindByValue(reader["vcTDate"].ToString()));
                }
                if (reader["vcMake"] != DBNull.Value)
                {
                    this.txtMake.Text = (string) reader["vcMake"];
                }
                if (reader["vcModel"] != DBNull.Value)
                {
                    this.txtModel.Text = (string) reader["vcModel"];
                }
                if (reader["intClub"] != DBNull.Value)
                {
                    this.ddlClub.SelectedIndex = this.ddlClub.Items.IndexOf(this.ddlClub.Items.FindByValue(reader["intClub"].ToString()));
                }
                if (reader["vcClub"] != DBNull.Value)
                {
                    this.txtClub.Text = (string) reader["vcClub"];
                }
                if (reader["vcInterest"] != DBNull.Value)
                {
                    // Reverses the parsetext encoding for editing. <br> becomes CRLF, &nbsp; a
                    // space and &quot; a quote, then doubled single quotes are collapsed.
                    vcInterest = reader["vcInterest"].ToString().Replace("<br>", "\r\n").Replace("&nbsp;", " ").Replace("&quot;", "\"");
                    this.txtIandE.Text = vcInterest.ToString().Trim().Replace("''", "'");
                }
                if (reader["vcImage"] != DBNull.Value)
                {
                    // The stored image name goes into two cookies. The submit handler reuses
                    // vcCommImage, and the View link appears only for a non-empty name.
                    base.Response.Cookies["vcImage"].Value = (string) reader["vcImage"];
                    base.Response.Cookies["vcCommImage"].Value = (string) reader["vcImage"];
                    if (base.Response.Cookies["vcImage"].Value.Length > 0)
                    {
                        this.lblView.Text = "<a href='#' onclick=Javascript:window.open('viewimage.aspx?type=c','','toolbar=0,statusbar=0,scrollbars=1,resizable=1,location=0,menubar=0,width=900,height=600,top=50,left=50')>View</a>";
                        this.lblView.Visible = true;
                    }
                }
                // The community id is kept in the intComm response cookie for the make and model
                // queries below.
                base.Response.Cookies["intComm"].Value = reader["intCommunity"].ToString();
            }
            // The final enabled state of the category validator follows the selected option value,
            // with "0" disabling it.
            if (this.rblDProfile.SelectedValue == "0")
            {
                this.rqlCategory.Enabled = false;
                this.lblMessage.Text = "";
            }
            else
            {
                this.rqlCategory.Enabled = true;
            }
            // Make and model rows are loaded only when a community record exists.
            if (reader.HasRows)
            {
                reader.Close();
                community.dbclose();
                // intComm is read back from the response, where it was just set: Mono's Request.Cookies
                // does not show cookies added to Response.Cookies during the request.
                community.IntCommunity = Convert.ToInt32(base.Response.Cookies["intComm"].Value);
                reader = community.CommunityMakeSelectAllByIntCommunity();
                while (reader.Read())
                {
                    // Each make row selects that make and rebinds the models, so the last make
                    // wins and lstModel holds its models.
                    this.ddlMake.SelectedIndex = this.ddlMake.Items.IndexOf(this.ddlMake.Items.FindByValue(reader["intMake"].ToString()));
                    this.BindModels();
                }
                reader.Close();
                community.dbclose();
                bool flag = false;
                reader = community.CommunityModelSelectAllByIntCommunity();
                // Every list item whose value matches a stored model is selected. With no match,
                // index 0 ("All Models") is selected.
                while (reader.Read())
                {
                    foreach (ListItem item in this.lstModel.Items)
                    {
                        if (item.Value == reader["intModel"].ToString())
                        {
                            item.Selected = true;
                            flag = true;
                        }
                    }
                }
                if (!flag)
                {
                    this.lstModel.SelectedIndex = 0;
                }
                reader.Close();
                community.dbclose();
                community = null;
            }
            else
            {
                reader.Close();
                community.dbclose();
            }
        }

        /// <summary>
        /// Turns plain text into HTML for storage. Each pair of spaces becomes &amp;nbsp;, and
        /// unless allow is true, &lt;, &gt; and " are encoded. Every line then gets &lt;br&gt;
        /// appended. Example: "a  b\r\nc" becomes "a&amp;nbsp;b&lt;br&gt;c&lt;br&gt;", and an empty
        /// string stays empty.
        /// </summary>
        public static string parsetext(string text, bool allow)
        {
            StringBuilder builder = new StringBuilder(text);
            builder.Replace("  ", "&nbsp;");
            if (!allow)
            {
                builder.Replace("<", "&lt;");
                builder.Replace(">", "&gt;");
                builder.Replace("\"", "&quot;");
            }
            StringReader reader = new StringReader(builder.ToString());
            StringWriter writer = new StringWriter();
            // ReadLine strips \r\n, \n or \r, so any line-break style yields a single <br>.
            while (reader.Peek() > -1)
            {
                writer.Write(reader.ReadLine() + "<br>");
            }
            return writer.GetStringBuilder().ToString();
        }

        /// <summary>
        /// Category is required only when the chosen profile option value is not 0.
        /// </summary>
        private void rblDProfile_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Convert.ToInt32(this.rblDProfile.SelectedValue) == 0)
            {
                this.rqlCategory.Enabled = false;
            }
            else
            {
                this.rqlCategory.Enabled = true;
            }
        }

        /// <summary>
        /// Validates the posted file in order: non-empty name, non-zero length, non-empty folder,
        /// size, then extension. On any failure it sets photoErr and returns "". On success it
        /// saves the original and a center-cropped JPEG copy, and returns the copy's name, which
        /// becomes VcImage.
        /// </summary>
        public string uploadFile1(string fileName, string folderName)
        {
            if (fileName == "")
            {
                this.photoErr = "Invalid filename supplied";
                return "";
            }
            if (this.commPhoto.PostedFile.ContentLength == 0)
            {
                this.photoErr = "Invalid file content";
                return "";
            }
            // Drops any directory part of the client-supplied name, so only the bare name is used
            // in saved paths.
            fileName = Path.GetFileName(fileName);
            if (folderName == "")
            {
                this.photoErr = "Path not found";
                return "";
            }
            try
            {
                // 0x100000 is 1,048,576 bytes. Larger files are rejected before the extension
                // check.
                if (this.commPhoto.PostedFile.ContentLength <= 0x100000)
                {
                    // The lowercased extension, including its dot, must equal an entry of the
                    // comma-separated AllowedImages setting exactly, so entries need their dots
                    // and no surrounding spaces.
                    string extension = Path.GetExtension(fileName).ToLower();
                    string appSetting = ConfigurationSettings.AppSettings["AllowedImages"];
                    char[] separator = new char[] { ',' };
                    bool flag = false;
                    string[] strArray = appSetting.Split(separator);
                    for (int i = 0; i < strArray.Length; i++)
                    {
                        if (extension == strArray[i].ToString())
                        {
                            flag = true;
                        }
                    }
                    if (flag)
                    {
                        // Prefixes the name with the current minute. If that file exists, it tries
                        // minute_1, minute_2 and so on. Example: minute 7 with "7car.png" present
                        // gives "7_1car.png".
                        string str3 = DateTime.Now.Minute.ToString();
                        for (int intCopy = 1; File.Exists(base.Server.MapPath(folderName) + @"\" + str3 + fileName); intCopy++)
                            str3 = DateTime.Now.Minute.ToString() + "_" + intCopy.ToString();
                        string filename = str3 + fileName;
                        this.commPhoto.PostedFile.SaveAs(base.Server.MapPath(folderName) + @"\" + filename);
                        // The crop name keeps the prefix and the original extension, for example
                        // "7_1car_imgcrop.png", even though the image is saved as JPEG.
                        string str5 = str3.ToString() + Path.GetFileNameWithoutExtension(fileName) + "_imgcrop" + Path.GetExtension(fileName);
                        try
                        {
                            System.Drawing.Image image = null;
                            // Any failure while cropping or saving is reported with a permission
                            // message and returns "". The original file has already been written
                            // at this point.
                            image = clsGeneral.CropCenter(System.Drawing.Image.FromFile(base.Server.MapPath(folderName) + "/" + filename));
                            image.Save(base.Server.MapPath(folderName) + "/" + str5, ImageFormat.Jpeg);
                            // The cropped copy's name is the one returned and stored.
                            filename = str5;
                            image.Dispose();
                        }
                        catch (Exception exception)
                        {
                            this.photoErr = exception.Message + "Permission to upload file denied";
                            return "";
                        }
                        return filename;
                    }
                    this.photoErr = "Invalid file type";
                    return "";
                }
                // Reached when ContentLength exceeds 0x100000 bytes.
                this.photoErr = "Unable to upload,file exceeds maximum limit";
                return "";
            }
            catch (UnauthorizedAccessException exception2)
            {
                // Only UnauthorizedAccessException is caught at this level. Other exceptions
                // outside the crop block propagate to the caller.
                this.photoErr = exception2.Message + "Permission to upload file denied";
                return "";
            }
        }
    }
}
