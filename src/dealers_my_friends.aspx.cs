/*
 * Shows the signed-in member's friends in a paged, sortable DataGrid and removes friends either
 * one at a time from a row command or in bulk from checked rows. The member id comes from the
 * "mid" cookie, and each bind loads the list through clsMember before closing its connection. The
 * hidden field hdnSort keeps the sort column across postbacks and hdnSortOrder keeps the
 * direction. Every delete path removes the friends first and then rebinds with the stored column.
 * Trial members (intPlanType "5") are redirected before anything binds.
 */
namespace Classic {
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.OleDb;

	/// <summary>
	///		Summary description for dealers_my_friends.
	/// </summary>
	public class dealers_my_friends : System.Web.UI.Page {
		protected System.Web.UI.WebControls.DataGrid dgFriends;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdnSort;
		protected System.Web.UI.WebControls.LinkButton lnkName;
		protected System.Web.UI.WebControls.LinkButton lnkLocation;
		protected System.Web.UI.WebControls.LinkButton lnkMembership;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdnSortOrder;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.ImageButton ibtnDelFrd;

		private void Page_Load(object sender, System.EventArgs e) {
			if(Page.Request.Cookies["mid"] != null && Page.Request.Cookies["mid"].Value.Length > 0 && Page.Request.Cookies["intPlanType"] != null && Page.Request.Cookies["intPlanType"].Value=="5") {				
				Response.Redirect("thankyou.aspx?type=trial");
			}

			// Binding only on the first request lets postbacks keep the grid's paging and sort
			// state; the event handlers rebind afterwards.
			if(!Page.IsPostBack) {
				BindMyFriends("");
			}
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e) {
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
		private void InitializeComponent() {
			this.dgFriends.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgFriends_ItemCreated);
			this.dgFriends.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgFriends_ItemCommand);
			this.dgFriends.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgFriends_PageIndexChanged);
			this.dgFriends.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgFriends_ItemDataBound);
			this.ibtnDelFrd.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnDelFrd_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	
		/// <summary>
		/// CommandArgument carries the friend's id, while the member's own id comes from the "mid"
		/// cookie.
		/// </summary>
		private void dgFriends_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e) {
			if(e.CommandName == "cmdDelete") {
				clsMember mitem = new clsMember();
				mitem.IntMyid = Convert.ToInt32(Request.Cookies["mid"].Value);
				mitem.IntFriendid = Convert.ToInt32(e.CommandArgument);
				int iRet = mitem.FriendDelete();

				mitem.dbclose();
				mitem = null;
				// Steps back one page after the delete, for example index 2 becomes 1, while index
				// 0 stays at 0.
				dgFriends.CurrentPageIndex = dgFriends.CurrentPageIndex > 0 ? (dgFriends.CurrentPageIndex - 1) : 0;
                BindMyFriends(hdnSort.Value);
				
				lblMessage.Visible = true;
				if(iRet == 0)
					lblMessage.Text = "Selected friends are removed  ";
			}
		}

		private void dgFriends_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e) {
			if(e.NewPageIndex >= 0 && e.NewPageIndex <= dgFriends.PageCount) {
				dgFriends.CurrentPageIndex = e.NewPageIndex;
				BindMyFriends(hdnSort.Value);
			}
		}

		/// <summary>
		/// Requires the "mid" cookie. An empty strSort falls back to username ascending; otherwise
		/// it pairs the column with the stored direction, for example "vcState DESC".
		/// </summary>
		private void BindMyFriends(string strSort) {
			clsMember mitem = new clsMember();
			mitem.IntMemberId = Convert.ToInt32(Request.Cookies["mid"].Value);

			DataView dvFriendsView = mitem.GetMembersFriendsList().Tables[0].DefaultView;

			dgFriends.DataSource = dvFriendsView;
			this.hdnSort.Value = strSort;

			if(strSort != "") {
				hdnSort.Value = strSort;
				dvFriendsView.Sort = hdnSort.Value + " " + hdnSortOrder.Value;
			}
			else 
				dvFriendsView.Sort = "vcUsername ASC";

			dgFriends.DataBind();

			mitem.dbclose();
			mitem = null;


			// The pager is hidden only when the bound data fits on exactly one page.
			if(dgFriends.PageCount == 1)
				dgFriends.PagerStyle.Visible = false;
		}

		public void Sort_Name(Object sender, EventArgs e) {
			getSortOrder();
			BindMyFriends("vcUsername");
		}

		/// <summary>
		/// Toggles the direction: an empty value becomes ASC, ASC becomes DESC, and anything else
		/// becomes ASC. The direction is shared by all columns, so switching columns also flips the
		/// order.
		/// </summary>
		private void getSortOrder() {
			if(hdnSortOrder.Value == "")
				hdnSortOrder.Value = "ASC";
			else if(hdnSortOrder.Value == "ASC")
				hdnSortOrder.Value = "DESC";
			else 
				hdnSortOrder.Value = "ASC";
		}

		public void Sort_Location(Object sender, EventArgs e) {
			getSortOrder();
			BindMyFriends("vcState");
		}

		public void Sort_Membership(Object sender, EventArgs e) {
			getSortOrder();
			BindMyFriends("vcClub");		
		}



		private void dgFriends_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e) {
		}

		private void dgFriends_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e) {
			// If the user cancels the confirm prompt, it returns false and the delete postback
			// does not happen.
			LinkButton btnDelete = (LinkButton) e.Item.FindControl("lbnDelete");
			
			if(btnDelete != null)
				btnDelete.Attributes["onclick"] = "javascript:return confirm('Are you sure you want to Delete?')";
		}

		private void ibtnDelFrd_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
			clsMember mitem = new clsMember();
			CheckBox CkSelect;
			// Starting at 1 means that when nothing is checked, the "select at least one" message
			// is shown; otherwise only the last delete's result decides the message.
			int iRet = 1;
		
			foreach(DataGridItem dgItem in dgFriends.Items) {
				CkSelect = new CheckBox();
				CkSelect = (CheckBox) dgItem.FindControl("chkDelFrd");

				if(CkSelect.Checked) {
					mitem.IntMyid = Convert.ToInt32(Request.Cookies["mid"].Value);
					// The first cell's text is read as the friend id.
					mitem.IntFriendid = Convert.ToInt32(dgItem.Cells[0].Text);
					iRet = mitem.FriendDelete();
					mitem.dbclose();
				}
			}
			mitem = null;
			
			dgFriends.CurrentPageIndex = dgFriends.CurrentPageIndex > 0 ? (dgFriends.CurrentPageIndex - 1) : 0;
			BindMyFriends(hdnSort.Value);
				
			lblMessage.Visible = true;
			if(iRet == 0)
				lblMessage.Text = "Selected friends are removed  ";
			else
				lblMessage.Text = "Please select atleast one or more Friends";
		}
	}
}
