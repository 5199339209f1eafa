/*
 * Fills two labels on a dealer referral page: the next payout date read through clsAdmin, and a
 * referral amount built from the member's rows read through clsMember. Page_Load first sends
 * plan-type-5 members who have a mid cookie to the trial thank-you page. On first load only, it
 * then fills the date and, when a mid cookie exists, the amount.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Services;
using System.Data.SqlClient;

namespace Classic
{
	/// <summary>
	/// Summary description for dealers_referral_layout.
	/// </summary>
	public class dealers_referral_layout : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblNextPayout;
		protected System.Web.UI.WebControls.Label lblRefAmt;
	
	
		/// <summary>
		/// Leaves lblNextPayout unchanged when there are no rows or only null dates; with several
		/// rows, the last non-null date wins.
		/// </summary>
		private void GetPayoutDate()
		{
			clsAdmin obj=new clsAdmin();
			SqlDataReader dr=obj.GetPayoutDate();
			if(dr.HasRows)
			{
				while(dr.Read())
				{
				if(dr["dtNextPayoutDate"]!=System.DBNull.Value)
				{
				lblNextPayout.Text=dr["dtNextPayoutDate"].ToString();
				}
				}
				dr.Close();	
			}
			obj.dbclose();
			obj=null;
		}
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Purpose : Description : Perform the page load activity
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Both cookies must exist, mid must be non-empty, and the plan type must equal the
			// string "5".
			if(this.Page.Request.Cookies["mid"]!=null && this.Page.Request.Cookies["mid"].Value.Length>0 && this.Page.Request.Cookies["intPlanType"]!=null && this.Page.Request.Cookies["intPlanType"].Value=="5")
			{
			// Response.Redirect with one argument ends the response, so the rest of Page_Load does
			// not run.
			Response.Redirect("thankyou.aspx?type=trial");
			}
			if(!this.Page.IsPostBack)
			{
				GetPayoutDate();
				// Without a mid cookie the payout date is still shown, but the amount label keeps
				// its default.
				if(Request.Cookies["mid"]==null)
					return;
				int intValue=0;
				clsMember objMember=new clsMember();
				// Convert.ToInt32 throws when the cookie value is not numeric.
				objMember.IntMemberId=Convert.ToInt32(Request.Cookies["mid"].Value);
				SqlDataReader dr=objMember.MemberRefferalAmount();
				// Each ad and each hvt counts 20 and each sign-up 125, summed over all rows, with
				// null columns adding nothing; for example, intAd 2, intSignUp 1 and intHvt 0
				// gives 2*20+125=165.
				while(dr.Read())
				{
					if(dr["intAd"]!=System.DBNull.Value)
						intValue=intValue+Convert.ToInt32(dr["intAd"].ToString())*20;
					if(dr["intSignUp"]!=System.DBNull.Value)
						intValue=intValue+Convert.ToInt32(dr["intSignUp"].ToString())*125;
					if(dr["intHvt"]!=System.DBNull.Value)
						intValue=intValue+Convert.ToInt32(dr["intHvt"].ToString())*20;
				}
				dr.Close();
				objMember.dbclose();
				objMember=null;
				lblRefAmt.Text=intValue.ToString();
				
			}

		}

	}
}
