/*
 * Edits a logged-in member's account and address. The first load binds countries and fills the
 * fields from the member row named by the "mid" cookie. For two country values the state comes
 * from a bound state list; for others it is typed. On submit an empty password is replaced with
 * the stored one, everything is sent to MemberInsert, and IntSuccess decides between a redirect
 * and a duplicate-name or duplicate-email message. Postbacks write the typed passwords back as
 * value attributes so they survive round trips.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Configuration;
using System.Web.UI.HtmlControls;
namespace Classic
{
	/// <summary>
	/// Code-behind page whose control fields are bound from the page markup by name.
	/// </summary>
	public class members_update_profile : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txtUsername;
		protected System.Web.UI.WebControls.TextBox txtPassword;
		protected System.Web.UI.WebControls.TextBox txtRPassword;
		protected System.Web.UI.WebControls.TextBox txtFName;
		protected System.Web.UI.HtmlControls.HtmlInputCheckBox chk1;
		protected System.Web.UI.WebControls.TextBox txtLName;
		protected System.Web.UI.WebControls.TextBox txtEmail;
		protected System.Web.UI.WebControls.TextBox txtSAddress1;
		protected System.Web.UI.WebControls.TextBox txtSAddress2;
		protected System.Web.UI.WebControls.TextBox txtCity;
		protected System.Web.UI.WebControls.TextBox txtState;
		protected System.Web.UI.WebControls.TextBox txtZip;
		protected System.Web.UI.WebControls.DropDownList ddlCountry;
		protected System.Web.UI.WebControls.DropDownList ddlState;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlUsername;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlPassword;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlRPassword;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlFName;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlLName;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlEmail;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlZip;
		protected System.Web.UI.WebControls.CustomValidator vldPrivacyCheck;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlState;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlStatetxt;
		protected System.Web.UI.WebControls.RegularExpressionValidator regZip;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlSAddress1;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlCity;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;
		protected System.Web.UI.WebControls.ImageButton ibtnUpdate;
		protected System.Web.UI.WebControls.RegularExpressionValidator regEmail;
		protected System.Web.UI.WebControls.RegularExpressionValidator regPassword;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlCountry;
		protected System.Web.UI.WebControls.CompareValidator cmpRpassword;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected toppart_members toppart_members1;
		protected System.Web.UI.HtmlControls.HtmlGenericControl spStar;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Loads stored values only on the first request; postbacks keep user edits through
			// view state.
			if (!Page.IsPostBack)
			{
				BindCountries();
				clsMember objMem = new clsMember();
				objMem.IntMemberId = Convert.ToInt32(Request.Cookies["mid"].Value);
				SqlDataReader dr = objMem.MemberDeatails();
                while(dr.Read())
                {
                    if (dr["vcUsername"] != DBNull.Value)
                        txtUsername.Text = (string)dr["vcUsername"];

                    // When no stored password exists, the required validators stay on, so a
                    // password must be typed.
                    if (dr["vcPassword"] != DBNull.Value)
                    {
                        // Leave the password boxes empty; an empty entry keeps the current password.
                        rqlPassword.Enabled = false;
                        rqlRPassword.Enabled = false;
                        
                    }

                    if (dr["vcFirstName"] != DBNull.Value)
                        txtFName.Text = (string)dr["vcFirstName"];

                    if (dr["vcLastName"] != DBNull.Value)
                        txtLName.Text = (string)dr["vcLastName"];

                    if (dr["vcEmail"] != DBNull.Value)
                        txtEmail.Text = (string)dr["vcEmail"];

                    if (dr["vcStreet1"] != DBNull.Value)
                        txtSAddress1.Text = (string)dr["vcStreet1"];

                    if (dr["vcStreet2"] != DBNull.Value)
                        txtSAddress2.Text = (string)dr["vcStreet2"];

                    if (dr["vcCity"] != DBNull.Value)
                        txtCity.Text = (string)dr["vcCity"];

                    // State handling runs only when both a country and a state are stored. Country
                    // values "233" and "43" use the state drop-down; others use the text box.
                    if (dr["intCountry"] != DBNull.Value)
                    {
                        ddlCountry.SelectedIndex = ddlCountry.Items.IndexOf(ddlCountry.Items.FindByValue(dr["intCountry"].ToString()));
                        if (dr["vcState"] != DBNull.Value)
                        {
                            if (ddlCountry.SelectedItem.Value == "233" || ddlCountry.SelectedItem.Value == "43")
                            {
                                StateGet(ddlCountry.SelectedItem.Value);
                                txtState.Visible = false;
                                rqlStatetxt.Enabled = false;
                                ddlState.Visible = true;
                                rqlState.Enabled = true;
                                spStar.Style.Add("display","inline");
                                // The stored state is matched by display text, because submit
                                // stores the item text rather than its value; no match gives index
                                // -1.
                                ddlState.SelectedIndex = ddlState.Items.IndexOf(ddlState.Items.FindByText((string)dr["vcState"]));
                            
                            
                            }
                            else
                            {
                                txtState.Visible = true;
                                rqlStatetxt.Enabled = false;
                                spStar.Style.Add("display","none");
                                ddlState.Visible = false;
                                rqlState.Enabled = false;
                                txtState.Text = dr["vcState"].ToString();
                            
                            }
                        }
                    }
                    
                    if (dr["vcZip"] != DBNull.Value)
                        txtZip.Text = (string)dr["vcZip"];

                }

				dr.Close();
				objMem.dbclose();
				objMem = null;
			
			}
            else
            {
                // Password text boxes do not render their text, so the typed values are copied
                // into value attributes to keep them through postbacks such as a country change.
                txtPassword.Attributes.Add("value", txtPassword.Text);
                txtRPassword.Attributes.Add("value", txtRPassword.Text);


            }
		}
		/// <summary>
		/// Binds countries and puts "Select..." first. SelectedIndex 233 picks by position,
		/// counting that inserted item, while the state checks compare item values.
		/// </summary>
		public void BindCountries()
		{
			clsGeneral objGen = new clsGeneral();
			ddlCountry.DataSource = objGen.CountrySelectAll();
			ddlCountry.DataValueField="intCountry";
			ddlCountry.DataTextField="CName";
			ddlCountry.DataBind();
			ddlCountry.Items.Insert(0,"Select...");
            ddlCountry.SelectedIndex = 233;
			objGen.dbclose();
			objGen = null;
		}
		/// <summary>
		/// Matches the load logic: the two listed country values bind the state list (StateGet also
		/// swaps which control is visible); any other value shows the text box.
		/// </summary>
		private void ddlCountry_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ddlCountry.SelectedItem.Value == "233" || ddlCountry.SelectedItem.Value == "43")
			{
			    StateGet(ddlCountry.SelectedItem.Value);
                rqlState.Enabled = true;
				rqlStatetxt.Enabled = false;
                spStar.Style.Add("display","inline");
				}
			else
			{
                txtState.Visible = true;
                rqlStatetxt.Enabled = false;
                spStar.Style.Add("display","none");
                ddlState.Visible = false;
                rqlState.Enabled = false;
			}
		}

        /// <summary>
        /// Binds the states for the given country value, passed through VcCountryname, and resets
        /// the selection to "Select...".
        /// </summary>
        public void StateGet(string strCountry) {
            txtState.Visible = false;
            ddlState.Visible = true;
            clsGeneral objGen = new clsGeneral();
            objGen.VcCountryname = strCountry;
            ddlState.DataSource = objGen.StateGet();
            ddlState.DataTextField = "vcStateName";
            ddlState.DataValueField = "intStateID";
            ddlState.DataBind();
            ddlState.Items.Insert(0, "Select...");
            ddlState.SelectedIndex = 0;
            objGen.dbclose();
            objGen=null;
        }
        
        /// <summary>The member's stored password, kept when the profile is saved with empty password boxes.</summary>
        internal static string StoredPassword(int intMemberId)
        {
            // Only the first row is read; a missing row or a null column returns "".
            string strPassword = "";
            clsMember objCur = new clsMember();
            objCur.IntMemberId = intMemberId;
            SqlDataReader drCur = objCur.MemberDeatails();
            if (drCur.Read() && drCur["vcPassword"] != DBNull.Value)
            strPassword = (string)drCur["vcPassword"];
            drCur.Close();
            objCur.dbclose();
            return strPassword;
        }

        /// <summary>
        /// Runs only when validation passes. Submit uses whichever state control is visible;
        /// txtState when visible, else the drop-down's item text.
        /// </summary>
        private void ibtnUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			
			if(Page.IsValid)
			{
				clsMember objMember = new clsMember();

                objMember.IntMemberIdUpdate = Convert.ToInt32(Request.Cookies["mid"].Value);
				objMember.VcUsername=txtUsername.Text;
				string strPassword = txtPassword.Text;
				// An empty password box means "keep the current password", so the stored value is
				// fetched and sent back unchanged.
				if (strPassword.Length == 0)
					strPassword = members_update_profile.StoredPassword(objMember.IntMemberIdUpdate);
				objMember.VcPassword=strPassword;
				objMember.VcFirstName=txtFName.Text;
				objMember.VcLastName = txtLName.Text;
				objMember.VcEmail=txtEmail.Text;
				objMember.VcStreet1 = txtSAddress1.Text;
				objMember.VcStreet2 = txtSAddress2.Text;
				objMember.VcCity = txtCity.Text;
				objMember.IntCountry=Convert.ToInt32(ddlCountry.SelectedItem.Value);
				if(txtState.Visible)
					objMember.VcState=txtState.Text.ToString(); 
				else
                    objMember.VcState = ddlState.SelectedItem.Text;
				objMember.VcZip=txtZip.Text;
				// The user type comes from the "mUsertype" setting, trimmed; the plan type is
				// always sent as 0.
				objMember.CUserType=ConfigurationSettings.AppSettings["mUsertype"].ToString().Trim();
				objMember.IntPlantype = 0;

				int retVal;
				retVal = objMember.MemberInsert();

				// A return of 0 means the call ran, and IntSuccess then gives the outcome: 1
				// saved, 2 user name taken, 3 email taken. Any other return shows VcErrorMsg.
				if (retVal == 0) 
				{
					if (objMember.IntSuccess == 1)
					{
                        objMember.dbclose();
                        objMember=null;
						// Response.Redirect ends the request, so the object is closed just before
						// it; the close below runs only for the other outcomes.
						Response.Redirect("members_update_community_profile.aspx?type=nav");
					}
					else if (objMember.IntSuccess == 2)
						lblMessage.Text = "User Name already exists";
					else if (objMember.IntSuccess == 3)
						lblMessage.Text = "Email already exists";
				}
				else
					lblMessage.Text = objMember.VcErrorMsg;
                objMember.dbclose();
                objMember = null;

			}

		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the handlers are attached before the
		/// page raises Load and the control events.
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
			this.ddlCountry.SelectedIndexChanged += new System.EventHandler(this.ddlCountry_SelectedIndexChanged);
			this.ibtnUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnUpdate_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
