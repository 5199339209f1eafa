/*
 * Most methods here wrap one stored procedure each, covering administrator accounts, HVT records,
 * members, testimonials, bug reports, makes and models, the payout date, newsletter data and a
 * vehicle report; a static helper appends text to a daily log file. Callers set the public
 * properties first and then call a method, which opens a fresh connection (kept in the shared
 * myConn field), copies the matching fields into typed parameters and runs the procedure. Methods
 * returning int give 0 when no exception occurred and 1 otherwise, with the exception message in
 * VcErrorMsg, while outcomes the procedure reports come back through IntSuccess and other output
 * fields. List methods return a filled DataSet or null, and detail methods return an open
 * SqlDataReader or null; the reader's connection closes when the caller closes the reader.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;

namespace Classic
{
    public class clsAdmin
    {
        #region DECLARATION

        /// <summary>
        /// Holds only the connection created by the most recent database call, because every method
        /// assigns a new SqlConnection here. After a reader-returning call it points at that
        /// reader's still-open connection until the next call overwrites it. dbclose acts on
        /// whichever connection it holds at that moment, never on connections from earlier calls.
        /// </summary>
        System.Data.SqlClient.SqlConnection myConn;

        private DateTime dtDate;
        private DateTime dtEvalDate;
        /// <summary>
        /// Posting date for TestimonialInsert and UpdateTestimonial, sent as a DateTime parameter;
        /// the unset-value range rule described for dtDate applies here as well, so callers must
        /// assign it before either call.
        /// </summary>
        private DateTime dtPost;
        /// <summary>
        /// Administrator key. AdminLogin writes it from its output parameter, and GetAdminDetails,
        /// AdminUpdate and DeleteAdmin read it to pick the row. When the login output comes back as
        /// DBNull the previous value stays in place.
        /// </summary>
        private int intAdmin;
        private int intBugReport;
        private long intID;
        /// <summary>
        /// Make key, read by GetMakeDetails, UpdateMakeDetails and DeleteMake to pick a make, and
        /// by UpdateModelDetails and ModelInsert to tie a model to its make.
        /// </summary>
        private int intMake;
        private int intModel;
        private int intStatus;
        private int intSuccess;
        private int intTestmonialid;
        private string vcDescription;
        private string vcEmail;
        /// <summary>
        /// Receives the exception message whenever a database method catches an error. Nothing ever
        /// clears it, so it is meaningful only right after a method has signalled failure by
        /// returning 1 or null.
        /// </summary>
        private string vcErrorMsg;
        private string vcExcellent;
        private string vcFair;
        private string vcGood;
        /// <summary>
        /// Search text for both member searches, sent as a VarChar of 25 characters.
        /// </summary>
        private string vcKeyWord;
        private string vcLocation;
        /// <summary>
        /// Make name with several roles: an optional filter in AdminHVTManagement (sent only when
        /// not null), an HVT value in HVTInsert, and the make name in UpdateMakeDetails and
        /// MakeInsert.
        /// </summary>
        private string vcMake;
        private string vcModel;
        private string vcName;
        /// <summary>
        /// Input to AdminLogin, AdminInsert and AdminUpdate, declared there as 12 characters.
        /// AdminForgotPassword overwrites it with the value its procedure returns, so after that
        /// call it no longer holds what the caller set.
        /// </summary>
        private string vcPassword;
        private string vcUsername;
        private string vcUserType;
        /// <summary>
        /// Year as free text. AdminHVTManagement adds it as a filter only when it is not null, so
        /// an empty string is still sent as a filter while null leaves the parameter to the
        /// procedure's default; HVTInsert always sends it.
        /// </summary>
        private string vcYear;

        /// <summary>
        /// PayoutDate
        /// </summary>
        public DateTime DtDate
        {
            get { return this.dtDate; }
            set { this.dtDate = value; }
        }
        /// <summary>
        /// EvalDate
        /// </summary>
        public DateTime DtEvalDate
        {
            get { return this.dtEvalDate; }
            set { this.dtEvalDate = value; }
        }
        /// <summary>
        /// DatePost
        /// </summary>
        public DateTime DtPost
        {
            get { return this.dtPost; }
            set { this.dtPost = value; }
        }
        /// <summary>
        /// Admin
        /// </summary>
        public int IntAdmin
        {
            get { return this.intAdmin; }
            set { this.intAdmin = value; }
        }
        /// <summary>
        /// BugReport
        /// </summary>
        public int IntBugReport
        {
            get { return this.intBugReport; }
            set { this.intBugReport = value; }
        }
        /// <summary>
        /// HVT ID
        /// </summary>
        public long IntID
        {
            get { return this.intID; }
            set { this.intID = value; }
        }
        /// <summary>
        /// Make
        /// </summary>
        public int IntMake
        {
            get { return this.intMake; }
            set { this.intMake = value; }
        }
        /// <summary>
        /// Model
        /// </summary>
        public int IntModel
        {
            get { return this.intModel; }
            set { this.intModel = value; }
        }
        /// <summary>
        /// Status
        /// </summary>
        public int IntStatus
        {
            get { return this.intStatus; }
            set { this.intStatus = value; }
        }
        /// <summary>
        /// Success
        /// </summary>
        public int IntSuccess
        {
            get { return this.intSuccess; }
            set { this.intSuccess = value; }
        }
        /// <summary>
        /// Testmonial ID
        /// </summary>
        public int IntTestmonialid
        {
            get { return this.intTestmonialid; }
            set { this.intTestmonialid = value; }
        }
        /// <summary>
        /// Description
        /// </summary>
        public string VcDescription
        {
            get { return this.vcDescription; }
            set { this.vcDescription = value; }
        }
        /// <summary>
        /// Email
        /// </summary>
        public string VcEmail
        {
            get { return this.vcEmail; }
            set { this.vcEmail = value; }
        }
        /// <summary>
        /// ErrorMsg
        /// </summary>
        public string VcErrorMsg
        {
            get { return this.vcErrorMsg; }
            set { this.vcErrorMsg = value; }
        }
        /// <summary>
        /// Excellent
        /// </summary>
        public string VcExcellent
        {
            get { return this.vcExcellent; }
            set { this.vcExcellent = value; }
        }
        /// <summary>
        /// Fair
        /// </summary>
        public string VcFair
        {
            get { return this.vcFair; }
            set { this.vcFair = value; }
        }
        /// <summary>
        /// Good
        /// </summary>
        public string VcGood
        {
            get { return this.vcGood; }
            set { this.vcGood = value; }
        }
        /// <summary>
        /// KeyWord
        /// </summary>
        public string VcKeyWord
        {
            get { return this.vcKeyWord; }
            set { this.vcKeyWord = value; }
        }
        /// <summary>
        /// Location
        /// </summary>
        public string VcLocation
        {
            get { return this.vcLocation; }
            set { this.vcLocation = value; }
        }
        /// <summary>
        /// vcMake
        /// </summary>
        public string VcMake
        {
            get { return this.vcMake; }
            set { this.vcMake = value; }
        }
        /// <summary>
        /// Model
        /// </summary>
        public string VcModel
        {
            get { return this.vcModel; }
            set { this.vcModel = value; }
        }
        /// <summary>
        /// Name
        /// </summary>
        public string VcName
        {
            get { return this.vcName; }
            set { this.vcName = value; }
        }
        /// <summary>
        /// Password
        /// </summary>
        public string VcPassword
        {
            get { return this.vcPassword; }
            set { this.vcPassword = value; }
        }
        /// <summary>
        /// Username
        /// </summary>
        public string VcUsername
        {
            get { return this.vcUsername; }
            set { this.vcUsername = value; }
        }
        /// <summary>
        /// UserType
        /// </summary>
        public string VcUserType
        {
            get { return this.vcUserType; }
            set { this.vcUserType = value; }
        }
        /// <summary>
        /// Year
        /// </summary>
        public string VcYear
        {
            get { return this.vcYear; }
            set { this.vcYear = value; }
        }
        #endregion
        /// <summary>
        /// Error log
        /// </summary>
        /// <param name="logText">logText</param>
        public static void WriteLog(string filename, string logText)
        {
            // Only the exact empty string is skipped. A null logText is not equal to "" and is
            // still written; string concatenation treats null as empty, so the entry ends right
            // after the dash.
            if (logText != "")
            {
                // Each entry takes the form "[current time]: filename -text", with the time in the
                // current culture's default format and no space between the dash and the text.
                logText = "[" + DateTime.Now.ToString() + "]: " + filename + " -" + logText;

                // Folder prefix from the ErrorLogPath app setting. It is concatenated directly
                // with the file name, so it must end with a path separator, or the date-based name
                // is joined onto the last folder name. If the setting is missing, the prefix is
                // null and the bare file name resolves against the working directory.
                string dpath = System.Configuration.ConfigurationSettings.AppSettings["ErrorLogPath"];
                StreamWriter oSW = null;
                FileStream oFS = null;
                string sDate = "";

                try
                {
                    // Gives one file per day. The short date string in the current culture has its
                    // slashes removed, so every entry from the same day goes to the same file. In
                    // a culture whose short date uses other separators, those separators stay in
                    // the name.
                    sDate = DateTime.Now.Date.ToShortDateString().Replace("/", "");
                    sDate = dpath + sDate + ".txt";

                    // When the day's file already exists, AppendText keeps its earlier entries and
                    // adds this one at the end.
                    if (System.IO.File.Exists(sDate))
                    {
                        oSW = File.AppendText(sDate);
                        oSW.WriteLine(logText);
                        oSW.Close();
                    }
                    else
                    {
                        // Creates an empty file and closes it straight away, releasing the handle
                        // so CreateText can open the same path; CreateText then writes the first
                        // entry of the day.
                        File.Create(sDate).Close();

                        oFS = null;
                        oSW = File.CreateText(sDate);
                        oSW.WriteLine(logText);
                        oSW.Close();
                    }
                }
                catch (Exception ee)
                {
                    // Any I/O or configuration failure is absorbed here. The message goes only
                    // into a local variable, so logging never throws to the caller and a failed
                    // write leaves no trace.
                    string sMessage = ee.ToString();
                }
                finally
                {
                    try
                    {
                        // Closing a StreamWriter that is already closed is allowed, so this
                        // repeats harmlessly after either branch. If the writer was never created,
                        // the resulting exception is absorbed by the inner catch below.
                        oSW.Close();
                        oSW = null;
                        oFS = null;
                    }
                    catch (Exception eOut)
                    {
                        eOut.ToString();
                    }
                }
            }
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public clsAdmin()
        {
        }

        #region  ADMIN
        /// <summary>
        /// Admin Login
        /// </summary>
        /// <returns></returns>
        public int AdminLogin()
        {
            // Every call builds its own connection from the connection string stored under the
            // app-setting key shown, replacing whatever myConn held before. Every other database
            // method in the class repeats this step.
            myConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);

            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("AdminLogin", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;
            System.Data.SqlClient.SqlParameter parameter;

            // Username and password go in as VarChar sized 20 and 12, and ADO.NET sends at most
            // that many characters of a longer string. A null field is sent as an unsupplied
            // parameter, so the procedure uses its default or raises an error, which lands in the
            // catch.
            parameter = new SqlParameter("@vcUsername", SqlDbType.VarChar, 20);
            parameter.Value = this.vcUsername;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            parameter = new SqlParameter("@vcPassword", SqlDbType.VarChar, 12);
            parameter.Value = this.vcPassword;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            // Two outputs come back: the administrator key and a success flag. Neither has a value
            // until ExecuteNonQuery has returned.
            parameter = new SqlParameter("@intAdmin", SqlDbType.Int, 4);
            parameter.Direction = ParameterDirection.Output;
            myCommand.Parameters.Add(parameter);
            // Keeps a handle on the @intAdmin output because the shared local parameter is
            // reassigned next. It ends up pointing at @intSuccess, which the code after execution
            // relies on.
            System.Data.SqlClient.SqlParameter adminParameter = parameter;

            parameter = new SqlParameter("@intSuccess", SqlDbType.Int, 4);
            parameter.Direction = ParameterDirection.Output;
            myCommand.Parameters.Add(parameter);
            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();

                // A DBNull output leaves intAdmin holding whatever it had before, for example the
                // key from an earlier login on the same object. The cast works because an Int
                // output parameter yields a boxed int.
                if (adminParameter.Value != DBNull.Value)
                    this.intAdmin = (int)adminParameter.Value;

                if (parameter.Value != DBNull.Value)
                    this.intSuccess = (int)parameter.Value;

                // A return of 0 means only that the procedure ran without an exception. Whether
                // the credentials matched is whatever the procedure put into intSuccess and
                // intAdmin.
                return 0;
            }
            catch (Exception e)
            {
                // Any failure, including a failure to open the connection, ends here. The message
                // is kept for the caller and 1 is returned.
                this.vcErrorMsg = e.Message;
                return 1;
            }
            finally
            {
                // Runs on both paths, so the connection is closed before the caller sees the
                // result; closing a connection that never opened does not throw.
                myConn.Close();
                myCommand.Dispose();
            }
        }
        /// <summary>
        /// Forgot Password
        /// </summary>
        /// <returns></returns>
        public int AdminForgotPassword()
        {
            myConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);

            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("AdminForgotPassword", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;
            System.Data.SqlClient.SqlParameter parameter;

            // Both email and username are sent, each from the object's fields; how they are
            // matched against stored accounts is decided inside the procedure.
            parameter = new SqlParameter("@vcEmail", SqlDbType.VarChar, 50);
            parameter.Value = this.vcEmail;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            parameter = new SqlParameter("@vcUserName", SqlDbType.VarChar, 20);
            parameter.Value = this.vcUsername;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            // The password is a VarChar(12) output. After execution its value replaces vcPassword,
            // discarding whatever the caller had assigned.
            parameter = new SqlParameter("@vcPassword", SqlDbType.VarChar, 12);
            parameter.Direction = ParameterDirection.Output;
            myCommand.Parameters.Add(parameter);
            System.Data.SqlClient.SqlParameter passwordParameter = parameter;

            parameter = new SqlParameter("@intSuccess", SqlDbType.Int, 4);
            parameter.Direction = ParameterDirection.Output;
            myCommand.Parameters.Add(parameter);

            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();

                // ToString turns the returned value into text. On DBNull, vcPassword keeps its
                // earlier value, which may still be what the caller set before the call.
                if (passwordParameter.Value != DBNull.Value)
                    this.vcPassword = passwordParameter.Value.ToString();

                // At this point parameter still refers to @intSuccess, the last one added to the
                // command.
                if (parameter.Value != DBNull.Value)
                    this.intSuccess = (int)parameter.Value;

                return 0;
            }
            catch (Exception e)
            {
                this.vcErrorMsg = e.Message;
                return 1;
            }
            finally
            {
                myConn.Close();
                myCommand.Dispose();
            }
        }
        /// <summary>
        /// Add New Admin
        /// </summary>
        /// <returns></returns>
        public int AdminInsert()
        {
            myConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);

            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("AdminInsert", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;
            System.Data.SqlClient.SqlParameter parameter;

            // Sends username, password and email from the object's fields, with the same 20, 12
            // and 50 character sizes the other admin methods use.
            parameter = new SqlParameter("@vcUsername", SqlDbType.VarChar, 20);
            parameter.Value = this.vcUsername;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            parameter = new SqlParameter("@vcPassword", SqlDbType.VarChar, 12);
            parameter.Value = this.vcPassword;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            parameter = new SqlParameter("@vcEmail", SqlDbType.VarChar, 50);
            parameter.Value = this.vcEmail;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            parameter = new SqlParameter("@intSuccess", SqlDbType.Int, 4);
            parameter.Direction = ParameterDirection.Output;
            myCommand.Parameters.Add(parameter);

            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();

                // The procedure's verdict, such as whether the account was added, arrives only in
                // intSuccess. The return value stays 0 whenever no exception occurred.
                if (parameter.Value != DBNull.Value)
                    this.intSuccess = (int)parameter.Value;

                return 0;
            }
            catch (Exception e)
            {
                this.vcErrorMsg = e.Message;
                return 1;
            }
            finally
            {
                myConn.Close();
                myCommand.Dispose();
            }
        }
        /// <summary>
        /// Get Admin List
        /// </summary>
        /// <returns></returns>
        public DataSet GetAdminList()
        {
            // List pattern shared by the DataSet methods: create a connection and command, open
            // the connection, execute, then let a SqlDataAdapter fill a named table through the
            // same command.
            myConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);

            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("GetAdminList", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;

            DataSet ds = new DataSet();
            SqlDataAdapter adapt = new SqlDataAdapter();

            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();
                adapt.SelectCommand = myCommand;
                // Fill uses the connection that is already open and leaves it open. The table is
                // named "AdminList", so callers look it up by that name in ds.Tables.
                adapt.Fill(ds, "AdminList");
                return ds;
            }
            catch (Exception e)
            {
                // On failure the connection, command, adapter and DataSet are released here and
                // again in finally. Releasing them a second time does not throw, and the method
                // returns null with the message in VcErrorMsg.
                this.vcErrorMsg = e.Message;
                if (myConn != null)
                {
                    myConn.Close();
                    myConn.Dispose();

                }
                myCommand.Dispose();
                adapt.Dispose();
                ds.Dispose();
                return null;
            }
            finally
            {
                // Runs after either return, so by the time the caller receives the DataSet the
                // connection is closed and disposed. Dispose on a DataSet does not clear its
                // tables, so the returned rows stay readable.
                if (myConn != null)
                {
                    myConn.Close();
                    myConn.Dispose();
                }
                myCommand.Dispose();
                adapt.Dispose();
                ds.Dispose();
            }
        }
        /// <summary>
        /// Get Admin Details
        /// </summary>
        /// <returns></returns>
        public SqlDataReader GetAdminDetails()
        {

            // Reader pattern: the connection must stay open while the caller reads rows, so this
            // method never closes it on success.
            myConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
            SqlDataReader dr;
            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("GetAdminDetails", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;

            System.Data.SqlClient.SqlParameter parameter;
            parameter = new SqlParameter("@intAdmin", SqlDbType.Int, 4);
            parameter.Value = this.intAdmin;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            try
            {
                myConn.Open();
                // CloseConnection ties the connection's lifetime to the reader. The caller must
                // close or dispose the returned reader, and doing so closes this connection.
                dr = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return dr;
            }
            catch (Exception e)
            {
                // On failure null is returned. If Open succeeded before the error, that connection
                // is still referenced by myConn, and dbclose closes it.
                this.vcErrorMsg = e.Message;
                return null;
            }
            finally
            {
                // Disposing the command does not close the reader it produced, so the returned
                // reader stays usable.
                myCommand.Dispose();
            }
        }
        /// <summary>
        /// Update Admin
        /// </summary>
        /// <returns></returns>
        public int AdminUpdate()
        {
            myConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);

            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("AdminUpdate", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;
            System.Data.SqlClient.SqlParameter parameter;

            // intAdmin picks the row, and username, password and email are written from the
            // current fields. Every field is sent whether or not the caller changed it, and a null
            // field is treated as unsupplied.
            parameter = new SqlParameter("@intAdmin", SqlDbType.Int, 4);
            parameter.Value = this.intAdmin;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            parameter = new SqlParameter("@vcUsername", SqlDbType.VarChar, 20);
            parameter.Value = this.vcUsername;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            parameter = new SqlParameter("@vcPassword", SqlDbType.VarChar, 12);
            parameter.Value = this.vcPassword;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            parameter = new SqlParameter("@vcEmail", SqlDbType.VarChar, 50);
            parameter.Value = this.vcEmail;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            parameter = new SqlParameter("@intSuccess", SqlDbType.Int, 4);
            parameter.Direction = ParameterDirection.Output;
            myCommand.Parameters.Add(parameter);

            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();

                if (parameter.Value != DBNull.Value)
                    this.intSuccess = (int)parameter.Value;

                return 0;
            }
            catch (Exception e)
            {
                this.vcErrorMsg = e.Message;
                return 1;
            }
            finally
            {
                myConn.Close();
                myCommand.Dispose();
            }
        }
        /// <summary>
        /// Admin Delete
        /// </summary>
        /// <returns></returns>
        public int DeleteAdmin()
        {
            myConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);

            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("DeleteAdmin", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;
            System.Data.SqlClient.SqlParameter parameter;

            // Only intAdmin is sent. There is no output parameter, so the return value shows only
            // whether an exception occurred, not whether a row matched.
            parameter = new SqlParameter("@intAdmin", SqlDbType.Int, 4);
            parameter.Value = this.intAdmin;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();

                return 0;
            }
            catch (Exception e)
            {
                this.vcErrorMsg = e.Message;
                return 1;
            }
            finally
            {
                myConn.Close();
                myCommand.Dispose();
            }
        }
        #endregion
        #region  HVT
        /// <summary>
        /// HVT Insert
        /// </summary>
        /// <returns></returns>
        public int HVTInsert()
        {
            myConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);

            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("HVTInsert", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;
            System.Data.SqlClient.SqlParameter parameter;

            parameter = new SqlParameter("@dtEvalDate", SqlDbType.VarChar, 50);
            parameter.Value = this.dtEvalDate;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            // Year, make, model and the three rating texts (Excellent, Good, Fair) are each sent
            // as VarChar(50). A null field is treated as unsupplied by ADO.NET, and longer strings
            // are cut to 50 characters.
            parameter = new SqlParameter("@vcYear", SqlDbType.VarChar, 50);
            parameter.Value = this.vcYear;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            parameter = new SqlParameter("@vcMake", SqlDbType.VarChar, 50);
            parameter.Value = this.vcMake;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            parameter = new SqlParameter("@vcModel", SqlDbType.VarChar, 50);
            parameter.Value = this.vcModel;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            parameter = new SqlParameter("@vcExcellent", SqlDbType.VarChar, 50);
            parameter.Value = this.vcExcellent;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            parameter = new SqlParameter("@vcGood", SqlDbType.VarChar, 50);
            parameter.Value = this.vcGood;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            parameter = new SqlParameter("@vcFair", SqlDbType.VarChar, 50);
            parameter.Value = this.vcFair;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();

                // Success here means only that no exception occurred; no output reports whether a
                // row was stored.
                return 0;
            }
            catch (Exception e)
            {
                this.vcErrorMsg = e.Message;
                return 1;
            }
            finally
            {
                myConn.Close();
                myCommand.Dispose();
            }
        }
        /// <summary>
        /// HVT Delete
        /// </summary>
        /// <returns></returns>
        public int AdminHVTManagementDelete()
        {
            myConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);

            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("AdminHVTManagementDelete", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;
            System.Data.SqlClient.SqlParameter parameter;

            // intID is a long, matching the BigInt parameter; the default 0 is sent if the caller
            // never set it.
            parameter = new SqlParameter("@intID", SqlDbType.BigInt, 8);
            parameter.Value = this.intID;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();

                return 0;
            }
            catch (Exception e)
            {
                this.vcErrorMsg = e.Message;
                return 1;
            }
            finally
            {
                myConn.Close();
                myCommand.Dispose();
            }
        }
        /// <summary>
        /// Search HVT
        /// </summary>
        /// <returns></returns>
        public DataSet AdminHVTManagement()
        {
            myConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);

            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("AdminHVTManagement", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;

            DataSet ds = new DataSet();
            SqlDataAdapter adapt = new SqlDataAdapter();

            // Each filter is added only when its field is not null, so a null field lets the
            // procedure use its parameter default. An empty string is not null and is still sent
            // as a filter value.
            if (this.vcYear != null)
            {
                System.Data.SqlClient.SqlParameter parameter;
                parameter = new SqlParameter("@vcYear", SqlDbType.VarChar, 50);
                parameter.Value = this.vcYear;
                parameter.Direction = ParameterDirection.Input;
                myCommand.Parameters.Add(parameter);
            }
            if (this.vcMake != null)
            {
                System.Data.SqlClient.SqlParameter parameter;
                parameter = new SqlParameter("@vcMake", SqlDbType.VarChar, 50);
                parameter.Value = this.vcMake;
                parameter.Direction = ParameterDirection.Input;
                myCommand.Parameters.Add(parameter);
            }
            if (this.vcModel != null)
            {
                System.Data.SqlClient.SqlParameter parameter;
                parameter = new SqlParameter("@vcModel", SqlDbType.VarChar, 50);
                parameter.Value = this.vcModel;
                parameter.Direction = ParameterDirection.Input;
                myCommand.Parameters.Add(parameter);
            }
            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();
                adapt.SelectCommand = myCommand;
                // The table is named "AdminHVTManagement". intSuccess is set to 0 here and to 1 in
                // the catch, so it mirrors whether the returned DataSet is null.
                adapt.Fill(ds, "AdminHVTManagement");
                this.intSuccess = 0;
                return ds;
            }
            catch (Exception e)
            {
                // Only the adapter and DataSet are released on failure; the connection is left in
                // myConn for dbclose.
                adapt.Dispose();
                ds.Dispose();
                this.vcErrorMsg = e.Message;
                this.intSuccess = 1;
                return null;
            }
            finally
            {
                // Only the command is disposed. The connection opened above stays open after
                // either return and is closed only by dbclose, as long as no later call has
                // replaced myConn.
                myCommand.Dispose();
            }
        }
        #endregion
        #region Members
        /// <summary>
        /// Search Members
        /// </summary>
        /// <returns></returns>
        public DataSet AdminMembersSearch()
        {

            myConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);

            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("AdminMembersSearch", myConn);
            System.Data.SqlClient.SqlParameter parameter;
            //	Searching level
            parameter = new SqlParameter("@vcKeyWord", SqlDbType.VarChar, 25);
            parameter.Value = this.vcKeyWord;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            //	Searching Criteria
            parameter = new SqlParameter("@cUserType", SqlDbType.VarChar, 10);
            parameter.Value = this.vcUserType;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            // Setting CommandType after the parameters are added works, because it only has to be
            // in place before the command executes.
            myCommand.CommandType = CommandType.StoredProcedure;

            DataSet ds = new DataSet();
            SqlDataAdapter adapt = new SqlDataAdapter();
            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();
                adapt.SelectCommand = myCommand;
                // The table is named "MembersList". AdminMembersSearchWithRefferal uses the same
                // name, so a caller can read either result the same way.
                adapt.Fill(ds, "MembersList");
                return ds;
            }
            catch (Exception e)
            {
                // Same cleanup as GetAdminList: resources released here and again in finally, null
                // returned with the message kept.
                this.vcErrorMsg = e.Message;
                if (myConn != null)
                {
                    myConn.Close();
                    myConn.Dispose();

                }
                myCommand.Dispose();
                adapt.Dispose();
                ds.Dispose();
                return null;
            }
            finally
            {
                if (myConn != null)
                {
                    myConn.Close();
                    myConn.Dispose();

                }
                myCommand.Dispose();
                adapt.Dispose();
                ds.Dispose();
            }
        }
		/// <summary>
		/// Search Members With Refferal
		/// </summary>
		/// <returns></returns>
		public DataSet AdminMembersSearchWithRefferal()
		{

			myConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);

			// Same parameters, sizes, table name and cleanup as AdminMembersSearch; only the
			// stored procedure differs.
			System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("AdminMembersSearchWithRefferal", myConn);
			System.Data.SqlClient.SqlParameter parameter;
			//	Searching level
			parameter = new SqlParameter("@vcKeyWord", SqlDbType.VarChar, 25);
			parameter.Value = this.vcKeyWord;
			parameter.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameter);

			//	Searching Criteria
			parameter = new SqlParameter("@cUserType", SqlDbType.VarChar, 10);
			parameter.Value = this.vcUserType;
			parameter.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameter);

			myCommand.CommandType = CommandType.StoredProcedure;

			DataSet ds = new DataSet();
			SqlDataAdapter adapt = new SqlDataAdapter();
			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				adapt.SelectCommand = myCommand;
				adapt.Fill(ds, "MembersList");
				return ds;
			}
			catch (Exception e)
			{
				this.vcErrorMsg = e.Message;
				if (myConn != null)
				{
					myConn.Close();
					myConn.Dispose();

				}
				myCommand.Dispose();
				adapt.Dispose();
				ds.Dispose();
				return null;
			}
			finally
			{
				if (myConn != null)
				{
					myConn.Close();
					myConn.Dispose();

				}
				myCommand.Dispose();
				adapt.Dispose();
				ds.Dispose();
			}
		}
        #endregion
        #region Testimonials
        /// <summary>
        /// Insert Testimonial
        /// </summary>
        /// <returns></returns>
        public int TestimonialInsert()
        {
            myConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);

            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("TestimonialInsert", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;
            System.Data.SqlClient.SqlParameter parameter;

            // The description allows up to 500 characters and the name up to 100, the longest text
            // parameters in this class.
            parameter = new SqlParameter("@vcDescription", SqlDbType.VarChar, 500);
            parameter.Value = this.vcDescription;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            parameter = new SqlParameter("@vcName", SqlDbType.VarChar, 100);
            parameter.Value = this.vcName;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            // dtPost is sent as DateTime. An unset value stays DateTime.MinValue, outside the SQL
            // datetime range, so execution fails and 1 is returned.
            parameter = new SqlParameter("@dtPost", SqlDbType.DateTime, 8);
            parameter.Value = this.dtPost;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            // The location is a VarChar(50). No output parameter exists, so 0 here confirms only
            // that the call completed without an exception.
            parameter = new SqlParameter("@vcLocation", SqlDbType.VarChar, 50);
            parameter.Value = this.vcLocation;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();
                return 0;
            }
            catch (Exception e)
            {
                this.vcErrorMsg = e.Message;
                return 1;
            }
            finally
            {
                myConn.Close();
                myCommand.Dispose();
            }
        }
        /// <summary>
        /// Get Testimonial List
        /// </summary>
        /// <returns></returns>
        public DataSet GetTestimonials()
        {
            myConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);

            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("GetTestimonials", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;

            DataSet ds = new DataSet();
            SqlDataAdapter adapt = new SqlDataAdapter();

            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();
                adapt.SelectCommand = myCommand;
                // The table is named "TestimonialsList"; cleanup and the null-on-failure rule
                // match GetAdminList.
                adapt.Fill(ds, "TestimonialsList");
                return ds;
            }
            catch (Exception e)
            {
                this.vcErrorMsg = e.Message;
                if (myConn != null)
                {
                    myConn.Close();
                    myConn.Dispose();

                }
                myCommand.Dispose();
                adapt.Dispose();
                ds.Dispose();
                return null;
            }
            finally
            {
                if (myConn != null)
                {
                    myConn.Close();
                    myConn.Dispose();
                }
                myCommand.Dispose();
                adapt.Dispose();
                ds.Dispose();
            }
        }
        /// <summary>
        /// Get Testimonial Details
        /// </summary>
        /// <returns></returns>
        public SqlDataReader GetTestimonialDetails()
        {

            myConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
            SqlDataReader dr;
            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("GetTestimonialDetails", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;

            System.Data.SqlClient.SqlParameter parameter;
            // intTestmonialid selects the record. As with GetAdminDetails, the caller must close
            // the returned reader to release the connection.
            parameter = new SqlParameter("@intTestmonialid", SqlDbType.Int, 4);
            parameter.Value = this.intTestmonialid;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            try
            {
                myConn.Open();
                dr = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return dr;
            }
            catch (Exception e)
            {
                this.vcErrorMsg = e.Message;
                return null;
            }
            finally
            {
                myCommand.Dispose();
            }
        }
        /// <summary>
        /// Update Testimonial
        /// </summary>
        /// <returns></returns>
        public int UpdateTestimonial()
        {
            myConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);

            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("UpdateTestimonial", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;
            System.Data.SqlClient.SqlParameter parameter;
            // Sends the id that selects the row plus the same four values TestimonialInsert takes,
            // all taken from the current fields.
            parameter = new SqlParameter("@intTestmonialid", SqlDbType.Int, 4);
            parameter.Value = this.intTestmonialid;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            parameter = new SqlParameter("@vcDescription", SqlDbType.VarChar, 500);
            parameter.Value = this.vcDescription;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            parameter = new SqlParameter("@vcName", SqlDbType.VarChar, 100);
            parameter.Value = this.vcName;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            parameter = new SqlParameter("@dtPost", SqlDbType.DateTime, 8);
            parameter.Value = this.dtPost;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            parameter = new SqlParameter("@vcLocation", SqlDbType.VarChar, 50);
            parameter.Value = this.vcLocation;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();

                return 0;
            }
            catch (Exception e)
            {
                this.vcErrorMsg = e.Message;
                return 1;
            }
            finally
            {
                myConn.Close();
                myCommand.Dispose();
            }
        }
        /// <summary>
        /// Testimonial Delete
        /// </summary>
        /// <returns></returns>
        public int DeleteTestimonial()
        {
            myConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);

            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("DeleteTestimonial", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;
            System.Data.SqlClient.SqlParameter parameter;

            // Only the testimonial key is sent; the return value cannot show whether a row was
            // actually removed.
            parameter = new SqlParameter("@intTestmonialid", SqlDbType.Int, 4);
            parameter.Value = this.intTestmonialid;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();

                return 0;
            }
            catch (Exception e)
            {
                this.vcErrorMsg = e.Message;
                return 1;
            }
            finally
            {
                myConn.Close();
                myCommand.Dispose();
            }
        }
        #endregion
        #region Bug Report
        /// <summary>
        /// Get Bug Report
        /// </summary>
        /// <returns></returns>
        public SqlDataReader GetBugReportDetails()
        {

            myConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
            SqlDataReader dr;
            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("GetBugReportDetails", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;

            System.Data.SqlClient.SqlParameter parameter;
            // intBugReport selects the report; the returned reader keeps its connection open until
            // the caller closes it.
            parameter = new SqlParameter("@intBugReport", SqlDbType.Int, 4);
            parameter.Value = this.intBugReport;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            try
            {
                myConn.Open();
                dr = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return dr;
            }
            catch (Exception e)
            {
                this.vcErrorMsg = e.Message;
                return null;
            }
            finally
            {
                myCommand.Dispose();
            }
        }
        /// <summary>
        /// Update Bug Report
        /// </summary>
        /// <returns></returns>
        public int UpdateBug()
        {
            myConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);

            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("UpdateBug", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;
            System.Data.SqlClient.SqlParameter parameter;

            // Only the bug report key is sent, so the change applied to that report is decided
            // entirely inside the procedure.
            parameter = new SqlParameter("@intBugReport", SqlDbType.Int, 4);
            parameter.Value = this.intBugReport;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();

                return 0;
            }
            catch (Exception e)
            {
                this.vcErrorMsg = e.Message;
                return 1;
            }
            finally
            {
                myConn.Close();
                myCommand.Dispose();
            }
        }
        /// <summary>
        /// Delete Bug Report
        /// </summary>
        /// <returns></returns>
        public int DeleteBug()
        {
            myConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);

            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("DeleteBug", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;
            System.Data.SqlClient.SqlParameter parameter;

            // Only the key is sent; the result reflects exceptions only, not whether the report
            // existed.
            parameter = new SqlParameter("@intBugReport", SqlDbType.Int, 4);
            parameter.Value = this.intBugReport;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();

                return 0;
            }
            catch (Exception e)
            {
                this.vcErrorMsg = e.Message;
                return 1;
            }
            finally
            {
                myConn.Close();
                myCommand.Dispose();
            }
        }
        /// <summary>
        /// Get Bug Report
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllBugReports()
        {
            myConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("GetAllBugReports", myConn);
            System.Data.SqlClient.SqlParameter parameter;
            // intStatus is the filter here; the same field also drives ReportGoogleBase, so set it
            // right before calling.
            parameter = new SqlParameter("@intStatus", SqlDbType.Int, 4);
            parameter.Value = this.intStatus;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);
            myCommand.CommandType = CommandType.StoredProcedure;

            DataSet ds = new DataSet();
            SqlDataAdapter adapt = new SqlDataAdapter();
            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();
                adapt.SelectCommand = myCommand;
                // The table is named "BugsList"; cleanup follows the GetAdminList pattern.
                adapt.Fill(ds, "BugsList");
                return ds;
            }
            catch (Exception e)
            {
                this.vcErrorMsg = e.Message;
                if (myConn != null)
                {
                    myConn.Close();
                    myConn.Dispose();

                }
                myCommand.Dispose();
                adapt.Dispose();
                ds.Dispose();
                return null;
            }
            finally
            {
                if (myConn != null)
                {
                    myConn.Close();
                    myConn.Dispose();
                }
                myCommand.Dispose();
                adapt.Dispose();
                ds.Dispose();
            }
        }
        #endregion
        #region MakeModel
        /// <summary>
        /// Get Make Details
        /// </summary>
        /// <returns></returns>
        public SqlDataReader GetMakeDetails()
        {

            myConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
            SqlDataReader dr;
            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("GetMakeDetails", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;

            System.Data.SqlClient.SqlParameter parameter;
            // intMake selects the make; close the returned reader to release the connection.
            parameter = new SqlParameter("@intMake", SqlDbType.Int, 4);
            parameter.Value = this.intMake;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            try
            {
                myConn.Open();
                dr = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return dr;
            }
            catch (Exception e)
            {
                this.vcErrorMsg = e.Message;
                return null;
            }
            finally
            {
                myCommand.Dispose();
            }
        }
        /// <summary>
        /// Update Make
        /// </summary>
        /// <returns></returns>
        public int UpdateMakeDetails()
        {
            myConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);

            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("UpdateMakeDetails", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;
            System.Data.SqlClient.SqlParameter parameter;

            // Sends the make key and its new name; no output confirms that the key matched a row.
            parameter = new SqlParameter("@intMake", SqlDbType.Int, 4);
            parameter.Value = this.intMake;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            parameter = new SqlParameter("@vcMake", SqlDbType.VarChar, 50);
            parameter.Value = this.vcMake;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();

                return 0;
            }
            catch (Exception e)
            {
                this.vcErrorMsg = e.Message;
                return 1;
            }
            finally
            {
                myConn.Close();
                myCommand.Dispose();
            }
        }
        /// <summary>
        /// Get Make List
        /// </summary>
        /// <returns></returns>
        public DataSet GetMakes()
        {
            myConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);

            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("GetMakes", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;

            DataSet ds = new DataSet();
            SqlDataAdapter adapt = new SqlDataAdapter();

            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();
                adapt.SelectCommand = myCommand;
                // The table is named "MakesList"; no parameters are sent, so the procedure chooses
                // which makes to return.
                adapt.Fill(ds, "MakesList");
                return ds;
            }
            catch (Exception e)
            {
                this.vcErrorMsg = e.Message;
                if (myConn != null)
                {
                    myConn.Close();
                    myConn.Dispose();

                }
                myCommand.Dispose();
                adapt.Dispose();
                ds.Dispose();
                return null;
            }
            finally
            {
                if (myConn != null)
                {
                    myConn.Close();
                    myConn.Dispose();
                }
                myCommand.Dispose();
                adapt.Dispose();
                ds.Dispose();
            }
        }
        /// <summary>
        /// Insert Make
        /// </summary>
        /// <returns>
        /// 0 on success
        /// 1 on failed
        /// </returns>
        public int MakeInsert()
        {
            myConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);

            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("MakeInsert", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;
            System.Data.SqlClient.SqlParameter parameter;

            parameter = new SqlParameter("@vcMake", SqlDbType.VarChar, 50);
            parameter.Value = this.vcMake;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            // Whether the make was accepted is whatever the procedure writes to @intSuccess. The
            // documented 0 return covers every run without an exception, whatever that output
            // says.
            parameter = new SqlParameter("@intSuccess", SqlDbType.Int, 4);
            parameter.Direction = ParameterDirection.Output;
            myCommand.Parameters.Add(parameter);

            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();

                if (parameter.Value != DBNull.Value)
                    this.intSuccess = (int)parameter.Value;

                return 0;
            }
            catch (Exception e)
            {
                this.vcErrorMsg = e.Message;
                return 1;
            }
            finally
            {
                myConn.Close();
                myCommand.Dispose();
            }
        }
        #endregion
        #region Model
        /// <summary>
        /// GetModelDetails
        /// </summary>
        /// <returns></returns>
        public SqlDataReader GetModelDetails()
        {
            myConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
            SqlDataReader dr;
            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("GetModelDetails", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;

            System.Data.SqlClient.SqlParameter parameter;
            // intModel selects the model; close the returned reader to release the connection.
            parameter = new SqlParameter("@intModel", SqlDbType.Int, 4);
            parameter.Value = this.intModel;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            try
            {
                myConn.Open();
                dr = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return dr;
            }
            catch (Exception e)
            {
                this.vcErrorMsg = e.Message;
                return null;
            }
            finally
            {
                myCommand.Dispose();
            }
        }
        /// <summary>
        /// Update Model
        /// </summary>
        /// <returns></returns>
        public int UpdateModelDetails()
        {
            myConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);

            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("UpdateModelDetails", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;
            System.Data.SqlClient.SqlParameter parameter;

            // Sends the model key, the make key it belongs to and the model name, all from the
            // current fields, so intMake must be set even when only the name changes.
            parameter = new SqlParameter("@intModel", SqlDbType.Int, 4);
            parameter.Value = this.intModel;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            parameter = new SqlParameter("@intMake", SqlDbType.Int, 4);
            parameter.Value = this.intMake;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            parameter = new SqlParameter("@vcModel", SqlDbType.VarChar, 50);
            parameter.Value = this.vcModel;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();

                return 0;
            }
            catch (Exception e)
            {
                this.vcErrorMsg = e.Message;
                return 1;
            }
            finally
            {
                myConn.Close();
                myCommand.Dispose();
            }
        }
        /// <summary>
        /// Insert Model
        /// </summary>
        /// <returns>
        /// 0 on success
        /// 1 on failed
        /// </returns>
        public int ModelInsert()
        {
            myConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);

            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("ModelInsert", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;
            System.Data.SqlClient.SqlParameter parameter;

            // The new model is stored under the make given in intMake, and its outcome comes back
            // through @intSuccess into intSuccess.
            parameter = new SqlParameter("@intMake", SqlDbType.Int, 4);
            parameter.Value = this.intMake;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            parameter = new SqlParameter("@vcModel", SqlDbType.VarChar, 50);
            parameter.Value = this.vcModel;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            parameter = new SqlParameter("@intSuccess", SqlDbType.Int, 4);
            parameter.Direction = ParameterDirection.Output;
            myCommand.Parameters.Add(parameter);

            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();

                if (parameter.Value != DBNull.Value)
                    this.intSuccess = (int)parameter.Value;

                return 0;
            }
            catch (Exception e)
            {
                this.vcErrorMsg = e.Message;
                return 1;
            }
            finally
            {
                myConn.Close();
                myCommand.Dispose();
            }
        }
        /// <summary>
        /// Get Model List
        /// </summary>
        /// <returns></returns>
        public DataSet GetModels()
        {
            myConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);

            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("GetModels", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;

            DataSet ds = new DataSet();
            SqlDataAdapter adapt = new SqlDataAdapter();

            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();
                adapt.SelectCommand = myCommand;
                // The table is named "ModelsList". No make filter is sent, so the procedure
                // decides which models are listed.
                adapt.Fill(ds, "ModelsList");
                return ds;
            }
            catch (Exception e)
            {
                this.vcErrorMsg = e.Message;
                if (myConn != null)
                {
                    myConn.Close();
                    myConn.Dispose();

                }
                myCommand.Dispose();
                adapt.Dispose();
                ds.Dispose();
                return null;
            }
            finally
            {
                if (myConn != null)
                {
                    myConn.Close();
                    myConn.Dispose();
                }
                myCommand.Dispose();
                adapt.Dispose();
                ds.Dispose();
            }
        }
        /// <summary>
        /// Make Delete
        /// </summary>
        /// <returns></returns>
        public int DeleteMake()
        {
            myConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);

            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("DeleteMake", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;
            System.Data.SqlClient.SqlParameter parameter;

            // Only the make key is sent; what happens to models tied to that make is decided by
            // the procedure.
            parameter = new SqlParameter("@intMake", SqlDbType.Int, 4);
            parameter.Value = this.intMake;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();

                return 0;
            }
            catch (Exception e)
            {
                this.vcErrorMsg = e.Message;
                return 1;
            }
            finally
            {
                myConn.Close();
                myCommand.Dispose();
            }
        }
        /// <summary>
        /// Model Delete
        /// </summary>
        /// <returns></returns>
        public int DeleteModel()
        {
            myConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);

            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("DeleteModel", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;
            System.Data.SqlClient.SqlParameter parameter;

            // Only the model key is sent; the return value reflects exceptions only.
            parameter = new SqlParameter("@intModel", SqlDbType.Int, 4);
            parameter.Value = this.intModel;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();

                return 0;
            }
            catch (Exception e)
            {
                this.vcErrorMsg = e.Message;
                return 1;
            }
            finally
            {
                myConn.Close();
                myCommand.Dispose();
            }
        }
        #endregion
        #region Payout Date
        /// <summary>
        /// Get Payout Date
        /// </summary>
        public SqlDataReader GetPayoutDate()
        {

            myConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
            SqlDataReader dr;

            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("GetPayoutDate", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;
            try
            {
                // Opens through the command's Connection, which is the same object as myConn. No
                // parameters are sent, and the reader's connection closes when the caller closes
                // the reader.
                myCommand.Connection.Open();
                dr = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return dr;
            }
            catch (Exception e)
            {
                // Writing through the property stores the message in the same field vcErrorMsg
                // that the other methods use.
                this.VcErrorMsg = e.Message;
                return null;
            }
            finally
            {
                myCommand.Dispose();
            }
        }
        /// <summary>
        /// Insert/Update Payout Date
        /// </summary>
        /// <returns></returns>
        public int InsertUpdatePayoutDate()
        {
            myConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);

            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("InsertUpdatePayoutDate", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;
            System.Data.SqlClient.SqlParameter parameter;
            // DtDate feeds @dtPayoutDate. Whether a row is inserted or an existing one updated is
            // decided by the procedure, and the return value shows only whether an exception
            // occurred.
            parameter = new SqlParameter("@dtPayoutDate", SqlDbType.DateTime, 8);
            parameter.Value = this.dtDate;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();


                return 0;
            }
            catch (Exception e)
            {
                this.vcErrorMsg = e.Message;
                return 1;
            }
            finally
            {
                myConn.Close();
                myCommand.Dispose();
            }
        }
        #endregion
        #region Newsletter
        /// <summary>
        /// Get Newsletter 
        /// </summary>
        public SqlDataReader GetNewsletter()
        {

            myConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
            SqlDataReader dr;
            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("GetNewsletter", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;
            try
            {
                // Same reader pattern as GetPayoutDate: no parameters, and the connection stays
                // open until the returned reader is closed.
                myCommand.Connection.Open();
                dr = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return dr;
            }
            catch (Exception e)
            {
                this.VcErrorMsg = e.Message;
                return null;
            }
            finally
            {
                myCommand.Dispose();
            }
        }
        /// <summary>
        /// Get Subscribers
        /// </summary>
        /// <returns></returns>
        public DataSet NewsSubscribers()
        {
            myConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("NewsSelectAll", myConn);

            myCommand.CommandType = CommandType.StoredProcedure;
            DataSet ds = new DataSet();
            SqlDataAdapter adapt = new SqlDataAdapter();

            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();
                adapt.SelectCommand = myCommand;
                // The result from the NewsSelectAll procedure is stored in a table named "News".
                adapt.Fill(ds, "News");
                return ds;
            }
            catch (Exception e)
            {
                adapt.Dispose();
                ds.Dispose();
                this.vcErrorMsg = e.Message;
                return null;
            }
            finally
            {
                // Only the command is disposed here. The connection opened above stays open after
                // either return until dbclose is called, provided no later call has replaced
                // myConn.
                myCommand.Dispose();
            }
        }
        #endregion
        #region Report
        /// <summary>
        /// Report Google Base
        /// </summary>
        /// <returns></returns>
        public DataSet ReportGoogleBase()
        {
            myConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
            System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("ReportGoogleBase", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;

            // intStatus is sent as @intAdType. Int is a fixed-size type, so no size is given.
            System.Data.SqlClient.SqlParameter parameter = new SqlParameter("@intAdType", SqlDbType.Int);
            parameter.Value = this.intStatus;
            parameter.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameter);

            DataSet ds = new DataSet();
            SqlDataAdapter adapt = new SqlDataAdapter();

            try
            {
                // No Open call precedes this: Fill opens the closed connection itself and closes
                // it again when done, so nothing stays open after a successful fill.
                adapt.SelectCommand = myCommand;
                adapt.Fill(ds, "vehicle");
                // Sets intSuccess to 0 on success and 1 in the catch, so callers can test either
                // it or the null return.
                this.intSuccess = 0;
                return ds;
            }
            catch (Exception e)
            {
                this.vcErrorMsg = e.Message;
                this.intSuccess = 1;
                if (myConn != null)
                {
                    myConn.Close();
                    myConn.Dispose();

                }
                myCommand.Dispose();
                adapt.Dispose();
                ds.Dispose();
                return null;
            }
            finally
            {
                // The adapter is disposed on both paths; disposing it does not affect the DataSet
                // already returned.
                adapt.Dispose();
            }
        }
        #endregion
        /// <summary>
        /// Close Db
        /// </summary>
        public void dbclose()
        {
            // Closes and disposes only the connection most recently assigned to myConn, and does
            // nothing before any database call has run. Call it after finishing with a reader, or
            // after methods that leave their connection open. Because every method overwrites
            // myConn, connections from earlier calls cannot be reached from here.
            if (myConn != null)
            {
                myConn.Close();
                myConn.Dispose();
            }
        }

    }
}
