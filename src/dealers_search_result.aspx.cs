/*
 * Shows two dealer grids, a featured list in dgDealers and a full list in dgAllDealers, each
 * filtered by the session keys Name, DealerType and State. The first request binds both grids
 * unsorted. Sort handlers flip a per-grid direction and rebind with a column, and paging handlers
 * rebind with the stored column. Hidden inputs keep each grid's sort column and direction across
 * postbacks. Every bind opens a new clsBusinessCategory, queries, binds and then calls dbclose.
 */
namespace Classic
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	/// <summary>
	/// Summary description for dealers_search_result.
	/// </summary>
	public class dealers_search_result : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgDealers;
		
		protected System.Web.UI.WebControls.DataGrid dgDealers1;
		protected System.Web.UI.WebControls.DataGrid dgAllDealers;
		protected System.Web.UI.WebControls.DataGrid dgAllDealers1;

		protected System.Web.UI.WebControls.LinkButton lbtnDealerName;
		protected System.Web.UI.WebControls.LinkButton lbtnSpecilaity;
		protected System.Web.UI.WebControls.LinkButton lbtnState;
		protected System.Web.UI.WebControls.LinkButton lbtnDealersName;
		protected System.Web.UI.WebControls.LinkButton lbtnSpecial;
		protected System.Web.UI.WebControls.LinkButton lbtnStates;
		public DataView dv;
		/// <summary>
		/// SortOn holds the last sort column, or empty for none; SortOrder holds ASC or DESC, and
		/// stays empty until the first sort click.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdnAllDealers_SortOn;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdnAllDealers_SortOrder;
		
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdnFeaturedDealers_SortOn;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdnFeaturedDealers_SortOrder;
		public DataView dView;
		
		protected rightbannerad Rightbannerad1;
	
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
			this.dgDealers.PageIndexChanged+= new DataGridPageChangedEventHandler(dgDealers_PageChanged);
			this.dgAllDealers.PageIndexChanged+= new DataGridPageChangedEventHandler(dgAllDealers_PageChanged);
			this.dgDealers.ItemDataBound+= new DataGridItemEventHandler(dgDealers_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		
		/// <summary>
		/// Both grids are bound only on the first request; on postbacks they are rebound only by
		/// the sort and paging handlers.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if(!IsPostBack)
			{
				GetFeaturedDealers("");
				GetAllDealers("");
			}
		}

		/// <summary>
		/// Cycles the direction: empty becomes ASC, ASC becomes DESC and DESC becomes ASC, and any
		/// other value is left unchanged. So the first click sorts ascending and the second
		/// descending.
		/// </summary>
		public void SortOrderAll()
		{
			if(hdnAllDealers_SortOrder.Value == "")
				hdnAllDealers_SortOrder.Value="ASC";
			else if(hdnAllDealers_SortOrder.Value=="ASC")
				hdnAllDealers_SortOrder.Value="DESC";
			else if(hdnAllDealers_SortOrder.Value=="DESC")
				hdnAllDealers_SortOrder.Value="ASC";
		}
		public void SortOrderFeatured()
		{
			if(hdnFeaturedDealers_SortOrder.Value == "")
				hdnFeaturedDealers_SortOrder.Value="ASC";
			else if(hdnFeaturedDealers_SortOrder.Value=="ASC")
				hdnFeaturedDealers_SortOrder.Value="DESC";
			else if(hdnFeaturedDealers_SortOrder.Value=="DESC")
				hdnFeaturedDealers_SortOrder.Value="ASC";
		}

		/// <summary>
		/// The direction flips on every click, even when the column changes: sorting by name (ASC)
		/// and then by state gives state DESC.
		/// </summary>
		public void SortName(Object sender, EventArgs e)
		{
			SortOrderAll();
			GetAllDealers("vcCompanyName");
		}
		public void SortSpecial(Object sender, EventArgs e)
		{
			SortOrderAll();
			GetAllDealers("vcName");
		}
		public void SortState(Object sender, EventArgs e)
		{
			SortOrderAll();
			GetAllDealers("vcState");
		}

		public void Sort_Name(Object sender, EventArgs e)
		{
			SortOrderFeatured();
			GetFeaturedDealers("vcCompanyName");
		}
		public void Sort_Specilaity(Object sender, EventArgs e)
		{
			SortOrderFeatured();
			GetFeaturedDealers("vcName");
		}
		public void Sort_State(Object sender, EventArgs e)
		{
			SortOrderFeatured();
			GetFeaturedDealers("vcState");
		}
		/// <summary>
		/// Only the session keys that are present set a filter. A non-empty column gets the stored
		/// direction appended, e.g. "vcState DESC", and an empty column leaves the rows in the
		/// order the query returns.
		/// </summary>
		public void GetAllDealers(string SortValue)
		{
			dgAllDealers.Visible=true;
			clsBusinessCategory objDealers = new clsBusinessCategory();
			if(Session["Name"] != null)
				objDealers.VcName = Session["Name"].ToString();
			if(Session["DealerType"] != null)
				objDealers.VcBuisness = Session["DealerType"].ToString();
			if(Session["State"] != null)
				objDealers.VcState = Session["State"].ToString();
			dView = objDealers.GetDealers().Tables[0].DefaultView;
			// Recorded so that the paging handler can rebind with the same column.
			hdnAllDealers_SortOn.Value = SortValue;
			if (SortValue != "")
				dView.Sort = SortValue + " " + hdnAllDealers_SortOrder.Value;
			else
				dView.Sort = SortValue;
			
			dgAllDealers.DataSource = dView;
			dgAllDealers.DataBind();
			// Items counts only the rows on the current page, so the grid is hidden when that page
			// is empty.
			if(dgAllDealers.Items.Count == 0)
				dgAllDealers.Visible=false;
			objDealers.dbclose();
			objDealers = null;
		}
		/// <summary>
		/// Works the same way as GetAllDealers, but for the featured query and with the featured
		/// hidden fields.
		/// </summary>
		public void GetFeaturedDealers(string SortExpression)
		{
			dgDealers.Visible=true;
			clsBusinessCategory objDealers = new clsBusinessCategory();
			if(Session["Name"] != null)
				objDealers.VcName = Session["Name"].ToString();
			if(Session["DealerType"] != null)
				objDealers.VcBuisness = Session["DealerType"].ToString();
			if(Session["State"] != null)
				objDealers.VcState = Session["State"].ToString();

			dv = objDealers.GetFeaturedDealers().Tables[0].DefaultView;			
			hdnFeaturedDealers_SortOn.Value = SortExpression;
			if (SortExpression != "")
				dv.Sort = SortExpression + " " + hdnFeaturedDealers_SortOrder.Value;
			else
				dv.Sort = SortExpression;
			
			dgDealers.DataSource = dv;			
			dgDealers.DataBind();
			
			if(dgDealers.Items.Count == 0)
				dgDealers.Visible=false;
			objDealers.dbclose();
			objDealers = null;
	
		}
		/// <summary>
		/// Runs only for data rows of the featured grid, not for headers, footers or pagers.
		/// </summary>
		private void dgDealers_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			if( e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				Label lblType = (Label)e.Item.FindControl("lblType");
				string strType = lblType.Text.Trim();
				Label lblID = (Label)e.Item.FindControl("lblID");
				// int.Parse throws a FormatException if the label text is not an integer.
				int intID = int.Parse(lblID.Text);
				// Only rows whose type is exactly "dealer" after trimming get the inventory link
				// with their id; other rows keep the link's markup defaults.
				if(strType.Trim() == "dealer")
				{
					HyperLink hlnkViewInventory = (HyperLink)e.Item.FindControl("hlnkViewInventory");
					hlnkViewInventory.Text="View Inventory";
					hlnkViewInventory.NavigateUrl = "dealer_details.aspx?prfid=" + intID;
				}
				
				DataRowView rowView = (DataRowView)e.Item.DataItem;
				if (rowView != null)
				{
					// A database null is DBNull rather than null, so it passes this test; its
					// ToString is empty, which gives length 0 and hides the link and image.
					if (rowView.Row["vcAboutUs"] != null)
					{
						HyperLink hlnkMoreDealersLink = (HyperLink)e.Item.FindControl("hlnkMore");
						HtmlImage imgMoreDealersLink = (HtmlImage)e.Item.FindControl("imgMoreDealersLink");
						// The "more" link and image appear only when the about text is longer than
						// 350 characters.
						if(rowView.Row["vcAboutUs"].ToString().Length >350)
						{
							if(hlnkMoreDealersLink != null)								
								hlnkMoreDealersLink.Visible = true;
							if(imgMoreDealersLink != null)
								imgMoreDealersLink.Visible = true;
						}
						else
						{
							if(hlnkMoreDealersLink != null)
								hlnkMoreDealersLink.Visible = false;
							if(imgMoreDealersLink != null)
								imgMoreDealersLink.Visible = false;
						}
					}
				}
			}
		}
		/// <summary>
		/// Only the page index changes here. The stored direction is reused without flipping,
		/// because SortOrderFeatured is not called.
		/// </summary>
		private void dgDealers_PageChanged(Object source, DataGridPageChangedEventArgs e)
		{
			if (e.NewPageIndex >= 0 && e.NewPageIndex <= dgDealers.PageCount)
			{
				dgDealers.CurrentPageIndex=e.NewPageIndex;	
				GetFeaturedDealers(hdnFeaturedDealers_SortOn.Value);
			}
		}
		private void dgAllDealers_PageChanged(Object source, DataGridPageChangedEventArgs e)
		{
			if (e.NewPageIndex >= 0 && e.NewPageIndex <= dgAllDealers.PageCount)
			{
				dgAllDealers.CurrentPageIndex=e.NewPageIndex;	
				GetAllDealers(hdnAllDealers_SortOn.Value);
			}
		}
	}
}
