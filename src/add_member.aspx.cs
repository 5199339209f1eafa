/*
 * Lets a user add a member or a dealer. On first load the query string's type picks which form is
 * shown, and the country and state lists are filled from clsGeneral. Changing the country either
 * rebinds the state drop-down or swaps it for a free-text state box, and the matching validators
 * are switched on or off with it. Either image button sends the form through MemberInsert. It
 * copies the fields into a clsMember, calls the member or dealer insert, stores the new id in
 * session, and then redirects or shows why the insert was refused. The lblType label carries the
 * member/dealer choice across postbacks.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Classic
{
	public class add_member : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.CompareValidator cmpRpassword;
		protected System.Web.UI.WebControls.DropDownList ddlCountry;
		protected System.Web.UI.WebControls.DropDownList ddlState;
		protected System.Web.UI.WebControls.ImageButton ibtnNoContinue;
		protected System.Web.UI.WebControls.ImageButton ibtnYesContinue;
		protected System.Web.UI.WebControls.Label lblHead;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Label lblType;
		protected System.Web.UI.WebControls.Panel pnlDealerPlan;
		protected System.Web.UI.WebControls.RadioButton rblPlan1;
		protected System.Web.UI.WebControls.RadioButton rblPlan2;
		protected System.Web.UI.WebControls.RadioButton rblPlan3;
		protected System.Web.UI.WebControls.RadioButton rblPlan4;
		protected System.Web.UI.WebControls.RadioButton rblPlan5;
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
		protected System.Web.UI.HtmlControls.HtmlGenericControl spStar;
		protected System.Web.UI.WebControls.TextBox txtCity;
		protected System.Web.UI.WebControls.TextBox txtEmail;
		protected System.Web.UI.WebControls.TextBox txtFName;
		protected System.Web.UI.WebControls.TextBox txtLName;
		protected System.Web.UI.WebControls.TextBox txtPassword;
		protected System.Web.UI.WebControls.TextBox txtRPassword;
		protected System.Web.UI.WebControls.TextBox txtSAddress1;
		protected System.Web.UI.WebControls.TextBox txtSAddress2;
		protected System.Web.UI.WebControls.TextBox txtState;
		protected System.Web.UI.WebControls.TextBox txtUsername;
		protected System.Web.UI.WebControls.TextBox txtZip;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;
	
		/// <summary>
		/// Fills the country list, then inserts the "Select..." prompt at index 0, which shifts
		/// every bound row down by one, so the fixed SelectedIndex of 233 counts that prompt as
		/// well.
		/// </summary>
		public void BindCountries()
		{
			clsGeneral objGeneral = new clsGeneral();
			ddlCountry.DataSource = objGeneral.CountrySelectAll();
			ddlCountry.DataValueField = "intCountry";
			ddlCountry.DataTextField = "CName";
			ddlCountry.DataBind();
			ddlCountry.Items.Insert(0,"Select...");
			ddlCountry.SelectedIndex=233;
			objGeneral.dbclose();
			objGeneral =null;
		}

		private void ddlCountry_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The values 233 and 43 are the only country values that get a bound state list. Any
			// other country uses the free-text state box, with its required validator and the star
			// marker turned off.
			if(ddlCountry.SelectedItem.Value == "233" || (ddlCountry.SelectedItem.Value == "43"))
				StateGet();
			else
			{
				txtState.Visible = true;
				rqlStatetxt.Enabled=false;
				this.ddlState.Visible = false;
				rqlState.Enabled=false;
				this.spStar.Style.Add("display","none");
			}

		}
		
		/// <summary>
		/// The argument to MemberInsert picks where a successful insert goes: 0 returns to the
		/// member or dealer list page.
		/// </summary>
		private void ibtnNoContinue_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			MemberInsert(0);
		}

		/// <summary>
		/// Runs the same insert as the other button, but a successful insert moves on to
		/// add_member_page2.aspx with the current type.
		/// </summary>
		private void ibtnYesContinue_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			MemberInsert(1);
		}
		private void InitializeComponent()
		{    
			this.ddlCountry.SelectedIndexChanged += new System.EventHandler(this.ddlCountry_SelectedIndexChanged);
			this.ibtnYesContinue.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnYesContinue_Click);
			this.ibtnNoContinue.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnNoContinue_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		
		/// <summary>
		/// Does nothing unless every enabled validator passed. The state is read from whichever
		/// state control is visible, so it follows the last country choice.
		/// </summary>
		private void MemberInsert(int go)
		{
			if(Page.IsValid)
			{
				clsMember objMem = new clsMember();
				objMem.IntMemberIdUpdate = 0;
				objMem.VcUsername = txtUsername.Text;
				objMem.VcPassword = txtPassword.Text;
				objMem.VcFirstName = txtFName.Text;
				objMem.VcLastName = txtLName.Text;
				objMem.VcEmail = txtEmail.Text;
				objMem.VcStreet1 = txtSAddress1.Text;
				objMem.VcStreet2 = txtSAddress2.Text;
				objMem.VcCity = txtCity.Text;
				objMem.IntCountry = Convert.ToInt32(ddlCountry.SelectedItem.Value);
				if(txtState.Visible)
					objMem.VcState= txtState.Text;
				else
					objMem.VcState= ddlState.SelectedItem.Text;
				objMem.VcZip = txtZip.Text;
				objMem.CUserType=lblType.Text.Trim();
				// Members always get plan 0. Dealers take the number of the checked plan radio
				// button, and because each check is separate, the last checked one of the five
				// wins.
				if(lblType.Text == "member")
					objMem.IntPlantype=0;
				else 
				{
					if(this.rblPlan1.Checked)
					{
						objMem.IntPlantype=1;
					}
					if(this.rblPlan2.Checked)
					{
						objMem.IntPlantype=2;
					}
					if(this.rblPlan3.Checked)
					{
						objMem.IntPlantype=3;
					}
					if(this.rblPlan4.Checked)
					{
						objMem.IntPlantype=4;
					}
					if(this.rblPlan5.Checked)
					{
						objMem.IntPlantype=5;
					}
				}
				// i holds the insert's result code. When it is 0, IntSuccess tells success (1), an
				// existing user name (2) or an existing email (3); any other i shows the class's
				// error message.
				int i=1;
				if(lblType.Text=="member")
					i=objMem.MemberInsert();
				else
					i=objMem.DealerInsertFromAdmin();

				// The new id goes into session before the outcome is checked, so it is written
				// even when the insert is refused.
				Session["regMid"]=objMem.IntMemberId;
				if(i==0)
				{
					if(objMem.IntSuccess==1)
					{
						objMem.dbclose();
						objMem=null;
						if(go==0)
						{
							if(lblType.Text == "member")
								Response.Redirect("members.aspx?status=sma&nav=UML");
							else
								Response.Redirect("dealers.aspx?status=sma&nav=UDL");
						}
						else
							if(lblType.Text == "member")
							Response.Redirect("add_member_page2.aspx?nav=UML&type=" + lblType.Text.Trim());
						else
							Response.Redirect("add_member_page2.aspx?nav=UDL&type=" + lblType.Text.Trim());
					}
					else if(objMem.IntSuccess==2)
						lblMessage.Text="User Name already exists";
					else if(objMem.IntSuccess==3)
						lblMessage.Text="Email already exists";
				}
				else
					lblMessage.Text=objMem.VcErrorMsg;
				objMem.dbclose();
				objMem=null;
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
	
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// First load sets up the page from the query string: type m gives a member form
			// without the dealer plan panel, and type d gives a dealer form with it.
			if(!Page.IsPostBack)
			{

				if(Request.QueryString["type"]!=null)
				{
					if(Request.QueryString["type"] == "m")
					{
						lblType.Text="member";
						lblHead.Text="Add New Member: ";
						this.pnlDealerPlan.Visible=false;
					}
					if(Request.QueryString["type"] == "d")
					{
						lblType.Text="dealer";
						lblHead.Text="Add New Dealer: ";
						this.pnlDealerPlan.Visible=true;
					}
				}
				// Countries must be bound before StateGet, because StateGet reads the selected
				// country to choose which states to load.
				BindCountries();
				StateGet();
			} 
			else
			{
				// On postbacks the typed passwords are written back as value attributes, so the
				// two password boxes keep their text when the page is redrawn, for example after a
				// country change.
				txtPassword.Attributes.Add("value",txtPassword.Text);
				txtRPassword.Attributes.Add("value",txtRPassword.Text);

			}
			

		}

		/// <summary>
		/// Shows the state drop-down instead of the text box and enables its validator and the
		/// star. It then reloads the states for the selected country, with a "Select..." prompt
		/// inserted and preselected at index 0.
		/// </summary>
		public void StateGet()
		{
			this.txtState.Visible = false;
			this.rqlStatetxt.Enabled=false;
			this.ddlState.Visible = true;
			this.rqlState.Enabled=true;
			this.spStar.Style.Add("display","inline");
			clsGeneral objGeneral = new clsGeneral();
			objGeneral.VcCountryname= ddlCountry.SelectedItem.Value;
			ddlState.DataSource = objGeneral.StateGet();
			ddlState.DataTextField = "vcStateName"; 
			ddlState.DataValueField = "intStateID";
			ddlState.DataBind();
			ddlState.Items.Insert(0,"Select...");
			ddlState.SelectedIndex=0;
			objGeneral.dbclose();
			objGeneral=null;
		}
	}
}
