/*
 * Reports the emails sent for saved searches between two dates typed on the page, showing them in
 * a paged grid and offering the same rows as an Excel download. Submit checks both dates, resets
 * the grid to its first page and calls BindData. Paging calls BindData again with the dates still
 * in the text boxes, so each page re-reads the whole range. Export repeats the date checks and the
 * query, then hands the rows to ExportDataSetToExcel, which replaces the whole response.
 */
namespace Classic.valbeVo {
	using System;
	using System.Data;
	using System.Text;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for Report_EmailSent.
	/// </summary>
	public class Report_EmailSent : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button btnExport;
		protected System.Web.UI.WebControls.DataGrid dgSavedSearchEmail;
		protected System.Web.UI.WebControls.Button ibtnSubmit;
		protected System.Web.UI.WebControls.Label lblDtMsg;
		protected System.Web.UI.WebControls.Label lblMsg;
		protected System.Web.UI.WebControls.TextBox txtFrmDate;
		protected System.Web.UI.WebControls.TextBox txtToDate;

		#region " Bind To Datagrid. "
		// ***********************************************
		// Function Name: BindData
		// Purpose: This function is used to bind data to data grid.
		// Created On: 22/Jul/05
		// ***********************************************
		private void BindData()
		{
			clsAdTitle objAds = new clsAdTitle();
			objAds.DtDate = Convert.ToDateTime(txtFrmDate.Text.ToString());
			objAds.DtHitDate = Convert.ToDateTime(txtToDate.Text.ToString());
			// The To date is moved to 23:59:59 so rows from any time on that last day fall inside
			// the range; for example a To date of 5 Jul becomes 5 Jul 23:59:59.
			objAds.DtHitDate = objAds.DtHitDate.Add(new TimeSpan(23,59,59));
			DataSet myData = objAds.getSavedSearchEmail();
			this.dgSavedSearchEmail.DataSource = myData;
			this.dgSavedSearchEmail.DataBind();
			
			// The grid and the export button are hidden together when no rows come back, so export
			// is offered only for a range that has data.
			if(this.dgSavedSearchEmail.Items.Count == 0) 
			{
				lblMsg.Text = "There are no emails.";
				dgSavedSearchEmail.Visible = false;
				btnExport.Visible = false;
			}
			else 
			{
				lblMsg.Text = "";
				dgSavedSearchEmail.Visible = true;
				btnExport.Visible = true;
			}
			
			objAds.dbclose();
			objAds = null;
		}
		#endregion

		#region " dgSavedSearchEmail_PageIndexChanged. "
		// ***********************************************
		// Function Name: dgSavedSearchEmail_PageIndexChanged
		// Purpose: This function is used to change page
		// Created On: 22/07/05
		// ***********************************************
		private void dgSavedSearchEmail_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new index is set before rebinding; BindData reads the dates from the text boxes
			// again, so they must still hold the range that was submitted.
			this.dgSavedSearchEmail.CurrentPageIndex = e.NewPageIndex;
			this.BindData();
		}
		#endregion

		#region " btnExport_Click. "
		// ***********************************************
		// Function Name: btnExport_Click
		// Purpose: This function is used to export datagrid in excel
		// Created On: 22/07/05
		// ***********************************************
		private void btnExport_Click(object sender, System.EventArgs e)
		{
			// Export works from the text boxes as they are now, not from the range the grid was
			// last bound with.
			if((txtFrmDate.Text != "") && (txtToDate.Text != "")) 
			{
				DateTime expFromdt, expTodt;
				try
				{
					expFromdt = Convert.ToDateTime(txtFrmDate.Text.ToString());
					expTodt = Convert.ToDateTime(txtToDate.Text.ToString());
				}
				catch(FormatException)
				{
					lblDtMsg.Text = "Please select proper From Date and To Date";
					return;
				}
				// Only a From date later than the To date is rejected; equal dates pass and cover
				// that whole single day.
				if(expFromdt > expTodt)
				{
					lblDtMsg.Text = "Please select proper From Date and To Date";
					SetFocus();
				}
				else
				{
					clsAdTitle objAds = new clsAdTitle();
					objAds.DtDate = Convert.ToDateTime(txtFrmDate.Text.ToString());
					objAds.DtHitDate = Convert.ToDateTime(txtToDate.Text.ToString());
					objAds.DtHitDate = objAds.DtHitDate.Add(new TimeSpan(23,59,59));
					DataSet myData = objAds.getSavedSearchEmail();
					// With no rows the export is skipped and the page renders as usual.
					if (myData.Tables[0].Rows.Count>0)
						ExportDataSetToExcel(myData, "EmailSentReport.xls");
				}
			}
			else 
				lblDtMsg.Text = "Please Select Date.";
		}

		/// <summary>
		/// Sets appropriate Headers.
		/// </summary>
		/// <param name="ds">Dataset to binded to Page.</param>
		/// <param name="filename">contains the excel file name.</param>
		public static void ExportDataSetToExcel(DataSet ds, string filename){
		
			HttpResponse response=HttpContext.Current.Response;
			
			// Clearing drops any page markup already buffered, so the download holds only the
			// rendered table.
			response.Clear();
			response.Charset="";
			// The file is an HTML table sent with the Excel content type and an attachment header,
			// so the browser offers it as a download named after filename.
			response.ContentType="application/vnd.ms-excel";
			response.AddHeader("Content-Disposition", "attachment;filename=\"" + filename + "\"");
			using (System.IO.StringWriter sw=new System.IO.StringWriter()){
				using (HtmlTextWriter htw=new HtmlTextWriter(sw))
				{
					//  Create a grid to hold the data
					System.Web.UI.WebControls.DataGrid dgList = new System.Web.UI.WebControls.DataGrid();
					// Only the first table of the DataSet is written.
					dgList.DataSource = ds.Tables[0];
					dgList.DataBind();

					//  Render the datagrid
					dgList.RenderControl(htw);
					response.Write(sw.ToString());
					// End sends the buffered table and stops the request, so no page markup
					// follows it and no code after this call runs.
					response.End();
				}
			}
		}
		#endregion

		#region "btnSubmit_Click"
		/// <summary>
		/// Both messages are cleared first; on a valid range the grid goes back to page 0 before
		/// binding, so an index left from a longer earlier result cannot point past the end of the
		/// new one.
		/// </summary>
		private void ibtnSubmit_Click(object sender, System.EventArgs e)
		{
			lblDtMsg.Text = "";
			lblMsg.Text = "";
			if((txtFrmDate.Text.ToString() != "") && (txtToDate.Text.ToString() !="")) 
			{
				DateTime fromdt, todt;
				try
				{
					fromdt = Convert.ToDateTime(txtFrmDate.Text);
					todt = Convert.ToDateTime(txtToDate.Text);
				}
				catch(FormatException)
				{
					lblDtMsg.Text = "Please select proper From Date and To Date";
					dgSavedSearchEmail.Visible = false;
					btnExport.Visible = false;
					return;
				}
				if(fromdt > todt)
				{
					lblDtMsg.Text = "Please select proper From Date and To Date";
					lblMsg.Text = "";
					dgSavedSearchEmail.Visible = false;
					btnExport.Visible = false;
					// On a reversed range both boxes are emptied as well as the grid hidden, so
					// the whole range has to be entered again.
					txtFrmDate.Text = "";
					txtToDate.Text = "";
					SetFocus();
				}
				else
				{
					lblDtMsg.Text = "";
					dgSavedSearchEmail.CurrentPageIndex = 0;
					BindData();
				}
			}
			else 
			{
				lblDtMsg.Text = "Please Select Date.";
				dgSavedSearchEmail.Visible = false;
				btnExport.Visible = false;
			}
		}
		#endregion

		#region "SetFocus"
		private void SetFocus()
		{
			StringBuilder strScript = new StringBuilder();
			strScript.Append("\r\n<script language='JavaScript'>\r\n"); 
			strScript.Append("<!--\r\n");
			strScript.Append("function SetFocus()\r\n");
			strScript.Append("{\r\n");
			strScript.Append("\tdocument.getElementByID");
			
			// The From date box is found by its server id and its UniqueID is written into the
			// script text.
			Control FocusCtrl = (Control)(this.Page).FindControl("txtFrmDate");
			strScript.Append("['");
			strScript.Append(FocusCtrl.UniqueID);
			strScript.Append("'].focus();"); 
			strScript.Append("return false;\r\n");
			strScript.Append("}\r\n");
			strScript.Append("// -->\r\n");
			strScript.Append("</script>");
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
			this.ibtnSubmit.Click += new System.EventHandler(this.ibtnSubmit_Click);
			this.dgSavedSearchEmail.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgSavedSearchEmail_PageIndexChanged);
			this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region " Page Load. "
		/// <summary>
		/// Nothing is bound on first load; the grid stays empty until Submit is pressed.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			
		}
		#endregion
	}
}
