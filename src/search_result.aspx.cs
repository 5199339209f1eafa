using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


namespace Classic
{
	/// <summary>
	/// Lists members who share the interests held in session. The list can be sorted by member,
	/// club or location and is paged.
	/// </summary>
	public class members_search_result : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblMsg;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdnSortOrder;
		protected System.Web.UI.WebControls.DataGrid dgResults;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdnSort;
		public System.Data.DataView dv;
		protected System.Web.UI.WebControls.LinkButton lbtnClub;
		protected System.Web.UI.WebControls.LinkButton lbtnMember;
		protected System.Web.UI.WebControls.LinkButton lbtnLocation;

	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if(!Page.IsPostBack)
			{
				// Only type=inte binds results on first load. Any other type leaves the grid
				// unbound.
				if(Request.QueryString["type"]=="inte")
					GetIntrestsResults("");
			}
		}
		//method to sort the datagrid
		public void fnSortOrder()
		{
			//gets sort order from hidden variable
			//toggles sort order
			if(hdnSortOrder.Value == "")
				hdnSortOrder.Value = "ASC";
			else if (hdnSortOrder.Value == "ASC")
				hdnSortOrder.Value = "DESC";
			else if (hdnSortOrder.Value == "DESC")
				hdnSortOrder.Value = "ASC";
		}

		/// <summary>
		/// The order is toggled before rebinding, so each click flips direction whichever column is
		/// clicked. The first click sorts ascending.
		/// </summary>
		public void SortMembers_Click(Object sender, EventArgs e)
		{
			// sorts datagrid according to column that is clicked
			fnSortOrder();
			GetIntrestsResults("vcUserName");
		}
		public void SortClub_Click(Object sender, EventArgs e)
		{
			// sorts datagrid according to column that is clicked
			fnSortOrder();
			GetIntrestsResults("vcClub");
		}
		public void SortLocation_Click(Object sender, EventArgs e)
		{
			// sorts datagrid according to column that is clicked
			fnSortOrder();
			GetIntrestsResults("vcCity");
		}

		#region Page Size logic
		public void dgResults_PageChanged(Object source,DataGridPageChangedEventArgs e)
		{ 				
			dgResults.CurrentPageIndex = e.NewPageIndex;
			// The page index is already set above. This check only decides whether to rebind.
			if(e.NewPageIndex>=0 && e.NewPageIndex <= dgResults.PageCount)
			{
				dgResults.CurrentPageIndex = e.NewPageIndex ;
				// hdnSort carries the last sort column across postbacks, so paging keeps the
				// order. If it holds "", the sort falls back to intMemberId.
				GetIntrestsResults(hdnSort.Value);
			}
		}
		#endregion

		#region Business Category and Location logic 11 dec 2006
		/// <summary>
		/// Each session key that is missing leaves its criterion unset on obj.
		/// </summary>
		public void GetIntrestsResults(string SortExpression)
		{	
			dgResults.Visible =true;
			clsClubCategory obj = new clsClubCategory();
			if(Session["UserName"] !=null)
				obj.VcMUserName=Session["UserName"].ToString();
			if(Session["Make"] !=null)
				obj.VcMake=Session["Make"].ToString();
			if(Session["Model"] !=null)
				obj.VcModel=Session["Model"].ToString();
			if(Session["Year1"] !=null)
				obj.VcYear1=Session["Year1"].ToString();
			if(Session["Year2"] !=null)
				obj.VcYear2=Session["Year2"].ToString();
			if(Session["Category"] !=null)
				obj.VcCategory=Session["Category"].ToString();
			if(Session["Country"] !=null)
				obj.VcCountry=Session["Country"].ToString();
			if(Session["State"] !=null)
				obj.VcState=Session["State"].ToString();
			if(Session["KeyWord"] !=null)
				obj.VcKeyWord=Session["KeyWord"].ToString();
			if(Session["CarClub"] !=null)
				obj.VcCarClub=Session["CarClub"].ToString();
			
			DataSet ds = new DataSet();
			ds = obj.GetMembersWithSimilarIntrests();
			dv =ds.Tables[0].DefaultView;
			dgResults.DataSource = dv;
			//sort logic
			dv.Sort = SortExpression;
			hdnSort.Value = SortExpression;
			if(SortExpression!="")
			{
				hdnSort.Value=SortExpression;
				// For example, "vcClub" with order "DESC" gives "vcClub DESC". On first load the
				// order is "", which gives "intMemberId ".
				dv.Sort = hdnSort.Value + " " + hdnSortOrder.Value;
			}
			else 
				dv.Sort ="intMemberId" + " " + hdnSortOrder.Value;
			//sort logic			
			dgResults.DataBind();
			// Items holds only the rows of the current page.
			if(dgResults.Items.Count==0)
			{
				lblMsg.Text = "There are no matching results";
				dgResults.Visible =false;
			}

			ds.Dispose();
			ds=null;
			obj.dbclose();
			obj=null;
		}
		#endregion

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

	}
}
