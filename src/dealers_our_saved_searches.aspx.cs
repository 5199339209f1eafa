/*
 * Shows the saved searches of the member whose id is in the "mid" cookie in a paged DataGrid, and
 * lets that member switch email alerts on or off, delete a search, or edit or view it. Each action
 * creates a new clsAdTitle, calls dbclose on it, and then rebinds the grid through
 * BindSavedSearches so the page shows the stored state. While a row binds, a colon-separated
 * criteria string is split into year, make, model and price labels. The shared result field
 * carries the return code of the last data call to the message label, where 0 counts as success.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace Classic
{
	/// <summary>
	/// Summary description for our_saved_searches.
	/// </summary>
	public class dealers_our_saved_searches : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgSavedSearch ;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.LinkButton lnbAlertOn;
		/// <summary>
		/// If no "mid" cookie exists, the method returns without binding, so the grid stays empty.
		/// </summary>
		private void BindSavedSearches()
		{
			if(Request.Cookies["mid"] == null)
				return;
			clsAdTitle objClsAdTitle = new clsAdTitle();
			objClsAdTitle.IntMemberId = Convert.ToInt32(Request.Cookies["mid"].Value);
			
			dgSavedSearch.DataSource = objClsAdTitle.GetSavedSearches();
			dgSavedSearch.DataBind();

			// The pager is hidden when every row fits on one page.
			if(dgSavedSearch.PageCount == 1) 
				dgSavedSearch.PagerStyle.Visible =false;

			objClsAdTitle.dbclose();
			objClsAdTitle = null;

		}
		public void Check_Clicked(Object sender,System.EventArgs e) 
		{
			CheckBox chk = (CheckBox) sender;
			DataGridItem dg = (DataGridItem)chk.NamingContainer;

			clsAdTitle objalert= new clsAdTitle();
			int result = 1;
			// The first cell of the row is read as the saved search id, and a cell that is not
			// numeric makes Convert.ToInt32 throw.
			objalert.IntSavedSearch = System.Convert.ToInt32(dg.Cells[0].Text);
			result =objalert.SearchAlert();
			
			
			if(chk.Checked == true)
			{
				objalert.BAlert=true;
				result =objalert.SearchAlert();
				objalert.dbclose();
			}
			else
			{
				objalert.BAlert=false;
				result =objalert.SearchAlert();
				objalert.dbclose();
			}

			objalert.dbclose();
			objalert=null;

			// The grid is rebound before the message is set, so every checkbox shows the alert
			// flag as it is now stored.
			BindSavedSearches();
			
			
			lblMessage.Visible = true; 
			// The label shows text only when the last SearchAlert call returned 0. Any other code
			// hides it.
			if(result == 0 && chk.Checked) 

				lblMessage.Text="Email Alerts will send for selected search"; 
			else if(result == 0 && chk.Checked == false) 

				lblMessage.Text="Email Alerts will not send for unselected search"; 
			else 

				lblMessage.Visible=false;

						
						

		}

		private void dgSavedSearch_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{

			if(e.CommandName == "Delete") 
			{
				//Delete selected Search
				clsAdTitle objClsAdTitle = new clsAdTitle();
				objClsAdTitle.IntSavedSearch = Int32.Parse(e.CommandArgument.ToString());
				// Status 3 is sent with the delete request.
				objClsAdTitle.IntStatus= 3;
				result = objClsAdTitle.SearchDelete();
				objClsAdTitle.dbclose();
				objClsAdTitle = null;
				// After a delete the grid moves back one page, for example from index 2 to 1, and
				// stays at 0 when it is already on the first page.
				dgSavedSearch.CurrentPageIndex= (dgSavedSearch.CurrentPageIndex>0)?(dgSavedSearch.CurrentPageIndex-1):0;
	
				BindSavedSearches();
				lblMessage.Visible =true;
				if(result == 0)
					lblMessage.Text="Selected search is removed  ";

			}
	
			// The type of a search is read from cell 3. A value of "1" goes to
			// advanced_search.aspx and "2" goes to parts.aspx, with the command argument passed as
			// sid. Any other value does nothing.
			if(e.CommandName == "Edit") 
			{
				//Edit Search
				if(e.Item.Cells[3].Text=="1")
					Response.Redirect("advanced_search.aspx?sid=" +System.Convert.ToInt32(e.CommandArgument.ToString()));

				if(e.Item.Cells[3].Text=="2")
					Response.Redirect("parts.aspx?sid=" +System.Convert.ToInt32(e.CommandArgument.ToString()));

			}
			
			// This uses the same type rule as Edit but goes to the result pages.
			if(e.CommandName == "Details") 
			{
				//Search Details
				if(e.Item.Cells[3].Text=="1")
					Response.Redirect("search_results.aspx?sid=" +System.Convert.ToInt32(e.CommandArgument.ToString()));

				if(e.Item.Cells[3].Text=="2")
					Response.Redirect("parts_search_results.aspx?sid=" +System.Convert.ToInt32(e.CommandArgument.ToString()));
				
					

			}
			
		}

		private void dgSavedSearch_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			
			// Only data rows get this handling. Header, footer and pager rows are skipped.
			if(e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
			{
				LinkButton lnkDelete=new LinkButton();
				lnkDelete = (LinkButton)e.Item.FindControl("lbnDelete");
				lnkDelete.Attributes.Add("onclick","javascript:return confirm('Are you sure? You want to delete.')");

				CheckBox chkAlert=new CheckBox();
				chkAlert = (CheckBox)e.Item.FindControl("chkAlert");
				
				// Cell 1 holds the alert flag as text. Exactly "False" clears the box, and any
				// other text checks it.
				if(e.Item.Cells[1].Text=="False")
					chkAlert.Checked=false;
				else
					chkAlert.Checked=true;
				
				
	
				string[] split;
				string[] split2;
				string[] split3;
				string[] split4;
				string[] split5;

				Label lbl= new Label();
				Label lbl1= new Label();
				Label lbl2= new Label();
				// For example, "x:1990,2000:'Ford','GM':F150:1000,5000" gives the year "1990 -
				// 2000", the make "Ford, GM", the model "F150" and the price "$ 1000 - $ 5000".
				// The first segment is ignored.
				string critquotesparam=e.Item.Cells[2].Text;
				// Any failure, such as fewer than five segments or a year or price part with no
				// comma, is caught silently. The labels keep whatever was set before the failure.
				try
					{
					split = critquotesparam.Split(':');
					string rt2=split[1].ToString();
					split2 = rt2.Split(',');

					lbl = (Label)e.Item.FindControl("lblYear");
					
					if (split2[0].ToString().Length>0)
					lbl.Text=split2[0].ToString();

					if (split2[1].ToString().Length>0)
					lbl.Text= lbl.Text + " - " + split2[1].ToString();
					
					string rt3=split[2].ToString();
					split3 = rt3.Split(',');

					lbl1 = (Label)e.Item.FindControl("lblMake");
					rt3=rt3.Replace( "'","");
					lbl1.Text= rt3.Replace(",",", ");
					if(rt3.Trim()=="")
						lbl1.Text= "ALL";

					string rt4=split[3].ToString();
					split4 = rt4.Split(',');
					
					
					lbl1 = (Label)e.Item.FindControl("lblModel");
					rt4=rt4.Replace( "'","");
					lbl1.Text= rt4.Replace(",",", ");
					if(rt4.Trim()=="")
						lbl1.Text= "ALL";



					string rt5=split[4].ToString();
					split5 = rt5.Split(',');
					
					lbl2 = (Label)e.Item.FindControl("lblPrice");
					if (split5[0].ToString().Length>0)
						lbl2.Text= "$ " + split5[0].ToString();
					if (split5[1].ToString().Length>0)
						lbl2.Text= lbl2.Text +" - $ "+  split5[1].ToString();

					// A price segment of just "," means no bounds, so "ALL" is shown.
					if(rt5.Trim()==",") 
						lbl2.Text= "ALL";

				}catch(Exception)
				{}

			}


		}

	    private void dgSavedSearch_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new page index is used only if it is between 0 and PageCount.
			if(e.NewPageIndex >= 0 && e.NewPageIndex <=dgSavedSearch.PageCount )
			{
				dgSavedSearch.CurrentPageIndex = e.NewPageIndex;
				BindSavedSearches();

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
			this.dgSavedSearch.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgSavedSearch_ItemCommand);
			this.dgSavedSearch.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgSavedSearch_PageIndexChanged);
			this.dgSavedSearch.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgSavedSearch_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

}
		#endregion
		/// <summary>
		/// This holds the return code from the most recent data call, and it starts at 1 so that no
		/// success message shows.
		/// </summary>
		protected int result =1; 
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				BindSavedSearches();
			
			}
		}

	}
}
