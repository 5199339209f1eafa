/*
 * Holds one banner ad record and runs the SQL Server stored procedures that insert it, count its
 * clicks, change its status and read banner lists. Callers set the public properties first,
 * because each procedure method builds its parameters from the matching fields at call time. Every
 * method opens a new connection from the "EvtafenDB" app setting and stores it in the shared
 * myConn field, so each call replaces the reference left by the one before. Write methods return 0
 * on success and 1 when an exception is caught, read methods return null when one is caught, and
 * in both cases the exception message goes into VcErrorMsg.
 */
namespace Classic
{
	public class clsBannerAds
	{

		#region Private Variables and Properties

			int intBannerId;
			string vcName;
			string vcEmailAddress;
			int intType;
			string vcFileName;
			string vcWebAddress;
			string vcPage;
			string vcBannerName;
			string vcPageDesc;
			int intHits;
			/// <summary>
			/// Set only by SelectAllBannerAds: 1 after the DataSet is filled, 0 when that method
			/// catches an exception.
			/// </summary>
			int intSuccess;
			int intStatus;
			/// <summary>
			/// Holds the message of the last exception caught by any procedure method. Nothing
			/// clears it on success, so check the return value before reading it.
			/// </summary>
			string vcErrorMsg;
			System.DateTime smBalance;
			System.DateTime dtPostDate;
			System.DateTime dtDate;
			/// <summary>
			/// Shared by every method and reassigned on each call. After a reader method returns,
			/// it points at the connection still held open by that reader, which dbclose can then
			/// close.
			/// </summary>
			System.Data.SqlClient.SqlConnection myConn;

			public int IntBannerId 
			{
				get
				{
					return intBannerId;
				}
				set
				{
					intBannerId = value;
				} 
			}

			
			public string VcName
			{
				get
				{
					return vcName;
				}
				set
				{
					vcName = value;
				}
			}

			public string VcEmailAddress
			{
				get
				{
					return vcEmailAddress;
				}
				set
				{
					vcEmailAddress = value;
				}
			}

			public int IntType
			{
				get
				{
					return intType;
				}
				set
				{
					intType = value;
				}
			}

			public string VcFileName
			{
				get
				{
					return vcFileName;
				}
				set
				{
					vcFileName = value;
				}
			}

			public string VcWebAddress
			{
				get
				{
					return vcWebAddress;
				}
				set
				{
					vcWebAddress = value;
				}
			}

			public string VcPage
			{
				get
				{
					return vcPage;
				}
				set
				{
					vcPage = value;
				}
			}

			public string VcBannerName
			{
				get
				{
					return vcBannerName;
				}
				set
				{
				vcBannerName = value;
				}
			}

			public string VcPageDesc
			{
				get
				{
					return vcPageDesc;
				}
				set
				{
					vcPageDesc = value;
				}
			}

			public int IntHits
			{
				get
				{
				return intHits;
				}
				set
				{
				intHits = value;
				}
			}

			public int IntSuccess
			{
				get
				{
					return intSuccess;
				}
				set
				{
					intSuccess = value;
				}
			}

			public int IntStatus
			{
				get
				{
					return intStatus;
				}
				set
				{
					intStatus = value;
				}
			}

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

			public System.DateTime SmBalance
			{
				get
				{
					return smBalance;
				}
				set
				{
					smBalance = value;
				}
			}

			public System.DateTime DtPostDate
			{
				get
				{
					return dtPostDate;
				}
				set
				{
					dtPostDate = value;
				}
			}

			public System.DateTime DtDate
			{
				get
				{
					return dtDate;
				}
				set
				{
					dtDate = value;
				}
			}

		#endregion 

		#region Constructors and Destructors

		public clsBannerAds()
		{
		}
		#endregion 

		#region Stored Procedures

		/// <summary>
		/// Sends only IntBannerId, so set that property before calling. Returns 0 when the
		/// procedure runs and 1 when any exception is caught.
		/// </summary>
		public int BannerAdClickIncrement()
		{
		
			// The connection string comes from the appSettings key "EvtafenDB". The same lookup
			// opens a new connection in every method.
			myConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("BannerAdClickIncrement", myConn);
			myCommand.CommandType = System.Data.CommandType.StoredProcedure;
			// For Int parameters the size 4 is the byte width of the value.
			System.Data.SqlClient.SqlParameter parameterintBannerId = new System.Data.SqlClient.SqlParameter("@intBannerId", System.Data.SqlDbType.Int, 4);
				parameterintBannerId.Direction = System.Data.ParameterDirection.Input;
				parameterintBannerId.Value = intBannerId;
			myCommand.Parameters.Add(parameterintBannerId);


			try
			{
				// Opening inside the try means a failed open also lands in the catch and returns 1
				// with the message saved.
				myConn.Open();
				myCommand.ExecuteNonQuery();
				return 0;
			}
			catch(System.Exception ex)
			{
				vcErrorMsg = ex.Message;
				return 1;
			}
			finally
			{
				// Runs after the return value is fixed, so the connection is closed on both the
				// success and the failure path.
				myConn.Close();
				myCommand.Dispose();
			}
		}

		public int BannerAdInsert()
		{
			myConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("BannerAdInsert", myConn);
			myCommand.CommandType = System.Data.CommandType.StoredProcedure;
			System.Data.SqlClient.SqlParameter parameterintBannerId = new System.Data.SqlClient.SqlParameter("@intBannerId", System.Data.SqlDbType.Int, 4);
				// No Value is set because the procedure fills it. Its result can be read only
				// after ExecuteNonQuery has run.
				parameterintBannerId.Direction = System.Data.ParameterDirection.Output;
			myCommand.Parameters.Add(parameterintBannerId);
			System.Data.SqlClient.SqlParameter parametervcName = new System.Data.SqlClient.SqlParameter("@vcName", System.Data.SqlDbType.VarChar, 50);
				parametervcName.Value = vcName;
				parametervcName.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parametervcName);
			System.Data.SqlClient.SqlParameter parametervcEmailAddress = new System.Data.SqlClient.SqlParameter("@vcEmailAddress", System.Data.SqlDbType.VarChar, 100);
				parametervcEmailAddress.Value = vcEmailAddress;
				parametervcEmailAddress.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parametervcEmailAddress);
			System.Data.SqlClient.SqlParameter parameterintType = new System.Data.SqlClient.SqlParameter("@intType", System.Data.SqlDbType.Int, 4);
				parameterintType.Direction = System.Data.ParameterDirection.Input;
				parameterintType.Value = intType;
			myCommand.Parameters.Add(parameterintType);
			System.Data.SqlClient.SqlParameter parametervcFileName = new System.Data.SqlClient.SqlParameter("@vcFileName", System.Data.SqlDbType.VarChar, 100);
				parametervcFileName.Value = vcFileName;
				parametervcFileName.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parametervcFileName);
			System.Data.SqlClient.SqlParameter parametervcWebAddress = new System.Data.SqlClient.SqlParameter("@vcWebAddress", System.Data.SqlDbType.VarChar, 100);
				parametervcWebAddress.Value = vcWebAddress;
				parametervcWebAddress.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parametervcWebAddress);
			System.Data.SqlClient.SqlParameter parametervcPage = new System.Data.SqlClient.SqlParameter("@vcPage", System.Data.SqlDbType.VarChar, 100);
				parametervcPage.Value = vcPage;
				parametervcPage.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parametervcPage);
			System.Data.SqlClient.SqlParameter parametervcBannerName = new System.Data.SqlClient.SqlParameter("@vcBannerName", System.Data.SqlDbType.VarChar, 50);
				parametervcBannerName.Value = vcBannerName;
				parametervcBannerName.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parametervcBannerName);

			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				// If the procedure leaves the output as DBNull, IntBannerId keeps whatever value
				// it had before. Otherwise the boxed value is turned into text and parsed, so an
				// output of 42 becomes the int 42.
				if (parameterintBannerId.Value != System.DBNull.Value)
					 intBannerId = int.Parse(parameterintBannerId.Value.ToString());
				return 0;
			}
			catch(System.Exception ex)
			{
				vcErrorMsg = ex.Message;
				return 1;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
		}

		/// <summary>
		/// Always sends IntBannerId and IntStatus. IntHits is added only when IntStatus is 1.
		/// </summary>
		public int BannerAdStatusUpdate()
		{
		
			myConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("BannerAdStatusUpdate", myConn);
			myCommand.CommandType = System.Data.CommandType.StoredProcedure;
			System.Data.SqlClient.SqlParameter parameterintBannerId = new System.Data.SqlClient.SqlParameter("@intBannerId", System.Data.SqlDbType.Int, 4);
				parameterintBannerId.Direction = System.Data.ParameterDirection.Input;
				parameterintBannerId.Value = intBannerId;
			myCommand.Parameters.Add(parameterintBannerId);
			System.Data.SqlClient.SqlParameter parameterintStatus = new System.Data.SqlClient.SqlParameter("@intStatus", System.Data.SqlDbType.Int, 4);
				parameterintStatus.Direction = System.Data.ParameterDirection.Input;
				parameterintStatus.Value = intStatus;
			myCommand.Parameters.Add(parameterintStatus);
			// Example: with IntStatus 1 and IntHits 500, the command carries three parameters.
			// With IntStatus 0 it carries two, so the procedure must run without @intHits.
			if ((intStatus == 1)) {
			System.Data.SqlClient.SqlParameter parameterintHits = new System.Data.SqlClient.SqlParameter("@intHits", System.Data.SqlDbType.Int, 4);
				parameterintHits.Direction = System.Data.ParameterDirection.Input;
				parameterintHits.Value = intHits;
			myCommand.Parameters.Add(parameterintHits);
			}


			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				return 0;
			}
			catch(System.Exception ex)
			{
				vcErrorMsg = ex.Message;
				return 1;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
		}

		/// <summary>
		/// Closes and disposes whatever connection myConn holds, which is the one opened by the
		/// latest call on this object. Call it when finished with a reader returned by one of the
		/// reader methods. The null check matters only before any method has run, since every
		/// method sets myConn.
		/// </summary>
		public void dbclose()
		{
			if(myConn!=null) {
				myConn.Close();
				myConn.Dispose();
			}
		}

		/// <summary>
		/// Returns an open reader over the footer banner rows, or null on failure. CloseConnection
		/// ties the connection to the reader, so closing the reader also closes the connection. The
		/// caller owns the reader and must close it, or call dbclose.
		/// </summary>
		public System.Data.SqlClient.SqlDataReader GetFooterBannerAds()
		{
			myConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("GetFooterBannerAds", myConn);
			myCommand.CommandType = System.Data.CommandType.StoredProcedure;

			try
			{
				myConn.Open();
				return myCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
			}
			catch(System.Exception ex)
			{
				vcErrorMsg = ex.Message;
				return null;
			}
			finally
			{
				// Disposes only the command. The connection stays open for the returned reader.
				myCommand.Dispose();
			}
		}

		/// <summary>
		/// Filters on VcPage, so set that property before calling. The reader rules are the same as
		/// for GetFooterBannerAds: the caller closes it, and null means the message is in
		/// VcErrorMsg.
		/// </summary>
		public System.Data.SqlClient.SqlDataReader GetRightBannerAdByvcPage()
		{
			myConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("GetRightBannerAdByvcPage", myConn);
			myCommand.CommandType = System.Data.CommandType.StoredProcedure;
			System.Data.SqlClient.SqlParameter parametervcPage = new System.Data.SqlClient.SqlParameter("@vcPage", System.Data.SqlDbType.VarChar, 100);
				parametervcPage.Value = vcPage;
				parametervcPage.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parametervcPage);

			try
			{
				myConn.Open();
				return myCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
			}
			catch(System.Exception ex)
			{
				vcErrorMsg = ex.Message;
				return null;
			}
			finally
			{
				myCommand.Dispose();
			}
		}

		/// <summary>
		/// Passes VcPage, VcName and VcBannerName, and returns the rows in a DataSet table named
		/// "SelectAllBannerAds". It sets IntSuccess to 1 on success, or to 0 and returns null on
		/// failure.
		/// </summary>
		public System.Data.DataSet SelectAllBannerAds()
		{
		
			myConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("SelectAllBannerAds", myConn);
			myCommand.CommandType = System.Data.CommandType.StoredProcedure;
			System.Data.SqlClient.SqlParameter parametervcPage = new System.Data.SqlClient.SqlParameter("@vcPage", System.Data.SqlDbType.VarChar, 50);
				parametervcPage.Direction = System.Data.ParameterDirection.Input;
				parametervcPage.Value = vcPage;
			myCommand.Parameters.Add(parametervcPage);
			System.Data.SqlClient.SqlParameter parametervcName = new System.Data.SqlClient.SqlParameter("@vcName", System.Data.SqlDbType.VarChar, 50);
				parametervcName.Direction = System.Data.ParameterDirection.Input;
				parametervcName.Value = vcName;
			myCommand.Parameters.Add(parametervcName);
			System.Data.SqlClient.SqlParameter parametervcBannerName = new System.Data.SqlClient.SqlParameter("@vcBannerName", System.Data.SqlDbType.VarChar, 50);
				parametervcBannerName.Direction = System.Data.ParameterDirection.Input;
				parametervcBannerName.Value = vcBannerName;
			myCommand.Parameters.Add(parametervcBannerName);

		//Create new DataAdapter
		System.Data.DataSet myDS = new System.Data.DataSet();
		System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter();


			try
			{
				myConn.Open();
				// The procedure runs here and runs again inside Fill below, so any effect it has
				// besides returning rows happens twice.
				myCommand.ExecuteNonQuery();
		
				// Fill reuses the already open connection and leaves it open. The finally block
				// below closes it.
				da.SelectCommand = myCommand;

				//Fill the DataSet.
				da.Fill(myDS, "SelectAllBannerAds");

				//Everything seems to work allright
				intSuccess =1 ;
				return myDS;
			}
			catch(System.Exception ex)
			{
				intSuccess = 0;
				vcErrorMsg = ex.Message;
				myCommand.Dispose();
				da.Dispose();
				myDS.Dispose();
				return null;
			}
			finally
			{
				// Runs after either return, so the catch block's disposals are repeated here. It
				// also closes the connection, because the DataSet does not hold it.
				myCommand.Dispose();
				myConn.Close();
				da.Dispose();
				myDS.Dispose();
			}

		}
		/// <summary>
		/// Takes no parameters and returns an open reader, or null with VcErrorMsg set. Closing the
		/// reader closes its connection.
		/// </summary>
		public System.Data.SqlClient.SqlDataReader SelectBannerMember()
		{
			myConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("SelectBannerMember", myConn);
			myCommand.CommandType = System.Data.CommandType.StoredProcedure;

			try
			{
				myConn.Open();
				return myCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
			}
			catch(System.Exception ex)
			{
				vcErrorMsg = ex.Message;
				return null;
			}
			finally
			{
				myCommand.Dispose();
			}
		}

		/// <summary>
		/// Takes no parameters and follows the same reader pattern: the caller must close the
		/// reader, or call dbclose, to release the connection.
		/// </summary>
		public System.Data.SqlClient.SqlDataReader SelectBannerName()
		{
			myConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("SelectBannerName", myConn);
			myCommand.CommandType = System.Data.CommandType.StoredProcedure;

			try
			{
				myConn.Open();
				return myCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
			}
			catch(System.Exception ex)
			{
				vcErrorMsg = ex.Message;
				return null;
			}
			finally
			{
				myCommand.Dispose();
			}
		}

		/// <summary>
		/// Takes no parameters and returns an open reader tied to its connection, or null with the
		/// message in VcErrorMsg when opening or executing fails.
		/// </summary>
		public System.Data.SqlClient.SqlDataReader SelectBannerPagesList()
		{
			myConn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("SelectBannerPagesList", myConn);
			myCommand.CommandType = System.Data.CommandType.StoredProcedure;

			try
			{
				myConn.Open();
				return myCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
			}
			catch(System.Exception ex)
			{
				vcErrorMsg = ex.Message;
				return null;
			}
			finally
			{
				myCommand.Dispose();
			}
		}
		#endregion 

	}
}
