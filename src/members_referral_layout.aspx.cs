/*
 * Shows the signed-in member's referral earnings and the next payout date. A member whose mid
 * cookie is set and whose intPlanType cookie is "5" is sent to the trial thank-you page. On the
 * first request the payout date comes from clsAdmin, and the earnings total is added up from the
 * rows of MemberRefferalAmount.
 */
namespace Classic
{
    using System;
    using System.Data.SqlTypes;
    using System.Web;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class members_referral_layout : Page
    {
        protected Label lblNextPayout;
        protected Label lblRefAmt;

        /// <summary>
        /// When several rows are returned, the last non-null dtNextPayoutDate wins.
        /// </summary>
        private void GetPayoutDate()
        {
            clsAdmin admin = new clsAdmin();
            System.Data.SqlClient.SqlDataReader reader = admin.GetPayoutDate();
            if (reader.HasRows)
            {
                while (reader.Read())
                {
                    if (reader["dtNextPayoutDate"] != DBNull.Value)
                    {
                        this.lblNextPayout.Text = reader["dtNextPayoutDate"].ToString();
                    }
                }
                reader.Close();
            }
            admin.dbclose();
            admin = null;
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

        private void Page_Load(object sender, EventArgs e)
        {
        // Runs on every request, postbacks included, before any data is loaded.
        if (((Page.Request.Cookies["mid"] != null) && (Page.Request.Cookies["mid"].Value.Length > 0)) && ((Page.Request.Cookies["intPlanType"] != null) && (Page.Request.Cookies["intPlanType"].Value == "5")))
        {
            Response.Redirect("thankyou.aspx?type=trial");
        }
            if (!this.Page.IsPostBack)
            {
                this.GetPayoutDate();
                // Without a mid cookie the payout date is still shown, but the amount label is
                // left untouched.
                if (this.Request.Cookies["mid"] == null)
                {
                    return;
                }
                // Adds up across all rows intAd × 20 + intSignUp × 125 + intHvt × 20, with null
                // columns adding nothing. For example, a row with 2, 1 and 3 adds 40 + 125 + 60 =
                // 225.
                int num = 0;
                clsMember member = new clsMember();
                member.IntMemberId = Convert.ToInt32(this.Request.Cookies["mid"].Value);
                System.Data.SqlClient.SqlDataReader reader = member.MemberRefferalAmount();
                while (reader.Read())
                {
                    if (reader["intAd"] != DBNull.Value)
                    {
                        num += Convert.ToInt32(reader["intAd"].ToString()) * 20;
                    }
                    if (reader["intSignUp"] != DBNull.Value)
                    {
                        num += Convert.ToInt32(reader["intSignUp"].ToString()) * 125;
                    }
                    if (reader["intHvt"] != DBNull.Value)
                    {
                        num += Convert.ToInt32(reader["intHvt"].ToString()) * 20;
                    }
                }
                reader.Close();
                member.dbclose();
                member = null;
                this.lblRefAmt.Text = num.ToString();
            }
        }
    }
}
