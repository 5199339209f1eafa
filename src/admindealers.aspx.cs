/*
 * Lists dealer accounts in a paged, sortable DataGrid where administrators can delete a dealer,
 * toggle its status or run a keyword search. The grid is filled either by BindMembers, which loads
 * every dealer, or by AdminMemberSearch, which loads keyword matches. ViewState["search"] records
 * which of the two ran last, so paging and row commands rebind in the same mode. Row buttons are
 * set up in dgMembers_ItemDataBound from cells 1 and 6, and the Active command reads the same cell
 * 1.
 */
using System;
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
	/// Summary description for admindealers.
	/// </summary>
	public partial class admindealers : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.DataGrid dgMembers;
		protected System.Web.UI.WebControls.TextBox txtKeyWord;
		protected System.Web.UI.WebControls.ImageButton ibtnGo;
		private DataView dv;
		
		//Page Load event handler
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				// A first request always starts in the all-dealers mode, so paging and commands
				// use BindMembers until a search is run.
				ViewState["search"] = null ;
				lblMessage.Text = "" ;
				// The status code comes from the page that redirected here; a missing or unknown
				// code leaves the message empty.
				if(Request.QueryString["status"] != null)
				{
					if(Request.QueryString["status"] == "sma")
						lblMessage.Text = "Dealer added Successfully";
					if(Request.QueryString["status"] == "smu")
						lblMessage.Text = "Dealer Profile updated Successfully";
					if(Request.QueryString["status"] == "smg")
						lblMessage.Text = "Dealer Profile upgraded Successfully";
				}
				BindMembers("");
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
			this.ibtnGo.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
			this.dgMembers.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgMembers_ItemCommand);
			this.dgMembers.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgMembers_PageIndexChanged);
			this.dgMembers.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgMembers_SortCommand);
			this.dgMembers.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgMembers_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		// To Bind DataGrid
		private void BindMembers(string SortExpression) 
		{
			clsMember objListMembers=new clsMember();
			objListMembers.CUserType = "dealer";
			dv=objListMembers.GetAllMembers().Tables[0].DefaultView;
			dv.Sort=SortExpression;
			dgMembers.DataSource=dv;
			dgMembers.DataBind();
			// Items holds only the rows of the current page, so this count is zero when the query
			// returned no dealers.
			if(dgMembers.Items.Count == 0)
				lblMessage.Text = "There are no Dealers";
			objListMembers.dbclose();
			objListMembers = null ;
		}
		
		//dgMemebers item command event Handler
		private void dgMembers_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			//Delete the selected member
			if(e.CommandName == "Delete")
			{
				clsMember objMemberDisable=new clsMember();
				objMemberDisable.IntMemberId = int.Parse(e.CommandArgument.ToString());
				// Status 3 is sent through MemberDelete to delete the dealer; a return value of 0
				// is treated as success.
				objMemberDisable.IntStatus = 3 ;
				int retVal = objMemberDisable.MemberDelete();
				objMemberDisable.dbclose();
				objMemberDisable = null ;
				// After a delete the grid always steps back one page, e.g. from index 2 to 1, and
				// stays at 0 on the first page.
				dgMembers.CurrentPageIndex = dgMembers.CurrentPageIndex > 0 ? dgMembers.CurrentPageIndex - 1 : 0;
				lblMessage.Visible = true;
				if(retVal== 0)
					lblMessage.Text="Dealer deleted successfully  " ;
				else
					lblMessage.Text="Failed to delete Dealer";
			}
			//	Enable /Disable the Member
			if(e.CommandName == "Active")
			{
				clsMember objMemberActive=new clsMember();
				objMemberActive.IntMemberId = int.Parse(e.CommandArgument.ToString());
				// Cell 1 holds the row's current status: a row showing 2 is set to 1 and any other
				// value is set to 2, so repeated clicks flip between the two.
				if(e.Item.Cells[1].Text == "2")
					objMemberActive.IntStatus = 1;
				else
					objMemberActive.IntStatus = 2;
				int retVal = objMemberActive.MemberDelete();
				objMemberActive.dbclose();
				objMemberActive = null ;
				if(retVal == 0)
					lblMessage.Text = "Dealer status has been changed successfully" ;
				else
					lblMessage.Text = "Failed to change the status of the Dealer";
			}
			// Rebinding in the mode recorded in ViewState keeps a search result on screen after a
			// command instead of reverting to the full list.
			if(ViewState["search"] != null)
				AdminMemberSearch();
			else
				BindMembers("");
		}
		//Change the DataGrid Page Index and bind the DataGrid
		private void dgMembers_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgMembers.CurrentPageIndex = e.NewPageIndex;
			if(ViewState["search"] != null)
				AdminMemberSearch();
			else
				BindMembers("");
		}
		
		//Dgmembers Sortcommand event Handler
		private void dgMembers_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			BindMembers(e.SortExpression);
		}
		// PAGE DATABOUND TO DELETE CONFIRM
		private void dgMembers_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
			
            // Only data rows carry the delete, status and upgrade controls; header, footer and
            // pager rows are skipped.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				ImageButton ibtnDelete = (ImageButton)e.Item.FindControl("ibtnDelete");
				// If the browser confirm is cancelled, the script returns false and the click does
				// not post back, so no Delete command reaches dgMembers_ItemCommand.
				ibtnDelete.Attributes["onclick"] = "javascript:return confirm('Are you sure you want to Delete this Dealer?')";

				ImageButton ibtnActive= (ImageButton)e.Item.FindControl("ibtnActive");
				// The icon uses the same test on cell 1 as the Active command, so the two must
				// change together.
				if(e.Item.Cells[1].Text == "2")
				{
					ibtnActive.ImageUrl="../images/admin/active.gif" ;
					ibtnActive.ToolTip = "Active" ;
				}
				else
				{
					ibtnActive.ImageUrl="../images/admin/inactive.gif" ;
					ibtnActive.ToolTip = "Inactive" ;
				}
				HyperLink lnkUpgrade=(HyperLink)e.Item.FindControl("lnkUpgrade");
				// The upgrade link is shown only when cell 6 reads exactly 5.
				if(e.Item.Cells[6].Text == "5")
					lnkUpgrade.Visible = true;
				else
					lnkUpgrade.Visible = false;
			}
        }
		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			lblMessage.Text = "" ;
			dgMembers.CurrentPageIndex = 0 ;
			AdminMemberSearch();
		}
		//Function to search Members
		private void AdminMemberSearch()
		{
			ViewState["search"] = "search";
			clsAdmin objSearchMembers=new clsAdmin();
			// An empty keyword is not passed on, leaving VcKeyWord at whatever value clsAdmin
			// starts with.
			if(txtKeyWord.Text != ""){
				objSearchMembers.VcKeyWord=txtKeyWord.Text ;
			}
			objSearchMembers.VcUserType = "dealer";
			dv=objSearchMembers.AdminMembersSearch().Tables[0].DefaultView;
			dgMembers.DataSource=dv;
			dgMembers.DataBind();
			if(dgMembers.Items.Count == 0)
				lblMessage.Text = "There are no Members";
			objSearchMembers.dbclose();
			objSearchMembers = null ;
		}
	}
}
