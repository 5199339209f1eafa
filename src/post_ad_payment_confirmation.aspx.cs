/*
 * Runs the referral bookkeeping that follows an ad payment. On the first load of the page it
 * checks session values left by earlier steps and, for each referral kind present, writes one
 * referral record through clsAdTitle. It then clears those session keys so a reload writes nothing
 * again. The submit button only moves the user on to the photo upload page.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Messaging;



namespace Classic
{
	/// <summary>
	/// Summary description for post_ad_payment_confirmation.
	/// </summary>
	public class post_ad_payment_confirmation : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
	
		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("post_ad_upload_photos.aspx");
		}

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
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Only on the first request; a postback from the submit button skips every insert.
			if(!this.Page.IsPostBack)
			{
                if (Session["refAd"] != null && Session["refid"] != null)
                {
                    // Member referral: the referring member comes from Session["refid"] and the
                    // member using the referral from the "mid" cookie, which must be present or
                    // reading its Value throws.
                    clsAdTitle objAdTitle = new clsAdTitle();
                    objAdTitle.IntMemberId = Convert.ToInt32(Session["refid"]);
                    objAdTitle.IntAd = 1;
                    objAdTitle.IntSignUp = 0;
                    objAdTitle.IntHVT = 0;
                    objAdTitle.IntRefUsedMemberId = Convert.ToInt32(Request.Cookies["mid"].Value);
                    objAdTitle.RefferalInsert();
                    // Clearing refAd here also means the club-code block below cannot run on the
                    // same load.
                    Session["refAd"] = null;
                    Session["refid"] = null;
                    objAdTitle.dbclose();
                    objAdTitle = null;
                }
                if (Session["CouponCode"] != null)
                {
                    clsAdTitle objAdTitle1 = new clsAdTitle();
                    objAdTitle1.VcCouponCode = Session["CouponCode"].ToString();
                    objAdTitle1.IntAd = 1;
                    objAdTitle1.IntSignUp = 0;
                    objAdTitle1.IntHVT = 0;
                    objAdTitle1.IntRefUsedMemberId = Convert.ToInt32(Request.Cookies["mid"].Value);
                    objAdTitle1.RefferalCouponInsert();
                    // This clears refAd too, so after a coupon insert the club-code block is
                    // skipped even when refClubId is set.
                    Session["refAd"] = null;
                    Session["CouponCode"] = null;
                    objAdTitle1.dbclose();
                    objAdTitle1 = null;
                }
                if (Session["refAd"] != null && Session["refClubId"] != null)
                {
                    clsAdTitle objAdTitle11 = new clsAdTitle();
                    // Unlike the first block, IntMemberId here is the current member from the
                    // "mid" cookie, and the referrer is given by club id instead of a member id.
                    objAdTitle11.IntMemberId = Convert.ToInt32(Request.Cookies["mid"].Value);
                    objAdTitle11.IntAd = 1;
                    objAdTitle11.IntSignUp = 0;
                    objAdTitle11.IntHVT = 0;
                    objAdTitle11.IntRefClubId = Convert.ToInt32(Session["refClubId"]);
                    objAdTitle11.RefferalCodeInsert();
                    Session["refAd"] = null;
                    Session["refClubId"] = null;
                    objAdTitle11.dbclose();
                    objAdTitle11 = null;
                }
			}
		}
	}
}
