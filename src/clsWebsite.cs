using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

namespace Classic {
	/// <summary>
	/// Summary description for clsWebsite: to save dealer site details
	/// </summary>
	public class clsWebsite {
		#region Variables
		/// <summary>
		/// Each method reads its inputs from these fields and writes its results back into them, so
		/// set the matching properties before a call and read IntTempId, IntSuccess or VcErrorMsg
		/// after it.
		/// </summary>
		char cActive;
		DateTime dtCreated;
		int intCount;
		int intDealerId;
		int intSuccess;
		int intTempId;
		/// <summary>
		/// Every method assigns a new connection here, so dbclose only reaches the connection from
		/// the most recent call.
		/// </summary>
		SqlConnection myConn;
		string vcContactText;
		string vcCurrentText;
		string vcErrorMsg;
		string vcHomeText;
		string vcLocateText;
		string vcServicesImage;
		string vcServicesText;
		string vcSiteColor;
		string vcSiteTitle;
		#endregion

		public clsWebsite() {
		}

		#region Database Close Connection
		/// <summary>
		/// Does nothing when no method has run yet, since myConn is then still null.
		/// </summary>
		public void dbclose() {
			if (myConn != null) {
				myConn.Close();
				myConn.Dispose();
			}
		}
		#endregion

		#region InsertDealerSiteDetails
		//this function adds new dealer site details or modifies the existing ones...
		public int InsertDealerSiteDetails() {
			//create a new database connection
			myConn = new SqlConnection(ConfigurationSettings.AppSettings["EvtafenDB"]);

			//create a command object identifying the stored procedure..
			SqlCommand myCmd = new SqlCommand("InsertDealerSiteDetails", myConn);

			//set the command object so it knows to execute a stored procedure...	
			myCmd.CommandType = CommandType.StoredProcedure;

			//add parameter to command,which will be passed to the stred procedure..
			SqlParameter paramTempId = new SqlParameter("@intTempId", SqlDbType.Int, 4);
			// InputOutput: the current intTempId goes in, and the value the procedure leaves is
			// read back into intTempId after the call.
			paramTempId.Direction = ParameterDirection.InputOutput;
			paramTempId.Value = intTempId;
			myCmd.Parameters.Add(paramTempId);
			
			SqlParameter paramDealerId = new SqlParameter("@intDealerId", SqlDbType.Int, 4);
			paramDealerId.Direction = ParameterDirection.Input;
			paramDealerId.Value = intDealerId;
			myCmd.Parameters.Add(paramDealerId);

			// The size caps what is sent, so a longer colour string is cut to 50 characters; the
			// title is capped at 100 the same way.
			SqlParameter paramSiteColor = new SqlParameter("@vcSiteColor", SqlDbType.VarChar, 50);
			// A field that was never set is null, which SqlClient sends as no value rather than
			// SQL NULL, so the procedure fails unless it declares a default.
			paramSiteColor.Value = vcSiteColor;
			paramSiteColor.Direction = ParameterDirection.Input;
			myCmd.Parameters.Add(paramSiteColor);

			SqlParameter paramSiteTitle = new SqlParameter("@vcSiteTitle", SqlDbType.VarChar, 100);
			paramSiteTitle.Value = vcSiteTitle;
			paramSiteTitle.Direction = ParameterDirection.Input;
			myCmd.Parameters.Add(paramSiteTitle);

			SqlParameter paramSuccess = new SqlParameter("@intSuccess", SqlDbType.Int, 4);
			// Output only; if the procedure never sets it, the value stays DBNull and intSuccess
			// keeps whatever it held before.
			paramSuccess.Direction = ParameterDirection.Output;
			myCmd.Parameters.Add(paramSuccess);
			try {
				//open the database connection...
				myConn.Open();
				myCmd.ExecuteNonQuery();
				intTempId = int.Parse(paramTempId.Value.ToString());
				if(paramSuccess.Value != DBNull.Value) intSuccess = int.Parse(paramSuccess.Value.ToString());
				// 0 only means no exception was thrown. The procedure's own result is in
				// IntSuccess and must be checked separately.
				return 0;
			}
			catch (Exception e1) {
				// Only the message is kept, and nothing clears it on a later success, so read it
				// only after a call has returned 1.
				vcErrorMsg = e1.Message.ToString();
				return 1;
			}
			finally {
				//close the database connection....
				myConn.Close();
				// The finally block runs after the return value is chosen, so the connection and
				// command are released on both paths.
				myCmd.Dispose();
			}			
		}
		#endregion

		#region SelectDealerSiteDetailsByDealerId
		/// <summary>
		/// To select the dealer site details using dealer id
		/// </summary>
		/// <returns>To select the dealer site details using dealer id</returns>
		public SqlDataReader SelectDealerSiteDetailsByDealerId() {
			//create a new database connection
			myConn = new SqlConnection(ConfigurationSettings.AppSettings["EvtafenDB"]);
			//create a command object identifying the stored procedure..
			SqlCommand myCmd = new SqlCommand("SelectDealerSiteDetailsByDealerId", myConn);
			//set the command object so it knows to execute a stored procedure...	
			myCmd.CommandType = CommandType.StoredProcedure;
			//add parameter to command,which will be passed to the stred procedure..
			SqlParameter paramDealerId = new SqlParameter("@intDealerId", SqlDbType.Int, 4);
			paramDealerId.Direction = ParameterDirection.Input;
			paramDealerId.Value = intDealerId;
			myCmd.Parameters.Add(paramDealerId);
			try {
				//open the database connection...
				myConn.Open();
				// CloseConnection keeps the connection open after this method returns; closing the
				// reader closes it. That is why there is no Close in the finally block here.
				SqlDataReader dtrDealerSiteDetails = myCmd.ExecuteReader(CommandBehavior.CloseConnection);
				return dtrDealerSiteDetails;
			}
			catch (Exception e1) {
				vcErrorMsg = e1.Message.ToString();
				// The caller gets null on failure and must check for it before calling Read; the
				// message is in VcErrorMsg.
				return null;
			}
			finally {
				// Only the command is disposed here; the returned reader still holds its
				// connection open.
				myCmd.Dispose();
			}
		}
		#endregion

		#region UpdateDealerSiteContactText
		/// <summary>
		/// To update the contact text
		/// </summary>
		/// <returns>To update the contact text</returns>
		public int UpdateDealerSiteContactText() {
			//create a new database connection
			myConn = new SqlConnection(ConfigurationSettings.AppSettings["EvtafenDB"]);
			//create a command object identifying the stored procedure..
			SqlCommand myCmd = new SqlCommand("UpdateDealerSiteContactText", myConn);
			//set the command object so it knows to execute a stored procedure...	
			myCmd.CommandType = CommandType.StoredProcedure;
			//add parameter to command,which will be passed to the stred procedure..
			SqlParameter paramDealerId = new SqlParameter("@intDealerId", SqlDbType.Int, 4);
			paramDealerId.Direction = ParameterDirection.Input;
			paramDealerId.Value = intDealerId;
			myCmd.Parameters.Add(paramDealerId);
			// Text has no size limit, so page text of any length is sent whole, unlike the capped
			// VarChar fields.
			SqlParameter paramContactText = new SqlParameter("@vcContactText", SqlDbType.Text);
			paramContactText.Value = vcContactText;
			paramContactText.Direction = ParameterDirection.Input;
			myCmd.Parameters.Add(paramContactText);
			try {
				//open the database connection...
				myConn.Open();
				myCmd.ExecuteNonQuery();
				// The same return codes as InsertDealerSiteDetails: 0 when no exception is thrown,
				// 1 with VcErrorMsg set.
				return 0;
			}
			catch (Exception e1) {
				vcErrorMsg = e1.Message.ToString();
				return 1;
			}
			finally {
				//close the database connection....
				myConn.Close();
				myCmd.Dispose();
			}			
		}
		#endregion

		#region UpdateDealerSiteHomeText
		/// <summary>
		/// To update the home text
		/// </summary>
		/// <returns>To update the home text</returns>
		public int UpdateDealerSiteHomeText() {
			//create a new database connection
			myConn = new SqlConnection(ConfigurationSettings.AppSettings["EvtafenDB"]);
			//create a command object identifying the stored procedure..
			SqlCommand myCmd = new SqlCommand("UpdateDealerSiteHomeText", myConn);
			//set the command object so it knows to execute a stored procedure...	
			myCmd.CommandType = CommandType.StoredProcedure;
			//add parameter to command,which will be passed to the stred procedure..
			SqlParameter paramDealerId = new SqlParameter("@intDealerId", SqlDbType.Int, 4);
			// The same pattern as UpdateDealerSiteContactText; only the procedure and the text
			// field differ.
			paramDealerId.Direction = ParameterDirection.Input;
			paramDealerId.Value = intDealerId;
			myCmd.Parameters.Add(paramDealerId);
			SqlParameter paramHomeText = new SqlParameter("@vcHomeText", SqlDbType.Text);
			paramHomeText.Value = vcHomeText;
			paramHomeText.Direction = ParameterDirection.Input;
			myCmd.Parameters.Add(paramHomeText);
			try {
				//open the database connection...
				myConn.Open();
				myCmd.ExecuteNonQuery();
				return 0;
			}
			catch (Exception e1) {
				vcErrorMsg = e1.Message.ToString();
				return 1;
			}
			finally {
				//close the database connection....
				myConn.Close();
				myCmd.Dispose();
			}			
		}
		#endregion

		#region UpdateDealerSiteLocateText
		/// <summary>
		/// To update the locate text
		/// </summary>
		/// <returns>To update the locate text</returns>
		public int UpdateDealerSiteLocateText() {
			//create a new database connection
			myConn = new SqlConnection(ConfigurationSettings.AppSettings["EvtafenDB"]);
			//create a command object identifying the stored procedure..
			SqlCommand myCmd = new SqlCommand("UpdateDealerSiteLocateText", myConn);
			//set the command object so it knows to execute a stored procedure...	
			myCmd.CommandType = CommandType.StoredProcedure;
			//add parameter to command,which will be passed to the stred procedure..
			SqlParameter paramDealerId = new SqlParameter("@intDealerId", SqlDbType.Int, 4);
			// The same pattern as UpdateDealerSiteContactText, using the locate text.
			paramDealerId.Direction = ParameterDirection.Input;
			paramDealerId.Value = intDealerId;
			myCmd.Parameters.Add(paramDealerId);
			SqlParameter paramLocateText = new SqlParameter("@vcLocateText", SqlDbType.Text);
			paramLocateText.Value = vcLocateText;
			paramLocateText.Direction = ParameterDirection.Input;
			myCmd.Parameters.Add(paramLocateText);
			try {
				//open the database connection...
				myConn.Open();
				myCmd.ExecuteNonQuery();
				return 0;
			}
			catch (Exception e1) {
				vcErrorMsg = e1.Message.ToString();
				return 1;
			}
			finally {
				//close the database connection....
				myConn.Close();
				myCmd.Dispose();
			}			
		}
		#endregion

		#region UpdateDealerSiteServicesText
		/// <summary>
		/// To update the serivces text
		/// </summary>
		/// <returns>To update the serivces text</returns>
		public int UpdateDealerSiteServicesText() {
			//create a new database connection
			myConn = new SqlConnection(ConfigurationSettings.AppSettings["EvtafenDB"]);
			//create a command object identifying the stored procedure..
			SqlCommand myCmd = new SqlCommand("UpdateDealerSiteServicesText", myConn);
			//set the command object so it knows to execute a stored procedure...	
			myCmd.CommandType = CommandType.StoredProcedure;
			//add parameter to command,which will be passed to the stred procedure..
			SqlParameter paramDealerId = new SqlParameter("@intDealerId", SqlDbType.Int, 4);
			// The same pattern as UpdateDealerSiteContactText, using the services text.
			paramDealerId.Direction = ParameterDirection.Input;
			paramDealerId.Value = intDealerId;
			myCmd.Parameters.Add(paramDealerId);
			SqlParameter paramServicesText = new SqlParameter("@vcServicesText", SqlDbType.Text);
			paramServicesText.Value = vcServicesText;
			paramServicesText.Direction = ParameterDirection.Input;
			myCmd.Parameters.Add(paramServicesText);
			try {
				//open the database connection...
				myConn.Open();
				myCmd.ExecuteNonQuery();
				return 0;
			}
			catch (Exception e1) {
				vcErrorMsg = e1.Message.ToString();
				return 1;
			}
			finally {
				//close the database connection....
				myConn.Close();
				myCmd.Dispose();
			}			
		}
		#endregion

		#region Properties
		public char CActive {
			get { return cActive; }
			set { cActive = value; }
		}
		public DateTime DtCreated {
			get { return dtCreated; }
			set { dtCreated = value; }
		}
		public int IntCount {
			get { return intCount; }
			set { intCount = value; }
		}
		public int IntDealerId {
			get { return intDealerId; }
			set { intDealerId = value; }
		}
		public int IntSuccess {
			get { return intSuccess; }
			set { intSuccess = value; }
		}
		/// <summary>
		/// This is both sent to and overwritten by InsertDealerSiteDetails.
		/// </summary>
		public int IntTempId {
			get { return intTempId; }
			set { intTempId = value; }
		}
		public string VcContactText {
			get { return vcContactText; }
			set { vcContactText = value; }
		}
		public string VcCurrentText {
			get { return vcCurrentText; }
			set { vcCurrentText = value; }
		}
		public string VcErrorMsg {
			get { return vcErrorMsg; }
			set { vcErrorMsg = value; }
		}
		public string VcHomeText {
			get { return vcHomeText; }
			set { vcHomeText = value; }
		}
		public string VcLocateText {
			get { return vcLocateText; }
			set { vcLocateText = value; }
		}
		public string VcServicesImage {
			get { return vcServicesImage; }
			set { vcServicesImage = value; }
		}
		public string VcServicesText {
			get { return vcServicesText; }
			set { vcServicesText = value; }
		}
		public string VcSiteColor {
			get { return vcSiteColor; }
			set { vcSiteColor = value; }
		}
		public string VcSiteTitle {
			get { return vcSiteTitle; }
			set { vcSiteTitle = value; }
		}
		#endregion
	}
}
