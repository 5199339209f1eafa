/*
 * Lists upcoming community events in a paged DataGrid, filtered by year, month, state and event
 * type. On the first request, Page_Load fills the state and year lists through StateGet and, when
 * a type query parameter is present, binds once through ShowData. Later postbacks (Go, paging and
 * column sorting) rebuild the grid through BindData, which queries clsCommunity, sorts a DataView
 * and binds it. The sort column, sort direction and a "filters changed" flag are kept in hidden
 * inputs between postbacks. fnSetData fills the public page texts for the chosen event type.
 */
namespace Classic
{
    using FredCK.FCKeditorV2;
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Mail;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class events_calendar : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.DropDownList ddlMonth;
        protected System.Web.UI.WebControls.DropDownList ddlState;
        protected System.Web.UI.WebControls.DropDownList ddlYear;
        protected System.Web.UI.WebControls.DataGrid dgEvents;
        protected System.Web.UI.WebControls.DropDownList drpType;
        /// <summary>
        /// View over the first table returned by GetEvents; BindData sorts it and binds it to the
        /// grid.
        /// </summary>
        public System.Data.DataView dv;
        /// <summary>
        /// Column name of the last sort, posted back so that paging keeps the same order.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdnSort;
        /// <summary>
        /// Holds "", "ASC" or "DESC" and is appended to the sort column in BindData.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdnSortOrder;
        /// <summary>
        /// Any non-blank value makes BindData jump back to page 0; the Go button sets it and the
        /// paging handler clears it.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hid_IsType_Changed;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hid_Sort_By;
        protected System.Web.UI.WebControls.HyperLink hlkImg;
        protected System.Web.UI.WebControls.ImageButton ibtnGo;
        protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
        protected System.Web.UI.WebControls.Label lblMsg;
        /// <summary>
        /// These public texts start empty on each request and are filled only by fnSetData.
        /// </summary>
        public string strDesc = "";
        public string strHead = "";
        public string strKeyword = "";
        public string strTextData = "";
        public string strTitle = "";

        public events_calendar()
        {
        }

        /// <summary>
        /// Builds the event query from the filter lists, binds the sorted result and shows a
        /// message when nothing matches. Each list's placeholder sits at index 0, so a filter is
        /// set only when SelectedIndex is above 0.
        /// </summary>
        public void BindData(string SortExpression)
        {
            dgEvents.Visible = true;
            // Fill clsCommunity object
            clsCommunity objEvents = new clsCommunity();
            //****set data dynamically from database
            if (ddlYear.SelectedIndex > 0)
            {
                objEvents.Year = ddlYear.SelectedItem.Value;
            }
            if (ddlMonth.SelectedIndex > 0)
            {
                objEvents.Month = ddlMonth.SelectedItem.Value;
            }
            if (ddlState.SelectedIndex > 0)
            {
                objEvents.IntState = ddlState.SelectedItem.Value;
            }
            // A type picked in the drop-down takes precedence over the type query parameter.
            if (drpType.SelectedIndex > 0)
            {
                objEvents.Type = drpType.SelectedItem.Value;
                // Passes the same value to fnSetData so the page texts match the filtered type.
                fnSetData(drpType.SelectedItem.Value.ToString());
            }
            else
            {
                if (Request.QueryString["type"] != null)
                {
                    objEvents.Type = Request.QueryString["type"];
                    fnSetData(Request.QueryString["type"].ToString());
                }
                else
                {
                    // With no type anywhere, the type 1 texts are shown, but objEvents.Type stays
                    // unset, so no type filter is applied.
                    fnSetData("1");
                }
            }
            // Extra condition appended to the query; it keeps only events whose end date is today
            // or later, which is why it starts with " and".
            objEvents.Vcwhere = " and a.dtEndDate>= getDate()";
            try
            {
                //***** Executes the procedure
                dv = objEvents.GetEvents().Tables[0].DefaultView;
                dv.Sort = SortExpression;
                hdnSort.Value = SortExpression;
                // For example, SortExpression "dtEndDate" with hdnSortOrder "DESC" gives
                // "dtEndDate DESC". An empty expression falls back to ordering by intEventId in
                // the current direction.
                if (SortExpression != "")
                {
                    hdnSort.Value = SortExpression;
                    dv.Sort = hdnSort.Value + " " + hdnSortOrder.Value;
                }
                else
                {
                    dv.Sort = "intEventId  " + hdnSortOrder.Value;
                }
                // A new filter can return fewer pages than the page being shown, so the grid
                // restarts at the first page.
                if (hid_IsType_Changed.Value.Trim() != "")
                {
                    dgEvents.CurrentPageIndex = 0;
                }                //******Bind the View to the DataGrid
                dgEvents.DataSource = dv;
                dgEvents.DataBind();
                // Items counts only the rows on the current page; zero hides the grid and shows
                // the message instead.
                if (dgEvents.Items.Count == 0)
                {
                    lblMsg.Visible = true;
                    lblMsg.Text = "There are no Events";
                    dgEvents.Visible = false;
                }
                else
                {
                    lblMsg.Visible = false;
                }
            }
            catch (Exception ex)
            {
                string strErr = ex.ToString();
            }
            // Runs after the try block on both paths, because the catch does not rethrow, so the
            // connection is closed either way.
            objEvents.dbclose();
            objEvents = null;
        }

        private void dgEvents_PageChanged(object source, DataGridPageChangedEventArgs e)
        {
            hid_IsType_Changed.Value = "";
            dgEvents.CurrentPageIndex = e.NewPageIndex;            
            BindData("");
        }

        /// <summary>
        /// Clears the changed flag so BindData keeps the requested page. It rebinds with the saved
        /// column and does not call fnSortOrder, so the sort direction stays the same while paging.
        /// </summary>
        private void dgEvents_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            hid_IsType_Changed.Value = "";
            dgEvents.CurrentPageIndex = e.NewPageIndex;
            //'binds and displays the data
            if (e.NewPageIndex >= 0 && e.NewPageIndex <= dgEvents.PageCount)
            {
                dgEvents.CurrentPageIndex = e.NewPageIndex;
                BindData(hdnSort.Value);
            }
        }

        /// <summary>
        /// Compares exact strings "1", "2" and "3". Any other value leaves every text empty,
        /// because the fields are reset with each new page instance.
        /// </summary>
        private void fnSetData(string inttype)
        {
            if (inttype == "1")
            {
                string strMid = " Classic Car shows!  You’re probably less than an hour or two away from an upcoming Classic ";
                strMid = strMid + " Car Show in your state!  Feel free to click on any of the Classic Car Shows below to see what  is coming up in your area!  <br><br>If your hosting and upcoming Classic Car Show, please feel free to enter your event to the right.   Our Community Members would love to hear more about what is happening in their areas!";
                strTextData = strMid;
                strTitle = "Classic Car Show, Car Show, Custom Car Show";
                strHead = "CLASSIC CAR SHOWS";
                strDesc = "Find Classic Car Shows, Car Shows, or Custom Car Shows to see in our online community.";
                strKeyword = "classic car show, classic car shows, custom car show, custom car shows";
            }
            if (inttype == "2")
            {
                string strMid = " Charity Car Donation!  Looking to donate your car to charity?  Take a look below at any of the charities that have programs that allow you to donate to a car charity.";
                strMid = strMid + "<br><br> If your Charity has a charity car donation program, tell us about it!  We'd love to help out a good cause!";
                strTextData = strMid;
                strTitle = "Donate Car Charity, Charity Car Donation, Automobile to Charity";
                strHead = "CHARITY CAR DONATION";
                strDesc = "See places to make a charity car donation.";
                strKeyword = "charity car donation, donate car charity, automobile to charity, car charity";
            }
            if (inttype == "3")
            {
                string strMid = " Classic Car Auctions, Collector Car Auctions, or Charity Car Auctions!  When was the last time you went?  Remember the excitement?  Remember the feeling when that gavel hit and that hot car went for more than you could have ever possibly imagined?   Go on and take a look at any of these exciting Car Auctions in your area! ";
                strMid = strMid + "<br><br> Whether it is one of the Arizona Car Auctions, any of the Classic Car Auctions in the Midwest, or Collector Car Auctions in the Southeast, we want to hear about your event!   We even have a specialized Auction program that not only tells the public about your upcoming event here, but you can also list your entire Car Auction's inventory with us!  <a href='contact_us.aspx' class='linkbluebu'> Contact Us</a> for more info!";
                strTextData = strMid;
                strTitle = "Classic Car Auction, Collector Car Auction, Charity Auctions, Arizona Car Auctions";
                strHead = "CLASSIC CAR AUCTIONS, COLLECTOR CAR AUCTIONS, OR CHARITY AUCTIONS";
                strDesc = "Find classic car auctions, collector car auctions, charity auctions, Arizona Car Auctions where you can find that perfect classic car in our online community.";
                strKeyword = "classic car auctions, collector car auctions, charity auctions, Arizona Car Auctions";
            }
        }

        /// <summary>
        /// Cycles the direction: "" becomes "ASC", "ASC" becomes "DESC", and "DESC" becomes "ASC".
        /// Any other value is left as it is.
        /// </summary>
        public void fnSortOrder()
        {
            if (hdnSortOrder.Value == "")
            {
                hdnSortOrder.Value = "ASC";
            }
            else if (hdnSortOrder.Value == "ASC")
            {
                hdnSortOrder.Value = "DESC";
            }
            else if (hdnSortOrder.Value == "DESC")
            {
                hdnSortOrder.Value = "ASC";
            }
        }

        private void ibtnGo_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (drpType.SelectedValue.ToString() == "0" && ddlMonth.SelectedValue.ToString() == "MM" && ddlYear.SelectedValue.ToString() == "YYYY" && ddlState.SelectedValue.ToString() == "Select Event State")
            {
                dgEvents.Dispose();
                ShowData();
            }
            // Marks the filters as changed so BindData shows the first page of the new result.
            hid_IsType_Changed.Value = "Yes";
            BindData(hdnSort.Value);
        }

        private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            Response.Redirect("submit_event.aspx");
        }

        private void InitializeComponent()
        {
            this.ibtnGo.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnGo_Click);
            this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
            this.dgEvents.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgEvents_PageIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        /// <summary>
        /// Handlers are wired before base.OnInit runs, so Page_Load is attached before the Load
        /// event fires.
        /// </summary>
        protected override void OnInit(System.EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Runs its body only on the first request. On postbacks the list items come back from view
        /// state, and the event handlers do the binding.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            if ((this.Page.IsPostBack == false))
            {
                hid_IsType_Changed.Value = "";
                StateGet();                
                if (Request.QueryString["type"] != null)
                {
                    ShowData();
                }
            }
        }

        /// <summary>
        /// A simpler version of BindData. It takes the type only from the query string and binds
        /// the DataSet unsorted. It neither resets the page index nor hides the message when rows
        /// are found.
        /// </summary>
        public void ShowData()
        {
            dgEvents.Visible = true;
            // Fill clsCommunity object
            clsCommunity objEvents = new clsCommunity();
            //****set data dynamically from database
            if (ddlYear.SelectedIndex > 0)
            {
                objEvents.Year = ddlYear.SelectedItem.Value;
            }
            if (ddlMonth.SelectedIndex > 0)
            {
                objEvents.Month = ddlMonth.SelectedItem.Value;
            }
            if (ddlState.SelectedIndex > 0)
            {
                objEvents.IntState = ddlState.SelectedItem.Value;
            }
            if (Request.QueryString["type"] != null)
            {
                objEvents.Type = Request.QueryString["type"];
                fnSetData(Request.QueryString["type"].ToString());
            }
            else
            {
                fnSetData("1");
            }
            objEvents.Vcwhere = " and a.dtEndDate>= getDate()";
            //***** Executes the procedure
            dgEvents.DataSource = objEvents.GetEvents();
            dgEvents.DataBind();
            if (dgEvents.Items.Count == 0)
            {
                lblMsg.Visible = true;
                lblMsg.Text = "There are no Events";
                dgEvents.Visible = false;
            }
            objEvents.dbclose();
            objEvents = null;
        }

        /// <summary>
        /// Each sort handler flips the direction before binding. The direction is shared across
        /// columns, so moving to another column also flips it: the first click sorts ascending and
        /// the next click descending.
        /// </summary>
        public void SortEndDate_Click(Object sender, EventArgs e)
        {
            fnSortOrder();
            BindData("dtEndDate");
        }

        public void SortStartDate_Click(Object sender, EventArgs e)
        {
            fnSortOrder();
            BindData("dtStartDate");
        }

        public void SortUser_Click(Object sender, EventArgs e)
        {
            fnSortOrder();
            BindData("vcTitle");
        }

        public void SortVenue_Click(Object sender, EventArgs e)
        {
            fnSortOrder();
            BindData("vcVenueCity");
        }

        /// <summary>
        /// Loads the state list and the year list, each with a placeholder at index 0, which the
        /// SelectedIndex &gt; 0 checks in BindData and ShowData skip.
        /// </summary>
        public void StateGet()
        {
            int i = 0;
            clsGeneral objState = new clsGeneral();
            // The country is passed as the fixed value "233".
            objState.VcCountryname = "233";
            ddlState.DataSource = objState.StateGet();
            ddlState.DataTextField = "vcStateName";
            ddlState.DataValueField = "intStateID";
            ddlState.DataBind();
            // Inserted after DataBind, so the placeholder's value equals its text; ibtnGo_Click
            // compares SelectedValue against this text.
            ddlState.Items.Insert(0, "Select Event State");
            ddlState.SelectedIndex = 0;
            objState.dbclose();
            objState = null;
            // Year items have text equal to their value, so the selected value is the four-digit
            // year, from the current year through ten years ahead (never ending before 2020).
            for (i = int.Parse(DateTime.Now.Year.ToString()); i <= Math.Max(2020, DateTime.Now.Year + 10); i++)
            {
                ddlYear.Items.Add(i.ToString());
            }
            // "YYYY" is the year placeholder; ibtnGo_Click also tests for it as a value.
            ddlYear.Items.Insert(0, "YYYY");
            ddlYear.SelectedIndex = 0;
        }
    }
}
