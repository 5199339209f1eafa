namespace Classic.valbeVo
{
	using System;
	using System.Data;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using System.Data.OleDb;

	/// <summary>
	/// This screen is used to upload the CouponCodeUpload Excel Sheet
	/// </summary>
	public class CouponCodeUpload : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgCouponCodes;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.HtmlControls.HtmlInputFile uploadCoupons;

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
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{   
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
		}
		
		private string UploadExcelToSQL(string strFileName)
		{
			string strIMPMessage = "";
			// An empty name or zero-length upload is rejected before anything is written to disk.
			if (strFileName == "")
				strIMPMessage = "Invalid filename supplied";
			else if (uploadCoupons.PostedFile.ContentLength == 0)
				strIMPMessage = "Invalid file content";
			else 
			{
				// The extension match is case-sensitive, so only ".xls" and ".XLS" are accepted;
				// other casings fall to "Invalid file type".
				switch (System.IO.Path.GetExtension(strFileName))
				{
					case ".xls":
					case ".XLS":
						try 
						{
							OleDbConnection xlsCnnn;			//OLE db connection to the newly uploaded Excel File
							OleDbCommand dbCommand;				//Command object used to excute the excel command
							OleDbDataAdapter dbAdapter;			
							DataSet dsExcel;					//Used to load the excel spreadsheet

							// Only the bare file name is kept, so the file always lands in the
							// CouponCodes folder and a file with the same name there is replaced.
							strFileName = System.IO.Path.GetFileName(strFileName);
							uploadCoupons.PostedFile.SaveAs(Server.MapPath("../CouponCodes/") + "\\" + strFileName);

							//Creating the OLE DB connection object to the uploaded Excel
							xlsCnnn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;"+"Data Source=" + Server.MapPath("../CouponCodes/")+"\\"+strFileName+";"+"Extended Properties=Excel 8.0; ");
							
							// open the connection 
							xlsCnnn.Open();
							
							//OleDbCommand with the Sheet1$ as value because by default in Excel Worksheet is named Sheet1. 
							//If you see more then one spread in your excel for example, then make this Sheet2$ or name of your spread
							dbCommand = new OleDbCommand("SELECT * FROM [Sheet1$]",xlsCnnn);
							dbAdapter = new OleDbDataAdapter();
							dbAdapter.SelectCommand = dbCommand;
							dsExcel = new DataSet();
							
							//Filling the DataSet or populatind the data from Excel
							dbAdapter.Fill(dsExcel,"CouponCodes");
							// Rows are shown through the grid and then read back from its cells,
							// so each cell is HTML-encoded text as bound.
							dgCouponCodes.DataSource = dsExcel.Tables[0];
							dgCouponCodes.DataBind();
							xlsCnnn.Close();
							xlsCnnn = null;

							// Column 0 is the code, column 1 the value, column 2 the expiry date.
							if (dgCouponCodes.Items.Count > 0)
							{
								int intCount =0;
								foreach (DataGridItem dgItem in dgCouponCodes.Items)
								{
									// Each row gets its own object; a bad row is swallowed by the
									// empty catch and just not counted, so one failure does not
									// stop the import.
									clsMember objMember = new clsMember();
									try
									{
										objMember.VcCouponCode=dgItem.Cells[0].Text;
										objMember.SMValue= System.Convert.ToDecimal(dgItem.Cells[1].Text);
										objMember.DtExpDate = System.Convert.ToDateTime(dgItem.Cells[2].Text);
										if(objMember.CouponCodeInsert() == 0)
											intCount++;
									}
									catch
									{
									}
									objMember.dbclose();
									objMember = null;
								}

								// Comparing successes to row count picks the status reported on
								// the list page: all rows imported or only some.
								if (intCount == dgCouponCodes.Items.Count)
									Response.Redirect("CouponCodes_list.aspx?status=all&nav=CCM");
								else
									Response.Redirect("CouponCodes_list.aspx?status=some&nav=CCM");
							}
							// Reached only for an empty sheet, since both redirects end the
							// response.
							strIMPMessage = "";
						}
						catch (Exception Ex)
						{
							// Any failure opening or reading the workbook is shown to the admin as
							// the exception message.
							strIMPMessage = Ex.Message;
						}
                        break;
					default:
						strIMPMessage = "Invalid file type";
						break;
				}
			}
			return strIMPMessage;
		}

		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// load uploaded XLS file name into String.
			string strFileName = uploadCoupons.PostedFile.FileName.ToString();
			
			//Check Extension and content of the File whether Excel or not
			if (strFileName != "") 
			{
				lblMessage.Text = UploadExcelToSQL(strFileName);
			}
			else
				lblMessage.Text = "Please select excel file";
		}		
	}
}
