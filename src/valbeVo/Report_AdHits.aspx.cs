namespace Classic.valbeVo {
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for Report_AdHits.
	/// </summary>
	public class Report_AdHits : System.Web.UI.Page {

		protected System.Web.UI.WebControls.Button btnExport;
		protected System.Web.UI.WebControls.DataGrid dgAds;
		protected System.Web.UI.WebControls.Label lblMsg;

		#region " Displays ad details. "
		// ***********************************************
		// Function Name: DgAds_PageIndexChanged
		// Purpose: This function is used to browse the page.
		// Created On: 01/07/05.
		// ***********************************************
		private void dgAds_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			this.dgAds.CurrentPageIndex = e.NewPageIndex;
			this.BindAds();
		}

		/// <summary>
		/// Function to display ads hit details.
		/// </summary>
		private void BindAds() { 
			try {
				clsAdTitle obj = new clsAdTitle();	
				// The grid pages the whole data set itself, so every page change fetches all rows
				// again and keeps only the current page.
				DataSet ds = obj.GetAdHitReport();
				this.dgAds.DataSource = ds;
				this.dgAds.DataBind();
				// Items counts only the rows on the current page, so an empty result hides the
				// grid and the export button together.
				if(this.dgAds.Items.Count == 0) {
					lblMsg.Text = "Unable to process your request. Please try later.";
					dgAds.Visible = false;
					btnExport.Visible = false;
				}
				else {
					lblMsg.Text = "";
					dgAds.Visible = true;
					btnExport.Visible = true;
				}
				// The connection is closed only when no exception is thrown; a failure skips this
				// step and goes straight to the log.
				obj.dbclose();
				obj = null;
			}
			catch(Exception err) {
				clsAdmin.WriteLog("Report_AdHits",err.ToString());
			}
		}
		#endregion

		#region " Export Data to EXCEL. "
		// ******************************************************
		// Function Name: btnExport_Click.
		// Purpose: This function is used for exporting all data to excel
		// Created On: 01-07-05
		// ******************************************************
		private void btnExport_Click(object sender, System.EventArgs e)
		{
			clsAdTitle obj = new clsAdTitle();
			DataSet ds = new DataSet();
			ds = obj.GetAdHitReport();
			try{
				// Only the first table is written out, so a data set with no tables writes no
				// file.
				if (ds.Tables.Count > 0)
					ExportDataSetToExcel(ds, "AdsHitReport.xls");
			}
			catch (System.Exception err){
				clsAdmin.WriteLog("Report_AdHits",err.ToString());
			}
		}

		/// <summary>
		/// Sets appropriate Headers.
		/// </summary>
		/// <param name="ds">Dataset to binded to Page.</param>
		/// <param name="filename">contains the excel file name.</param>
		public static void ExportDataSetToExcel(DataSet ds, string filename){
		
			try{
				HttpResponse response=HttpContext.Current.Response;
			
				// The buffered page output is cleared first so the download holds only the
				// rendered table.
				response.Clear();
				response.Charset="";
				response.ContentType="application/vnd.ms-excel";
				// The file is an HTML table sent with an Excel content type, so Excel opens it as
				// a sheet.
				response.AddHeader("Content-Disposition", "attachment;filename=\"" + filename + "\"");
				using (System.IO.StringWriter sw=new System.IO.StringWriter())
				{
					using (HtmlTextWriter htw=new HtmlTextWriter(sw))
					{
						//  Create a grid to hold the data
						System.Web.UI.WebControls.DataGrid dgList = new System.Web.UI.WebControls.DataGrid();
						dgList.DataSource = ds.Tables[0];
						dgList.DataBind();
						//  Render the datagrid
						dgList.RenderControl(htw);
						response.Write(sw.ToString());
						// End stops the request by throwing ThreadAbortException, which the catch
						// below also logs as an error.
						response.End();
					}
				}
			}
			catch(Exception ex){
				string strMsg = ex.Message.ToString();
				clsAdmin.WriteLog("Export_AdHits", strMsg);
			}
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgAds.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgAds_PageIndexChanged);
			this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region " Page Load Event. "
		// ***********************************************
		// Function Name: Page_Load
		// Purpose: Common page level events
		// Created On: 01/07/05.
		// ***********************************************
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The first load binds the grid; postbacks keep it from view state until paging binds
			// it again.
			if (!Page.IsPostBack)
			{
				this.BindAds();
			}
		}
		#endregion
	}
}
