/*
 * Registration form for forum users. On first load it fills the country list, then the state list
 * for the selected country. On submit it copies the fields into a clsMember, calls MemberInsert,
 * and either redirects to the confirmation page or shows why the insert was refused. Changing the
 * country swaps between the state dropdown and a free-text state box, and the submit reads
 * whichever one is visible. Each clsGeneral or clsMember is closed with dbclose before it is
 * dropped.
 */
using System;
using System.Web.UI.WebControls;

namespace Classic
{
	/// <summary>
	/// Summary description for forum_registration.
	/// </summary>
	public partial class forum_registration : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.TextBox txtUsername;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlUsername;
		protected System.Web.UI.WebControls.TextBox txtPassword;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlPassword;
		protected System.Web.UI.WebControls.RegularExpressionValidator regPassword;
		protected System.Web.UI.WebControls.TextBox txtRPassword;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlRPassword;
		protected System.Web.UI.WebControls.CompareValidator cmpRpassword;
		protected System.Web.UI.WebControls.TextBox txtFName;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlFName;
		protected System.Web.UI.WebControls.TextBox txtLName;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlLName;
		protected System.Web.UI.WebControls.TextBox txtEmail;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlEmail;
		protected System.Web.UI.WebControls.RegularExpressionValidator regEmail;
		protected System.Web.UI.WebControls.TextBox txtSAddress1;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlSAddress1;
		protected System.Web.UI.WebControls.TextBox txtSAddress2;
		protected System.Web.UI.WebControls.TextBox txtCity;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlCity;
		protected System.Web.UI.WebControls.DropDownList ddlCountry;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlCountry;
		protected System.Web.UI.WebControls.DropDownList ddlState;
		protected System.Web.UI.WebControls.TextBox txtState;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlState;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlStatetxt;
		protected System.Web.UI.WebControls.TextBox txtZip;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlZip;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.WebControls.RegularExpressionValidator regZip;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if (Page.IsPostBack == false)
			{
				// Order matters here: StateGet reads ddlCountry's selected value, so the countries
				// must be bound and the default chosen before it runs.
				BindCountries();
				StateGet();
			}
			else
			{
				// A password TextBox does not render its text back after a postback, so copying
				// the entered text into the value attribute keeps both password boxes filled when
				// the page redisplays, for example after the country changes.
				txtPassword.Attributes.Add("value",txtPassword.Text);
				txtRPassword.Attributes.Add("value",txtRPassword.Text);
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
			this.ddlCountry.SelectedIndexChanged += new System.EventHandler(this.ddlCountry_SelectedIndexChanged);
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		public void BindCountries()
		{
			clsGeneral objGeneral = new clsGeneral();
			ddlCountry.DataSource=objGeneral.CountrySelectAll() ;
			ddlCountry.DataValueField="intCountry";
			ddlCountry.DataTextField="CName";
			ddlCountry.DataBind();
			// The prompt is inserted after binding, so it sits at index 0 and every data row moves
			// down by one; the index 233 below counts that prompt.
			ddlCountry.Items.Insert(0,"Select...");
			ddlCountry.SelectedIndex=233;
			objGeneral.dbclose();
			objGeneral=null;
		}

		public void StateGet()
		{
			// Resets to dropdown mode: the free-text state box and its validator are switched off
			// so they cannot block a submit.
			txtState.Visible=false;
			rqlStatetxt.Enabled=false;
			ddlState.Visible=true;


			clsGeneral objGeneral = new clsGeneral();
			
			objGeneral.VcCountryname = ddlCountry.SelectedItem.Value;
			ddlState.DataSource=objGeneral.StateGet() ;
			ddlState.DataTextField="vcStateName";
			ddlState.DataValueField="intStateID";
			ddlState.DataBind();
			// Same prompt at index 0 as the country list, selected so that no state is
			// preselected.
			ddlState.Items.Insert(0,"Select...");
			ddlState.SelectedIndex=0;
			objGeneral.dbclose();
			objGeneral=null;
		}

		private void ddlCountry_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only these two country values get a state list; any other value shows the text box
			// and enables its validator instead.
			if(ddlCountry.SelectedItem.Value == "233" || ddlCountry.SelectedItem.Value == "43")
				this.StateGet();
			else
			{
				this.txtState.Visible=true;
				rqlStatetxt.Enabled=true;
				ddlState.Visible=false;
			}
		}

		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{

			if (Page.IsValid)
			{
				// check with database
				clsMember objMember = new clsMember();
				objMember.IntMemberIdUpdate = 0;
				objMember.VcUsername=txtUsername.Text;
				objMember.VcPassword=txtPassword.Text;
				objMember.VcFirstName=txtFName.Text;
				objMember.VcLastName=txtLName.Text;
				objMember.VcEmail=txtEmail.Text;
				objMember.VcStreet1=txtSAddress1.Text;
				objMember.VcStreet2=txtSAddress2.Text;
				objMember.VcCity=txtCity.Text;	
				objMember.IntCountry=System.Convert.ToInt32(ddlCountry.SelectedItem.Value);
				// txtState is visible only after one of the other countries was chosen; from the
				// dropdown the state's name, not its ID, is stored.
				if(txtState.Visible)
					objMember.VcState=txtState.Text;
				else
					objMember.VcState=ddlState.SelectedItem.Text;
				objMember.VcZip=txtZip.Text;
				// Fixed user type, the same string forum_login writes into the cUserType cookie.
				objMember.CUserType="forumuser";
				objMember.IntPlantype=0;

				int intErrorStatus = objMember.MemberInsert();
				if (intErrorStatus ==0 )
				{

					//1  successfully registered1 
					// 2 User name already exists 
					// 3 Email ID already exists
					if (objMember.IntSuccess == 1)
					{
						objMember.dbclose();
						objMember=null;
						// Response.Redirect ends the request here, so the dbclose after the if
						// block runs only on the failure paths.
						Response.Redirect("forum_registration_confirmation.aspx");
					}
					else if(objMember.IntSuccess==2)
						lblMessage.Text="User Name already exists";
					else if(objMember.IntSuccess==3)
						lblMessage.Text="Email already exists";
				}
				else
				{
					lblMessage.Text=objMember.VcErrorMsg;
				}

				// Reached after any refused or failed insert, including an IntSuccess value
				// outside 1 to 3, which leaves lblMessage unchanged.
				objMember.dbclose();
				objMember=null;
			} //end of page valid
		}

	}
}
