/*
 * Lists the ads of the member whose id is in the "mid" cookie in a paged, sortable grid, and lets
 * that member mark ads sold or unsold, remove, renew, edit or filter them. Each handler builds a
 * new clsAdTitle, sets an ad or member id (and a status code where one is needed), calls it and
 * closes it with dbclose; most then rebind the grid through BindOurAds. The sort column and
 * direction are kept in the hidden fields hdnSort and hdnSortOrder, so they survive postbacks. The
 * grid page number is kept in Session["DealerCurrPageNo"] and restored on a later first load.
 * AdTitleDelete gets status 2 when a sold tick is cleared, 3 for delete and 4 for sold.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Web.Mail;

namespace Classic
{
	/// <summary>
	/// Summary description for Our_ads.
	/// </summary>
	public class dealers_our_ads : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList	ddlSearch;
		protected System.Web.UI.WebControls.DataGrid		dgOurAds;
		protected System.Web.UI.WebControls.Label			lblMessage;
		protected System.Web.UI.WebControls.Label			lblQuickFind;
		/// <summary>
		/// Binds the grid for the cookie's member. An empty strSort shows newest first by dtDate2;
		/// otherwise strSort is sorted in the direction held in hdnSortOrder, which the Sort_
		/// handlers toggle before calling here.
		/// </summary>
		private void BindOurAds(string strSort)
		{
			clsAdTitle objAdTitle = new clsAdTitle();
			objAdTitle.IntMemberId = Convert.ToInt32(Request.Cookies["mid"].Value);

			// Stores the member's full ad count, which dgOurAds_ItemDataBound reads to disable
			// lbnSold when it is "0".
			hid_Row_Count.Value=objAdTitle.GetMyAds().Tables[0].Rows.Count.ToString();
			
			DataSet dsAds = new DataSet();
			DataView dv  = objAdTitle.GetMyAds().Tables[0].DefaultView;
 
			dgOurAds.DataSource = dv;
			hdnSort.Value = strSort;
			if(strSort != "")
			{
				hdnSort.Value = strSort;
			        
				// For example, strSort "mPrice" with hdnSortOrder "DESC" gives the DataView sort
				// "mPrice DESC".
				dv.Sort= hdnSort.Value +" "+ hdnSortOrder.Value; 
				    
			}
			else
				dv.Sort= "dtDate2 DESC";;

			dgOurAds.DataBind();

			objAdTitle.dbclose();
			objAdTitle = null;

			// The pager is hidden when every ad fits on one page.
			if(dgOurAds.PageCount == 1) 
				dgOurAds.PagerStyle.Visible =false;
		}
		/// <summary>
		/// Fills ddlSearch with one "year - make - model" entry per ad, valued by intAdTitle. It is
		/// only called on first load, because Items.Add appends and a second call would duplicate
		/// the entries.
		/// </summary>
		private void BindSearchCriteria(){

			clsAdTitle objAdTitle = new clsAdTitle();
			objAdTitle.IntMemberId = Convert.ToInt32(Request.Cookies["mid"].Value);

			DataSet dsAds = new DataSet();
			DataView dv  = objAdTitle.GetMyAds().Tables[0].DefaultView;
			dv.Sort="vcYear  DESC";
			foreach( System.Data.DataRow rw in dv.Table.Rows ){
				string criteria  =	rw["vcYear"].ToString()+ " - " + 
									rw["vcMake2"].ToString() +" - " + 
									rw["vcModel2"].ToString();
				ListItem litem= new ListItem(criteria,rw["intAdTitle"].ToString());
				ddlSearch.Items.Add(litem );
			}

			// Insert with a string gives the placeholder the same value as its text, which
			// ddlSearch_SelectedIndexChanged compares against to skip filtering.
			ddlSearch.Items.Insert(0,"Select.......");

			objAdTitle.dbclose();
			objAdTitle= null;

		}

		/// <summary>
		/// Handles a row's sold checkbox, taking the ad id from the row's first cell. Clearing the
		/// tick sends status 2, ticking it sends status 4. A message shows only when AdTitleDelete
		/// returns 0.
		/// </summary>
		protected void Check_Clicked(object sender,System.EventArgs e) 
		{
			CheckBox chk = (CheckBox) sender;
			DataGridItem dg = (DataGridItem)chk.NamingContainer;
			
			if(chk.Checked == false)
			{
				//UnSold
				clsAdTitle objUnsold = new clsAdTitle();
				int result = 1;
				objUnsold.IntAdTitle = Convert.ToInt32(dg.Cells[0].Text);
				objUnsold.IntStatus = 2;
				result =objUnsold.AdTitleDelete();
				objUnsold.dbclose();
				objUnsold = null;
				// Rebinds with the stored sort column so the row is redrawn with its new status.
				BindOurAds(hdnSort.Value);
				if(result == 0 && chk.Checked == false)
				{
					lblMessage.Text="Unselected Ad is relisted";				
					lblMessage.Visible =true;
				}
				else
					lblMessage.Visible =false;
			}
			else
			{
				//Sold
				clsAdTitle objSold = new clsAdTitle();
				int result = 1;
				objSold.IntAdTitle = Convert.ToInt32(dg.Cells[0].Text);
				objSold.IntStatus = 4;
				result =objSold.AdTitleDelete();
				objSold.dbclose();
				objSold = null;
				BindOurAds(hdnSort.Value);
				if(result == 0 && chk.Checked == true)
				{
					lblMessage.Text="Select Ad is Marked as Sold";
					lblMessage.Visible =true;
				}
				else
					lblMessage.Visible =false;

		
			}

		}
		/// <summary>
		/// Filters to the picked ad by setting VcCriteria, or shows all ads when the placeholder is
		/// picked. The page index is reset to 0 so it cannot point past the shorter result. This
		/// bind does not apply the stored sort.
		/// </summary>
		private void ddlSearch_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			dgOurAds.CurrentPageIndex = 0;

			clsAdTitle objAdTitle = new clsAdTitle();
			objAdTitle.IntMemberId = Convert.ToInt32(Request.Cookies["mid"].Value);

				if(ddlSearch.SelectedItem.Value != "Select.......")
				objAdTitle.VcCriteria = ddlSearch.SelectedItem.Value;

			DataSet dsAds = new DataSet();
			DataView dv  =  objAdTitle.GetMyAds().Tables[0].DefaultView;

			dgOurAds.DataSource = dv;
			dgOurAds.DataBind();
			objAdTitle.dbclose();
			objAdTitle = null;
		}

		/// <summary>
		/// Dispatches grid commands by CommandName; Delete and Sold write their outcome to the
		/// shared result field.
		/// </summary>
		private void dgOurAds_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if(e.CommandName == "Delete") 
			{
				//Deletes selected classified
				clsAdTitle objDelete = new clsAdTitle();
				// Delete reads the ad id from CommandArgument, while the other commands read it
				// from Cells[0].
				objDelete.IntAdTitle = (Int32.Parse(e.CommandArgument.ToString()));
				objDelete.IntStatus = 3;
				result =objDelete.AdTitleDelete();
				objDelete.dbclose();
				objDelete = null;

				// Steps back one page after a delete, so page 3 becomes 2 and page 0 stays 0,
				// which keeps the index in range if the removed ad was alone on the last page.
				dgOurAds.CurrentPageIndex= (dgOurAds.CurrentPageIndex>0)?(dgOurAds.CurrentPageIndex-1):0;
	
				BindOurAds(hdnSort.Value);
				lblMessage.Visible =true;
				if(result == 0)
					lblMessage.Text="Ad is removed  ";

			}
			if(e.CommandName == "Edit") 
			{
				//Edits selected classified
				Response.Redirect("dealers_edit_ads.aspx?aid=" +e.Item.Cells[0].Text);

			}
			if(e.CommandName == "Sold")
			{
				//Sold All the selected Classifieds
				for(int i=0;i<dgOurAds.Items.Count;i++)
				{
					CheckBox chkSold=new CheckBox();
					// The checkbox is reached through Controls[7] of the fourth cell, so the
					// column markup must keep it at that position.
					chkSold = ((CheckBox )(((DataGridItem) dgOurAds.Items[i]).Cells[3]).Controls[7].FindControl("chkSold"));
					if(chkSold!=null && chkSold.Checked)
					{
						clsAdTitle objSold = new clsAdTitle();
						objSold.IntAdTitle = Convert.ToInt32(dgOurAds.Items[i].Cells[0].Text);
						objSold.IntStatus = 4;
						result =objSold.AdTitleDelete();
						objSold.dbclose();
					
					}
												
				}
				// The redirect reloads the page as a first request, which rebinds everything and
				// restores the page number from session.
				Response.Redirect("dealers_our_ads.aspx");
			}
			if(e.CommandName == "Renew")
			{
				// The ad id is also kept in Session["adid"] before renewing.
				Session["adid"]=e.Item.Cells[0].Text;
				clsAdTitle objRenew = new clsAdTitle();
				objRenew.IntAdTitle = Convert.ToInt32(Session["adid"]);				
				int renewResult =objRenew.AdRenewUpdate();
				objRenew.dbclose();
				objRenew = null;

				BindOurAds(hdnSort.Value);
				
			}
		}

		
		/// <summary>
		/// Sets up each row: confirm dialogs on delete and renew, price label text, and the sold
		/// state taken from hid_intAdStatus.
		/// </summary>
		private void dgOurAds_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only Item rows, not AlternatingItem rows, get lbnSold disabled when the member has
			// no ads.
			if((e.Item.ItemType == ListItemType.Item) && (hid_Row_Count.Value.Trim()=="0"))
			{
				
				LinkButton lbnSold=(LinkButton)e.Item.FindControl("lbnSold");

				if(lbnSold!=null)
					lbnSold.Enabled = false;
				
			}
			if(e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
			{
				LinkButton delLnk = new LinkButton();
				delLnk = (LinkButton)e.Item.FindControl("lbnDelete");
				delLnk.Attributes.Add( "onclick","javascript:return confirm('Are you sure? You want to delete.')");
				LinkButton renewLnk = new LinkButton();
				renewLnk = (LinkButton)e.Item.FindControl("lbnRenew");
				renewLnk.Attributes.Add( "onclick","javascript:return confirm('Are you sure? You want to renew.')");
				

				LinkButton lbnEdit=(LinkButton)e.Item.FindControl("lbnEdit");

				if ((e.Item.ItemType == ListItemType.Item) || 
					(e.Item.ItemType == ListItemType.AlternatingItem))
				{
					// The third cell holds a code: "3" or "4" shows "Wanted!" in place of the
					// price; otherwise a price cell of "-1.00" shows "CALL".
					switch(e.Item.Cells[2].Text.Trim())
					{
						case "3":
						case "4":
		
							Label lblPrice = new Label();
							lblPrice = (Label)e.Item.FindControl("lblPrice");
							lblPrice.Text= "<b>Wanted!</b>";
							break;
						default:
							if(e.Item.Cells[3].Text.Trim() == "-1.00")
							{
								Label lblCallPrice = new Label();
								lblCallPrice = (Label)e.Item.FindControl("lblPrice");
								lblCallPrice.Text= "<b>CALL</b>";
							}
							break;
					}
				}

				HtmlInputHidden hidAdStatus= new HtmlInputHidden();
				hidAdStatus=(HtmlInputHidden)e.Item.FindControl("hid_intAdStatus");
				
				// Status "4" means sold: renew and edit are disabled, the tick is set, and the
				// price label reads SOLD, replacing the text set above.
				if(hidAdStatus.Value == "4")
				{
					renewLnk.Enabled=false;
					lbnEdit.Enabled=false;
					CheckBox chkSold= new CheckBox();
					chkSold=(CheckBox)e.Item.FindControl("chkSold");
					chkSold.Checked = true;
					Label lblPrice = new Label();
					lblPrice = (Label)e.Item.FindControl("lblPrice");
					lblPrice.Text= "<b>SOLD</b>";
					
				}
				else
				{
					CheckBox chkSold= new CheckBox();
					chkSold=(CheckBox)e.Item.FindControl("chkSold");
					chkSold.Checked = false;
				}
				
									


			}
			
		}

		private void dgOurAds_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			 if(e.NewPageIndex >= 0 && e.NewPageIndex <=dgOurAds.PageCount )
			 {
				 // The page is saved so that Page_Load can restore it after a redirect or a return
				 // visit in the same session.
				 Session["DealerCurrPageNo"]=e.NewPageIndex;
				 lblMessage.Text = String.Empty;
				 dgOurAds.CurrentPageIndex = e.NewPageIndex;
				 BindOurAds(hdnSort.Value);

			 }
		}

		private void dgOurAds_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		
		}

		/// <summary>
		/// Toggles the direction: "" becomes ASC, ASC becomes DESC, and anything else becomes ASC.
		/// All columns share one direction, so sorting year ascending and then clicking make sorts
		/// make descending.
		/// </summary>
		private void getSortOrder()
		{
			if (hdnSortOrder.Value == "")
				hdnSortOrder.Value = "ASC";
			else if (hdnSortOrder.Value == "ASC")
				hdnSortOrder.Value = "DESC";
			else
				hdnSortOrder.Value = "ASC";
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
			this.ddlSearch.SelectedIndexChanged += new System.EventHandler(this.ddlSearch_SelectedIndexChanged);
			this.dgOurAds.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgOurAds_ItemCommand);
			this.dgOurAds.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgOurAds_PageIndexChanged);
			this.dgOurAds.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgOurAds_ItemDataBound);
			this.dgOurAds.SelectedIndexChanged += new System.EventHandler(this.dgOurAds_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
       /// <summary>
       /// Holds the outcome of the last AdTitleDelete in dgOurAds_ItemCommand. It starts at 1, so
       /// no success text is set unless a call returned 0.
       /// </summary>
       protected int result =1; 
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Only the first load binds; on postbacks the grid comes from view state plus each
			// handler's own rebinding.
			if(!Page.IsPostBack)
			{
				if(Request.Cookies["mid"]!= null)
				{
					// Restores the grid page saved by dgOurAds_PageIndexChanged before the first
					// bind.
					if(Session["DealerCurrPageNo"]!=null && Session["DealerCurrPageNo"].ToString()!=string.Empty)
					{
						int CurrPageNo=Convert.ToInt32(Session["DealerCurrPageNo"]);
						dgOurAds.CurrentPageIndex=Convert.ToInt32(Session["DealerCurrPageNo"]);
					}
					BindOurAds("");
					BindSearchCriteria();
				}
			}
		}
	
			
		//Sorting on Year
		public void Sort_Year(object sender, EventArgs e)
		{

			// The direction is toggled before binding so that BindOurAds reads the new
			// hdnSortOrder.
			getSortOrder();
			BindOurAds("vcYear");
		}
		//Sorting on Make
		public void Sort_Make(object sender, EventArgs e)
		{

			getSortOrder();
			BindOurAds("vcMake2");
		}
		//Sorting on Model
		public void Sort_Model(object sender, EventArgs e)
		{

			getSortOrder();
			BindOurAds("vcModel2");
		}
		//Sorting on Price
		public void Sort_Price(object sender, EventArgs e)
		{

			getSortOrder();
			BindOurAds("mPrice");
		}
		//Sorting on Date
		public void Sort_Date(object sender, EventArgs e)
		{

			getSortOrder();
			BindOurAds("dtDate2");
		}
		//Sorting on Expiry Date
		public void Sort_ExpDate(object sender, EventArgs e)
		{

			getSortOrder();
			BindOurAds("exDate2");
		}
		/// <summary>
		/// These hidden inputs carry the sort column and direction in the posted form between
		/// requests.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdnSort;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdnSortOrder;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hid_Row_Count;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidSold;
		protected System.Web.UI.WebControls.LinkButton lbnSold;

	}
}
