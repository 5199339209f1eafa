namespace Classic.valbeVo {
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;



	/// <summary>
	///		Summary description for Report_Clublist.
	/// </summary>
	public class Report_Clublist : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button btnExport;
		protected System.Web.UI.WebControls.DataGrid dgClubs;
		protected System.Web.UI.WebControls.Label lblMessage;
		
		#region " Export Data to EXCEL. "
		// ******************************************************
		// Function Name: btnExport_Click.
		// Purpose: This function is used for exporting data to excel
		// Created On: 19/07/05.
		// ******************************************************
		private void btnExport_Click(object sender, System.EventArgs e)
		{
			clsAdTitle obj = new clsAdTitle();
			DataSet ds = obj.GetAllClubDetails();

			// Tables[0] must exist, so an empty data set throws here instead of skipping the
			// export.
			if (ds.Tables[0].Rows.Count > 0)
				ExportDataSetToExcel(ds, "AllClubDetails.xls");
		}

		/// <summary>
		/// Sets appropriate Headers.
		/// </summary>
		/// <param name="ds">Dataset to binded to Page.</param>
		/// <param name="filename">contains the excel file name.</param>
		public static void ExportDataSetToExcel(DataSet ds, string filename)
		{
			// The export renders only the first table as an HTML grid and then ends the response,
			// so nothing runs after it.
			HttpResponse response = HttpContext.Current.Response;
			
			response.Clear();
			response.Charset = "";
			response.ContentType = "application/vnd.ms-excel";
			response.AddHeader("Content-Disposition", "attachment;filename=\"" + filename + "\"");
			using (System.IO.StringWriter sw = new System.IO.StringWriter())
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
					// End aborts the thread, so any code after this call never runs.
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
			// This runs on every request, postbacks included, so each export click also queries
			// the club list again.
			lblMessage.Text = "Click on button to Export Club list in excel.";
			clsAdTitle objAd = new clsAdTitle();
			DataSet ds = new DataSet();
			ds = objAd.GetAllClubDetails();

			// With no rows the grid is left unbound and the button still shows, though the export
			// then writes nothing.
			if (ds.Tables[0].Rows.Count > 0)
			{
				dgClubs.DataSource = ds;
				dgClubs.DataBind();
			}
		}
		#endregion
	}
}
