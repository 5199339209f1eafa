/*
 * Lets a member edit an existing classified ad, which the aid query-string value identifies. On
 * the first GET, Page_Load fills the year, make, state, category and part-type lists. It then
 * reads the stored ad row, copies its fields into the controls, and picks which panels, labels and
 * price controls to show from the ad type. Labels that hold the member id, plan and expiry date
 * keep those values through view state, so they are still there on postback. Cascading lists post
 * back to rebind the lists that depend on them, and either image button, once the validators pass,
 * runs EditAd to write the form back and redirect.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Web;
using System.Web.Mail;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Classic
{
    /// <summary>
    /// Both loading (Page_Load) and saving (EditAd) read the aid query-string value, so the page
    /// must be requested with it; without aid, the first load binds nothing and leaves the form
    /// empty.
    /// </summary>
    public class post_ad_edit : System.Web.UI.Page
    {

        #region  Web Controls//--declarations starts
        /// <summary>
        /// EditAd reads this checkbox, not chkPrice. When it is checked, the ad is stored with the
        /// price sentinel -1 instead of the number in txtPrice.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox cbPrice;
        protected System.Web.UI.WebControls.CheckBox chkPrice;
        /// <summary>
        /// Receives the same price text that Page_Load puts into txtPrice, so client-side script
        /// can see the loaded price.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidPrice;
        protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
        protected System.Web.UI.WebControls.ImageButton ibtnUploadPhotos;
        protected System.Web.UI.WebControls.Label lblCategory;
        protected System.Web.UI.WebControls.Label lblCInfo;
        protected System.Web.UI.WebControls.Label lblInfo;
        protected System.Web.UI.WebControls.Label lblLocation;
        protected System.Web.UI.WebControls.Label lblMessage;
        protected System.Web.UI.WebControls.Label lblPartType;
        /// <summary>
        /// Carries the ad owner's member id from Page_Load to the redirect URLs built in EditAd.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblMid;
        /// <summary>
        /// Carries the ad's plan number from the load into the photo-page redirect.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblPlan;
        protected System.Web.UI.WebControls.Panel pnlPartType;
        protected System.Web.UI.WebControls.Panel pnlVehicle;
        protected System.Web.UI.WebControls.Panel pnlVhlLocation;
        /// <summary>
        /// The required validators are checked through Page.IsValid before EditAd runs. rqlMake is
        /// not fixed: BindModels retargets it between ddlMake and txtMake.
        /// </summary>
        protected System.Web.UI.WebControls.RequiredFieldValidator rqlAdtitle;
        protected System.Web.UI.WebControls.RequiredFieldValidator rqlCategory;
        protected System.Web.UI.WebControls.RequiredFieldValidator rqlCity;
        protected System.Web.UI.WebControls.RequiredFieldValidator rqlDescription;
        protected System.Web.UI.WebControls.RequiredFieldValidator rqlMake;
        protected System.Web.UI.WebControls.RequiredFieldValidator rqlPartType;
        protected System.Web.UI.WebControls.RequiredFieldValidator rqlPhone;
        protected System.Web.UI.WebControls.RequiredFieldValidator rqlPrice;
        protected System.Web.UI.WebControls.RequiredFieldValidator rqlState;
        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;
        /// <summary>
        /// When the box is checked, this disables both the price text box and its required
        /// validator, so an empty price passes validation; unchecking it restores both.
        /// </summary>
        private void chkPrice_CheckedChanged(object sender, System.EventArgs e) //--click of check box for requsting price
        {
            //--condition to enable and disable price field
            if (this.chkPrice.Checked)
            {
                this.txtPrice.Enabled = false;
                this.rqlPrice.Enabled = false;
            }
            else
            {
                this.txtPrice.Enabled = true;
                this.rqlPrice.Enabled = true;
            }
        }
        protected System.Web.UI.WebControls.TextBox txtInterior;
        protected System.Web.UI.WebControls.TextBox txtExterior;
        protected System.Web.UI.WebControls.TextBox txtMileage;
        /// <summary>
        /// Disabled together with rqlPrice for ad types 3 and 4, because those types hide the price
        /// box.
        /// </summary>
        protected System.Web.UI.WebControls.CompareValidator cmpPrice;
        protected System.Web.UI.WebControls.Label lblPrice;
        protected System.Web.UI.WebControls.Label lblCall;
        protected System.Web.UI.WebControls.TextBox txtAdtitle;
        protected System.Web.UI.WebControls.TextBox txtPrice;
        protected System.Web.UI.WebControls.TextBox txtMake;
        protected System.Web.UI.WebControls.TextBox txtModel;
        protected System.Web.UI.WebControls.DropDownList ddlYear;
        protected System.Web.UI.WebControls.DropDownList ddlMake;
        protected System.Web.UI.WebControls.DropDownList ddlModel;
        protected System.Web.UI.WebControls.DropDownList ddlCategory;
        protected System.Web.UI.WebControls.TextBox txtEngine;
        protected System.Web.UI.WebControls.TextBox txtTransmission;
        protected System.Web.UI.WebControls.DropDownList ddlPartType;
        protected System.Web.UI.WebControls.TextBox txtDescription;
        protected System.Web.UI.WebControls.TextBox txtCity;
        protected System.Web.UI.WebControls.DropDownList ddlState;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.TextBox txtPhone;
        /// <summary>
        /// Holds the ad's expiry date as text between the first load and the save, where EditAd
        /// converts it back with Convert.ToDateTime; an empty label would make that conversion
        /// throw.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblExDate;
        //--declarations end

        #endregion

        #region  Web Form Designer generated code
        private void InitializeComponent()
        {
            ddlMake.SelectedIndexChanged += new System.EventHandler(ddlMake_SelectedIndexChanged);
            ddlCategory.SelectedIndexChanged += new System.EventHandler(ddlCategory_SelectedIndexChanged);
            ibtnUploadPhotos.Click += new System.Web.UI.ImageClickEventHandler(ibtnUploadPhotos_Click);
            ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        /// <summary>
        /// InitializeComponent has to attach the handlers before base.OnInit, so that the Load
        /// handler and the control events are in place for this request.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        #endregion

        #region  Member Functions
        /// <summary>
        /// Binds ddlState to the states for the given country, using vcStateName as text and
        /// intStateID as value. It then puts "Select..." at index 0 and selects it, so index 0
        /// always means no state chosen. Because ddlState is rebound on every call, only the last
        /// call's country counts.
        /// </summary>
        public void StateGet(string intCountry)
        {
            clsGeneral objG = new clsGeneral();
            objG.VcCountryname = intCountry;
            ddlState.DataSource = objG.StateGet();
            ddlState.DataTextField = "vcStateName";
            ddlState.DataValueField = "intStateID";
            ddlState.DataBind();
            ddlState.Items.Insert(0, "Select...");
            ddlState.SelectedIndex = 0;
            objG.dbclose(); objG = null;
        }
        /// <summary>
        /// Fills ddlMake with all makes and removes the "All Makes" entry, which means nothing on
        /// an ad. "Select..." goes in at index 0, which BindModels and EditAd read as no make
        /// chosen.
        /// </summary>
        private void BindMakes()
        {
            clsMake objMake = new clsMake();
            ddlMake.DataSource = objMake.MakeSelectAll();
            ddlMake.DataValueField = "intMake";
            ddlMake.DataTextField = "vcMake";
            ddlMake.DataBind();
            ListItem objItem = ddlMake.Items.FindByText("All Makes");
            ddlMake.Items.Remove(objItem);
            ddlMake.Items.Insert(0, "Select...");
            objMake.dbclose(); objMake = null;
        }
        /// <summary>
        /// Rebuilds ddlModel for the selected make and switches rqlMake to match. If a make is
        /// chosen and txtMake is empty, the validator requires ddlMake to move off "Select...". If
        /// no make is chosen, it requires typed text in txtMake instead. If a make is chosen and
        /// text is also typed, the validator keeps its last setting.
        /// </summary>
        private void BindModels()
        {
            // Clearing first keeps models from a previous make out of the list when the make
            // changes or BindModels runs twice.
            ddlModel.Items.Clear();
            if (ddlMake.SelectedIndex > 0)
            {
                clsModel objModel = new clsModel();
                objModel.IntMake = Convert.ToInt32(ddlMake.SelectedItem.Value);
                ddlModel.DataSource = objModel.ModelGet();
                ddlModel.DataValueField = "intModel";
                ddlModel.DataTextField = "vcModel";
                ddlModel.DataBind();
                objModel.dbclose(); objModel = null;
                if (this.txtMake.Text.Trim().Length == 0)
                {
                    this.rqlMake.ControlToValidate = "ddlMake";
                    this.rqlMake.InitialValue = "Select...";
                    this.rqlMake.ErrorMessage = "Select Make";
                }
            }
            else
            {
                this.rqlMake.ControlToValidate = "txtMake";
                this.rqlMake.InitialValue = "";
                this.rqlMake.ErrorMessage = "Enter Make";
            }

            // Added after binding in both branches, so "Select..." is always at index 0, even when
            // no make is chosen and the list is otherwise empty.
            ddlModel.Items.Insert(0, "Select...");
        }
        private void ddlMake_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindModels();
            // Runs after the postback that rebinds models and puts focus on the model list. The
            // script has to use ClientID because the rendered element id can differ from the
            // server id.
            this.Page.RegisterStartupScript("SetFocus", "<script>document.getElementById('" + ddlModel.ClientID + "').focus();</script>");
        }
        /// <summary>
        /// Loads the part types for the selected category into ddlPartType, or leaves only
        /// "Select..." when no category is chosen. Page_Load matches the stored vcPartName against
        /// this list by text, so it has to run after the category is selected.
        /// </summary>
        private void BindPartTypes()
        {
            ddlPartType.Items.Clear();
            if (ddlCategory.SelectedIndex > 0)
            {
                clsCategory objCategory = new clsCategory();
                objCategory.IntType = Convert.ToInt32(ddlCategory.SelectedItem.Value);
                ddlPartType.DataSource = objCategory.PresentPartTypeOfCategory();
                ddlPartType.DataValueField = "intPartTypeID";
                ddlPartType.DataTextField = "vcPartType";
                ddlPartType.DataBind();
                objCategory.dbclose(); objCategory = null;
            }
            ddlPartType.Items.Insert(0, "Select...");
        }
        private void ddlCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindPartTypes();
        }
        /// <summary>
        /// Both part ad types (2 and 4) use category set 2, and every other type uses set 1. For
        /// example, type 3 (vehicle wanted) binds the set-1 categories.
        /// </summary>
        private void BindCategories(int intType)
        {
            clsCategory objCategory = new clsCategory();
            if (intType == 2 || intType == 4)
                objCategory.IntType = 2;
            else
                objCategory.IntType = 1;

            ddlCategory.DataSource = objCategory.PresentCategories();
            ddlCategory.DataValueField = "intCategoryID";
            ddlCategory.DataTextField = "vcCategory";
            ddlCategory.DataBind();
            ddlCategory.Items.Insert(0, "Select...");
            objCategory.dbclose(); objCategory = null;
        }
        /// <summary>
        /// Adds one item per year, from the StartYear app setting up to next year inclusive. With
        /// StartYear 1990 and the clock in year Y, the list runs 1990 to Y+1. int.Parse throws if
        /// the setting is missing or not a number.
        /// </summary>
        private void BindYears()
        {
            DateTime yr;
            yr = System.DateTime.Now.AddYears(1);
            for (int i = int.Parse(System.Configuration.ConfigurationSettings.AppSettings["StartYear"]); i <= yr.Year; i++)
            {
                ddlYear.Items.Add(i.ToString());
            }
        }
        /// <summary>
        /// Turns plain text into HTML for storage. Each pair of spaces becomes one &amp;nbsp;. When
        /// allow is false, the characters &lt;, &gt; and " are entity-escaped. Every line,
        /// including the last, then gets &lt;br&gt; appended. For example, "Hi\r\nthere" becomes
        /// "Hi&lt;br&gt;there&lt;br&gt;". Page_Load undoes the &lt;br&gt;, &amp;nbsp; and
        /// &amp;quot; replacements when it fills txtDescription.
        /// </summary>
        public static string parsetext(string text, bool allow)
        {
            System.Text.StringBuilder outtext = new System.Text.StringBuilder(text);
            outtext.Replace("  ", "&nbsp;");
            if (allow == false)
            {
                outtext.Replace("<", "&lt;");
                outtext.Replace(">", "&gt;");
                outtext.Replace("\"", "&quot;");
            }
            System.IO.StringReader stringreader = new System.IO.StringReader(outtext.ToString());
            System.IO.StringWriter stringwriter = new System.IO.StringWriter();
            // Peek returns -1 at the end of the text, so the loop ends after the last line.
            // ReadLine accepts \r\n, \n or \r as the line break.
            while (stringreader.Peek() > -1)
            {
                string line = stringreader.ReadLine(); stringwriter.Write(line + "<br>");
            }
            return (stringwriter.GetStringBuilder().ToString());
        }
        /// <summary>
        /// Writes the form back to the ad with id aid, then redirects. When to is 1 it goes to the
        /// photo editor, passing aid, plan and member id; otherwise it goes to the ads list with
        /// type=update. If the update does not return 0, the page simply renders again with no
        /// message.
        /// </summary>
        private void EditAd(int to)
        {
            clsAdTitle clsAd = new clsAdTitle();
            clsAd.IntAdTitle = Convert.ToInt32(Request.QueryString["aid"].ToString());
            clsAd.BInventory = false;
            clsAd.VcStockNumber = "";
            // Fixed values written on every edit, whatever was stored before: not inventory, empty
            // stock number, auction flag set.
            clsAd.BAuction = true;
            clsAd.ExDate = Convert.ToDateTime(lblExDate.Text);
            //--New AD Table Assgnments starts
            clsAd.VcTitle = this.txtAdtitle.Text.Trim();

            // -1 marks "no price given". Page_Load treats a stored price whose text is -1.00 as
            // this mark and re-checks cbPrice.
            if (cbPrice.Checked == true)
                clsAd.MPrice = Convert.ToDecimal("-1");
            else
                clsAd.MPrice = Convert.ToDecimal(this.txtPrice.Text);

            // The typed make wins over the list whenever text is present or no list item is
            // chosen, and is then saved with IntMake 0. For example, choosing a listed make while
            // typing "Custom" saves IntMake 0 and VcMake "Custom". The model below follows the
            // same rule.
            clsAd.VcYear = this.ddlYear.SelectedItem.Value;

            //-- id user has selected model then entered into tblmodel else value will be entered typed text box
            if (this.ddlMake.SelectedIndex == 0 || this.txtMake.Text.Trim() != "")
            {
                clsAd.IntMake = 0;
                clsAd.VcMake = this.txtMake.Text.Trim();
            }
            else
            {
                clsAd.IntMake = Convert.ToInt32(ddlMake.SelectedValue);
                clsAd.VcMake = this.ddlMake.SelectedItem.Text;
            }

            if (this.ddlModel.SelectedIndex == 0 || this.txtModel.Text.Trim() != "")
            {
                clsAd.IntModel = 0;
                clsAd.VcModel = this.txtModel.Text.Trim();
            }
            else
            {
                clsAd.IntModel = Convert.ToInt32(ddlModel.SelectedValue);
                clsAd.VcModel = this.ddlModel.SelectedItem.Text;   // the model's name, as the make's above (Value is its id)
            }

            // No validator covers the model, so the check is done here. If neither a listed model
            // nor typed text is given, only the message is shown and nothing is saved.
            if (this.ddlModel.SelectedIndex == 0 && this.txtModel.Text.Trim().Length == 0)
            {
                this.lblMessage.Visible = true;
                this.lblMessage.Text = "Please Enter Model";
            }
            else
            {
                clsAd.IntCategoryID = Convert.ToInt32(ddlCategory.SelectedValue);
                clsAd.VcEngine = this.txtEngine.Text;
                clsAd.VcTransmission = this.txtTransmission.Text;
                clsAd.VcInteriorColor = this.txtInterior.Text;
                clsAd.VcExteriorColor = this.txtExterior.Text;
                clsAd.VcMileage = txtMileage.Text;
                if (this.ddlPartType.SelectedIndex > 0)
                    clsAd.VcPartName = this.ddlPartType.SelectedItem.Text;
                else
                    clsAd.VcPartName = "";
                // The description is stored HTML-escaped with <br> line breaks (allow false),
                // which is the form Page_Load decodes when editing again.
                clsAd.VcDescription = parsetext(this.txtDescription.Text, false);
                clsAd.VcCity = txtCity.Text;

                if (this.ddlState.SelectedIndex > 0)
                    clsAd.VcState = this.ddlState.SelectedItem.Text;
                else
                    clsAd.VcState = "";

                // Name and email are cleared on every save; this form has no fields for them.
                clsAd.VcName = "";
                clsAd.VcPhone = this.txtPhone.Text;
                clsAd.VcEmail = "";

                if (clsAd.AdTitleUpdateByAdId() == 0)
                {
                    if (to == 1)
                    {
                        // lblPlan and lblMid still hold the values Page_Load set on the first
                        // request, kept through view state across this postback.
                        Response.Redirect("members_edit_ads_photos.aspx?nav=ADM&aid=" + Request.QueryString["aid"].ToString() + "&plan=" + lblPlan.Text + "&mid=" + lblMid.Text);
                    }
                    else
                        Response.Redirect("ads_list.aspx?nav=ADM&type=update&mid=" + this.lblMid.Text);
                }
            }

        }
        #endregion

        #region  Page Load
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Added on every request so the attribute is always rendered; fnPriceChange is a
            // client-side function the page is expected to provide.
            this.txtPrice.Attributes.Add("onChange", "fnPriceChange()");
            if (!IsPostBack && Request.QueryString["aid"] != null)
            {
                // The year and make lists have to be filled before the stored values are selected
                // in them by FindByValue.
                BindYears();
                BindMakes();
                clsAdTitle clsAd = new clsAdTitle();
                clsAd.IntAdTitle = Convert.ToInt32(Request.QueryString["aid"].ToString());
                SqlDataReader myReader = clsAd.AdTitleSelectByAdId();
                while (myReader.Read())
                {
                    if (myReader["intAdType"] != null)
                    {
                        if (myReader["intMemberId"] != System.DBNull.Value)
                            this.lblMid.Text = myReader["intMemberId"].ToString();
                        //--new code to get country starts
                        clsBusinessCategory objBusinessCategory = new clsBusinessCategory();
                        // The owner's business details supply the country for the state list.
                        // StateGet runs once per row that has a country. With no rows, the list
                        // falls back to the value "233". The states must be bound before vcState
                        // is matched by text further down.
                        objBusinessCategory.IntMemberId = Convert.ToInt32(myReader["intMemberId"].ToString());
                        SqlDataReader rd = objBusinessCategory.GetMembersBuisnessDetails();
                        if (rd.HasRows)
                        {
                            while (rd.Read())
                            {
                                if (rd["intCountry"] != System.DBNull.Value)
                                    StateGet(rd["intCountry"].ToString());
                            }
                        }
                        else
                            StateGet("233");
                        rd.Close();
                        objBusinessCategory.dbclose();
                        objBusinessCategory = null;
                        //--new code to get country ends

                        if (myReader["vcTitle"] != System.DBNull.Value)
                            this.txtAdtitle.Text = (string)myReader["vcTitle"];
                        // A non-null price is either the -1 sentinel, which ticks cbPrice and
                        // leaves the box empty, or a real amount, which goes into both txtPrice
                        // and hidPrice.
                        if (myReader["mPrice"] != System.DBNull.Value)
                            if (myReader["mPrice"].ToString() == "-1.00")
                                this.cbPrice.Checked = true;
                            else
                            {
                                this.txtPrice.Text = myReader["mPrice"].ToString();
                                this.hidPrice.Value = myReader["mPrice"].ToString();
                            }
                        if (myReader["vcYear"] != System.DBNull.Value)
                            this.ddlYear.SelectedIndex = ddlYear.Items.IndexOf(ddlYear.Items.FindByValue(myReader["vcYear"].ToString()));

                        if (myReader["intMake"] != System.DBNull.Value)
                        {
                            // BindModels reads ddlMake.SelectedIndex, so the make has to be
                            // selected before models are loaded for it.
                            this.ddlMake.SelectedIndex = ddlMake.Items.IndexOf(ddlMake.Items.FindByValue(myReader["intMake"].ToString()));
                            BindModels();
                        }
                        if (myReader["intModel"] != System.DBNull.Value)
                        {
                            // Rebinds the models, then selects the stored model by value in the
                            // fresh list.
                            BindModels();
                            this.ddlModel.SelectedIndex = ddlModel.Items.IndexOf(ddlModel.Items.FindByValue(myReader["intModel"].ToString()));
                        }

                        if (myReader["intModel"] != System.DBNull.Value)
                            this.ddlCategory.SelectedIndex = ddlCategory.Items.IndexOf(ddlCategory.Items.FindByValue(myReader["intCategoryID"].ToString()));

                        if (myReader["intAdType"] != System.DBNull.Value)
                        {
                            // Categories depend on the ad type, so the stored category is selected
                            // only after this bind. BindPartTypes then loads that category's part
                            // types, ready for vcPartName to be matched in the type 2 and 4
                            // branches.
                            BindCategories(Convert.ToInt32(myReader["intAdType"].ToString()));
                            this.ddlCategory.SelectedIndex = ddlCategory.Items.IndexOf(ddlCategory.Items.FindByValue(myReader["intCategoryID"].ToString()));
                            BindPartTypes();
                        }
                        if (myReader["intAdType"].ToString() == "1")
                        {
                            //---vehicle for sale
                            this.lblInfo.Text = "Vehicle Information";
                            this.lblCategory.Text = "Vehicle Category";

                            this.pnlPartType.Visible = false;
                            this.pnlVehicle.Visible = true;
                            this.pnlVhlLocation.Visible = true;

                            this.lblLocation.Text = "Vehicle Location";
                            this.lblCInfo.Text = "Contact Information to Display";
                        }
                        else if (myReader["intAdType"].ToString() == "2")
                        {
                            //--part for sale
                            this.lblInfo.Text = "Part Information";
                            this.lblCategory.Text = "Part Category";

                            this.pnlPartType.Visible = true;


                            if (myReader["vcPartName"] != System.DBNull.Value)
                                this.ddlPartType.SelectedIndex = ddlPartType.Items.IndexOf(ddlPartType.Items.FindByText(myReader["vcPartName"].ToString()));

                            this.pnlVehicle.Visible = false;
                            this.pnlVhlLocation.Visible = true;
                            // For part ads, changing the category posts back, so
                            // ddlCategory_SelectedIndexChanged can reload the part types on the
                            // server.
                            this.ddlCategory.AutoPostBack = true;

                            this.lblLocation.Text = "Part Location";
                            this.lblCInfo.Text = "Contact Information to Display";
                        }
                        else if (myReader["intAdType"].ToString() == "3")
                        {
                            //---vehicle wanted
                            this.lblInfo.Text = "Vehicle Information";
                            this.lblCategory.Text = "Vehicle Category";

                            this.pnlPartType.Visible = false;
                            this.pnlVehicle.Visible = true;
                            this.pnlVhlLocation.Visible = false;

                            this.lblCInfo.Text = "Contact Information";
                        }
                        else if (myReader["intAdType"].ToString() == "4")
                        {
                            // Type 4 shows the part panel and hides both the vehicle and the
                            // location panels.
                            this.lblInfo.Text = "Part Information";
                            this.lblCategory.Text = "Part Category";

                            this.pnlVhlLocation.Visible = false;
                            this.pnlPartType.Visible = true;
                            this.pnlVehicle.Visible = false;
                            this.ddlCategory.AutoPostBack = true;
                            this.rqlCategory.ErrorMessage = "Part Category";

                            this.lblCInfo.Text = "Contact Information";

                            if (myReader["vcPartName"] != System.DBNull.Value)
                                this.ddlPartType.SelectedIndex = ddlPartType.Items.IndexOf(ddlPartType.Items.FindByText(myReader["vcPartName"].ToString()));
                        }

                        // Types 3 and 4 hide the price input and the call-for-price checkbox, and
                        // turn off both price validators so the form can pass without a price.
                        // lblPrice is shown instead.
                        if (myReader["intAdType"].ToString() == "3" || myReader["intAdType"].ToString() == "4")
                        {
                            this.txtPrice.Visible = false;
                            this.rqlPrice.Enabled = false;
                            this.cmpPrice.Enabled = false;
                            this.cbPrice.Visible = false;
                            this.lblCall.Visible = false;
                            this.lblPrice.Visible = true;
                        }

                        if (myReader["vcEngine"] != System.DBNull.Value)
                            this.txtEngine.Text = (string)myReader["vcEngine"];
                        if (myReader["vcTransmission"] != System.DBNull.Value)
                            this.txtTransmission.Text = (string)myReader["vcTransmission"];
                        if (myReader["vcInteriorColor"] != System.DBNull.Value)
                            this.txtInterior.Text = (string)myReader["vcInteriorColor"];
                        if (myReader["vcExteriorColor"] != System.DBNull.Value)
                            this.txtExterior.Text = (string)myReader["vcExteriorColor"];
                        if (myReader["vcMileage"] != System.DBNull.Value)
                            this.txtMileage.Text = (string)myReader["vcMileage"];
                        if (myReader["vcDescription"] != System.DBNull.Value)
                        {
                            // Reverses the parsetext encoding: <br> back to line breaks, &nbsp; to
                            // a space, &quot; to a quote. Trim drops the line break left by the
                            // final <br>, and doubled single quotes become one.
                            string vcDescription = myReader["vcDescription"].ToString().Replace("<br>", "\r\n").Replace("&nbsp;", " ").Replace("&quot;", "\"");
                            this.txtDescription.Text = vcDescription.ToString().Trim().Replace("''", "'");
                        }
                        if (myReader["vcCity"] != System.DBNull.Value)
                            this.txtCity.Text = (string)myReader["vcCity"];
                        // States are matched by name because EditAd stores the state's text, not
                        // its id.
                        if (myReader["vcState"] != System.DBNull.Value)
                            this.ddlState.SelectedIndex = ddlState.Items.IndexOf(ddlState.Items.FindByText(myReader["vcState"].ToString()));
                        if (myReader["vcPhone"] != System.DBNull.Value)
                            this.txtPhone.Text = (string)myReader["vcPhone"];

                        if (myReader["intAdPlan"] != System.DBNull.Value)
                            this.lblPlan.Text = myReader["intAdPlan"].ToString();

                        // The stored expiry text goes into lblExDate, where EditAd later parses it
                        // back into a date.
                        if (myReader["exDate"] != System.DBNull.Value)
                            this.lblExDate.Text = myReader["exDate"].ToString();

                    }
                }
                // Closes the reader before dbclose, since the reader came from clsAd.
                myReader.Close();
                clsAd.dbclose();
                clsAd = null;
            }
        }
        #endregion



        /// <summary>
        /// Saves through EditAd(1), which sends the member on to the photo editor. Nothing happens
        /// if any enabled validator fails.
        /// </summary>
        private void ibtnUploadPhotos_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (this.Page.IsValid == true)
                EditAd(1);
        }

        /// <summary>
        /// Saves through EditAd(0), which returns to the ads list. Like the photo button, it runs
        /// only when Page.IsValid is true.
        /// </summary>
        private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (this.Page.IsValid == true)
                EditAd(0);
        }
    }
}
