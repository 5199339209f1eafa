/*
 * Runs a member's console, which shows their name, email and address and two paged grids: their
 * ads and their garage. Every read and write is keyed by the integer in the "mid" cookie. Checked
 * rows can be removed or marked sold, or taken out of the garage. Each action then rebinds its
 * grid and shows a message based on the shared result field. The Renew command passes the ad's
 * values on through session and cookies and redirects to the payment page.
 */
using System;
using System.Data.OleDb;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Classic
{
	/// <summary>
	/// Summary description for dealers_console.
	/// </summary>
	public class dealers_console : System.Web.UI.Page
	{
		/// <summary>
		/// Starts at 1 on every request. A handler overwrites it only when a box is checked, and
		/// then only with the last call's return value. Left at 1, it makes the handlers show the
		/// "please select" message, while 0 shows the success message.
		/// </summary>
		protected int result=1;
		protected System.Web.UI.WebControls.Label lblAddress;
		protected System.Web.UI.WebControls.Label lblEmail;
		protected System.Web.UI.WebControls.DataGrid dgMyAds;
		protected System.Web.UI.WebControls.ImageButton ibtnSold;
		protected System.Web.UI.WebControls.ImageButton ibtnRemove;
		protected System.Web.UI.WebControls.ImageButton ibtnRemoveGarage;
		protected System.Web.UI.WebControls.DataGrid dgMyGarage;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Label lblUsername;
		

		protected Classic.rightbannerad Rightbannerad1;
		
		

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Set on every request, postbacks included, unlike the profile and grid loading below.
			Rightbannerad1.VcPage="dealers_console.aspx";
			if(!Page.IsPostBack)
			{
				clsMember objMember = new clsMember();
				// Requires a "mid" cookie holding an integer. A missing cookie makes .Value fail,
				// and non-numeric text makes Convert.ToInt32 throw.
				objMember.IntMemberId = Convert.ToInt32(Request.Cookies["mid"].Value);
				SqlDataReader dr = objMember.MemberDeatails();
				while(dr.Read())
				{
					if(dr["vcFirstName"] != System.DBNull.Value)
						lblUsername.Text = HttpUtility.HtmlEncode((string)dr["vcFirstName"]);
					if(dr["vcLastName"] != System.DBNull.Value)
						lblUsername.Text = lblUsername.Text + " " + HttpUtility.HtmlEncode((string)dr["vcLastName"]);
					if(dr["vcEmail"] != System.DBNull.Value)
						lblEmail.Text = "<a href=\"mailto:"+HttpUtility.HtmlEncode((string)dr["vcEmail"])+"\" class='linkblacku'>" + HttpUtility.HtmlEncode((string)dr["vcEmail"]) + "</a>";
					if(dr["vcStreet1"] != System.DBNull.Value)
						lblAddress.Text = HttpUtility.HtmlEncode((string)dr["vcStreet1"]);
					if(dr["vcStreet2"] != System.DBNull.Value)
						lblAddress.Text = lblAddress.Text + " " + HttpUtility.HtmlEncode((string)dr["vcStreet2"]);
					if(dr["vcCity"] != System.DBNull.Value)
						lblAddress.Text = lblAddress.Text + ", " + HttpUtility.HtmlEncode((string)dr["vcCity"]);
					if(dr["vcState"] != System.DBNull.Value)
						lblAddress.Text = lblAddress.Text + ", " + HttpUtility.HtmlEncode((string)dr["vcState"]);
					// With Street1 "1 Main St", no Street2, city "Springfield", state "IL" and zip
					// "62701", this gives "1 Main St, Springfield, IL 62701".
					if(dr["vcZip"] != System.DBNull.Value)
						lblAddress.Text = lblAddress.Text + " " + HttpUtility.HtmlEncode((string)dr["vcZip"]);
				}
				dr.Close();
				objMember.dbclose();
				objMember = null;
				
				BindMyAds();
				BindMyGarage();

			}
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
			this.ibtnSold.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSold_Click);
			this.ibtnRemove.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnRemove_Click);
			this.dgMyAds.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgMyAds_ItemCommand);
			this.dgMyAds.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgMyAds_PageIndexChanged);
			this.dgMyAds.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgMyAds_ItemDataBound);
			this.ibtnRemoveGarage.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnRemoveGarage_Click);
			this.dgMyGarage.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgMyGarage_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		private void BindMyAds()
		{
			clsAdTitle objAd = new clsAdTitle();
			objAd.IntMemberId = Convert.ToInt32(Request.Cookies["mid"].Value);
			dgMyAds.DataSource = objAd.GetMyAds();
			dgMyAds.DataBind();
			objAd.dbclose();
			objAd = null;
			// Items counts only the rows on the current page. The remove and sold buttons are
			// hidden when that page is empty.
			if(dgMyAds.Items.Count == 0)
			{
				ibtnRemove.Visible=false;
				ibtnSold.Visible=false;
			}

			// The pager is hidden when all ads fit on one page.
			if(dgMyAds.PageCount==1) dgMyAds.PagerStyle.Visible = false;
		}

		private void BindMyGarage()
		{
			clsAdTitle objAd = new clsAdTitle();
			objAd.IntMemberId = Convert.ToInt32(Request.Cookies["mid"].Value);
			dgMyGarage.DataSource = objAd.GetMyGarage();
			dgMyGarage.DataBind();
			objAd.dbclose();
			objAd = null;

			// The garage grid uses the same rules: hide the remove button when the page is empty,
			// and hide the pager when there is one page.
			if(dgMyGarage.Items.Count == 0) ibtnRemoveGarage.Visible=false;
			if(dgMyGarage.PageCount==1) dgMyGarage.PagerStyle.Visible = false;
		}

		private void ibtnRemove_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			clsAdTitle objAd = new clsAdTitle();
			CheckBox chk;
			// Walks only the rows on the current page. Cells[0] must hold the ad id as plain text.
			foreach(DataGridItem dgitem in dgMyAds.Items)
			{
				chk = new CheckBox();
				chk = (CheckBox)dgitem.FindControl("chkSold");
				if(chk.Checked)
				{
					objAd.IntAdTitle = Convert.ToInt32(dgitem.Cells[0].Text);
					// Remove sends 3 as the status, and ibtnSold_Click sends 4. Otherwise the two
					// handlers are the same.
					objAd.IntStatus = 3;
					result = objAd.AdTitleDelete();
					// The same objAd is reused for every checked row, and dbclose is called after
					// each delete.
					objAd.dbclose();

				}
			}
			objAd = null;
			// Steps back one page, for example from 2 to 1, while 0 stays 0. This keeps the index
			// in range if the deletes emptied the last page.
			dgMyAds.CurrentPageIndex = dgMyAds.CurrentPageIndex > 0 ? dgMyAds.CurrentPageIndex - 1 : 0;
			BindMyAds();
			lblMessage.Visible = true;           
			if(result == 0)	lblMessage.Text = "Selected Ads are removed  "; 
			else 			lblMessage.Text = "Please select atleast one or more Ads";
		}

		private void ibtnSold_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			clsAdTitle objAd = new clsAdTitle();
			CheckBox chk;
			foreach(DataGridItem dgitem in dgMyAds.Items)
			{
				chk = new CheckBox();
				chk = (CheckBox)dgitem.FindControl("chkSold");
				if(chk.Checked)
				{
					objAd.IntAdTitle = Convert.ToInt32(dgitem.Cells[0].Text);
					objAd.IntStatus = 4;
					result = objAd.AdTitleDelete();
					objAd.dbclose();

				}
			}
			objAd = null;
			dgMyAds.CurrentPageIndex = dgMyAds.CurrentPageIndex > 0 ? dgMyAds.CurrentPageIndex - 1 : 0;
			BindMyAds();
			lblMessage.Visible = true;           
			if(result == 0)	lblMessage.Text = "Selected Ads are removed  "; 
			else			 lblMessage.Text = "Please select atleast one or more Ads";
		}

		private void dgMyAds_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				LinkButton lbnRenew = new LinkButton();
				lbnRenew = (LinkButton)e.Item.FindControl("lbnRenew");
				// If the user cancels the browser confirm, the script returns false and the renew
				// postback is not sent.
				lbnRenew.Attributes.Add("onclick","javascript:return confirm('Are you sure? You want to renew.')");
			}
		}

		


		private void dgMyAds_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Other command names fall through with no effect.
			if(e.CommandName == "Renew")
			{
				Session["adid"] = e.Item.Cells[0].Text;
				Session["exDate"] = e.Item.Cells[1].Text;
				// The payment page gets the ad id and expiry from session, the plan from cell 2
				// via a cookie, and the ad type from the link's CommandArgument.
				Response.Cookies["plan"].Value = e.Item.Cells[2].Text;
				Response.Cookies["adType"].Value = e.CommandArgument.ToString();
				Response.Redirect("post_ad_payment.aspx?type=renew");
			}
		}

		private void dgMyAds_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The upper bound allows an index equal to PageCount. Rebinding is what makes the new
			// page show.
			if(e.NewPageIndex >=0 && e.NewPageIndex <= dgMyAds.PageCount)
			{
				dgMyAds.CurrentPageIndex = e.NewPageIndex;
				BindMyAds();
			}
		}

		private void ibtnRemoveGarage_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			clsAdTitle objAd = new clsAdTitle();
			CheckBox chk;
			foreach(DataGridItem dgitem in dgMyGarage.Items)
			{
				chk = new CheckBox();
				chk = (CheckBox)dgitem.FindControl("chkDelGrg");
				if(chk.Checked)
				{
					objAd.IntAdTitle = Convert.ToInt32(dgitem.Cells[0].Text);
					// Each garage delete is keyed by both the ad id and the member id from the
					// cookie.
					objAd.IntMemberId = Convert.ToInt32(Request.Cookies["mid"].Value);
					result = objAd.GarageDelete();
					objAd.dbclose();
				}
			}
			objAd = null;
			// Steps the page index back the same way as for ads before rebinding.
			dgMyGarage.CurrentPageIndex = dgMyGarage.CurrentPageIndex > 0 ? dgMyGarage.CurrentPageIndex - 1 : 0;
			BindMyGarage();
			lblMessage.Visible = true;
			if(result == 0)
			{
				lblMessage.Text = "Selected vehicels are removed from the Garage";
			}
			else
			{
				lblMessage.Text = "Please select atleast one or more vehicles";
			}
		}


		private void dgMyGarage_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Uses the same range check and rebind as the ads grid.
			if(e.NewPageIndex >=0 && e.NewPageIndex <= dgMyGarage.PageCount)
			{
				dgMyGarage.CurrentPageIndex = e.NewPageIndex;
				BindMyGarage();
			}
		}
	}
}
