/*
 * Fills the plan selection page with each ad plan's cost from clsAdTitle and, on the first load,
 * records the requested ad type in a cookie.
 */
using System;
using System.ComponentModel;
using System.Data;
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
	/// Summary description for post_ad_select_plan.
	/// </summary>
	public class post_ad_select_plan : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton ibtnGo1;
		protected System.Web.UI.WebControls.ImageButton ibtnGo2;
		protected System.Web.UI.WebControls.ImageButton ibtnGo3;
		protected System.Web.UI.WebControls.Label lblCost1;
		protected System.Web.UI.WebControls.Label lblCost2;
		protected System.Web.UI.WebControls.Label lblCost3;
		protected System.Web.UI.WebControls.Panel pnlPlan;
		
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				clsAdTitle objAdTitle=new clsAdTitle();			
				// The first table must hold at least three rows; column 1 of each row holds the
				// cost text shown.
				DataSet ds=objAdTitle.GetAllAdPlans();
				// Rows map in reverse order: row 0 goes to lblCost3, row 1 to lblCost2 and row 2
				// to lblCost1.
				lblCost3.Text=ds.Tables[0].Rows[0][1].ToString();		
				lblCost2.Text=ds.Tables[0].Rows[1][1].ToString();		
				lblCost1.Text=ds.Tables[0].Rows[2][1].ToString();		
				objAdTitle.dbclose();
				objAdTitle=null;

				// Only the exact values "1" to "4" set the adType cookie; any other value, or no
				// adtype at all, sends no cookie, so the browser keeps whatever adType it already
				// holds.
				if(Request.QueryString["adtype"] != null)
				{
					if(   Request.QueryString["adtype"].ToString()=="1")
					Response.Cookies["adType"].Value = "1";

					if(Request.QueryString["adtype"].ToString()=="2")
						Response.Cookies["adType"].Value = "2";

					if(Request.QueryString["adtype"].ToString()=="3")
					Response.Cookies["adType"].Value = "3";

					if(Request.QueryString["adtype"].ToString()=="4")
					Response.Cookies["adType"].Value = "4";
				}
			}
		}
	}
}
