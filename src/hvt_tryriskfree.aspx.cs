/*
 * Web Forms page whose image button and link button both send the visitor to the subscription
 * payment page, going through the members page first when no usable "mid" cookie is present.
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
	/// Summary description for hvt_tryriskfree.
	/// </summary>
	public class hvt_tryriskfree : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton ibtntry;
		protected System.Web.UI.WebControls.LinkButton lnktry;
		protected System.Web.UI.WebControls.Label lblMessage;
		private void fnRedirectTo()
		{
			// A missing cookie and one holding only whitespace are treated alike, and the
			// returnurl query value names the payment page.
			if(Request.Cookies["mid"]==null || Request.Cookies["mid"].Value.Trim()=="")
				Response.Redirect("members.aspx?returnurl=hvtSubscription_payment.aspx");
			else
				Response.Redirect("hvtSubscription_payment.aspx");
		}
		private void ibtntry_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			fnRedirectTo();
		}

		private void InitializeComponent()
		{
			this.ibtntry.Click += new System.Web.UI.ImageClickEventHandler(this.ibtntry_Click);
			this.lnktry.Click += new System.EventHandler(this.lnktry_Click);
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

		private void lnktry_Click(object sender, System.EventArgs e)
		{
			fnRedirectTo();
		}

		/// <summary>
		/// Load is wired but does nothing, so all work happens in the two click handlers.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{

		}
	}
}
