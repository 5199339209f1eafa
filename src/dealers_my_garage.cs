/*
 * Shows the signed-in member's saved vehicles in a pageable, sortable grid, with the member id
 * taken from the "mid" cookie. BindMyGarage loads the rows through clsAdTitle and sorts them by
 * the column and direction kept in the hidden fields hdnSort and hdnSortOrder. Those fields carry
 * the sort across postbacks. Each sort handler first flips the direction, then rebinds. Row
 * handlers delete vehicles and set each vehicle's community flag, and every rebind keeps the
 * current page index and sort.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Classic
{
	public class dealers_my_garage : Page 
	{
		/// <summary>
		/// Hidden inputs hold the current sort column and its direction (ASC or DESC), so the last
		/// sort is reapplied after a delete, a page change or a community update.
		/// </summary>
		protected HtmlInputHidden hdnSort;
		protected HtmlInputHidden hdnSortOrder;
		protected DataGrid dgMyGarage;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.LinkButton lnkYear;
		protected System.Web.UI.WebControls.LinkButton lnkMake;
		protected System.Web.UI.WebControls.LinkButton lnkModel;
		protected System.Web.UI.WebControls.LinkButton lnkPrice;
		protected System.Web.UI.WebControls.LinkButton lnkLocation;
		protected System.Web.UI.WebControls.LinkButton lnkDate;
		protected DataGrid dgMyGarage1;
		protected System.Web.UI.WebControls.LinkButton lbnUpdateCommunity;

		#region Private Method(s)
		/// <summary>
		/// This method fetches and binds My Garage data.
		/// </summary>
		private void BindMyGarage(string strSort)
		{
			clsAdTitle objAdTitle = new clsAdTitle();
			objAdTitle.IntMemberId = Convert.ToInt32(Request.Cookies["mid"].Value);
			DataView dvMyGarage=objAdTitle.GetMyGarage().Tables[0].DefaultView;
			
			dgMyGarage.DataSource=dvMyGarage;
			hdnSort.Value=strSort;
			// An empty column falls back to "intMemberId ASC". Otherwise the sort is the column
			// plus the direction, for example "mPrice DESC".
			if(strSort!="")
			{
				hdnSort.Value=strSort;
				dvMyGarage.Sort= hdnSort.Value + " " + hdnSortOrder.Value ;
			}
			else
				dvMyGarage.Sort="intMemberId ASC";

			// The sort is set on the view before DataBind, so the grid renders rows already
			// ordered. The connection is closed only after binding.
			dgMyGarage.DataBind();
			objAdTitle.dbclose();
			objAdTitle = null;
		}


		#endregion

		#region Public Method(s)
		/// <summary>
		/// Takes the ad id from the first cell of the row that holds the clicked checkbox, and
		/// stores 1 if the box is checked or 0 if not.
		/// </summary>
		public void Check_Clicked(Object sender, EventArgs e) 
		{
			CheckBox cb = (CheckBox) sender;
			DataGridItem dgi = (DataGridItem) cb.NamingContainer;

			clsAdTitle objAdTitle = new clsAdTitle();
			int returnValue=1;
			objAdTitle.IntAdTitle=Convert.ToInt32(dgi.Cells[0].Text);
			objAdTitle.IntMemberId=int.Parse(Request.Cookies["mid"].Value) ;
			objAdTitle.IntCommunity=cb.Checked==true?1:0;
			returnValue=objAdTitle.DisplayCommunity();
			objAdTitle.dbclose();
			objAdTitle = null;
			
			lblMessage.Visible=true;
			// A return value of 0 counts as success; any other result hides the message.
			if( returnValue==0 && cb.Checked==true) 
				lblMessage.Text="Selected Vehicles will display in community";
			else if(returnValue==0 && cb.Checked==false)
				lblMessage.Text="Unselected Vehicle will not display in community";
			else
				lblMessage.Visible=false;
		}
		#endregion

		#region Event Handler(s)

		private void dgMyGarage_ItemCommand(object source, DataGridCommandEventArgs e)
		{
			if(e.CommandName=="Delete")
			{
				clsAdTitle objAdTitle = new clsAdTitle();
				objAdTitle.IntAdTitle= int.Parse(e.CommandArgument.ToString());
				objAdTitle.IntMemberId=System.Convert.ToInt32(Request.Cookies["mid"].Value);

				int returnValue=objAdTitle.GarageDelete();
				objAdTitle.dbclose();
				objAdTitle = null;
				// Steps back one page after every delete, even when rows remain on the page, so
				// removing the last row of the last page cannot leave an index past the end.
				dgMyGarage.CurrentPageIndex=dgMyGarage.CurrentPageIndex>0?dgMyGarage.CurrentPageIndex-1:0;
				BindMyGarage(hdnSort.Value);
				lblMessage.Visible=true;
				if(returnValue==0) 
					lblMessage.Text="Vehicle is removed  ";
			}
		}

		private void dgMyGarage_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			// Only data rows have the delete, checkbox and price controls; header and footer rows
			// are skipped.
			if(e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
			{
				LinkButton lb = new LinkButton();
				lb = (LinkButton)e.Item.FindControl("lbnDelete");
				lb.Attributes.Add("onclick", "javascript: return confirm('Are you sure? You want to delete.')");

				CheckBox chkCommunity = new CheckBox();
				chkCommunity = (CheckBox) e.Item.FindControl("chkCommunity");
				// Cell 1 holds the community flag as text, and only "1" ticks the box.
				if(e.Item.Cells[1].Text == "1")
					chkCommunity.Checked =true;
				else
					chkCommunity.Checked =false;
		
				if (e.Item.Cells[2].Text.Trim() == "3" || e.Item.Cells[2].Text.Trim() == "4")
				{
					Label lblPrice = new Label();
					lblPrice = (Label) e.Item.FindControl("lblPrice");
					lblPrice.Text = "<b>Wanted!</b>";
				}
				// This check runs after the "Wanted!" one, so a row matching both shows CALL.
				if (e.Item.Cells[3].Text.Trim() == "-1.00")
				{
					Label lblPrice = new Label();
					lblPrice = (Label) e.Item.FindControl("lblPrice");
					lblPrice.Text = "<b>CALL</b>";
				}
			}
		}

		private void dgMyGarage_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			if (e.NewPageIndex >= 0 && e.NewPageIndex <= dgMyGarage.PageCount) 
			{
				dgMyGarage.CurrentPageIndex = e.NewPageIndex;
				BindMyGarage(hdnSort.Value);
			}
		}

		/// <summary>
		/// One shared toggle for all columns: "" becomes ASC, ASC becomes DESC, anything else
		/// becomes ASC. Sorting by Year and then by Make therefore flips the direction as well.
		/// </summary>
		private void getSortOrder() 
		{
			
			if(hdnSortOrder.Value=="")
				hdnSortOrder.Value="ASC";
			else if(hdnSortOrder.Value=="ASC") 
				hdnSortOrder.Value="DESC";
			else
				hdnSortOrder.Value="ASC";
		}


		#endregion
		
		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			// Handlers are wired before base.OnInit, so they are attached before Load and postback
			// events fire.
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			
			dgMyGarage.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgMyGarage_ItemCommand);
			dgMyGarage.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgMyGarage_PageIndexChanged);
			dgMyGarage.ItemDataBound+=new DataGridItemEventHandler(dgMyGarage_ItemDataBound);
			lbnUpdateCommunity.Click += new System.EventHandler(this.lbnUpdateCommunity_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Plan type "5" is redirected to the trial page before any data is bound.
			if(Request.Cookies ["mid"]!=null && Request.Cookies["mid"].Value.Length>0 && Request.Cookies ["intPlanType"]!=null && Request.Cookies["intPlanType"].Value=="5")
				Response.Redirect("thankyou.aspx?type=trial");
			// Binds only on the first request; on postbacks the handlers rebind after they act.
			if(!Page.IsPostBack && Request.Cookies["mid"]!=null && Request.Cookies["mid"].Value.Length>0)
				BindMyGarage("");
		}

		/// <summary>
		/// Each Sort_ handler passes a column name of the data view to BindMyGarage after flipping
		/// the direction.
		/// </summary>
		public void Sort_Date(Object sender, EventArgs e) 
		{
			getSortOrder();
			BindMyGarage("dtDate");
		}


		public void Sort_Location(Object sender, EventArgs e) 
		{
			getSortOrder();
			BindMyGarage("vcState");
		}


		public void Sort_Make(Object sender, EventArgs e) 
		{
			getSortOrder();
			BindMyGarage("vcMake2");
		}


		public void Sort_Model(Object sender, EventArgs e) 
		{
			getSortOrder();
			BindMyGarage("vcModel2");
		}


		public void Sort_Price(Object sender, EventArgs e) 
		{
			getSortOrder();
			BindMyGarage("mPrice");
		}


		public void Sort_Year(Object sender, EventArgs e) 
		{
			getSortOrder();
			BindMyGarage("vcYear");
		}

		private void lbnUpdateCommunity_Click(object sender, EventArgs e)
		{
			clsAdTitle objAdTitle = new clsAdTitle();
			int returnValue=1;
			// Covers only the rows on the current grid page, and reuses one clsAdTitle for every
			// row.
			foreach(DataGridItem dgi in dgMyGarage.Items)
			{
				CheckBox cb = new CheckBox();
				objAdTitle.IntAdTitle=Convert.ToInt32(dgi.Cells[0].Text);
				objAdTitle.IntMemberId=int.Parse(Request.Cookies["mid"].Value) ;
				cb = (CheckBox) dgi.FindControl("chkCommunity");
				objAdTitle.IntCommunity=cb.Checked==true?1:0;
				returnValue=objAdTitle.DisplayCommunity();
				objAdTitle.dbclose();
			}
			objAdTitle = null;
			BindMyGarage(hdnSort.Value);
			lblMessage.Visible=true;
			// returnValue holds only the last row's result, so the message reflects that row
			// alone.
			if( returnValue==0) 
				lblMessage.Text="Selected Vehicles will display in community";
			else
				lblMessage.Text="Please select atleast one or more vehicles to display in community";

		
		}
	}
}
