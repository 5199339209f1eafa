/*
 * Answers lookup requests with plain text. Page_Load picks one of four fixed SELECT statements
 * from the pgFunction parameter and adds a WHERE clause on year, make or both. generateAndWrite
 * then runs it with those values as SQL parameters and writes the first column of each row. The
 * filter values come from request parameters read during OnInit, before Page_Load runs.
 */
using System;
using System.Data;
using System.Web;
using System.Data.SqlClient;
namespace Classic
{
	/// <summary>
	/// Summary description for getdata.
	/// </summary>
	public class getdata :System.Web.UI.Page
	{

		private int _intHVTMake = 0;
		private int _intHVTModel = 0;
		private string _strHVTMake = "";
		private string _strHVTModel = "";
		private string _strSQL = "";
		private string _strYear="";
		public string colDelim = char.ConvertFromUtf32(126);
		/// <summary>
		/// rowDelim is written after every value, including the last one.
		/// </summary>
		public string rowDelim = char.ConvertFromUtf32(94);

		public int intHVTMake
		{
			get { return _intHVTMake; }
			set { _intHVTMake = value; }
		}

		public int intHVTModel
		{
			get { return _intHVTModel; }
			set { _intHVTModel = value; }
		}

		public string strHVTMake
		{
			get { return _strHVTMake; }
			set { _strHVTMake = value; }
		}

		public string strHVTModel
		{
			get { return _strHVTModel; }
			set { _strHVTModel = value; }
		}

		public string strSQL
		{
			get { return _strSQL; }
			set { _strSQL = value; }
		}

		public string strYear
		{
			get { return _strYear; }
			set { _strYear = value; }
		}


		public SqlConnection cn;
		public void generateAndWrite() 
		{
			cn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);
			cn.Open();;

			IDataReader dr;
			SqlCommand cmd = new SqlCommand(_strSQL, cn);
			// Both parameters are added whichever query runs; a null value is replaced with empty
			// text, because a parameter left null is sent without a value.
			cmd.Parameters.AddWithValue("@vcYear", _strYear == null ? "" : _strYear);
			cmd.Parameters.AddWithValue("@vcMake", _strHVTMake == null ? "" : _strHVTMake);
			// CloseConnection makes dr.Close() below close cn as well.
			dr= cmd.ExecuteReader(CommandBehavior.CloseConnection);

			while (dr.Read())
			{				
				Response.Write(dr[0]);
				Response.Write(rowDelim);
			} 
			dr.Close();
		} 

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent also copies intHVTMake, strHVTMake, strHVTModel, intHVTModel and
		/// strYear from the request into the fields, so they are set before Page_Load builds the
		/// query; strYear becomes "" when absent, which the Length checks below rely on.
		/// </summary>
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
			this.Load += new System.EventHandler(this.Page_Load);
			_intHVTMake = System.Convert.ToInt32(Request["intHVTMake"]);
			_strHVTMake = Request["strHVTMake"];
			_strHVTModel=Request["strHVTModel"];
			_intHVTModel = System.Convert.ToInt32(Request["intHVTModel"]);
			_strYear = Request["strYear"] == null ? "" : Request["strYear"];

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			string pgFunction = Request["pgFunction"];
			string optionalPredicate = "";
			// Only a first request produces output; a postback, or a pgFunction other than "1" to
			// "4", writes nothing.
			if (IsPostBack == false) 
			{
				switch (pgFunction)
				{
					case "1":
						_strSQL = " select distinct vcMake from tblHVT ";
						// The year filter is added only for a non-empty strYear; with strYear ""
						// the query lists every make in tblHVT.
						optionalPredicate = strYear.Length > 0 ? " vcYear = @vcYear" : "";
						_strSQL = _strSQL + (optionalPredicate.Length > 0 ? " WHERE " + optionalPredicate : "");
						generateAndWrite();
						break;
					case "2":
						_strSQL=	" select distinct vcModel from tblHVT " ;
						// optionalPredicate starts empty, so this line adds no AND and the next
						// one does: year and make are both always filtered, and an empty year
						// matches only rows whose vcYear equals "".
						optionalPredicate = optionalPredicate + (optionalPredicate.Length > 0 ? " AND " : "") + " vcYear = @vcYear"; 
						optionalPredicate = optionalPredicate + (optionalPredicate.Length > 0 ? " AND " : "") + " vcMake = @vcMake"; 
						_strSQL = _strSQL + " WHERE " + optionalPredicate;
						generateAndWrite();
						break;

					case "3":
						_strSQL=	" select distinct vcMake FROM tblMake INNER JOIN " +
									"tblModel ON tblMake.intMake = tblModel.intMake " ;
						optionalPredicate = strYear.Length > 0 ? " vcYear = @vcYear" : "";
						_strSQL = _strSQL + (optionalPredicate.Length > 0 ? " WHERE " + optionalPredicate : "");
						generateAndWrite();
						break;

					case "4":
						_strSQL=	" select distinct vcModel FROM tblMake INNER JOIN " +
									"tblModel ON tblMake.intMake = tblModel.intMake " ;
						// Filters by make only; strYear plays no part in this query.
						optionalPredicate = optionalPredicate + (optionalPredicate.Length > 0 ? " AND " : "") + " vcMake = @vcMake"; 
						_strSQL = _strSQL + " WHERE " + optionalPredicate;
						generateAndWrite();
						break;
				}
			} 
		}
	}
}
