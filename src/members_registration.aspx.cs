/*
 * Runs a member sign-up page: the first request fills the country and state lists, and a valid
 * submit inserts the member through clsMember, then either emails the entered details and logs in
 * or redirects, or hands off to a second registration page. The selected country decides which
 * state input is active: StateGet turns on the state drop-down and its required validator, while
 * other countries get the free-text box. MemberInsert checks txtState.Visible to choose which
 * state value to store, so it relies on that switch having run for the current country. Results
 * come back as clsMember's return code and IntSuccess value, and messages are shown in lblMessage.
 */
namespace Classic
{
    using System;
    using System.Configuration;
    using System.Data.SqlTypes;
    using System.Web;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class members_registration : Page
    {
        protected HtmlInputCheckBox chk1;
        protected CompareValidator cmpRpassword;
        protected DropDownList ddlCountry;
        protected DropDownList ddlState;
        protected ImageButton ibtnSubmit;
        protected Label lblMessage;
        protected RegularExpressionValidator regEmail;
        protected RegularExpressionValidator regPassword;
        protected RegularExpressionValidator regZip;
        protected RequiredFieldValidator rqlCity;
        protected RequiredFieldValidator rqlCountry;
        protected RequiredFieldValidator rqlEmail;
        protected RequiredFieldValidator rqlFName;
        protected RequiredFieldValidator rqlLName;
        protected RequiredFieldValidator rqlPassword;
        protected RequiredFieldValidator rqlRPassword;
        protected RequiredFieldValidator rqlSAddress1;
        protected RequiredFieldValidator rqlState;
        protected RequiredFieldValidator rqlStatetxt;
        protected RequiredFieldValidator rqlUsername;
        protected RequiredFieldValidator rqlZip;
        /// <summary>
        /// Star marker that StateGet sets to display inline and that is hidden for countries
        /// without the drop-down.
        /// </summary>
        protected HtmlGenericControl spStar;
        protected TextBox txtCity;
        protected TextBox txtEmail;
        protected TextBox txtFName;
        protected TextBox txtLName;
        protected TextBox txtPassword;
        protected TextBox txtRPassword;
        protected TextBox txtSAddress1;
        protected TextBox txtSAddress2;
        protected TextBox txtState;
        protected TextBox txtUsername;
        protected TextBox txtZip;
        protected ValidationSummary ValidationSummary;
        protected CustomValidator vldPrivacyCheck;

        /// <summary>
        /// Loads every country from clsGeneral.CountrySelectAll, using intCountry as the item value
        /// and CName as the text, puts a "Select..." placeholder at index 0, preselects a fixed
        /// position and closes the data connection.
        /// </summary>
        private void BindCountries()
        {
            clsGeneral general = new clsGeneral();
            this.ddlCountry.DataSource = general.CountrySelectAll();
            this.ddlCountry.DataValueField = "intCountry";
            this.ddlCountry.DataTextField = "CName";
            this.ddlCountry.DataBind();
            this.ddlCountry.Items.Insert(0, "Select...");
            // Because the placeholder sits at index 0, index 233 is the row that was bound at
            // position 232.
            this.ddlCountry.SelectedIndex = 233;
            general.dbclose();
            general = null;
        }

        /// <summary>
        /// Compares the item value (intCountry), not the list index, so only values "233" and "43"
        /// get the state drop-down. For any other country the text box is shown with its required
        /// validator off, and the star and rqlState are disabled, so entering a state is optional.
        /// </summary>
        private void ddlCountry_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((this.ddlCountry.SelectedItem.Value == "233") || (this.ddlCountry.SelectedItem.Value == "43"))
            {
                this.StateGet();
            }
            else
            {
                this.txtState.Visible = true;
                this.rqlStatetxt.Enabled = false;
                this.spStar.Style.Add("display", "none");
                this.ddlState.Visible = false;
                this.rqlState.Enabled = false;
            }
        }

        /// <summary>
        /// This handler always passes go = 0, so submitting from this page takes the welcome-mail
        /// branch of MemberInsert.
        /// </summary>
        private void ibtnSubmit_Click(object sender, ImageClickEventArgs e)
        {
            this.MemberInsert(0);
        }

        /// <summary>
        /// Called from OnInit before base.OnInit, so the Load handler is attached before the Load
        /// event fires.
        /// </summary>
        private void InitializeComponent()
        {
            this.ddlCountry.SelectedIndexChanged += new EventHandler(this.ddlCountry_SelectedIndexChanged);
            this.ibtnSubmit.Click += new ImageClickEventHandler(this.ibtnSubmit_Click);
            base.Load += new EventHandler(this.Page_Load);
        }

        /// <summary>
        /// Does nothing unless every validator passed. go picks the follow-up after a successful
        /// insert: 0 emails the details and then logs in or shows the thank-you page; any other
        /// value saves the credentials in session and moves to page two.
        /// </summary>
        private void MemberInsert(int go)
        {
            if (this.Page.IsValid)
            {
                string str2;
                clsMember member = new clsMember();
                member.IntMemberIdUpdate = 0;
                member.VcUsername = this.txtUsername.Text;
                member.VcPassword = this.txtPassword.Text;
                member.VcFirstName = this.txtFName.Text;
                member.VcLastName = this.txtLName.Text;
                member.VcEmail = this.txtEmail.Text;
                member.VcStreet1 = this.txtSAddress1.Text;
                member.VcStreet2 = this.txtSAddress2.Text;
                member.VcCity = this.txtCity.Text;
                // The placeholder item's value is its own text "Select...", which Convert.ToInt32
                // cannot parse.
                member.IntCountry = Convert.ToInt32(this.ddlCountry.SelectedItem.Value);
                // Matches the state input that is currently shown. From the drop-down the item
                // text (the state name) is stored, not its intStateID value.
                if (this.txtState.Visible)
                {
                    member.VcState = this.txtState.Text;
                }
                else
                {
                    member.VcState = this.ddlState.SelectedItem.Text;
                }
                member.VcZip = this.txtZip.Text;
                member.CUserType = ConfigurationSettings.AppSettings["mUsertype"].ToString().Trim();
                member.IntPlantype = 0;
                int num = member.MemberInsert();
                // Saves the new id in session before the result is checked, because the block
                // below reads it back from there.
                this.Session["regMid"] = member.IntMemberId;
                // num 0 means the call completed, and IntSuccess then tells the case: 1 created, 2
                // username taken, 3 email taken. Any other IntSuccess leaves no message. A nonzero
                // num shows VcErrorMsg.
                if (num == 0)
                {
                    if (member.IntSuccess == 1)
                    {
                        // A separate clsMember instance gets the new id from session and IntStatus
                        // 2, runs MemberDelete and is closed at once.
                        clsMember member2 = new clsMember();
                        member2.IntMemberId = Convert.ToInt32(this.Session["regMid"].ToString());
                        member2.IntStatus = 2;
                        int num2 = member2.MemberDelete();
                        member2.dbclose();
                        member2 = null;
                        if (go == 0)
                        {
                            clsGeneral general = new clsGeneral();
                            string str = "";
                            // Builds the HTML mail body by concatenating each field as entered, in
                            // form order.
                            str = str + "<html><head><title>www.vintagemotorhub.example</title></head><body><br>Member registration details are as follows:<br><br><b>User Name:</b> " + this.txtUsername.Text.ToString() + "<br><b>Password:</b> " + this.txtPassword.Text.ToString() + "<br><b>Retype Password:</b> " + this.txtRPassword.Text.ToString() + "<br><br><b>First Name:</b> " + this.txtFName.Text.ToString() + "<br><b>Last Name:</b> " + this.txtLName.Text.ToString() + "<br><b>Email Address:</b> " + this.txtEmail.Text.ToString() + "<br><b>Street Address:</b> " + this.txtSAddress1.Text.ToString() + "<br><b>Street Address Line 2:</b> " + this.txtSAddress2.Text.ToString() + "<br><b>City:</b> " + this.txtCity.Text.ToString() + "<br><b>Country:</b> " + this.ddlCountry.SelectedItem.Text.ToString();
                            // Uses the same visibility rule as the stored VcState, so the mail
                            // shows the state value that was saved.
                            if (this.txtState.Visible)
                            {
                                str2 = str;
                                str = str2 + "<br><b>State:</b> " + this.txtState.Text.ToString();
                            }
                            else
                            {
                                str2 = str;
                                str = str2 + "<br><b>State:</b> " + this.ddlState.SelectedItem.Text.ToString();
                            }
                            str = str + "<br><b>Zip Code:</b> " + this.txtZip.Text.ToString() + "<br><br>Thank you.</body></html>";
                            // The sender address comes from the WelcomeEmail app setting, and the
                            // recipient is the address just registered.
                            general.SendMail(ConfigurationSettings.AppSettings["WelcomeEmail"], this.txtEmail.Text, "Welcome to the Vintage Motor Hub Community", str);
                            general = null;
                            // A PgName value in session marks a page to return to, which leads to
                            // an immediate login and redirect. Without it the user goes to the
                            // thank-you page.
                            if (this.Session["PgName"] != null)
                            {
                                member.VcUsername = this.txtUsername.Text.Trim();
                                member.VcPassword = this.txtPassword.Text.Trim();
                                member.VcIP = this.Request.ServerVariables["REMOTE_ADDR"];
                                member.VcSession = this.Session.SessionID.ToString();
                                // Logs in with the trimmed credentials, the client IP and the
                                // session id, and reuses num for this call's result code.
                                num = member.MemberLogin();
                                string str4 = "";
                                if (num == 0)
                                {
                                    if (member.IntSuccess == 1)
                                    {
                                        // Stores the member id, user type, username and plan type
                                        // in response cookies before the forms-auth cookie is
                                        // issued.
                                        this.Response.Cookies["mid"].Value = member.IntMemberId.ToString();
                                        this.Response.Cookies["cUserType"].Value = member.CUserType.Trim();
                                        this.Response.Cookies["Username"].Value = this.txtUsername.Text.Trim();
                                        this.Response.Cookies["intPlanType"].Value = Convert.ToString(member.IntPlantype);
                                        FormsAuthentication.RedirectFromLoginPage(this.txtUsername.Text, false);
                                        // "ref" is mapped by user type, for example "dealer" gives
                                        // dealers_referral_layout.aspx. A type other than member
                                        // or dealer leaves str4 empty. Any other PgName value is
                                        // used directly as the target page.
                                        if (this.Session["PgName"].ToString() == "ref")
                                        {
                                            if (member.CUserType.Trim() == "member")
                                            {
                                                str4 = "members_referral_layout.aspx";
                                            }
                                            if (member.CUserType.Trim() == "dealer")
                                            {
                                                str4 = "dealers_referral_layout.aspx";
                                            }
                                        }
                                        else
                                        {
                                            str4 = this.Session["PgName"].ToString();
                                        }
                                        // Clears PgName before leaving, so a later registration in
                                        // this session does not reuse the same target.
                                        this.Session["PgName"] = null;
                                        this.Response.Redirect(str4);
                                    }
                                    else
                                    {
                                        // Shown only when the login call completed but IntSuccess
                                        // was not 1. A nonzero login code shows nothing.
                                        this.lblMessage.Text = "Invalid Username and Password";
                                    }
                                }
                            }
                            else
                            {
                                this.Response.Redirect("thankyou.aspx?type=MR");
                            }
                        }
                        else
                        {
                            // Page two reads these session keys to continue the registration
                            // without asking for the credentials again.
                            this.Session["regType"] = "member";
                            this.Session["UName"] = this.txtUsername.Text.Trim();
                            this.Session["UPwd"] = this.txtPassword.Text.Trim();
                            this.Response.Redirect("members_registration_page2.aspx");
                        }
                    }
                    else if (member.IntSuccess == 2)
                    {
                        this.lblMessage.Text = "User Name already exists";
                    }
                    else if (member.IntSuccess == 3)
                    {
                        this.lblMessage.Text = "Email already exists";
                    }
                }
                else
                {
                    this.lblMessage.Text = member.VcErrorMsg;
                }
                // Runs for the outcomes that stay on this page. Response.Redirect(string) ends the
                // request before this point.
                member.dbclose();
                member = null;
            }
        }

        /// <summary>
        /// Wires the control events first so the handlers are in place before base initialization
        /// and the page events that follow.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// On the first request it clears the privacy checkbox and binds countries before states,
        /// because StateGet reads the preselected country. On a postback it copies the posted
        /// password text into each box's value attribute so the entries show again when the page
        /// re-renders, for example after a failed check.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                this.chk1.Checked = false;
                this.BindCountries();
                this.StateGet();
            }
            else
            {
                this.txtPassword.Attributes.Add("value", this.txtPassword.Text);
                this.txtRPassword.Attributes.Add("value", this.txtRPassword.Text);
            }
        }

        /// <summary>
        /// Switches to drop-down mode by hiding the text box, disabling its validator, showing the
        /// list with rqlState enabled and showing the star. It then loads the states for the
        /// selected country's value, passed in as VcCountryname, binding the name as text and
        /// intStateID as value, with a selected "Select..." placeholder at index 0.
        /// </summary>
        private void StateGet()
        {
            this.txtState.Visible = false;
            this.rqlStatetxt.Enabled = false;
            this.ddlState.Visible = true;
            this.rqlState.Enabled = true;
            this.spStar.Style.Add("display", "inline");
            clsGeneral general = new clsGeneral();
            general.VcCountryname = this.ddlCountry.SelectedItem.Value;
            this.ddlState.DataSource = general.StateGet();
            this.ddlState.DataTextField = "vcStateName";
            this.ddlState.DataValueField = "intStateID";
            this.ddlState.DataBind();
            this.ddlState.Items.Insert(0, "Select...");
            this.ddlState.SelectedIndex = 0;
            general.dbclose();
            general = null;
        }
    }
}
