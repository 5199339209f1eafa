/*
 * Builds a car-club search form and a grid of featured clubs. On first load, Page_Load fills the
 * make, year, country, state and club lists and binds the featured grid. Changing the club, make
 * or country posts back to refill the affiliate, model or state controls, and the grid's paging
 * handler rebinds it at the new page. The search button copies each chosen filter into a session
 * key, storing null when the filter is unset, and then redirects to clubs_search_result.aspx.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Classic
{
    public class car_clubs : System.Web.UI.Page
	{
        protected System.Web.UI.WebControls.DataGrid dgResults;
        protected System.Web.UI.WebControls.DropDownList drpAffiliates;
        protected System.Web.UI.WebControls.DropDownList drpCategories;
        protected System.Web.UI.WebControls.DropDownList drpClubs;
        protected System.Web.UI.WebControls.DropDownList drpCountry;
        protected System.Web.UI.WebControls.DropDownList drpMake;
        protected System.Web.UI.WebControls.DropDownList drpModel;
        protected System.Web.UI.WebControls.DropDownList drpState;
        protected System.Web.UI.WebControls.DropDownList drpYears1;
        protected System.Web.UI.WebControls.DropDownList drpYears2;
        private System.Data.DataView dv;
        protected System.Web.UI.WebControls.HyperLink hlnkViewAll;
        protected System.Web.UI.WebControls.ImageButton ibtnSearch;
        protected System.Web.UI.WebControls.Label lblMsg;
        protected System.Web.UI.WebControls.TextBox txtKeySearch;
        protected System.Web.UI.WebControls.TextBox txtState;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
		

			// Lists are filled only on the first request because their items persist across
			// postbacks, and refilling would append duplicates. GetCountries must run before
			// GetStates, since GetStates reads drpCountry's selection, which at that point is the
			// "Select Country" placeholder.
			if (!Page.IsPostBack)
			{
				GetMakes();
				PopulateYears();
                GetCountries();
                GetStates();
                GetClubCategories();
                GetFeaturedClubs();
			}
		}

        public void dgResults_PageChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {

            // Setting CurrentPageIndex alone does not redraw the grid; GetFeaturedClubs rebinds it
            // so the new page's rows appear.
            dgResults.CurrentPageIndex = e.NewPageIndex;
            GetFeaturedClubs();

        }

        #region FUNCTIONS

        public void GetClubCategories()
        {

            clsClubCategory clsClub = new clsClubCategory();

            // drpAffiliates gets only its placeholder here; its real items come from
            // drpClubs_SelectedIndexChanged once a club is picked.
            drpClubs.DataSource = clsClub.SelectNationalClub();
            drpClubs.DataValueField = "intClub";
            drpClubs.DataTextField = "vcClub";
            drpClubs.DataBind();

            // Handlers treat index 0 as "nothing chosen", so each placeholder must stay first.
            drpClubs.Items.Insert(0, "Select A Club");
            drpAffiliates.Items.Insert(0, "Select Affliate");

            clsClub.dbclose();
            clsClub = null;

        }

        public void GetMakes()
        {

            clsMake clsMk = new clsMake();
            SqlDataReader dr;

            dr = clsMk.MakeSelectAll();

            if (dr.HasRows)
            {
                drpMake.DataSource = dr;
                drpMake.DataTextField = "vcMake";
                drpMake.DataValueField = "intMake";
                drpMake.DataBind();

                // An "All Makes" row from the data is removed and re-added at index 0 as a plain
                // string. Its value therefore becomes the text "All Makes", not an intMake, which
                // is why drpMake_SelectedIndexChanged handles index 0 without parsing.
                ListItem liItem = drpMake.Items.FindByText("All Makes");
                drpMake.Items.Remove(liItem);
                drpMake.Items.Insert(0, "All Makes");
                drpMake.SelectedIndex = 0;
            }
            else lblMsg.Text = clsMk.VcErrorMsg;

            // drpModel holds only "All Models" until a make is chosen.
            drpModel.Items.Insert(0, "All Models");

            // The reader has already been consumed by DataBind, so the connection can close here.
            clsMk.dbclose();
            clsMk = null;

        }

        public void GetAffiliates()
        {

            clsClubCategory clsClub = new clsClubCategory();
            SqlDataReader dr;

            // Loads every affiliate from AffiliateSelectAll rather than only those of a selected
            // club.
            dr = clsClub.AffiliateSelectAll();

            if (dr.HasRows)
            {
                drpAffiliates.DataSource = dr;
                drpAffiliates.DataTextField = "vcClub";
                drpAffiliates.DataValueField = "intClub";
                drpAffiliates.DataBind();
                drpAffiliates.Items.Insert(0, "Select Affiliate");
                drpAffiliates.SelectedIndex = 0;
            }
            else lblMsg.Text = clsClub.VcErrorMsg;

            clsClub.dbclose();
            clsClub = null;
        }

        public void GetFeaturedClubs()
        {

            // The link starts hidden and shows only when GetFeaturedClubs returns more than one
            // row. For example, one featured club leaves it hidden and two show it. Both branches
            // bind the grid from GetSingleFeaturedClubs, so the row count decides only the link.
            hlnkViewAll.Visible = false;
            clsClubCategory clsClub = new clsClubCategory();

            if (clsClub.GetFeaturedClubs().Tables[0].Rows.Count > 1)
            {
                hlnkViewAll.Visible = true;
                dgResults.DataSource = clsClub.GetSingleFeaturedClubs();
                dgResults.DataBind();
            }
            else
            {
                dgResults.DataSource = clsClub.GetSingleFeaturedClubs();
                dgResults.DataBind();
            }

            // Items.Count counts the rows on the current grid page.
            if (dgResults.Items.Count == 0) lblMsg.Text = "There are no Featured Clubs";

            clsClub.dbclose();
            clsClub = null;
 
        }

        public void GetCategories()
        {

            clsCategory clsCat = new clsCategory();

            // PresentCategories is filtered by IntType 1, and "All Categories" is placed first and
            // selected.
            clsCat.IntType = 1;

            drpCategories.DataSource = clsCat.PresentCategories();
            drpCategories.DataTextField = "vcCategory";
            drpCategories.DataValueField = "intCategoryID";
            drpCategories.DataBind();

            drpCategories.Items.Insert(0, "All Categories");
            drpCategories.SelectedIndex = 0;

            clsCat.dbclose();
            clsCat = null;
        }

        public void GetCountries()
        {

            clsGeneral clsCountry = new clsGeneral();

            // Item values are intCountry and texts are CName; the placeholder inserted afterwards
            // has the text "Select Country" as its value.
            drpCountry.DataSource = clsCountry.CountrySelectAll();
            drpCountry.DataValueField = "intCountry";
            drpCountry.DataTextField = "CName";
            drpCountry.DataBind();
            drpCountry.Items.Insert(0, "Select Country");
            drpCountry.SelectedIndex = 0;

            clsCountry.dbclose();
            clsCountry = null;

        }

        public void GetStates()
        {

            clsGeneral clsGen = new clsGeneral();

            // The country sent to StateGet is drpCountry's selected value: an intCountry from the
            // data, or the placeholder text "Select Country" when index 0 is selected.
            clsGen.VcCountryname = drpCountry.SelectedItem.Value;

            drpState.DataSource = clsGen.StateGet();
            drpState.DataTextField = "vcStateName";
            drpState.DataValueField = "intStateID";
            drpState.DataBind();
            drpState.Items.Insert(0, "Select State");
            drpState.SelectedIndex = 0;

            clsGen.dbclose();
            clsGen = null;

        }
		#endregion

        /// <summary>
        /// With current year Y, drpYears1 runs from 1900 up to Y and defaults to its first item,
        /// 1900. drpYears2 runs from Y+1 down to 1900 and defaults to Y+1, so the default pair
        /// spans the whole range.
        /// </summary>
        public void PopulateYears()
         {
             // Populate the first dropdown list from 1900 up to the current year.
             for (int i = 1900; i <= DateTime.Now.Year; i++)
             {
                 drpYears1.Items.Add(i.ToString());
             }
             // Populate the second dropdown list from next year down to 1900.

             for (int i = DateTime.Now.Year + 1; i >= 1900; i--)
             {
                 drpYears2.Items.Add(i.ToString());
             }
         }
        #region EVENTS

        private void drpClubs_SelectedIndexChanged(object sender, System.EventArgs e)
        {

            // On the placeholder the handler returns early and leaves the existing affiliate list
            // untouched.
            if (drpClubs.SelectedIndex == 0) return;
            
            clsClubCategory clsClubCat = new clsClubCategory();
            SqlDataReader dr;

            // The list is cleared so the placeholder added below appears exactly once, whether or
            // not SelectClub returns rows.
            drpAffiliates.Items.Clear();

            // Any index above 0 comes from the bound data, so SelectedValue is an intClub number.
            clsClubCat.IntClub = Convert.ToInt32(drpClubs.SelectedValue);
            dr = clsClubCat.SelectClub();

            if (dr.HasRows)
            {

                drpAffiliates.DataSource = dr;
                drpAffiliates.DataTextField = "vcClub";
                drpAffiliates.DataValueField = "intClub";
                drpAffiliates.DataBind();

            }
            else
            {
                lblMsg.Text = clsClubCat.VcErrorMsg;
            }

            drpAffiliates.Items.Insert(0, "Select Affliate");
            drpAffiliates.SelectedIndex = 0;

            clsClubCat.dbclose();
            clsClubCat = null;

        }

        private void drpMake_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Index 0 resets drpModel to just its placeholder without a query.
            if (drpMake.SelectedIndex == 0)
            {
                drpModel.Items.Clear();
                drpModel.Items.Insert(0, "All Models");
            }
            else
            {
                clsModel clsModl = new clsModel();
                SqlDataReader dr;

                clsModl.IntMake = System.Int32.Parse(drpMake.SelectedItem.Value.ToString());

                dr = clsModl.ModelGet();

                // When the make has no models, drpModel keeps its previous items and only lblMsg
                // changes.
                if (dr.HasRows)
                {
                    drpModel.DataSource = dr;
                    drpModel.DataTextField = "vcModel";
                    drpModel.DataValueField = "intModel";
                    drpModel.DataBind();

                    drpModel.Items.Insert(0, "All Models");

                    drpModel.SelectedIndex = 0;
                }
                else lblMsg.Text = clsModl.VcErrorMsg;

                clsModl.dbclose();
                clsModl = null;
            }
        }

        private void drpCountry_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The placeholder returns early, leaving the state controls as they were.
            if (drpCountry.SelectedIndex == 0) return;

            // The test uses the display text, which must equal "USA" or "Canada" exactly. Those
            // two show drpState and reload it for the chosen country; any other country shows the
            // free-text state box.
            if (drpCountry.SelectedItem.Text == "USA" || drpCountry.SelectedItem.Text == "Canada")
            {
                drpState.Visible = true;
                txtState.Visible = false;
                GetStates();
            }
            else
            {
                drpState.Visible = false;
                txtState.Visible = true;
            }


        }

        private void ibtnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {

            // Affiliates, CarClub and State store display text, while Make, Model and Country
            // store item values.
            if (drpAffiliates.SelectedIndex > 0)
                Session["Affiliates"] = drpAffiliates.SelectedItem.Text.ToString();
            else Session["Affiliates"] = null;

            if (drpMake.SelectedIndex > 0)
                Session["Make"] = drpMake.SelectedItem.Value.ToString();
            else Session["Make"] = null;

            // A model is kept only when a make is also chosen.
            if (drpMake.SelectedIndex > 0 && drpModel.SelectedIndex > 0)
                Session["Model"] = drpModel.SelectedItem.Value.ToString();
            else Session["Model"] = null;

            // Both years are always stored, including their defaults.
            Session["Year1"] = drpYears1.SelectedItem.Value.ToString();
            Session["Year2"] = drpYears2.SelectedItem.Value.ToString();

            if (drpCountry.SelectedIndex != 0)
                Session["Country"] = drpCountry.SelectedItem.Value.ToString();
            else Session["Country"] = null;

            // drpState wins when it is visible and past its placeholder. Otherwise a visible
            // txtState is used even if empty, and when neither applies State is null.
            if (drpState.Visible == true && drpState.SelectedIndex != 0)
                Session["State"] = drpState.SelectedItem.Text.ToString();
            else if (txtState.Visible == true)
                Session["State"] = txtState.Text.ToString();
            else Session["State"] = null;

            // Single quotes are doubled, so "O'Neil" is stored as "O''Neil"; CarClub gets the same
            // treatment.
            if (txtKeySearch.Text != "")
                Session["KeyWord"] = txtKeySearch.Text.ToString().Replace("'", "''");
            else Session["KeyWord"] = null;

            if (drpClubs.SelectedIndex > 0)
                Session["CarClub"] = drpClubs.SelectedItem.Text.ToString().Replace("'", "''");
            else Session["CarClub"] = null;


            // Response.Redirect with one argument ends the current response here.
            Response.Redirect("clubs_search_result.aspx?type=inte");

        }
        #endregion

        #region Web Form Designer generated code
        /// <summary>
        /// InitializeComponent attaches the handlers before base.OnInit, so they are in place when
        /// Load and the postback events fire.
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
            this.drpClubs.SelectedIndexChanged += new System.EventHandler(this.drpClubs_SelectedIndexChanged);
            this.drpMake.SelectedIndexChanged += new System.EventHandler(this.drpMake_SelectedIndexChanged);
            this.drpCountry.SelectedIndexChanged += new System.EventHandler(this.drpCountry_SelectedIndexChanged);
            this.ibtnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSearch_Click);
            this.dgResults.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgResults_PageChanged);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


	}
}
