/*
 * Reads and updates a member's expiry date in a SQL Server database through two stored procedures.
 * Callers set IntMemberId, and DtNewExpDate for updates, through the properties before calling a
 * method. GetExistingExpDate hands back an open reader tied to the connection held in myConn,
 * which dbclose or closing the reader releases. Neither method throws on database errors: the read
 * returns null and the update returns 1, with the message kept in VcErrorMsg.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace Classic
{
    /// <summary>
    /// Summary description for clsMemberExpiryDate
    /// </summary>
    public class clsMemberExpiryDate
    {
        DateTime dtExistingExpDate;
        DateTime dtNewExpDate;
        Int32 intMemberId;
        Int32 intStatus;
        /// <summary>
        /// Holds the connection from the latest call; each method replaces it, so dbclose only
        /// reaches the most recent one.
        /// </summary>
        SqlConnection myConn;
        string vcErrorMsg;

        #region Constructor
        public clsMemberExpiryDate()
        {}
        #endregion

        #region Close DB Connection
        /// <summary>
        /// Does nothing if neither query method has run yet, because myConn is still null.
        /// </summary>
        public void dbclose()
        {
            if (myConn != null)
            {
                myConn.Close();
                myConn.Dispose();
            }
        }
        #endregion

        #region GetExistingExpDate
        public SqlDataReader GetExistingExpDate()
        {
            myConn = new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);
            SqlDataReader myReader;
            SqlCommand myCmd = new SqlCommand("GetMemberHVTSubsciberDetails", myConn);
            myCmd.CommandType = CommandType.StoredProcedure;
            SqlParameter prmp1 = new SqlParameter("@intMemberid", SqlDbType.Int, 4);
            prmp1.Value = IntMemberId;
            prmp1.Direction = ParameterDirection.Input;
            myCmd.Parameters.Add(prmp1);
            try
            {
                myConn.Open();
                // With CloseConnection, closing the returned reader also closes myConn, so the
                // caller must close the reader or call dbclose to release it.
                myReader = myCmd.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception ex)
            {
                // On failure the caller gets null and must read VcErrorMsg for the cause.
                vcErrorMsg = ex.Message;
                myReader = null;
            }
            finally
            {
                myCmd.Dispose();
            }
            return myReader;
        }
        #endregion

        #region UpdateExpDate
        /// <summary>
        /// Returns 0 when the procedure runs and 1 when any exception occurs.
        /// </summary>
        public int UpdateExpDate()
        {
            myConn = new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);
            int retval;
            SqlCommand myCmd = new SqlCommand("UpdateExpDate", myConn);
            myCmd.CommandType = CommandType.StoredProcedure;
            SqlParameter prmp1 = new SqlParameter("@intMemberid", SqlDbType.Int, 4);
            prmp1.Value = intMemberId;
            prmp1.Direction = ParameterDirection.Input;
            myCmd.Parameters.Add(prmp1);

            SqlParameter prmp4 = new SqlParameter("@dtExpDate", SqlDbType.DateTime, 8);
            // If DtNewExpDate was never set it is DateTime.MinValue, below the SQL DateTime range
            // that starts in 1753, so the call fails and returns 1.
            prmp4.Value = dtNewExpDate;
            prmp4.Direction = ParameterDirection.Input;
            myCmd.Parameters.Add(prmp4);
            
            try
            {
                myConn.Open();
                myCmd.ExecuteNonQuery();
                retval = 0;
            }
            catch (Exception ex)
            {
                vcErrorMsg = ex.Message;
                retval = 1;
            }
            finally
            {
                // The update closes its own connection, unlike the read path, which leaves it open
                // for the reader.
                myConn.Close();
                myCmd.Dispose();
            }
            return retval;
        }
        #endregion

        #region Properties
        public DateTime DtExistingExpDate
        {
            get { return dtExistingExpDate; }
            set { dtExistingExpDate = value; }
        }
        public DateTime DtNewExpDate
        {
            get { return dtNewExpDate; }
            set { dtNewExpDate = value; }
        }
        public int IntMemberId
        {
            get { return intMemberId; }
            set { intMemberId = value; }
        }
        public int IntStatus
        {
            get { return intStatus; }
            set { intStatus = value; }
        }
        public string VcErrorMsg
        {
            get { return vcErrorMsg; }
            set { vcErrorMsg = value; }
        }
        #endregion
    }
}
