/*
 * Shows a per-member login summary in one grid and the login details of one chosen member in a
 * second grid, and can export either to an Excel download. On first load the summary is bound, and
 * the details are bound with member id 0. The "member" command on a summary row takes the id from
 * that row, stores it in ViewState so that Page_Load can restore it on later postbacks, resets the
 * detail paging and rebinds. Both export buttons send the first table of a DataSet to the browser
 * as an HTML grid with an Excel content type.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls; 
using System.Data.SqlClient;

namespace Classic
{
    /// <summary>
    /// Summary description for loginReport.
    /// </summary>
    public class loginReport : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.DataGrid dgmembers;
        protected System.Web.UI.WebControls.DataGrid dgMyAds;
        protected System.Web.UI.WebControls.Panel pnlItems;
        protected System.Web.UI.WebControls.Panel Panel1;
        protected System.Web.UI.WebControls.Button btnExportMember;
        /// <summary>
        /// Member whose details are shown. It is zero on first load and is read back from ViewState
        /// on each postback, because page fields do not survive between requests.
        /// </summary>
        protected int intMemberID;
        protected System.Web.UI.WebControls.Button Export;
     
    

        #region WebForm Events 
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                intMemberID = 0;
                BindMembers();
                BindMemberAds();
            }
            else
            {
                // Convert.ToInt32 of a null ViewState entry gives 0, so a postback made before any
                // member is picked keeps id 0.
                intMemberID = Convert.ToInt32(ViewState["intMemberID"]);
            }
        }
        #endregion

        #region User Defined Functions
        /// <summary>
        /// Binds the login details of intMemberID. Items.Count counts only the rows on the grid's
        /// current page, and the panel is hidden when that page is empty.
        /// </summary>
        private void BindMemberAds()
        {
            clsMember objAd = new clsMember();
            objAd.IntMemberId = Convert.ToInt32(intMemberID);
            dgMyAds.DataSource = objAd.getLoginDetails();
            dgMyAds.DataBind();
            objAd = null;
            if (dgMyAds.Items.Count == 0)
            {
                pnlItems.Visible = false;
            }
            else
            {
                pnlItems.Visible = true;
                dgMyAds.Visible = true;
            }
        }
        private void BindMembers()
        {
            clsMember objmemb = new clsMember();
            dgmembers.DataSource = objmemb.getLoginDetailsSummary();
            dgmembers.DataBind();
        }
        #endregion

        #region Control Users defined functions
        private void ddlMember_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindMemberAds();
            if (dgMyAds.Items.Count > 0)
                pnlItems.Visible = true;
        }

        private void dgmembers_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            if (e.CommandName == "member")
            {
                // The first cell of the row must hold the numeric member id; any other text makes
                // Convert.ToInt32 throw a FormatException.
                intMemberID = Convert.ToInt32(e.Item.Cells[0].Text);
                ViewState["intMemberID"] = Convert.ToInt32(e.Item.Cells[0].Text);
                // Goes back to page 0 so that a page index left from the previous member cannot
                // point past the pages of the new member.
                if (dgMyAds.CurrentPageIndex >= 1)
                    dgMyAds.CurrentPageIndex = 0;
                BindMemberAds();
            }
        }

        private void dgmembers_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // The summary is rebound on every page change because the grid keeps only the rows of
            // its current page.
            dgmembers.CurrentPageIndex = e.NewPageIndex;
            BindMembers();
        }

        private void dgmembers_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }
        private void dgMyAds_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            BindMemberAds();
        }
        private void dgMyAds_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
         
        }


        private void dgMyAds_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            if (e.NewPageIndex >= 0 && e.NewPageIndex <= dgMyAds.PageCount)
            {
                dgMyAds.CurrentPageIndex = e.NewPageIndex;
                BindMemberAds();
            }
        }


        #endregion

        /// <summary>
        /// Clears the buffered response, renders only ds.Tables[0] through a temporary DataGrid
        /// into an HTML table, and sends that as an attachment with the given file name.
        /// </summary>
        public static void ExportDataSetToExcel(DataSet ds, string filename)
        {

            HttpResponse response = HttpContext.Current.Response;
            // first let's clean up the response.object  
            response.Clear();
            // An empty Charset leaves the charset out of the Content-Type header.
            response.Charset = "";
        
            // set the response mime type for excel  
            response.ContentType = "application/vnd.ms-excel";
            response.AddHeader("Content-Disposition", "attachment;filename=\"" + filename + "\"");
            
            // create a string writer  
            using (System.IO.StringWriter sw = new System.IO.StringWriter())
            {
                using (HtmlTextWriter htw = new HtmlTextWriter(sw))
                {
                    // instantiate a datagrid  
                    DataGrid dg = new DataGrid();
                    dg.DataSource = ds.Tables[0];
                    dg.DataBind();
                    dg.RenderControl(htw);
                    // write the response  
                    response.Write(sw.ToString());
                    // Ends the request at this point, so the page itself is never rendered after
                    // an export.
                    response.End();
                }
            }
        }

        private void btnExport_Click(object sender, System.EventArgs e)
        {
            clsMember objmemb = new clsMember();
            objmemb.IntMemberId = Convert.ToInt32(intMemberID);
            // Uses intMemberID as restored in Page_Load, so the file holds the details of the
            // member last picked.
            ExportDataSetToExcel(objmemb.getLoginDetails(), "LoginReport.xls");
        }

        private void btnExportMember_Click(object sender, System.EventArgs e)
        {
            clsMember objmemb = new clsMember();
            // Exports the full summary, not just the page shown in the grid.
            ExportDataSetToExcel(objmemb.getLoginDetailsSummary(), "LoginReport.xls");
        }

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit, so the handlers, Page_Load among them,
            // are attached before any of their events fire.
            base.OnInit(e);
        }

        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.dgmembers.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgmembers_ItemCommand);
            this.dgmembers.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgmembers_PageIndexChanged);
            this.btnExportMember.Click += new System.EventHandler(this.btnExportMember_Click);
            this.dgMyAds.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgMyAds_ItemCommand);
            this.dgMyAds.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgMyAds_PageIndexChanged);
            this.dgMyAds.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgMyAds_ItemDataBound);
            this.Export.Click += new System.EventHandler(this.btnExport_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
