/*
 * Builds a signed-in member's home page. On the first request it reads the member id from the
 * "mid" cookie, fills the name, email and address labels from the member record, and binds three
 * paged grids: ads, garage vehicles and friends. Each grid has its own bind method that fetches
 * rows, closes the data object's connection, hides the grid's remove button when the page has no
 * rows and hides its pager when there is only one page. The paging and remove handlers change
 * CurrentPageIndex and then call that same bind method, and the remove handlers report through
 * lblMessage using the shared result field.
 */
using System;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Classic
{
	/// <summary>
	/// Summary description for members_home.
	/// </summary>
	public class members_home : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgMyAds;
		protected System.Web.UI.WebControls.ImageButton ibtnRemove;
		protected System.Web.UI.WebControls.ImageButton ibtnRemoveGarage;
		protected System.Web.UI.WebControls.ImageButton ibtRemoveGarage;
		protected System.Web.UI.WebControls.DataGrid dgMyGarage;
		protected System.Web.UI.WebControls.DataGrid dgMyFriends;
		protected System.Web.UI.WebControls.Label lblUsername;
		protected System.Web.UI.WebControls.Label lblAddress;
		protected System.Web.UI.WebControls.Label lblEmail;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.ImageButton ibtnDelFrd;
		/// <summary>
		/// Each request builds a new page, so this is 1 again on every postback. If no row is
		/// checked, no delete call runs and the "please select" message shows. A delete call that
		/// returns 0 switches it to the success message.
		/// </summary>
		protected int result=1;
		protected Classic.rightbannerad Rightbannerad1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			Rightbannerad1.VcPage="members_home.aspx";
			// Labels and grids are filled only on the first request; on postbacks only the
			// handlers below rebind a grid.
			if(!Page.IsPostBack)
			{
				clsMember objMem=new clsMember();
				// A missing "mid" cookie throws on .Value, and a non-numeric value throws in
				// Convert.ToInt32.
				objMem.IntMemberId=Convert.ToInt32(Request.Cookies["mid"].Value);
				SqlDataReader objRdr=objMem.MemberDeatails();
				// Each column is tested against DBNull before the cast. The address is built by
				// appending parts: street1 "1 Main", city "Austin", state "TX" and zip "78701"
				// give "1 Main, Austin, TX 78701".
				while(objRdr.Read())
				{
					if(objRdr["vcFirstName"] != System.DBNull.Value)
						lblUsername.Text=(string)objRdr["vcFirstName"];
					if(objRdr["vcLastName"] != System.DBNull.Value)
						lblUsername.Text=lblUsername.Text + " " + (string)objRdr["vcLastName"];
					if(objRdr["vcEmail"] != System.DBNull.Value)
						lblEmail.Text="<a href='mailto:" + (string)objRdr["vcEmail"] +"'class='linkblacku'>" + (string)objRdr["vcEmail"]+"</a>";
					if(objRdr["vcStreet1"] != System.DBNull.Value)
						lblAddress.Text=(string)objRdr["vcStreet1"];
					if(objRdr["vcStreet2"] != System.DBNull.Value)
						lblAddress.Text=lblAddress.Text + " " + (string)objRdr["vcStreet2"];
					if(objRdr["vcCity"] != System.DBNull.Value)
						lblAddress.Text=lblAddress.Text + ", " + (string)objRdr["vcCity"];
					if(objRdr["vcState"] != System.DBNull.Value)
						lblAddress.Text=lblAddress.Text + ", " + (string)objRdr["vcState"];
					if(objRdr["vcZip"] != System.DBNull.Value)
						lblAddress.Text=lblAddress.Text + " " + (string)objRdr["vcZip"];					
				}
				// The reader is closed before the member object's connection is closed.
				objRdr.Close();
				objMem.dbclose();
				objMem=null;
				BindMyAds();
				BindMyGarage();
				BindMyFriends();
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
			this.ibtnRemove.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnRemove_Click);
			this.dgMyAds.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgMyAds_ItemCommand);
			this.dgMyAds.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgMyAds_PageIndexChanged);
			this.dgMyAds.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgMyAds_ItemDataBound);
			this.ibtnRemoveGarage.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnRemoveGarage_Click);
			this.dgMyGarage.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgMyGarage_PageIndexChanged);
			this.ibtnDelFrd.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnDelFrd_Click);
			this.dgMyFriends.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgMyFriends_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Binds the member's ads for the current page index. Items.Count counts only the rows
		/// shown on that page.
		/// </summary>
		private void BindMyAds()
		{
			clsAdTitle objAd=new clsAdTitle();
			objAd.IntMemberId=Convert.ToInt32(Request.Cookies["mid"].Value);
			dgMyAds.DataSource=objAd.GetMyAds();
			dgMyAds.DataBind();
			objAd.dbclose();
			objAd=null;	
			if(dgMyAds.Items.Count==0)
				ibtnRemove.Visible=false;
			if(dgMyAds.PageCount==1)
				dgMyAds.PagerStyle.Visible=false;
		}
		private void BindMyGarage()
		{
			clsAdTitle objAd=new clsAdTitle();
			objAd.IntMemberId=Convert.ToInt32(Request.Cookies["mid"].Value);
			dgMyGarage.DataSource=objAd.GetMyGarage();
			dgMyGarage.DataBind();
			objAd.dbclose();
			objAd=null;	
			if(dgMyGarage.Items.Count==0)
				ibtnRemoveGarage.Visible=false;
			if(dgMyGarage.PageCount==1)
				dgMyGarage.PagerStyle.Visible=false;
		}
		private void BindMyFriends()
		{
			clsMember objMem=new clsMember();
			objMem.IntMemberId=Convert.ToInt32(Request.Cookies["mid"].Value);
			dgMyFriends.DataSource=objMem.GetMembersFriendsList();
			dgMyFriends.DataBind();
			objMem.dbclose();
			objMem=null;	
			if(dgMyFriends.Items.Count==0)
				ibtnDelFrd.Visible=false;
			if(dgMyFriends.PageCount==1)
				dgMyFriends.PagerStyle.Visible=false;
		}

		private void dgMyAds_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// The pager's index is checked against 0 and PageCount before it is applied. The grid
			// is then rebound, because a DataGrid shows the new page only after DataBind runs
			// again.
			if ((e.NewPageIndex >= 0)&&(e.NewPageIndex <= dgMyAds.PageCount))
			{
				dgMyAds.CurrentPageIndex=e.NewPageIndex;
				BindMyAds();
			}
		}
		/// <summary>
		/// For "Renew", cells 0, 1 and 2 of the row supply the ad id, expiry and plan, and
		/// CommandArgument supplies the ad type. These values travel in session and cookies to
		/// post_ad_payment.aspx, and Redirect ends this response.
		/// </summary>
		private void dgMyAds_ItemCommand(object source, DataGridCommandEventArgs e)
		{	
			if(e.CommandName=="Renew")
			{
				Session["adid"]=e.Item.Cells[0].Text;
				Session["exDate"]=e.Item.Cells[1].Text;
				Response.Cookies["plan"].Value=e.Item.Cells[2].Text;
				Response.Cookies["adType"].Value=e.CommandArgument.ToString();
				Response.Redirect("post_ad_payment.aspx?type=renew");
			}
		}
		/// <summary>
		/// Only data rows carry the "lbnRenew" link, so header, footer and pager rows are skipped.
		/// If the confirm dialog returns false, the postback is cancelled.
		/// </summary>
		private void dgMyAds_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			if((e.Item.ItemType == ListItemType.Item)||(e.Item.ItemType ==ListItemType.AlternatingItem))
			{
				LinkButton lnkRenew=new LinkButton();
				lnkRenew=(LinkButton )e.Item.FindControl("lbnRenew");
				lnkRenew.Attributes.Add("onclick","javascript:return confirm('Are you sure? You want to renew.')");
			}
		}
		private void dgMyGarage_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
				if ((e.NewPageIndex >= 0)&&(e.NewPageIndex <= dgMyGarage.PageCount))
				{
					dgMyGarage.CurrentPageIndex=e.NewPageIndex;
					BindMyGarage();
				}		
		}
		
		private void dgMyFriends_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
				if ((e.NewPageIndex >= 0)&&(e.NewPageIndex <= dgMyFriends.PageCount))
				{
					dgMyFriends.CurrentPageIndex=e.NewPageIndex;
					BindMyFriends();
				}		
		}

		/// <summary>
		/// For each checked "chkDelete" row on the current page, this deletes the ad whose id is in
		/// cell 0, passing status 3, and result keeps the return value of the last call. Stepping
		/// back one page keeps the index in range if the removal shrinks the page count: index 2
		/// becomes 1, and index 0 stays 0.
		/// </summary>
		private void ibtnRemove_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			clsAdTitle objAd=new clsAdTitle();
			foreach(DataGridItem dgItem in dgMyAds.Items)
			{
				CheckBox chkBx=new CheckBox();
				chkBx=(CheckBox)dgItem.FindControl("chkDelete");
				if(chkBx.Checked)
				{				
					objAd.IntAdTitle=Convert.ToInt32(dgItem.Cells[0].Text);
					objAd.IntStatus=3;
					result=objAd.AdTitleDelete();					
					objAd.dbclose();					
				}
			}
			objAd=null;					
			if(dgMyAds.CurrentPageIndex>0)
				dgMyAds.CurrentPageIndex=dgMyAds.CurrentPageIndex-1;
			else
				dgMyAds.CurrentPageIndex=0;
			BindMyAds();
			lblMessage.Visible=true;
			// result is 0 only when the last delete call returned 0. Otherwise, including when
			// nothing was checked, the "select" message shows.
			if(result==0)
				lblMessage.Text="Selected Ads are removed from the list";
			else
				lblMessage.Text="Please select atleast one or more Ads";
		}
		/// <summary>
		/// Uses the same pattern as the ads grid, with the "chkDelGrg" checkbox. GarageDelete is
		/// given both the ad id from cell 0 and the member id from the cookie.
		/// </summary>
		private void ibtnRemoveGarage_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			clsAdTitle objAd=new clsAdTitle();
			foreach(DataGridItem dgItem in dgMyGarage.Items)
			{
				CheckBox chkBx=new CheckBox();
				chkBx=(CheckBox)dgItem.FindControl("chkDelGrg");
				if(chkBx.Checked)
				{				
					objAd.IntAdTitle=Convert.ToInt32(dgItem.Cells[0].Text);
					objAd.IntMemberId=Convert.ToInt32(Request.Cookies["mid"].Value);
					result=result=objAd.GarageDelete();
					objAd.dbclose();					
				}
			}
			objAd=null;					
			if(dgMyGarage.CurrentPageIndex>0)
				dgMyGarage.CurrentPageIndex=dgMyGarage.CurrentPageIndex-1;
			else
				dgMyGarage.CurrentPageIndex=0;
			BindMyGarage();
			lblMessage.Visible=true;
			if(result==0)
				lblMessage.Text="Selected vehicels are removed from the list";
			else
				lblMessage.Text="Please select atleast one or more vehicles";
		}
		/// <summary>
		/// Uses the same pattern, with the "chkDelFrd" checkbox. FriendDelete is given the member's
		/// own id and the friend id from cell 0.
		/// </summary>
		private void ibtnDelFrd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			clsMember objmem=new clsMember();
			foreach(DataGridItem dgItem in dgMyFriends.Items)
			{
				CheckBox chkBx=new CheckBox();
				chkBx=(CheckBox)dgItem.FindControl("chkDelFrd");
				if(chkBx.Checked)
				{				
					objmem.IntMyid=Convert.ToInt32(Request.Cookies["mid"].Value);
					objmem.IntFriendid=Convert.ToInt32(dgItem.Cells[0].Text);
					result=objmem.FriendDelete();
					objmem.dbclose();					
				}
			}
			objmem=null;					
			if(dgMyFriends.CurrentPageIndex>0)
				dgMyFriends.CurrentPageIndex=dgMyFriends.CurrentPageIndex-1;
			else
				dgMyFriends.CurrentPageIndex=0;
			BindMyFriends();
			lblMessage.Visible=true;
			if(result==0)
				lblMessage.Text="Selected friends are removed from the list";
			else
				lblMessage.Text="Please select atleast one or more Friends";
		}
	}
}
