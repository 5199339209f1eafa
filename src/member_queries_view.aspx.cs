/*
 * Runs a vehicle-ad search results page. Page_Load builds a SQL filter fragment from the query
 * string (make, model, year range or category), or reloads one from a member's saved search. It
 * keeps that fragment in Session["Search"] and a colon-delimited summary in
 * Session["SearchDetails"]. BindSearchAds passes the fragment to clsAdTitle, sorts the returned
 * table's default view, binds it to the grid and writes a summary using cached ad totals. Sort
 * links and paging call BindSearchAds again on postback, with the sort column in hdnSort and the
 * direction in hdnSortOrder carried between requests. The save and update buttons store the
 * session criteria as a saved search for the member in the "mid" cookie.
 */
using System;
using Classes = Classic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Classic
{
	/// <summary>
	/// Page code-behind whose state lives across requests in Session, Cache, cookies and two hidden
	/// inputs, since the page instance itself is rebuilt on each request.
	/// </summary>
	public class search_results : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgSearch;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdnSort;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdnSortOrder;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.WebControls.ImageButton ibtnUpdate;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.LinkButton lnkDate;
		protected System.Web.UI.WebControls.LinkButton lnkLocation;
		protected System.Web.UI.WebControls.LinkButton lnkMake;
		protected System.Web.UI.WebControls.LinkButton lnkModel;
		protected System.Web.UI.WebControls.LinkButton lnkPrice;
		protected System.Web.UI.WebControls.LinkButton lnkYear;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlSearchName;
		protected System.Web.UI.WebControls.TextBox txtSearchName;

		/// <summary>
		/// Public text filled on each request by Page_Load and fnSetText; strCate stays empty
		/// unless a category is in the query string, and BindSearchAds relies on that to pick its
		/// message wording.
		/// </summary>
		public string strCate = "";
		public string strDesc = "";
		public string strHead = "";
		public string strKeyword = "";
		public string strText = "";
		public string strTitle = "";

		/// <summary>
		/// Order matters here: both cached counts are prepared before BindSearchAds reads them for
		/// the message, the session criteria are set before binding, and fnSetText runs last on
		/// every request, postbacks included.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Prepare title

			if (Request.QueryString["category"] != null)
				strCate = Server.HtmlEncode(Request.QueryString["category"].ToString()) + " For Sale";
			
			// The total is cached with a 300-second sliding expiration, so it is rebuilt only
			// after five minutes without any read; when SearchAdsCount returns nonzero nothing is
			// cached, the next request tries again, and the message shows an empty count.
			if (Cache["TotalAds"] == null)
			{
				Classes.clsAdTitle atcount=new Classes.clsAdTitle();
				// Limits the count to intType 1 ads whose vcYear falls between 1900 and the
				// current year.
				atcount.VcSearch=" and cast(A.vcYear as int)>=1900 and cast(A.vcYear as int)<="+DateTime.Now.Year.ToString()+"  and e.intType=1";
				if(atcount.SearchAdsCount()==0)
				{
					int totCount=atcount.IntCount;
					Cache.Insert("TotalAds",totCount,null,DateTime.MaxValue,TimeSpan.FromSeconds(300));
					atcount.dbclose();
					atcount=null;
				}
				else
				{
					atcount.dbclose();
					atcount=null;
				}
			}

			//Get ad count as it is not passed in the query string
			if (Cache["Ads"] == null)
			{
				// Unlike TotalAds, no VcSearch is set here, so this count uses whatever filter
				// clsAdTitle has by default; BindSearchAds shows it only for type or sid searches.
				Classes.clsAdTitle count=new Classes.clsAdTitle();
				if(count.SearchAdsCount()==0)
				{
					int totCount=count.IntCount;
					Cache.Insert("Ads",totCount,null,DateTime.MaxValue,TimeSpan.FromSeconds(300));
					count.dbclose();
					count=null;
				}
				else
				{
					count.dbclose();
					count=null;
				}
			}
			//END

			if(!IsPostBack)
			{
				// A type parameter marks a fresh search, so any saved search id from an earlier
				// visit is cleared and the page will not offer Update for it.
				if(Request.QueryString["type"]!=null)
					Session["asid"]=null;

				// GET SEARCH DATAS IF IT IS CALLED BY CLICKING ON SAVED AD IN MEMBERS CONSOLE
				// THIS WILL BE SINGLE ITEM GRID
				if(Request.QueryString["sid"]!=null)
				{
					Classes.clsAdTitle objAT=new Classes.clsAdTitle();
					System.Data.SqlClient.SqlDataReader dr;
					// Convert.ToInt32 throws a FormatException when sid is not numeric.
					objAT.IntSavedSearch=Convert.ToInt32(Request.QueryString["sid"].ToString());
					// The while condition ANDs Read with the owner check, so rows are copied only
					// until the first row whose intMemberId differs from the cookie; with no mid
					// cookie nothing is loaded and the session keeps its previous search.
					dr=objAT.GetSavedSearchDeatils();
					// only the member's own saved search is opened
					while(dr.Read() && Request.Cookies["mid"]!=null && dr["intMemberId"].ToString()==Request.Cookies["mid"].Value)
					{
						if(dr["vcCriteria"]!=DBNull.Value)
						{
							Session["Search"]=dr["vcCriteria"].ToString();
							Session["SearchDetails"]=dr["vcSearch"].ToString();
							Session["sid"]=Request.QueryString["sid"].ToString();
						}
						if(dr["vcName"]!=DBNull.Value)
							txtSearchName.Text=dr["vcName"].ToString();
					}
					dr.Close();
					objAT.dbclose();
					objAT=null;
				}

				// hdnSort1 is a one-shot value: it is read once and cleared. Only the date column
				// is forced to descending; other columns keep whatever order hdnSortOrder already
				// holds.
				if (Session["hdnSort1"] != null)
				{
					hdnSort.Value = Session["hdnSort1"].ToString(); 
					Session["hdnSort1"] = null;
					if(hdnSort.Value=="dtDate1")
						hdnSortOrder.Value="DESC";
				}

				//TO SAVE SEARCH
				if(Session["sname"]!=null)
				{
					// Completes a save deferred by ibtnSubmit_Click: after login the user returns
					// here with a mid cookie and the pending name is inserted. This assumes
					// SearchDetails and Search were still in Session from before the login.
					if(Request.Cookies["mid"]!=null && Request.Cookies["mid"].Value.Trim() !="")
					{
						Classes.clsAdTitle objAT=new Classes.clsAdTitle();
						objAT.VcName=Session["sname"].ToString();
						objAT.VcSearch=Session["SearchDetails"].ToString();
						objAT.VcCriteria=Session["Search"].ToString();
						objAT.IntMemberId=Convert.ToInt32(Request.Cookies["mid"].Value);
						objAT.BAlert=false;
						objAT.IntType=1;
						int intResult=objAT.SavedSearchInsert();
						objAT.dbclose();
						objAT=null;
						Session["sid"]=null;
						Session["sname"]=null;
						// Response.Redirect ends the response on success; on a nonzero result the
						// page goes on to render the results.
						if(intResult==0)
							Response.Redirect("save_search_confirmation.aspx");
					}
					else
					{
						// Without a member cookie the pending name is dropped, so a later visit
						// will not retry the save.
						Session["sid"]=null;
						Session["sname"]=null;
					}
				}

				//BIND SEARCH DATA
				if(Request.QueryString["fyear"]!=null)
				{
					// The fyear parameter alone opens this branch; make, model and tyear are
					// optional additions to the filter.
					string Cri="";
					string model="";
					string make="";
					string fyear, tyear;
					fyear="";tyear="";
					make="";
					model="";

					if(Request.QueryString["make"]!=null)
						make=Request.QueryString["make"].ToString();
					
					if(Request.QueryString["model"]!=null)
						model=Request.QueryString["model"].ToString();

					// Single quotes are doubled before the values are embedded in SQL string
					// literals; for example, make O'Neil becomes " and b.vcMake in ('O''Neil')".
					if(make.Length>0)
						Cri=Cri+" and b.vcMake in ('"+make.Replace("'", "''")+"')";
					if(model.Length>0)
						Cri=Cri+" and c.vcModel in ('"+model.Replace("'", "''")+"')";
					if(Request.QueryString["fyear"]!=null)
					{
						// Convert.ToInt32 forces the year to a number before it is appended, and
						// throws on non-numeric input.
						Cri=Cri + " and cast(A.vcYear as int)>=" + Convert.ToInt32(Request.QueryString["fyear"].ToString());
						fyear=Request.QueryString["fyear"].ToString();
					}
					if(Request.QueryString["tyear"]!=null)
					{
						Cri=Cri + " and cast(A.vcYear as int)<=" + Convert.ToInt32(Request.QueryString["tyear"].ToString());
						tyear=Request.QueryString["tyear"].ToString();
					}
					Cri+=" and e.intType=1 ";
					// The summary keeps fixed colon positions, for example make M, model X and
					// years F to T give ":F,T:M:X:,:::"; empty slots stay in place when a value is
					// absent.
					Session["SearchDetails"]=":" + fyear + "," + tyear + ":" + make +":" + model + ":,:::";
					
					Session["Search"]=Cri;
					Session["sid"]=null;
					hdnSort.Value="";
				}

				//Get ads based in selected category
				if(Request.QueryString["category"] != null)
				{
					string SearchStr;
					// The category is URL-decoded and quote-doubled for the SQL fragment, but the
					// raw query value is what goes into SearchDetails.
					SearchStr="and e.vcCategory in ('"+Server.UrlDecode(Request.QueryString["category"].ToString()).Replace("'", "''")+"') and e.intType=1";
					strCate=Server.HtmlEncode(Request.QueryString["category"].ToString()) + " For Sale";
					Session["SearchDetails"]=Request.QueryString["category"].ToString() + ":,:::,:::";
					Session["Search"] = SearchStr;
					Session["sid"]=null;
					hdnSort.Value="";
				}

				//END

				BindSearchAds(hdnSort.Value);

				//INITIALIZE IF SAVED SEARCH VALUE
				if (this.Session["asid"] != null)
				{
					// A saved search referenced by asid only restores its name into the text box;
					// the criteria already in Session are left untouched.
					Classes.clsAdTitle objAT=new Classes.clsAdTitle();
					SqlDataReader dr;
					objAT.IntSavedSearch=Convert.ToInt32(this.Session["asid"].ToString());
					dr=objAT.GetSavedSearchDeatils();
	
					while(dr.Read())
					{
						if(dr["vcName"]!=DBNull.Value)
							this.txtSearchName.Text=dr["vcName"].ToString();
					}
					dr.Close();
					objAT.dbclose();
					objAT=null;
				}
				//END

				//TO MAKE SAVE SEARCH AND UPDATE SEARCH VISIBILE FROM SEARCH RESULT PAGE
				if(Session["sid"]!=null || Session["asid"]!=null)
					this.ibtnSubmit.Visible=false;
				else
					this.ibtnUpdate.Visible=false;
				//END
			}

            // These strings are rebuilt on every request because page fields do not survive
            // between requests.
            if (Request.QueryString["type"] != null)
				fnSetText(Request.QueryString["type"].ToString());
			else
				fnSetText("");
		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent runs before base.OnInit so the Load and control handlers are
		/// attached before the page raises those events.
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.ibtnUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnUpdate_Click);
			this.lnkYear.Click += new System.EventHandler(this.lnkYear_Click);
			this.lnkMake.Click += new System.EventHandler(this.lnkMake_Click);
			this.lnkModel.Click += new System.EventHandler(this.lnkModel_Click);
			this.lnkPrice.Click += new System.EventHandler(this.lnkPrice_Click);
			this.lnkDate.Click += new System.EventHandler(this.lnkDate_Click);
			this.lnkLocation.Click += new System.EventHandler(this.lnkLocation_Click);
			this.dgSearch.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgSearch_PageIndexChanged);
			this.dgSearch.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgSearch_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region "functions and subroutines"
		/// <summary>
		/// With a category, the title, heading and intro all derive from strCate; the lower-cased,
		/// trimmed category then picks the description and keywords, and any other value falls back
		/// to the defaults. Without a category, only strtype "ln" gives the plain Search Results
		/// heading; any other value, including "", gives the advanced one.
		/// </summary>
		private void fnSetText(string strtype)
		{
			string defaultDesc = "heritagewheels.example - Place your car in front of millions of visitors";
			string defaultKeyword = "heritage wheels exchange, classic cars, post ad, vehicle parts, sell car, muscle cars, hot rods, for sale, wanted ads, browse cars, racing cars, exotic, foreign, street rods, motorcycles, restoration, antique cars";

			if(Request.QueryString["category"] != null)
			{
				strTitle = strCate.ToString();

				strHead = strCate.ToUpper();

				strText = "New  <span class='textblackb'><b>" + strTitle +
					"</b></span>  arrive in our community on a daily basis.  Heritage Wheels Exchange Members can save searches for  <span class='textblackb'><b>" + strTitle +
					"</b></span>  and be notified of new listings by email to the right.   Saved searches can then be quickly accessed under the <A class='linkbluebu' href='members_my_saved_searches.aspx'>SAVED SEARCHES</A>  tab in the  <A class='linkbluebu' href='members.aspx?goto=nt'>MEMBER CONSOLE.</A>";

				string category = Request.QueryString["category"].ToString().ToLower().Trim();
				if(category == "antique & classic cars")
				{
					strDesc = "Find classic cars for sale, antique classic cars for sale, and vintage cars for sale in our online community.";
					strKeyword = "classic cars for sale, antique cars for sale, vintage cars for sale, used classic cars for sale, used antique cars for sale, used vintage cars for sale, used classic cars , used antique cars, used vintage cars, classic cars , antique cars, vintage cars";
				}
				else if(category == "celebrity cars")
				{
					strDesc = "Find celebrity cars for sale for sale in our online community.";
					strKeyword = "celebrity cars for sale, used celebrity cars for sale, used celebrity cars, celebrity cars";
				}
				else if(category == "collectible late model")
				{
					// Only this category replaces strTitle, after strText was already built from
					// the original title and strHead from strCate, so the intro text and heading
					// keep the category name.
					strTitle = "Sports Cars For Sale";
					strDesc = "Find sports cars for sale in our online community.";
					strKeyword = "sports cars for sale, used sports cars for sale, used sports cars, sports cars";
				}
				else if(category == "exotic, import & foreign cars")
				{
					strDesc = "Find exotic cars for sale, import cars for sale, and foreign cars for sale in our online community.";
					strKeyword = "exotic cars for sale, import cars for sale, foreign cars for sale, used exotic cars for sale, used import cars for sale, used foreign cars for sale, used exotic cars, used import cars, used foreign cars, exotic cars, import cars, foreign cars ";
				}
				else if(category == "hot rod, street rod, & custom cars")
				{
					strDesc = "Find hot rods for sale, street rods for sale, and custom cars for sale in our online community.";
					strKeyword = "hot rods for sale, street rods for sale, custom cars for sale, used hot rods for sale, used street rods for sale, used custom cars for sale, used hot rods, used street rods, used custom cars, hot rods, street rods, custom cars";
				}
				else if(category == "military vehicles")
				{
					strDesc = "Find military vehicles for sale in our online community.";
					strKeyword = "military vehicles for sale, military trucks for sale, army vehicles for sale, army trucks for sale, used military vehicles for sale, used military trucks for sale, used army vehicles for sale, used army trucks for sale, military vehicles, military trucks, army vehicles, army trucks";
				}
				else if(category == "muscle cars")
				{
					strDesc = "Find muscle cars for sale, classic muscle cars for sale, american muscle cars for sale, and mopar muscle cars for sale in our online community.";
					strKeyword = "muscle cars for sale, classic muscle cars for sale, american muscle cars for sale, mopar muscle cars for sale, used muscle cars for sale, used classic muscle cars for sale, used american muscle cars for sale, used mopar muscle cars for sale, muscle cars, classic muscle cars, american muscle cars, mopar muscle cars ";
				}
				else if(category == "project cars")
				{
					strDesc = "Find project cars for sale, corvette project cars for sale, camaro project cars for sale, and mustang project cars for sale in our online community.";
					strKeyword = "project cars for sale, corvette project cars for sale, camaro project cars for sale, mustang project cars for sale, challenger project car for sale, barracuda project car for sale, antique project cars";
				}
				else
				{
					strDesc = defaultDesc;
					strKeyword = defaultKeyword;
				}
			}
			else
			{
				if(strtype != "ln")
				{
					strTitle = "Advanced Search Results - Classic Cars, Muscle Cars, Hot Rods";
					strHead = "ADVANCED SEARCH RESULTS";
				}
				else
				{
					strTitle = "Search Results - Classic Cars, Muscle Cars, Hot Rods";
					strHead = "SEARCH RESULTS";
				}
				strText = "New Classic Cars, Muscle, Cars, Hot Rods, and Exotic Cars arrive in our community on a daily basis.";
				strText += "Heritage Wheels Exchange Members can save searches and be notified of new listings by email to the right.";
				strText += "Saved searches can then be quickly accessed by members under the <A class='linkbluebu' href='members_my_saved_searches.aspx'>SAVED SEARCHES</A> tab in the <A class='linkbluebu' href='members.aspx?goto=nt'>MEMBER CONSOLE.</A>";
				strDesc = defaultDesc;
				strKeyword = defaultKeyword;
			}
		}

		/// <summary>
		/// Toggles one shared direction no matter which column is clicked. For example, Year from
		/// "" gives ASC, and then clicking Price gives DESC, not a fresh ASC.
		/// </summary>
		private void getSortOrder()
		{
			if(hdnSortOrder.Value=="")
				hdnSortOrder.Value = "ASC";
			else if(hdnSortOrder.Value=="ASC")
				hdnSortOrder.Value = "DESC";
			else
				hdnSortOrder.Value = "ASC";
		}

		/// <summary>
		/// Does nothing when Session["Search"] is null, leaving the grid unbound and the message
		/// empty. Otherwise, members whose intPlanType cookie is "5" search with their member id;
		/// everyone else uses the general search.
		/// </summary>
		private void BindSearchAds(string orderby)
		{
			if(Session["Search"] != null)
			{
				string	strSearchString=Session["Search"].ToString();
				Classes.clsAdTitle adTitle=new Classes.clsAdTitle();
				adTitle.VcSearch = strSearchString;
				System.Data.DataSet dsSearch=new DataSet();
				bool blnSearchMember = false;
				if( Request.Cookies["mid"] != null && Request.Cookies["mid"].Value.Length > 0)
				{
					if( Request.Cookies["intPlanType"] != null && Request.Cookies["intPlanType"].Value == "5")
						blnSearchMember = true;
				}
		
				if(blnSearchMember) 
				{	
					adTitle.IntMemberId = System.Convert.ToInt32(Request.Cookies["mid"].Value);
					dsSearch=adTitle.SearchMemberAds();
				}
				else
					dsSearch=adTitle.SearchAds();
			
				// Only the first table of the returned DataSet is used; its default view is sorted
				// in place before binding.
				DataView dv = (DataView)dsSearch.Tables[0].DefaultView;

				dgSearch.DataSource=dv;
				hdnSort.Value = orderby;
				// Sort the datview.  Stored in hidden controls for reference.
				if (orderby != "")
				{
					hdnSort.Value = orderby;
					// The column name must exist in the returned table, and an empty hdnSortOrder
					// leaves only the column name, which DataView sorts ascending.
					dv.Sort = hdnSort.Value + " " + hdnSortOrder.Value;
				}
				else
					dv.Sort = "dtDate1 DESC";
				dgSearch.DataBind();
				adTitle.dbclose();
				adTitle=null;
				// With a single page the pager row is hidden; DataGrid recomputes PageCount on
				// each bind.
				if(dgSearch.PageCount == 1)
					dgSearch.PagerStyle.Visible = false;

				// Repeats the button choice from Page_Load because this method also runs on sort
				// and paging postbacks.
				if(Session["sid"]!=null || Session["asid"]!=null)
					this.ibtnSubmit.Visible=false;
				else
					this.ibtnUpdate.Visible=false;

				if(dgSearch.Items.Count == 0)
				{
					// Wording depends on strCate first, then on a type parameter or saved sid,
					// which switch the total to the Ads count; otherwise the TotalAds count is
					// used.
					if(strCate != "")
						lblMessage.Text = "We have " + Convert.ToString(Cache["TotalAds"]) + " vehicles in our Community.There are no vehicles in the category which matches your search";
					else
						lblMessage.Text = "There are no results";
				}
				else
				{
					// The range arithmetic assumes 10 rows per page: on page index 2 with 7 rows
					// shown it reports 21 to 27 of the table's full row count.
					string firstItem = (dgSearch.CurrentPageIndex * 10 + 1).ToString();
					string lastItem = (dgSearch.CurrentPageIndex * 10 + dgSearch.Items.Count).ToString();
					string totalRows = dsSearch.Tables[0].Rows.Count.ToString();

					if(strCate != "")
					{
						lblMessage.Text = "We have <B>" + Convert.ToString(Cache["TotalAds"]) +
							"</B> vehicles in our Community.  Below we are displaying <B>" + firstItem +
							"</B> to <B>" + lastItem + "</B> of <B>" + totalRows + "</B>   <b>" + strCate +
							"</b> in the category which matches your search. Click on any column heading to sort the results.";
					}
					else if(Request.QueryString["type"] != null || Session["sid"] != null)
					{
						lblMessage.Text = "We have <B>" + Convert.ToString(Cache["Ads"]) +
							"</B> vehicles and parts for sale in our Community.Below we are displaying <B>" + firstItem +
							"</B> to <B>" + lastItem + "</B> of <B>" + totalRows +
							"</B> listings that match your search. Click on any column heading to sort the results.";
					}
					else
					{
						lblMessage.Text = "We have <B>" + Convert.ToString(Cache["TotalAds"]) +
							"</B> vehicles for sale in our Community.Below we are displaying <B>" + firstItem +
							"</B> to <B>" + lastItem + "</B> of <B>" + totalRows +
							"</B> listings that match your search. Click on any column heading to sort the results.";
					}
				}
			}
		}
		#endregion
		
		#region "Navigation"

		private void dgSearch_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			
			// Re-binds with the stored column and leaves hdnSortOrder unchanged, so paging keeps
			// the current sort direction.
			if (e.NewPageIndex >= 0 && e.NewPageIndex <= dgSearch.PageCount) 
			{
				dgSearch.CurrentPageIndex = e.NewPageIndex;
				BindSearchAds(hdnSort.Value);
			}
		}
		#endregion
		
		#region "SORT BUTTON EVENTS"

		/// <summary>
		/// Each sort link flips the shared direction and then re-binds on its own result column;
		/// these names must match the columns clsAdTitle returns.
		/// </summary>
		private void lnkYear_Click(object sender, System.EventArgs e)
		{
			getSortOrder();
			BindSearchAds("vcYear");
		}

		private void lnkMake_Click(object sender, System.EventArgs e)
		{
			getSortOrder();
			BindSearchAds("vcMake2");
		}

		private void lnkModel_Click(object sender, System.EventArgs e)
		{
			getSortOrder();
			BindSearchAds("vcModel2");
		}

		private void lnkPrice_Click(object sender, System.EventArgs e)
		{
			getSortOrder();
			BindSearchAds("mPrice");
		}

		private void lnkDate_Click(object sender, System.EventArgs e)
		{
			getSortOrder();
			BindSearchAds("dtDate1");
		}

		private void lnkLocation_Click(object sender, System.EventArgs e)
		{		
			getSortOrder();
			BindSearchAds("vcState1");
		}
		#endregion

		#region "EVENTS"

		/// <summary>
		/// Overrides the price label in order: cell 2 values "3" or "4" give Wanted!, a cell 3
		/// price of "-1.00" gives CALL, and an ad status of "4" gives SOLD. Each later match
		/// overwrites the earlier one, so SOLD wins.
		/// </summary>
		private void dgSearch_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Display "WANTED" for wanted ads and "CALL" for "No price" type
			if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				switch (e.Item.Cells[2].Text.Trim())
				{
					case "3":
						Label lblPrice1 =new Label();
						lblPrice1 =(Label)e.Item.FindControl("lblPrice");
						lblPrice1.Text="<b>Wanted!</b>";	
						break;

					case "4":
						Label lblPrice4 =new Label();
						lblPrice4 =(Label)e.Item.FindControl("lblPrice");
						lblPrice4.Text="<b>Wanted!</b>";	
						break;

					default:
						break;
				}
				if(e.Item.Cells[3].Text.Trim()== "-1.00")
				{
					Label lblPrice =new Label();
					lblPrice =(Label)e.Item.FindControl("lblPrice");
					lblPrice.Text ="<b>CALL</b>";	
				}
				

				//CHECK FOR AD SOLD STATUS
				HtmlInputHidden hid_intAdStatus=new HtmlInputHidden();
				hid_intAdStatus =(HtmlInputHidden)e.Item.FindControl("hid_intAdStatus"); 
				if(hid_intAdStatus.Value=="4")
				{
					Label lblPrice3 =new Label();
					lblPrice3 =(Label)e.Item.FindControl("lblPrice");
					lblPrice3.Text="<b>SOLD</b>";	
				}
			}											
		}

		/// <summary>
		/// An anonymous user's search name is parked in Session and the user is sent to log in;
		/// Page_Load finishes the insert on return. A logged-in user needs the mid cookie, and
		/// nothing happens when there is no current search.
		/// </summary>
		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(Page.IsValid) 
			{
				if(!Request.IsAuthenticated)
				{
					Session["sname"]=txtSearchName.Text.Trim();
					Response.Redirect("members.aspx?returnurl=search_results.aspx");
				}
				else
				{
					if(Session["Search"] != null)
					{
						Classes.clsAdTitle objAT=new Classes.clsAdTitle();
						objAT.VcName=txtSearchName.Text;
						objAT.VcSearch=Session["SearchDetails"].ToString();
						objAT.VcCriteria=Session["Search"].ToString();
						objAT.IntMemberId=Convert.ToInt32(Request.Cookies["mid"].Value);
						objAT.BAlert=false;
						objAT.IntType=1;
						int intResult=objAT.SavedSearchInsert();
						objAT.dbclose();
						objAT=null;
						Session["sid"]=null;
						// Clearing sid makes the next bind offer Save rather than Update; a failed
						// insert stays on the page with no message.
						if(intResult==0)
							Response.Redirect("save_search_confirmation.aspx");
					}
				}
			}
		}

		/// <summary>
		/// Updates the saved search in sid if set, else the one in asid; one of them must be
		/// present, since Page_Load only shows this button when either is set.
		/// </summary>
		private void ibtnUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(Page.IsValid) 
			{
				Classes.clsAdTitle objAT=new Classes.clsAdTitle();
				if(Session["sid"] != null)
					objAT.IntSavedSearch=Convert.ToInt32(Session["sid"].ToString());
				else
					objAT.IntSavedSearch=Convert.ToInt32(Session["asid"].ToString());
				objAT.VcName=txtSearchName.Text;
				objAT.VcSearch=Session["SearchDetails"].ToString();
				objAT.VcCriteria=Session["Search"].ToString();
				int intResult=objAT.SavedSearchUpdate();
				objAT.dbclose();
				objAT=null;
				// asid is cleared after the update, so a later bind offers Save again unless sid
				// is still set.
				Session["asid"]=null;
				if(intResult==0)
					Response.Redirect("save_search_confirmation.aspx");
			}
		}
		#endregion
	}
}
