/*
 * Wraps a set of SQL Server stored procedures for communities, their makes and models, member
 * profiles, events and friend lists behind one stateful object. A caller sets the inputs through
 * the properties, calls one method, and then reads the result and any output fields back from the
 * same instance. Every method builds a new SqlConnection from the "EvtafenDB" app setting, stores
 * it in myConn, copies the fields it needs into stored-procedure parameters, and catches every
 * exception, writing its message to vcErrorMsg. Write methods return 0 or 1, reader methods return
 * an open SqlDataReader or null, and list methods return a DataSet or null. MemberCommunityInsert
 * also writes output values back into the fields, where later calls on the same instance pick them
 * up.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Classic
{
    /// <summary>
    /// Holds both the inputs and the outputs of the stored-procedure calls, so a single instance
    /// shares its values across calls. A value set for one call stays in place for the next call
    /// unless the caller or MemberCommunityInsert changes it.
    /// </summary>
    public class clsCommunity
    {
        /// <summary>
        /// Sent as a Bit parameter by CommunityUpdateByIntMemberId and MemberCommunityInsert, where
        /// true goes to the server as 1 and false as 0.
        /// </summary>
        private bool bProfile;
        private DateTime dtDate;
        private DateTime dtEndDate;
        private DateTime dtStartDate;
        private int intCategoryID;
        private int intClub;
        /// <summary>
        /// Input key for each Make and Model method, and an output of MemberCommunityInsert, which
        /// overwrites it with the id the procedure returns.
        /// </summary>
        private int intCommunity;
        /// <summary>
        /// Selects the single event that GetEventsDetails reads.
        /// </summary>
        private int intEventId;
        /// <summary>
        /// Sent to CommunityMakeInsert as input, and exchanged both ways in MemberCommunityInsert,
        /// which may replace it with the procedure's value.
        /// </summary>
        private int intMake;
        /// <summary>
        /// Key for CommunitySelectByIntMemberId and CommunityUpdateByIntMemberId, and an input to
        /// MemberCommunityInsert.
        /// </summary>
        private int intMemberId;
        /// <summary>
        /// Sent to CommunityModelInsert as input, and exchanged both ways in MemberCommunityInsert,
        /// like intMake.
        /// </summary>
        private int intModel;
        private string intState;
        private int intStateID;
        private int intStatus;
        /// <summary>
        /// Written by GetEvents (1 when the fill succeeds, 0 when it fails) and by
        /// MemberCommunityInsert from its output parameter, so its value reflects whichever of
        /// these ran last.
        /// </summary>
        private int intSuccess;
        private int intType;
        /// <summary>
        /// month, year and type are sent as VarChar(10) filters to GetEvents, so callers pass them
        /// as text, for example "5" and "2010".
        /// </summary>
        private string month;
        /// <summary>
        /// Replaced by a new connection at the start of every method call, so it refers only to the
        /// connection of the most recent call; dbclose acts on that connection alone.
        /// </summary>
        private SqlConnection myConn;
        private string type;
        private string vcClub;
        private string vcContactPerson;
        private string vcEmail;
        private string vcEndTime;
        /// <summary>
        /// Written only in catch blocks, so after a successful call it still holds the message from
        /// the last failed one; callers should check the return value first.
        /// </summary>
        private string vcErrorMsg;
        private string vcFax;
        /// <summary>
        /// vcFDate and vcTDate travel as VarChar(10) strings to MemberCommunityInsert, not as
        /// DateTime values.
        /// </summary>
        private string vcFDate;
        private string vcImage;
        private string vcInterest;
        private string vcMake;
        private string vcModel;
        private string vcPhone;
        private string vcStartTime;
        private string vcTDate;
        private string vcTitle;
        private string vcVenueAddress;
        private string vcVenueCity;
        private string vcVenueDescription;
        private string vcVenueImage;
        private string vcVenueName;
        private string vcWebsite;
        private string vcWhere;
        private string vcZip;
        private string year;

        public clsCommunity()
        {
        }

        /// <returns>0 if successful, 1 if an error occurs.</returns>	
        public int CommunityMakeDelete()
        {
            // Deletes by intCommunity alone, so IntCommunity must be set before the call. The
            // method returns 0 when the procedure ran without an exception and 1 otherwise.
            myConn = new SqlConnection(ConfigurationSettings.AppSettings["EvtafenDB"]);
            int intRowsAffected;
            SqlCommand myCommand = new SqlCommand("CommunityMakeDelete", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter parameterIntCommunity = new SqlParameter("@intCommunity", SqlDbType.Int, 4);
            parameterIntCommunity.Value = intCommunity;
            parameterIntCommunity.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterIntCommunity);
            try
            {
                // Open runs inside the try, so an unreachable server or a bad connection string
                // also ends in the catch block and a return value of 1.
                myConn.Open();
                myCommand.ExecuteNonQuery();
                // The count returned by ExecuteNonQuery is discarded, so 0 means only that no
                // exception occurred, even if no row matched.
                intRowsAffected = 0; // successful
            }
            catch (Exception ex)
            {
                vcErrorMsg = ex.Message;
                intRowsAffected = 1; // no success
            }
            finally
            {
                // Closing a connection that never opened does not throw, so this finally block
                // also runs cleanly when Open failed.
                myConn.Close();
                myCommand.Dispose();
            }
            return intRowsAffected;
        }

        public int CommunityMakeInsert()
        {
            // Links one make to one community, sending intCommunity and intMake. Both are ints
            // that default to 0 when unset, and 0 is sent as a real value rather than as a missing
            // one.
            myConn = new SqlConnection(ConfigurationSettings.AppSettings["EvtafenDB"]);
            int intRowsAffected;
            SqlCommand myCommand = new SqlCommand("CommunityMakeInsert", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter parameterIntCommunity = new SqlParameter("@intCommunity", SqlDbType.Int, 4);
            parameterIntCommunity.Value = intCommunity;
            parameterIntCommunity.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterIntCommunity);
            SqlParameter parameterIntMake = new SqlParameter("@intMake", SqlDbType.Int, 4);
            parameterIntMake.Value = intMake;
            parameterIntMake.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterIntMake);
            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();
                intRowsAffected = 0; // successful
            }
            catch (Exception ex)
            {
                vcErrorMsg = ex.Message;
                intRowsAffected = 1; // no success
            }
            finally
            {
                myConn.Close();
                myCommand.Dispose();
            }
            return intRowsAffected;
        }

        /// <summary>
        /// Returns an open reader for the makes of intCommunity. The caller must read the rows and
        /// close the reader, which also closes myConn.
        /// </summary>
        public SqlDataReader CommunityMakeSelectAllByIntCommunity()
        {
            myConn = new SqlConnection(ConfigurationSettings.AppSettings["EvtafenDB"]);
            SqlDataReader myReader;
            SqlCommand myCommand = new SqlCommand("CommunityMakeSelectAllByIntCommunity", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter parameterIntCommunity = new SqlParameter("@intCommunity", SqlDbType.Int, 4);
            parameterIntCommunity.Value = intCommunity;
            parameterIntCommunity.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterIntCommunity);
            try
            {
                myCommand.Connection.Open();
                // With CloseConnection, closing the returned reader closes the connection as well,
                // which is the only way this connection is released on the success path apart from
                // dbclose.
                myReader = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception ex)
            {
                VcErrorMsg = ex.Message;
                // Callers must check for null before reading, because a failure is reported
                // through VcErrorMsg and a null reader, not by an exception.
                myReader = null;
            }
            finally
            {
                myCommand.Dispose();
            }
            return myReader;
        }

        public int CommunityModelDelete()
        {
            // Model counterpart of CommunityMakeDelete, keyed by intCommunity only, with the same
            // 0 and 1 results.
            myConn = new SqlConnection(ConfigurationSettings.AppSettings["EvtafenDB"]);
            int intRowsAffected;
            SqlCommand myCommand = new SqlCommand("CommunityModelDelete", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter parameterIntCommunity = new SqlParameter("@intCommunity", SqlDbType.Int, 4);
            parameterIntCommunity.Value = intCommunity;
            parameterIntCommunity.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterIntCommunity);
            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();
                intRowsAffected = 0; // successful
            }
            catch (Exception ex)
            {
                vcErrorMsg = ex.Message;
                intRowsAffected = 1; // no success
            }
            finally
            {
                myConn.Close();
                myCommand.Dispose();
            }
            return intRowsAffected;
        }

        public int CommunityModelInsert()
        {
            // Model counterpart of CommunityMakeInsert, sending intCommunity and intModel.
            myConn = new SqlConnection(ConfigurationSettings.AppSettings["EvtafenDB"]);
            int intRowsAffected;
            SqlCommand myCommand = new SqlCommand("CommunityModelInsert", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter parameterIntCommunity = new SqlParameter("@intCommunity", SqlDbType.Int, 4);
            parameterIntCommunity.Value = intCommunity;
            parameterIntCommunity.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterIntCommunity);
            SqlParameter parameterIntModel = new SqlParameter("@intModel", SqlDbType.Int, 4);
            parameterIntModel.Value = intModel;
            parameterIntModel.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterIntModel);
            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();
                intRowsAffected = 0; // successful
            }
            catch (Exception ex)
            {
                vcErrorMsg = ex.Message;
                intRowsAffected = 1; // no success
            }
            finally
            {
                myConn.Close();
                myCommand.Dispose();
            }
            return intRowsAffected;
        }

        public SqlDataReader CommunityModelSelectAllByIntCommunity()
        {
            // Reader over the models of intCommunity, with the same close-the-reader rule as
            // CommunityMakeSelectAllByIntCommunity.
            myConn = new SqlConnection(ConfigurationSettings.AppSettings["EvtafenDB"]);
            SqlDataReader myReader;
            SqlCommand myCommand = new SqlCommand("CommunityModelSelectAllByIntCommunity", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter parameterIntCommunity = new SqlParameter("@intCommunity", SqlDbType.Int, 4);
            parameterIntCommunity.Value = intCommunity;
            parameterIntCommunity.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterIntCommunity);
            try
            {
                myCommand.Connection.Open();
                myReader = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception ex)
            {
                VcErrorMsg = ex.Message;
                myReader = null;
            }
            finally
            {
                myCommand.Dispose();
            }
            return myReader;
        }

        public SqlDataReader CommunitySelectByIntMemberId()
        {
            // Reads the community record of intMemberId. The connection string is looked up the
            // same way as in the other methods, only through a local variable.
            string connectionString = ConfigurationSettings.AppSettings["EvtafenDB"];
            myConn = new SqlConnection(connectionString);
            SqlDataReader objReader;
            SqlCommand myCommand = new SqlCommand("CommunitySelectByIntMemberId", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter parameterIntMemberId = new SqlParameter("@intMemberId", SqlDbType.Int, 4);
            parameterIntMemberId.Value = intMemberId;
            parameterIntMemberId.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterIntMemberId);

            try
            {
                myCommand.Connection.Open();
                // The reader keeps myConn open until the caller closes it.
                objReader = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception ex)
            {
                VcErrorMsg = ex.Message;
                objReader = null;
            }
            finally
            {
                myCommand.Dispose();
            }
            return objReader;
        }

        public int CommunityUpdateByIntMemberId()
        {
            // Writes the bProfile flag for intMemberId. Both fields must be set on this instance
            // before the call.
            myConn = new SqlConnection(ConfigurationSettings.AppSettings["EvtafenDB"]);
            int intRowsAffected;
            SqlCommand myCommand = new SqlCommand("CommunityUpdateByIntMemberId", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter parameterIntMemberId = new SqlParameter("@intMemberId", SqlDbType.Int, 4);
            parameterIntMemberId.Value = intMemberId;
            parameterIntMemberId.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterIntMemberId);
            SqlParameter parameterBProfile = new SqlParameter("@bProfile", SqlDbType.Bit, 1);
            parameterBProfile.Value = bProfile;
            parameterBProfile.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterBProfile);
            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();
                intRowsAffected = 0; // successful
            }
            catch (Exception ex)
            {
                // Goes through the VcErrorMsg property, which writes the same field as the direct
                // assignments in the other methods.
                VcErrorMsg = ex.Message;
                intRowsAffected = 1; // no success
            }
            finally
            {
                myConn.Close();
                myCommand.Dispose();
            }
            return intRowsAffected;
        }

        /// <summary>
        /// Closes and disposes only the connection from the most recent call. Readers returned by
        /// earlier calls keep their own connections, which close when those readers are closed.
        /// </summary>
        public void dbclose()
        {
            // myConn is null only when no method has run yet, so calling dbclose first does
            // nothing.
            if (myConn != null)
            {
                myConn.Close();
                myConn.Dispose();
            }
        }

        public int EventsInsert()
        {
            // Sends every event field as its own parameter. Unset string fields are null, which
            // ADO.NET treats as an omitted parameter, so the procedure's default applies or the
            // call fails and returns 1.
            myConn = new SqlConnection(ConfigurationSettings.AppSettings["EvtafenDB"]);
            int intRowsAffected;
            SqlCommand myCommand = new SqlCommand("EventsInsert", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter parameterVcTitle = new SqlParameter("@vcTitle", SqlDbType.VarChar, 50);
            parameterVcTitle.Value = vcTitle;
            parameterVcTitle.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterVcTitle);
            SqlParameter parameterIntType = new SqlParameter("@intType", SqlDbType.Int, 4);
            parameterIntType.Value = intType;
            parameterIntType.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterIntType);
            SqlParameter parameterDtStartDate = new SqlParameter("@dtStartDate", SqlDbType.DateTime, 8);
            // An unset dtStartDate is DateTime.MinValue (year 1), which falls outside the SQL
            // datetime range starting in 1753. Executing with it throws, and the method returns 1
            // with the overflow message in vcErrorMsg.
            parameterDtStartDate.Value = dtStartDate;
            parameterDtStartDate.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterDtStartDate);
            SqlParameter parameterDtEndDate = new SqlParameter("@dtEndDate", SqlDbType.DateTime, 8);
            parameterDtEndDate.Value = dtEndDate;
            parameterDtEndDate.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterDtEndDate);
            // Start and end times are sent as VarChar(20) text, separate from the two DateTime
            // date parameters.
            SqlParameter parameterVcStartTime = new SqlParameter("@vcStartTime", SqlDbType.VarChar, 20);
            parameterVcStartTime.Value = vcStartTime;
            parameterVcStartTime.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterVcStartTime);
            SqlParameter parameterVcEndTime = new SqlParameter("@vcEndTime", SqlDbType.VarChar, 20);
            parameterVcEndTime.Value = vcEndTime;
            parameterVcEndTime.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterVcEndTime);
            SqlParameter parameterVcVenueName = new SqlParameter("@vcVenueName", SqlDbType.VarChar, 50);
            parameterVcVenueName.Value = vcVenueName;
            parameterVcVenueName.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterVcVenueName);
            // Each VarChar Size caps how much of the string is sent, so a 60-character venue
            // address reaches the procedure as its first 50 characters.
            SqlParameter parameterVcVenueAddress = new SqlParameter("@vcVenueAddress", SqlDbType.VarChar, 50); ;
            parameterVcVenueAddress.Value = vcVenueAddress;
            parameterVcVenueAddress.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterVcVenueAddress);
            SqlParameter parameterVcVenueCity = new SqlParameter("@vcVenueCity", SqlDbType.VarChar, 50);
            parameterVcVenueCity.Value = vcVenueCity;
            parameterVcVenueCity.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterVcVenueCity);
            SqlParameter parameterIntStateID = new SqlParameter("@intStateID", SqlDbType.Int, 4);
            parameterIntStateID.Value = intStateID;
            parameterIntStateID.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterIntStateID);
            SqlParameter parameterVcVenueImage = new SqlParameter("@vcVenueImage", SqlDbType.VarChar, 100); ;
            parameterVcVenueImage.Value = vcVenueImage;
            parameterVcVenueImage.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterVcVenueImage);
            // The description allows up to 5000 characters, far more than the 50-character venue
            // fields.
            SqlParameter parameterVcVenueDescription = new SqlParameter("@vcVenueDescription", SqlDbType.VarChar, 5000);
            parameterVcVenueDescription.Value = vcVenueDescription;
            parameterVcVenueDescription.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterVcVenueDescription);
            SqlParameter parameterVcContactPerson = new SqlParameter("@vcContactPerson", SqlDbType.VarChar, 50);
            parameterVcContactPerson.Value = vcContactPerson;
            parameterVcContactPerson.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterVcContactPerson);
            SqlParameter parameterVcEmail = new SqlParameter("@vcEmail", SqlDbType.VarChar, 50);
            parameterVcEmail.Value = vcEmail;
            parameterVcEmail.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterVcEmail);
            SqlParameter parameterVcPhone = new SqlParameter("@vcPhone", SqlDbType.VarChar, 50);
            parameterVcPhone.Value = vcPhone;
            parameterVcPhone.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterVcPhone);
            SqlParameter parameterVcFax = new SqlParameter("@vcFax", SqlDbType.VarChar, 20);
            parameterVcFax.Value = vcFax;
            parameterVcFax.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterVcFax);
            SqlParameter parameterVcWebsite = new SqlParameter("@vcWebsite", SqlDbType.VarChar, 100);
            parameterVcWebsite.Value = vcWebsite;
            parameterVcWebsite.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterVcWebsite);
            // A zip longer than 10 characters is sent cut to its first 10 characters.
            SqlParameter parameterVcZip = new SqlParameter("@vcZip", SqlDbType.VarChar, 10);
            parameterVcZip.Value = vcZip;
            parameterVcZip.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterVcZip);

            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();
                intRowsAffected = 0; // successful
            }
            catch (Exception ex)
            {
                vcErrorMsg = ex.Message;
                intRowsAffected = 1; // no success
            }
            finally
            {
                myConn.Close();
                myCommand.Dispose();
            }
            return intRowsAffected;
        }

        public DataSet GetEvents()
        {
            // Returns events filtered by month, year, type, state text and vcWhere as a DataSet
            // table named "GetEvents". The method sets intSuccess to 1 on success and 0 on
            // failure, in addition to setting vcErrorMsg.
            myConn = new SqlConnection(ConfigurationSettings.AppSettings["EvtafenDB"]);
            DataSet objDataSet;
            SqlCommand myCommand = new SqlCommand("GetEvents", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;
            // The parameter name here includes a trailing space inside the quotes, and it is
            // passed to the procedure exactly as written.
            SqlParameter parameterMonth = new SqlParameter("@Month ", SqlDbType.VarChar, 10);
            parameterMonth.Value = month;
            parameterMonth.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterMonth);
            SqlParameter parameterYear = new SqlParameter("@Year", SqlDbType.VarChar, 10);
            parameterYear.Value = year;
            parameterYear.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterYear);
            SqlParameter parameterType = new SqlParameter("@Type", SqlDbType.VarChar, 10);
            parameterType.Value = type;
            parameterType.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterType);
            // The state filter comes from the string field intState, not from the integer
            // intStateID that EventsInsert uses.
            SqlParameter parameterIntState = new SqlParameter("@intState", SqlDbType.VarChar, 10);
            parameterIntState.Value = intState;
            parameterIntState.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterIntState);
            SqlParameter parameterVcWhere = new SqlParameter("@vcWhere", SqlDbType.VarChar, 50);
            parameterVcWhere.Value = vcWhere;
            parameterVcWhere.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterVcWhere);
            DataSet ds = new DataSet();
            // create data adapter
            SqlDataAdapter myDataAdapter = new SqlDataAdapter();
            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();
                // The adapter reuses the command with its parameters and its already-open
                // connection. Fill leaves a connection that was already open still open, so the
                // finally block is what closes it.
                myDataAdapter.SelectCommand = myCommand;
                // Callers find the rows under ds.Tables["GetEvents"].
                myDataAdapter.Fill(ds, "GetEvents");
                // intSuccess is set only after Fill returns, so an exception thrown during the
                // fill leaves it at 0 from the catch block.
                intSuccess = 1;
                objDataSet = ds;
            }
            catch (Exception ex)
            {
                // The catch block releases the same objects as the finally block, which runs right
                // after it.
                intSuccess = 0;
                vcErrorMsg = ex.Message;
                if (myConn != null)
                {
                    myConn.Close();
                    myConn.Dispose();
                }
                myCommand.Dispose();
                myDataAdapter.Dispose();
                ds.Dispose();
                objDataSet = null;
            }
            finally
            {
                if (myConn != null)
                {
                    myConn.Close();
                    myConn.Dispose();
                }
                myCommand.Dispose();
                myDataAdapter.Dispose();
                ds.Dispose();
            }
            return objDataSet;
        }

        public SqlDataReader GetEventsDetails()
        {
            // Reader over the details of the single event intEventId. The caller closes the
            // reader, which also closes the connection.
            myConn = new SqlConnection(ConfigurationSettings.AppSettings["EvtafenDB"]);
            SqlDataReader objReader;
            SqlCommand myCommand = new SqlCommand("GetEventsDetails", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter parameterIntEventId = new SqlParameter("@intEventId", SqlDbType.Int, 4);
            parameterIntEventId.Value = intEventId;
            parameterIntEventId.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterIntEventId);

            try
            {
                myCommand.Connection.Open();
                // If the procedure returns no row for the id, the reader is still returned, just
                // with no rows, and it is not null.
                objReader = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception ex)
            {
                VcErrorMsg = ex.Message;
                objReader = null;
            }
            finally
            {
                myCommand.Dispose();
            }
            return objReader;
        }

        public DataSet GetFewCommunityMembersList()
        {
            // Takes no parameters, so the result depends only on the procedure. The rows are
            // stored in a table named "FriendsList".
            myConn = new SqlConnection(ConfigurationSettings.AppSettings["EvtafenDB"]);
            DataSet objDataSet;
            SqlCommand myCommand = new SqlCommand("GetFewCommunityMembersList", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;
            DataSet ds = new DataSet();
            // create data adapter
            SqlDataAdapter myDataAdapter = new SqlDataAdapter();
            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();
                myDataAdapter.SelectCommand = myCommand;
                // This table uses the same name, "FriendsList", as the two friend-list methods, so
                // callers read Tables["FriendsList"] for every one of these results.
                myDataAdapter.Fill(ds, "FriendsList");
                objDataSet = ds;
            }
            catch (Exception ex)
            {
                vcErrorMsg = ex.Message;
                if (myConn != null)
                {
                    myConn.Close();
                    myConn.Dispose();
                }
                myCommand.Dispose();
                myDataAdapter.Dispose();
                ds.Dispose();
                objDataSet = null;
            }
            finally
            {
                if (myConn != null)
                {
                    myConn.Close();
                    myConn.Dispose();
                }
                myCommand.Dispose();
                myDataAdapter.Dispose();
                ds.Dispose();
            }
            return objDataSet;
        }

        public DataSet GetFewFriendsList()
        {
            // Parameterless list read into a "FriendsList" table, built the same way as
            // GetFewCommunityMembersList.
            myConn = new SqlConnection(ConfigurationSettings.AppSettings["EvtafenDB"]);
            DataSet objDataSet;
            SqlCommand myCommand = new SqlCommand("GetFewFriendsList", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;
            DataSet ds = new DataSet();
            // create data adapter
            SqlDataAdapter myDataAdapter = new SqlDataAdapter();
            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();
                myDataAdapter.SelectCommand = myCommand;
                myDataAdapter.Fill(ds, "FriendsList");
                objDataSet = ds;
            }
            catch (Exception ex)
            {
                vcErrorMsg = ex.Message;
                if (myConn != null)
                {
                    myConn.Close();
                    myConn.Dispose();
                }
                myCommand.Dispose();
                myDataAdapter.Dispose();
                ds.Dispose();
                objDataSet = null;
            }
            finally
            {
                if (myConn != null)
                {
                    myConn.Close();
                    myConn.Dispose();
                }
                myCommand.Dispose();
                myDataAdapter.Dispose();
                ds.Dispose();
            }
            return objDataSet;
        }

        public DataSet GetFriendsList()
        {
            // Parameterless list read into a "FriendsList" table, the same as GetFewFriendsList
            // except for the procedure it calls.
            myConn = new SqlConnection(ConfigurationSettings.AppSettings["EvtafenDB"]);
            DataSet objDataSet;
            SqlCommand myCommand = new SqlCommand("GetFriendsList", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;
            DataSet ds = new DataSet();
            // create data adapter
            SqlDataAdapter myDataAdapter = new SqlDataAdapter();
            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();
                myDataAdapter.SelectCommand = myCommand;
                myDataAdapter.Fill(ds, "FriendsList");
                objDataSet = ds;
            }
            catch (Exception ex)
            {
                vcErrorMsg = ex.Message;
                if (myConn != null)
                {
                    myConn.Close();
                    myConn.Dispose();
                }
                myCommand.Dispose();
                myDataAdapter.Dispose();
                ds.Dispose();
                objDataSet = null;
            }
            finally
            {
                if (myConn != null)
                {
                    myConn.Close();
                    myConn.Dispose();
                }
                myCommand.Dispose();
                myDataAdapter.Dispose();
                ds.Dispose();
            }
            return objDataSet;
        }

        public int MemberCommunityInsert()
        {
            // Creates a member's community record from many input fields and copies up to four
            // values that the procedure returns back into fields. For example, if the procedure
            // sets @intCommunity to 42, IntCommunity reads 42 afterwards, and a following
            // CommunityMakeInsert or CommunityModelInsert on this instance sends 42 without
            // further setup.
            myConn = new SqlConnection(ConfigurationSettings.AppSettings["EvtafenDB"]);
            int intRowsAffected;
            SqlCommand myCommand = new SqlCommand("MemberCommunityInsert", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;
            // Output-only parameters carry no value in, so whatever intSuccess and intCommunity
            // held before the call does not reach the procedure.
            SqlParameter parameterIntSuccess = new SqlParameter("@intSuccess", SqlDbType.Int, 4);
            parameterIntSuccess.Direction = ParameterDirection.Output;
            myCommand.Parameters.Add(parameterIntSuccess);
            SqlParameter parameterIntCommunity = new SqlParameter("@intCommunity", SqlDbType.Int, 4);
            parameterIntCommunity.Direction = ParameterDirection.Output;
            myCommand.Parameters.Add(parameterIntCommunity);
            SqlParameter parameterIntMemberId = new SqlParameter("@intMemberId", SqlDbType.Int, 4);
            parameterIntMemberId.Value = intMemberId;
            parameterIntMemberId.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterIntMemberId);
            SqlParameter parameterBProfile = new SqlParameter("@bProfile", SqlDbType.Bit, 1);
            parameterBProfile.Value = bProfile;
            parameterBProfile.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterBProfile);
            SqlParameter parameterIntCategoryID = new SqlParameter("@intCategoryID", SqlDbType.Int, 4);
            parameterIntCategoryID.Value = intCategoryID;
            parameterIntCategoryID.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterIntCategoryID);
            SqlParameter parameterVcFDate = new SqlParameter("@vcFDate", SqlDbType.VarChar, 10);
            parameterVcFDate.Value = vcFDate;
            parameterVcFDate.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterVcFDate);
            SqlParameter parameterVcTDate = new SqlParameter("@vcTDate", SqlDbType.VarChar, 10);
            parameterVcTDate.Value = vcTDate;
            parameterVcTDate.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterVcTDate);
            SqlParameter parameterVcMake = new SqlParameter("@vcMake", SqlDbType.VarChar, 50);
            parameterVcMake.Value = vcMake;
            parameterVcMake.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterVcMake);
            SqlParameter parameterVcModel = new SqlParameter("@vcModel", SqlDbType.VarChar, 50);
            parameterVcModel.Value = vcModel;
            parameterVcModel.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterVcModel);
            SqlParameter parameterIntClub = new SqlParameter("@intClub", SqlDbType.Int, 4);
            parameterIntClub.Value = intClub;
            parameterIntClub.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterIntClub);
            SqlParameter parameterVcClub = new SqlParameter("@vcClub", SqlDbType.VarChar, 50);
            parameterVcClub.Value = vcClub;
            parameterVcClub.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterVcClub);
            SqlParameter parameterVcInterest = new SqlParameter("@vcInterest", SqlDbType.VarChar, 5000);
            parameterVcInterest.Value = vcInterest;
            parameterVcInterest.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterVcInterest);
            SqlParameter parameterVcImage = new SqlParameter("@vcImage", SqlDbType.VarChar, 50);
            parameterVcImage.Value = vcImage;
            parameterVcImage.Direction = ParameterDirection.Input;
            myCommand.Parameters.Add(parameterVcImage);
            // No size is given because Int is a fixed four-byte type.
            SqlParameter parameterIntMake = new SqlParameter("@intMake", SqlDbType.Int);
            parameterIntMake.Value = intMake;
            // InputOutput sends the current intMake and lets the procedure replace it. If the
            // procedure leaves it unchanged, the same value comes back.
            parameterIntMake.Direction = ParameterDirection.InputOutput;
            myCommand.Parameters.Add(parameterIntMake);
            SqlParameter parameterIntModel = new SqlParameter("@intModel", SqlDbType.Int);
            parameterIntModel.Value = intModel;
            parameterIntModel.Direction = ParameterDirection.InputOutput;
            myCommand.Parameters.Add(parameterIntModel);
            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();
                // Each output is copied only when it is not DBNull. A procedure that leaves an
                // output NULL therefore keeps the field's earlier value, for example an
                // IntCommunity set before the call.
                if (parameterIntSuccess.Value != DBNull.Value)
                    intSuccess = (int)parameterIntSuccess.Value;
                if (parameterIntCommunity.Value != DBNull.Value)
                    intCommunity = (int)parameterIntCommunity.Value;
                if (parameterIntMake.Value != DBNull.Value)
                    intMake = (int)parameterIntMake.Value;
                if (parameterIntModel.Value != DBNull.Value)
                    intModel = (int)parameterIntModel.Value;
                // 0 comes from the absence of an exception. Whether the procedure itself succeeded
                // is reported separately through IntSuccess.
                intRowsAffected = 0; // successful
            }
            catch (Exception ex)
            {
                vcErrorMsg = ex.Message;
                intRowsAffected = 1; // no success
            }
            finally
            {
                // Closing the connection does not clear the parameter values already read, so the
                // fields set above remain valid after the call.
                myConn.Close();
                myCommand.Dispose();
            }
            return intRowsAffected;
        }

        /// <summary>
        /// Written as a Bit by CommunityUpdateByIntMemberId and MemberCommunityInsert.
        /// </summary>
        public bool BProfile
        {
            get { return bProfile; }
            set { bProfile = value; }
        }

        public DateTime DtDate
        {
            get { return dtDate; }
            set { dtDate = value; }
        }

        public DateTime DtEndDate
        {
            get { return dtEndDate; }
            set { dtEndDate = value; }
        }

        public DateTime DtStartDate
        {
            get { return dtStartDate; }
            set { dtStartDate = value; }
        }

        public int IntCategoryID
        {
            get { return intCategoryID; }
            set { intCategoryID = value; }
        }

        public int IntClub
        {
            get { return intClub; }
            set { intClub = value; }
        }

        /// <summary>
        /// Set this before any Make or Model method. MemberCommunityInsert may replace it with the
        /// id that the procedure returns.
        /// </summary>
        public int IntCommunity
        {
            get { return intCommunity; }
            set { intCommunity = value; }
        }

        public int IntEventId
        {
            get { return intEventId; }
            set { intEventId = value; }
        }

        /// <summary>
        /// May change after MemberCommunityInsert because its parameter runs in both directions.
        /// </summary>
        public int IntMake
        {
            get { return intMake; }
            set { intMake = value; }
        }

        public int IntMemberId
        {
            get { return intMemberId; }
            set { intMemberId = value; }
        }

        /// <summary>
        /// May change after MemberCommunityInsert for the same reason as IntMake.
        /// </summary>
        public int IntModel
        {
            get { return intModel; }
            set { intModel = value; }
        }

        /// <summary>
        /// A string despite the int prefix, and it goes to GetEvents as VarChar(10).
        /// </summary>
        public string IntState
        {
            get { return intState; }
            set { intState = value; }
        }

        public int IntStateID
        {
            get { return intStateID; }
            set { intStateID = value; }
        }

        public int IntStatus
        {
            get { return intStatus; }
            set { intStatus = value; }
        }

        public int IntSuccess
        {
            get { return intSuccess; }
            set { intSuccess = value; }
        }

        public int IntType
        {
            get { return intType; }
            set { intType = value; }
        }

        public string Month
        {
            get { return month; }
            set { month = value; }
        }

        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        public string VcClub
        {
            get { return vcClub; }
            set { vcClub = value; }
        }

        public string VcContactPerson
        {
            get { return vcContactPerson; }
            set { vcContactPerson = value; }
        }

        public string VcEmail
        {
            get { return vcEmail; }
            set { vcEmail = value; }
        }

        public string VcEndTime
        {
            get { return vcEndTime; }
            set { vcEndTime = value; }
        }

        /// <summary>
        /// Holds the message of the last caught exception. It is not cleared by later successful
        /// calls, so it is meaningful only after a return of 1 or null.
        /// </summary>
        public string VcErrorMsg
        {
            get { return vcErrorMsg; }
            set { vcErrorMsg = value; }
        }

        public string VcFax
        {
            get { return vcFax; }
            set { vcFax = value; }
        }

        /// <summary>
        /// Text date sent to MemberCommunityInsert, cut to 10 characters.
        /// </summary>
        public string VcFDate
        {
            get { return vcFDate; }
            set { vcFDate = value; }
        }

        public string VcImage
        {
            get { return vcImage; }
            set { vcImage = value; }
        }

        public string VcInterest
        {
            get { return vcInterest; }
            set { vcInterest = value; }
        }

        public string VcMake
        {
            get { return vcMake; }
            set { vcMake = value; }
        }

        public string VcModel
        {
            get { return vcModel; }
            set { vcModel = value; }
        }

        public string VcPhone
        {
            get { return vcPhone; }
            set { vcPhone = value; }
        }

        public string VcStartTime
        {
            get { return vcStartTime; }
            set { vcStartTime = value; }
        }

        public string VcTDate
        {
            get { return vcTDate; }
            set { vcTDate = value; }
        }

        public string VcTitle
        {
            get { return vcTitle; }
            set { vcTitle = value; }
        }

        public string VcVenueAddress
        {
            get { return vcVenueAddress; }
            set { vcVenueAddress = value; }
        }

        public string VcVenueCity
        {
            get { return vcVenueCity; }
            set { vcVenueCity = value; }
        }

        public string VcVenueDescription
        {
            get { return vcVenueDescription; }
            set { vcVenueDescription = value; }
        }

        public string VcVenueImage
        {
            get { return vcVenueImage; }
            set { vcVenueImage = value; }
        }

        public string VcVenueName
        {
            get { return vcVenueName; }
            set { vcVenueName = value; }
        }

        public string VcWebsite
        {
            get { return vcWebsite; }
            set { vcWebsite = value; }
        }

        public string Vcwhere
        {
            get { return vcWhere; }
            set { vcWhere = value; }
        }

        public string VcZip
        {
            get { return vcZip; }
            set { vcZip = value; }
        }

        public string Year
        {
            get { return year; }
            set { year = value; }
        }
    }
}
