/*
 * Runs a members' page for historical valuations with three searches over per-month values: a
 * quick lookup for one year, make, model and condition, a top-ten list of fastest appreciating
 * cars, and the member's saved portfolio. Page_Load checks the "mid" cookie against subscriber
 * rows and keeps the result in ViewState["subscription"], which every search button reads before
 * doing anything. Each search builds a pivot SQL string with one column per month and a percentage
 * change, splits the result by column position into three DataTables and binds them to three
 * side-by-side grids that page together. The grids' item events then format, rank and link rows,
 * add or delete portfolio entries, and pass chart data to other pages through Session.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using FredCK.FCKeditorV2;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Security.Cryptography; 
using System.Web.Mail;
using System.Net.Mail;

namespace Classic
{
	/// <summary>
	/// Historical valuation tracker page for members.
	/// </summary>
	public class members_my_valuation_guide_old : System.Web.UI.Page 
	{
		/// <summary>
		/// Controls are matched by name to the page markup; each search section has its own lists,
		/// grids and panel, and every search handler resets the other sections' selections before
		/// running.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ddlFFMonth;
		protected System.Web.UI.WebControls.DropDownList ddlFFVcYear;
		protected System.Web.UI.WebControls.DropDownList ddlFFyear;
		protected System.Web.UI.WebControls.DropDownList ddlFMonth;
		protected System.Web.UI.WebControls.DropDownList ddlFTMonth;
		protected System.Web.UI.WebControls.DropDownList ddlFTVcYear;
		protected System.Web.UI.WebControls.DropDownList ddlFTYear;
		protected System.Web.UI.WebControls.DropDownList ddlFYear;
		protected System.Web.UI.WebControls.DropDownList ddlTMonth;
		protected System.Web.UI.WebControls.DropDownList ddlTYear;
		protected System.Web.UI.WebControls.DropDownList ddlVProFMonth;
		protected System.Web.UI.WebControls.DropDownList ddlVProFYear;
		protected System.Web.UI.WebControls.DropDownList ddlVProModel;
		protected System.Web.UI.WebControls.DropDownList ddlVProTMonth;
		protected System.Web.UI.WebControls.DropDownList ddlVProTYear;
		protected System.Web.UI.WebControls.DataGrid dgFastest1;
		protected System.Web.UI.WebControls.DataGrid dgFastest2;
		protected System.Web.UI.WebControls.DataGrid dgFastest3;
		protected System.Web.UI.WebControls.DataGrid dgQuickValuation1;
		protected System.Web.UI.WebControls.DataGrid dgQuickValuation2;
		protected System.Web.UI.WebControls.DataGrid dgQuickValuation3;
		protected System.Web.UI.WebControls.DataGrid dgValuationPortfolio1;
		protected System.Web.UI.WebControls.DataGrid dgValuationPortfolio2;
		protected System.Web.UI.WebControls.DataGrid dgValuationPortfolio3;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div3;
		protected System.Web.UI.WebControls.DropDownList drpCondition;
		protected System.Web.UI.WebControls.DropDownList drpFCondition;
		protected System.Web.UI.WebControls.DropDownList drpFMake;
		protected System.Web.UI.WebControls.DropDownList drpFModel;
		protected System.Web.UI.WebControls.DropDownList drpMake;
		protected System.Web.UI.WebControls.DropDownList drpModel;
		protected System.Web.UI.WebControls.DropDownList drpYears;
		protected System.Web.UI.WebControls.ImageButton ibtnShowValues;
		protected System.Web.UI.WebControls.ImageButton ibtnShowVehicles;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.WebControls.Label lblCopyRight;
		protected System.Web.UI.WebControls.Label lblMsg;
		protected System.Web.UI.WebControls.Panel pnlFastest;
		protected System.Web.UI.WebControls.Panel pnlQuickValuation;
		protected System.Web.UI.WebControls.Panel pnlValuationProfile;
		protected System.Web.UI.HtmlControls.HtmlTable Table117;

		/// <summary>
		/// Holds the result of GetEvalDetails or GetFastestAppreciatingCars for the current request
		/// only, since page fields are rebuilt on every postback.
		/// </summary>
		private DataSet myDS;
		/// <summary>
		/// The third-grid table last built by GetEvalDetails, GetFastestAppreciatingCars,
		/// GetHVTDetails or GetFastHVTDetails in this request. GetRank walks it while dgFastest3
		/// binds, so it must be filled before that DataBind. The portfolio methods declare a local
		/// dt3 and leave this field untouched.
		/// </summary>
		private System.Data.DataTable dt3;

		/// <summary>
		/// Attaches every control event to its handler; because OnInit calls it, the handlers are
		/// in place before postback events are raised and before Load fires.
		/// </summary>
		private void InitializeComponent()
		{    
			this.drpYears.SelectedIndexChanged += new System.EventHandler(this.drpYears_SelectedIndexChanged);
			this.drpMake.SelectedIndexChanged += new System.EventHandler(this.drpMake_SelectedIndexChanged);
			this.drpModel.SelectedIndexChanged += new System.EventHandler(this.drpModel_SelectedIndexChanged);
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.ibtnShowValues.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnShowValues_Click);
			this.drpFMake.SelectedIndexChanged += new System.EventHandler(this.drpFMake_SelectedIndexChanged);
			this.ibtnShowVehicles.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnShowVehicles_Click);
			this.dgQuickValuation1.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgQuickValuation1_ItemCreated);
			this.dgQuickValuation1.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgQuickValuation1_ItemCommand);
			this.dgQuickValuation1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgQuickValuation1_PageIndexChanged);
			this.dgQuickValuation1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgQuickValuation1_ItemDataBound);
			this.dgQuickValuation2.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgQuickValuation2_ItemDataBound);
			this.dgQuickValuation3.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgQuickValuation3_ItemCreated);
			this.dgQuickValuation3.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgQuickValuation3_ItemCommand);
			this.dgQuickValuation3.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgQuickValuation3_PageIndexChanged);
			this.dgQuickValuation3.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgQuickValuation3_ItemDataBound);
			this.dgFastest1.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgFastest1_ItemCommand);
			this.dgFastest1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgFastest1_ItemDataBound);
			this.dgFastest2.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgFastest2_ItemDataBound);
			this.dgFastest3.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgFastest3_ItemCreated);
			this.dgFastest3.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgFastest3_ItemCommand);
			this.dgFastest3.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgFastest3_PageIndexChanged);
			this.dgFastest3.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgFastest3_ItemDataBound);
			this.dgValuationPortfolio1.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgValuationPortfolio1_ItemCommand);
			this.dgValuationPortfolio1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgValuationPortfolio1_ItemDataBound);
			this.dgValuationPortfolio2.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgValuationPortfolio2_ItemDataBound);
			this.dgValuationPortfolio3.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgValuationPortfolio3_ItemCreated);
			this.dgValuationPortfolio3.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgValuationPortfolio3_ItemCommand);
			this.dgValuationPortfolio3.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgValuationPortfolio3_PageIndexChanged);
			this.dgValuationPortfolio3.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgValuationPortfolio3_ItemDataBound);
			this.ddlFFVcYear.SelectedIndexChanged += new System.EventHandler(this.ddlFFVcYear_SelectedIndexChanged);
			this.ddlFTVcYear.SelectedIndexChanged += new System.EventHandler(this.ddlFTVcYear_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent runs first so the Load handler and control events are attached
		/// before the base Init processing continues.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}		
		#endregion

		/// <summary>
		/// Event called for message. to populate Years and other controls.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// On the first request only: work out the subscription, fill every dropdown and set
			// the default sorting. Postbacks get these values back from view state.
			if (!IsPostBack)
			{
				// Starts as not subscribed, so a missing or blank "mid" cookie leaves the visitor
				// treated as a non-subscriber.
				ViewState["subscription"] = false;
				if (Request.Cookies["mid"] != null && Request.Cookies["mid"].Value.Trim() != "")
				{
					int nId = 0;
					string strid = "";
					strid = Request.Cookies["mid"].ToString();

					if (Request.Cookies["mid"] != null)
					{
						// int.Parse throws for a non-numeric cookie value, so the cookie must hold
						// the numeric member id.
						nId = int.Parse(Request.Cookies["mid"].Value);
					
						clsMember objMember = new clsMember();
						objMember.IntMemberId = nId;

						bool flgExpiryCheck = false;
						System.DateTime date = System.DateTime.Now;
						
						SqlDataReader objData = objMember.GetMemberHVTSubsciberDetails();

						if(objData != null)
						{
							// A row only counts while its expiry is now or later; such a row sets
							// ViewState["subscription"] from its user type, so the last unexpired
							// row read decides that value, while flgExpiryCheck records whether
							// any unexpired "member" row was seen. Expired rows change nothing.
							while(objData.Read())
							{
								System.DateTime dtMemberExpiryDate = Convert.ToDateTime(objData["dtExpiresOn"].ToString().Trim());
								// Example: now is the 10th at 14:00 and dtExpiresOn is the 10th at
								// 00:00; Compare returns a positive value because Now includes the
								// time of day, so the row counts as expired. An expiry on the 11th
								// still counts.
								if (System.DateTime.Compare(date,dtMemberExpiryDate) < 0 || System.DateTime.Compare(date,dtMemberExpiryDate) == 0)
								{
									if ( objData["cUserType"].ToString().Trim() == "member")
									{
										flgExpiryCheck =  true;
										ViewState["subscription"] = true;
									}
									else
										ViewState["subscription"] = false;
								}
							}
						}
						else
						{
							ViewState["subscription"] = false;
						}
						
						objMember.dbclose();
						objMember = null;
						
						// Without an unexpired member row all three search buttons show the
						// subscribe image, and their click handlers redirect instead of searching.
						if (flgExpiryCheck == false)
						{
							ViewState["subscription"] = false;
							ibtnSubmit.ImageUrl = "images/buttons/but_subscribe_now.gif";
							ibtnShowValues.ImageUrl = "images/buttons/but_subscribe_now.gif";
							ibtnShowVehicles.ImageUrl = "images/buttons/but_subscribe_now.gif";
						}
					}
				}
				// Fills the quick-lookup year list and, through the chain PopulateYears to
				// GetMakesForYear to GetModelsForMakeAndYear, its makes and models.
				PopulateYears();
				// Fills the six month/year range lists used by the three sections.
				PopulateEvalDate();
				
				// Builds both vehicle-year lists for the fastest cars section;
				// PopulateToYearsFastestAppCar in turn fills makes and models for the chosen
				// range.
				PopulateFromYearsFastestAppCar();
				GetFastAppCarMakesForYear();
				GetFastAppCarModelsForMakeAndYear();
				
				// The quick-lookup condition list gets only its placeholder here;
				// drpModel_SelectedIndexChanged adds Excellent, Good and Fair once a model is
				// chosen. The fastest cars condition list is filled now, with the condition column
				// names as values.
				drpCondition.Items.Insert(0,new ListItem("Select Vehicle Condition","0"));
				drpFCondition.Items.Insert(0 , new ListItem("Select Vehicle Condition" , "0"));
				drpFCondition.Items.Insert(1 , new ListItem("Excellent" , "vcExcellent"));
				drpFCondition.Items.Insert(2 , new ListItem("Good" , "vcGood" ));
				drpFCondition.Items.Insert(3 , new ListItem("Fair" , "vcFair"));
				
				// All three result sets start sorted on the "Per" percentage column, descending.
				// These strings go straight into the ORDER BY clause and are toggled by header
				// clicks in the grids' ItemCommand handlers.
				ViewState["QV_SortOrder"] = "Desc";
				ViewState["QV_SortTRCol"] = "Per";
				ViewState["VP_SortOrder"] = "Desc";
				ViewState["VP_SortTRCol"] = "Per";
				ViewState["FAV_SortOrder"] = "Desc";
				ViewState["FAV_SortTRCol"] = "Per";
			}
			// Runs on every request, so the client-side Validate() check is attached to the quick
			// lookup button for subscribers only; non-subscribers post back and are redirected.
			if (Convert.ToBoolean(ViewState["subscription"]))
			{
				ibtnSubmit.Attributes.Add("onclick", "return Validate();");
			}
		}

		#region Setting Controls

		/// <summary>
		/// Function to populate Years to the controls
		/// </summary>
		private void PopulateYears()
		{
			// Year list for the quick lookup, taken from the same year query as the fastest cars
			// lists.
			clsMake objMake = new clsMake();
			// With rows the list is rebound to vcYear; with no rows it keeps its items and only
			// gains the placeholder below.
			SqlDataReader objReader = objMake.GetAllIVYears();
			if (objReader.HasRows)
			{
				drpYears.DataSource = objReader;
				drpYears.DataTextField = "vcYear";
				drpYears.DataBind();
			}
			objMake.dbclose();
			objMake = null;
			// The placeholder sits at index 0 with value "0"; every handler treats SelectedIndex 0
			// as nothing chosen.
			drpYears.Items.Insert(0,new ListItem("Select Year","0"));
			drpYears.Width = 200;
			// Rebuilds makes and, through them, models so all three lists match the chosen year.
			GetMakesForYear();
		}

		/// <summary>
		/// Function to populate From Years like jan1999, Dec 1999 etc.
		/// </summary>
		private void PopulateEvalDate()
		{
			string strMonth;
			int i;
			clsMake objMake = new clsMake();
			// The latest evaluation date decides the last month listed; with no row the current
			// month is used.
			SqlDataReader objReader = objMake.GetMaxEvalDate();
			DateTime dtEval;
			if (objReader.HasRows)
			{
				objReader.Read();
				dtEval = objReader.GetDateTime(0);
				i = dtEval.Year;
				// "MMM" is formatted by the current culture, so it only matches the abbreviations
				// in strMonths when months are written in English.
				strMonth = dtEval.Date.ToString("MMM");
			}
			else
			{
				i = DateTime.Now.Date.Year;
				strMonth = DateTime.Now.Date.ToString("MMM");
			}
			
			objMake.dbclose();
			objMake = null;

			string[] strMonths = { "Jan" , "Feb" , "Mar" , "Apr" , "May" , "Jun" , "Jul" , "Aug" , "Sep" , "Oct" , "Nov" , "Dec" };
			string strYear = "";

			// Adds every month from Jan 2002 to the six range lists. Example: latest evaluation in
			// Mar of the current year gives " Jan/2002 " through " Mar/<current year> ". The break
			// leaves only the month loop, so any later year up to the current one is still added
			// in full.
			for (int nYear = 2002 ; nYear <= System.DateTime.Now.Date.Year ; nYear ++)
			{
                foreach(string nMonth in strMonths)
				{
					strYear = "";
					// Items carry a leading and trailing space, e.g. " Jan/2002 "; readers split
					// on '/' and rely on Trim in GetMonthIntValues and on int.Parse accepting
					// surrounding white space for "2002 ".
					strYear = " " + nMonth + "/" + nYear + " ";
					ddlFYear.Items.Add(strYear);
					ddlTYear.Items.Add(strYear);
					ddlVProFYear.Items.Add(strYear);
					ddlVProTYear.Items.Add(strYear);
					
					ddlFFyear.Items.Add(strYear);
					ddlFTYear.Items.Add(strYear);

					if(i == nYear && strMonth == nMonth)
					{
						break;
					}
				}
			}					
			// Placeholders go in after filling, so index 0 is "Month/Year" with value "0" and real
			// months start at index 1.
			ddlFYear.Items.Insert(0,new ListItem("Month/Year" , "0"));
			ddlTYear.Items.Insert(0,new ListItem("Month/Year" , "0"));

			ddlVProFYear.Items.Insert(0,new ListItem("Month/Year" , "0"));
			ddlVProTYear.Items.Insert(0,new ListItem("Month/Year" , "0"));

			ddlFFyear.Items.Insert(0,new ListItem("Month/Year" , "0"));
			ddlFTYear.Items.Insert(0,new ListItem("Month/Year" , "0"));
		}

		/// <summary>
		/// method to populate from years dropdown list with vehicle years from iv_year table
		/// </summary>
		private void PopulateFromYearsFastestAppCar()
		{
			// Builds the "from" vehicle-year list, then calls PopulateToYearsFastestAppCar so both
			// bounds and the dependent make and model lists are filled together.
			clsMake objMake = new clsMake();
			SqlDataReader objReader = objMake.GetAllIVYears();
			if (objReader.HasRows)
			{
				ddlFFVcYear.DataSource = objReader;
				ddlFFVcYear.DataTextField = "vcYear";
				ddlFFVcYear.DataBind();
			}
			objMake.dbclose();
			objMake = null;
			ddlFFVcYear.Items.Insert(0,new ListItem("Select Year","0"));
			PopulateToYearsFastestAppCar();
		}

		/// <summary>
		/// method to populate to years dropdown list with vehicle years from iv_year table
		/// </summary>
		private void PopulateToYearsFastestAppCar()
		{
			clsMake objMake = new clsMake();
			// Same query as the "from" list, so equal indexes in the two lists mean equal years;
			// ibtnShowVehicles_Click compares SelectedIndex values on that basis.
			SqlDataReader objReader = objMake.GetAllIVYears();
			if (objReader.HasRows)
			{
				ddlFTVcYear.DataSource = objReader;
				ddlFTVcYear.DataTextField = "vcYear";
				ddlFTVcYear.DataBind();
			}
			objMake.dbclose();
			objMake = null;
			ddlFTVcYear.Items.Insert(0,new ListItem("Select Year","0"));
			GetFastAppCarMakesForYear();		
		}
		
		/// <summary>
		/// method to populate all makes for the fastest appreciating cars
		/// </summary>
		private void GetFastAppCarMakesForYear()
		{
			clsMake objMake = new clsMake();
			// The three ifs cover from-only, to-only and both bounds; with neither year chosen no
			// bound is set on objMake and makes for all years are asked for.
			if (ddlFFVcYear.SelectedIndex != 0 && ddlFTVcYear.SelectedIndex == 0)
				objMake.VcYear = ddlFFVcYear.SelectedValue;
			if (ddlFFVcYear.SelectedIndex == 0 && ddlFTVcYear.SelectedIndex != 0)
				objMake.VcToYear = ddlFTVcYear.SelectedValue;
			if (ddlFFVcYear.SelectedIndex != 0 && ddlFTVcYear.SelectedIndex != 0)
			{
				objMake.VcYear = ddlFFVcYear.SelectedValue;
				objMake.VcToYear = ddlFTVcYear.SelectedValue;
			}
			SqlDataReader objReader = objMake.GetAllIVMakesforFastAppCarYear();
			// With no makes for the range the list is cleared so only the placeholder remains,
			// rather than keeping makes from an earlier range.
			if (objReader.HasRows)
			{
				drpFMake.DataSource = objReader;
				drpFMake.DataTextField = "vcMake";
				drpFMake.DataBind();
			}
			else
				drpFMake.Items.Clear();
			objMake.dbclose();
			objMake = null;
			drpFMake.Items.Insert(0,new ListItem("Select Make","0"));
			drpFMake.Width = 200;
			// Models are rebuilt whenever makes change so a model from a previous make cannot stay
			// selected.
			GetFastAppCarModelsForMakeAndYear();		
		}
				
		/// <summary>
		/// method to populate fastapp models for make & year
		/// </summary>
		private void GetFastAppCarModelsForMakeAndYear()
		{
			// Cleared first so an empty lookup leaves only the placeholder. The make filter
			// applies only past the placeholder, and the year bounds follow the same three cases
			// as GetFastAppCarMakesForYear.
			drpFModel.Items.Clear();
			clsMake objMake = new clsMake();
			if (drpFMake.SelectedIndex > 0)
				objMake.VcMake = drpFMake.SelectedItem.Text;
			if (ddlFFVcYear.SelectedIndex != 0 && ddlFTVcYear.SelectedIndex == 0)
				objMake.VcYear = ddlFFVcYear.SelectedValue;
			if (ddlFFVcYear.SelectedIndex == 0 && ddlFTVcYear.SelectedIndex != 0)
				objMake.VcToYear = ddlFTVcYear.SelectedValue;
			if (ddlFFVcYear.SelectedIndex != 0 && ddlFTVcYear.SelectedIndex != 0)
			{
				objMake.VcYear = ddlFFVcYear.SelectedValue;
				objMake.VcToYear = ddlFTVcYear.SelectedValue;
			}
			SqlDataReader objReader = objMake.GetAllIVModelsforFastAppCarMakeAndYear();
			if (objReader.HasRows)
			{
				drpFModel.DataSource = objReader;
				drpFModel.DataTextField = "vcModel";
				drpFModel.DataBind();
			}
			objMake.dbclose();
			objMake = null;
			drpFModel.Items.Insert(0,new ListItem("Select Model","0"));
			drpFModel.Width = 200;
		}
		
		/// <summary>
		/// Function to populate the makes for the corresponding year and enter it into makes dropdown
		/// </summary>
		private void GetMakesForYear()
		{
			clsMake objMake = new clsMake();
			// Takes the selected text as the year; at index 0 that is the placeholder text.
			objMake.VcYear = drpYears.SelectedItem.Text;
			SqlDataReader objReader = objMake.GetAllIVMakesforYear();
			if (objReader.HasRows)
			{
				drpMake.DataSource = objReader;
				drpMake.DataTextField = "vcMake";
				drpMake.DataBind();
			}
			else
				drpMake.Items.Clear();
			objMake.dbclose();
			objMake = null;
			drpMake.Items.Insert(0,new ListItem("Select Make","0"));
			drpMake.Width = 200;
			// Keeps drpModel in step with the make list just rebuilt.
			GetModelsForMakeAndYear();
		}

		/// <summary>
		/// Function to populate the models for the corresponding year and make
		/// </summary>
		private void GetModelsForMakeAndYear()
		{
			drpModel.Items.Clear();
			// Models are queried only when both a make and a year are chosen; otherwise the list
			// holds just the placeholder.
			if (drpMake.SelectedIndex > 0 && drpYears.SelectedIndex > 0)
			{
				clsMake objMake = new clsMake();
				objMake.VcMake = drpMake.SelectedItem.Text;
				objMake.VcYear = drpYears.SelectedItem.Text;
				SqlDataReader objReader = objMake.GetAllIVModelsforMakeAndYear();
				if (objReader.HasRows)
				{	
					drpModel.DataSource = objReader;
					drpModel.DataTextField = "vcModel";
					drpModel.DataBind();
				}
				objMake.dbclose();
				objMake = null;
			}
			drpModel.Items.Insert(0,new ListItem("Select Model","0"));
			drpModel.Width = 200;
		}

		/// <summary>
		/// Function to populate the makes in makes dropdown.
		/// </summary>
		private void GetMakes()
		{
			// Fills makes for all years with a different placeholder text, then refreshes models,
			// which stay at the placeholder unless a year is chosen too.
			clsMake objMake = new clsMake();
			SqlDataReader objReader = objMake.GetAllIVMakes();
			if (objReader.HasRows)
			{
				drpMake.DataSource = objReader;
				drpMake.DataTextField = "vcMake";
				drpMake.DataBind();
			}
			objMake.dbclose();
			objMake = null;
			drpMake.Items.Insert(0,new ListItem("Select.....","0"));
			GetModelsForMakeAndYear();
		}

		/// <summary>
		/// Function to populate the models in models dropdown.
		/// </summary>
		private void GetModels()
		{
			drpModel.Items.Clear();
			// Models for the chosen make alone, without any year filter.
			if (drpMake.SelectedIndex > 0)
			{
				clsMake objMake = new clsMake();
				objMake.VcMake = drpMake.SelectedItem.Text;
				SqlDataReader objReader = objMake.GetAllIVModelsforMake();
				if (objReader.HasRows)
				{
					drpModel.DataSource = objReader;
					drpModel.DataTextField = "vcModel";
					drpModel.DataBind();
				}
				objMake.dbclose();
				objMake = null;
			}
			drpModel.Items.Insert(0,new ListItem("Select Model","0"));
		}

		/// <summary>
		/// Function to populate all the models in models dropdown for IV_Cars Type
		/// </summary>
		private void GetAllModels()
		{
			clsMake objMake = new clsMake();
			// Calls the make-based model lookup without setting a make on the new object, and
			// binds the result to the valuation profile model list.
			SqlDataReader objReader = objMake.GetAllIVModelsforMake();
			if (objReader.HasRows)
			{
				ddlVProModel.DataSource = objReader;
				ddlVProModel.DataTextField = "vcModel";
				ddlVProModel.DataBind();
			}
			objMake.dbclose();
			objMake = null;
			ddlVProModel.Items.Insert(0,new ListItem("Select Model","0"));
		}
		#endregion

		#region Our Pricing Schemes

		/// <summary>
		/// Function to get the Latest 12 months values wrt the Selected Month in the Dropdown
		/// This is Created for the Quick Valuation Profile
		/// </summary>
		private void GetEvalDetails()
		{
			// FromDal and ToDal turn false when only half of a from or to date is picked;
			// FinalPass blocks the query for that case or for a range of five years or more.
			bool FromDal = true;
			bool ToDal = true;
			bool FinalPass = true;
			string strErrMsg = "";
			clsMember objMember = new clsMember();
			// Each filter is set only past its placeholder, so unchosen filters stay unset on
			// clsMember.
			if (drpYears.SelectedIndex > 0)
                objMember.VcYear = drpYears.SelectedItem.Text.ToString().Trim();
			if (drpMake.SelectedIndex > 0)
				objMember.VcMake = drpMake.SelectedItem.Text;
			if (drpModel.SelectedIndex > 0)
				objMember.VcModel = drpModel.SelectedItem.Text;
			if (drpCondition.SelectedIndex > 0)
				objMember.VcCondition = drpCondition.SelectedItem.Value;

			// The from date is the first of the chosen month; a month without a year, or a year
			// without a month, adds an error line instead.
			if (ddlFMonth.SelectedIndex > 0 && ddlFYear.SelectedIndex > 0)
				objMember.DtFrom = System.DateTime.Parse(ddlFMonth.SelectedValue + "/" + "01" + "/" + ddlFYear.SelectedItem.Text);
			else
			{
				if (ddlFMonth.SelectedIndex > 0)
				{
					FromDal = false;
					strErrMsg = "Select From Year<br>";
				}
				if (ddlFYear.SelectedIndex > 0)
				{
					FromDal = false;
					strErrMsg = "Select From Month<br>";
				}
			}

			if (ddlTMonth.SelectedIndex > 0 && ddlTYear.SelectedIndex > 0)
			{
				// The to date is the last day of the chosen month: the year is the part after '/'
				// in the item text and DaysInMonth supplies the day, e.g. month value 2 with "
				// Feb/2004 " gives 2/29/2004.
				objMember.DtTo = System.DateTime.Parse(ddlTMonth.SelectedValue + "/" + DaysInMonth(int.Parse(ddlTYear.SelectedItem.Text.Split('/')[1].Trim()),int.Parse(ddlTMonth.SelectedValue)) + "/" + ddlTYear.SelectedItem.Text.Split('/')[1].Trim());
			}
			else
			{
				if (ddlTMonth.SelectedIndex > 0)
				{
					ToDal = false;
					strErrMsg += "Select To Year<br>";
				}
				if (ddlTYear.SelectedIndex > 0)
				{
					ToDal = false;
					strErrMsg += "Select To Month<br>";
				}
			}

			// With no from month the search covers the five years up to today. Otherwise a year
			// difference of five or more is rejected unless the from month is later than the to
			// month: 3/2000 to 3/2005 is rejected, 4/2000 to 3/2005 passes.
			if (FromDal == true && ToDal == true)
			{
				if (ddlFMonth.SelectedIndex == 0)
				{
					objMember.DtFrom = System.DateTime.Now.Date.AddYears(-5);
					objMember.DtTo = System.DateTime.Now.Date;
				}
				else if (int.Parse(ddlTYear.SelectedItem.Text) - int.Parse(ddlFYear.SelectedItem.Text)>=5 &&
					int.Parse(ddlFMonth.SelectedValue) <= int.Parse(ddlTMonth.SelectedValue))
				{
					FinalPass = false;
					lblMsg.Text = "You can search for a period of five years only, the time span between From Date and To Date Should not be greater than five years.";
				}
			}
			else
			{
				FinalPass = false;
				lblMsg.Text = "Please Enter the following<br>" + strErrMsg;
			}
			if (FinalPass)
			{
				// IntSuccess 0 means the lookup ran; any other value shows "No Records Found."
				// Only the quick panel is made visible.
				myDS = objMember.GetInventoryEvalDetails();
				if (objMember.IntSuccess == 0)
				{
					// The searched range stays in Session for later requests.
					Session["dtFrom"] = objMember.DtFrom;
					Session["dtTo"] = objMember.DtTo;
					pnlQuickValuation.Visible = true ;
					pnlFastest.Visible = false;
					pnlValuationProfile.Visible  = false;
					lblCopyRight.Visible = false;
					System.Data.DataTable dt1 = new System.Data.DataTable();
					System.Data.DataTable dt2 = new System.Data.DataTable();
					dt3 = new System.Data.DataTable();
					if (myDS.Tables[0].Rows.Count == 0 )
					{
						lblMsg.Text = "There are no Results";
						lblCopyRight.Visible = false;
					}
					else if (myDS.Tables[0].Rows.Count > 0 )
					{
						lblCopyRight.Visible = true ;

						//to include the columns into the Datatables
						for (int i = 0 ; i < myDS.Tables[0].Columns.Count ; i++)
						{
							// Splits the result by column position: columns 0 to 2 go to the first
							// grid, column 3 to the third grid, and the rest to the middle grid.
							// With 8 columns: 0 to 2 to dt1, 3 to dt3, 4 to 7 to dt2.
							if(i < 3)
								dt1.Columns.Add(myDS.Tables[0].Columns[i].ColumnName);
							else if( i == 3)
								dt3.Columns.Add(myDS.Tables[0].Columns[i].ColumnName);
							else
								dt2.Columns.Add(myDS.Tables[0].Columns[i].ColumnName);
						}
						
						// Extra third-grid columns for rank, portfolio and graph cells; they stay
						// empty here.
						dt3.Columns.Add("Rank");
						dt3.Columns.Add("Portfolio");
						dt3.Columns.Add("Graph");
						
						//to add rows into the Datatables
						foreach (DataRow dr in myDS.Tables[0].Rows)
						{
							// j, l and m are the next free column in dt1, dt2 and dt3, so values
							// keep their order inside each table.
							int j = 0 ;
							int l =0;
							int m = 0;
							System.Data.DataRow dr1 = dt1.NewRow();
							System.Data.DataRow dr2 = dt2.NewRow();
							System.Data.DataRow dr3 = dt3.NewRow();
							for (int i = 0 ; i < myDS.Tables[0].Columns.Count ; i++)
							{
								if(i <3)
								{
									dr1[j] = dr[i];
									j++;
								}
								else if(i == 3)
								{
									dr3[m] = dr[i];
									m++;
								}
								else
								{
									dr2[l] = dr[i];
									l++;
								}
							}
							dt1.Rows.Add(dr1);
							dt2.Rows.Add(dr2);
							dt3.Rows.Add(dr3);
						}
						// All three grids get rows in the same order, so row n of one grid belongs
						// with row n of the others; the item commands rely on this when they read
						// a row by ItemIndex across grids.
						dgQuickValuation1.DataSource = dt1 ;
						dgQuickValuation1.DataBind();
						dgQuickValuation2.DataSource = dt2;
						dgQuickValuation2.DataBind();
						dgQuickValuation3.DataSource = dt3;
						dgQuickValuation3.DataBind();
					}
				}				
				else
					lblMsg.Text = "No Records Found.";
				objMember.dbclose();
				objMember = null;
			}
		}

		/// <summary>
		/// Function to get the Latest 12 months values wrt the Selected Month in the Dropdown
		/// This is created for the Fastest Appreciating Cars.
		/// </summary>
		private void GetFastestAppreciatingCars()
		{
			// Same validation, date rules and three-way split as GetEvalDetails, but reads the
			// fastest cars range lists, fixes the condition and fills the dgFastest grids and
			// panel.
			bool FromDal = true;
			bool ToDal = true;
			bool FinalPass = true;
			string strErrMsg = "";

			clsMember objMember = new clsMember();
			// The condition is always the Good column here, whatever drpFCondition shows.
			objMember.VcCondition = "vcGood";
			
			if (ddlFFMonth.SelectedIndex > 0 && ddlFFyear.SelectedIndex > 0)
				objMember.DtFrom = System.DateTime.Parse(ddlFFMonth.SelectedValue + "/" + "01" + "/" + ddlFFyear.SelectedItem.Text);
			else
			{
				
				if (ddlFFMonth.SelectedIndex > 0)
				{
					FromDal = false;
					strErrMsg = "Select From Year<br>";
				}
				if (ddlFFyear.SelectedIndex > 0)
				{
					FromDal = false;
					strErrMsg = "Select From Month<br>";
				}
			}

			if (ddlFTMonth.SelectedIndex > 0 && ddlFTYear.SelectedIndex > 0)
			{
				objMember.DtTo = System.DateTime.Parse(ddlFTMonth.SelectedValue + "/" + DaysInMonth(int.Parse(ddlFTYear.SelectedItem.Text),int.Parse(ddlFTMonth.SelectedValue)) + "/" + ddlFTYear.SelectedItem.Text);
			}
			else
			{
				if (ddlFTMonth.SelectedIndex > 0)
				{
					ToDal = false;
					strErrMsg += "Select To Year<br>";
				}
				if (ddlFTYear.SelectedIndex > 0)
				{
					ToDal = false;
					strErrMsg += "Select To Month<br>";
				}
			}

			if (FromDal == true && ToDal == true)
			{
				if (ddlFFMonth.SelectedIndex == 0)
				{
					objMember.DtFrom = System.DateTime.Now.Date.AddYears(-5);
					objMember.DtTo = System.DateTime.Now.Date;
				}
				else if (int.Parse(ddlFTYear.SelectedItem.Text) - int.Parse(ddlFFyear.SelectedItem.Text)>=5 &&
					int.Parse(ddlFFMonth.SelectedValue) <= int.Parse(ddlFTMonth.SelectedValue))
				{
					FinalPass = false;
					lblMsg.Text = "You can search for a period of five years only, the time span between From Date and To Date Should not be greater than five years.";
				}
			}
			else
			{
				FinalPass = false;
				lblMsg.Text = "Please Enter the following<br>" + strErrMsg;
			}
			if (FinalPass)
			{
				myDS = objMember.GetInventoryEvalDetails();
				if (objMember.IntSuccess == 0)
				{
					Session["dtFrom"] = objMember.DtFrom;
					Session["dtTo"] = objMember.DtTo;
					pnlQuickValuation.Visible = false ;
					pnlFastest.Visible = true;
					pnlValuationProfile.Visible  = false;
					lblCopyRight.Visible = false;
					System.Data.DataTable dt1 = new System.Data.DataTable();
					System.Data.DataTable dt2 = new System.Data.DataTable();
					dt3 = new System.Data.DataTable();
					if (myDS.Tables[0].Rows.Count == 0 )
					{
						lblMsg.Text = "There are no Results";
						lblCopyRight.Visible = false;
					}
					else if (myDS.Tables[0].Rows.Count > 0 )
					{
						lblCopyRight.Visible = true ;
						//to include the columns into the Datatables
						for (int i = 0 ; i < myDS.Tables[0].Columns.Count ; i++)
						{
							if(i < 3)
								dt1.Columns.Add(myDS.Tables[0].Columns[i].ColumnName);
							else if( i == 3)
								dt3.Columns.Add(myDS.Tables[0].Columns[i].ColumnName);
							else
								dt2.Columns.Add(myDS.Tables[0].Columns[i].ColumnName);
						}
						
						dt3.Columns.Add("Rank");
						dt3.Columns.Add("Portfolio");
						dt3.Columns.Add("Graph");
						//to add rows into the Datatables
						foreach (DataRow dr in myDS.Tables[0].Rows)
						{
							int j = 0 ;
							int l =0;
							int m = 0;
							System.Data.DataRow dr1 = dt1.NewRow();
							System.Data.DataRow dr2 = dt2.NewRow();
							System.Data.DataRow dr3 = dt3.NewRow();
							for (int i = 0 ; i < myDS.Tables[0].Columns.Count ; i++)
							{
								if(i <3)
								{
									dr1[j] = dr[i];
									j++;
								}
								else if(i == 3)
								{
									dr3[m] = dr[i];
									m++;
								}
								else
								{
									dr2[l] = dr[i];
									l++;
								}
							}
							dt1.Rows.Add(dr1);
							dt2.Rows.Add(dr2);
							dt3.Rows.Add(dr3);
						}
						dgFastest1.DataSource = dt1 ;
						dgFastest1.DataBind();
						dgFastest2.DataSource = dt2;
						dgFastest2.DataBind();
						dgFastest3.DataSource = dt3;
						dgFastest3.DataBind();
					}
				}				
				else
					lblMsg.Text = "No Records Found.";
				objMember.dbclose();
				objMember = null;
			}
		}

		#endregion

		#region HVT

		/// <summary>
		/// Function to return the days in the corresponding month
		/// </summary>
        private string DaysInMonth(int nYear, int nMonth)
        {
            // February gets 29 days when the year divides by 400, or by 4 but not by 100: 2000 and
            // 2004 give "29", 1900 and 2003 give "28". nMonth must be 1 to 12; other values throw
            // IndexOutOfRangeException.
            string[] DaysInMonth = { "31", !(nYear % 400 != 0 && (nYear % 4 != 0 || nYear % 100 == 0)) ? "29" : "28", "31", "30", "31", "30", "31", "31", "30", "31", "30", "31" };
            return DaysInMonth[nMonth - 1];
        }

		/// <summary>
		/// Function to return the month number for the month abbreviation
		/// </summary>
		private string GetMonthIntValues(string strMonth)
		{
			// Trims first, so " Jan" from a split item still matches. Jan returns "1" and the
			// others two digits; both parse the same with int.Parse and as the month in
			// DateTime.Parse. Unknown or lowercase text returns "", which makes the callers' later
			// parsing throw.
			switch (strMonth.ToString().Trim())
			{
				case "Jan":
					return "1";
				case "Feb":
					return "02";
				case "Mar":
					return "03";
				case "Apr":
					return "04";
				case "May":
					return "05";
				case "Jun":
					return "06";
				case "Jul":
					return "07";
				case "Aug":
					return "08";
				case "Sep":
					return "09";
				case "Oct":
					return "10";
				case "Nov":
					return "11";
				case "Dec":
					return "12";
			}
			return "";
		}

		/// <summary>
		/// Function to double the quotes of a value placed inside a SQL string literal
		/// </summary>
		private string SqlEscape(string val)
		{
			// Doubles every single quote, e.g. it's becomes it''s, so the value reads back as the
			// same text inside a quoted SQL literal. Null is returned as is; callers only embed
			// values they have checked are not null.
			if (val == null)
				return val;
			return val.Replace("'", "''");
		}

		#endregion

		#region Historical Valuation Tracker

		/// <summary>
		/// Function to get the Allowed No of Latest Months for the Corresponding Dates
		/// This is Created for the Quick Valuation Lookup
		/// </summary>
		private void GetHVTDetails()
		{
			// Builds the quick lookup query by hand: one pivot column per month from GetHVTMonths,
			// a percentage change from the first to the last month, filters from the dropdowns and
			// the current sort, then splits the result into the three quick grids.
			clsMember objMember = new clsMember();
			
			if (drpYears.SelectedIndex > 0)
				objMember.VcYear = drpYears.SelectedItem.Text;
			if (drpMake.SelectedIndex > 0)
				objMember.VcMake = drpMake.SelectedItem.Text;
			if (drpModel.SelectedIndex > 0)
				objMember.VcModel = drpModel.SelectedItem.Text;

			string strFMonth, strTMonth, strFYear, strTYear;
			string[] arrStrFDate, arrStrTDate;
			// A range needs both lists chosen; ibtnSubmit_Click already rejects a half range.
			// Example: " Jan/2004 " to " Jun/2005 " gives DtFrom 1/01/2004 and DtTo 6/30/2005.
			if (ddlFYear.SelectedIndex > 0 && ddlTYear.SelectedIndex > 0)
			{
				strFYear = "";
				strTYear = "";
				strFMonth = "";
				strTMonth = "";
				arrStrFDate = ddlFYear.SelectedItem.Text.Split('/');
				strFMonth = GetMonthIntValues(arrStrFDate[0]);
				strFYear = arrStrFDate[1];
				arrStrTDate = ddlTYear.SelectedItem.Text.Split('/');
				strTMonth = GetMonthIntValues(arrStrTDate[0]);
				strTYear = arrStrTDate[1];
				// DateTime.Parse reads these strings month first only under a culture that puts
				// the month first, such as en-US.
				objMember.DtFrom = System.DateTime.Parse(strFMonth + "/01/" + strFYear);
				objMember.DtTo = System.DateTime.Parse(strTMonth + "/" + DaysInMonth(int.Parse(strTYear),int.Parse(strTMonth)) + "/" +strTYear);
				Session["dtFrom"] = objMember.DtFrom;
				Session["dtTo"] = objMember.DtTo;
			}
			else
			{
				// Without a range Session gets 1900-01-01 to today, while DtFrom stays unset so no
				// date filter is added below.
				Session["dtFrom"] = System.DateTime.Parse("01/01/1900");
				Session["dtTo"] = System.DateTime.Now.Date;
			}
			
			// The month list depends on the values set on objMember so far; each row's MONTHNAME
			// and YEAR produce one output column.
			SqlDataReader objData = objMember.GetHVTMonths();

			System.Text.StringBuilder objStrBuilder = new System.Text.StringBuilder();
			objStrBuilder.Length = 0;
			string strFromPer = "";
			string strPer = "";
			bool flgCase = true;
			// The condition text (Excellent, Good or Fair) goes into the SQL as the column whose
			// minimum is taken.
			string strCondition = drpCondition.SelectedItem.Text;
			while (objData != null && objData.Read())
			{
                // For MONTHNAME "January" and YEAR "2005" this appends a column named
                // '&nbsp;Jan&nbsp;2005&nbsp;' that takes the condition value for rows whose
                // evaluation month and year form 'January2005', so its header shows as " Jan 2005
                // ".
                objStrBuilder.Append("'&nbsp;" + objData["MONTHNAME"].ToString().Substring(0, 3).ToString() + "&nbsp;" + objData["YEAR"].ToString() + "&nbsp;' = min( CASE datename(mm, dtEvalDate)+datename(yy, dtEvalDate) WHEN '" + objData["MONTHNAME"].ToString() + objData["YEAR"].ToString() + "' THEN " + strCondition + " END), ");
                // strFromPer keeps the first month's expression while strPer is overwritten on
                // each row, so after the loop they hold the first and last months. With a single
                // month both are the same expression and Per is 0 wherever that month has a value.
                if (flgCase)
                {
                    strFromPer = "min( CASE datename(mm, dtEvalDate)+datename(yy, dtEvalDate) WHEN '" + objData["MONTHNAME"].ToString() + objData["YEAR"].ToString() + "' THEN " + strCondition + " END)";
                    strPer = "min( CASE datename(mm, dtEvalDate)+datename(yy, dtEvalDate) WHEN '" + objData["MONTHNAME"].ToString() + objData["YEAR"].ToString() + "' THEN " + strCondition + " END)";
                    flgCase = false;
                }
                else
                {
                    strPer = "min( CASE datename(mm, dtEvalDate)+datename(yy, dtEvalDate) WHEN '" + objData["MONTHNAME"].ToString() + objData["YEAR"].ToString() + "' THEN " + strCondition + " END)";
                }
			}
			// No months means no query; the else branch reports no records and hides the panel.
			if (objStrBuilder.Length > 0)
			{ 
				// Per is (last - first) * 100 / first, e.g. first 20000 and last 25000 give 25.
				objStrBuilder.Append("(" +strPer + " - " + strFromPer + ")*100/" + strFromPer + " AS Per ");

				// The final shape is SELECT vcYear, vcMake, vcModel, the month columns, Per from
				// MytblHVTView, an optional WHERE, GROUP BY vcYear, vcMake, vcModel and ORDER BY
				// the stored column and direction.
				objStrBuilder.Insert(0,"SELECT vcYear, vcMake, vcModel, ");
				objStrBuilder.Append(" from MytblHVTView");
				string strConditon = "";
                // Conditions are joined with " and ", and whichever comes first starts the clause,
                // so any mix of year, make, model and date filters gives a valid WHERE.
                if (objMember.VcYear != null)
                    strConditon = "vcYear='" + SqlEscape(objMember.VcYear) + "'";
				if (objMember.VcMake != null)
					if (strConditon != "")
						strConditon += " and vcMake='" + SqlEscape(objMember.VcMake) + "'";
					else
						strConditon = " vcMake='" + SqlEscape(objMember.VcMake) + "'";
				if (objMember.VcModel != null)
					if (strConditon != "")
						strConditon += " and vcModel='" + SqlEscape(objMember.VcModel) + "'";
					else
						strConditon = " vcModel='" + SqlEscape(objMember.VcModel) + "'";
				// A DtFrom still at year 1, the DateTime default, means no range was picked and
				// the date filter is left out; otherwise DtFrom and DtTo are written in their
				// default string form.
				if (objMember.DtFrom.Date.Year != 1)
					if (strConditon != "")
						strConditon = strConditon + " and CAST(dtEdate AS DATETIME) between '" + objMember.DtFrom + "' and '" + objMember.DtTo + "'";
					else
						strConditon = " CAST(dtEdate AS DATETIME)  >= '" + objMember.DtFrom + "' and CAST(dtEdate AS DATETIME)  <='" + objMember.DtTo + "'";
				if (strConditon != "")
				{
					strConditon = " WHERE " + strConditon;
					objStrBuilder.Append(strConditon); 
				}
				objStrBuilder.Append(" GROUP BY vcYear, vcMake, vcModel");
				string strOrderBy = "";
				// Sort column and direction come from ViewState, Per Desc by default, and change
				// with header clicks in dgQuickValuation1_ItemCommand.
				strOrderBy = strOrderBy + " ORDER BY " + ViewState["QV_SortTRCol"].ToString() + " " + ViewState["QV_SortOrder"].ToString();
		        objStrBuilder.Append(strOrderBy); 
				
				objMember.StrQuery = objStrBuilder.ToString();
				DataSet dr = objMember.GetHVTDetails();
				if (objMember.IntSuccess == 0)
				{
					System.Data.DataTable dt1 = new System.Data.DataTable();
					System.Data.DataTable dt2 = new System.Data.DataTable();
					dt3 = new System.Data.DataTable();
					if (dr.Tables[0].Rows.Count == 0 )
					{
						lblMsg.Text = "No Records Found.";
						lblCopyRight.Visible = false;
					}
					else if (dr.Tables[0].Rows.Count > 0 )
					{
						pnlQuickValuation.Visible = true;
						lblCopyRight.Visible = true;
						// Unlike GetEvalDetails, the last column (Per) goes to the third grid, so
						// the middle grid gets exactly the month columns however many months there
						// are.
						for (int i = 0 ; i < dr.Tables[0].Columns.Count ; i++)
						{
							if(i < 3)
								dt1.Columns.Add(dr.Tables[0].Columns[i].ColumnName);
							else if( i == dr.Tables[0].Columns.Count - 1)
								dt3.Columns.Add(dr.Tables[0].Columns[i].ColumnName);
							else
								dt2.Columns.Add(dr.Tables[0].Columns[i].ColumnName);
						}
						dt3.Columns.Add("Portfolio");
						dt3.Columns.Add("Graph");

						foreach (DataRow dr1 in dr.Tables[0].Rows)
						{
							int j = 0 ;
							int l =0;
							int m = 0;
							System.Data.DataRow dr2 = dt1.NewRow();
							System.Data.DataRow dr3 = dt2.NewRow();
							System.Data.DataRow dr4 = dt3.NewRow();
							for (int i = 0 ; i < dr.Tables[0].Columns.Count ; i++)
							{
								if(i <3)
								{
									dr2[j] = dr1[i];
									j++;
								}
								else if(i == dr.Tables[0].Columns.Count - 1)
								{
									dr4[m] = dr1[i];
									m++;
								}
								else
								{
									try
									{
										dr3[l] = System.Convert.ToDouble( dr1[i]).ToString("$#,##0");
										l++;
									}
									catch
									{
										dr3[l] = dr1[i];
										l++;
									}
								}
							}
							dt1.Rows.Add(dr2);
							dt2.Rows.Add(dr3);
							dt3.Rows.Add(dr4);
						}
						dgQuickValuation1.DataSource = dt1 ;
						dgQuickValuation1.DataBind();

						// Widths are set after binding, on the grid's declared columns by index.
						dgQuickValuation1.Columns[0].ItemStyle.Width = 30;
						dgQuickValuation1.Columns[1].ItemStyle.Width = 60;
						dgQuickValuation1.Columns[3].ItemStyle.Width = 50;

						dgQuickValuation2.DataSource = dt2;
						dgQuickValuation2.DataBind();
						dgQuickValuation3.DataSource = dt3;
						dgQuickValuation3.DataBind();

						// The scroll container grows with the row count: 10 rows give 10*31+45 =
						// 355.
						Div1.Style.Add("Height",Convert.ToString(dgQuickValuation2.Items.Count*31+45));
					}
				}				
				else
					lblMsg.Text = "No Records Found.";
				objMember.dbclose();
				objMember = null;
			}
			else
			{
				lblMsg.Text = "No Records Found.";
				pnlQuickValuation.Visible = false;
				lblCopyRight.Visible = false;
				objMember.dbclose();
				objMember = null;
			}
		}

		/// <summary>
		/// method to get the details of the fastest appreciating cars
		/// </summary>
		private void GetFastHVTDetails()
		{
			// Fastest cars variant of GetHVTDetails: a vehicle-year range instead of one year,
			// make and model from the fastest lists, only the first 10 rows, and its own FAV sort
			// keys.
			clsMember objMember = new clsMember();
			if (ddlFFVcYear.SelectedIndex != 0 && ddlFTVcYear.SelectedIndex == 0)
				objMember.VcYear = ddlFFVcYear.SelectedValue;
			// The to-year is carried in VcErrorMsg and read back when the year clause is built
			// below.
			if (ddlFFVcYear.SelectedIndex == 0 && ddlFTVcYear.SelectedIndex != 0)
				objMember.VcErrorMsg = ddlFTVcYear.SelectedValue;
			if (ddlFFVcYear.SelectedIndex != 0 && ddlFTVcYear.SelectedIndex != 0)
			{
				objMember.VcYear = ddlFFVcYear.SelectedValue;
				objMember.VcErrorMsg = ddlFTVcYear.SelectedValue;
			}

			if (drpFMake.SelectedIndex > 0)
				objMember.VcMake = drpFMake.SelectedItem.Text;
			if (drpFModel.SelectedIndex > 0)
				objMember.VcModel = drpFModel.SelectedItem.Text;

			string strFYear, strTYear, strFMonth, strTMonth;
			string[] arrStrFDate, arrStrTDate;
			if (ddlFFyear.SelectedIndex > 0 && ddlFTYear.SelectedIndex > 0)
			{
				strFMonth = "";
				strTMonth = "";
				strFYear = "";
				strTYear = "";
				arrStrFDate = ddlFFyear.SelectedItem.Text.Split('/');
				strFMonth = GetMonthIntValues(arrStrFDate[0]);
				strFYear = arrStrFDate[1];
				arrStrTDate = ddlFTYear.SelectedItem.Text.Split('/');
				strTMonth = GetMonthIntValues(arrStrTDate[0]);
				strTYear = arrStrTDate[1];
				objMember.DtFrom = System.DateTime.Parse(strFMonth + "/01/" + strFYear);
				objMember.DtTo = System.DateTime.Parse(strTMonth + "/" + DaysInMonth(int.Parse(strTYear),int.Parse(strTMonth)) + "/" +strTYear);
				Session["dtFrom"] = objMember.DtFrom;
				Session["dtTo"] = objMember.DtTo;
			}
			else
			{
				Session["dtFrom"] = System.DateTime.Parse("01/01/1900");
				Session["dtTo"] = System.DateTime.Now.Date;
			}
			
			SqlDataReader objData = objMember.GetHVTMonths();

			System.Text.StringBuilder objStrBuilder = new System.Text.StringBuilder();
			objStrBuilder.Length = 0;
			string strFromPer = "";
			string strPer = "";
			bool flgCase = true;
			// Falls back to Excellent when no condition is chosen.
			string strCondition = "Excellent";
			if (drpFCondition.SelectedIndex > 0)
				strCondition = drpFCondition.SelectedItem.Text;
			else
				strCondition = "Excellent";
			while (objData != null && objData.Read())
			{
                objStrBuilder.Append("'&nbsp;" + objData["MONTHNAME"].ToString().Substring(0, 3).ToString() + "&nbsp;" + objData["YEAR"].ToString() + "&nbsp;' = min( CASE datename(mm, dtEvalDate)+datename(yy, dtEvalDate) WHEN '" + objData["MONTHNAME"].ToString() + objData["YEAR"].ToString() + "' THEN " + strCondition + " END), ");
                if (flgCase)
                {
                    strFromPer = "min( CASE datename(mm, dtEvalDate)+datename(yy, dtEvalDate) WHEN '" + objData["MONTHNAME"].ToString() + objData["YEAR"].ToString() + "' THEN " + strCondition + " END)";
                    strPer = "min( CASE datename(mm, dtEvalDate)+datename(yy, dtEvalDate) WHEN '" + objData["MONTHNAME"].ToString() + objData["YEAR"].ToString() + "' THEN " + strCondition + " END)";
                    flgCase = false;
                }
                else
                {
                    strPer = "min( CASE datename(mm, dtEvalDate)+datename(yy, dtEvalDate) WHEN '" + objData["MONTHNAME"].ToString() + objData["YEAR"].ToString() + "' THEN " + strCondition + " END)";
                }
			}
			if (objStrBuilder.Length > 0)
			{ 
				objStrBuilder.Append("(" +strPer + " - " + strFromPer + ")*100/" + strFromPer + " AS Per ");

				// top 10 applies after ORDER BY, so with the default Per Desc it keeps the ten
				// highest percentages.
				objStrBuilder.Insert(0,"SELECT top 10 vcYear, vcMake, vcModel, ");
				objStrBuilder.Append(" from MytblHVTView");
				string strConditon = "";
				// Both bounds give between, only from gives >=, only to gives <=; e.g. 1960 and
				// 1965 give vcYear between '1960' and '1965'. The years are quoted, so vcYear is
				// compared as stored.
				if (objMember.VcYear != null && objMember.VcErrorMsg != null)
					strConditon = "vcYear between '" + SqlEscape(objMember.VcYear) + "' and '" + SqlEscape(objMember.VcErrorMsg) + "'";
				else if (objMember.VcYear != null)
					strConditon = "vcYear >= '" + SqlEscape(objMember.VcYear) + "'";
				else if (objMember.VcErrorMsg != null)
					strConditon = "vcYear <= '" + SqlEscape(objMember.VcErrorMsg) + "'";
				if (objMember.VcMake != null)
					if (strConditon != "")
						strConditon += " and vcMake='" + SqlEscape(objMember.VcMake) + "'";
					else
						strConditon = " vcMake='" + SqlEscape(objMember.VcMake) + "'";
				if (objMember.VcModel != null)
					if (strConditon != "")
						strConditon += " and vcModel='" + SqlEscape(objMember.VcModel) + "'";
					else
						strConditon = " vcModel='" + SqlEscape(objMember.VcModel) + "'";
				if (objMember.DtFrom.Date.Year != 1)
					if (strConditon != "")
						strConditon = strConditon + " and CAST(dtEdate AS DATETIME) between '" + objMember.DtFrom + "' and '" + objMember.DtTo + "'";
					else
						strConditon = " CAST(dtEdate AS DATETIME)  >= '" + objMember.DtFrom + "' and CAST(dtEdate AS DATETIME)  <='" + objMember.DtTo + "'";
				if (strConditon != "")
				{
					strConditon = " WHERE " + strConditon;
					objStrBuilder.Append(strConditon); 
				}
				objStrBuilder.Append(" GROUP BY vcYear, vcMake, vcModel");
				string strOrderBy = "";
				strOrderBy = strOrderBy + " ORDER BY " + ViewState["FAV_SortTRCol"].ToString() + " " + ViewState["FAV_SortOrder"].ToString();
				objStrBuilder.Append(strOrderBy); 
				
				objMember.StrQuery = objStrBuilder.ToString();
				DataSet dr = objMember.GetHVTDetails();
				if (objMember.IntSuccess == 0)
				{
					System.Data.DataTable dt1 = new System.Data.DataTable();
					System.Data.DataTable dt2 = new System.Data.DataTable();
					dt3 = new System.Data.DataTable();
					if (dr.Tables[0].Rows.Count == 0 )
					{
						lblMsg.Text = "No Records Found.";
						lblCopyRight.Visible = false;
					}
					else if (dr.Tables[0].Rows.Count > 0 )
					{
						pnlFastest.Visible = true;
						lblCopyRight.Visible = true;
						for (int i = 0 ; i < dr.Tables[0].Columns.Count ; i++)
						{
							if(i < 3)
								dt1.Columns.Add(dr.Tables[0].Columns[i].ColumnName);
							else if( i == dr.Tables[0].Columns.Count - 1)
								dt3.Columns.Add(dr.Tables[0].Columns[i].ColumnName);
							else
								dt2.Columns.Add(dr.Tables[0].Columns[i].ColumnName);
						}
						// Rank is filled per row by dgFastest3_ItemDataBound, which calls GetRank
						// over this same dt3.
						dt3.Columns.Add("Rank");
						dt3.Columns.Add("Portfolio");
						dt3.Columns.Add("Graph");
						foreach (DataRow dr1 in dr.Tables[0].Rows)
						{
							int j = 0 ;
							int l =0;
							int m = 0;
							System.Data.DataRow dr2 = dt1.NewRow();
							System.Data.DataRow dr3 = dt2.NewRow();
							System.Data.DataRow dr4 = dt3.NewRow();
							for (int i = 0 ; i < dr.Tables[0].Columns.Count ; i++)
							{
								if(i <3)
								{
									dr2[j] = dr1[i];
									j++;
								}
								else if(i == dr.Tables[0].Columns.Count - 1)
								{
									dr4[m] = dr1[i];
									m++;
								}
								else
								{
									try
									{
										dr3[l] = System.Convert.ToDouble( dr1[i]).ToString("$#,##0");
										l++;
									}
									catch
									{
										dr3[l] = dr1[i];
										l++;
									}
								}
							}
							dt1.Rows.Add(dr2);
							dt2.Rows.Add(dr3);
							dt3.Rows.Add(dr4);
						}
						dgFastest1.DataSource = dt1 ;
						dgFastest1.DataBind();
						dgFastest2.DataSource = dt2;
						dgFastest2.DataBind();
						dgFastest3.DataSource = dt3;
						dgFastest3.DataBind();

						// Same height rule as the quick grids: rows times 31 plus 45.
						Div2.Style.Add("Height",Convert.ToString(dgFastest2.Items.Count*31+45));
					}
				}				
				else
					lblMsg.Text = "No Records Found.";
				objMember.dbclose();
				objMember = null;
			}
			else
			{
				lblMsg.Text = "No Records Found.";
				pnlFastest.Visible = false;
				lblCopyRight.Visible = false;
				objMember.dbclose();
				objMember = null;
			}
		}

		#endregion

		#region Valuation Portfolio Profile

		/// <summary>
		/// To Get the Previous 12 months Values for the Month selected by the user for the Saved Valuation Portfolio
		/// </summary>
		private void GetValuationPortfolio()
		{
			// Loads the member's saved portfolio for the range in Session["dtFFrom"] and
			// Session["dtFTo"]; both must be set, since ToString on a missing entry throws. Splits
			// columns like GetEvalDetails, with column 3 going to the third grid and a local dt3.
			clsMember objMemeber = new clsMember();
			objMemeber.IntMemberId = int.Parse(Request.Cookies["mid"].Value);
			objMemeber.VcCondition = "vcGood";
			objMemeber.DtFrom = System.DateTime.Parse(Session["dtFFrom"].ToString());
			objMemeber.DtTo = System.DateTime.Parse(Session["dtFTo"].ToString());
			DataSet dr = objMemeber.GetValuationPortfolio();
			if (objMemeber.IntSuccess == 0)
			{
				pnlQuickValuation.Visible = false;
				pnlFastest.Visible = false;
				pnlValuationProfile.Visible = true;
				lblCopyRight.Visible = false;
				System.Data.DataTable dt1 = new System.Data.DataTable();
				System.Data.DataTable dt2 = new System.Data.DataTable();
				System.Data.DataTable dt3 = new System.Data.DataTable();
				if (dr.Tables[0].Rows.Count == 0)
				{
					lblMsg.Text = "There are no Results";
					lblCopyRight.Visible = false;
				}
				else if (dr.Tables[0].Rows.Count > 0)
				{
					lblCopyRight.Visible = true;
					//to include the columns into the Datatables
					for (int i = 0 ; i < dr.Tables[0].Columns.Count ; i++)
					{
						if(i < 3)
							dt1.Columns.Add(dr.Tables[0].Columns[i].ColumnName);
						else if( i == 3)
							dt3.Columns.Add(dr.Tables[0].Columns[i].ColumnName);
						else
							dt2.Columns.Add(dr.Tables[0].Columns[i].ColumnName);
					}

					dt3.Columns.Add("Rank");
					dt3.Columns.Add("Portfolio");
					dt3.Columns.Add("Graph");

					//to add rows into the Datatables
					foreach (DataRow dr1 in dr.Tables[0].Rows)
					{
						int j = 0 ;
						int l =0;
						int m = 0;
						System.Data.DataRow dr2 = dt1.NewRow();
						System.Data.DataRow dr3 = dt2.NewRow();
						System.Data.DataRow dr4 = dt3.NewRow();
						for (int i = 0 ; i < dr.Tables[0].Columns.Count ; i++)
						{
							if(i <3)
							{
								dr2[j] = dr1[i];
								j++;
							}
							else if(i == 3)
							{
								dr4[m] = dr1[i];
								m++;
							}
							else
							{
								dr3[l] = dr1[i];
								l++;
							}
						}
						dt1.Rows.Add(dr2);
						dt2.Rows.Add(dr3);
						dt3.Rows.Add(dr4);
					}
					dgValuationPortfolio1.DataSource = dt1 ;
					dgValuationPortfolio1.DataBind();
					dgValuationPortfolio2.DataSource = dt2;
					dgValuationPortfolio2.DataBind();
					dgValuationPortfolio3.DataSource = dt3;
					dgValuationPortfolio3.DataBind();
					Unit intHeight = (Unit)(int)(dgValuationPortfolio1.Height.Value + 50);
				}
			}
			else
				lblMsg.Text = "No Records Found";
			objMemeber.dbclose();
			objMemeber = null;
		}

		/// <summary>
		/// Function to get the Allowed No of Latest Months for the Corresponding Dates
		/// This is created for the Saved Valuation Portfolio
		/// </summary>
		private void GetVPHVTDetails()
		{
			// Portfolio variant of GetHVTDetails over ViewtblHVTPorfolio, always filtered by the
			// member id from the cookie, with the condition fixed to Good and the VP sort keys.
			clsMember objMember = new clsMember();
			objMember.IntMemberId = int.Parse(Request.Cookies["mid"].Value);
			string strFMonth, strTMonth, strFYear, strTYear;
			string[] arrStrFDate, arrStrTDate;
			if (ddlVProFYear.SelectedIndex > 0 && ddlVProTYear.SelectedIndex > 0)
			{
				strFYear = "";
				strTYear = "";
				strFMonth = "";
				strTMonth = "";
				arrStrFDate = ddlVProFYear.SelectedItem.Text.Split('/');
				strFMonth = GetMonthIntValues(arrStrFDate[0]);
				strFYear = arrStrFDate[1];
				arrStrTDate = ddlVProTYear.SelectedItem.Text.Split('/');
				strTMonth = GetMonthIntValues(arrStrTDate[0]);
				strTYear = arrStrTDate[1];
				objMember.DtFrom = System.DateTime.Parse(strFMonth + "/01/" + strFYear);
				objMember.DtTo = System.DateTime.Parse(strTMonth + "/" + DaysInMonth(int.Parse(strTYear),int.Parse(strTMonth)) + "/" +strTYear);
				Session["dtFrom"] = objMember.DtFrom;
				Session["dtTo"] = objMember.DtTo;
			}
			else
			{
				Session["dtFrom"] = System.DateTime.Parse("01/01/1900");
				Session["dtTo"] = System.DateTime.Now.Date;
			}
			// Months come from GetVPHVTMonths for the member and range set above.
			SqlDataReader objData = objMember.GetVPHVTMonths();

			System.Text.StringBuilder objStrBuilder = new System.Text.StringBuilder();
			objStrBuilder.Length = 0;
			string strFromPer = "";
			string strPer = "";
			bool flgCase = true;
			string strCondition = "Good";
			while (objData != null && objData.Read())
			{
                objStrBuilder.Append("'&nbsp;" + objData["MONTHNAME"].ToString().Substring(0, 3).ToString() + "&nbsp;" + objData["YEAR"].ToString() + "&nbsp;' = min( CASE datename(mm, dtEvalDate)+datename(yy, dtEvalDate) WHEN '" + objData["MONTHNAME"].ToString() + objData["YEAR"].ToString() + "' THEN " + strCondition + " END), ");
                if (flgCase)
                {
                    strFromPer = "min( CASE datename(mm, dtEvalDate)+datename(yy, dtEvalDate) WHEN '" + objData["MONTHNAME"].ToString() + objData["YEAR"].ToString() + "' THEN " + strCondition + " END)";
                    strPer = "min( CASE datename(mm, dtEvalDate)+datename(yy, dtEvalDate) WHEN '" + objData["MONTHNAME"].ToString() + objData["YEAR"].ToString() + "' THEN " + strCondition + " END)";
                    flgCase = false;
                }
                else
                {
                    strPer = "min( CASE datename(mm, dtEvalDate)+datename(yy, dtEvalDate) WHEN '" + objData["MONTHNAME"].ToString() + objData["YEAR"].ToString() + "' THEN " + strCondition + " END)";
                }
			}
			if (objStrBuilder.Length > 0)
			{ 
				objStrBuilder.Append("(" +strPer + " - " + strFromPer + ")*100/" + strFromPer + " AS Per ");

				objStrBuilder.Insert(0,"SELECT vcYear, vcMake, vcModel, ");
				objStrBuilder.Append(" from ViewtblHVTPorfolio");
				// The member id clause is always present, so the WHERE is always added and later
				// filters are appended with " and ".
				string strConditon = "intMemberId = " + objMember.IntMemberId.ToString();
				if (objMember.VcModel != null)
					if (strConditon != "")
						strConditon += " and vcModel='" + SqlEscape(objMember.VcModel) + "'";
					else
						strConditon = " vcModel='" + SqlEscape(objMember.VcModel) + "'";
				if (objMember.DtFrom.Date.Year != 1)
					if (strConditon != "")
						strConditon = strConditon + " and CAST(dtEdate AS DATETIME) >= '" + objMember.DtFrom + "' and CAST(dtEdate AS DATETIME) <= '" + objMember.DtTo + "'";
					else
						strConditon = " CAST(dtEdate AS DATETIME)  >= '" + objMember.DtFrom + "' and CAST(dtEdate AS DATETIME)  <='" + objMember.DtTo + "'";
				if (strConditon != "")
				{
					strConditon = " WHERE " + strConditon;
					objStrBuilder.Append(strConditon); 
				}
				objStrBuilder.Append(" GROUP BY vcYear, vcMake, vcModel");
				string strOrderBy = "";
				strOrderBy = strOrderBy + " ORDER BY " + ViewState["VP_SortTRCol"].ToString() + " " + ViewState["VP_SortOrder"].ToString();
				objStrBuilder.Append(strOrderBy); 
				
				objMember.StrQuery = objStrBuilder.ToString();
				DataSet dr = objMember.GetHVTDetails();
				if (objMember.IntSuccess == 0)
				{
					System.Data.DataTable dt1 = new System.Data.DataTable();
					System.Data.DataTable dt2 = new System.Data.DataTable();
					// This local dt3 hides the field, so GetRank never sees portfolio rows.
					System.Data.DataTable dt3 = new System.Data.DataTable();
					if (dr.Tables[0].Rows.Count == 0 )
					{
						lblMsg.Text = "No Records Found.";
					}
					else if (dr.Tables[0].Rows.Count > 0 )
					{
						pnlValuationProfile.Visible = true;
						lblCopyRight.Visible = true;
						for (int i = 0 ; i < dr.Tables[0].Columns.Count ; i++)
						{
							if(i < 3)
								dt1.Columns.Add(dr.Tables[0].Columns[i].ColumnName);
							else if( i == dr.Tables[0].Columns.Count - 1)
								dt3.Columns.Add(dr.Tables[0].Columns[i].ColumnName);
							else
								dt2.Columns.Add(dr.Tables[0].Columns[i].ColumnName);
						}
						// Action columns for the third grid; the delete link gets a browser
						// confirmation in dgValuationPortfolio3_ItemDataBound.
						dt3.Columns.Add("Email Alerts");
						dt3.Columns.Add("Delete");
						dt3.Columns.Add("Graph");

						foreach (DataRow dr1 in dr.Tables[0].Rows)
						{
							int j = 0 ;
							int l =0;
							int m = 0;
							System.Data.DataRow dr2 = dt1.NewRow();
							System.Data.DataRow dr3 = dt2.NewRow();
							System.Data.DataRow dr4 = dt3.NewRow();
							for (int i = 0 ; i < dr.Tables[0].Columns.Count ; i++)
							{
								if(i <3)
								{
									dr2[j] = dr1[i];
									j++;
								}
								else if(i == dr.Tables[0].Columns.Count - 1)
								{
									dr4[m] = dr1[i];
									m++;
								}
								else
								{
									try
									{
										dr3[l] = System.Convert.ToDouble(dr1[i]).ToString("$#,##0");
										l++;
									}
									catch
									{
										dr3[l] = dr1[i];
										l++;
									}
								}
							}
							dt1.Rows.Add(dr2);
							dt2.Rows.Add(dr3);
							dt3.Rows.Add(dr4);
						}
						dgValuationPortfolio1.DataSource = dt1 ;
						dgValuationPortfolio1.DataBind();
						dgValuationPortfolio2.DataSource = dt2;
						dgValuationPortfolio2.DataBind();
						dgValuationPortfolio3.DataSource = dt3;
						dgValuationPortfolio3.DataBind();
						Div3.Style.Add("Height",Convert.ToString(dgValuationPortfolio2.Items.Count*31+45));
					}
				}				
				else
					lblMsg.Text = "No Records Found.";
				objMember.dbclose();
				objMember = null;
			}
			else
			{
				lblMsg.Text = "No Records Found.";
				pnlValuationProfile.Visible = false;
				lblCopyRight.Visible = false;
				objMember.dbclose();
				objMember = null;
			}
		}

		#endregion

		#region Events

		/// <summary>
		/// Event for selecting the Valuation Portfolio Profile Information
		/// </summary>
		private void ibtnShowValues_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// non subscribers are sent to the price guide
			if(!Convert.ToBoolean(ViewState["subscription"]))
				Response.Redirect("Classic_Car_Price_Guide.aspx");

			// to refresh the page on new selection
			pnlFastest.Visible = false;
			// Hides all panels and clears the other two sections' selections so only the portfolio
			// result shows after this postback.
			pnlQuickValuation.Visible = false;
			pnlValuationProfile.Visible = false;
			lblCopyRight.Visible = false;
			// Paging restarts at the first page and stays equal across the three grids.
			dgValuationPortfolio1.CurrentPageIndex = 0;
			dgValuationPortfolio2.CurrentPageIndex = 0;
			dgValuationPortfolio3.CurrentPageIndex = 0;
			drpYears.SelectedIndex = 0;
			drpMake.Items.Clear();
			drpMake.Items.Insert(0,new ListItem("Select Make","0"));
			drpModel.Items.Clear();
			drpModel.Items.Insert(0,new ListItem("Select Model","0"));
			drpCondition.Items.Clear();
			drpCondition.Items.Insert(0,new ListItem("Select Vehicle Condition","0"));
			ddlFYear.SelectedIndex = 0;
			ddlTYear.SelectedIndex = 0;
			ddlFFyear.SelectedIndex = 0;
			ddlFTYear.SelectedIndex = 0;
			
			lblMsg.Text = "";
			bool FinalPass = true;
			// A range needs both ends or neither; with neither, GetVPHVTDetails searches without a
			// date filter.
			if (ddlVProFYear.SelectedIndex == 0 && ddlVProTYear.SelectedIndex > 0)
			{
				FinalPass = false;
				lblMsg.Text = "Select From Month/Year<br>";
			}
			if (ddlVProFYear.SelectedIndex > 0 && ddlVProTYear.SelectedIndex == 0)
			{
				FinalPass = false;
				lblMsg.Text = "Select To Month/Year<br>";
			}
			if (FinalPass)
			{
				// After the search one usage row is recorded for the member with the section name
				// and the current time, whether or not rows were found.
				GetVPHVTDetails();

				clsMember objMemeber = new clsMember();
				objMemeber.IntMemberId = int.Parse(Request.Cookies["mid"].Value);
				objMemeber.VcCountFor = "Saved Valuation Portfolio";
				objMemeber.DtDate = DateTime.Now;
				objMemeber.HVTHitInsert();
				objMemeber.dbclose();
				objMemeber = null;
			}

		}

		/// <summary>
		/// Event for selecting the Quick Valuation Information
		/// </summary>
		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// non subscribers are sent to the price guide
			if(!Convert.ToBoolean(ViewState["subscription"]))
				Response.Redirect("Classic_Car_Price_Guide.aspx");

			// Server validators must pass before anything is reset or searched.
			if(Page.IsValid)
			{
				// to refresh the page on new selection
				pnlFastest.Visible = false;
				pnlQuickValuation.Visible = false;
				pnlValuationProfile.Visible = false;
				lblCopyRight.Visible = false;
				dgQuickValuation1.CurrentPageIndex = 0;
				dgQuickValuation2.CurrentPageIndex = 0;
				dgQuickValuation3.CurrentPageIndex = 0;
				ddlVProFYear.SelectedIndex = 0;
				ddlVProTYear.SelectedIndex = 0;
				ddlFFyear.SelectedIndex = 0;
				ddlFTYear.SelectedIndex = 0;
				
				lblMsg.Text = "";
				bool FinalPass = true;
				// Same both-or-neither rule for the quick lookup range; with neither,
				// GetHVTDetails runs without dates.
				if (ddlFYear.SelectedIndex == 0 && ddlTYear.SelectedIndex > 0)
				{
					FinalPass = false;
					lblMsg.Text = "Select From Month/Year<br>";
				}
				if (ddlFYear.SelectedIndex > 0 && ddlTYear.SelectedIndex == 0)
				{
					FinalPass = false;
					lblMsg.Text = "Select To Month/Year<br>";
				}
				if (FinalPass)
				{
					// Runs the search, then records a "Quick Valuation Lookup" usage row for the
					// member from the cookie.
					GetHVTDetails();

					clsMember objMemeber = new clsMember();
					objMemeber.IntMemberId = int.Parse(Request.Cookies["mid"].Value);
					objMemeber.VcCountFor = "Quick Valuation Lookup";
					objMemeber.DtDate = DateTime.Now;
					objMemeber.HVTHitInsert();
					objMemeber.dbclose();
					objMemeber = null;
				}
			}
		}

		/// <summary>
		/// Resets the condition list and populates the models for the selected make
		/// </summary>
		private void drpMake_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Clearing the condition list forces a new choice after the models reload; it is
			// refilled only when a model is chosen.
			drpCondition.Items.Clear();
			drpCondition.Items.Insert(0,new ListItem("Select Vehicle Condition","0"));
			GetModelsForMakeAndYear();
		}

		/// <summary>
		/// Populates the condition list for the selected model
		/// </summary>
		private void drpModel_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			drpCondition.Items.Clear();
			drpCondition.Items.Insert(0,new ListItem("Select Vehicle Condition","0"));
			// Values are condition column names; GetEvalDetails sends the value, while
			// GetHVTDetails and the chart use the text.
			drpCondition.Items.Insert(1,new ListItem("Excellent","vcExcellent"));
			drpCondition.Items.Insert(2,new ListItem("Good","vcGood"));
			drpCondition.Items.Insert(3,new ListItem("Fair","vcFair"));
		}

		/// <summary>
		/// Resets the condition list and populates the makes for the selected year
		/// </summary>
		private void drpYears_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A year change clears the condition and rebuilds makes, which in turn rebuild models.
			drpCondition.Items.Clear();
			drpCondition.Items.Insert(0,new ListItem("Select Vehicle Condition","0"));
			GetMakesForYear();
		}

		/// <summary>
		/// event for page traversing in dgQuickValuation1 table.
		/// </summary>
		private void dgQuickValuation1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The three grids show parts of the same rows, so they always move to the same page.
			// This handler reloads with GetEvalDetails, while the dgQuickValuation3 paging handler
			// reloads with GetHVTDetails.
			dgQuickValuation1.CurrentPageIndex = e.NewPageIndex;
			dgQuickValuation2.CurrentPageIndex = e.NewPageIndex;
			dgQuickValuation3.CurrentPageIndex = e.NewPageIndex;
			GetEvalDetails();
		}
		
		/// <summary>
		/// event for page traversing in dgFastest3 table.
		/// </summary>
		private void dgFastest3_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Keeps all three fastest grids on the same page and reruns the fastest search to
			// refill them.
			dgFastest1.CurrentPageIndex = e.NewPageIndex;
			dgFastest2.CurrentPageIndex = e.NewPageIndex;
			dgFastest3.CurrentPageIndex = e.NewPageIndex;
			GetFastHVTDetails();
		}

		/// <summary>
		/// Event for dgValuationPortfolio3 table page traversing
		/// </summary>
		private void dgValuationPortfolio3_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Keeps all three portfolio grids on the same page and reruns the portfolio search.
			dgValuationPortfolio1.CurrentPageIndex = e.NewPageIndex;
			dgValuationPortfolio2.CurrentPageIndex = e.NewPageIndex;
			dgValuationPortfolio3.CurrentPageIndex = e.NewPageIndex;
			GetVPHVTDetails();
		}

		/// <summary>
		/// event for page traversing in dgQuickValuation3 table.
		/// </summary>
		private void dgQuickValuation3_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgQuickValuation1.CurrentPageIndex = e.NewPageIndex;
			dgQuickValuation2.CurrentPageIndex = e.NewPageIndex;
			dgQuickValuation3.CurrentPageIndex = e.NewPageIndex;
			GetHVTDetails();
		}

		/// <summary>
		/// Event for the users to see the fastest appreciating cars in the market.
		/// </summary>
		private void ibtnShowVehicles_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Non-subscribers are sent away before any reset or search.
			if(!Convert.ToBoolean(ViewState["subscription"]))
			{
				Response.Redirect("hvt_tryriskfree.aspx");
				Response.Redirect("Classic_Car_Price_Guide.aspx");
			}
			
			// to refresh the page on new selection
			pnlFastest.Visible = false;
			pnlQuickValuation.Visible = false;
			pnlValuationProfile.Visible = false;
			lblCopyRight.Visible = false;
			dgFastest1.CurrentPageIndex = 0;
			dgFastest2.CurrentPageIndex = 0;
			dgFastest3.CurrentPageIndex = 0;
			drpYears.SelectedIndex = 0;
			drpMake.Items.Clear();
			drpMake.Items.Insert(0,new ListItem("Select Make","0"));
			drpModel.Items.Clear();
			drpModel.Items.Insert(0,new ListItem("Select Model","0"));
			drpCondition.Items.Clear();
			drpCondition.Items.Insert(0,new ListItem("Select Vehicle Condition","0"));
			ddlFYear.SelectedIndex = 0;
			ddlTYear.SelectedIndex = 0;
			ddlVProFYear.SelectedIndex = 0;
			ddlVProTYear.SelectedIndex = 0;
			
			lblMsg.Text = "";
			bool FinalPass = true;
			if (ddlFFyear.SelectedIndex == 0 && ddlFTYear.SelectedIndex > 0)
			{
				FinalPass = false;
				lblMsg.Text = "Select From Month/Year<br>";
			}
			if (ddlFFyear.SelectedIndex > 0 && ddlFTYear.SelectedIndex == 0)
			{
				FinalPass = false;
				lblMsg.Text = "Select To Month/Year<br>";
			}
			// Both year lists come from the same query, so a from index above the to index means a
			// reversed range and blocks the search.
			if (ddlFFVcYear.SelectedIndex != 0 && ddlFTVcYear.SelectedIndex != 0)
			{
				if (ddlFFVcYear.SelectedIndex > ddlFTVcYear.SelectedIndex)
				{
					FinalPass = false;
					lblMsg.Text = "Select Proper Range of Vehicle Year<br>";
				}
			}
			
			// Runs the search, then records a "Fastest Appreciating Cars" usage row for the
			// member.
			if (FinalPass)
			{
				GetFastHVTDetails();

				clsMember objMemeber = new clsMember();
				objMemeber.IntMemberId = int.Parse(Request.Cookies["mid"].Value);
				objMemeber.VcCountFor = "Fastest Appreciating Cars";
				objMemeber.DtDate = DateTime.Now;
				objMemeber.HVTHitInsert();
				objMemeber.dbclose();
				objMemeber = null;
			}

		}

		private void ddlFFVcYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Changing either year bound rebuilds makes and, through GetFastAppCarMakesForYear,
			// models.
			drpFMake.Items.Clear();
			drpFMake.Items.Insert(0,new ListItem("Select Make","0"));
			GetFastAppCarMakesForYear();
		}

		private void ddlFTVcYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			drpFMake.Items.Clear();
			drpFMake.Items.Insert(0,new ListItem("Select Make","0"));
			GetFastAppCarMakesForYear();
		}

		private void drpFMake_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A make change rebuilds the model list for the make and the current year range.
			drpFModel.Items.Clear();
			drpFModel.Items.Insert(0,new ListItem("Select Model","0"));
			GetFastAppCarModelsForMakeAndYear();
		}

		private void dgFastest1_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			try
			{
				// Header buttons sort: CommandName is the column name placed in ORDER BY, and each
				// click flips the direction; from the default Desc the first click gives Asc. The
				// search is rerun at once.
				if (e.Item.ItemType == ListItemType.Header)
				{
					ViewState["FAV_SortTRCol"] = e.CommandName.ToString();  
					if (ViewState["FAV_SortOrder"].ToString() == "Asc")				
						ViewState["FAV_SortOrder"] = "Desc";
					else
						ViewState["FAV_SortOrder"] = "Asc";
					GetFastHVTDetails();
				}

				if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
				{
					// A row link opens the general search for this exact year, make and model:
					// Session["Search"] gets a SQL fragment with the year as both bounds, e.g.
					// 1965 gives >=1965 and <=1965, and SearchDetails a summary such as
					// ":1965,1965:'MakeA':'ModelB':,:::a.dtDate".
					if (e.CommandName == "FAVModelVal")
					{
						Session["Search"] = "";
						string strCondition = "";
						// Convert.ToInt32 throws for a non-numeric year cell; the catch below
						// swallows it and the page is shown again.
						strCondition = strCondition + " and cast(A.vcYear as int)>=" + Convert.ToInt32( e.Item.Cells[0].Text.Trim() ) + " and cast(A.vcYear as int)<=" + Convert.ToInt32( e.Item.Cells[0].Text.Trim() ) +
							" and b.vcMake in ('" + SqlEscape(e.Item.Cells[1].Text.Trim()) + "') and c.vcModel in ('" +
							SqlEscape(e.Item.Cells[2].Text.Trim()) + "') and e.intType=1 order by a.mPrice";
						Session["Search"] = strCondition;
						Session["SearchDetails"] = ":" + e.Item.Cells[0].Text.Trim() + "," + e.Item.Cells[0].Text.Trim() + ":'" + e.Item.Cells[1].Text.Trim() + "':'" + e.Item.Cells[2].Text.Trim() + "':,:::a.dtDate";
						// Redirect with true ends the request by throwing ThreadAbortException;
						// the runtime raises it again at the end of the catch block, so the
						// redirect still happens.
						Response.Redirect("search_results.aspx",true);
					}
				}
			}
			catch (Exception objException)
			{
				// Any other exception is caught and dropped, leaving the page as it was.
				String strErrorMessage = objException.ToString();
			}
		}

		private void dgFastest1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				// The condition label shows the chosen text only when a condition is chosen;
				// otherwise the template's own text stays.
				if (drpFCondition.SelectedIndex > 0)
                    ((Label)e.Item.FindControl("lblFCond")).Text = drpFCondition.SelectedItem.Text;
			}
		}

		private void dgFastest2_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.Header)
			{
				// The middle grid's header texts, one per month column, are saved in
				// Session["dtChartHeader"] for the Chart commands. All three middle grids write
				// this key, so the one bound last wins.
				System.Data.DataTable dt = new System.Data.DataTable();
				foreach(TableCell tblc in e.Item.Cells)
				{
					dt.Columns.Add(tblc.Text);
				}
				Session["dtChartHeader"] = dt;
			}
			else if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				foreach(TableCell tblc in e.Item.Cells)
				{
					// Empty month cells render as "&nbsp;" and are shown as "0".
					if (tblc.Text == "&nbsp;")
						tblc.Text = "0";
				}
			}
		}

		private void dgFastest3_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// The third grid's header cells are blanked.
			if (e.Item.ItemType == ListItemType.Header)
			{
				foreach(TableCell tblc in e.Item.Cells)
				{
					tblc.Text = "&nbsp;";
				}
			}
		}
		/// <summary>
		/// Cuts to at most two decimals without rounding: "12.3456" gives "12.34", "7.5" stays
		/// "7.5", "8" stays "8", "" gives "0".
		/// </summary>
		private string TrimPercentage(string val)
		{
			if (val == "")
				return "0";
			else if (val.IndexOf(".") != -1)
			{
				string strChange = val.Substring(val.IndexOf("."));
				strChange = strChange.Substring(0, 3 < strChange.Length ? 3 : strChange.Length);
				val = val.Substring(0,val.IndexOf("."));
				return val + strChange;
			}
			else
				return val;
		}

		private void dgFastest3_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				// Shows the change as e.g. "12.34%" and ranks the row from the cut value;
				// float.Parse throws for text that is not a number.
				string strVal = TrimPercentage(((Label)e.Item.FindControl("lblFChange")).Text);
				((Label)e.Item.FindControl("lblFChange")).Text = strVal + "%";
				((Label)e.Item.FindControl("lblFRank")).Text = GetRank(float.Parse(strVal)).ToString();
			}
		}

		/// <summary>
		/// Counts the rows of dt3 before the first whose Per is below val. With Per 30, 20, 10 and
		/// val 20 it returns 2; with val 5 it returns 3, the row count. Under the default Per Desc
		/// order this is the row's 1-based place, with tied rows all getting the last tied
		/// position.
		/// </summary>
		private int GetRank(float val)
		{
			int i = 0;
			foreach (DataRow dr in dt3.Rows)
			{
				if (float.Parse(TrimPercentage(dr["Per"].ToString())) < val)
					return (i);
				i = i + 1;
			}
			return (i);
		}

		private void dgFastest3_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Add saves the row's year, make and model, read from the first grid at the same
			// ItemIndex, with the selected range or 1900-01-01 to today.
			if(e.CommandName == "Add")
			{
				DataGridItem dgItem = dgFastest1.Items[e.Item.ItemIndex];
				clsMember objMemeber = new clsMember();
				objMemeber.IntMemberId = int.Parse(Request.Cookies["mid"].Value); 
				objMemeber.VcYear = dgItem.Cells[0].Text;
				objMemeber.VcMake = dgItem.Cells[1].Text;
				objMemeber.VcModel = dgItem.Cells[2].Text;
				if (ddlFFyear.SelectedIndex > 0 && ddlFTYear.SelectedIndex > 0)
				{
					string strMonth = "";
					string strTMonth = "";
					string strFYear = "";
					string strTYear = "";
					string[] arrStrFDate, arrStrTDate;
					arrStrFDate = ddlFFyear.SelectedItem.Text.Split('/');
					strMonth = GetMonthIntValues(arrStrFDate[0]);
					strFYear = arrStrFDate[1];
					arrStrTDate = ddlFTYear.SelectedItem.Text.Split('/');
					strTMonth = GetMonthIntValues(arrStrTDate[0]);
					strTYear = arrStrTDate[1];
					objMemeber.DtFrom = System.DateTime.Parse(strMonth + "/01/" + strFYear);
					objMemeber.DtTo = System.DateTime.Parse(strTMonth + "/" + DaysInMonth(int.Parse(strTYear),int.Parse(strTMonth)) + "/" +strTYear);
				}
				else
				{
					objMemeber.DtFrom = System.DateTime.Parse("01/01/1900");
					objMemeber.DtTo = System.DateTime.Now.Date;
				}
				int intId = 0;
				intId = objMemeber.HVTPorfolioInsert();
				// Any result above -1 means added; -1 is shown as the ten-vehicle message;
				// anything else shows VcErrorMsg.
				if (intId > -1)
				{
					lblMsg.Text = "Valuation Portfolio Added Successfully.";
					objMemeber.dbclose();
					objMemeber = null;
				}
				else if (intId == -1)
				{
					lblMsg.Text = "You can add only 10 Vehicles information to your valuation portfolio.";
					objMemeber.dbclose();
					objMemeber = null;
				}
				else
				{
					lblMsg.Text = objMemeber.VcErrorMsg;
					objMemeber.dbclose();
					objMemeber = null;
				}
			}
			if(e.CommandName == "Chart")
			{
				// The chart needs the header table saved when the middle grid last bound; without
				// it nothing happens.
				if (Session["dtChartHeader"] != null)
				{
					System.Data.DataTable dtHeader = (System.Data.DataTable) Session["dtChartHeader"];
					System.Data.DataTable dtChart = new System.Data.DataTable();
					foreach(DataColumn dc in dtHeader.Columns)
					{
						dtChart.Columns.Add(dc.ColumnName);
					}
					DataRow dr = dtChart.NewRow();
					for(int i=0 ; i<dtChart.Columns.Count ; i++)
					{
						// Copies this row's middle-grid cells in header order, giving a one-row
						// table with one column per month.
						dr[i] = dgFastest2.Items[e.Item.ItemIndex].Cells[i].Text;
					}
					string strTitle = "";
					strTitle = dgFastest1.Items[e.Item.ItemIndex].Cells[0].Text + " " +
						dgFastest1.Items[e.Item.ItemIndex].Cells[1].Text + " " +
						dgFastest1.Items[e.Item.ItemIndex].Cells[2].Text;
					DataGridItem dgFItem1 = dgFastest1.Items[e.Item.ItemIndex];
					DataGridItem dgFItem2 = dgFastest2.Items[e.Item.ItemIndex];
					DataGridItem dgFItem3 = dgFastest3.Items[e.Item.ItemIndex];
					System.Data.DataTable dtChartHeader = new System.Data.DataTable();
					dtChartHeader = (System.Data.DataTable) Session["dtChartHeader"];
					string strValues = "";
					// ChartValues is pipe-delimited: year|make|model|Good|first month header|last
					// month header|first value|last value|percent|. The condition is fixed to Good
					// here, while the quick lookup's chart uses the chosen condition.
					strValues = dgFItem1.Cells[0].Text.Trim() + "|" + dgFItem1.Cells[1].Text.Trim() + "|" + dgFItem1.Cells[2].Text.Trim() + "|Good|" + dtChartHeader.Columns[0].ToString() + "|" + dtChartHeader.Columns[dtChartHeader.Columns.Count-1].ToString() + "|" + dgFItem2.Cells[0].Text.Trim() + "|" + dgFItem2.Cells[dgFItem2.Cells.Count-1].Text.Trim() + "|";
					try
					{
						// The percent is rounded to two places, e.g. 12.346 gives 12.35; text that
						// is not a number gives 0.
						strValues += System.Math.Round(System.Convert.ToDouble(dgFItem3.Cells[0].Text.Trim()),2).ToString() + "|";
					}
					catch(Exception)
					{
						strValues += 0 + "|";
					}
									
					Session["ChartValues"] = "";
					Session["ChartValues"] = strValues;

					dtChart.Rows.Add(dr);
					Session["dtChart"] = dtChart;
					string strUrl;
					strUrl = "<script language=\"javascript\">";
					// The title is URL-encoded and its apostrophes become %27 so it stays inside
					// the single-quoted JavaScript string that calls openWinchart with chart.aspx.
					strUrl += "openWinchart('chart.aspx?title=" + HttpUtility.UrlEncode(strTitle).Replace("'", "%27") + "')</script>";
					// One key means the block is written at most once per response.
					if(IsClientScriptBlockRegistered("chart") == false)
						RegisterClientScriptBlock("chart", strUrl);
				}
			}

		}

		/// <summary>
		/// Quick lookup version of dgFastest1_ItemCommand: header clicks toggle the QV sort keys
		/// and rerun GetHVTDetails, and "QVModelVal" row links build the same search and redirect.
		/// </summary>
		private void dgQuickValuation1_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			try
			{
				if (e.Item.ItemType == ListItemType.Header)
				{
					ViewState["QV_SortTRCol"] = e.CommandName.ToString();  
					if (ViewState["QV_SortOrder"].ToString() == "Asc")				
						ViewState["QV_SortOrder"] = "Desc";
					else
						ViewState["QV_SortOrder"] = "Asc";
					GetHVTDetails();
				}

				if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
				{
					if (e.CommandName == "QVModelVal")
					{
						Session["Search"] = "";
						string strCondition = "";
						strCondition = strCondition + " and cast(A.vcYear as int)>=" + Convert.ToInt32( e.Item.Cells[0].Text.Trim() ) + " and cast(A.vcYear as int)<=" + Convert.ToInt32( e.Item.Cells[0].Text.Trim() ) +
							" and b.vcMake in ('" + SqlEscape(e.Item.Cells[1].Text.Trim()) + "') and c.vcModel in ('" +
							SqlEscape(e.Item.Cells[2].Text.Trim()) + "') and e.intType=1 order by a.mPrice";
						Session["Search"] = strCondition;
						Session["SearchDetails"] = ":" + e.Item.Cells[0].Text.Trim() + "," + e.Item.Cells[0].Text.Trim() + ":'" + e.Item.Cells[1].Text.Trim() + "':'" + e.Item.Cells[2].Text.Trim() + "':,:::a.dtDate";
						Response.Redirect("search_results.aspx",true);
					}
				}
			}
			catch (Exception objException)
			{
				String strErrorMessage = objException.ToString();
			}
		}

		private void dgQuickValuation1_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header texts are set on creation so the first grid always shows Year, Make and Model
			// whatever the result column names are.
			if (e.Item.ItemType == ListItemType.Header)
			{
				((TableCell)e.Item.Cells[0]).Text = "Year";
				((TableCell)e.Item.Cells[1]).Text = "Make";
				((TableCell)e.Item.Cells[1]).Width = 50;
				((TableCell)e.Item.Cells[2]).Text = "Model";
			}
		}

		private void dgQuickValuation1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				// Each row's condition label is replaced by the condition chosen in drpCondition.
				string strVal = TrimPercentage(((Label)e.Item.FindControl("lblQVCond")).Text);
				((Label)e.Item.FindControl("lblQVCond")).Text = drpCondition.SelectedItem.Text;
			}
		}

		private void dgQuickValuation3_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Add and Chart work like dgFastest3_ItemCommand, but the range comes from ddlFYear
			// and ddlTYear and the chart carries the chosen condition text.
			if(e.CommandName == "Add")
			{
				DataGridItem dgItem = dgQuickValuation1.Items[e.Item.ItemIndex];
				DataGridItemCollection dgItems = dgQuickValuation1.Items;
				int iItems = dgItem.Cells.Count;
				string strItem = dgItem.Cells[0].Text;

				clsMember objMemeber = new clsMember();
				objMemeber.IntMemberId = int.Parse(Request.Cookies["mid"].Value); 
				objMemeber.VcYear = dgItem.Cells[0].Text;
				objMemeber.VcMake = dgItem.Cells[1].Text;
				objMemeber.VcModel = dgItem.Cells[2].Text;
				if (ddlFYear.SelectedIndex > 0 && ddlTYear.SelectedIndex > 0)
				{
					string strMonth = "";
					string strTMonth = "";
					string strFYear = "";
					string strTYear = "";
					string[] arrStrFDate, arrStrTDate;
					arrStrFDate = ddlFYear.SelectedItem.Text.Split('/');
					strMonth = GetMonthIntValues(arrStrFDate[0]);
					strFYear = arrStrFDate[1];
					arrStrTDate = ddlTYear.SelectedItem.Text.Split('/');
					strTMonth = GetMonthIntValues(arrStrTDate[0]);
					strTYear = arrStrTDate[1];
					objMemeber.DtFrom = System.DateTime.Parse(strMonth + "/01/" + strFYear);
					objMemeber.DtTo = System.DateTime.Parse(strTMonth + "/" + DaysInMonth(int.Parse(strTYear),int.Parse(strTMonth)) + "/" +strTYear);
				}
				else
				{
					objMemeber.DtFrom = System.DateTime.Parse("01/01/1900");
					objMemeber.DtTo = System.DateTime.Now.Date;
				}
				int intId = 0;
				intId = objMemeber.HVTPorfolioInsert();
				if (intId > -1)
				{
					lblMsg.Text = "Valuation Portfolio Added Successfully.";
					objMemeber.dbclose();
					objMemeber = null;
				}
				else if (intId == -1)
				{
					lblMsg.Text = "You can add only 10 Vehicles information to your valuation portfolio.";
					objMemeber.dbclose();
					objMemeber = null;
				}
				else
				{
					lblMsg.Text = objMemeber.VcErrorMsg;
					objMemeber.dbclose();
					objMemeber = null;
				}
			}
			if(e.CommandName == "Chart")
			{
				if (Session["dtChartHeader"] != null)
				{
					System.Data.DataTable dtHeader = (System.Data.DataTable) Session["dtChartHeader"];
					System.Data.DataTable dtChart = new System.Data.DataTable();
					foreach(DataColumn dc in dtHeader.Columns)
					{
						dtChart.Columns.Add(dc.ColumnName);
					}
					DataRow dr = dtChart.NewRow();
					for(int i=0 ; i<dtChart.Columns.Count ; i++)
					{
						dr[i] = dgQuickValuation2.Items[e.Item.ItemIndex].Cells[i].Text;
					}
					string strTitle = "";
					strTitle = dgQuickValuation1.Items[e.Item.ItemIndex].Cells[0].Text + " " +
						dgQuickValuation1.Items[e.Item.ItemIndex].Cells[1].Text + " " +
						dgQuickValuation1.Items[e.Item.ItemIndex].Cells[2].Text;
					DataGridItem dgFItem1 = dgQuickValuation1.Items[e.Item.ItemIndex];
					DataGridItem dgFItem2 = dgQuickValuation2.Items[e.Item.ItemIndex];
					DataGridItem dgFItem3 = dgQuickValuation3.Items[e.Item.ItemIndex];
					System.Data.DataTable dtChartHeader = new System.Data.DataTable();
					dtChartHeader = (System.Data.DataTable) Session["dtChartHeader"];
					string strValues = "";
					strValues = dgFItem1.Cells[0].Text.Trim() + "|" + dgFItem1.Cells[1].Text.Trim() + "|" + dgFItem1.Cells[2].Text.Trim() + "|" + drpCondition.SelectedItem.Text + "|" + dtChartHeader.Columns[0].ToString() + "|" + dtChartHeader.Columns[dtChartHeader.Columns.Count-1].ToString() + "|" + dgFItem2.Cells[0].Text.Trim() + "|" + dgFItem2.Cells[dgFItem2.Cells.Count-1].Text.Trim() + "|";
					try
					{
						strValues += System.Math.Round(System.Convert.ToDouble(dgFItem3.Cells[0].Text.Trim()),2).ToString() + "|";
					}
					catch(Exception)
					{
						strValues += 0 + "|";
					}

					Session["ChartValues"] = "";
					Session["ChartValues"] = strValues;

					dtChart.Rows.Add(dr);
					Session["dtChart"] = dtChart;
					string strUrl;
					strUrl = "<script language=\"javascript\">";
					strUrl += "openWinchart('chart.aspx?title=" + HttpUtility.UrlEncode(strTitle).Replace("'", "%27") + "')</script>";
					if(IsClientScriptBlockRegistered("chart") == false)
						RegisterClientScriptBlock("chart", strUrl);
				}
			}
		}

		private void dgQuickValuation2_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Same header capture and empty-cell handling as dgFastest2_ItemDataBound, for the
			// quick lookup middle grid.
			if (e.Item.ItemType == ListItemType.Header)
			{
				System.Data.DataTable dt = new System.Data.DataTable();
				foreach(TableCell tblc in e.Item.Cells)
				{
					dt.Columns.Add(tblc.Text);
				}
				Session["dtChartHeader"] = dt;
			}
			else if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				foreach(TableCell tblc in e.Item.Cells)
				{
					if (tblc.Text == "&nbsp;")
						tblc.Text = "0";
				}
			}
		}

		private void dgQuickValuation3_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.Header)
			{
				foreach(TableCell tblc in e.Item.Cells)
				{
					tblc.Text = "&nbsp;";
				}
			}
		}

		private void dgQuickValuation3_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				// Shows the change cut to two decimals with a "%" sign; the quick lookup has no
				// rank.
				string strVal = TrimPercentage(((Label)e.Item.FindControl("lblChange")).Text);
				((Label)e.Item.FindControl("lblChange")).Text = strVal + "%";
			}
		}

		/// <summary>
		/// Portfolio version of the sort and search handling: header clicks toggle the VP keys and
		/// rerun GetVPHVTDetails, and "ModelVal" row links redirect to the search.
		/// </summary>
		private void dgValuationPortfolio1_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			try
			{
				if (e.Item.ItemType == ListItemType.Header)
				{
					ViewState["VP_SortTRCol"] = e.CommandName.ToString();  
					if (ViewState["VP_SortOrder"].ToString() == "Asc")				
						ViewState["VP_SortOrder"] = "Desc";
					else
						ViewState["VP_SortOrder"] = "Asc";
					GetVPHVTDetails();
				}

				if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
				{
					if (e.CommandName == "ModelVal")
					{
						Session["Search"] = "";
						string strCondition = "";
						strCondition = strCondition + " and cast(A.vcYear as int)>=" + Convert.ToInt32( e.Item.Cells[0].Text.Trim() ) + " and cast(A.vcYear as int)<=" + Convert.ToInt32( e.Item.Cells[0].Text.Trim() ) +
							" and b.vcMake in ('" + SqlEscape(e.Item.Cells[1].Text.Trim()) + "') and c.vcModel in ('" +
							SqlEscape(e.Item.Cells[2].Text.Trim()) + "') and e.intType=1 order by a.mPrice";
						Session["Search"] = strCondition;
						Session["SearchDetails"] = ":" + e.Item.Cells[0].Text.Trim() + "," + e.Item.Cells[0].Text.Trim() + ":'" + e.Item.Cells[1].Text.Trim() + "':'" + e.Item.Cells[2].Text.Trim() + "':,:::a.dtDate";
						Response.Redirect("search_results.aspx",true);
					}
				}
			}
			catch (Exception objException)
			{
				String strErrorMessage = objException.ToString();
			}
		}

		private void dgValuationPortfolio1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
		}

		private void dgValuationPortfolio2_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Same header capture and empty-cell handling for the portfolio middle grid.
			if (e.Item.ItemType == ListItemType.Header)
			{
				System.Data.DataTable dt = new System.Data.DataTable();
				foreach(TableCell tblc in e.Item.Cells)
				{
					dt.Columns.Add(tblc.Text);
				}
				Session["dtChartHeader"] = dt;
			}
				
			else if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				foreach(TableCell tblc in e.Item.Cells)
				{
					if (tblc.Text == "&nbsp;")
						tblc.Text = "0";
				}
			}
		}


		private void dgValuationPortfolio3_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.Header)
			{
				foreach(TableCell tblc in e.Item.Cells)
				{
					tblc.Text = "&nbsp;";
				}
			}
		}
		private void dgValuationPortfolio3_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				// Applies the same two-decimal cut as TrimPercentage inline and adds "%". Every
				// row's delete link asks for confirmation in the browser before posting back.
				string strVal = ((Label)e.Item.FindControl("lblVPChange")).Text;
				if (strVal == "")
					((Label)e.Item.FindControl("lblVPChange")).Text = "0%";
				else if (strVal.IndexOf(".") != -1)
                {
					string strChange = strVal.Substring(strVal.IndexOf("."));
					strChange = strChange.Substring(0, 3 < strChange.Length ? 3 : strChange.Length);
					strVal = strVal.Substring(0,strVal.IndexOf("."));
					((Label)e.Item.FindControl("lblVPChange")).Text = strVal + strChange + "%";
				}
				else
					((Label)e.Item.FindControl("lblVPChange")).Text = strVal + "%";
				((LinkButton)e.Item.FindControl("lbtnVPDelete")).Attributes.Add("onClick", "javascript:return confirm('Are you sure want to delete?');");
			}
		}

		private void dgValuationPortfolio3_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Delete removes the entry matching the row's year, make and model and the selected
			// range. A result of 0 resets paging and reloads the list so the removed row
			// disappears; otherwise VcErrorMsg is shown.
			if(e.CommandName == "Delete")
			{
				DataGridItem dgItem = dgValuationPortfolio1.Items[e.Item.ItemIndex];
				clsMember objMemeber = new clsMember();
				objMemeber.IntMemberId = int.Parse(Request.Cookies["mid"].Value); 
				objMemeber.VcYear = dgItem.Cells[0].Text;
				objMemeber.VcMake = dgItem.Cells[1].Text;
				objMemeber.VcModel = dgItem.Cells[2].Text;
				if (ddlVProFYear.SelectedIndex > 0 && ddlVProTYear.SelectedIndex > 0)
				{
					string strMonth = "";
					string strTMonth = "";
					string strFYear = "";
					string strTYear = "";
					string[] arrStrFDate, arrStrTDate;
					arrStrFDate = ddlVProFYear.SelectedItem.Text.Split('/');
					strMonth = GetMonthIntValues(arrStrFDate[0]);
					strFYear = arrStrFDate[1];
					arrStrTDate = ddlVProTYear.SelectedItem.Text.Split('/');
					strTMonth = GetMonthIntValues(arrStrTDate[0]);
					strTYear = arrStrTDate[1];
					objMemeber.DtFrom = System.DateTime.Parse(strMonth + "/01/" + strFYear);
					objMemeber.DtTo = System.DateTime.Parse(strTMonth + "/" + DaysInMonth(int.Parse(strTYear),int.Parse(strTMonth)) + "/" +strTYear);
				}
				else
				{
					objMemeber.DtFrom = System.DateTime.Parse("01/01/1900");
					objMemeber.DtTo = System.DateTime.Now.Date;
				}
				if (objMemeber.HVTPorfolioDelete() == 0)
				{
					lblMsg.Text = "Valuation Portfolio Deleted Successfully.";
					objMemeber.dbclose();
					objMemeber = null;
					dgValuationPortfolio1.CurrentPageIndex = 0;
					dgValuationPortfolio2.CurrentPageIndex = 0;
					dgValuationPortfolio3.CurrentPageIndex = 0;
					GetVPHVTDetails();
				}
				else
				{
					lblMsg.Text = objMemeber.VcErrorMsg;
					objMemeber.dbclose();
					objMemeber = null;
				}
			}
			if(e.CommandName == "Chart")
			{
				// Chart for a portfolio row, built like the other Chart commands with the
				// condition fixed to Good.
				if (Session["dtChartHeader"] != null)
				{
					System.Data.DataTable dtHeader = (System.Data.DataTable) Session["dtChartHeader"];
					System.Data.DataTable dtChart = new System.Data.DataTable();
					foreach(DataColumn dc in dtHeader.Columns)
					{
						dtChart.Columns.Add(dc.ColumnName);
					}
					DataRow dr = dtChart.NewRow();
					for(int i=0 ; i<dtChart.Columns.Count ; i++)
					{
						dr[i] = dgValuationPortfolio2.Items[e.Item.ItemIndex].Cells[i].Text;
					}
					string strTitle = "";
					strTitle = dgValuationPortfolio1.Items[e.Item.ItemIndex].Cells[0].Text + " " +
						dgValuationPortfolio1.Items[e.Item.ItemIndex].Cells[1].Text + " " +
						dgValuationPortfolio1.Items[e.Item.ItemIndex].Cells[2].Text;
					DataGridItem dgFItem1 = dgValuationPortfolio1.Items[e.Item.ItemIndex];
					DataGridItem dgFItem2 = dgValuationPortfolio2.Items[e.Item.ItemIndex];
					DataGridItem dgFItem3 = dgValuationPortfolio3.Items[e.Item.ItemIndex];
					System.Data.DataTable dtChartHeader = new System.Data.DataTable();
					dtChartHeader = (System.Data.DataTable) Session["dtChartHeader"];
					string strValues = "";
					strValues = dgFItem1.Cells[0].Text.Trim() + "|" + dgFItem1.Cells[1].Text.Trim() + "|" + dgFItem1.Cells[2].Text.Trim() + "|Good|" + dtChartHeader.Columns[0].ToString() + "|" + dtChartHeader.Columns[dtChartHeader.Columns.Count-1].ToString() + "|" + dgFItem2.Cells[0].Text.Trim() + "|" + dgFItem2.Cells[dgFItem2.Cells.Count-1].Text.Trim() + "|";
					try
					{
						strValues += System.Math.Round(System.Convert.ToDouble(dgFItem3.Cells[0].Text.Trim()),2).ToString() + "|";
					}
					catch(Exception)
					{
						strValues += 0 + "|";
					}

					Session["ChartValues"] = "";
					Session["ChartValues"] = strValues;

					dtChart.Rows.Add(dr);
					Session["dtChart"] = dtChart;
					string strUrl;
					strUrl = "<script language=\"javascript\">";
					strUrl += "openWinchart('chart.aspx?title=" + HttpUtility.UrlEncode(strTitle).Replace("'", "%27") + "')</script>";
					if(IsClientScriptBlockRegistered("chart") == false)
						RegisterClientScriptBlock("chart", strUrl);
				}
			}


		}
		#endregion
	}
}
