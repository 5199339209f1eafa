/*
 * Registers a dealer account on an ASP.NET Web Forms page. On first load it fills the country list
 * and the state list for the preselected country. Changing the country switches between a state
 * drop-down and a free-text state box. Either continue button passes validation and then calls
 * DealerInsert. DealerInsert copies the trimmed form values into a clsMember, keeps the plan and
 * login details in Session, and on success redirects to one of two follow-up pages. Otherwise it
 * shows a duplicate-name, duplicate-email or error message.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.Configuration;
namespace Classic
{
	/// <summary>
	/// Summary description for dealer_registration.
	/// </summary>
	public class dealer_registration : System.Web.UI.Page
	{
		#region Variable Declarations
		protected System.Web.UI.WebControls.RegularExpressionValidator regEmail;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlPassword;
		protected System.Web.UI.WebControls.TextBox txtCity;
		protected System.Web.UI.WebControls.TextBox txtEmail;
		protected System.Web.UI.WebControls.TextBox txtFName;
		protected System.Web.UI.WebControls.TextBox txtLName;
		protected System.Web.UI.WebControls.TextBox txtPassword;
		protected System.Web.UI.WebControls.TextBox txtRPassword;
		protected System.Web.UI.WebControls.TextBox txtSAddress1;
		protected System.Web.UI.WebControls.TextBox txtSAddress2;
		protected System.Web.UI.WebControls.TextBox txtUsername;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlUsername;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlFName;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlLName;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlEmail;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlRPassword;
		protected System.Web.UI.WebControls.CompareValidator cmpRpassword;
		protected System.Web.UI.WebControls.ImageButton ibtnYesContinue;
		protected System.Web.UI.WebControls.ImageButton ibtnNoContinue;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlSAddress1;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlCity;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlCountry;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;
		protected System.Web.UI.WebControls.DropDownList ddlCountry;
		protected System.Web.UI.WebControls.DropDownList ddlState;
		protected System.Web.UI.WebControls.TextBox txtState;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlStatetxt;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlState;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlZip;
		protected System.Web.UI.WebControls.TextBox txtZip;
		protected System.Web.UI.WebControls.RegularExpressionValidator regZip;
		protected System.Web.UI.WebControls.CustomValidator vldPrivacyCheck;
		protected System.Web.UI.HtmlControls.HtmlGenericControl spStar;
		protected System.Web.UI.WebControls.RadioButton rblPlan1;
		protected System.Web.UI.WebControls.RadioButton rblPlan2;
		protected System.Web.UI.WebControls.RadioButton rblPlan3;
		protected System.Web.UI.WebControls.RadioButton rblPlan4;
		protected System.Web.UI.HtmlControls.HtmlInputCheckBox chk1;
		protected System.Web.UI.WebControls.RegularExpressionValidator regPassword;
		#endregion

		#region PageLoad
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.IsPostBack)
			{
				chk1.Checked = false;
				BindCountries();
				StateGet();
			}
			else
			{
				// Writes the posted text back as the value attribute, so the rendered boxes carry
				// what the user typed after a postback such as a country change.
				txtPassword.Attributes.Add("value",txtPassword.Text);
				txtRPassword.Attributes.Add("value",txtRPassword.Text);
			}
		}
		#endregion
		#region BindCountries
		private void BindCountries() 
		{
			clsGeneral objGen = new clsGeneral();
			ddlCountry.DataSource = objGen.CountrySelectAll();
			ddlCountry.DataValueField = "intCountry";
			ddlCountry.DataTextField = "CName";
			ddlCountry.DataBind();
			ddlCountry.Items.Insert(0,"Select...");
			// Picks by position, not by value, so the result depends on row order. With
			// "Select..." at index 0, index 233 is the 233rd data row. Fewer than 234 items throws
			// ArgumentOutOfRangeException.
			ddlCountry.SelectedIndex = 233;
			objGen.dbclose();
			objGen = null;
		}
		#endregion

		private void ddlCountry_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Compares the intCountry value, not the list index. Only values "233" and "43" get
			// the state drop-down; any other country gets the free-text box.
			if(ddlCountry.SelectedItem.Value == "233" || ddlCountry.SelectedItem.Value == "43")
			{
				StateGet() ;
			}
			else
			{
				txtState.Visible = true;
				spStar.Style.Add("display","none");
				// With the text validator off, the free-text state is optional, matching the
				// hidden star.
				rqlStatetxt.Enabled = false;
				ddlState.Visible = false;
				rqlState.Enabled = false;
			}
		}
		#region State Get
		private void StateGet() 
		{
			txtState.Visible = false;
			rqlStatetxt.Enabled = false;
			ddlState.Visible =true;
			rqlState.Enabled = true;
			spStar.Style.Add("display","inline");
			clsGeneral objGen = new clsGeneral();
			// The lookup is keyed by the selected country value. When the placeholder is selected,
			// that value is the string "Select...", because Items.Insert with a string uses it as
			// both text and value.
			objGen.VcCountryname = ddlCountry.SelectedItem.Value;
			ddlState.DataSource = objGen.StateGet();
			ddlState.DataTextField = "vcStateName";
			ddlState.DataValueField = "intStateID";
			ddlState.DataBind();
			ddlState.Items.Insert(0,"Select...");
			ddlState.SelectedIndex = 0;
			objGen.dbclose();
			objGen = null;
		}
		#endregion

		#region Insert order value in to database
		/// <summary>
		/// go of 0 leads to the payment page; any other value leads to the second member page with
		/// regType set to "dealer".
		/// </summary>
		private void DealerInsert(int go)
		{
			if (this.IsValid) 
			{
				clsMember objMember = new clsMember();
		
				objMember.IntMemberIdUpdate = 0;
				objMember.VcUsername = txtUsername.Text.Trim();
				objMember.VcPassword = txtPassword.Text.Trim ();
				objMember.VcFirstName = txtFName.Text.Trim();
				objMember.VcLastName = txtLName.Text.Trim(); 
				objMember.VcEmail = txtEmail.Text.Trim();
				objMember.VcStreet1 = txtSAddress1.Text.Trim();
				objMember.VcStreet2 = txtSAddress2.Text.Trim(); 
				objMember.VcCity =  txtCity.Text.Trim ();
				objMember.IntCountry= System.Convert.ToInt32(ddlCountry.SelectedItem.Value);
				// Visibility, set by StateGet or the country handler and kept across postbacks,
				// decides which control holds the state.
				if(txtState.Visible == true)
					objMember.VcState = txtState.Text.Trim();
				else
					objMember.VcState = ddlState.SelectedItem.Text.Trim();  
				objMember.VcZip = txtZip.Text.Trim();
				// Throws NullReferenceException if the dUsertype setting is absent.
				objMember.CUserType = System.Configuration.ConfigurationSettings.AppSettings["dUsertype"].ToString().Trim();
				// The checks run in order, so if several are checked the last one wins. If none is
				// checked, IntPlantype keeps its prior value.
				if(rblPlan1.Checked)
					objMember.IntPlantype = 1;
				if(rblPlan2.Checked)
						objMember.IntPlantype = 2;
				if(rblPlan3.Checked)
						objMember.IntPlantype = 3;
				if(rblPlan4.Checked)
						objMember.IntPlantype = 4;
				// Stored before the insert, so it is set even when registration fails.
				Session["regPlan"]= objMember.IntPlantype;
				// A return of 0 means the call ran. IntSuccess then gives the outcome: 1 is
				// created, 2 is a duplicate username, 3 is a duplicate email. Any other IntSuccess
				// leaves lblMessage unchanged.
				if (objMember.MemberInsert() == 0) 
				{
					Session["regMid"] =objMember.IntMemberId;
					Session["regMUserName"] =objMember.VcUsername;
					Session["regMPassword"] =objMember.VcPassword;
					if(objMember.IntSuccess ==1 ) 
					{
						objMember.dbclose();
						objMember = null;
						if(go == 0) 
						{
							try 
							{
								// Ending the response raises ThreadAbortException on .NET
								// Framework. The catch receives it, and the runtime rethrows it at
								// the end of the catch block.
								Response.Redirect("dealers_registration_payment.aspx", true);
							}
							catch(Exception Ex)
							{
								string Error = Ex.ToString();
							}
						}
						else
						{
							Session["regType"] = "dealer";
							Response.Redirect("members_registration_page2.aspx");
						}
						// Mono's Response.Redirect may end the request without aborting the thread:
						// leave here, objMember is already closed.
						return;
					}
					else if (objMember.IntSuccess == 2) 
						lblMessage.Text = "User Name already exists";
					else if (objMember.IntSuccess == 3) 
						lblMessage.Text = "Email already exists";
				}
				else
					lblMessage.Text =objMember.VcErrorMsg;
				// Reached on every path except success, which closes and returns earlier.
				objMember.dbclose();
				objMember = null;
			}
		}
		#endregion
		
		#region ibtnNoContinue_Click
		/// <summary>
		/// Differs from ibtnYesContinue_Click only in the go argument, 0 here.
		/// </summary>
		private void ibtnNoContinue_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (this.IsValid) 
				DealerInsert(0);		

		}
		#endregion

		#region ibtnYesContinue_Click
		private void ibtnYesContinue_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (this.IsValid) 
				DealerInsert(1);			
		}
		#endregion
			

		#region Web Form Designer generated code
		/// <summary>
		/// Handlers must be attached before base.OnInit, so that Load and the control events reach
		/// this page's methods.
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
			this.ibtnYesContinue.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnYesContinue_Click);
			this.ibtnNoContinue.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnNoContinue_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
