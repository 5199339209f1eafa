namespace Classic.valbeVo {
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for report_googlebase.
	/// </summary>
	public class report_googlebase : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button btnExport;
		protected System.Web.UI.WebControls.RadioButtonList idAdType;
		protected System.Web.UI.WebControls.Label lblMsg;

		#region " Export Data to EXCEL. "
		// ******************************************************
		// Function Name: btnExport_Click.
		// Purpose: This function is used for exporting the Google Base report of the selected ad type to excel
		// ******************************************************
		private void btnExport_Click(object sender, System.EventArgs e)
		{
			// The selected ad type goes to IntStatus and the whole Google Base result is exported
			// at once.
			// With no option selected SelectedValue is empty, so a message is shown instead.
			if (idAdType.SelectedValue.ToString() == "")
			{
				lblMsg.Text = "Please select an ad type.";
				return;
			}
			clsAdmin objAdmin = new clsAdmin();
			objAdmin.IntStatus = int.Parse(idAdType.SelectedValue.ToString());
			// No row check is made; an empty result still downloads an empty sheet.
			ExportDataSetToExcel(objAdmin.ReportGoogleBase(), "GoogleBase.xls");
		}

		/// <summary>
		/// Sets appropriate Headers.
		/// </summary>
		/// <param name="ds">Dataset to binded to Page.</param>
		/// <param name="filename">contains the excel file name.</param>
		public static void ExportDataSetToExcel(DataSet ds, string filename)
		{
		
			// The file is an HTML table served with an Excel content type.
			HttpResponse response=HttpContext.Current.Response;
			
			response.Clear();
			response.Charset="";
			response.ContentType="application/vnd.ms-excel";
			response.AddHeader("Content-Disposition", "attachment;filename=\"" + filename + "\"");
			using (System.IO.StringWriter sw=new System.IO.StringWriter()){
				using (HtmlTextWriter htw=new HtmlTextWriter(sw))
				{
					//  Create a grid to hold the data
					System.Web.UI.WebControls.DataGrid dgList = new System.Web.UI.WebControls.DataGrid();
					dgList.DataSource = ds.Tables[0];
					dgList.DataBind();
					//  Render the datagrid
					dgList.RenderControl(htw);
					response.Write(sw.ToString());
					// End aborts the thread so the rest of the page is not sent.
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
		#region " Page Load Event"
		// ************************************
		// Function Name: Page_Load
		// Functionality: This is used to take care of Page level events.
		// ***********************************
		private void Page_Load(object sender, System.EventArgs e)
		{
			
		}
		#endregion
	}
}
