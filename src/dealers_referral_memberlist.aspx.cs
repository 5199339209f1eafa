/*
 * Shows a grid of referral records for the member whose id comes from the "mid" cookie, with
 * sorting and paging kept across postbacks in two hidden fields. Each sort handler flips the
 * shared direction in hdnSortOrder, then reloads with its column name, and the wired paging
 * handler reloads with the column saved in hdnSort, so order holds between pages.
 */
using System;
using System.Data;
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
	/// Summary description for dealers_referral_memberlist.
	/// </summary>
	public class dealers_referral_memberlist : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgResults;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdnSort;
		protected System.Web.UI.WebControls.Label lblMsg;
		private DataView dv;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdnSortOrder;

		
		public void dgResults_PageChanged(object source, DataGridPageChangedEventArgs e)
		{
			dgResults.CurrentPageIndex = e.NewPageIndex;
			GetReferanceUsedMembers("");
		}

		private void dgResults_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			dgResults.CurrentPageIndex = e.NewPageIndex;
			// The direction is not flipped here because fnSortOrder is not called, so changing
			// pages keeps both the column and the direction.
			if ((e.NewPageIndex >= 0) && (e.NewPageIndex <= dgResults.PageCount))
			{
				dgResults.CurrentPageIndex = e.NewPageIndex;
				GetReferanceUsedMembers(hdnSort.Value);
			}
		}

		public void fnSortOrder()
		{
			// All columns share one direction, so it alternates across clicks: clicking Amount
			// then Date gives "Amount ASC" and then "dtDate DESC".
			if (hdnSortOrder.Value=="")
				hdnSortOrder.Value="ASC";
			else if (hdnSortOrder.Value=="ASC")
				hdnSortOrder.Value="DESC";
			else if (hdnSortOrder.Value=="DESC")
				hdnSortOrder.Value="ASC";
		}

		
		public void GetReferanceUsedMembers(string strOrderBy)
		{
			try
			{
				dgResults.Visible=true;
				clsAdTitle objAdTitle=new clsAdTitle();
				// A missing or non-numeric cookie throws here and falls to the empty catch, so
				// nothing is bound.
				objAdTitle.IntMemberId=Convert.ToInt32(Request.Cookies["mid"].Value);
				DataSet ds=new DataSet();
				ds=objAdTitle.GetMembersOrAdWithRefferal();
				dv=ds.Tables[0].DefaultView;
				dv.Sort=strOrderBy;
				hdnSort.Value=strOrderBy;

				// An empty column name falls back to intRefUsedMemberId. Because hdnSort was just
				// set to empty, later page changes also use this default.
				if (strOrderBy!="")
				{
					hdnSort.Value=strOrderBy;
					dv.Sort=hdnSort.Value+" "+hdnSortOrder.Value;
				}
				else 
				{ 
					dv.Sort="intRefUsedMemberId  "+hdnSortOrder.Value;
				}
				dgResults.DataSource=dv;
				dgResults.DataBind();
				// Hides the grid when the member has no rows.
				if (dgResults.Items.Count ==0)
					dgResults.Visible=false;
				ds.Dispose();
				ds=null;
				objAdTitle.dbclose();
				objAdTitle=null;
			}
			catch(Exception)
			{
			}
		}
		private void InitializeComponent()
		{    
			this.dgResults.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgResults_PageIndexChanged);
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
		/// Perform the page load activity
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// On postbacks the grid is rebuilt only by the sort and paging handlers.
			if(!this.Page.IsPostBack)
			{
				GetReferanceUsedMembers("");
			}
		}

		public void SortAmount_Click(object sender, System.EventArgs e)
		{
			fnSortOrder();
			GetReferanceUsedMembers("Amount");
		}

		public void SortDate_Click(object sender, System.EventArgs e)
		{
			fnSortOrder();
			GetReferanceUsedMembers("dtDate");	
		}

		public void SortLocation_Click(object sender, System.EventArgs e)
		{
			fnSortOrder();
			GetReferanceUsedMembers("vcCity");
		}

		public void SortMember_Click(object sender, System.EventArgs e)
		{
			fnSortOrder();
			GetReferanceUsedMembers("vcFirstName");
		}

		public void SortUsed_Click(object sender, System.EventArgs e)
		{
			fnSortOrder();
			GetReferanceUsedMembers("UsedFor");
		}

	}
}
