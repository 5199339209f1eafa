/*
 * Runs a set of stored procedures, plus one free-text query, against the database named by the
 * ClassicautoDB app setting, and turns a DataTable into a client-side JavaScript array. Callers
 * first set VcYear, VcToYear and VcMake, which the query methods read as procedure parameters.
 * Each query method opens a new connection and stores it in the shared myConn field.
 * Reader-returning methods leave that connection open until the reader is closed or dbclose runs,
 * while DataSet methods close it themselves after filling. Exceptions raised inside the query step
 * are caught: the method returns null and puts the exception message in VcErrorMsg.
 */
using System;
using System.Data;
using System.Configuration;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.UI;
namespace Classic
{
    /// <summary>
    /// A call replaces myConn without closing the connection it held before. So dbclose only
    /// reaches the connection of the most recent call, and readers from earlier calls must be
    /// closed by whoever holds them.
    /// </summary>
    public class clsMake
    {
        private int intMake;
        /// <summary>
        /// Set by every query method and read only by dbclose.
        /// </summary>
        private SqlConnection myConn;
        /// <summary>
        /// Written in each catch block and never cleared on success, so it can still hold the
        /// message of an earlier failed call. Test the return value for null before reading it.
        /// </summary>
        private string vcErrorMsg;
        private string vcMake;
        private string vcToYear;
        private string vcYear;

        public clsMake()
        {
        }

        /// <summary>
        /// This is a function which takes a DataTable as input parameter and converts that DataTable into a Javascript Array.
        /// </summary>
        /// <param name="senderPage">ASPX Page which calls this function</param>
        /// <param name="dt">DataTable containing data</param>
        /// <param name="arrName">Name of the JavaScript Array to store data into</param>
        /// <param name="Key">Key to uniquely describe this function call being made</param>
        public void CsToJsArray(System.Web.UI.Page senderPage, DataTable dt, string arrName, string Key)
        {
         
            string keyScript = Key;
            string JScript = "<script language=JavaScript>\n";
            // A single numeric argument to the JavaScript Array constructor sets its length. For a
            // table of 3 rows and 2 columns this emits arrName = new Array(3), and the loop below
            // makes each of the three entries a new Array(2). With zero rows the outer array is
            // empty and no cell assignments follow.
            JScript += " " + arrName + " = new Array(" + dt.Rows.Count + ");\n";
            // The loop counter cnt is declared without var, so on the client it becomes a global
            // variable in non-strict script.
            JScript += " for(cnt=0;cnt<" + dt.Rows.Count + ";cnt++){";
            JScript += " " + arrName + "[cnt]=new Array(" + dt.Columns.Count + ");";
            JScript += "}\n";
            int i = 0;
            int j;
            // Loop through the DataTable filling the Javascript Array
            foreach (DataRow row in dt.Rows)
            {
                // Columns are addressed by ordinal, so the inner index j follows the column order
                // of the DataTable.
                for (j = 0; j < dt.Columns.Count; j++)
                {
                    // Each cell becomes a single-quoted JavaScript string. ToString turns DBNull
                    // into an empty string, and JavaScriptStringEncode escapes quotes, backslashes
                    // and control characters so the value cannot end the literal early. The result
                    // is passed through fdU, which must already be defined on the page when this
                    // block runs. A cell in row 1, column 0 holding Abc becomes
                    // arrName[1][0]=fdU('Abc');.
                    JScript += "" + arrName + "[" + i + "][" + j + "]=fdU('" + HttpUtility.JavaScriptStringEncode(row[j].ToString()) + "');";
                }
                // Ends each row's assignments with a newline. i counts rows by hand because
                // foreach supplies no index.
                JScript += "\n";
                i++;
            }
            JScript += "</script>";
            //Register this script with the page
            senderPage.RegisterClientScriptBlock(keyScript, JScript);
        }

        /// <summary>
        /// Closes and disposes only the connection held in myConn, which belongs to the most recent
        /// query call, and does nothing before any query has run. It may be called after a reader
        /// has already closed that connection, since Close on a closed SqlConnection has no effect.
        /// </summary>
        public void dbclose()
        {
            if (myConn != null)
            {
                myConn.Close();
                myConn.Dispose();
            }
        }

        /// <summary>
        /// Returns an open reader over GetAllIVMakes, or null on failure. The caller owns the
        /// reader and must close it; CloseConnection makes that also close the connection.
        /// </summary>
        public SqlDataReader GetAllIVMakes()
        {
            // The connection string comes from the ClassicautoDB app setting. If the setting is
            // absent, the failure surfaces at Open and the catch turns it into a null return.
            myConn = new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);
            SqlCommand myCommand = new SqlCommand("GetAllIVMakes", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;

            try
            {
                myConn.Open();
                // The connection is not closed on success because the reader needs it;
                // CloseConnection ties its lifetime to the reader's.
                return myCommand.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception e)
            {
                vcErrorMsg = e.Message;
                return null;
            }
            finally
            {
                // The finally runs after the reader has been created, so only the command is
                // released. The reader and its connection stay with the caller.
                myCommand.Dispose();
            }
        }

        public SqlDataReader GetAllIVMakesforFastAppCarYear()
        {
            myConn = new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);
            SqlCommand myCommand = new SqlCommand("GetAllIVMakesforFastAppCarYear", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;

            SqlParameter parFromYear = new SqlParameter("@vcFromYear", SqlDbType.NVarChar, 50);
            parFromYear.Value = vcYear;
            parFromYear.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parFromYear);

            SqlParameter parToYear = new SqlParameter("@vcToYear", SqlDbType.NVarChar, 50);
            parToYear.Value = vcToYear;
            parToYear.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parToYear);

            try
            {
                myConn.Open();
                return myCommand.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception e)
            {
                vcErrorMsg = e.Message;
                return null;
            }
            finally
            {
                myCommand.Dispose();
            }
        }

        public SqlDataReader GetAllIVMakesforYear()
        {
            myConn = new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);
            SqlCommand myCommand = new SqlCommand("GetAllIVMakesforYear", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;
            if (vcYear != null)
            {
                SqlParameter parYear = new SqlParameter("@vcYear", SqlDbType.NVarChar, 50);
                parYear.Value = vcYear;
                parYear.Direction = ParameterDirection.Input;
                myCommand.Parameters.Add(parYear);
            }

            try
            {
                myConn.Open();
                return myCommand.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception e)
            {
                vcErrorMsg = e.Message;
                return null;
            }
            finally
            {
                myCommand.Dispose();
            }
        }

        public SqlDataReader GetAllIVModelsforFastAppCarMakeAndYear()
        {
            myConn = new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);
            SqlCommand myCommand = new SqlCommand("GetAllIVModelsforFastAppCarMakeAndYear", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;

            if (vcYear != null)
            {
                SqlParameter parFromYear = new SqlParameter("@vcFromYear", SqlDbType.NVarChar, 50);
                parFromYear.Value = vcYear;
                parFromYear.Direction = ParameterDirection.Input;
                myCommand.Parameters.Add(parFromYear);
            }

            if (vcToYear != null)
            {
                SqlParameter parToYear = new SqlParameter("@vcToYear", SqlDbType.NVarChar, 50);
                parToYear.Value = vcToYear;
                parToYear.Direction = ParameterDirection.Input;
                myCommand.Parameters.Add(parToYear);
            }

            if (vcMake != null)
            {
                SqlParameter parYear = new SqlParameter("@vcMake", SqlDbType.NVarChar, 50);
                parYear.Value = vcMake;
                parYear.Direction = ParameterDirection.Input;
                myCommand.Parameters.Add(parYear);
            }

            try
            {
                myConn.Open();
                return myCommand.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception e)
            {
                vcErrorMsg = e.Message;
                return null;
            }
            finally
            {
                myCommand.Dispose();
            }
        }

        public SqlDataReader GetAllIVModelsforMake()
        {
            myConn = new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);
            SqlCommand myCommand = new SqlCommand("GetAllIVModelsforMake", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;

            if (vcMake != null)
            {
                SqlParameter parYear = new SqlParameter("@vcMake", SqlDbType.NVarChar, 50);
                parYear.Value = vcMake;
                parYear.Direction = ParameterDirection.Input;
                myCommand.Parameters.Add(parYear);
            }

            try
            {
                myConn.Open();
                return myCommand.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception e)
            {
                vcErrorMsg = e.Message;
                return null;
            }
            finally
            {
                myCommand.Dispose();
            }
        }

        public SqlDataReader GetAllIVModelsforMakeAndYear()
        {
            myConn = new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);
            SqlCommand myCommand = new SqlCommand("GetAllIVModelsforMakeAndYear", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;

            SqlParameter parYear = new SqlParameter("@vcYear", SqlDbType.NVarChar, 50);
            parYear.Value = vcYear;
            parYear.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parYear);

            SqlParameter parMake = new SqlParameter("@vcMake", SqlDbType.NVarChar, 50);
            parMake.Value = vcMake;
            parMake.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parMake);

            try
            {
                myConn.Open();
                return myCommand.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception e)
            {
                vcErrorMsg = e.Message;
                return null;
            }
            finally
            {
                myCommand.Dispose();
            }
        }

        /// <summary>
        /// Same procedure as GetAllIVYearsDS, but streamed through a reader that the caller must
        /// close.
        /// </summary>
        public SqlDataReader GetAllIVYears()
        {
            myConn = new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);
            SqlCommand myCommand = new SqlCommand("GetAllIVYears", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;

            try
            {
                myConn.Open();
                return myCommand.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception e)
            {
                vcErrorMsg = e.Message;
                return null;
            }
            finally
            {
                myCommand.Dispose();
            }
        }

        /// <summary>
        /// Buffers the GetAllIVYears result into a DataSet table named Years and closes the
        /// connection itself, so no dbclose is needed after a successful call.
        /// </summary>
        public DataSet GetAllIVYearsDS()
        {
            myConn = new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);
            SqlCommand myCommand = new SqlCommand("GetAllIVYears", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;

            DataSet myDS = new DataSet();
            SqlDataAdapter myAdapter = new SqlDataAdapter();
            try
            {
                // Because the connection is opened before Fill, the adapter leaves it open
                // afterwards, which is why the explicit Close follows. If Fill throws, that Close
                // is skipped and the connection stays in myConn until dbclose runs.
                myConn.Open();
                myAdapter.SelectCommand = myCommand;
                myAdapter.Fill(myDS, "Years");
                myConn.Close();
                return myDS;
            }
            catch (Exception e)
            {
                // On failure the partly filled DataSet is disposed and null is returned, so
                // callers get either the whole result or nothing.
                myAdapter.Dispose();
                myDS.Dispose();
                vcErrorMsg = e.Message;
                return null;
            }
            finally
            {
                myCommand.Dispose();
            }
        }

        public DataSet GetMakesforYear()
        {
            myConn = new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);
            SqlCommand myCommand = new SqlCommand("GetAllIVMakesforYear", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter parYear = new SqlParameter("@vcYear", SqlDbType.NVarChar, 50);
            parYear.Value = vcYear;
            parYear.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parYear);

            DataSet myDS = new DataSet();
            SqlDataAdapter myAdapter = new SqlDataAdapter();
            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();
                myAdapter.SelectCommand = myCommand;
                myAdapter.Fill(myDS, "Makes");
                myConn.Close();
                return myDS;
            }
            catch (Exception e)
            {
                myAdapter.Dispose();
                myDS.Dispose();
                vcErrorMsg = e.Message;
                return null;
            }
            finally
            {
                myCommand.Dispose();
            }
        }

        /// <summary>
        /// DataSet counterpart of GetAllIVMakesforFastAppCarYear. Both year parameters are always
        /// sent, and the rows land in a table named Makes.
        /// </summary>
        public DataSet GetMakesforYearFastCarApp()
        {
            myConn = new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);
            SqlCommand myCommand = new SqlCommand("GetAllIVMakesforFastAppCarYear", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;

            SqlParameter parFromYear = new SqlParameter("@vcFromYear", SqlDbType.NVarChar, 50);
            parFromYear.Value = vcYear;
            parFromYear.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parFromYear);

            SqlParameter parToYear = new SqlParameter("@vcToYear", SqlDbType.NVarChar, 50);
            parToYear.Value = vcToYear;
            parToYear.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parToYear);

            DataSet myDS = new DataSet();
            SqlDataAdapter myAdapter = new SqlDataAdapter();
            try
            {
                myConn.Open();
                myAdapter.SelectCommand = myCommand;
                myAdapter.Fill(myDS, "Makes");
                myConn.Close();
                return myDS;
            }
            catch (Exception e)
            {
                myAdapter.Dispose();
                myDS.Dispose();
                vcErrorMsg = e.Message;
                return null;
            }
            finally
            {
                myCommand.Dispose();
            }
        }

        /// <summary>
        /// Returns a reader over GetMaxEvalDate with no parameters. As with the other readers,
        /// closing the reader also closes its connection.
        /// </summary>
        public SqlDataReader GetMaxEvalDate()
        {
            myConn = new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);
            SqlCommand myCommand = new SqlCommand("GetMaxEvalDate", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;

            try
            {
                myConn.Open();
                return myCommand.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception e)
            {
                vcErrorMsg = e.Message;
                return null;
            }
            finally
            {
                myCommand.Dispose();
            }
        }

        public DataSet GetModelsforMakeAndYear()
        {
            myConn = new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);
            SqlCommand myCommand = new SqlCommand("GetAllIVModelsforMakeAndYear", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;

            SqlParameter parMake = new SqlParameter("@vcMake", SqlDbType.NVarChar, 50);
            parMake.Value = vcMake;
            parMake.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parMake);

            SqlParameter parYear = new SqlParameter("@vcYear", SqlDbType.NVarChar, 50);
            parYear.Value = vcYear;
            parYear.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parYear);

            DataSet myDS = new DataSet();
            SqlDataAdapter myAdapter = new SqlDataAdapter();
            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();

                myAdapter.SelectCommand = myCommand;
                myAdapter.Fill(myDS, "Models");
                myConn.Close();
                return myDS;
            }
            catch (Exception e)
            {
                myAdapter.Dispose();
                myDS.Dispose();
                vcErrorMsg = e.Message;
                return null;
            }
            finally
            {
                myCommand.Dispose();
            }
        }

        /// <summary>
        /// DataSet counterpart of GetAllIVModelsforFastAppCarMakeAndYear with the same rule: each
        /// filter is sent only when its field is not null. The rows land in a table named Models.
        /// </summary>
        public DataSet GetModelsforMakeYearFastCarApp()
        {
            myConn = new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);
            SqlCommand myCommand = new SqlCommand("GetAllIVModelsforFastAppCarMakeAndYear", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;

            if (vcYear != null)
            {
                SqlParameter parFromYear = new SqlParameter("@vcFromYear", SqlDbType.NVarChar, 50);
                parFromYear.Value = vcYear;
                parFromYear.Direction = ParameterDirection.Input;
                myCommand.Parameters.Add(parFromYear);
            }
            if (vcToYear != null)
            {
                SqlParameter parToYear = new SqlParameter("@vcToYear", SqlDbType.NVarChar, 50);
                parToYear.Value = vcToYear;
                parToYear.Direction = ParameterDirection.Input;
                myCommand.Parameters.Add(parToYear);
            }
            if (vcMake != null)
            {
                SqlParameter parMake = new SqlParameter("@vcMake", SqlDbType.NVarChar, 50);
                parMake.Value = vcMake;
                parMake.Direction = ParameterDirection.Input;
                myCommand.Parameters.Add(parMake);
            }

            DataSet myDS = new DataSet();
            SqlDataAdapter myAdapter = new SqlDataAdapter();
            try
            {
                myConn.Open();

                myAdapter.SelectCommand = myCommand;
                myAdapter.Fill(myDS, "Models");
                myConn.Close();
                return myDS;
            }
            catch (Exception e)
            {
                myAdapter.Dispose();
                myDS.Dispose();
                vcErrorMsg = e.Message;
                return null;
            }
            finally
            {
                myCommand.Dispose();
            }
        }

        /// <summary>
        /// Runs the given text as a single SQL batch. The result goes into a table named "Years"
        /// whatever the query selects, and further result sets go into tables named "Years1",
        /// "Years2" and so on.
        /// </summary>
        public DataSet GetQueryDataSet(string queryScript)
        {
            // Unlike the other methods, this one runs whatever string the caller passes as plain
            // SQL with no parameters, so any values must already be written into the text.
            myConn = new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);
            SqlCommand myCommand = new SqlCommand(queryScript, myConn);
            myCommand.CommandType = CommandType.Text;

            DataSet myDS = new DataSet();
            SqlDataAdapter myAdapter = new SqlDataAdapter();
            try
            {
                myConn.Open();
                myAdapter.SelectCommand = myCommand;
                myAdapter.Fill(myDS, "Years");
                myConn.Close();
                return myDS;
            }
            catch (Exception e)
            {
                myAdapter.Dispose();
                myDS.Dispose();
                vcErrorMsg = e.Message;
                return null;
            }
            finally
            {
                myCommand.Dispose();
            }
        }

        /// <summary>
        /// Returns a reader over MakeSelectAll, or null on failure; closing the reader also closes
        /// its connection.
        /// </summary>
        public SqlDataReader MakeSelectAll()
        {
            myConn = new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);
            SqlCommand myCommand = new SqlCommand("MakeSelectAll", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;
            try
            {
                myConn.Open();
                return myCommand.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception e)
            {
                vcErrorMsg = e.Message;
                return null;
            }
        }

        public int IntMake
        {
            get
            {
                return intMake;
            }
            set
            {
                intMake = value;
            }
        }

        /// <summary>
        /// Holds the message of the last exception caught by any query method on this instance.
        /// </summary>
        public string VcErrorMsg
        {
            get
            {
                return vcErrorMsg;
            }
            set
            {
                vcErrorMsg = value;
            }
        }

        public string VcMake
        {
            get
            {
                return vcMake;
            }
            set
            {
                vcMake = value;
            }
        }

        public string VcToYear
        {
            get
            {
                return vcToYear;
            }
            set
            {
                vcToYear = value;
            }
        }

        public string VcYear
        {
            get
            {
                return vcYear;
            }
            set
            {
                vcYear = value;
            }
        }
    }
}
