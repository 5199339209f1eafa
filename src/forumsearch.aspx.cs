namespace Classic
{
    using System;
    using System.ComponentModel;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    public class forumsearch : System.Web.UI.Page
    {
        /// <summary>
        /// The DropDownList ddlCategory control.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ddlCategory;

        /// <summary>
        /// The DropDownList ddlForum control.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ddlForum;

        /// <summary>
        /// The DataGrid dgSearchResults control.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid dgSearchResults;

        /// <summary>
        /// The ImageButton ibtnSearch control.
        /// </summary>
        protected System.Web.UI.WebControls.ImageButton ibtnSearch;

        /// <summary>
        /// The Label lblStatusMessage control.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblStatusMessage;

        /// <summary>
        /// The TextBox txtKeyword control.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtKeyword;

        /// <summary>
        /// The TextBox txtMember control.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtMember;

        /// <summary>
        ///	Binds a data source to the invoked server control and all its child controls.
        /// </summary>
        private void BindDataToddlCategory()
        {
            clsForum objForum = new clsForum();
            this.ddlCategory.DataSource = objForum.ForumCategoryList();
            this.ddlCategory.DataBind();
            // dbclose comes after DataBind, which reads the data source.
            objForum.dbclose();
            objForum = null;
            // Both "All" entries go in after binding so they stay at index 0; ddlForum holds only
            // "All" until a category is picked.
            this.ddlCategory.Items.Insert(0, new ListItem("All","0"));
            this.ddlForum.Items.Insert(0, new ListItem("All","0"));
        }

        /// <summary>
        ///	Binds a data source to the invoked server control and all its child controls.
        /// </summary>
        private void BindDataToddlForum()
        {
            // Clearing first keeps forums from an earlier category, and a second "All" entry, from
            // piling up.
            this.ddlForum.Items.Clear();
            // Index 0 is the "All" entry, so with no category chosen the forum list holds only
            // "All".
            if (this.ddlCategory.SelectedIndex> 0)
            {
                clsForum objForum = new clsForum();
                objForum.IntCatId=Convert.ToInt32(this.ddlCategory.SelectedValue);
                this.ddlForum.DataSource = objForum.SelectForumPostsList();
                this.ddlForum.DataBind();
                objForum.dbclose();
                objForum = null;
            }
            // Inserted after DataBind, which replaces the items, so "All" always sits at index 0
            // with value "0".
            this.ddlForum.Items.Insert(0, new ListItem("All","0"));
        }

        /// <summary>
        ///	Binds a data source to the invoked server control and all its child controls.
        /// </summary>
        private void BindDataTodgSearchResults()
        {
            clsForum objForum = new clsForum();
            objForum.VcKeyword = this.txtKeyword.Text.Trim();
            objForum.VcName = this.txtMember.Text.Trim();
            // With "All" selected these parse to 0; item values from the lists are expected to be
            // integers.
            objForum.IntCatId = int.Parse(this.ddlCategory.SelectedValue);
            objForum.IntForumPostId = int.Parse(this.ddlForum.SelectedValue);
            this.dgSearchResults.DataSource = objForum.ForumSearch();
            this.dgSearchResults.DataBind();
            objForum.dbclose();
            objForum = null;
            // Items counts rows on the current page only; an empty result shows the status label
            // instead of the grid.
            if (this.dgSearchResults.Items.Count == 0)
            {
                this.dgSearchResults.Visible = false;
                this.lblStatusMessage.Visible = true;
            }
            else
            {
                this.dgSearchResults.Visible = true;
                this.lblStatusMessage.Visible = false;
            }
        }

        /// <summary>
        /// ddlCategory_SelectedIndexChanged event handler - Event is raised when index is changed
        /// </summary>
        private void ddlCategory_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindDataToddlForum();
        }

        /// <summary>
        /// dgSearchResults_PageIndexChanged event handler - Event is raised when the paging of the datagrid changes
        /// </summary>
        private void dgSearchResults_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // The new page index must be set before rebinding, or the grid shows the old page.
            this.dgSearchResults.CurrentPageIndex = e.NewPageIndex;
            this.BindDataTodgSearchResults();
        }

        /// <summary>
        /// ibtnSearch_Click event handler - Event is raised when the control is clicked
        /// </summary>
        private void ibtnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.dgSearchResults.CurrentPageIndex = 0;
            BindDataTodgSearchResults();
        }

        #region Web Form Designer generated code
        /// <summary>
        /// OnInit - Raised by a page when it is first initialized
        /// </summary>
        protected override void OnInit(EventArgs e)
        {

            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///		Required method for Designer support - do not modify
        /// </summary>
        private void InitializeComponent()
        {
            this.ddlCategory.SelectedIndexChanged += new System.EventHandler(this.ddlCategory_SelectedIndexChanged);
            this.ibtnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSearch_Click);
            this.dgSearchResults.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgSearchResults_PageIndexChanged);
            this.Load +=new EventHandler(Page_Load);

        }
        #endregion
        /// <summary>
        /// Page_Load event handler - Event is raised when the page loads
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Lists are filled only on the first request; on postback view state restores them,
            // and rebinding here would reset the chosen category and forum.
            if (!Page.IsPostBack)
                BindDataToddlCategory();
        }
    }
}
