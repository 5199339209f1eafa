/*
 * Shows a dealer site's contact form and mails what a visitor enters. On the first request it
 * reads the dealer id from the "mid" cookie, loads the site's stylesheet colour, contact text and
 * title, and fills the country and then the state dropdowns. Changing the country switches between
 * the state dropdown and a free-text state box, and turns that box's validator on or off to match.
 * On a valid submit it looks up an e-mail for the same cookie id through clsMember and builds an
 * HTML body from the form fields in SendMail. It then redirects to the thank-you page, or shows
 * the returned error in lblMessage.
 */
#region "Namespaces"

using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

#endregion

namespace Classic
{
	public class dealer_website_contact_us : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblContactUs;
		protected System.Web.UI.WebControls.Literal ltStyleSheet;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.TextBox txtAddress;
		protected System.Web.UI.WebControls.TextBox txtCity;
		protected System.Web.UI.WebControls.TextBox txtZipCode;
		protected System.Web.UI.WebControls.DropDownList ddlState;
		protected System.Web.UI.WebControls.TextBox txtPhone;
		protected System.Web.UI.WebControls.TextBox txtFax;
		protected System.Web.UI.WebControls.TextBox txtEmailAddress;
		protected System.Web.UI.WebControls.TextBox txtComments;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;
		protected System.Web.UI.WebControls.RadioButton rdbMr;
		protected System.Web.UI.WebControls.RadioButton rdbMrs;
		protected System.Web.UI.WebControls.RadioButton rdbMiss;
		protected System.Web.UI.WebControls.DropDownList ddlCountry;
		protected System.Web.UI.WebControls.TextBox txtState;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrName;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrAddress;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrCity;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrZipCode;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrCountry;
		protected System.Web.UI.WebControls.RegularExpressionValidator regZip;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrStatetxt;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrState;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrPhone;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrEmail;
		protected System.Web.UI.WebControls.RegularExpressionValidator valRegEmail;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		
		#region"PAGE LOAD"

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binding runs only on the first request. On postbacks the dropdowns keep their items
			// and selection through view state, so binding again would reset the visitor's choice.
			if(!Page.IsPostBack)
			{
				clsWebsite objWebsite=new clsWebsite();
				// Requires the "mid" cookie to hold an integer, because int.Parse throws on
				// anything else.
				objWebsite.IntDealerId=int.Parse(Request.Cookies["mid"].Value);
				SqlDataReader sdr=objWebsite.SelectDealerSiteDetailsByDealerId();
				if(sdr.Read())
				{
                    // Builds the link from the stored colour name. For example, "blue" gives href
                    // "Controls/blue_ style_sheet.css", with the space kept exactly as written.
                    ltStyleSheet.Text = "<link href=\"Controls/" + sdr["vcsitecolor"].ToString() + "_ style_sheet.css\" type=\"text/css\" rel=\"stylesheet\">";
                    lblContactUs.Text=sdr["vcContactText"].ToString();
					// Title here is the private string field declared below, not the page's own
					// title property.
					Title=sdr["vcSiteTitle"].ToString();
				}

				// Closes the reader before dbclose, and both before the dropdown binders, which
				// each open their own clsGeneral.
				sdr.Close();
				objWebsite.dbclose();
				objWebsite=null;
				// Countries must be bound first, because BindDataToddlState reads ddlCountry's
				// selected item.
				BindDataToddlCountry();
				BindDataToddlState();
			}
		}
		#endregion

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
			ddlCountry.SelectedIndexChanged += new System.EventHandler(this.ddlCountry_SelectedIndexChanged);
			ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		
		/// <summary>
		/// Hides the inherited Page.Title, so assignments to Title in this class write this field.
		/// </summary>
		private string Title="";

		#region "Bind dropdown of countries"

		/// <summary>
		/// Uses CountrySelectAll rows, with intCountry as each item's value and CName as its text.
		/// </summary>
		private void BindDataToddlCountry()
		{
			clsGeneral objGeneral=new clsGeneral();
			ddlCountry.DataSource=objGeneral.CountrySelectAll();
			ddlCountry.DataValueField="intCountry";
			ddlCountry.DataTextField="CName";
			ddlCountry.DataBind();
			// Inserted after DataBind, because binding clears the item list and would drop the
			// placeholder.
			ddlCountry.Items.Insert(0,"Select...");
			objGeneral.dbclose();
			objGeneral=null;
		}
		#endregion

		#region "Bind dropdown of states"

		/// <summary>
		/// Also serves as the "show dropdown" half of the country toggle. It hides txtState and
		/// disables its validator, the reverse of the else branch in
		/// ddlCountry_SelectedIndexChanged.
		/// </summary>
		private void BindDataToddlState()
		{
			txtState.Visible=false;
			valrStatetxt.Enabled=false;
			
			ddlState.Visible=true;
			clsGeneral objGeneral=new clsGeneral();
			// The selected country's value is handed to StateGet through VcCountryname.
			objGeneral.VcCountryname =ddlCountry.SelectedItem.Value;
			ddlState.DataSource=objGeneral.StateGet();
			ddlState.DataTextField="vcStateName";
			ddlState.DataValueField="intStateID";
			ddlState.DataBind();
			ddlState.Items.Insert(0,"Select...");
			objGeneral.dbclose();
			objGeneral=null;
		}
		#endregion
		
		#region "SEND MAIL TO DEALER"

		/// <summary>
		/// Returns true only when clsGeneral.SendMail returns 0. Any other result copies that
		/// object's VcErrorMsg into lblMessage and returns false.
		/// </summary>
		private bool SendMail(string ToMailId)
		{
			string Subject="",Body="",Prefix="";

			// The address passed in travels in the Subject variable, which becomes the second
			// argument of clsGeneral.SendMail.
			Subject=ToMailId;
			
			// If no radio button is checked, the prefix stays empty. Otherwise it is joined to the
			// name with no space between them.
			if(rdbMiss.Checked)
				Prefix="Miss.";
			else if(rdbMr.Checked)
				Prefix="Mr.";
			else if(rdbMrs.Checked)
				Prefix="Mrs.";

			// Lines are separated with <br>, so the body is HTML. The name is the only field that
			// is not trimmed.
			Body="Name : "+Prefix +txtName.Text;
			Body=Body+"<br>Address : "+txtAddress.Text.Trim();
			Body=Body+"<br>City : "+txtCity.Text.Trim();
			Body=Body+"<br>Zip Code : "+txtZipCode.Text.Trim();
			Body=Body+"<br>Country : "+ddlCountry.SelectedItem.Text;
			// txtState is visible only after a country other than the two listed ones was picked,
			// and view state keeps that choice across postbacks.
			if(txtState.Visible)
				Body=Body+"<br>State : "+txtState.Text.Trim();
			else
				Body=Body+"<br>State : "+ddlState.SelectedItem.Text;
			Body=Body+"<br>Phone : "+txtPhone.Text.Trim();
			// The fax and comments lines are added only when they are non-blank after trimming.
			if(txtFax.Text.Trim().Length>0)
			Body=Body+"<br>Fax : "+txtFax.Text.Trim();
			Body=Body+"<br>Email Address : "+txtEmailAddress.Text.Trim();
			if(txtComments.Text.Trim().Length>0)
			Body=Body+"<br>Comments : "+txtComments.Text.Trim();

			clsGeneral objGeneral=new clsGeneral();

			int intResult=objGeneral.SendMail(txtEmailAddress.Text.Trim(),Subject,"DemoCarsPortal : Contact Us",Body);

			if(intResult==0) 
				return true;
			else
			{
				lblMessage.Text=objGeneral.VcErrorMsg;
				return false;
			}
		}
		#endregion
		
		#region "SUBMIT"

		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Page.IsValid reflects the validators the image button ran before this handler. If
			// any of them failed, nothing is looked up or sent.
			if(Page.IsValid)
			{
				//send email to dealer
				clsMember objMem=new clsMember();
				// The same cookie id that chose the site is used here as the member id.
				objMem.IntMemberId=int.Parse(Request.Cookies["mid"].Value);
				SqlDataReader Dread=objMem.MemberDeatails();
				if(Dread.Read())
				{
					// Closes the connection in each branch before anything else happens, because
					// Response.Redirect ends the request and any code after it never runs.
					if(SendMail(Dread["vcEmail"].ToString()))
					{
						objMem.dbclose();
						objMem=null;
						Response.Redirect("dealer_website_contact_us_thankyou.aspx");
					}
					else
					{
						objMem.dbclose();
						objMem=null;
					}

				}
				else
				{
					// If no member row is found, clsMember's error text is shown instead of
					// sending mail.
					lblMessage.Text=objMem.VcErrorMsg;
					objMem.dbclose();
					objMem=null;
				}
			}
		}

		#endregion

		#region "SELECTED INDEX CHANGED OF COUNTRY DROPDOWN"

		private void ddlCountry_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only the values "233" and "43" bring back the state dropdown. Any other value,
			// including the placeholder, shows txtState and enables its required validator.
			if(ddlCountry.SelectedItem.Value=="233" || ddlCountry.SelectedItem.Value=="43")
				BindDataToddlState();
			else
			{
				txtState.Visible=true;
				valrStatetxt.Enabled=true;

				ddlState.Visible=false;
			}
		}
		#endregion

	}
}
