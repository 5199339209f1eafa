/*
 * Wraps stored procedures in the ClassicautoDB database for business categories, dealers and
 * member inventory, and uses the object's own fields as the procedure arguments. A caller sets
 * properties such as IntBusinessId, VcName, VcState or IntMemberId, then calls a USP method. That
 * method opens a new connection from the ClassicautoDB app setting, binds those fields as
 * parameters and runs the named procedure. Commands that change data return 0 or 1, while queries
 * return a DataSet or an open SqlDataReader, or null on failure. Exceptions inside the try blocks
 * are caught, and their message is stored in VcErrorMsg. Each call replaces the shared connection
 * field, so dbclose reaches only the most recent connection.
 */
using System;
using System.Configuration;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace Classic
{
	public class clsBusinessCategory
	{
		private System.DateTime dtDate;
		/// <summary>
		/// Sent as an input by the delete, update and details calls; the insert declares the same
		/// parameter name as an output.
		/// </summary>
		private int intBusinessId;
		/// <summary>
		/// Sent by GetInventoryImages and GetMembersBuisnessDetails only.
		/// </summary>
		private int intMemberId;
		/// <summary>
		/// Sent only by BusinessCategoryDelete.
		/// </summary>
		private int intStatus;
		private string vcBuisness;
		/// <summary>
		/// Written only in catch blocks and never cleared on success, so check the method's return
		/// code before reading it.
		/// </summary>
		private string vcErrorMsg;
		private string vcName;
		private string vcState;

		/// <summary>
		/// Overwritten by every USP method, so it holds only the connection of the latest call;
		/// dbclose acts on that one.
		/// </summary>
		private System.Data.SqlClient.SqlConnection myConn;

		public clsBusinessCategory()
		{

		}

		#region "Properties"
		/// <summary>
		/// These properties are plain get/set wrappers, and the methods below take no arguments.
		/// Setting the properties is therefore the only way to pass values to the stored
		/// procedures.
		/// </summary>
		public DateTime DtDate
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

		public int IntBusinessId
		{
			get
			{
				return intBusinessId;
			}
			set
			{
				intBusinessId = value;
			}
		}

		public int IntMemberId
		{
			get
			{
				return intMemberId;
			}
			set
			{
				intMemberId = value;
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

		public string VcBuisness
		{
			get
			{
				return vcBuisness;
			}
			set
			{
				vcBuisness = value;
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

		public string VcState
		{
			get
			{
				return vcState;
			}
			set
			{
				vcState = value;
			}
		#endregion
		}

		#region "USP Calls"

		/// <summary>
		/// Sends intBusinessId and intStatus. It returns 0 once the procedure runs without an
		/// exception, or 1 after any exception, with the text stored in vcErrorMsg. The finally
		/// block closes the connection on both paths, so no dbclose call is needed afterwards.
		/// </summary>
		public int BusinessCategoryDelete()
		{
			myConn = new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);

			SqlCommand myCommand = new SqlCommand("BusinessCategoryDelete", myConn);
			myCommand.CommandType = System.Data.CommandType.StoredProcedure;

			SqlParameter parameterintBusinessId = new SqlParameter("@intBusinessId", System.Data.SqlDbType.Int, 4);
			parameterintBusinessId.Value = intBusinessId;
			parameterintBusinessId.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parameterintBusinessId);

			SqlParameter parameterintStatus = new SqlParameter("@intStatus", System.Data.SqlDbType.Int, 4);
			parameterintStatus.Value = intStatus;
			parameterintStatus.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parameterintStatus);
			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				return 0;
			}
			catch(Exception myException)
			{
				this.vcErrorMsg = myException.Message;
				return 1;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}

		}


		public int BusinessCategoryInsert()
		{
			myConn = new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);

			SqlCommand myCommand = new SqlCommand("BusinessCategoryInsert", myConn);
			myCommand.CommandType = System.Data.CommandType.StoredProcedure;

			SqlParameter parameterintBusinessId = new SqlParameter("@intBusinessId", System.Data.SqlDbType.Int, 4);
			parameterintBusinessId.Direction = System.Data.ParameterDirection.Output;
			myCommand.Parameters.Add(parameterintBusinessId);

			// A VarChar parameter with Size 50 truncates longer input, so a 60-character name is
			// sent as its first 50 characters. A null vcName leaves Value null, which ADO.NET
			// treats as a parameter with no value supplied.
			SqlParameter parametervcName = new SqlParameter("@vcName", System.Data.SqlDbType.VarChar, 50);
			parametervcName.Value = vcName;
			parametervcName.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parametervcName);


			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				return 0;
			}
			catch(Exception myException)
			{
				this.vcErrorMsg = myException.Message;
				return 1;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}

		}

		/// <summary>
		/// Returns an open reader created with CommandBehavior.CloseConnection, so closing the
		/// reader also closes myConn. The caller must read the rows and then close the reader.
		/// There is no finally block, because closing the connection here would make the returned
		/// reader unusable.
		/// </summary>
		public SqlDataReader BusinessCategorySelectAll()
		{
			myConn = new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);

			SqlCommand myCommand = new SqlCommand("BusinesCategorySelectAll", myConn);
			myCommand.CommandType = System.Data.CommandType.StoredProcedure;


			try
			{
				myConn.Open();
				return myCommand.ExecuteReader(CommandBehavior.CloseConnection);
			}
			catch(Exception myException)
			{
				// On this path the connection may already be open; dbclose can close it, because
				// myConn still refers to this call's connection.
				this.vcErrorMsg = myException.Message;
				return null;
			}
		}

		/// <summary>
		/// Passes intBusinessId and vcName as inputs, using the same 0/1 return and vcErrorMsg
		/// convention as the delete.
		/// </summary>
		public int BusinessCategoryUpdate()
		{
			myConn = new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);

			SqlCommand myCommand = new SqlCommand("BusinessCategoryUpdate", myConn);
			myCommand.CommandType = System.Data.CommandType.StoredProcedure;

			SqlParameter parameterintBusinessId = new SqlParameter("@intBusinessId", System.Data.SqlDbType.Int, 4);
			parameterintBusinessId.Value = intBusinessId;
			parameterintBusinessId.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parameterintBusinessId);

			SqlParameter parametervcName = new SqlParameter("@vcName", System.Data.SqlDbType.VarChar, 50);
			parametervcName.Value = vcName;
			parametervcName.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parametervcName);

			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				return 0;
			}
			catch(Exception myException)
			{
				this.vcErrorMsg = myException.Message;
				return 1;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}

		}

		/// <summary>
		/// Closes and disposes whatever connection the last call left in myConn. It matters mainly
		/// after a reader method, because the other methods close their connection in finally. The
		/// null check covers an instance that has made no call yet.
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
		/// Builds a DataSet whose table is named AllBusinessCategories, using a SqlDataAdapter that
		/// shares this method's command. On failure it disposes the adapter and the DataSet it
		/// created and returns null.
		/// </summary>
		public System.Data.DataSet GetAllBusinessCategories()
		{
			myConn = new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);

				SqlCommand myCommand = new SqlCommand("GetAllBusinessCategories", myConn);
				myCommand.CommandType = System.Data.CommandType.StoredProcedure;

				DataSet myDataSet = new DataSet();
				SqlDataAdapter objAdapter = new SqlDataAdapter();


				try
				{
					myConn.Open();
					myCommand.ExecuteNonQuery();
					// The adapter runs on the already-open connection; Fill leaves a connection in
					// the state it found it, so the finally block is what closes it.
					objAdapter.SelectCommand = myCommand;
					objAdapter.Fill(myDataSet, "AllBusinessCategories");
					return myDataSet;
				}
				catch(Exception myException)
				{
					objAdapter.Dispose();
					myDataSet.Dispose();
					
					this.vcErrorMsg = myException.Message;
					return null;
				}
				finally
				{
					myConn.Close();
					myCommand.Dispose();
				}
		}

		/// <summary>
		/// Same query pattern with no parameters; the rows go into a table named DealersList.
		/// </summary>
		public System.Data.DataSet GetAllDealers()
		{
			myConn = new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);

			SqlCommand myCommand = new SqlCommand("GetAllDealers", myConn);
			myCommand.CommandType = System.Data.CommandType.StoredProcedure;

			DataSet myDataSet = new DataSet();
			SqlDataAdapter objAdapter = new SqlDataAdapter();

			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				objAdapter.SelectCommand = myCommand;
				objAdapter.Fill(myDataSet, "DealersList");
				return myDataSet;
			}
			catch(Exception myException)
			{
				this.vcErrorMsg = myException.Message;
				return null;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
				objAdapter.Dispose();
				myDataSet.Dispose();
			}
		}

		/// <summary>
		/// Returns a reader for the row or rows matching intBusinessId. The finally block disposes
		/// only the command, so the connection stays open until the caller closes the reader, as
		/// CommandBehavior.CloseConnection provides.
		/// </summary>
		public System.Data.SqlClient.SqlDataReader GetBusinessCategoryDetails()
		{
			myConn = new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);

			SqlCommand myCommand = new SqlCommand("GetBusinessCategoryDetails", myConn);
			myCommand.CommandType = System.Data.CommandType.StoredProcedure;

			SqlParameter parameterintBusinessId = new SqlParameter("@intBusinessId", System.Data.SqlDbType.Int, 4);
			parameterintBusinessId.Value = intBusinessId;
			parameterintBusinessId.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parameterintBusinessId);

			try
			{
				myConn.Open();
				return myCommand.ExecuteReader(CommandBehavior.CloseConnection);
				
			}
			catch(Exception myException)
			{
				// Any open connection left by a failure here can still be closed through dbclose.
				this.vcErrorMsg = myException.Message;
				return null;
			}
			finally
			{
				myCommand.Dispose();
			}
		}

		public System.Data.DataSet GetDealers()
		{
			myConn = new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);


			SqlCommand myCommand = new SqlCommand("GetDealers", myConn);
			SqlParameter parametervcDealerName = new SqlParameter("@vcDealerName", System.Data.SqlDbType.VarChar, 50);
			parametervcDealerName.Value = vcName;
			parametervcDealerName.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parametervcDealerName);

			SqlParameter parametervcBusinesstype = new SqlParameter("@vcBusinesstype", System.Data.SqlDbType.VarChar, 50);
			parametervcBusinesstype.Value = vcBuisness;
			parametervcBusinesstype.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parametervcBusinesstype);

			SqlParameter parametervcState = new SqlParameter("@vcState", System.Data.SqlDbType.VarChar, 50);
			parametervcState.Value = vcState;
			parametervcState.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parametervcState);

			// CommandType is set after the parameters are added; this order works because it only
			// has to be set before execution.
			myCommand.CommandType = System.Data.CommandType.StoredProcedure;

			DataSet myDataSet = new DataSet();
			SqlDataAdapter objAdapter = new SqlDataAdapter();

			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				objAdapter.SelectCommand = myCommand;
				objAdapter.Fill(myDataSet, "DealersMList");
				return myDataSet;
			}
			catch(Exception myException)
			{
				this.vcErrorMsg = myException.Message;
				return null;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
				objAdapter.Dispose();
				myDataSet.Dispose();
			}
		}

		/// <summary>
		/// Takes the same three filter inputs as GetDealers, but runs GetFeaturedDealers and names
		/// its table DealersList, the same name used by GetAllDealers and GetSingleFeaturedDealers.
		/// </summary>
		public System.Data.DataSet GetFeaturedDealers()
		{
			myConn = new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);


			SqlCommand myCommand = new SqlCommand("GetFeaturedDealers", myConn);
			SqlParameter parametervcDealerName = new SqlParameter("@vcDealerName", System.Data.SqlDbType.VarChar, 50);
			parametervcDealerName.Value = vcName;
			parametervcDealerName.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parametervcDealerName);

			SqlParameter parametervcBusinesstype = new SqlParameter("@vcBusinesstype", System.Data.SqlDbType.VarChar, 50);
			parametervcBusinesstype.Value = vcBuisness;
			parametervcBusinesstype.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parametervcBusinesstype);

			SqlParameter parametervcState = new SqlParameter("@vcState", System.Data.SqlDbType.VarChar, 50);
			parametervcState.Value = vcState;
			parametervcState.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parametervcState);

			myCommand.CommandType = System.Data.CommandType.StoredProcedure;

			DataSet myDataSet = new DataSet();
			SqlDataAdapter objAdapter = new SqlDataAdapter();

			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				objAdapter.SelectCommand = myCommand;
				objAdapter.Fill(myDataSet, "DealersList");
				return myDataSet;
			}
			catch(Exception myException)
			{
				this.vcErrorMsg = myException.Message;
				return null;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
				objAdapter.Dispose();
				myDataSet.Dispose();
			}
		}

		public System.Data.DataSet GetInventoryImages()
		{
			myConn = new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);

			SqlCommand myCommand = new SqlCommand("GetInventoryImages", myConn);

			SqlParameter parameterintMemberId = new SqlParameter("@intMemberId", System.Data.SqlDbType.Int, 4);
			parameterintMemberId.Value = intMemberId;
			parameterintMemberId.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parameterintMemberId);

			myCommand.CommandType = System.Data.CommandType.StoredProcedure;

			DataSet myDataSet = new DataSet();
			SqlDataAdapter objAdapter = new SqlDataAdapter();

			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				objAdapter.SelectCommand = myCommand;
				objAdapter.Fill(myDataSet, "InventoryList");
				return myDataSet;
			}
			catch(Exception myException)
			{
				this.vcErrorMsg = myException.Message;
				return null;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			   objAdapter.Dispose();
			   myDataSet.Dispose();
			}
		}

		public System.Data.SqlClient.SqlDataReader GetMembersBuisnessDetails()
		{
			myConn = new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);

			SqlCommand myCommand = new SqlCommand("GetMembersBuisnessDetails", myConn);
			myCommand.CommandType = System.Data.CommandType.StoredProcedure;

			SqlParameter parameterintMemberid = new SqlParameter("@intMemberid", System.Data.SqlDbType.Int, 4);
			parameterintMemberid.Value = intMemberId;
			parameterintMemberid.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parameterintMemberid);

			try
			{
				myConn.Open();
				return myCommand.ExecuteReader(CommandBehavior.CloseConnection);
				
			}
			catch(Exception myException)
			{
				this.vcErrorMsg = myException.Message;
				return null;
			}
			finally
			{
				myCommand.Dispose();
			}

		}

		/// <summary>
		/// Takes no parameters and fills a table named DealersList, following the same open, fill
		/// and close sequence as GetAllDealers.
		/// </summary>
		public System.Data.DataSet GetSingleFeaturedDealers()
		{
			myConn = new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);

			SqlCommand myCommand = new SqlCommand("GetSingleFeaturedDealers", myConn);
			myCommand.CommandType = System.Data.CommandType.StoredProcedure;

			DataSet myDataSet = new DataSet();
			SqlDataAdapter objAdapter = new SqlDataAdapter();

			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				objAdapter.SelectCommand = myCommand;
				objAdapter.Fill(myDataSet, "DealersList");
				return myDataSet;
			}
			catch(Exception myException)
			{
				this.vcErrorMsg = myException.Message;
				return null;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
				objAdapter.Dispose();
				myDataSet.Dispose();
			}
		}

		#endregion

	}
}
