/*
 * Code-behind for a web form that lets a member edit one of their own classified ads, chosen by
 * the "aid" query string and owned by the member id in the "mid" cookie. On the first request it
 * fills the year, make and state lists, reads the ad, checks that it belongs to that member,
 * copies its fields into the controls and shows or hides panels by ad type 1 to 4. Postback
 * handlers cascade the lists: the make drives the models and the category drives the part types.
 * On submit it checks ownership again, gathers the fields, encodes the description with parsetext
 * and saves the update; a result of 0 moves on to the photos page. The expiry date is kept in view
 * state between load and submit, and the ad plan goes into session.
 */
namespace Classic
{
	using System;
    using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.IO;
	using System.Text;

	/// <summary>
	///		Summary description for dealers_edit_ads.
	/// </summary>
	public class dealers_edit_ads : System.Web.UI.Page
	{
        /// <summary>
        /// cbPrice is the checkbox that load and submit read for the -1 price marker; chkPrice only
        /// drives chkPrice_CheckedChanged, which enables or disables the price box and its
        /// validators.
        /// </summary>
        protected HtmlInputCheckBox cbPrice;
        protected CheckBox chkPrice;
        protected CompareValidator cmpPrice;
        protected DropDownList ddlCategory;
        protected DropDownList ddlMake;
        protected DropDownList ddlModel;
        protected DropDownList ddlPartType;
        protected DropDownList ddlState;
        protected DropDownList ddlYear;
        /// <summary>
        /// Written with the loaded price on first load; nothing in this class reads it back.
        /// </summary>
        protected HtmlInputHidden hidPrice;
        protected ImageButton ibtnSubmit;
        protected Label lblCall;
        protected Label lblCategory;
        protected Label lblCInfo;
        protected Label lblInfo;
        protected Label lblLocation;
        protected Label lblMessage;
        protected Label lblPartType;
        protected Label lblPrice;
        protected Panel pnlPartType;
        protected Panel pnlVehicle;
        protected Panel pnlVhlLocation;
        protected RequiredFieldValidator rqlAdtitle;
        protected RequiredFieldValidator rqlCategory;
        protected RequiredFieldValidator rqlCity;
        protected RequiredFieldValidator rqlDescription;
        protected RequiredFieldValidator rqlMake;
        protected RequiredFieldValidator rqlPartType;
        protected RequiredFieldValidator rqlPhone;
        protected RequiredFieldValidator rqlPrice;
        protected RequiredFieldValidator rqlState;
        protected TextBox txtAdtitle;
        protected TextBox txtCity;
        protected TextBox txtDescription;
        protected TextBox txtEngine;
        protected TextBox txtExterior;
        protected TextBox txtInterior;
        protected TextBox txtMake;
        protected TextBox txtMileage;
        protected TextBox txtModel;
        protected TextBox txtName;
        protected TextBox txtPhone;
        protected TextBox txtPrice;
        protected TextBox txtTransmission;
        protected ValidationSummary ValidationSummary;

        /// <summary>
        /// Fills the form only on the first request and only when "aid" is present; later postbacks
        /// keep control values from view state and go to the event handlers.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            //For Onchange event Txt as Auto Post Back to check for the
            //Price Enter Text box and make the necessary modifications
            //based on whether the Price is given or not
            txtPrice.Attributes.Add("onChange", "fnPriceChange()");


            if (!IsPostBack)
            {
                if (Request.QueryString["aid"] != null)//only when an ad id is given
                {
                    // The year, make and state lists must be bound before the ad is read, because
                    // the ad's values are selected by searching these lists.
                    BindYears();
                    BindMakes();
                    clsBusinessCategory clsBsncategory = new clsBusinessCategory();
                    // The member's business details supply the country whose states fill ddlState.
                    clsBsncategory.IntMemberId = Convert.ToInt32(Request.Cookies["mid"].Value.ToString());
                    SqlDataReader sqldBsn = clsBsncategory.GetMembersBuisnessDetails();
                    if (sqldBsn.HasRows == true)
                    {
                        // StateGet rebinds ddlState on every row with a country, so when there are
                        // several rows the last one decides the list.
                        while (sqldBsn.Read())
                        {
                            if (sqldBsn["intCountry"] != DBNull.Value) //state list
                                StateGet(sqldBsn["intCountry"].ToString());
                        }
                    }
                    else
                    {
                        StateGet("233"); // by default from USA - 233
                    }
                    sqldBsn.Close();
                    clsBsncategory.dbclose(); //Close all database connections
                    clsBsncategory = null;

                    clsAdTitle clsTitle = new clsAdTitle();   
                    // The same "aid" value is used again on submit and in the redirect to the
                    // photos page.
                    clsTitle.IntAdTitle=Convert.ToInt32(Request.QueryString["aid"].ToString());//assign AdTitle Id
                    SqlDataReader sqldRead = clsTitle.AdTitleSelectByAdId();//select the ad


                    while (sqldRead.Read())
                    {
                        // A row that belongs to another member redirects at once;
                        // Response.Redirect ends the response, so no further fields are copied.
                        if (sqldRead["intAdType"] != null && sqldRead["intMemberId"].ToString() == Request.Cookies["mid"].Value.ToString())
                        {
                            if (sqldRead["vcTitle"] != DBNull.Value)//Title
                                txtAdtitle.Text = (string)sqldRead["vcTitle"];

                            if (sqldRead["mPrice"] != DBNull.Value)//Price
                            {
                                // -1 is the marker that submit stores when cbPrice is checked;
                                // this text match works only when the value's string form is
                                // exactly "-1.00".
                                if (sqldRead["mPrice"].ToString() == "-1.00")
                                {
                                    cbPrice.Checked = true;
                                }
                                else
                                {
                                    txtPrice.Text = sqldRead["mPrice"].ToString();
                                    hidPrice.Value = sqldRead["mPrice"].ToString();
                                }
                            }
                            if (sqldRead["vcYear"] != DBNull.Value)//Year
                                ddlYear.SelectedIndex = ddlYear.Items.IndexOf(ddlYear.Items.FindByValue(sqldRead["vcYear"].ToString()));
                            if (sqldRead["intMake"] != DBNull.Value)//Make
                            {
                                ddlMake.SelectedIndex = ddlMake.Items.IndexOf(ddlMake.Items.FindByValue(sqldRead["intMake"].ToString()));
                                // The model list depends on the selected make, so it is rebuilt
                                // here after the make is selected.
                                BindModels();
                            }
                            if (sqldRead["intModel"] != DBNull.Value)//Model
                            {	
                                // BindModels clears and refills from the current make each time,
                                // so calling it again gives the same list; with no make selected
                                // only "Select..." remains, and the model lookup then finds
                                // nothing.
                                BindModels();
                                ddlModel.SelectedIndex = ddlModel.Items.IndexOf(ddlModel.Items.FindByValue(sqldRead["intModel"].ToString()));
                            }
                            if (sqldRead["intAdType"] != DBNull.Value)//Category
                            {
                                // Categories must be bound and selected before BindPartTypes,
                                // which reads the selected category.
                                BindCategories(Convert.ToInt32(sqldRead["intAdType"].ToString()));
                                ddlCategory.SelectedIndex = ddlCategory.Items.IndexOf(ddlCategory.Items.FindByValue(sqldRead["intCategoryID"].ToString()));
                                BindPartTypes();
                            }
                            // Types 1 and 3 show the vehicle panel, and 2 and 4 show the part
                            // panel; only the for-sale types 1 and 2 show the location panel.
                            if (sqldRead["intAdType"].ToString() == "1")//if AdType = Vehicle for sale
                            {
                                //vehicle info
                                lblInfo.Text = "Vehicle Information";
                                lblCategory.Text = "Vehicle Category";
                                pnlPartType.Visible = false;
                                pnlVehicle.Visible = true;
                                pnlVhlLocation.Visible = true;
                                lblLocation.Text = "Vehicle Location";
                                lblCInfo.Text = "Contact Information to Display";

                            }
                            else if (sqldRead["intAdType"].ToString() == "2")//if AdType = Part for sale
                            {
                                //part info
                                lblInfo.Text = "Part Information";
                                lblCategory.Text = "Part Category";
                                pnlPartType.Visible = true;
                                if (sqldRead["vcPartName"] != DBNull.Value)
                                {
                                    // Part types are matched by display text because the ad stores
                                    // the part name, not its id.
                                    ddlPartType.SelectedIndex = ddlPartType.Items.IndexOf(ddlPartType.Items.FindByText(sqldRead["vcPartName"].ToString()));
                                }
                                pnlVehicle.Visible = false;
                                pnlVhlLocation.Visible = true;
                                // Turning on postback for part ads lets a category change reach
                                // ddlCategory_SelectedIndexChanged and refresh the part types.
                                ddlCategory.AutoPostBack = true;
                                rqlCategory.ErrorMessage = "Part Category";
                                lblLocation.Text = "Part Location";
                                lblCInfo.Text = "Contact Information to Display";
                            }
                            else if (sqldRead["intAdType"].ToString() == "3")//if AdType = Vehicle Wanted
                            {
                                //vehicle info
                                lblInfo.Text = "Vehicle Information";
                                lblCategory.Text = "Vehicle Category";
                                pnlPartType.Visible = false;
                                pnlVehicle.Visible = true;
                                pnlVhlLocation.Visible = false;
                                lblCInfo.Text = "Contact Information";

                            }
                            else if (sqldRead["intAdType"].ToString() == "4")//if AdType = Part Wanted
                            {
                                //part info
                                lblInfo.Text = "Part Information";
                                lblCategory.Text = "Part Category";
                                pnlVhlLocation.Visible = false;
                                pnlPartType.Visible = true;
                                pnlVehicle.Visible = false;
                                ddlCategory.AutoPostBack = true;
                                rqlCategory.ErrorMessage = "Part Category";
                                lblCInfo.Text = "Contact Information";
                                if (sqldRead["vcPartName"] != DBNull.Value)
                                {
                                    ddlPartType.SelectedIndex = ddlPartType.Items.IndexOf(ddlPartType.Items.FindByText(sqldRead["vcPartName"].ToString()));
                                }
                            }
                            // Wanted ads (3 and 4) carry no asking price, so the price inputs are
                            // hidden and their validators turned off to keep them from blocking
                            // submit.
                            if (sqldRead["intAdType"].ToString() == "3" || sqldRead["intAdType"].ToString() == "4")//Vehicle Wanted - Part Wanted
                            {
                                txtPrice.Visible = false;
                                rqlPrice.Enabled = false;
                                cmpPrice.Enabled = false;
                                cbPrice.Visible = false;
                                lblCall.Visible = false;
                                lblPrice.Visible = true;
                            }
                            if (sqldRead["vcEngine"] != DBNull.Value)//Engine
                                txtEngine.Text = (string)sqldRead["vcEngine"];

                            if (sqldRead["vcTransmission"] != DBNull.Value)//Transmission
                                txtTransmission.Text = (string)sqldRead["vcTransmission"];

                            if (sqldRead["vcInteriorColor"] != DBNull.Value)//Interior
                                txtInterior.Text = (string)sqldRead["vcInteriorColor"];

                            if (sqldRead["vcExteriorColor"] != DBNull.Value)//Exterior
                                txtExterior.Text = (string)sqldRead["vcExteriorColor"];

                            if (sqldRead["vcMileage"] != DBNull.Value)//Mileage
                                txtMileage.Text = (string)sqldRead["vcMileage"];

                            if (sqldRead["vcDescription"] != DBNull.Value)//Description
                            {
                                // Undoes parsetext for editing: "<br>" becomes a line break,
                                // "&nbsp;" a space and "&quot;" a double quote; for example
                                // "Hi&nbsp;there<br>" becomes "Hi there" once trimmed.
                                String desc = sqldRead["vcDescription"].ToString().Replace("<br>", "\r\n").Replace("&nbsp;", " ")
                                    .Replace("&quot;",char.ConvertFromUtf32(34));
                                // Doubled apostrophes in the stored text are collapsed to one.
                                txtDescription.Text = desc.ToString().Trim().Replace("''","'");
                            }
                            if (sqldRead["vcCity"] != DBNull.Value)//City
                                txtCity.Text = (string)sqldRead["vcCity"];

                            if (sqldRead["vcState"] != DBNull.Value)//State
                                ddlState.SelectedIndex = ddlState.Items.IndexOf(ddlState.Items.FindByText(sqldRead["vcState"].ToString()));

                            if (sqldRead["vcPhone"] != DBNull.Value)//Phone
                                txtPhone.Text = (string)sqldRead["vcPhone"];

                            if (sqldRead["intAdPlan"] != DBNull.Value)//Ad Plan
                                Session["adplan"] = sqldRead["intAdPlan"].ToString();

                            // Kept in view state so that submit can write the same expiry date
                            // back; submit reads it without a null check.
                            if (sqldRead["exDate"] != DBNull.Value)//Expire Date
                                ViewState["exDate"] = sqldRead["exDate"].ToString();

                        }
                        else
                        {
                            Response.Redirect("thankyou.aspx?type=ua");
                        }

                    }
                    // The reader and the class's connections are closed whether or not any row
                    // matched.
                    sqldRead.Close();
                    clsTitle.dbclose();
                    clsTitle = null;
                }//if(ad id given)
            }//Page Post Back
        }//Page Load

        /// <summary>
        /// Part ad types 2 and 4 load category type 2 and every other type loads type 1;
        /// "Select..." at index 0 means that SelectedIndex &gt; 0 marks a real choice.
        /// </summary>
        private void BindCategories(int intType)
        {
            //Bind respective categories for the Dropdowns//

            clsCategory clsCat = new clsCategory(); //create a Category object

            if (intType == 2 || intType == 4)
                clsCat.IntType = 2;
            else
                clsCat.IntType = 1;



            ddlCategory.DataSource = clsCat.PresentCategories();
            ddlCategory.DataValueField = "intCategoryID";
            ddlCategory.DataTextField = "vcCategory";
            ddlCategory.DataBind();
            ddlCategory.Items.Insert(0, "Select...");

            clsCat.dbclose(); //Close all database connections
            clsCat = null;
        }

        /// <summary>
        /// Loads every make, drops the "All Makes" entry, which has no place on a single ad, and
        /// puts the placeholder first.
        /// </summary>
        private void BindMakes()
        {
            //Bind makes for the Dropdown//

            clsMake clsMk = new clsMake(); //create a Make object


            ddlMake.DataSource = clsMk.MakeSelectAll();
            ddlMake.DataValueField = "intMake";
            ddlMake.DataTextField = "vcMake";
            ddlMake.DataBind();

            ListItem liAll = ddlMake.Items.FindByText("All Makes");
            ddlMake.Items.Remove(liAll);

            ddlMake.Items.Insert(0, "Select...");


            clsMk.dbclose(); //Close all database connections
            clsMk = null;
        }

        /// <summary>
        /// Rebinds the models for the selected make and retargets rqlMake: with a make chosen and
        /// no typed make, the dropdown must not stay on "Select..."; with no make chosen, the
        /// free-text make box is required instead.
        /// </summary>
        private void BindModels()
        {
            //Bind Models for the Dropdown//

            ddlModel.Items.Clear();

            if (ddlMake.SelectedIndex > 0)
            {

                clsModel clsMk = new clsModel(); //create a Model object
                clsMk.IntMake = Convert.ToInt32(ddlMake.SelectedItem.Value); //Assign intMake

                ddlModel.DataSource = clsMk.ModelGet(); //Call the method for presenting the Models of the Make
                ddlModel.DataValueField = "intModel";
                ddlModel.DataTextField = "vcModel";
                ddlModel.DataBind();
                clsMk.dbclose(); //Close all database connections
                clsMk = null;

                // When a typed make is present the validator's target is left as it was, because
                // submit gives the typed make priority.
                if (txtMake.Text.Trim().Length == 0)
                {
                    rqlMake.ControlToValidate = "ddlMake";
                    rqlMake.InitialValue = "Select...";
                    rqlMake.ErrorMessage = "Select Make";
                }
            }
            else
            {
                rqlMake.ControlToValidate = "txtMake";
                rqlMake.InitialValue = "";
                rqlMake.ErrorMessage = "Enter Make";
            }


            // The placeholder is added on both paths, so the list always holds at least
            // "Select...".
            ddlModel.Items.Insert(0, "Select...");
        }

        /// <summary>
        /// The selected category id is passed through IntType to fetch that category's part types;
        /// with no category chosen the list holds only "Select...".
        /// </summary>
        private void BindPartTypes()
        {
            //Bind PartTypes for the Dropdown//

            ddlPartType.Items.Clear();

            if (ddlCategory.SelectedIndex > 0)
            {
                clsCategory clsPType = new clsCategory(); //create a Category object

                clsPType.IntType = Convert.ToInt32(ddlCategory.SelectedItem.Value);

                ddlPartType.DataSource = clsPType.PresentPartTypeOfCategory();
                ddlPartType.DataValueField = "intPartTypeID";
                ddlPartType.DataTextField = "vcPartType";
                ddlPartType.DataBind();

                clsPType.dbclose(); //Close all database connections
                clsPType = null;
            }


            ddlPartType.Items.Insert(0, "Select...");

        }



        /// <summary>
        /// Lists years from the "StartYear" app setting through next year inclusive; a start year S
        /// with current year Y gives Y−S+2 items. int.Parse throws if the setting is not a whole
        /// number.
        /// </summary>
        private void BindYears()
        {
            //Bind Years for the Dropdown//
            DateTime dtNow = DateTime.Now.AddYears(1);

            string strAddedVal = System.Configuration.ConfigurationSettings.AppSettings["StartYear"].ToString();

            for (int k = int.Parse(strAddedVal); k <= dtNow.Year; k++)
            {
                ddlYear.Items.Add(k.ToString());
            }
        }

        /// <summary>
        /// Checked disables the price box and both price validators, so an empty price passes
        /// validation; unchecking restores them.
        /// </summary>
        private void chkPrice_CheckedChanged(object sender, System.EventArgs e)
        {
            if (chkPrice.Checked == true)
            {
                txtPrice.Enabled = false;
                rqlPrice.Enabled = false;
                cmpPrice.Enabled = false;
            }
            else
            {
                txtPrice.Enabled = true;
                rqlPrice.Enabled = true;
                cmpPrice.Enabled = true;
            }
        }
        private void ddlCategory_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindPartTypes();

        }

        /// <summary>
        /// After the postback rebuilds the models, a startup script focuses the model list in the
        /// browser.
        /// </summary>
        private void ddlMake_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindModels();
            this.RegisterStartupScript("SetFocus",
                "<script>" +
                "document.getElementById('" + ddlModel.ClientID + "').focus();" +
                "</script>");
        }

        /// <summary>
        /// Runs only when every validator has passed; the update writes back each editable field
        /// and fixed values for inventory, stock number, auction, name and email.
        /// </summary>
        private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (Page.IsValid == true)
            {
                clsAdTitle clsTitle = new clsAdTitle();

                clsTitle.IntAdTitle = Convert.ToInt32(Request.QueryString["aid"].ToString());
                // Ownership is checked again against the database, so a posted "aid" that names
                // another member's ad is redirected and not saved.
                if (!IsAdOfMember(clsTitle.IntAdTitle))
                {
                    clsTitle.dbclose();
                    clsTitle = null;
                    Response.Redirect("thankyou.aspx?type=ua");
                    return;
                }
                clsTitle.BInventory = false;

                clsTitle.VcStockNumber = "";
                clsTitle.BAuction=true;

                clsTitle.ExDate = Convert.ToDateTime(ViewState["exDate"].ToString());

                clsTitle.VcTitle = txtAdtitle.Text.Trim();

                // A checked cbPrice stores the -1 marker that Page_Load turns back into a checked
                // box; otherwise the typed price is parsed as a decimal.
                if (cbPrice.Checked == true)
                    clsTitle.MPrice = Convert.ToDecimal("-1");
                else
                    clsTitle.MPrice = Convert.ToDecimal(txtPrice.Text);

                clsTitle.VcYear = ddlYear.SelectedItem.Value;


                // Typed text wins over the dropdown: with ddlMake at index 3 and "Foo" typed,
                // IntMake is 0 and VcMake is "Foo"; only with an empty text box and a real
                // selection are the list id and name used.
                if (ddlMake.SelectedIndex == 0 || txtMake.Text.Trim() != "")
                {
                    clsTitle.IntMake = 0;
                    clsTitle.VcMake = "";
                    clsTitle.VcMake = txtMake.Text.Trim();
                }
                else
                {
                    clsTitle.IntMake = Convert.ToInt32(ddlMake.SelectedValue);
                    clsTitle.VcMake = "";
                    clsTitle.VcMake = ddlMake.SelectedItem.Text;
                }

                // The model follows the same rule as the make, with typed text taking priority
                // over the dropdown.
                if (ddlModel.SelectedIndex == 0 || txtModel.Text.Trim() != "")
                {
                    clsTitle.IntModel = 0;
                    clsTitle.VcModel = txtModel.Text.Trim();
                }
                else
                {
                    clsTitle.IntModel = Convert.ToInt32(ddlModel.SelectedValue);
                    clsTitle.VcModel = ddlModel.SelectedItem.Text;
                }

                // No validator covers the model, so this check stops the save and shows a message
                // when neither a list model nor a typed model is given.
                if(ddlModel.SelectedIndex == 0 && txtModel.Text.Trim().Length == 0)
                {
                    lblMessage.Visible = true;
                    lblMessage.Text="Please Enter Model";
                    return;
                }

                // Throws if ddlCategory is still on "Select...", because that item has no numeric
                // value.
                clsTitle.IntCategoryID = Convert.ToInt32(ddlCategory.SelectedValue);

                clsTitle.VcEngine = txtEngine.Text;
                clsTitle.VcTransmission = txtTransmission.Text;
                clsTitle.VcInteriorColor = txtInterior.Text;
                clsTitle.VcExteriorColor = txtExterior.Text;
                clsTitle.VcMileage = txtMileage.Text;

                if (ddlPartType.SelectedIndex > 0)
                    clsTitle.VcPartName = ddlPartType.SelectedItem.Text;
                else
                    clsTitle.VcPartName = "";

                // Encoding with allow false turns angle brackets and quotes into entities and line
                // breaks into "<br>", the form that Page_Load decodes.
                clsTitle.VcDescription = parsetext(txtDescription.Text,false);


                clsTitle.VcCity = txtCity.Text;
                if (ddlState.SelectedIndex > 0)
                    clsTitle.VcState = ddlState.SelectedItem.Text;
                else
                    clsTitle.VcState = "";

                clsTitle.VcName = "";
                clsTitle.VcPhone = txtPhone.Text;
                clsTitle.VcEmail = "";

                // A result of 0 moves on to photo editing for the same ad; any other result leaves
                // the user on this page with no message.
                int returnResult = clsTitle.AdTitleUpdateByAdId();
                if (returnResult == 0)
                {
                    Response.Redirect("dealers_edit_ads_photos.aspx?adid=" + Request.QueryString["aid"].ToString());

                }


            }//if validate
        }//ibtnSubmit_Click

        /// <summary>
        /// Returns true only when the "mid" cookie exists, at least one row is found for the ad,
        /// and every row's member id matches the cookie.
        /// </summary>
        private bool IsAdOfMember(int intAdId)
        {
            HttpCookie ckMember = Request.Cookies["mid"];
            if (ckMember == null || ckMember.Value == null)
                return false;

            bool blnFound = false;
            bool blnOwner = true;
            clsAdTitle clsOwner = new clsAdTitle();
            clsOwner.IntAdTitle = intAdId;
            SqlDataReader sqldOwner = clsOwner.AdTitleSelectByAdId();
            while (sqldOwner.Read())
            {
                blnFound = true;
                if (sqldOwner["intMemberId"].ToString() != ckMember.Value.ToString())
                    blnOwner = false;
            }
            sqldOwner.Close();
            clsOwner.dbclose();
            clsOwner = null;
            return blnFound && blnOwner;
        }

		/// <summary>
		/// Turns plain text into HTML: each pair of spaces becomes one "&amp;nbsp;", and when allow
		/// is false "&lt;", "&gt;" and double quotes become entities. Every line, the last one
		/// included, then ends with "&lt;br&gt;", so "a  b\r\nc" becomes
		/// "a&amp;nbsp;b&lt;br&gt;c&lt;br&gt;".
		/// </summary>
		public static string parsetext( string text,bool allow)
		{
			StringBuilder sb =new StringBuilder(text);
			sb.Replace("  ","&nbsp;");
			if (!allow)
			{
				sb.Replace("<","&lt;");
				sb.Replace(">","&gt;");  
				sb.Replace("\"","&quot;");  
			}
			StringReader sr=new StringReader(sb.ToString());
			StringWriter sw = new StringWriter();
			// Peek returns -1 only at the end of the text, so ReadLine drops each line ending and
			// "<br>" takes its place.
			while(sr.Peek() > -1)
			{
				sw.Write(sr.ReadLine()+"<br>");
			}
 
			return sw.GetStringBuilder().ToString();
		}

        #region Web Form Designer generated code
        /// <summary>
        /// The event handlers, Page_Load included, must be attached before base.OnInit continues
        /// the page lifecycle, or the Load event and control events would not reach them.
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
		/// Method for renders the states
		/// </summary>
		public void StateGet(string intCountry)
		{
			// The country value passed in is handed to the lookup through VcCountryname, and the
			// states it returns are bound as name text with id values.
			clsGeneral clsState = new clsGeneral();
			clsState.VcCountryname = intCountry;
			ddlState.DataSource = clsState.StateGet();
			ddlState.DataTextField = "vcStateName";
			ddlState.DataValueField = "intStateID";
			ddlState.DataBind();
			// The placeholder is inserted after binding and selected, so the state stays
			// "Select..." unless Page_Load finds the ad's state.
			ddlState.Items.Insert(0,"Select...");
			ddlState.SelectedIndex=0;
			clsState.dbclose();
			clsState=null;
			
		}

        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ddlMake.SelectedIndexChanged += new System.EventHandler(this.ddlMake_SelectedIndexChanged);
            this.ddlCategory.SelectedIndexChanged += new System.EventHandler(this.ddlCategory_SelectedIndexChanged);
            this.chkPrice.CheckedChanged += new System.EventHandler(this.chkPrice_CheckedChanged);
            this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
