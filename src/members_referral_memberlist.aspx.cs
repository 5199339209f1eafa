/*
 * Lists the members or ads that used the signed-in member's referral in a grid that can be sorted
 * and paged. The sort column is kept in the hdnSort hidden field and the direction in
 * hdnSortOrder, so both survive postbacks. Each sort click first flips the direction through
 * fnSortOrder and then rebinds; paging rebinds with the stored column.
 */
namespace Classic
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class members_referral_memberlist : Page
    {
        protected DataGrid dgResults;
        private DataView dv;
        protected HtmlInputHidden hdnSort;
        protected HtmlInputHidden hdnSortOrder;
        protected Label lblMsg;

        /// <summary>
        /// Reuses the stored column and leaves the direction as it is, so the order stays the same
        /// across pages.
        /// </summary>
        public void dgResults_PageChanged(object source, DataGridPageChangedEventArgs e)
        {
            this.dgResults.CurrentPageIndex = e.NewPageIndex;
            this.GetReferanceUsedMembers(this.hdnSort.Value);
        }

        /// <summary>
        /// Cycles "" to ASC, ASC to DESC and DESC to ASC, and leaves any other value unchanged. One
        /// direction is shared by all columns: after Amount ascending, a click on Date gives Date
        /// descending.
        /// </summary>
        public void fnSortOrder()
        {
            if (this.hdnSortOrder.Value == "")
            {
                this.hdnSortOrder.Value = "ASC";
            }
            else if (this.hdnSortOrder.Value == "ASC")
            {
                this.hdnSortOrder.Value = "DESC";
            }
            else if (this.hdnSortOrder.Value == "DESC")
            {
                this.hdnSortOrder.Value = "ASC";
            }
        }

        /// <summary>
        /// Builds "column direction", for example "dtDate" and "DESC" give "dtDate DESC". An empty
        /// column falls back to intRefUsedMemberId with the stored direction, which on the first
        /// load is empty, giving ascending order.
        /// </summary>
        public void GetReferanceUsedMembers(string strOrderBy)
        {
            // Any exception, including one from a missing mid cookie, is caught and ignored, and
            // the grid keeps whatever it last rendered.
            try
            {
                this.dgResults.Visible = true;
                clsAdTitle title = new clsAdTitle();
                title.IntMemberId = Convert.ToInt32(this.Request.Cookies["mid"].Value);
                DataSet dataSet = new DataSet();
                dataSet = title.GetMembersOrAdWithRefferal();
                this.dv = dataSet.Tables[0].DefaultView;
                // This assignment is replaced by one of the two branches below.
                this.dv.Sort = strOrderBy;
                this.hdnSort.Value = strOrderBy;
                if (strOrderBy != "")
                {
                    this.hdnSort.Value = strOrderBy;
                    this.dv.Sort = this.hdnSort.Value + " " + this.hdnSortOrder.Value;
                }
                else
                {
                    this.dv.Sort = "intRefUsedMemberId  " + this.hdnSortOrder.Value;
                }
                this.dgResults.DataSource = this.dv;
                this.dgResults.DataBind();
                // An empty result hides the grid without setting any message.
                if (this.dgResults.Items.Count == 0)
                {
                    this.dgResults.Visible = false;
                }
                dataSet.Dispose();
                dataSet = null;
                title.dbclose();
                title = null;
            }
            catch (Exception)
            {
            }
        }

        private void InitializeComponent()
        {
            base.Load += new EventHandler(this.Page_Load);
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// The first request binds in the default intRefUsedMemberId order.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                this.GetReferanceUsedMembers("");
            }
        }

        public void SortAmount_Click(object sender, EventArgs e)
        {
            this.fnSortOrder();
            this.GetReferanceUsedMembers("Amount");
        }

        public void SortDate_Click(object sender, EventArgs e)
        {
            this.fnSortOrder();
            this.GetReferanceUsedMembers("dtDate");
        }

        public void SortLocation_Click(object sender, EventArgs e)
        {
            this.fnSortOrder();
            this.GetReferanceUsedMembers("vcCity");
        }

        public void SortMember_Click(object sender, EventArgs e)
        {
            this.fnSortOrder();
            this.GetReferanceUsedMembers("vcFirstName");
        }

        public void SortUsed_Click(object sender, EventArgs e)
        {
            this.fnSortOrder();
            this.GetReferanceUsedMembers("UsedFor");
        }
    }
}
