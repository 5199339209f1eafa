/*
 * Lets the user pick an ad type from a radio list and a plan by image button, then passes both to
 * post_ad_new.aspx in the query string. On first load it fills the three cost labels from the
 * ad-plan data set. Choosing type 2 or 3 shows the plan panel.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Classic.valbeVo
{
	/// <summary>
	/// Summary description for post_ad_plan.
	/// </summary>
	public class post_ad_plan : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton ibtnType1;
		protected System.Web.UI.WebControls.ImageButton ibtnType2;
		protected System.Web.UI.WebControls.ImageButton ibtnType3;
		protected System.Web.UI.WebControls.Label lblCost1;
		protected System.Web.UI.WebControls.Label lblCost2;
		protected System.Web.UI.WebControls.Label lblCost3;
		protected System.Web.UI.WebControls.Panel pnlPlan;
		protected System.Web.UI.WebControls.RadioButtonList rblAdType;
	
		private void ibtnType1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Button n sends plan 4 - n, so button 1 sends plan 3. Page_Load likewise fills
			// lblCost1 from row index 2.
			Response.Redirect("post_ad_new.aspx?nav=ADM&type=" + rblAdType.SelectedValue + "&plan=3");
		}

		private void ibtnType2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("post_ad_new.aspx?nav=ADM&type=" + rblAdType.SelectedValue + "&plan=2");
		}

		private void ibtnType3_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("post_ad_new.aspx?nav=ADM&type=" + rblAdType.SelectedValue + "&plan=1");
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
			this.rblAdType.SelectedIndexChanged += new System.EventHandler(this.rblAdType_SelectedIndexChanged);
			this.ibtnType3.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnType3_Click);
			this.ibtnType2.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnType2_Click);
			this.ibtnType1.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnType1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				clsAdTitle adDetail = new clsAdTitle();
				DataSet dsPlans = adDetail.GetAllAdPlans();
				// Rows are read in reverse, with row 0 going to lblCost3 and row 2 going to
				// lblCost1. The first table must hold at least three rows with the cost in column
				// 1, or the row indexer throws.
				lblCost3.Text = dsPlans.Tables[0].Rows[0][1].ToString();
				lblCost2.Text = dsPlans.Tables[0].Rows[1][1].ToString();
				lblCost1.Text = dsPlans.Tables[0].Rows[2][1].ToString();

				// The connection is closed only on the first request, since postbacks never open
				// it.
				adDetail.dbclose();
				adDetail = null;
			}
		}

		private void rblAdType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only the values "2" and "3" show the plan panel, and any other selected value hides
			// it.
			if(rblAdType.SelectedItem.Value=="2" || rblAdType.SelectedItem.Value=="3")
				pnlPlan.Visible=true;
			else
				pnlPlan.Visible=false;
		}
	}
}
