namespace Classic.valbeVo {
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for report_HVTHits.
	/// </summary>
	public class report_HVTHits : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button btnExport;
		protected System.Web.UI.WebControls.DataGrid dgHVT;
		protected System.Web.UI.WebControls.Label lblMessage;
		
		#region "BindHVTHit"
		// ***************************************************
		// Function Name: BindHVTHit
		// Purpose: This function binds the report for HVT hit
		// Created On: 04-Jul-2005
		// ***************************************************
		private void BindHVTHit()
		{
			clsAdTitle obj=new clsAdTitle();
			// Every bind fetches the full hit report again.
			DataSet ds=obj.GetHVTHitReport();
			dgHVT.DataSource=ds;
			dgHVT.DataBind();
			// No records hides the grid and shows the message; the export button stays visible.
			if(dgHVT.Items.Count == 0)
			{
				lblMessage.Text="There are no records";
				dgHVT.Visible=false;
			}
			obj.dbclose();
			obj=null;
		}
		#endregion

		#region "dgHVT_PageIndexChanged"
		// ***************************************************
		// Function Name: dgHVT_PageIndexChanged
		// Purpose: To go on next page in data grid.
		// ***************************************************
		private void dgHVT_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.dgHVT.CurrentPageIndex=e.NewPageIndex;
			this.BindHVTHit();
		}
		#endregion

		#region " Export Data to EXCEL. "
		// ******************************************************
		// Function Name: btnExport_Click.
		// Purpose: This function is used for exporting data to excel
		// Created On: 04-07-05.
		// ******************************************************
		private void btnExport_Click(object sender, System.EventArgs e)
		{
			clsAdTitle objAd = new clsAdTitle();
			// No empty check is made, so an empty report still downloads a file.
			DataSet dsExport = objAd.GetHVTHitReport();
			objAd.dbclose();
			ExportDataSetToExcel(dsExport,"HVTHitReport.xls");
		}

		/// <summary>
		/// Sets appropriate Headers.
		/// </summary>
		/// <param name="ds">Dataset to binded to Page.</param>
		/// <param name="filename">contains the excel file name.</param>
		public static void ExportDataSetToExcel(DataSet ds, string filename)
		{
		
			HttpResponse response=HttpContext.Current.Response;
			
			response.Clear();
			response.Charset="";
			response.ContentType="application/vnd.ms-excel";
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
					// End aborts the request so only the table reaches the download.
					response.End();
				}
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
			this.dgHVT.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgHVT_PageIndexChanged);
			this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region " Page Load. "
		// ***************************************************
		// Function Name: Page_Load
		// Purpose: Initial Page load
		// Modified On: 04-Jul-2005
		// ***************************************************
		private void Page_Load(object sender, System.EventArgs e)
		{
			// This binds on every load, so paging and export postbacks also query the report
			// again.
			this.BindHVTHit();
		}
		#endregion
	}
}
