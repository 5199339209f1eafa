/*
 * Shows the results of a parts ad search held in session state in a paged, sortable grid, and lets
 * a member save the search under a name or update a saved one. Page_Load caches a total parts
 * count. On the first request it restores a saved search from the query string or session and
 * finishes a save begun before sign-in. It then binds the grid through BindSearchAds. Sort
 * handlers toggle the direction in hdnSortOrder before rebinding with a column name. The session
 * keys "Search", "SearchDetails", "sid", "asid" and "psname" link the load, save and update paths.
 */
#region Using Directives


using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

#endregion

namespace Classic
{
	/// <summary>
	///		Summary description for parts_search_results.
	/// </summary>
	public class parts_search_results : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgSearch;
		/// <summary>
		/// hdnSort holds the current sort column and hdnSortOrder holds "ASC", "DESC" or empty; as
		/// hidden inputs they keep their values across postbacks.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdnSort;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdnSortOrder;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.WebControls.ImageButton ibtnUpdate;
		protected System.Web.UI.WebControls.TextBox txtSearchName;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlSearchName;
		protected System.Web.UI.WebControls.Label lblMessage;
	

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent runs before base.OnInit so the handlers, Page_Load included, are
		/// attached before the page raises Load.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.ibtnUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnUpdate_Click);
			this.dgSearch.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgSearch_PageIndexChanged);
			this.dgSearch.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgSearch_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// The cached count feeds the result message in BindSearchAds, which reads
		/// Cache["TotalPartsAd"] directly.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if(Cache["TotalPartsAd"]==null)
			{
				clsAdTitle objAdTitle=new clsAdTitle();								
				// Limits the count to years from 1900 up to the current year taken from
				// DateTime.Now, and to ad types 2 and 4.
				objAdTitle.VcSearch=" and cast(a.vcYear as int)>=1900 and cast(a.vcYear as int)<=" + DateTime.Now.Year.ToString() + "  and a.intAdType in (2, 4)" ;
				// A return of 0 from SearchAdsCount is treated as success; only then is IntCount
				// cached. The connection is closed on both branches.
				if(objAdTitle.SearchAdsCount()==0)
				{
					int intCount;
					intCount=objAdTitle.IntCount;
					// DateTime.MaxValue means no absolute expiry, so the entry is dropped after
					// 300 seconds without access and recounted on a later request.
					Cache.Insert("TotalPartsAd",intCount,null,DateTime.MaxValue,TimeSpan.FromSeconds(300));					
					objAdTitle.dbclose();
					objAdTitle = null;
				}
				else
				{
					objAdTitle.dbclose();
					objAdTitle = null;
				}
			}
			if(!Page.IsPostBack)
			{
				hdnSort.Value="";
				hdnSortOrder.Value ="";	
				if(Request.QueryString["type"]!=null)
				{
					// A "type" query parameter clears asid, so a fresh search shows the save
					// button rather than the update button.
					Session["asid"]=null;
				}
				
				if(Request.QueryString["sid"]!=null)
				{
					clsAdTitle objAdTitle=new clsAdTitle();
					objAdTitle.IntSavedSearch=Convert.ToInt32(Request.QueryString["sid"].ToString());
					System.Data.SqlClient.SqlDataReader dr=objAdTitle.GetSavedSearchDeatils();
					// only the member's own saved search is opened
					while(dr.Read() && Request.Cookies["mid"]!=null && dr["intMemberId"].ToString()==Request.Cookies["mid"].Value)
					{
						// Criteria, details and sid are set only when vcCriteria is not null,
						// while the name is filled independently of them.
						if(dr["vcCriteria"] != System.DBNull.Value)
						{
							Session["Search"]=dr["vcCriteria"].ToString();
							Session["SearchDetails"]=dr["vcSearch"].ToString();
							Session["sid"]=Request.QueryString["sid"].ToString();
						}
						if(dr["vcName"] != System.DBNull.Value)
						{
							txtSearchName.Text=dr["vcName"].ToString();
						}
					}
					dr.Close();
					objAdTitle.dbclose();
					objAdTitle=null;
				}
				// hdnSort1 is a one-time sort request and is cleared once read. Only dtDate1 gets
				// DESC; other columns keep an empty order, which the DataView sorts ascending.
				if(Session["hdnSort1"]!=null)
				{
					hdnSort.Value=Session["hdnSort1"].ToString();
					Session["hdnSort1"]=null;
					if(hdnSort.Value=="dtDate1")
					{ 
						hdnSortOrder.Value="DESC";
					}
					
				}
				// psname is set by ibtnSubmit_Click for a visitor who was not signed in. On the
				// return from members.aspx the save is completed here with the member id from the
				// mid cookie.
				if(Session["psname"]!=null)
				{
					clsAdTitle objAdTitle=new clsAdTitle();							
					objAdTitle.VcName=Session["psname"].ToString();
					objAdTitle.VcSearch=Session["SearchDetails"].ToString();
					objAdTitle.VcCriteria=Session["Search"].ToString();
					objAdTitle.IntMemberId=Convert.ToInt32(Request.Cookies["mid"].Value);
					objAdTitle.BAlert=false;
					objAdTitle.IntType=2;
					int intErrNo=objAdTitle.SavedSearchInsert();
					objAdTitle.dbclose();
					objAdTitle=null;
					Session["sid"]=null;
					Session["psname"]=null;							
					if(intErrNo==0)
					{	
						// Response.Redirect ends the response, so binding below runs only when the
						// insert reported an error number other than 0.
						Response.Redirect("save_search_confirmation.aspx");
					}
				}
				BindSearchAds(hdnSort.Value);
				// For a search loaded through asid, the saved name is filled in after binding so
				// the update button can reuse it.
				if(Session["asid"]!=null)
				{
					clsAdTitle objAdTitle=new clsAdTitle();
					objAdTitle.IntSavedSearch=Convert.ToInt32(Session["asid"].ToString());
					System.Data.SqlClient.SqlDataReader dr=objAdTitle.GetSavedSearchDeatils();
					while(dr.Read())
					{
						if(dr["vcName"] != System.DBNull.Value)
						{
							txtSearchName.Text=dr["vcName"].ToString();
						}
					}
					dr.Close();
					objAdTitle.dbclose();
					objAdTitle=null;
				}
			}
		}

		/// <summary>
		/// Requires Session["Search"], which becomes the filter. A member whose intPlanType cookie
		/// is "5" gets SearchMemberAds with their id; everyone else gets SearchAds.
		/// </summary>
		private void BindSearchAds(string strOrderby)
		{
			try
			{
				string strOrder;				
				strOrder=strOrderby;
				clsAdTitle objAdTitle = new clsAdTitle();
				string strWhere;
				strWhere=Session["Search"].ToString();
				objAdTitle.VcSearch=strWhere;
				DataSet ds = new DataSet();				
				bool blMatchAlert=false;
				
				
				if(this.Page.Request.Cookies["mid"]!=null && this.Page.Request.Cookies["mid"].Value.Length>0
					&& this.Page.Request.Cookies["intPlanType"]!=null && this.Page.Request.Cookies["intPlanType"].Value=="5")
				{
					blMatchAlert=true;
				}
				if(blMatchAlert)
				{
					objAdTitle.IntMemberId=Convert.ToInt32(Request.Cookies["mid"].Value);
					ds=objAdTitle.SearchMemberAds();
				}
				else
				{
					ds=objAdTitle.SearchAds();
				}
				
				DataView dvPageViewSource = ds.Tables[0].DefaultView;
				dgSearch.DataSource=dvPageViewSource;

				hdnSort.Value=strOrder;

				// With hdnSort "mPrice" and hdnSortOrder "ASC" the sort is "mPrice ASC". With no
				// column the default is newest first.
				if(strOrder!="")
				{
					dvPageViewSource.Sort=hdnSort.Value + " " + hdnSortOrder.Value ;
				}
				else
				{
					dvPageViewSource.Sort="dtDate1 DESC";
				}

				dgSearch.DataBind();
				objAdTitle.dbclose();
				objAdTitle=null;
				// The pager is hidden when all rows fit on one page.
				if(dgSearch.PageCount==1)
				{
					dgSearch.PagerStyle.Visible=false;
				}
				// A loaded saved search (sid or asid) hides the save button; otherwise the update
				// button is hidden.
				if(Session["sid"]==null && Session["asid"]==null)
				{
					ibtnUpdate.Visible=false;
				}
				else
				{
					ibtnSubmit.Visible=false;
				}
				if(dgSearch.Items.Count == 0)
				{
					lblMessage.Text="There are no results";
				}
				else
				{
					if(dgSearch.Items.Count < 10)
					{
						// Numbers assume ten rows a page; for example, page index 2 with 7 rows
						// shows "21 to 27". The total is the full row count, not just this page.
						lblMessage.Text = "We have <B>" + Cache["TotalPartsAd"].ToString() + "</B> parts in our Community." +
						"Below we are displaying <B>" + Convert.ToString(dgSearch.CurrentPageIndex * 10 + 1)
						+ "</B> to <B>" + Convert.ToString(dgSearch.CurrentPageIndex * 10 + dgSearch.Items.Count)
						+ "</B> of <B>" + ds.Tables[0].Rows.Count + "</B> Parts in that your search. Click on any column heading to sort the results.";
						
					}
					else
					{
						lblMessage.Text = "We have <B>" + Cache["TotalPartsAd"].ToString() + "</B> parts in our Community." +
						"Below we are displaying <B>" + Convert.ToString(dgSearch.CurrentPageIndex * 10 + 1)
						+ "</B> to <B>" + Convert.ToString(dgSearch.CurrentPageIndex * 10 + dgSearch.Items.Count)
						+ "</B> of <B>" + ds.Tables[0].Rows.Count + "</B> Parts in that your search. Click on any column heading to sort the results.";
					}
				}

			}
			catch(Exception ex)
			{
				string str= ex.ToString();
			}
		}

		/// <summary>
		/// Each sort handler toggles the direction first and then binds its column.
		/// </summary>
		public void Sort_Year(object sender, System.EventArgs e)
		{
			getSortOrder();
			BindSearchAds("vcYear");
		}

		public void Sort_Make(object sender, System.EventArgs e)
		{
			getSortOrder();
			BindSearchAds("vcMake2");
		}

		public void Sort_Model(object sender, System.EventArgs e)
		{
			getSortOrder();			
			BindSearchAds("vcModel2");
		}

		public void Sort_Price(object sender, System.EventArgs e)
		{
			getSortOrder();			
			BindSearchAds("mPrice");
		}

		public void Sort_Location(object sender, System.EventArgs e)
		{
			getSortOrder();
			BindSearchAds("vcState1");
		}

		public void Sort_Listed(object sender, System.EventArgs e)
		{
			getSortOrder();			
			BindSearchAds("dtDate1");
		}
		public void Sort_Type(object sender, System.EventArgs e)
		{
			getSortOrder();			
			BindSearchAds("vcPartName");
		}
		public void Sort_Category(object sender, System.EventArgs e)
		{
			getSortOrder();
			BindSearchAds("vcCategory");
		}

		/// <summary>
		/// Cycles empty to ASC, ASC to DESC, and DESC to ASC. The direction is shared by all
		/// columns, so choosing a new column continues the cycle instead of restarting at ASC.
		/// </summary>
		private void getSortOrder()
		{
			if(hdnSortOrder.Value == "")
				hdnSortOrder.Value = "ASC";
			else if(hdnSortOrder.Value == "ASC")
				hdnSortOrder.Value = "DESC";
			else
				hdnSortOrder.Value = "ASC";
		}

		/// <summary>
		/// Replaces the price label text for data rows. The checks run in order and each overwrites
		/// lblPrice, so SOLD (ad status 4) wins over CALL (cell 3 "-1.00"), which wins over Wanted!
		/// (cell 2 "3" or "4").
		/// </summary>
		private void dgSearch_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem )
			{
				Label Lbl;
				HtmlInputHidden hid;
				switch(e.Item.Cells[2].Text.Trim())
				{
					case "3":
					case "4":
						Lbl = new Label();
						Lbl=(Label)e.Item.FindControl("lblPrice");
						Lbl.Text = "<b>Wanted!</b>";
						break;
				}
				if(e.Item.Cells[3].Text.Trim()=="-1.00")
				{
					Lbl = new Label();
					Lbl=(Label)e.Item.FindControl("lblPrice");
					Lbl.Text = "<b>CALL</b>";
				}
				hid = new HtmlInputHidden();
				hid=(HtmlInputHidden)e.Item.FindControl("hid_intAdStatus");
				if(hid.Value=="4")
				{
					Label lb;
					lb= new Label();
					lb=(Label)e.Item.FindControl("lblPrice");
					lb.Text ="<b>SOLD</b>";
				}
			}
		}

		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(this.Page.IsValid)
			{
				// A visitor not signed in has the name kept in psname and is sent to sign in with
				// a return URL; Page_Load then completes the save.
				if(!User.Identity.IsAuthenticated)
				{
					Session["psname"]=txtSearchName.Text.Trim();
					Response.Redirect("members.aspx?returnurl=parts_search_results.aspx" );
				}
				else
				{
					if(Session["Search"]!=null)
					{
						clsAdTitle objAdTitle=new clsAdTitle();							
						objAdTitle.VcName=txtSearchName.Text;
						objAdTitle.VcSearch=Session["SearchDetails"].ToString();
						objAdTitle.VcCriteria=Session["Search"].ToString();
						// The member id comes from the mid cookie, and the save uses the same type
						// 2 and no alert as the save path in Page_Load.
						objAdTitle.IntMemberId=Convert.ToInt32(Request.Cookies["mid"].Value);
						objAdTitle.BAlert=false;
						objAdTitle.IntType=2;
						int intErrNo=objAdTitle.SavedSearchInsert();
						objAdTitle.dbclose();
						objAdTitle=null;
						Session["sid"]=null;
						if(intErrNo==0)
						{	
							Response.Redirect("save_search_confirmation.aspx");
						}
					
					}
				}
			}
		}

		private void ibtnUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(this.Page.IsValid)
			{
				clsAdTitle objAdTitle = new clsAdTitle();
				// sid, set when a search is opened from the query string, takes precedence over
				// asid when choosing which saved search to update.
				if(Session["sid"]!= null)
				{
					objAdTitle.IntSavedSearch=Convert.ToInt32(Session["sid"].ToString());
				}
				else
				{
					objAdTitle.IntSavedSearch=Convert.ToInt32(Session["asid"].ToString());
				}

				objAdTitle.VcName=txtSearchName.Text;
				objAdTitle.VcSearch=Session["SearchDetails"].ToString();
				objAdTitle.VcCriteria=Session["Search"].ToString();
				int intErrNo=objAdTitle.SavedSearchUpdate();
				objAdTitle.dbclose();
				objAdTitle=null;
				// asid is cleared after the update, so a later load of this page no longer treats
				// the search as a saved one.
				Session["asid"]=null;
				if(intErrNo==0)
				{	
					Response.Redirect("save_search_confirmation.aspx");
				}
			}
		}

		private void dgSearch_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Rebinding keeps the current sort column, and because hdnSortOrder is not toggled
			// here, the sort direction is kept across pages.
			if(e.NewPageIndex >=0 && e.NewPageIndex <= dgSearch.PageCount)
			{
				dgSearch.CurrentPageIndex=e.NewPageIndex;
				BindSearchAds(hdnSort.Value);				
			}
		}
	}
}
