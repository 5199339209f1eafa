/*
 * Lets an admin filter records by year, make and model from drop-down lists, shows the matches in
 * a paged grid, and deletes single rows after a browser confirm. First load fills the year, make
 * and model lists and then binds the grid with no filter. Submit and paging rebind with the
 * current selections, where index 0 is the placeholder and means no filter. Changing the make
 * reloads the model list. The admin object reports errors through IntSuccess and VcErrorMsg, which
 * are shown in the message label.
 */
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

    public class hvtmanagement : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.DataGrid dgHVT;
        protected System.Web.UI.WebControls.Label lblMessage;
        protected System.Web.UI.WebControls.Button btnSubmit;
        protected System.Web.UI.WebControls.DropDownList ddlMake;
        protected System.Web.UI.WebControls.DropDownList ddlModel;
        protected System.Web.UI.WebControls.DropDownList ddlYear;

        #region Methods

        /// <summary>
        /// A filter is set only when its list index is above 0. For example, with year 2005 picked
        /// and make and model left on their placeholders, only VcYear is set.
        /// </summary>
        private void BindDataTodgHVT()
        {
            clsAdmin objadm = new clsAdmin();
            if (ddlYear.SelectedIndex > 0)
                objadm.VcYear = ddlYear.SelectedItem.Text;
            if (ddlMake.SelectedIndex > 0)
                objadm.VcMake = ddlMake.SelectedItem.Text;
            if (ddlModel.SelectedIndex > 0)
                objadm.VcModel = ddlModel.SelectedItem.Text;
            DataSet dsHVT = objadm.AdminHVTManagement();
            // IntSuccess 0 means the query worked; otherwise only the error text is shown and the
            // grid keeps whatever it showed before.
            if (objadm.IntSuccess == 0)
            {   if(dsHVT.Tables[0].Rows.Count>0)
                {   
                    dgHVT.DataSource = dsHVT;
                    dgHVT.DataBind();
                    dgHVT.Visible=true;
                }
                else
                {
                    // With no matching rows the grid is hidden and this text takes its place.
                    lblMessage.Text="No Records Found.";
                    dgHVT.Visible=false;
                }
            }
            else
                lblMessage.Text = objadm.VcErrorMsg;
            // The connection is closed on every path through this method.
            objadm.dbclose();
            objadm = null;
        }

        #endregion

        #region WebForm Event Handlers


        #endregion

        #region Control Event Handlers


        private void btnSubmit_Click(object sender, System.EventArgs e)
        {
            lblMessage.Text = "";
            // Goes back to page 0 because a new filter may return fewer pages than the current
            // index.
            dgHVT.CurrentPageIndex = 0;
            BindDataTodgHVT();
        }

        private void ddlMake_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            GetModels();
        }

        private void dgHVT_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            if (e.CommandName == "Delete")
            {
                clsAdmin objadm = new clsAdmin();
                // The delete button's CommandArgument must hold the record id; non-numeric text
                // makes long.Parse throw.
                objadm.IntID = long.Parse(e.CommandArgument.ToString());

                // A return value of 0 means the record was deleted.
                if (objadm.AdminHVTManagementDelete() == 0)
                {
                    lblMessage.Text = "HVT Record Deleted Successfully.";
                    objadm.dbclose();
                    objadm = null;
                    // Goes back to page 0 because the deletion may have emptied the last page.
                    dgHVT.CurrentPageIndex = 0;
                    BindDataTodgHVT();
                }
                else
                {
                    lblMessage.Text = objadm.VcErrorMsg;
                    objadm.dbclose();
                    objadm = null;
                }
            }
        }

        private void dgHVT_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Only data rows contain ibtnDelete; on header, footer or pager items FindControl
            // would return null.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                ImageButton ibtnDelete = (ImageButton)e.Item.FindControl("ibtnDelete");
                // When the user declines the browser confirm it returns false, which cancels the
                // postback, so ItemCommand is never raised.
                ibtnDelete.Attributes.Add("onClick", "javascript:return confirm('Are you sure want to delete?');");
            }
        }

        private void dgHVT_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            dgHVT.CurrentPageIndex = e.NewPageIndex;
            BindDataTodgHVT();
        }

        #endregion

        #region Web Form Designer generated code
        /// <summary>
        /// The placeholder is inserted after binding, so it is at index 0 even when the reader
        /// returns no rows.
        /// </summary>
        private void PopulateYears()
        {
            clsMake objMake = new clsMake();

            SqlDataReader dr = objMake.GetAllIVYears();

            if (dr.HasRows)
            {
                ddlYear.DataSource = dr;
                ddlYear.DataTextField = "vcYear";
                ddlYear.DataBind();
            }
            objMake.dbclose();
            objMake = null;
            ddlYear.Items.Insert(0, new ListItem("Select.....", "0"));

        }
        private void GetMakes()
        {
            clsMake objMake = new clsMake();

            SqlDataReader dr = objMake.GetAllIVMakes();

            if (dr.HasRows)
            {
                ddlMake.DataSource = dr;
                ddlMake.DataTextField = "vcMake";
                ddlMake.DataBind();
            }
            objMake.dbclose();
            objMake = null;

            // Removes any "All Makes" entry that came from the data before adding the placeholder,
            // so exactly one such entry is left, at index 0.
            ListItem li = ddlMake.Items.FindByText("All Makes");
            ddlMake.Items.Remove(li);
            ddlMake.Items.Insert(0, new ListItem("All Makes", "0"));
            GetModels();

        }

        /// <summary>
        /// Clears the list first so that models of the previously selected make do not remain. With
        /// the make at index 0, only "All Models" is left.
        /// </summary>
        private void GetModels()
        {

            ddlModel.Items.Clear();
            if (ddlMake.SelectedIndex > 0)
            {

                clsMake objMake = new clsMake();
                objMake.VcMake = ddlMake.SelectedItem.Text;

                SqlDataReader dr = objMake.GetAllIVModelsforMake();

                if (dr.HasRows)
                {
                    ddlModel.DataSource = dr;
                    ddlModel.DataTextField = "vcModel";
                    ddlModel.DataBind();
                }
                objMake.dbclose();
                objMake = null;
            }
            ddlModel.Items.Insert(0, new ListItem("All Models", "0"));

        }

        private void InitializeComponent()
        {    
            this.ddlMake.SelectedIndexChanged += new System.EventHandler(this.ddlMake_SelectedIndexChanged);
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            this.dgHVT.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgHVT_ItemCommand);
            this.dgHVT.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgHVT_PageIndexChanged);
            this.dgHVT.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgHVT_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            // The lists are filled only on first load; postbacks depend on view state to keep
            // their items and selections.
            if (!Page.IsPostBack)
            {
                PopulateYears();
                GetMakes();
                GetModels();
                BindDataTodgHVT();
            }
        }
    }
}
