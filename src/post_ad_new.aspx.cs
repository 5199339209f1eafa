/*
 * Lets an admin post a classified ad for a member or dealer chosen from a list. On the first
 * request, the "type" query value decides which panels and labels show and whether price entry is
 * hidden. The year, state, make, category, part-type and member lists are then filled. Postbacks
 * from the member radio list, the member, make and category dropdowns rebind the lists that depend
 * on them or prefill the contact fields. Once validation passes, either image button runs PostAd,
 * which copies the form into a clsAdTitle, inserts it and redirects to photo upload or to the
 * member's ad list.
 */
namespace Classic {
	using System;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	

	public class post_ad_new : System.Web.UI.Page {
		/// <summary>
		/// Plain HTML checkbox read by PostAd; when checked, the price is stored as -1 instead of
		/// the text box value.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputCheckBox cbPrice;
		protected System.Web.UI.WebControls.CheckBox chkPrice;
		protected System.Web.UI.WebControls.CompareValidator cmpPrice;
		protected System.Web.UI.WebControls.DropDownList ddlCategory;
		protected System.Web.UI.WebControls.DropDownList ddlMake;
		protected System.Web.UI.WebControls.DropDownList ddlMember;
		protected System.Web.UI.WebControls.DropDownList ddlModel;
		protected System.Web.UI.WebControls.DropDownList ddlPartType;
		protected System.Web.UI.WebControls.DropDownList ddlState;
		protected System.Web.UI.WebControls.DropDownList ddlYear;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidPrice;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.WebControls.ImageButton ibtnUploadPhotos;
		protected System.Web.UI.WebControls.RadioButtonList idMember;
		protected System.Web.UI.WebControls.Label lblCall;
		protected System.Web.UI.WebControls.Label lblCategory;
		protected System.Web.UI.WebControls.Label lblCInfo;
		protected System.Web.UI.WebControls.Label lblInfo;
		protected System.Web.UI.WebControls.Label lblLocation;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Label lblPartType;
		protected System.Web.UI.WebControls.Label lblPrice;
		protected System.Web.UI.WebControls.Panel pnlPartType;
		protected System.Web.UI.WebControls.Panel pnlVehicle;
		protected System.Web.UI.WebControls.Panel pnlVhlLocation;
		/// <summary>
		/// rqlMake is retargeted at run time by BindModels, so its markup settings only hold until
		/// a make postback.
		/// </summary>
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlAdtitle;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlCategory;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlCity;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlDescription;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlMake;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlMember;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlPartType;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlPhone;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlPrice;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlState;
		protected System.Web.UI.WebControls.TextBox txtAdtitle;
		protected System.Web.UI.WebControls.TextBox txtCity;
		protected System.Web.UI.WebControls.TextBox txtDescription;
		protected System.Web.UI.WebControls.TextBox txtEngine;
		protected System.Web.UI.WebControls.TextBox txtExterior;
		protected System.Web.UI.WebControls.TextBox txtInterior;
		protected System.Web.UI.WebControls.TextBox txtMake;
		protected System.Web.UI.WebControls.TextBox txtMileage;
		protected System.Web.UI.WebControls.TextBox txtModel;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.TextBox txtPhone;
		protected System.Web.UI.WebControls.TextBox txtPrice;
		protected System.Web.UI.WebControls.TextBox txtTransmission;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;
	
		/// <summary>
		/// Query types "2" and "4", which Page_Load lays out as part ads, load categories with
		/// IntType 2; any other type, including a missing one, uses 1. The "Select..." prompt is
		/// inserted after DataBind so it lands at index 0, which BindPartTypes and PostAd read as
		/// no choice.
		/// </summary>
		private void BindCategories()
		{
			// grab the categories
			clsCategory category = new clsCategory();
			if (Request.QueryString["type"] == "2" || Request.QueryString["type"] == "4")
				category.IntType = 2;
			else category.IntType = 1;
			ddlCategory.DataSource = category.PresentCategories();
			ddlCategory.DataValueField = "intCategoryID";
			ddlCategory.DataTextField = "vcCategory";
			ddlCategory.DataBind();
			ddlCategory.Items.Insert(0,"Select...");
			category.dbclose();
			category = null;
		}
		private void BindMakes()
		{
			// grab makes
			clsAdmin admin = new clsAdmin();
			ddlMake.DataSource = admin.GetMakes();
			ddlMake.DataValueField = "intMake";
			ddlMake.DataTextField = "vcMake";
			ddlMake.DataBind();
			// Removes the "All Makes" row from the bound list so it cannot be chosen as a real
			// make.
			ListItem anyItem = ddlMake.Items.FindByText("All Makes");
			ddlMake.Items.Remove(anyItem);
			ddlMake.Items.Insert(0,"Select...");
			admin.dbclose();
			admin = null;
		}
		/// <summary>
		/// A radio value of "1" lists members; any other value, including no selection, lists
		/// dealers. The prompt goes in after binding so that index 0 means no member chosen.
		/// </summary>
		private void BindMembers()
		{
			// grab the member categories
			clsMember mem = new clsMember();

			if (idMember.SelectedValue =="1")
				mem.CUserType = "member";	        
			else
				mem.CUserType = "dealer";	

			ddlMember.DataSource = mem.GetAllMembers();
			ddlMember.DataTextField = "vcUsername";
			ddlMember.DataValueField = "intMemberId";	
			ddlMember.DataBind();
			mem.dbclose();
			mem = null;
			ddlMember.Items.Insert(0,"Select Member/Dealer");
		}
		private void BindModels()
		{
			// Clearing first keeps a rebind from appending models to those of the previous make.
			ddlModel.Items.Clear();
			if (ddlMake.SelectedIndex > 0)
			{
				clsModel model = new clsModel();
				model.IntMake = Convert.ToInt32(ddlMake.SelectedItem.Value);
				ddlModel.DataSource = model.PresentModelsByMake();
				ddlModel.DataValueField = "intModel";
				ddlModel.DataTextField = "vcModel";
				ddlModel.DataBind();
				model.dbclose();
				model = null;
			
				// With a real make picked and no typed make, the validator moves to the dropdown
				// and rejects the prompt; when the prompt is chosen it moves back to the free-text
				// box with an empty initial value, so one of the two must be filled.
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
				rqlMake.InitialValue="";
				rqlMake.ErrorMessage = "Enter Make";
			}
			ddlModel.Items.Insert(0,"Select...");
		}
		private void BindPartTypes()
		{
			// The selected category's value is passed as IntType to fetch its part types; at index
			// 0, as on first load, only the prompt is left in the list.
			ddlPartType.Items.Clear();
			if (ddlCategory.SelectedIndex > 0)
			{
				clsCategory type = new clsCategory();
				type.IntType = Convert.ToInt32(ddlCategory.SelectedItem.Value);
				ddlPartType.DataSource = type.PresentPartTypeOfCategory();
				ddlPartType.DataValueField = "intPartTypeID";
				ddlPartType.DataTextField = "vcPartType";
				ddlPartType.DataBind();
				type.dbclose();
				type = null;
			}
			ddlPartType.Items.Insert(0,"Select...");
		}
		private void BindYears()
		{
			// Years run from the configured StartYear up to next year inclusive: with StartYear N
			// and current year Y the list holds N through Y+1. The setting must exist and parse as
			// an integer or the page load fails.
			DateTime dtCurrent = DateTime.Now.AddYears(1);
			for (int year = int.Parse(System.Configuration.ConfigurationSettings.AppSettings["StartYear"].ToString()); year <= dtCurrent.Year;year++)
				ddlYear.Items.Add(year.ToString());
		}
		private void chkPrice_CheckedChanged(object sender, System.EventArgs e)
		{
			// Checking the box disables both the price box and its required validator, so an empty
			// price then passes validation.
			if (chkPrice.Checked)
			{
				txtPrice.Enabled = false;
				rqlPrice.Enabled = false;
			}
			else
			{
				txtPrice.Enabled = true;
				rqlPrice.Enabled = true;
			}
		}
		private void ddlCategory_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindPartTypes();
		}
		private void ddlMake_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindModels();

			// Startup script puts focus on the refreshed model list after the make postback.
			Page.RegisterStartupScript("SetFocus","<script>document.getElementById('" + ddlModel.ClientID + "').focus();</script>");
		}
		private void ddlMember_SelectedIndexChanged(object sender, System.EventArgs e)
		{

			// Index 0 is the inserted prompt, so no lookup is made for it.
			if (ddlMember.SelectedIndex <= 0)
				return;
			clsBusinessCategory BusDet = new clsBusinessCategory();
			BusDet.IntMemberId = Convert.ToInt32(ddlMember.SelectedItem.Value);
						
			SqlDataReader sqlDr;
			sqlDr = BusDet.GetMembersBuisnessDetails();
			
			if ( sqlDr.HasRows)
			{				
				// Each row overwrites the fields, so the last row's non-null values win.
				while (sqlDr.Read())
				{
					if (sqlDr["vcPhone"] != System.DBNull.Value)
						txtPhone.Text = sqlDr["vcPhone"].ToString();
					if (sqlDr["vcCity"] != System.DBNull.Value)
						txtCity.Text = sqlDr["vcCity"].ToString();
					// The state list is rebound for the member's country before the state name is
					// looked up, so the match is made against that country's states; an unmatched
					// name gives IndexOf -1 and clears the selection.
					if (sqlDr["intCountry"] != System.DBNull.Value)
						StateGet(sqlDr["intCountry"].ToString());
					if (sqlDr["vcState"] != System.DBNull.Value)
						ddlState.SelectedIndex =ddlState.Items.IndexOf(ddlState.Items.FindByText((string)sqlDr["vcState"]));
				}
				
			}
			else
			{
				// Without business details the state list goes back to the default country used on
				// first load, and phone and city are emptied.
				StateGet("233");
				txtPhone.Text = "";
				txtCity.Text = "";
			}
			
			// The reader is closed before dbclose is called on its owner.
			sqlDr.Close();				
						
			BusDet.dbclose();
			BusDet = null;
		}
		/// <summary>
		/// PostAd(0) redirects to the ad list once saved; the photo button below passes 1 to go to
		/// photo upload instead.
		/// </summary>
		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (Page.IsValid)
				PostAd(0);
		}
		private void ibtnUploadPhotos_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (Page.IsValid)
				PostAd(1);
		}
		private void idMember_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindMembers();
		}
		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			// Wiring handlers before base.OnInit ensures Page_Load and the control events are
			// attached before the page raises them.
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.idMember.SelectedIndexChanged += new System.EventHandler(this.idMember_SelectedIndexChanged);
			this.ddlMember.SelectedIndexChanged += new System.EventHandler(this.ddlMember_SelectedIndexChanged);
			this.ddlMake.SelectedIndexChanged += new System.EventHandler(this.ddlMake_SelectedIndexChanged);
			this.ddlCategory.SelectedIndexChanged += new System.EventHandler(this.ddlCategory_SelectedIndexChanged);
			this.ibtnUploadPhotos.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnUploadPhotos_Click);
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);	
		}
		#endregion
		private void Page_Load(object sender, System.EventArgs e)
		{
			txtPrice.Attributes.Add("onChange","fnPriceChange()");
			// Only the first request binds the lists; postbacks keep their items from view state.
			// With no "type" value nothing is bound at all, and values other than "1" to "4" bind
			// the lists with the markup layout unchanged.
			if (!Page.IsPostBack)
			{
				if (Request.QueryString["type"] != null)
				{
					if (Request.QueryString["type"] == "1")
					{
						lblInfo.Text = "Vehicle Information";
						lblCategory.Text = "Vehicle Category";
						pnlPartType.Visible = false;
						pnlVehicle.Visible = true;
						pnlVhlLocation.Visible = true;
						lblLocation.Text = "Vehicle Location";
						lblCInfo.Text = "Contact Information to Display";

					}
					else if (Request.QueryString["type"]=="2")
					{
						lblInfo.Text = "Part Information";
						lblCategory.Text = "Part Category";
						pnlPartType.Visible = true;
						pnlVehicle.Visible = false;
						pnlVhlLocation.Visible = true;
						lblLocation.Text = "Part Location";
						lblCInfo.Text = "Contact Information to Display";
						// Part categories post back on change so ddlCategory_SelectedIndexChanged
						// can load that category's part types.
						ddlCategory.AutoPostBack=true;

					}
					else if (Request.QueryString["type"] == "3")
					{
						lblInfo.Text = "Vehicle Information";
						lblCategory.Text = "Vehicle Category";
						pnlPartType.Visible = false;
						pnlVehicle.Visible = true;
						pnlVhlLocation.Visible = false;
						lblCInfo.Text = "Contact Information";

					}
					else if (Request.QueryString["type"]=="4")
					{
						lblInfo.Text = "Part Information";
						lblCategory.Text = "Part Category";
                        pnlVhlLocation.Visible = false;
						rqlCategory.ErrorMessage = "Part Category";
						pnlPartType.Visible = true;
						pnlVehicle.Visible = false;
						ddlCategory.AutoPostBack=true;
						lblCInfo.Text = "Contact Information";

					}
					// Types "3" and "4" hide the price entry and turn off both price validators,
					// showing only lblPrice.
					if (Request.QueryString["type"] == "3" || Request.QueryString["type"] == "4")
					{
						txtPrice.Visible = false;
						rqlPrice.Enabled = false;
						cmpPrice.Enabled = false;
						cbPrice.Visible = false;
						lblCall.Visible = false;
						lblPrice.Visible = true;
					}
					// BindPartTypes must follow BindCategories because it reads the category
					// selection; on first load that is the prompt, so it adds only its own prompt.
					BindYears();
					StateGet("233");
					BindMakes();
					BindCategories();
					BindPartTypes();
					BindMembers();
				}
			}
		}
		/// <summary>
		/// Each pair of spaces becomes one &amp;nbsp; first, so "a   b" with three spaces turns
		/// into "a&amp;nbsp; b". With allow false, angle brackets and double quotes are then
		/// encoded. Every line read, the last included, gets a trailing &lt;br&gt;: "x\r\ny"
		/// returns "x&lt;br&gt;y&lt;br&gt;", and an empty string returns "".
		/// </summary>
		public static string parsetext(string text, bool allow)
		{
			System.Text.StringBuilder stb = new System.Text.StringBuilder(text);
			
			// Replace double spaces with a non-breaking space:
			stb.Replace("  ", "&nbsp;");

			if(!allow)
			{
				// Encode HTML if not allowed
				stb.Replace("<","&lt;");
				stb.Replace(">","&gt;");
				stb.Replace("\"", "&quot;");
			}

			System.IO.StringReader slr = new System.IO.StringReader(stb.ToString());
			System.IO.StringWriter slw = new System.IO.StringWriter();
			while(slr.Peek() > -1)
				slw.Write(slr.ReadLine()+"<br>");

			return (slw.GetStringBuilder().ToString());
		}

		/// <summary>
		/// The argument only picks the redirect target: 1 goes to photo upload and any other value
		/// to the ad list.
		/// </summary>
		private void PostAd(int to)
		{
			clsAdTitle adTitle = new clsAdTitle();

			adTitle.IntMemberId = Convert.ToInt32(ddlMember.SelectedItem.Value);
			adTitle.BInventory = false;
			adTitle.VcStockNumber = "";
			adTitle.BAuction = true;
			adTitle.VcTitle = txtAdtitle.Text.Trim();
			
			// A checked cbPrice stores -1, an empty box stores 0, and other text goes through
			// Convert.ToDecimal, which throws on text that is not a number.
			if (cbPrice.Checked)
				adTitle.MPrice = Convert.ToDecimal("-1");
			else
				if (txtPrice.Text != "")
				adTitle.MPrice = Convert.ToDecimal(txtPrice.Text);
			else
				adTitle.MPrice = 0;

			adTitle.VcYear = ddlYear.SelectedItem.Value;

			// A chosen list item stores both its id and text; otherwise the id is 0 and the typed
			// text is used. Model follows the same rule.
			if (ddlMake.SelectedIndex > 0)
			{
				adTitle.IntMake = Convert.ToInt32(ddlMake.SelectedValue);
				adTitle.VcMake = ddlMake.SelectedItem.Text;
			}
			else
			{
				adTitle.IntMake = 0;
				adTitle.VcMake = txtMake.Text.Trim();
			}

			if (ddlModel.SelectedIndex > 0)
			{
				adTitle.IntModel = Convert.ToInt32(ddlModel.SelectedValue);
				adTitle.VcModel = ddlModel.SelectedItem.Text;
			}
			else
			{
				adTitle.IntModel = 0;
				adTitle.VcModel =txtModel.Text.Trim();
			}

			// With the model prompt selected and no typed model, only a message is shown and
			// nothing is inserted, because every other field is set in the else branch.
			if(ddlModel.SelectedIndex==0 && txtModel.Text.Trim().Length==0)
			{
				lblMessage.Visible = true;
				lblMessage.Text = "Please Enter Model";
			}
			else
			{
				adTitle.IntCategoryID = Convert.ToInt32(ddlCategory.SelectedValue);
				adTitle.VcEngine = txtEngine.Text;
				adTitle.VcTransmission = txtTransmission.Text;
				adTitle.VcInteriorColor = txtInterior.Text;
				adTitle.VcExteriorColor = txtExterior.Text;
				adTitle.VcMileage = txtMileage.Text;            

				if (ddlPartType.SelectedIndex > 0)
					adTitle.VcPartName = ddlPartType.SelectedItem.Text;
				else
					adTitle.VcPartName = "";

				adTitle.VcDescription = parsetext(txtDescription.Text,false);
				adTitle.VcCity = txtCity.Text;

				if (ddlState.SelectedIndex >0)
					adTitle.VcState = ddlState.SelectedItem.Text;
				else
					adTitle.VcState = "";

				adTitle.VcName ="";
				adTitle.VcPhone = txtPhone.Text;
				adTitle.VcEmail = "";
				// The ad expires 90 days from the time of posting; plan and type come straight
				// from the query string, and Convert.ToInt32 turns a missing value into 0.
				adTitle.ExDate = DateTime.Now.AddDays(90);
				adTitle.IntAdPlan = Convert.ToInt32(Request.QueryString["plan"]);

				adTitle.IntAdType = Convert.ToInt32(Request.QueryString["type"]);

				adTitle.IntStatus = 2;

				int adRes =0;
				adRes =adTitle.AdTitleInsertFromAdmin();
				// The new ad id is read before adTitle is released, since the photo-upload
				// redirect needs it.
				int AdTitleid =adTitle.IntAdTitle;

				// A result of 0 redirects only when IntSuccess is also 1; any other result closes
				// the connection and shows a general error.
				if (adRes == 0)
					{
						if (adTitle.IntSuccess ==1)
						{
							adTitle.dbclose();
							adTitle =null;

							if (to == 1)
								Response.Redirect("post_ad_upload_photos.aspx?nav=ADM&adid=" + AdTitleid + "&plan="+Request.QueryString["plan"]+"&mid="+ddlMember.SelectedItem.Value);
							else
								Response.Redirect("ads_list.aspx?nav=ADM&mid="+ddlMember.SelectedItem.Value);

						}
					}
					else
					{
						adTitle.dbclose();
						adTitle =null;
						lblMessage.Visible = true;
						lblMessage.Text = "Please check all the fields";
					}
			}
		}
		/// <summary>
		/// The country value is passed through VcCountryname. Every call rebinds the list and
		/// resets it to the prompt, so a caller wanting a particular state must select it
		/// afterwards, as ddlMember_SelectedIndexChanged does.
		/// </summary>
		public void StateGet(string intCountry)
		{
			clsGeneral objState = new clsGeneral();
			objState.VcCountryname = intCountry;
			ddlState.DataSource = objState.StateGet();
			ddlState.DataTextField = "vcStateName";
			ddlState.DataValueField = "intStateID";
            ddlState.DataBind();
			ddlState.Items.Insert ( 0, "Select..." );
			ddlState.SelectedIndex = 0;
			objState.dbclose();
			objState = null;
		}
	}
}
