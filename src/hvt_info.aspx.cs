/*
 * Offers a history report subscription while a member places an ad, recording the answer in the
 * hvtSubscribe session value and sending the member on to post_ad_vehicle_info.aspx with the same
 * plan value. Members whose subscription has not yet expired skip the offer during page load. Both
 * the No and Submit buttons record "0"; only Yes records "1".
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace Classic
{
	/// <summary>
	/// Summary description for hvt_info.
	/// </summary>
	public class hvt_info : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton ibtnYes;
		protected System.Web.UI.WebControls.ImageButton ibtnNo;
		protected System.Web.UI.WebControls.Label lblMsg;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.WebControls.Panel pnlTop;
		protected System.Web.UI.WebControls.Panel pnlHVImage;
		protected System.Web.UI.WebControls.Panel pnlStep;
		protected System.Web.UI.WebControls.Panel pnlPlaceAd;

		private void ibtnNo_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Session["hvtSubscribe"] = "0";
			Response.Redirect("post_ad_vehicle_info.aspx?plan=" + Request.QueryString["plan"].ToString());
		}

		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
				Session["hvtSubscribe"] = "0";
				Response.Redirect("post_ad_vehicle_info.aspx?plan=" + Request.QueryString["plan"].ToString());
		}

		private void ibtnYes_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Session["hvtSubscribe"] = "1";
			Response.Redirect("post_ad_vehicle_info.aspx?plan=" + Request.QueryString["plan"].ToString());
		}

		private void InitializeComponent()
		{
			this.ibtnYes.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnYes_Click);
			this.ibtnNo.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnNo_Click);
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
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

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The Yes click posts back only when the client-side ch function returns true.
			this.ibtnYes.Attributes.Add("onclick","return ch()");

			if (Request.Cookies["mid"]!=null)
			{
				if (this.Page.Request.Cookies["mid"].Value.Length>0)
				{
					int intMemberId=0;
					// The member id cookie must hold a whole number; other text makes int.Parse
					// throw.
					intMemberId=int.Parse(Request.Cookies["mid"].Value);
					clsMember objMemberInfo = new clsMember();
					objMemberInfo.IntMemberId = intMemberId;

					DateTime dateTimeNow = System.DateTime.Now;
					SqlDataReader dr;
					dr=objMemberInfo.GetMemberHVTSubsciberDetails();

					if(dr!=null)
					{
						while(dr.Read())
						{
							DateTime dateDBTime = System.Convert.ToDateTime(dr["dtExpiresOn"].ToString().Trim());

							// A row whose expiry is now or later counts as still active;
							// dtExpiresOn must parse as a date or Convert.ToDateTime throws.
							if(System.DateTime.Compare(dateTimeNow,dateDBTime) < 0 || System.DateTime.Compare(dateTimeNow,dateDBTime) ==  0) 
							{
								Session["hvtSubscribe"] = "0";
								dr.Close();
								objMemberInfo.dbclose();
								// Redirect ends the response, so the reader and connection are
								// closed first and the loop stops at the first active row.
								Response.Redirect("post_ad_vehicle_info.aspx?plan=" + Request.QueryString["plan"].ToString());
							}				
						}
						dr.Close();
					}

					objMemberInfo.dbclose();
					objMemberInfo=null;
				}
			}
		}
	}
}
