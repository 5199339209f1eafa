namespace Classic.valbeVo {
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for report_couponcode.
	/// </summary>
	public class report_couponcode : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Button btnExport;
		protected System.Web.UI.WebControls.DataGrid dgCouponCode;
		
		private void dgCouponCode_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
		
		}
		
		#region "clsMember.GetAllCouponCode()"
		// ***************************************************
		// Function Name: BindCouponCode
		// Purpose: This function is used to bind all the coupon codes.
		// Created On: 06/Jul/05
		// ***************************************************
		/// <summary>
		/// This method is used to get all the coupon code.
		/// </summary>
		private void BindCouponCode()
		{
			clsMember obj=new clsMember();
			// Every page change queries all coupon codes again, and the grid shows only the
			// current page.
			dgCouponCode.DataSource=obj.GetAllCouponCode() ;
			dgCouponCode.DataBind ();
			obj.dbclose();
			obj=null;
			// The message and hidden grid are never reset here, so they stay as they are once
			// shown.
			if(dgCouponCode.Items.Count == 0)
			{
				lblMessage.Text="There are no Coupon Codes";
				dgCouponCode.Visible=false ;
			}
		}
		#endregion
		
		#region "dgCouponCode_PageIndexChanged"
		// ***************************************************
		// Function Name: dgCouponCode_PageIndexChanged
		// Purpose: paging is used to change the dg result page number.
		// Created On: 06/Jul/05
		// ***************************************************
		private void dgCouponCode_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.dgCouponCode.CurrentPageIndex=e.NewPageIndex;
			this.BindCouponCode();
		}
		#endregion
		
		private void btnExport_Click(object sender, System.EventArgs e)
		{
			
			// No empty check is made, so an empty table downloads a file with no rows.
			clsMember obj=new clsMember();
			DataSet ds=obj.GetAllCouponCode();
			obj.dbclose();
			ExportDataSetToExcel(ds ,"CouponCodeReport.xls");
		}
		
		#region " ExportDataSetToExcel. "
		// ******************************************************
		// Function Name: ExportDataSetToExcel.
		// Purpose: This function is used for exporting data to excel.
		// Created On: 07-07-2005.
		// ******************************************************
		/// <summary>
		/// Sets appropriate Headers.
		/// </summary>
		/// <param name="ds">Dataset to binded to Page.</param>
		/// <param name="filename">contains the excel file name.</param>
		public static void ExportDataSetToExcel(DataSet ds, string filename)
		{
			// The file is an HTML table under an Excel content type; Excel opens it as a sheet.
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
					// End aborts the request so the page markup is not added after the table.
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
			this.dgCouponCode.PageIndexChanged +=new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgCouponCode_PageIndexChanged);
			this.dgCouponCode.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgCouponCode_ItemDataBound);
			this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		
		#region " Page Load Event. "
		// ***********************************************
		// Function Name: Page_Load
		// Purpose: Common page level events
		// Created On: 06/Jul/05
		// ***********************************************
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binding only on first load lets view state hold the grid across paging postbacks.
			if (!Page.IsPostBack)
				this.BindCouponCode();

		}
		#endregion
	}
}
