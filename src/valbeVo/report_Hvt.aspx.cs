namespace Classic.valbeVo {
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for report_Hvt.
	/// </summary>
	public class report_Hvt : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button btnExport;
		protected System.Web.UI.WebControls.DataGrid dgHVTSubscriber;
		protected System.Web.UI.WebControls.Label lblMessage;
		
		#region "BindHVTScriber"
		// ***************************************************
		// Function Name: BindHVTScriber
		// Purpose: This function binds list of expiring HVT scribers.
		// Created On: 05-Jul-2005
		// ***************************************************
		private void BindHVTScriber()
		{
			clsAdTitle obj=new clsAdTitle();
			// The whole list is fetched on each bind; the grid shows only its current page.
			DataSet ds=obj.GetHVTExpireMemberList ();
			dgHVTSubscriber.DataSource=ds;
			dgHVTSubscriber.DataBind();
			// The message and hidden grid are never reset, so they stay once set.
			if(dgHVTSubscriber.Items.Count == 0)
			{
				lblMessage.Text="There are no records";
				dgHVTSubscriber.Visible = false;
			}
			obj.dbclose();
			obj=null;
		}
		#endregion

		#region "dgHVTSubscriber_PageIndexChanged"
		// ***************************************************
		// Function Name: dgHVTSubscriber_PageIndexChanged
		// Purpose: To go on next page in data grid.
		// Created On: 05-Jul-2005
		// ***************************************************
		private void dgHVTSubscriber_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.dgHVTSubscriber.CurrentPageIndex=e.NewPageIndex;
			this.BindHVTScriber();
		}
		#endregion
	
		#region " Export Data to EXCEL. "
		// ******************************************************
		// Function Name: btnExport_Click.
		// Purpose: This function is used for exporting data to excel
		// Created On: 05-07-05.
		// ******************************************************
		private void btnExport_Click(object sender, System.EventArgs e)
		{
			// This helper is closed with dbclose after the export, like the grid binding.
			clsAdTitle obj=new clsAdTitle();
			try
			{
				ExportDataSetToExcel(obj.GetHVTExpireMemberList(),"HVTExpireReport.xls");
			}
			finally
			{
				obj.dbclose();
			}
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
					// End aborts the request after the table is written.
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
			this.dgHVTSubscriber.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgHVTSubscriber_PageIndexChanged);
			this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		#region " Page Load"
		// ***************************************************
		// Function Name: Page_Load
		// Purpose: Page load action
		// Modified On: 05-Jul-2005
		// ***************************************************
		private void Page_Load(object sender, System.EventArgs e)
		{	
			// Binding runs on every request, postbacks included, so the page change handler binds
			// a second time after this.
			this.BindHVTScriber();
		}
		#endregion
	}
}
