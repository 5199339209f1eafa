/*
 * Uploads a CSV of evaluation rows, loads it into the database one row at a time, and keeps a text
 * file holding the month and year of the latest evaluation date. Upload saves the posted file as
 * HVT\HVT.csv and enables the insert button. Insert reads that file, hands each row's seven fields
 * to clsAdmin.HVTInsert, and then disables itself. The text file is written on first load and
 * written again after each insert.
 */
namespace Classic
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.IO;
	
	/// <summary>
	///		Summary description for FileRead.
	/// </summary>
	public class FileRead : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlInputFile fileupload;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Button btnInsert;
		protected System.Web.UI.WebControls.Button btnUpload;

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
			this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
			this.btnInsert.Click += new System.EventHandler(this.btnInsert_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
				fnWriteTextFile();
		}

		private void btnInsert_Click(object sender, System.EventArgs e)
		{
			string filePaths=Server.MapPath("HVT\\HVT.csv"); 
			StreamReader FilesLines; 
			FilesLines = new StreamReader(filePaths, true);
			FilesLines.Close();
			FilesLines = File.OpenText(filePaths); 
			// The text is ended with exactly one newline, so the loop below, which stops before the last
			// piece, reads every row whether or not the file ends in a newline.
			string[] rows = (FilesLines.ReadToEnd().ToString().TrimEnd('\r', '\n') + "\n").Split('\n');
			int Isuccess=0;
			// Rows are split on plain commas with no quoting; a row that throws, for instance with
			// too few columns or an unparsable date, is skipped by the catch and not counted.
			for (int i=0;i<rows.GetUpperBound(0);i++) 
			{
				clsAdmin objclsAdmin=new clsAdmin();
				try
				{
					string[] cols=rows[i].ToString().Split(',');
					objclsAdmin.DtEvalDate=Convert.ToDateTime(cols[0].ToString().Trim());
					objclsAdmin.VcYear=cols[1].ToString().Trim();
					objclsAdmin.VcMake=cols[2].ToString().Trim();
					objclsAdmin.VcModel=cols[3].ToString().Trim();
					objclsAdmin.VcExcellent=cols[4].ToString().Trim();
					objclsAdmin.VcGood=cols[5].ToString().Trim();
					objclsAdmin.VcFair=cols[6].ToString().Trim();
					
					// Only a return of 0 from HVTInsert counts the row as saved.
					if(objclsAdmin.HVTInsert()==0)
						Isuccess=Isuccess+1;
				}
				catch(Exception)
				{
				}
				objclsAdmin.dbclose();
				objclsAdmin=null;
			}
			FilesLines.Close(); 
			// GetUpperBound equals the number of data rows here: three rows give four pieces and a
			// bound of 3, so two successful inserts lead to the second message. Both branches
			// disable insert until the next upload.
			if(Isuccess==rows.GetUpperBound(0))
			{
				lblMessage.Text="saved successfully";
				btnInsert.Enabled=false;
			}
			else
			{
				lblMessage.Text="saved successfully except unwanted data";
				btnInsert.Enabled=false;
			}
			fnWriteTextFile();
			
		}

		private void btnUpload_Click(object sender, System.EventArgs e) 
		{
			// Only the extension of the client's file name is checked, case-insensitively through
			// ToUpper, so "rows.Csv" passes.
			if(Path.GetExtension(Path.GetFileName(fileupload.PostedFile.FileName.ToString())).ToUpper()==".CSV")
			{
				// The upload replaces the fixed file name that btnInsert_Click reads, so insert
				// always loads the latest upload.
				File.Delete(Server.MapPath("HVT") + "\\HVT.csv");
				fileupload.PostedFile.SaveAs(Server.MapPath("HVT") + "\\HVT.csv");
				btnInsert.Enabled=true;
				lblMessage.Text="uploaded successfully";
			}
			else
			{
				lblMessage.Visible=true;
				lblMessage.Text="Invalid File Type";
			}
		}

		public void fnWriteTextFile()
		{
			string sMonthStr;
			int iYear;
			clsMake objMake=new clsMake();
			SqlDataReader dr=objMake.GetMaxEvalDate();
			
			// When the reader returns no row, the current month and year are used instead, so the
			// file is still written.
			if(dr.HasRows)
			{
				dr.Read();
				DateTime dMaxValDate=dr.GetDateTime(0);
				iYear=dMaxValDate.Year;
				sMonthStr=dMaxValDate.Date.ToString("MMM");
			}
			else
			{
				iYear=DateTime.Now.Date.Year;
				sMonthStr=DateTime.Now.Date.ToString("MMM");
			}
			
			objMake.dbclose();
			objMake=null;
			// "MMM" gives the culture's abbreviated month, placed directly before the four-digit
			// year with no separator.
			string sValue=sMonthStr + iYear;
			string sFilename=Server.MapPath("HVT\\MaxLastDate.txt");
			StreamWriter objWriter=null;
			FileStream objfileStream=null;
			try
			{
				// Both branches end in File.CreateText, which creates or truncates the file, so it
				// holds just this one line.
				if (File.Exists(sFilename))
				{
					objWriter = File.CreateText(sFilename);
					objWriter.WriteLine(sValue);
					objWriter.Close(); 
				}
				else
				{
					File.Create(sFilename).Close();
					objfileStream=null;
					objWriter = File.CreateText(sFilename);
					objWriter.WriteLine(sValue);
					objWriter.Close();
				}
			}
			catch(Exception ex)
			{
				string sErr=ex.ToString();
			}
			finally
			{
				try
				{
					objWriter.Close();
					objWriter=null;
					objfileStream=null;
				}
				catch(Exception)
				{
				}
			}
		}
	}
}
