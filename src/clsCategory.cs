/*
 * Runs category stored procedures against SQL Server, taking every argument from fields that
 * callers set through the properties before calling a method. Write methods return 0 on success
 * and 1 on any exception. Read methods return an open SqlDataReader, or a filled DataSet, or null
 * when an exception occurs. In every failure case the exception message is kept for VcErrorMsg.
 * Each database method builds a new connection and stores it in the shared myConn field, replacing
 * whichever connection was there, so dbclose reaches only the most recent one.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

namespace Classic 
{ 		
	/// <summary>
	/// Field values persist across calls, so a value set once is sent by every later method that
	/// reads it; for example, IntType = 2 followed by CategorySelectAll and VehicleCategories
	/// passes 2 to CategoryGet both times.
	/// </summary>
	public class clsCategory
	{
		private int intCategoryID;
		/// <summary>
		/// Only CategoryDelete sends this value.
		/// </summary>
		private int intStatus;
		private int intType;
		/// <summary>
		/// Overwritten at the start of every database method; a reader returned earlier keeps its
		/// own connection even after this field points elsewhere.
		/// </summary>
		private SqlConnection myConn;
		private string vcCategory;
		/// <summary>
		/// Assigned only in catch blocks and never cleared on success, so after a successful call
		/// it can still hold a message from an earlier failure.
		/// </summary>
		private string vcErrorMsg;
		private string vcImage;
		/// <summary>
		/// Read only by GetSearchedCategories.
		/// </summary>
		private string vcSearch;

		public clsCategory()
		{
		}

		/// <summary>
		/// Passes the category id and status to CategoryDelete; returns 0 if the procedure ran
		/// without throwing and 1 otherwise, with the message in vcErrorMsg.
		/// </summary>
		public int CategoryDelete()
		{
			// The connection string comes from the "EvtafenDB" app setting. Every method in this
			// class reads the same key.
			myConn = new SqlConnection(ConfigurationSettings.AppSettings["EvtafenDB"]);

			SqlCommand myCommand = new SqlCommand("CategoryDelete", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;

			// Size 4 is the byte width of an int, as in every Int parameter in this class.
			SqlParameter parameterIntCategoryId = new SqlParameter("@intCategoryId", SqlDbType.Int, 4);
			parameterIntCategoryId.Value = intCategoryID;
			parameterIntCategoryId.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterIntCategoryId);

			SqlParameter parameterIntStatus = new SqlParameter("@intStatus", SqlDbType.Int, 4);
			parameterIntStatus.Value = intStatus;
			parameterIntStatus.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterIntStatus);
 			
			try			
			{
				// Open sits inside try, so a bad or missing connection string or an unreachable
				// server also produces a return of 1 rather than an exception.
				myConn.Open();
				myCommand.ExecuteNonQuery();
				return 0;
			}
			catch (Exception ex)
			{
				vcErrorMsg = ex.Message;
				return 1;
			}
			finally
			{
				// Runs after both return paths, so the connection is released whether the
				// procedure succeeded or not.
				myConn.Close();
				myCommand.Dispose();
			}
			
		}

		/// <summary>
		/// Sends name, type and image to CategoryInsert; the same 0/1 result convention as
		/// CategoryDelete applies.
		/// </summary>
		public int CategoryInsert()
		{
			myConn = new SqlConnection(ConfigurationSettings.AppSettings["EvtafenDB"]);

			SqlCommand myCommand = new SqlCommand("CategoryInsert", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterIntCategoryId = new SqlParameter("@intCategoryId", SqlDbType.Int, 4);
			// Declared Output, so no value is assigned before execution.
			parameterIntCategoryId.Direction = ParameterDirection.Output;
			myCommand.Parameters.Add(parameterIntCategoryId);	
	
			// With an explicit size of 50, longer strings are cut to 50 characters when sent.
			SqlParameter parameterVcCategory = new SqlParameter("@vcCategory", SqlDbType.VarChar, 50);
			parameterVcCategory.Value = vcCategory;
			parameterVcCategory.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterVcCategory);			

			SqlParameter parameterIntType = new SqlParameter("@intType", SqlDbType.Int, 4);
			parameterIntType.Value = intType;
			parameterIntType.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterIntType);

			SqlParameter parameterVcImage = new SqlParameter("@vcImage", SqlDbType.VarChar, 50);
			parameterVcImage.Value = vcImage;
			parameterVcImage.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterVcImage);
 			
			try			
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				return 0;
			}
			catch (Exception ex)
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
        /// Streams the rows that CategoryPartTypesGet returns for vcCategory; this parameter allows
        /// 400 characters, where the others allow 50.
        /// </summary>
        public SqlDataReader CategoryPartTypesGet()
		{
            myConn = new SqlConnection(ConfigurationSettings.AppSettings["EvtafenDB"]);
            SqlCommand myCommand = new SqlCommand("CategoryPartTypesGet", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterVcCategory = new SqlParameter("@vcCategory", SqlDbType.VarChar, 400);
			parameterVcCategory.Value = vcCategory;
			parameterVcCategory.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterVcCategory);

			try			
			{
				// myCommand.Connection is the myConn instance created above.
				myCommand.Connection.Open();
				// With CloseConnection the connection stays open after this method returns and
				// closes when the caller closes the reader; disposing the command in finally does
				// not close the reader.
				return(myCommand.ExecuteReader(CommandBehavior.CloseConnection));
			}
			catch (Exception ex)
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
		/// Calls the same CategoryGet procedure as VehicleCategories but returns a forward-only
		/// reader instead of a DataSet.
		/// </summary>
		public SqlDataReader CategorySelectAll()
		{
			myConn = new SqlConnection(ConfigurationSettings.AppSettings["EvtafenDB"]);
			SqlCommand myCommand = new SqlCommand("CategoryGet", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterIntType = new SqlParameter("@intType", SqlDbType.Int, 4);
			parameterIntType.Value = intType;
			parameterIntType.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterIntType);

			try			
			{
				myCommand.Connection.Open();
				return(myCommand.ExecuteReader(CommandBehavior.CloseConnection));
			}
			catch (Exception ex)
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
		/// Sends id, name, type and image to CategoryUpdate; returns 0 on success and 1 on an
		/// exception, keeping the message.
		/// </summary>
		public int CategoryUpdate()
		{
			myConn = new SqlConnection(ConfigurationSettings.AppSettings["EvtafenDB"]);
			
			SqlCommand myCommand = new SqlCommand("CategoryUpdate", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterIntCategoryId = new SqlParameter("@intCategoryId", SqlDbType.Int, 4);
			parameterIntCategoryId.Value = intCategoryID;
			parameterIntCategoryId.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterIntCategoryId);

			SqlParameter parameterVcCategory = new SqlParameter("@vcCategory", SqlDbType.VarChar, 50);
			parameterVcCategory.Value = vcCategory;
			parameterVcCategory.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterVcCategory);

			SqlParameter parameterIntType = new SqlParameter("@intType", SqlDbType.Int, 4);
			parameterIntType.Value = intType;
			parameterIntType.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterIntType);
	
			SqlParameter parameterVcImage = new SqlParameter("@vcImage", SqlDbType.VarChar, 50);
			parameterVcImage.Value = vcImage;
			parameterVcImage.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterVcImage);

			try			
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				return 0;
			}
			catch (Exception ex)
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
		/// Closes and disposes the last connection a method stored, which is how a caller can
		/// release a reader's connection without closing the reader itself.
		/// </summary>
		public void dbclose()
		{
			// myConn stays null until some database method has run, so calling this first does
			// nothing.
			if ( myConn != null )
			{
				myConn.Close();
				myConn.Dispose();
			}
		}

		/// <summary>
		/// Takes no parameters; returns the whole result as a DataSet, or null on failure.
		/// </summary>
		public DataSet GetAllCategories()
		{
			myConn = new SqlConnection(ConfigurationSettings.AppSettings["EvtafenDB"]);
			SqlCommand myCommand = new SqlCommand("GetAllCategories", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;

			DataSet myDataSet = new DataSet();
			SqlDataAdapter myAdapter = new SqlDataAdapter();
			try			
			{

				// The connection is opened first, so Fill keeps it open and does not close it
				// afterwards. The finally block closes it before the method returns.
				myConn.Open();
				myCommand.ExecuteNonQuery();

				myAdapter.SelectCommand = myCommand;
				// Callers find the rows under the table name "AllCategories" in the returned set.
				myAdapter.Fill(myDataSet, "AllCategories");
				
				return myDataSet;
			}
			catch (Exception ex)
			{
				// On failure only the adapter and data set are released here. The connection is
				// closed in finally.
				myAdapter.Dispose();
				myDataSet.Dispose();
				vcErrorMsg = ex.Message;
				return null;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
			
		}

		/// <summary>
		/// Returns a reader over GetCategoryDetails for intCategoryID; the caller must close it, or
		/// call dbclose, to release the connection.
		/// </summary>
		public SqlDataReader GetCategoryDetails()
		{
			myConn = new SqlConnection(ConfigurationSettings.AppSettings["EvtafenDB"]);
			SqlCommand myCommand = new SqlCommand("GetCategoryDetails", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterIntCategoryId = new SqlParameter("@intCategoryId", SqlDbType.Int, 4);
			parameterIntCategoryId.Value = intCategoryID;
			parameterIntCategoryId.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterIntCategoryId);

			try			
			{
				myCommand.Connection.Open();
				return(myCommand.ExecuteReader(CommandBehavior.CloseConnection));
			}
			catch (Exception ex)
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
		/// Fills a DataSet from GetSearchedCategories using vcSearch; null on failure.
		/// </summary>
		public DataSet GetSearchedCategories()
		{
			myConn = new SqlConnection(ConfigurationSettings.AppSettings["EvtafenDB"]);
			SqlCommand myCommand = new SqlCommand("GetSearchedCategories", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;

            SqlParameter parameterVcSearch = new SqlParameter("@vcSearch", SqlDbType.VarChar, 50);
			parameterVcSearch.Value = vcSearch;
			parameterVcSearch.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterVcSearch);

			DataSet myDataSet = new DataSet();
			SqlDataAdapter myAdapter = new SqlDataAdapter();
			try			
			{

				myConn.Open();
				myCommand.ExecuteNonQuery();

				myAdapter.SelectCommand = myCommand;
				// The table is named "SearchedCategories".
				myAdapter.Fill(myDataSet, "SearchedCategories");
				
				return myDataSet;
			}
			catch (Exception ex)
			{
				myAdapter.Dispose();
				myDataSet.Dispose();
				vcErrorMsg = ex.Message;
				return null;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
			
		}

		/// <summary>
		/// Fills a DataSet from PresentCategories for intType. The table is named "AllCategories",
		/// the same name GetAllCategories uses, so callers cannot tell the two results apart by
		/// table name.
		/// </summary>
		public DataSet PresentCategories()
		{
			myConn = new SqlConnection(ConfigurationSettings.AppSettings["EvtafenDB"]);
			SqlCommand myCommand = new SqlCommand("PresentCategories", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterIntType = new SqlParameter("@intType", SqlDbType.Int, 4);
			parameterIntType.Value = intType;
			parameterIntType.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterIntType);

			DataSet myDataSet = new DataSet();
			SqlDataAdapter myAdapter = new SqlDataAdapter();
			try			
			{

				myConn.Open();
				myCommand.ExecuteNonQuery();

				myAdapter.SelectCommand = myCommand;
				myAdapter.Fill(myDataSet, "AllCategories");
				
				return myDataSet;
			}
			catch (Exception ex)
			{
				myAdapter.Dispose();
				myDataSet.Dispose();
				vcErrorMsg = ex.Message;
				return null;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
			
		}

		/// <summary>
		/// Fills a DataSet with one table named "AllPartType" from PresentPartTypeOfCategory; null
		/// on failure.
		/// </summary>
		public DataSet PresentPartTypeOfCategory()
		{
			myConn = new SqlConnection(ConfigurationSettings.AppSettings["EvtafenDB"]);
			SqlCommand myCommand = new SqlCommand("PresentPartTypeOfCategory", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterIntCategoryId = new SqlParameter("@intCategoryId", SqlDbType.Int, 4);
			parameterIntCategoryId.Value = intType;
			parameterIntCategoryId.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterIntCategoryId);

			DataSet myDataSet = new DataSet();
			SqlDataAdapter myAdapter = new SqlDataAdapter();
			try			
			{

				myConn.Open();
				myCommand.ExecuteNonQuery();

				myAdapter.SelectCommand = myCommand;
				myAdapter.Fill(myDataSet, "AllPartType");
				
				return myDataSet;
			}
			catch (Exception ex)
			{
				myAdapter.Dispose();
				myDataSet.Dispose();
				vcErrorMsg = ex.Message;
				return null;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
			
		}

		/// <summary>
		/// Fills a DataSet from CategoryGet for intType, the procedure CategorySelectAll also
		/// reads, under the table name "VehicleCategories".
		/// </summary>
		public DataSet VehicleCategories()
		{
			myConn = new SqlConnection(ConfigurationSettings.AppSettings["EvtafenDB"]);
			SqlCommand myCommand = new SqlCommand("CategoryGet", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterIntType = new SqlParameter("@intType", SqlDbType.Int, 4);
			parameterIntType.Value = intType;
			parameterIntType.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterIntType);

			DataSet myDataSet = new DataSet();
			SqlDataAdapter myAdapter = new SqlDataAdapter();
			try			
			{

				myConn.Open();
				myCommand.ExecuteNonQuery();

				myAdapter.SelectCommand = myCommand;
				myAdapter.Fill(myDataSet, "VehicleCategories");
				
				return myDataSet;
			}
			catch (Exception ex)
			{
				myAdapter.Dispose();
				myDataSet.Dispose();
				vcErrorMsg = ex.Message;
				return null;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
			
		}

		/// <summary>
		/// Read by CategoryDelete, CategoryUpdate and GetCategoryDetails.
		/// </summary>
		public int IntCategoryId
		{
			get
			{
				return intCategoryID;
			}
			set
			{
				intCategoryID = value;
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

		/// <summary>
		/// Read by CategoryInsert, CategoryUpdate, CategorySelectAll, PresentCategories,
		/// VehicleCategories and PresentPartTypeOfCategory.
		/// </summary>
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

		/// <summary>
		/// Used by CategoryInsert and CategoryUpdate with a limit of 50 characters, and by
		/// CategoryPartTypesGet with a limit of 400.
		/// </summary>
		public string VcCategory
		{
			get
			{
				return vcCategory;
			}
			set
			{
				vcCategory = value;
			}
		}

		/// <summary>
		/// The setter lets a caller clear a stale message before a call, because successful calls
		/// leave it unchanged.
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
		/// <summary>
		/// Sent as VarChar(50) by CategoryInsert and CategoryUpdate.
		/// </summary>
		public string VcImage
		{
			get
			{
				return vcImage;
			}
			set
			{
				vcImage = value;
			}
		}
		/// <summary>
		/// Sent as VarChar(50) to GetSearchedCategories.
		/// </summary>
		public string VcSearch
		{
			get
			{
				return vcSearch;
			}
			set
			{
				vcSearch = value;
			}
		}
	}
}
