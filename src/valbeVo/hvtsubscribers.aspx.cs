namespace Classic.valbeVo
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.Security;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls; 


	/// <summary>
	/// Lists dealers that subscribe to the service, with a status message taken from the query
	/// string after an add, update or expiry change.
	/// </summary>
	public class hvtsubscribers :  System.Web.UI.Page {
		protected System.Web.UI.WebControls.DataGrid dgHVTSubscribers;
        private DataView dv;
		protected System.Web.UI.WebControls.Label lblMessage;

        #region "Events"
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if(!Page.IsPostBack)
			{this.ViewState["search"]=null;
				lblMessage.Text="";
                // The "type" check runs after "status", so if both are present its message is the
                // one shown.
                if (Request.QueryString["status"] != null)
                {
                    if (Request.QueryString["status"] == "sma")
                        lblMessage.Text = "Dealer added Successfully";

                    if (Request.QueryString["status"] == "smu")
                        lblMessage.Text = "Dealer Profile updated Successfully";
                }
                if ((Request.QueryString["type"] != null))
                {
                    if(Request.QueryString["type"]=="UpdateExp")
                    lblMessage.Text = "HVT Expiry Date Updated Successfully";
                }

                BindMembers("");
			}
		}
        #endregion
			
        #region "User defined procedures"
           
        /// <summary>
        /// An empty SortExpression leaves the rows in the order the query returns them.
        /// </summary>
        private void BindMembers(string SortExpression)
        {
            clsMember objmemb = new clsMember();

            dv = objmemb.GetAllHVTSubsciberDetails().Tables[0].DefaultView;
            dv.Sort = SortExpression;
            dgHVTSubscribers.DataSource = dv;
            dgHVTSubscribers.DataBind();
            // Items counts only rows on the current page, so zero here means the whole result set
            // is empty.
            if (dgHVTSubscribers.Items.Count == 0)
                lblMessage.Text = "There are no Dealers";
            objmemb.dbclose();
            objmemb = null;
        }

        #endregion

        #region "Control Event procedures"
      
        private void dgHVTSubscribers_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            dgHVTSubscribers.CurrentPageIndex = e.NewPageIndex;
            // Paging always rebinds unsorted, so any sort order in place is dropped when the page
            // changes.
            BindMembers("");
        }
        #endregion

        #region "Web Form Designer generated code"
     
		private void InitializeComponent() {    
            this.dgHVTSubscribers.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgHVTSubscribers_PageIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region "OnInitialise"
		//Raise the OnInit event
		//------------------------
		//	The OnInit event is raised after the page controls have
		//	been initialised. This is the event that you should use for
		//	any last chance event handler coding.
		//
		//	CODEGEN: This method call is required by the ASP.NET
		//	Web Form Designer and should not be deleted or moved
		//-----------------------------------------------------------------------

		protected override void OnInit(EventArgs e)
		{
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		#endregion
	}
}
