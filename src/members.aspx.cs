/*
 * Runs an admin page that lists users of type "member" in a paged, sortable DataGrid, with a
 * keyword search and per-row delete and status-toggle commands. A ViewState "search" flag is set
 * by AdminMemberSearch and cleared on first load. It decides whether each paging, sorting and
 * command postback rebinds the search results or the full list. Each bind creates a data object,
 * loads its first table's DataView into dv, binds the grid and then calls dbclose. Row commands
 * write their change before rebinding, so the grid shows the new state.
 */
namespace Classic
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for members.
	/// </summary>
	public class members : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgMembers;
		/// <summary>
		/// Holds the view from the latest bind, which the sort handler reorders after a search.
		/// </summary>
		private DataView dv;

		protected System.Web.UI.WebControls.ImageButton ibtnGo;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.TextBox txtKeyWord;
	
		#region search members
		private void	AdminMemberSearch()
		{
			// Once set, the flag persists across postbacks, so later paging and commands keep
			// using the search instead of the full list.
			ViewState["search"]="search";
			clsAdmin cAdmin=new clsAdmin();
		
			// An empty box leaves VcKeyWord unset, so the search is filtered only by user type.
			if(txtKeyWord.Text!="")
				cAdmin.VcKeyWord=txtKeyWord.Text;
			cAdmin.VcUserType="member";
			dv = cAdmin.AdminMembersSearch().Tables[0].DefaultView;
			dgMembers.DataSource = dv;
			dgMembers.DataBind();
			// Items holds only the rows of the current page, so the message shows whenever the
			// bound page is empty.
			if(dgMembers.Items.Count == 0)
				lblMessage.Text = "There are no Members";
			cAdmin.dbclose();
			cAdmin=null;

		
		}
		#endregion
		#region bind all members
		private void	BindMembers(string SortExpression)
		{
			clsMember cMember = new clsMember();
			cMember.CUserType="member";
			dv = cMember.GetAllMembers().Tables[0].DefaultView;
			// Paging and row commands pass an empty expression, which leaves the rows unsorted.
			dv.Sort=SortExpression;
			dgMembers.DataSource = dv;
			dgMembers.DataBind();
			if(dgMembers.Items.Count == 0)
				lblMessage.Text = "There are no Members";
			cMember.dbclose();
			cMember=null;
		
		}
		#endregion
		#region delete member
		private void dgMembers_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if(e.CommandName == "Delete")
			{
				clsMember cMember = new clsMember();
				// int.Parse throws if CommandArgument is not a whole number.
				cMember.IntMemberId = int.Parse(e.CommandArgument.ToString());
				cMember.IntStatus=3;
				int ret = cMember.MemberDelete();
				
				cMember.dbclose();
				cMember=null;
				// Steps back one page after every delete, whether or not the page emptied: page 2
				// becomes 1, and page 0 stays 0.
				dgMembers.CurrentPageIndex=dgMembers.CurrentPageIndex>0?dgMembers.CurrentPageIndex-1:0;
				lblMessage.Visible = true;
				// A return of 0 counts as success; any other value reports failure.
				if(ret==0)
					lblMessage.Text = "Member deleted successfully  ";
				else
					lblMessage.Text = "Failed to delete Member";

			}
			if(e.CommandName == "Active")
			{
				clsMember cMember = new clsMember();
				cMember.IntMemberId = int.Parse(e.CommandArgument.ToString());
				// Cell 1 holds the status. "2" becomes 1 and any other text becomes 2, the same
				// test ItemDataBound uses to pick the icon.
				if(e.Item.Cells[1].Text == "2")
					cMember.IntStatus=1;
				else
					cMember.IntStatus=2;
				int ret = cMember.MemberDelete();
				
				cMember.dbclose();
				cMember=null;
				if(ret==0)
					lblMessage.Text = "Member status has been changed successfully";
				else
					lblMessage.Text = "Failed to change the status of the Member";
			}
			if(ViewState["search"] != null)
				AdminMemberSearch();
			else
				BindMembers("");
		}
		#endregion
		#region dgMembers_ItemDataBound
		private void dgMembers_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				ImageButton ibtnDel = ((ImageButton)e.Item.FindControl("ibtnDelete"));
				// When the browser confirm returns false, the click is cancelled, so the Delete
				// command posts back only after the user agrees.
				ibtnDel.Attributes["onclick"] = "javascript:return confirm('Are you sure you want to Delete this Member?')";
				ImageButton ibtnLock = ((ImageButton)e.Item.FindControl("ibtnActive"));
				if(e.Item.Cells[1].Text == "2")
				{
					ibtnLock.ImageUrl="../images/admin/active.gif" ;
					ibtnLock.ToolTip="Active";
				}
				else
				{
					ibtnLock.ImageUrl="../images/admin/inactive.gif" ;
					ibtnLock.ToolTip="Inactive";
				}

			}

		}
		#endregion
		# region Datagrid Page Index Changed
	    private void dgMembers_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgMembers.CurrentPageIndex = e.NewPageIndex;
			if(ViewState["search"] != null)
				AdminMemberSearch();
			else
				BindMembers("");
		
		}
		#endregion

		#region sorting
		private void dgMembers_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Sorting rebinds the search results or the full member list according to the search flag.
			if(ViewState["search"] != null)
			{
				// The search runs first to refill dv, then the sort is applied and the grid bound
				// again. The expression is not stored, so a later page change drops it.
				AdminMemberSearch();
				dv.Sort=e.SortExpression;
				dgMembers.DataBind();
			}
			else
				BindMembers(e.SortExpression);
		}
		#endregion
		#region Go Button Click
		private void ibtnGo_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			lblMessage.Text="";
			// Starts new results on the first page, since the previous page index may exceed them.
			dgMembers.CurrentPageIndex=0;
			AdminMemberSearch();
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
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.ibtnGo.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnGo_Click);
			this.dgMembers.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgMembers_ItemCommand);
			this.dgMembers.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgMembers_PageIndexChanged);
			this.dgMembers.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgMembers_SortCommand);
			this.dgMembers.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgMembers_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region Page_Load
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if(!Page.IsPostBack)
			{	
				// Clears the flag on first load so the full list is shown until a search is run.
				ViewState["search"]=null;
		
				lblMessage.Text="";
				// Only "sma" and "smu" set a message; any other value leaves the label blank.
				if(Request.QueryString["status"]!=null)
				{
					if(Request.QueryString["status"]=="sma")
						lblMessage.Text="Member added Successfully";
					if(Request.QueryString["status"]=="smu")
						lblMessage.Text="Member Profile updated Successfully";
				}
						
				BindMembers("");
		}
		}
		#endregion


	}
}
