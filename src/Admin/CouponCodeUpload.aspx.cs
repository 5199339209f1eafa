/*
 * Takes an uploaded Excel workbook of coupon codes, saves it under the CouponCodes folder, reads
 * the sheet named Sheet1 through the Jet OLE DB provider and shows its rows in the grid. Each grid
 * row is then turned into a clsMember with code, value and expiry date and saved with
 * CouponCodeInsert. The page redirects to the coupon list with status=all when every row was
 * inserted and status=some otherwise. Validation and exception texts come back as a string that
 * the button handler puts in the label.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.Common;
namespace Classic.Admin
{
	/// <summary>
	/// Summary description for CouponCodeUpload.
	/// </summary>
	public class CouponCodeUpload : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlInputFile uploadCoupons;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.DataGrid dgCouponCodes;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
		}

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
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strFileName = uploadCoupons.PostedFile.FileName.ToString();
			
			if(strFileName !="")
				lblMessage.Text =UploadExcelToSQL(strFileName);
			else
				lblMessage.Text = "Please select excel file";	
		}
		
		/// <summary>
		/// Returns the label text: an error message, or "" when the sheet has no rows; when rows
		/// exist it redirects instead of returning normally.
		/// </summary>
		private string UploadExcelToSQL(string strFileName)
		{
			if(strFileName == "")
				return "Invalid filename supplied";
			if( uploadCoupons.PostedFile.ContentLength == 0 )
				return "Invalid file content";
			
			string strExtn = System.IO.Path.GetExtension(strFileName);
			// Only ".xls" and ".XLS" pass, so ".Xls" or ".xlsx" gets "Invalid file type".
			if(strExtn ==".xls" ||strExtn ==".XLS")// Check file Extenstion
			{				
				try
				{
					// GetFileName drops any client-side folder path, so the workbook is stored
					// under CouponCodes by its bare name.
					strFileName = System.IO.Path.GetFileName(strFileName);				
					uploadCoupons.PostedFile.SaveAs (Server.MapPath("../CouponCodes/")+"\\"+ strFileName);

					string strSQLConn;
					OleDbConnectionStringBuilder objxlBuilder = new OleDbConnectionStringBuilder();
					objxlBuilder.Provider = "Microsoft.Jet.OLEDB.4.0";
					// Must name the same path SaveAs wrote, so Jet opens the workbook just saved.
					objxlBuilder.DataSource = Server.MapPath("../CouponCodes/")+ "\\"+ strFileName;
					// Excel 8.0 selects the Excel 97-2003 format; with no HDR setting Jet treats
					// the first row as column headers.
					objxlBuilder["Extended Properties"] = "Excel 8.0;";
					strSQLConn = objxlBuilder.ConnectionString;
						
					OleDbConnection objxlCon = new OleDbConnection(strSQLConn);
					objxlCon.Open();
					OleDbCommand objxlCmd = new OleDbCommand("SELECT * FROM [Sheet1$]", objxlCon);
					OleDbDataAdapter dataAdapter = new OleDbDataAdapter();
					dataAdapter.SelectCommand = objxlCmd;
					DataSet ds = new DataSet();
					dataAdapter.Fill(ds, "CouponCodes");
					// The insert loop reads values back from the grid cells, so the sheet's
					// columns must be in the order code, value, expiry date.
					dgCouponCodes.DataSource=ds.Tables[0];
					dgCouponCodes.DataBind();
					
					objxlCon.Close();
					objxlCon=null;
					if(dgCouponCodes.Items.Count>0)
					{
						int i=0;
						foreach (DataGridItem drItem in dgCouponCodes.Items)
						{
							clsMember objMember = new clsMember();
							
							// A conversion or insert error on one row is caught so the loop goes
							// on; that row is simply not counted in i.
							try
							{
								objMember.VcCouponCode=(drItem.Cells[0].Text);
								// Convert uses the server's current culture, so "25.00" gives
								// 25.00m, while a blank cell throws and the row is skipped.
								objMember.SMValue=Convert.ToDecimal(drItem.Cells[1].Text);
								objMember.DtExpDate= Convert.ToDateTime(drItem.Cells[2].Text);
								int intResult = objMember.CouponCodeInsert();
								if(intResult == (int)enumResultType.Success)
									i++;
							}
							catch(Exception)
							{
							}
							finally
							{
								// The finally block calls dbclose for every row, whether or not
								// its insert worked.
								objMember.dbclose();
								objMember=null;		
							}
						}
						// Example: 10 rows with 8 successful inserts gives i = 8, so the redirect
						// carries status=some.
						if(i ==dgCouponCodes.Items.Count)
							Response.Redirect("CouponCodes_list.aspx?status=all&nav=CCM");
						else
							Response.Redirect("CouponCodes_list.aspx?status=some&nav=CCM");

					}
					return "";
				}
				catch(Exception ex)
				{
					// Failures while saving, opening or reading the workbook are shown to the
					// admin as the exception message.
					return ex.Message;
				}
			}
			else
				return "Invalid file type";
			
		}
	}
}
