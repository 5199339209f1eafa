namespace Classic.valbeVo
{
	using System;
	using System.Web;
	using System.Data;
	using System.Web.UI;
	using System.IO;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///	Gets the member signup report
	/// </summary>
	public class report_member : System.Web.UI.Page
	{
		//declare the controls
		protected System.Web.UI.WebControls.Button btnExport;
		/// <summary>
		/// The grid hides itself when the report returns no rows, so a later bind that finds rows
		/// will not show it again on its own.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgHVTSubscriber;
		protected System.Web.UI.WebControls.Label lblMessage;
		/// <summary>
		/// Binds the grid with the details that it obtains from the signup report - is called on the Page_Load
		/// </summary>
		private void BindMember()
		{
			//declares the client method
			clsMember objClsMem=new clsMember();
			//calls the store procedure that gets the report
			DataSet dsGetMemList=objClsMem.GetMemberSignUpReport();
			//sets the properties of the grid
			//datasource to the dataset dsGetMemList
			dgHVTSubscriber.DataSource=dsGetMemList;
			//databind the grid
			dgHVTSubscriber.DataBind();
			//check the number of rows returned and set lblmessage accordingly
			if(dgHVTSubscriber.Items.Count==0)
			{
				//lblmessage to no records message
				lblMessage.Text="There are no records";
				//visibility of grid to false
				dgHVTSubscriber.Visible=false;
			}
			//close the connection to the database
			objClsMem.dbclose();
			//destroy the client method
			objClsMem=null;
		}

		/// <summary>
		/// Is called on clicking the button to create report in excel exported format 
		/// </summary>
		private void btnExport_Click(object sender, System.EventArgs e)
		{
			//call to function to get signup report dataset 
			//and call to function to export the dataset as a .xls file to client
			clsMember objClsMem=new clsMember();
			DataSet dsReport=objClsMem.GetMemberSignUpReport();
			//close the connection to the database before the response is ended
			objClsMem.dbclose();
			ExportDataSetToExcel(dsReport, "MemberSignUpReport.xls");
		}
		/// <summary>
		/// Changing pages of the datagrid
		/// </summary>
		private void dgHVTSubscriber_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new page index must be set before rebinding, or the grid renders the page it was
			// already on.
			dgHVTSubscriber.CurrentPageIndex=e.NewPageIndex;
			BindMember();
		}

		/// <summary>
		/// This code will export a dataset to Excel as a valid HTML grid
		/// </summary>
		public static void ExportDataSetToExcel(DataSet ds, string filename)
		{
			// This writes to the current request's response directly, so it only works inside a
			// page request.
			HttpResponse response = HttpContext.Current.Response;
			// Clearing drops any page output already buffered, so the file holds only the grid
			// markup.
			response.Clear();
			response.Charset = "";
			response.ContentType = "application/vnd.ms-excel";
			// The name is placed inside quotes without escaping, so it should not contain a double
			// quote.
			response.AddHeader("Content-Disposition", "attachment;filename=\"" + filename + "\"");
			
			using (System.IO.StringWriter sw = new StringWriter()) 
			{
				using (HtmlTextWriter htw = new HtmlTextWriter(sw)) 
				{
					// A fresh grid without paging is used so the export holds every row, not just
					// the page on screen.
					DataGrid dgHVTSubscriberExport  = new DataGrid();
					// Only the first table of the dataset is exported; a dataset with no tables
					// fails here.
					dgHVTSubscriberExport.DataSource = ds.Tables[0];
					dgHVTSubscriberExport.DataBind();
					dgHVTSubscriberExport.RenderControl(htw);
					
					//Writes the rendered HTML of the grid to the response
					response.Write(sw.ToString());
					// Ending the response stops the page lifecycle so no page markup is appended
					// to the file; it does this by raising ThreadAbortException.
					response.End();
				}
			}
		}
		/// <summary>
		/// /Initialize the form event handlers.
		/// </summary>
		private void InitializeComponent()
		{
			dgHVTSubscriber.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgHVTSubscriber_PageIndexChanged);			
			this.btnExport.Click +=new EventHandler(this.btnExport_Click);
			//event handling of the load event
			this.Load += new System.EventHandler(this.Page_Load);
		}

		/// <summary>
		///	Calling the initializing the form event handlers.
		///	</summary>
		override protected void OnInit(EventArgs e)
		{
			// Handlers are wired before the base OnInit runs so the Load handler is attached
			// before the Load event fires.
			InitializeComponent();
			base.OnInit(e);
		}
		
		/*Main Processing Part of the program*/
		/// <summary>
		/// Page Load event handler
		/// /// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{

			// This binds on every request, postbacks included, so the paging handler binds the
			// grid a second time after this one.
			BindMember();						
			
			
			
		}
		
	}
}
