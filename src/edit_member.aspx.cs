/*
 * Edits a member or dealer profile chosen by the "mid" query value. The first load binds the
 * country and state lists, then fills the form from MemberDeatails and shows the plan panel only
 * for dealers. The country decides whether the state is picked from ddlState (values 233 and 43)
 * or typed into txtState, and MemberUpdate reads whichever control is visible. Both image buttons
 * go through MemberUpdate, which copies the form into clsMember, calls MemberInsert, and redirects
 * on success. lblType carries the user type across postbacks in the label's view state.
 */
namespace Classic
{
	using System;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	/// <summary>
	///		Summary description for edit_member.
	/// </summary>
	public class edit_member : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList ddlCountry;
		protected System.Web.UI.WebControls.DropDownList ddlState;
		protected System.Web.UI.WebControls.Label lblHead;
		protected System.Web.UI.WebControls.Label lblType;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.TextBox txtEmail;
		protected System.Web.UI.WebControls.TextBox txtLName;
		protected System.Web.UI.WebControls.TextBox txtFName;
		protected System.Web.UI.WebControls.TextBox txtSAddress2;
		protected System.Web.UI.WebControls.TextBox txtSAddress1;
		protected System.Web.UI.WebControls.TextBox txtCity;
		protected System.Web.UI.WebControls.TextBox txtState;
		protected System.Web.UI.WebControls.TextBox txtZip;
		protected System.Web.UI.WebControls.TextBox txtPassword;
		protected System.Web.UI.WebControls.TextBox txtRPassword;
		protected System.Web.UI.WebControls.TextBox txtUsername;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlUsername;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlPassword;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlRPassword;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlFName;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlLName;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlEmail;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlCity;		
		protected System.Web.UI.WebControls.RegularExpressionValidator regEmail;				
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlZip;
		
		protected System.Web.UI.WebControls.CompareValidator cmpRpassword;
		
		protected System.Web.UI.WebControls.RegularExpressionValidator regPassword;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlCountry;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlState;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlSAddress1;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlStatetxt;
		protected System.Web.UI.WebControls.ImageButton ibtnYesContinue;
		protected System.Web.UI.WebControls.ImageButton ibtnNoContinue;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;
		protected System.Web.UI.WebControls.RegularExpressionValidator regZip;
		protected System.Web.UI.HtmlControls.HtmlGenericControl spStar;
		protected System.Web.UI.WebControls.Panel pnlDealerPlan;
		protected System.Web.UI.WebControls.RadioButton rblPlan1;
		protected System.Web.UI.WebControls.RadioButton rblPlan2;
		protected System.Web.UI.WebControls.RadioButton rblPlan3;
		protected System.Web.UI.WebControls.RadioButton rblPlan4;
		protected System.Web.UI.WebControls.RadioButton rblPlan5;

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
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.ddlCountry.SelectedIndexChanged += new System.EventHandler(this.ddlCountry_SelectedIndexChanged);
			this.ibtnYesContinue.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnYesContinue_Click);
			this.ibtnNoContinue.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnNoContinue_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				// BindCountries must run first: StateGet reads ddlCountry.SelectedItem to pick
				// which states to load.
				BindCountries();
				StateGet();
				// Without "mid" the form stays blank with the default country.
				if (Request.QueryString["mid"]!=null)
				{
					clsMember objclsMember=new clsMember();
					
					objclsMember.IntMemberId=Convert.ToInt32(Request.QueryString["mid"]);
					SqlDataReader dr=objclsMember.MemberDeatails();
				
					while(dr.Read())
					{
						if (dr["cUserType"]!=System.DBNull.Value)
						{
							if(dr["cUserType"].ToString().Trim()=="member")
							{
								lblType.Text="member";
								lblHead.Text="Edit Member Profile: "; 
								pnlDealerPlan.Visible=false;
							}
							if(dr["cUserType"].ToString().Trim()=="dealer")
							{
								lblType.Text="dealer";
								lblHead.Text="Edit Dealer Profile: ";
								pnlDealerPlan.Visible=true;
								// Plan values 1 to 5 check the matching radio button; any other
								// value leaves all five unchecked.
								if (dr["intPlantype"]!=System.DBNull.Value)
								{
									if(dr["intPlantype"].ToString()=="1")
										rblPlan1.Checked=true;
									if(dr["intPlantype"].ToString()=="2")
										rblPlan2.Checked=true;
									if(dr["intPlantype"].ToString()=="3")
										rblPlan3.Checked=true;
									if(dr["intPlantype"].ToString()=="4")
										rblPlan4.Checked=true;
									if(dr["intPlantype"].ToString()=="5")
										rblPlan5.Checked=true;
									
								}
							}
						}
						if (dr["vcUsername"]!=System.DBNull.Value)
							txtUsername.Text=(string)dr["vcUsername"];
						if (dr["vcPassword"]!=System.DBNull.Value)
						{
							// Setting the value attribute puts the stored text into the rendered
							// input even where the TextBox does not render its Text itself, as in
							// password mode.
							txtPassword.Text=(string)dr["vcPassword"];
							txtRPassword.Text=(string)dr["vcPassword"];
							txtPassword.Attributes.Add("value",txtPassword.Text);
							txtRPassword.Attributes.Add("value",txtRPassword.Text);
							// MemberDetails gives '' for a password that is set: an empty entry keeps it.
							rqlPassword.Enabled=false;
							rqlRPassword.Enabled=false;
						}						
						if (dr["vcFirstName"]!=System.DBNull.Value)
							txtFName.Text=(string)dr["vcFirstName"];
						if (dr["vcLastName"]!=System.DBNull.Value)
							txtLName.Text=(string)dr["vcLastName"];
						if (dr["vcEmail"]!=System.DBNull.Value)
							txtEmail.Text=(string)dr["vcEmail"];
						if (dr["vcStreet1"]!=System.DBNull.Value)
							txtSAddress1.Text=(string)dr["vcStreet1"];
						if (dr["vcStreet2"]!=System.DBNull.Value)
							txtSAddress2.Text=(string)dr["vcStreet2"];
						if (dr["vcCity"]!=System.DBNull.Value)
							txtCity.Text=(string)dr["vcCity"];
						if (dr["intCountry"]!=System.DBNull.Value)
						{
							// FindByValue returns null for an unknown country id, and
							// IndexOf(null) gives -1, which clears the selection.
							ddlCountry.SelectedIndex=ddlCountry.Items.IndexOf(ddlCountry.Items.FindByValue(dr["intCountry"].ToString()));
							if (dr["vcState"]!=System.DBNull.Value)
							{
								// The single | evaluates both comparisons, but the result is the
								// same as with ||.
								if(ddlCountry.SelectedItem.Value=="233" |ddlCountry.SelectedItem.Value=="43")
								{
									StateGet();	// the states of the member's own country, not of the default one
									txtState.Visible=false;
									rqlStatetxt.Enabled=false;
									ddlState.Visible=true;
									rqlState.Enabled=true;
									spStar.Style.Add("display","inline");
									// The state is matched by its name, because MemberUpdate saves
									// ddlState.SelectedItem.Text; a name missing from the list
									// gives index -1.
									ddlState.SelectedIndex=ddlState.Items.IndexOf(ddlState.Items.FindByText((string)dr["vcState"]));
								}
								else
								{
									txtState.Visible=true;
									// The typed state stays optional here, just as in
									// ddlCountry_SelectedIndexChanged.
									rqlStatetxt.Enabled=false;
									ddlState.Visible=false;
									rqlState.Enabled=false;
									spStar.Style.Add("display","none");
									txtState.Text=dr["vcState"].ToString();
								}
							}
													
						}
						if (dr["vcZip"]!=System.DBNull.Value)
							txtZip.Text=(string)dr["vcZip"];
						
					}
					dr.Close();
					objclsMember.dbclose();
					objclsMember=null;
				}
			}
			else
			{
				// On every postback, including a country change, the entered passwords are written
				// back as value attributes so they are not lost on the round trip.
				txtPassword.Attributes.Add("value",txtPassword.Text);
				txtRPassword.Attributes.Add("value",txtRPassword.Text);
			}
		}
		public void BindCountries()  
		{ 			 
			clsGeneral obj = new clsGeneral();
			ddlCountry.DataSource = obj.CountrySelectAll();
			ddlCountry.DataValueField = "intCountry";
			ddlCountry.DataTextField = "CName";
			ddlCountry.DataBind();
			ddlCountry.Items.Insert(0, "Select...");
			// This sets an index, not a value: with "Select..." inserted at position 0, index 233
			// is the 233rd row returned by CountrySelectAll.
			ddlCountry.SelectedIndex = 233;
			
			obj.dbclose();
			obj = null;
		}
		
		private void ddlCountry_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// StateGet itself hides txtState, shows ddlState and rebinds it for the new country,
			// so the previous state choice resets to "Select...".
			if(ddlCountry.SelectedItem.Value=="233" |ddlCountry.SelectedItem.Value=="43")
			{
				StateGet();
				rqlState.Enabled=true;
				rqlStatetxt.Enabled=false;
				spStar.Style.Add("display","inline");
			}
			else 
			{
				txtState.Visible=true;
				rqlStatetxt.Enabled=false;
				ddlState.Visible=false;
				rqlState.Enabled=false;
				spStar.Style.Add("display","none");
			}
		}

		/// <summary>
		/// The selected country value goes into VcCountryname. The inserted "Select..." item at
		/// index 0 is selected by default, so nothing is preselected until the caller chooses a
		/// state.
		/// </summary>
		public void StateGet()
		{
			txtState.Visible=false;
			ddlState.Visible=true;
			clsGeneral obj = new clsGeneral();
			obj.VcCountryname=ddlCountry.SelectedItem.Value;
			ddlState.DataSource=obj.StateGet(); 
			ddlState.DataTextField = "vcStateName";
			ddlState.DataValueField = "intStateID";
			ddlState.DataBind();
			ddlState.Items.Insert(0, "Select...");
			ddlState.SelectedIndex=0;
			obj.dbclose();
			obj=null;
		}
		
		private void MemberUpdate(int go)
		{				
			// IsValid reflects the validators run before the click handler. The password
			// validators may have been disabled on load, so a blank password can get through.
			if (this.Page.IsValid == true)
			{	
				clsMember obj = new clsMember();	
				
				// The member to update comes from the query string again rather than from view
				// state.
				obj.IntMemberIdUpdate= Convert.ToInt32(Request.QueryString["mid"]);
				obj.VcUsername=txtUsername.Text;
				obj.VcPassword=txtPassword.Text;
				obj.VcFirstName=txtFName.Text;
				obj.VcLastName=txtLName.Text;
				obj.VcEmail=txtEmail.Text;
				obj.VcStreet1=txtSAddress1.Text;
				obj.VcStreet2=txtSAddress2.Text;
				obj.VcCity=txtCity.Text;
				obj.IntCountry=Convert.ToInt32(ddlCountry.SelectedItem.Value);
				// Which control is visible decides the state source; visibility survives postbacks
				// in view state.
				if (txtState.Visible==true)
					obj.VcState=txtState.Text;
				else
					obj.VcState=ddlState.SelectedItem.Text;
				obj.VcZip=txtZip.Text;
				obj.CUserType=lblType.Text.Trim();
				// Members always get plan 0; for dealers the number of the last checked radio
				// button wins.
				if (lblType.Text=="member")
					obj.IntPlantype=0;
				else
				{
					if (rblPlan1.Checked==true) 
						obj.IntPlantype =1;
					if (rblPlan2.Checked==true) 
						obj.IntPlantype =2;
					if (rblPlan3.Checked==true) 
						obj.IntPlantype =3;
					if (rblPlan4.Checked==true) 
						obj.IntPlantype =4;
					if (rblPlan5.Checked==true) 
						obj.IntPlantype =5;
				
				}
				
				// A return of 0 means the call ran. IntSuccess then reports the outcome: 1 saved,
				// 2 duplicate user name, 3 duplicate email; any other return shows VcErrorMsg.
				if (obj.MemberInsert()==0)
				{
					if(obj.IntSuccess==1)
					{
						// The connection is closed before redirecting because
						// Response.Redirect(url) ends the request, so the close at the end of the
						// method is not reached on this path.
						obj.dbclose();
						obj=null;
						// The unbraced else belongs to the inner if, which picks the list page
						// from lblType; with go equal to 1 the outer else opens the community
						// page, passing mid and the type.
						if(go==0)
							if(lblType.Text=="member")
								Response.Redirect("members.aspx?status=smu&nav=UML");
							else
								Response.Redirect("dealers.aspx?status=smu&nav=UDL");
						else
							Response.Redirect("edit_member_community.aspx?mid=" + Request.QueryString["mid"] + "&type=" + lblType.Text);
					}
					else if(obj.IntSuccess==2)
						lblMessage.Text="User Name already exists";
					else if(obj.IntSuccess==3)
						lblMessage.Text="Email already exists";
				}	
				else
					lblMessage.Text=obj.VcErrorMsg;
			

				// Reached only when no redirect happened, that is, when a message is being shown.
				obj.dbclose();
				obj=null;
			}
		}		
		
		private void ibtnYesContinue_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Saves the profile and then continues to the community page.
			MemberUpdate(1);			
		}

		private void ibtnNoContinue_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Saves the profile and returns to the member or dealer list.
			MemberUpdate(0);
		}
		
	}
}
