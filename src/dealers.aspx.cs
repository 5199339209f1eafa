/*
 * Serves a dealer page that combines a member login form with a dealer search form. On the first
 * request Page_Load fills the business-category and state drop-downs and the featured-dealer grid,
 * and it prefills the username from a saved cookie. Each helper object is closed right after its
 * data is bound. The login handler passes the entered credentials, client IP and session ID to
 * clsMember, and on success it writes the member cookies and completes forms authentication. The
 * search handler stores the chosen criteria in session and redirects to the results page.
 */
namespace Classic
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.Security;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;



	public class dealers : System.Web.UI.Page 
	{
		protected System.Web.UI.WebControls.DropDownList drpStates;
		protected System.Web.UI.WebControls.DropDownList drpBusinessType;
		protected System.Web.UI.WebControls.TextBox txtUsername;
		protected System.Web.UI.WebControls.TextBox txtPassword;
		protected System.Web.UI.WebControls.CheckBox chkRememberMe;
		protected System.Web.UI.WebControls.DataGrid dgDealers;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlPassword;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlUsername;
		protected System.Web.UI.WebControls.ImageButton ibtnLogin;
		/// <summary>
		/// Holds the featured-dealer view that GetSingleDealer binds to the grid.
		/// </summary>
		private System.Data.DataView dv;
		protected System.Web.UI.WebControls.TextBox txtBusinessName;
		protected System.Web.UI.WebControls.ImageButton ibtnSearch;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;
		protected System.Web.UI.WebControls.Label lblMessage;

		public void GetBusinessCategories()
		{
			Classic.clsBusinessCategory bc = new Classic.clsBusinessCategory();
			this.drpBusinessType.DataSource =bc.BusinessCategorySelectAll();
			this.drpBusinessType.DataTextField = "vcName";
			this.drpBusinessType.DataValueField = "intBusinessId";
			this.drpBusinessType.DataBind();				
			// Index 0 is a placeholder with an empty value, which is why the search handler
			// ignores SelectedIndex 0.
			this.drpBusinessType.Items.Insert(0,new System.Web.UI.WebControls.ListItem("Select.....",""));
			bc.dbclose();
			bc = null;
		}

		public void GetSingleDealer()
		{
			Classic.clsBusinessCategory bc=new Classic.clsBusinessCategory();
			// Only the first table of the returned data set is shown.
			this.dv=bc.GetSingleFeaturedDealers().Tables[0].DefaultView;
			dgDealers.DataSource = this.dv;
			dgDealers.DataBind();
			bc.dbclose();
			bc=null;
		}

		private void ibtnLogin_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(Page.IsValid)
			{
				if(chkRememberMe.Checked)
				{
					// The later Expires assignment overrides this one, so the remembered username
					// lasts one month.
					Response.Cookies["classicUser"].Expires = DateTime.Now.AddMonths(-1);
					Response.Cookies["classicUser"].Value = txtUsername.Text.Trim();
					Response.Cookies["classicUser"].Expires = DateTime.Now.AddMonths(1);
				}
				Classic.clsMember m = new Classic.clsMember();
				m.VcUsername = txtUsername.Text.Trim();
				m.VcPassword = txtPassword.Text.Trim();
				m.VcIP = Request.ServerVariables["REMOTE_ADDR"];
				m.VcSession = Session.SessionID.ToString();
				// Success needs both a zero return and IntSuccess of 1; a nonzero return leaves
				// the page without any message.
				if(m.MemberLogin() == 0)
				{
					if(m.IntSuccess == 1)
					{
						Response.Cookies["mid"].Value = m.IntMemberId.ToString();
						Response.Cookies["cUserType"].Value = m.CUserType.Trim();
                        Response.Cookies["Username"].Value = txtUsername.Text.Trim();
						Response.Cookies["intPlanType"].Value = System.Convert.ToString(m.IntPlantype);					
						//###### SAVING TO COOKIES
						FormsAuthentication.RedirectFromLoginPage(txtUsername.Text,false);
					}
					else
					{
						lblMessage.Visible = true;
						lblMessage.Text = "Invalid Username and Password";
					}	
				}
				// Also reached after a failed login, so a request with PlaceAd=y is still sent to
				// post_ad.aspx in that case.
				if(Request.QueryString["PlaceAd"]=="y")
					Response.Redirect("post_ad.aspx");	
			}
		}
		private void ibtnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Clearing all three first keeps criteria from an earlier search out of this one; only
			// the fields filled in now are set again.
			Session["Name"]=null;
			Session["DealerType"]=null;
			Session["State"]=null;
						
			if(txtBusinessName.Text.Length >0)
				Session["Name"]=txtBusinessName.Text;

			if(drpBusinessType.SelectedIndex > 0 )
				Session["DealerType"]=drpBusinessType.SelectedItem.Value;

			// State is stored by its display text, while business type is stored by its id value.
			if(drpStates.SelectedIndex >0)
				Session["State"]=drpStates.SelectedItem.Text;
				
			Response.Redirect("dealers_search_result.aspx");
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// InitializeComponent runs first so that the Load and Click handlers are attached
			// before they can fire.
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.ibtnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSearch_Click);
			this.ibtnLogin.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnLogin_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The lists and grid are bound only on the first request; on postback they keep their
			// items from view state.
			if (! Page.IsPostBack) 
			{
				// An authenticated user who asks to place an ad skips the login form entirely.
				if (User.Identity.IsAuthenticated && Request.QueryString["PlaceAd"]=="y") 
				{
					Response.Redirect("post_ad.aspx");
				}

				GetBusinessCategories();
				GetSingleDealer();
				StateGet();

				if(Request.QueryString["goto"]!=null && Request.QueryString["goto"]=="dlr")
				{
					lblMessage.Visible = true;
					lblMessage.Text = "You are not a member, please login here";
				}

				// Prefills the username saved when "remember me" was checked.
				if(Request.Cookies["classicUser"]!=null)
					txtUsername.Text = Request.Cookies["classicUser"].Value.ToString();

			}
		}
		
		public bool showMoreLink(object obj)
		{
			// Returns true only for text longer than 350 characters: 351 characters gives true,
			// 350 gives false.
			if (obj.ToString().Length > 350)
			
				return true;
			else
				return false;
		}

		public void StateGet()
		{
			Classic.clsGeneral states = new Classic.clsGeneral();
			states.VcCountryname = "233"; //for usa
			this.drpStates.DataSource = states.StateGet();
            this.drpStates.DataTextField = "vcStateName";
			this.drpStates.DataValueField = "intStateID";
			this.drpStates.DataBind();
			// Uses the same placeholder as the category list, so ibtnSearch_Click also skips index
			// 0 here.
			this.drpStates.Items.Insert(0, new ListItem("Select.....", ""));
			states.dbclose();
			states = null;			
		}
	}
}
