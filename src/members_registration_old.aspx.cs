/*
 * Registers a new member from a web form whose two continue buttons choose what happens after
 * saving. The first load binds the country list, preselects an entry and loads its states. A
 * country change toggles between a state list and a free-text state box, and MemberInsert stores
 * the state from whichever one is visible. ibtnYesContinue passes 1, which saves the credentials
 * in the session and moves on to members_registration_page2.aspx. ibtnNoContinue passes 0, which
 * either logs the member in and redirects to Session["PgName"] or redirects to the thank-you page.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Classic {
    public class members_registration_old : System.Web.UI.Page {

        protected System.Web.UI.HtmlControls.HtmlInputCheckBox chk1;
        protected System.Web.UI.WebControls.CompareValidator cmpRpassword;
        /// <summary>
        /// Country list; its bound values drive both the state lookup and the choice between
        /// ddlState and txtState.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ddlCountry;
        protected System.Web.UI.WebControls.DropDownList ddlState;
        /// <summary>
        /// Finishes registration on this page (go = 0).
        /// </summary>
        protected System.Web.UI.WebControls.ImageButton ibtnNoContinue;
        protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
        /// <summary>
        /// Continues to the second registration page (go = 1).
        /// </summary>
        protected System.Web.UI.WebControls.ImageButton ibtnYesContinue;
        protected System.Web.UI.WebControls.Label lblMessage;
        protected System.Web.UI.WebControls.RegularExpressionValidator regEmail;
        protected System.Web.UI.WebControls.RegularExpressionValidator regPassword;
        protected System.Web.UI.WebControls.RegularExpressionValidator regZip;
        protected System.Web.UI.WebControls.RequiredFieldValidator rqlCity;
        protected System.Web.UI.WebControls.RequiredFieldValidator rqlCountry;
        protected System.Web.UI.WebControls.RequiredFieldValidator rqlEmail;
        protected System.Web.UI.WebControls.RequiredFieldValidator rqlFName;
        protected System.Web.UI.WebControls.RequiredFieldValidator rqlLName;
        protected System.Web.UI.WebControls.RequiredFieldValidator rqlPassword;
        protected System.Web.UI.WebControls.RequiredFieldValidator rqlRPassword;
        protected System.Web.UI.WebControls.RequiredFieldValidator rqlSAddress1;
        protected System.Web.UI.WebControls.RequiredFieldValidator rqlState;
        protected System.Web.UI.WebControls.RequiredFieldValidator rqlStatetxt;
        protected System.Web.UI.WebControls.RequiredFieldValidator rqlUsername;
        protected System.Web.UI.WebControls.RequiredFieldValidator rqlZip;
        /// <summary>
        /// Marker beside ddlState, toggled through its display style together with the list.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlGenericControl spStar;
        protected System.Web.UI.WebControls.TextBox txtCity;
        protected System.Web.UI.WebControls.TextBox txtEmail;
        protected System.Web.UI.WebControls.TextBox txtFName;
        protected System.Web.UI.WebControls.TextBox txtLName;
        protected System.Web.UI.WebControls.TextBox txtPassword;
        protected System.Web.UI.WebControls.TextBox txtRPassword;
        protected System.Web.UI.WebControls.TextBox txtSAddress1;
        protected System.Web.UI.WebControls.TextBox txtSAddress2;
        /// <summary>
        /// Shown only for countries without a state list; MemberInsert reads its Visible flag to
        /// decide which state control to store.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtState;
        protected System.Web.UI.WebControls.TextBox txtUsername;
        protected System.Web.UI.WebControls.TextBox txtZip;
        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;
        protected System.Web.UI.WebControls.CustomValidator vldPrivacyCheck;

        private void BindCountries()
        {
            clsGeneral objGen = new clsGeneral();
            ddlCountry.DataSource = objGen.CountrySelectAll();
            ddlCountry.DataValueField = "intCountry";
            ddlCountry.DataTextField = "CName";
            ddlCountry.DataBind();
            ddlCountry.Items.Insert(0, "Select...");
            // The "Select..." item occupies index 0, so 233 is the 233rd bound country; fewer than
            // 234 items makes this assignment throw.
            ddlCountry.SelectedIndex = 233;
            objGen.dbclose(); objGen = null;
        }

        private void ddlCountry_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Tests the bound value, not the position. Only "233" and "43" reload a state list;
            // any other value switches to free text.
            if (ddlCountry.SelectedItem.Value == "233" || ddlCountry.SelectedItem.Value == "43")
            {
                StateGet();
            }
            else
            {
                txtState.Visible = true;
                // The free-text state box has no active required validator, so the field may stay
                // blank.
                rqlStatetxt.Enabled = false;
                spStar.Style.Add("display", "none");
                ddlState.Visible = false;
                rqlState.Enabled = false;
            }
        }

        private void ibtnNoContinue_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            MemberInsert(0);
        }

        private void ibtnYesContinue_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            MemberInsert(1);
        }

        /// <summary>
        /// ibtnYesContinue and ibtnNoContinue share MemberInsert and differ only in the go
        /// argument.
        /// </summary>
        private void InitializeComponent()
        {
            this.ddlCountry.SelectedIndexChanged += new System.EventHandler(this.ddlCountry_SelectedIndexChanged);
            this.ibtnYesContinue.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnYesContinue_Click);
            this.ibtnNoContinue.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnNoContinue_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }

        private void MemberInsert(int go)
        {
            // Invalid input ends the method with no database call, leaving the validators'
            // messages to show.
            if (Page.IsValid == true)
            {
                clsMember objDealer = new clsMember();
                //Maintain Members
                objDealer.IntMemberIdUpdate = 0;
                objDealer.VcUsername = txtUsername.Text;
                objDealer.VcPassword = txtPassword.Text;
                objDealer.VcFirstName = txtFName.Text;
                objDealer.VcLastName = txtLName.Text;
                objDealer.VcEmail = txtEmail.Text;
                objDealer.VcStreet1 = txtSAddress1.Text;
                objDealer.VcStreet2 = txtSAddress2.Text;
                objDealer.VcCity = txtCity.Text;
                // Fails with a FormatException if the selected value is not numeric, for example
                // the placeholder item's "Select..." value.
                objDealer.IntCountry = System.Convert.ToInt32(ddlCountry.SelectedItem.Value);
                if (txtState.Visible)
                {
                    objDealer.VcState = txtState.Text;
                }
                else
                {
                    // Stores the chosen state's name text, not its intStateID.
                    objDealer.VcState = ddlState.SelectedItem.Text;
                }
                objDealer.VcZip = txtZip.Text;
                // A missing mUsertype app setting makes ToString throw here.
                objDealer.CUserType = System.Configuration.ConfigurationSettings.AppSettings["mUsertype"].ToString().Trim();
                objDealer.IntPlantype = 0;
                // A non-zero return shows VcErrorMsg. Zero defers to IntSuccess: 1 is success, 2
                // is a duplicate user name, 3 is a duplicate email.
                int MemberInsert = objDealer.MemberInsert();
                // Saved before the outcome is checked, so a failed insert still overwrites regMid
                // with whatever IntMemberId holds.
                Session["regMid"] = objDealer.IntMemberId;
                if (MemberInsert == 0)
                {
                    if (objDealer.IntSuccess == 1)
                    {
                        clsMember objMembers = new clsMember();
                        // A separate clsMember instance receives the new id from the session and
                        // IntStatus 2 before calling MemberDelete.
                        objMembers.IntMemberId = System.Convert.ToInt32(Session["regMid"].ToString());
                        objMembers.IntStatus = 2;
                        int MemberDelete = objMembers.MemberDelete();
                        objMembers.dbclose(); objMembers = null;

                        if (go == 0)
                        {
                            // Session["PgName"] decides the route: when set, the member is logged
                            // in and sent there; when null, to thankyou.aspx?type=MR.
                            if (Session["PgName"] != null)
                            {
                                objDealer.VcUsername = txtUsername.Text.Trim();
                                objDealer.VcPassword = txtPassword.Text.Trim();
                                // The login call also records the caller's address and this
                                // session's id.
                                objDealer.VcIP = Request.ServerVariables["REMOTE_ADDR"];
                                objDealer.VcSession = Session.SessionID.ToString();
                                //Login Member
                                int MemberLogin = objDealer.MemberLogin();
                                string pgName = "";
                                if (MemberLogin == 0)
                                {
                                    if (objDealer.IntSuccess == 1)
                                    {
                                        // These cookies carry the member id, user type, user name
                                        // and plan type to later pages.
                                        Response.Cookies["mid"].Value = objDealer.IntMemberId.ToString();
                                        Response.Cookies["cUserType"].Value = objDealer.CUserType.Trim();
                                        Response.Cookies["Username"].Value = txtUsername.Text.Trim();
                                        Response.Cookies["intPlanType"].Value = System.Convert.ToString(objDealer.IntPlantype);
                                        System.Web.Security.FormsAuthentication.RedirectFromLoginPage(txtUsername.Text, false);
                                        // For "ref", a member or dealer user type chooses the
                                        // matching referral layout page, and other types leave
                                        // pgName empty. Any other value is itself the redirect
                                        // target.
                                        if (Session["PgName"].ToString() == "ref")
                                        {
                                            if (objDealer.CUserType.Trim() == "member")
                                            {
                                                pgName = "members_referral_layout.aspx";
                                            }
                                            if (objDealer.CUserType.Trim() == "dealer")
                                            {
                                                pgName = "dealers_referral_layout.aspx";
                                            }
                                        }
                                        else
                                        {
                                            pgName = Session["PgName"].ToString();
                                        }
                                        // Cleared so that a later login in the same session does
                                        // not redirect to the old target.
                                        Session["PgName"] = null;
                                        // Closed before Response.Redirect, which ends the request
                                        // and skips the dbclose at the end of the method.
                                        objDealer.dbclose();
                                        Response.Redirect(pgName);
                                    }
                                    else
                                    {
                                        lblMessage.Text = "Invalid Username and Password";
                                    }
                                }
                            }
                            else
                            {
                                objDealer.dbclose();
                                Response.Redirect("thankyou.aspx?type=MR");
                            }
                        }
                        else
                        {
                            // With go = 1 nothing is logged in here; the user type and the trimmed
                            // credentials travel in the session to
                            // members_registration_page2.aspx.
                            Session["regType"] = "member";
                            Session["UName"] = txtUsername.Text.Trim();
                            Session["UPwd"] = txtPassword.Text.Trim();
                            objDealer.dbclose();
                            Response.Redirect("members_registration_page2.aspx");
                        }
                    }
                    else
                    {
                        // Any IntSuccess other than 1, 2 or 3 sets no message.
                        if (objDealer.IntSuccess == 2)
                        {
                            lblMessage.Text = "User Name already exists";
                        }
                        else
                        {
                            if (objDealer.IntSuccess == 3)
                            {
                                lblMessage.Text = "Email already exists";
                            }
                        }
                    }
                }
                else
                {
                    lblMessage.Text = objDealer.VcErrorMsg;
                }
                // Runs only on paths that did not redirect: duplicates, error messages and a
                // failed login.
                objDealer.dbclose(); objDealer = null;
            }
        }

        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            // InitializeComponent runs first, so Page_Load is subscribed before base.OnInit and
            // the Load event.
            base.OnInit(e);
        }

        private void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // First request only: the checkbox starts cleared and the countries are bound
                // before StateGet reads the selected one.
                chk1.Checked = false;
                BindCountries();
                StateGet();
            }
            else
            {
                // On postbacks each password box gets its posted text as a value attribute, so it
                // renders with that text again after round trips like a country change.
                txtPassword.Attributes.Add("value", txtPassword.Text);
                txtRPassword.Attributes.Add("value", txtRPassword.Text);
            }
        }

        private void StateGet()
        {
            // List mode: the free-text box and its validator are turned off, and the list, its
            // validator and the star are turned on.
            txtState.Visible = false;
            rqlStatetxt.Enabled = false;
            ddlState.Visible = true;
            rqlState.Enabled = true;
            spStar.Style.Add("display", "inline");
            clsGeneral objDes = new clsGeneral();
            // The state query is keyed by the selected country's value, passed as VcCountryname.
            objDes.VcCountryname = ddlCountry.SelectedItem.Value;
            ddlState.DataSource = objDes.StateGet();
            ddlState.DataTextField = "vcStateName";
            ddlState.DataValueField = "intStateID";
            ddlState.DataBind();
            // Selecting the placeholder after each rebind clears any state chosen for a previous
            // country.
            ddlState.Items.Insert(0, "Select...");
            ddlState.SelectedIndex = 0;
            objDes.dbclose(); objDes = null;
        }
    }
}
