/*
 * Shows the friends of the member whose id comes from the "mid" cookie in a paged, sortable
 * DataGrid and lets that member remove friends one row at a time or by checkbox. Every path ends
 * in BindMyFriends, which reloads the list through clsMember, applies the sort kept in two hidden
 * inputs so it lasts across postbacks, and binds the grid. Sort handlers flip the direction with
 * getSortOrder before rebinding, and delete handlers move back one page before rebinding.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Classic
{
	/// <summary>
	/// Summary description for members_my_friends.
	/// </summary>
	public class members_my_friends : System.Web.UI.Page
	{
        protected System.Web.UI.WebControls.DataGrid dgFriends;
        protected System.Web.UI.WebControls.Label lblMessage;
        protected System.Web.UI.WebControls.LinkButton lnkName;
        protected System.Web.UI.WebControls.LinkButton lnkLocation;
        protected System.Web.UI.WebControls.LinkButton lnkMembership;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdnSort;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdnSortOrder;
        /// <summary>
        /// An empty strSort leaves hdnSort alone and sorts by vcUsername ascending. Otherwise the
        /// column is stored in hdnSort and joined with hdnSortOrder, e.g. "vcState" and "DESC" give
        /// "vcState DESC".
        /// </summary>
        private void BindMyFriends(string strSort)
        {
            clsMember objData = new clsMember();
            // The cookie must exist here because its Value is read directly.
            objData.IntMemberId = Convert.ToInt32(Request.Cookies["mid"].Value);
            DataView myDataView = (objData.GetMembersFriendsList().Tables[0]).DefaultView;
            dgFriends.DataSource = myDataView;

            if (strSort != "")
            {
                hdnSort.Value = strSort;
                myDataView.Sort = hdnSort.Value + " " + hdnSortOrder.Value;
            }
            else
                myDataView.Sort = "vcUsername ASC";
            
            dgFriends.DataBind();
            objData.dbclose();
            objData = null;
            // When every friend fits on one page, the pager is hidden.
            if (dgFriends.PageCount == 1)
                dgFriends.PagerStyle.Visible = false;
        }

        /// <summary>
        /// Handles the per-row cmdDelete command, whose CommandArgument holds the friend id. result
        /// starts at 1, so the success text is set only when FriendDelete returns 0. The label is
        /// made visible either way.
        /// </summary>
        private void dgFriends_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            if (e.CommandName == "cmdDelete")
            {
                clsMember objMyAds = new clsMember();
                objMyAds.IntMyid = Convert.ToInt32(Request.Cookies["mid"].Value);
                objMyAds.IntFriendid = Convert.ToInt32(e.CommandArgument);
                int result = 1;
                result = objMyAds.FriendDelete();

                objMyAds.dbclose();
                objMyAds = null;

				// Steps back one page, e.g. from index 2 to 1, and stays at 0 on the first page.
				// This keeps the grid off a page that may have emptied.
				dgFriends.CurrentPageIndex = ((dgFriends.CurrentPageIndex) > 0 ? (dgFriends.CurrentPageIndex - 1) : 0);

                BindMyFriends(hdnSort.Value);
                lblMessage.Visible = true;
                if (result == 0)
                    lblMessage.Text = "Selected friends are removed  ";
            }
        }

        private void dgFriends_ItemDataBound(Object sender, DataGridItemEventArgs e)
        {
            // Header and pager rows lack this control, hence the null check. On data rows, the
            // browser confirm cancels the postback unless the user accepts.
            LinkButton delLinkButton = (LinkButton)e.Item.FindControl("chkDelFrd");
            if (delLinkButton != null)
                delLinkButton.Attributes["onclick"] = "javascript:return confirm('Are you sure you want to Delete?')";

        }
		private void dgFriends_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// Accepts indexes from 0 through PageCount inclusive.
			if((e.NewPageIndex >= 0) && (e.NewPageIndex <= dgFriends.PageCount))
			{
				dgFriends.CurrentPageIndex = e.NewPageIndex;
				BindMyFriends(hdnSort.Value);
			}
		}
        /// <summary>
        /// Empty becomes ASC, ASC becomes DESC, and anything else becomes ASC. The direction is
        /// shared by all columns, so switching columns still flips it.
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

        /// <summary>
        /// Walks only the rows on the current page and reads each friend id from the first cell's
        /// text. result keeps the outcome of the last checked row, and it stays 1 when nothing is
        /// checked, which shows the prompt to select friends.
        /// </summary>
        private void ibtnDelFrd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            clsMember objMyAds = new clsMember();
            int result = 1;

            foreach (DataGridItem myItem in dgFriends.Items)
            {
                CheckBox chkDel = new CheckBox();
                chkDel = (CheckBox)myItem.FindControl("chkDelFrd");

                if (chkDel.Checked == true)
                {
                    objMyAds.IntMyid = Convert.ToInt32(Request.Cookies["mid"].Value);
                    objMyAds.IntFriendid = Convert.ToInt32(myItem.Cells[0].Text);
                    result = objMyAds.FriendDelete();
                    objMyAds.dbclose();

                }
            }

            objMyAds = null;

            dgFriends.CurrentPageIndex = ((dgFriends.CurrentPageIndex) > 0 ? (dgFriends.CurrentPageIndex - 1) : 0);

            BindMyFriends(hdnSort.Value);
            lblMessage.Visible = true;
            if (result == 0)
                lblMessage.Text = "Selected friends are removed from the list";
            else
                lblMessage.Text = "Please select atleast one or more Friends";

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
            dgFriends.ItemCommand += new DataGridCommandEventHandler(dgFriends_ItemCommand);
            dgFriends.PageIndexChanged += new DataGridPageChangedEventHandler(dgFriends_PageIndexChanged);
            dgFriends.ItemDataBound += new DataGridItemEventHandler(dgFriends_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load); 
		}
		#endregion

        /// <summary>
        /// Each sort handler toggles the direction first and then rebinds by its own column name.
        /// </summary>
        public void Sort_Name(Object sender, EventArgs e)
        {
            getSortOrder();
            BindMyFriends("vcUsername");
        }
        public void Sort_Location(Object sender, EventArgs e)
        {
            getSortOrder();
            BindMyFriends("vcState");
        }
        public void Sort_Membership(Object sender, EventArgs e)
        {
            getSortOrder();
            BindMyFriends("vcClub");
        }

        /// <summary>
        /// Without the cookie, nothing is bound. On postbacks, rebinding is left to the event
        /// handlers.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (Request.Cookies["mid"] == null)
                return;
            if (!IsPostBack)
                BindMyFriends("");
        }


	}
}
