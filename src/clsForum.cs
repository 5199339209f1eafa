using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using Classic;

namespace Classic
{
	/// <summary>
	/// Holds the arguments for every forum stored procedure in fields that callers set through the
	/// properties before calling a method. Each method reads only the fields its procedure needs
	/// and writes results back into the same object. The methods report outcomes in three ways. The
	/// int methods return 0 on success and 1 on failure. The DataSet methods set IntSuccess to 1 or
	/// 0 and return null on failure. The SqlDataReader methods return null on failure. In every
	/// case VcErrorMsg receives the exception message.
	/// </summary>
	public class clsForum
	{
		private DateTime dtDate;
		private DateTime dtLastDate;
		private int intCatId;
		private int intForumPostId;
		private int intForumReplyId;
		private int intForumTopicId;
		private int intMonth;
		private int intReplies;
		private int intStatus;
		private int intSuccess;
		private int intType;
		private int intViews;
		private int intYear;
		/// <summary>
		/// Every method replaces this with a fresh connection, so it refers only to the connection
		/// of the most recent call. Earlier connections are no longer reachable through it.
		/// </summary>
		private SqlConnection myConn;
		private string vcCatName;
		/// <summary>
		/// Written only in catch blocks and never cleared on success, so it can still hold the
		/// message from an earlier failed call. Check the return value or IntSuccess first, and
		/// read this only after a failure.
		/// </summary>
		private string vcErrorMsg;
		private string vcKeyword;
		private string vcName;
		private string vcPostDesc;
		private string vcPostTitle;
		private string vcReply;
		private string vcTopic;

		public clsForum()
		{
		}

		/// <summary>
		/// Closes the connection from the most recent call. For the SqlDataReader methods, this and
		/// closing the reader are the only ways that connection gets closed, because those methods
		/// leave it open for the caller.
		/// </summary>
		public void dbclose() 
		{
			// The field is null until some method has run, so calling this on a new object does
			// nothing.
			if ( myConn != null )
			{
				myConn.Close();
				myConn.Dispose();
			}
		}

		/// <summary>
		/// Fills a DataSet from ForumCategoriesSelect. On success IntSuccess is 1 and the DataSet
		/// is returned. On any exception IntSuccess is 0, VcErrorMsg is set and null is returned.
		/// </summary>
		public DataSet ForumCategoriesSelect() 
			// This SQL stored procedure requires no parameters.
			//
		{
			//Create instance of Connection and Command objects.
			myConn = new SqlConnection( ConfigurationSettings.AppSettings["ClassicautoDB"] );
			SqlCommand myCmd = new SqlCommand( "ForumCategoriesSelect", myConn );
			myCmd.CommandType = CommandType.StoredProcedure;

			//Declare variables and parameter object.
			DataSet returnValue;
			DataSet myDataSet = new DataSet();
			SqlDataAdapter myCommand = new SqlDataAdapter();

			//Enclose database code in a try-catch block.
			try
			{
				// Open the connection and execute the Command.
				myConn.Open();
				myCmd.ExecuteNonQuery();

				// Create DataSet object from Select command.
				myCommand.SelectCommand = myCmd;
				// Callers that look up the table by name must use "CategoriesSelect", which is not
				// the procedure name.
				myCommand.Fill( myDataSet, "CategoriesSelect" );

				intSuccess = 1;

				returnValue = myDataSet;		// Return DataSet

			}

			catch ( Exception e )
			{
				//Handle exceptions.
				intSuccess = 0;
				vcErrorMsg = e.Message;
				returnValue = null;
			}

			finally
			{
				// Close the connection.
				myConn.Close();
				//Release resources.
				myCmd.Dispose();
				myCommand.Dispose();
				myDataSet.Dispose();
			}

			return returnValue;
		}

		/// <summary>
		/// Filters by IntYear, IntMonth and IntType, which must be set beforehand. Unset fields are
		/// sent as 0 rather than left out, so the procedure receives 0 for any filter the caller
		/// did not set.
		/// </summary>
		public DataSet ForumCategoriesSelectByForumTopicYear() 
			// This SQL stored procedure requires the following input parameters.
			//
			//	@intYear smallint,
			//	@intMonth smallint,
			//	@intType tinyint
			//
		{
			//Create instance of Connection and Command objects.
			myConn = new SqlConnection( ConfigurationSettings.AppSettings["ClassicautoDB"] );
			SqlCommand myCmd = new SqlCommand( "ForumCategoriesSelectByForumTopicYear", myConn );
			myCmd.CommandType = CommandType.StoredProcedure;

			//Create and assign parameters.
			SqlParameter prmYear = new SqlParameter( "@intYear", SqlDbType.Int, 4 );
			prmYear.Direction = ParameterDirection.Input;
			prmYear.Value = intYear;
			myCmd.Parameters.Add( prmYear );

			SqlParameter prmMonth = new SqlParameter( "@intMonth", SqlDbType.Int, 4 );
			prmMonth.Direction = ParameterDirection.Input;
			prmMonth.Value = intMonth;
			myCmd.Parameters.Add( prmMonth );

			SqlParameter prmType = new SqlParameter( "@intType", SqlDbType.Int, 4 );
			prmType.Direction = ParameterDirection.Input;
			prmType.Value = intType;
			myCmd.Parameters.Add( prmType );

			//Declare variables and parameter object.
			DataSet myDataSet = new DataSet();
			DataSet returnValue;
			SqlDataAdapter myCommand = new SqlDataAdapter();

			//Enclose database code in a try-catch block.
			try
			{
				// Open the connection and execute the Command.
				myConn.Open();
				myCmd.ExecuteNonQuery();

				// Create DataSet object from Select command.
				myCommand.SelectCommand = myCmd;
				// The table in the returned DataSet carries the procedure's name.
				myCommand.Fill( myDataSet, "ForumCategoriesSelectByForumTopicYear" );

				intSuccess = 1;

				returnValue = myDataSet;		// Return DataSet

			}

			catch ( Exception e )
			{
				//Handle exceptions.
				intSuccess = 0;
				vcErrorMsg = e.Message;
				returnValue = null;
			}

			finally
			{
				// Close the connection.
				myConn.Close();
				//Release resources.
				myCmd.Dispose();
				myCommand.Dispose();
				myDataSet.Dispose();
			}

			return returnValue;
		}

		/// <summary>
		/// Returns 0 when the procedure ran without an exception and 1 otherwise. A category id
		/// that matches no row still returns 0, because the affected row count is not examined.
		/// </summary>
		public int ForumCategoryDelete() 
			// This SQL stored procedure requires the following input parameter.
			//
			//	@intCatId int
			//
		{
			//Create instance of Connection and Command objects.
			myConn = new SqlConnection( ConfigurationSettings.AppSettings["ClassicautoDB"] );
			SqlCommand myCmd = new SqlCommand( "ForumCategoryDelete", myConn );
			myCmd.CommandType = CommandType.StoredProcedure;

			//Create and assign parameter.
			SqlParameter prmCatId = new SqlParameter( "@intCatId", SqlDbType.Int, 4 );
			prmCatId.Direction = ParameterDirection.Input;
			prmCatId.Value = intCatId;
			myCmd.Parameters.Add( prmCatId );

			int returnValue;

			//Enclose database code in a try-catch block.
			try
			{
				// Open the connection and execute the Command.
				myConn.Open();
				myCmd.ExecuteNonQuery();

				returnValue = 0;
			}

			catch ( Exception e )
			{
				//Handle exceptions.
				vcErrorMsg = e.Message;
				returnValue = 1;
			}

			finally
			{
				// Close the connection.
				myConn.Close();
				//Release resources.
				myCmd.Dispose();
			}

			return returnValue;
		}

		/// <summary>
		/// Set VcCatName before calling. On success the id produced by the procedure is written
		/// into IntCatId, so the same object can go on to add posts to the new category.
		/// </summary>
		public int ForumCategoryInsert() 
			// This SQL stored procedure requires the following input and output parameters.
			//
			//	@intCatId [int] OUTPUT,
			//	@vcCatName [varchar] (200,
			//
		{
			//Create instance of Connection and Command objects.
			myConn = new SqlConnection( ConfigurationSettings.AppSettings["ClassicautoDB"] );
			SqlCommand myCmd = new SqlCommand( "ForumCategoryInsert", myConn );
			myCmd.CommandType = CommandType.StoredProcedure;

			//Create and assign parameters.
			SqlParameter prmintCatId = new SqlParameter( "@intCatId", SqlDbType.Int, 4 );
			// Output only, so no value is sent and any existing IntCatId is ignored by this call.
			prmintCatId.Direction = ParameterDirection.Output;
			myCmd.Parameters.Add( prmintCatId );

			SqlParameter prmvcCatName = new SqlParameter( "@vcCatName", SqlDbType.VarChar, 200 );
			// The parameter is sized at 200, which matches the varchar(200) column listed in the
			// procedure comment above.
			prmvcCatName.Value = vcCatName;
			prmvcCatName.Direction = ParameterDirection.Input;
			myCmd.Parameters.Add( prmvcCatName );

			int returnValue;

			//Enclose database code in a try-catch block.
			try
			{
				// Open the connection and execute the Command.
				myConn.Open();
				myCmd.ExecuteNonQuery();

				// Retrieve generated Identity value from Output parameter if it is returned to you.
				if ( prmintCatId.Value != System.DBNull.Value )
					intCatId = int.Parse(prmintCatId.Value.ToString());

				returnValue = 0;
			}

			catch ( Exception e )
			{
				//Handle exceptions.
				vcErrorMsg = e.Message;
				returnValue = 1;
			}

			finally
			{
				// Close the connection.
				myConn.Close();
				//Release resources.
				myCmd.Dispose();
			}

			return returnValue;
		}

		/// <summary>
		/// Returns an open reader that owns the connection. The caller must close the reader, or
		/// call dbclose, to release it. On failure it returns null with VcErrorMsg set, so check
		/// for null before reading.
		/// </summary>
		public SqlDataReader ForumCategoryList() 
			// This SQL stored procedure requires no parameters.
			//
		{
			//Create instance of Connection and Command objects.
			myConn = new SqlConnection( ConfigurationSettings.AppSettings["ClassicautoDB"] );
			SqlCommand myCmd = new SqlCommand( "ForumCategoryList", myConn );
			myCmd.CommandType = CommandType.StoredProcedure;

			SqlDataReader returnValue;

			//Enclose database code in a try-catch block.
			try
			{
				//Open the connection and execute the Command.
				myCmd.Connection.Open();
				// With CloseConnection, closing the reader also closes myConn. That is why the
				// finally block disposes only the command and leaves the connection open.
				returnValue = myCmd.ExecuteReader( CommandBehavior.CloseConnection );

			}

			catch ( Exception e )
			{
				//Handle exceptions.
				vcErrorMsg = e.Message;
				returnValue = null;
			}

			finally
			{
				//Release resources.
				myCmd.Dispose();
			}

			// Return DataReader.
			return returnValue;
		}

		/// <summary>
		/// Sends IntCatId and VcCatName together, so both must be set. An unset name goes to the
		/// procedure as whatever the field currently holds.
		/// </summary>
		public int ForumCategoryUpdate() 
			// This SQL stored procedure requires the following input parameters.
			//
			//	@intCatId int,
			//	@vcCatName [varchar] (200,
			//
		{
			//Create instance of Connection and Command objects.
			myConn = new SqlConnection( ConfigurationSettings.AppSettings["ClassicautoDB"] );
			SqlCommand myCmd = new SqlCommand( "ForumCategoryUpdate", myConn );
			myCmd.CommandType = CommandType.StoredProcedure;

			//Create and assign parameters.
			SqlParameter prmCatId = new SqlParameter( "@intCatId", SqlDbType.Int, 4 );
			prmCatId.Direction = ParameterDirection.Input;
			prmCatId.Value = intCatId;
			myCmd.Parameters.Add( prmCatId );

			SqlParameter prmCatName = new SqlParameter( "@vcCatName", SqlDbType.VarChar, 200 );
			prmCatName.Value = vcCatName;
			prmCatName.Direction = ParameterDirection.Input;
			myCmd.Parameters.Add( prmCatName );

			int returnValue;

			//Enclose database code in a try-catch block.
			try
			{
				// Open the connection and execute the Command.
				myConn.Open();
				myCmd.ExecuteNonQuery();

				returnValue = 0;
			}

			catch ( Exception e )
			{
				//Handle exceptions.
				vcErrorMsg = e.Message;
				returnValue = 1;
			}

			finally
			{
				// Close the connection.
				myConn.Close();
				//Release resources.
				myCmd.Dispose();
			}

			return returnValue;
		}

		/// <summary>
		/// Deletes the post whose id is in IntForumPostId. Returns 0 when no exception occurs and 1
		/// with VcErrorMsg set when one does.
		/// </summary>
		public int ForumPostDelete() 
			// This SQL stored procedure requires the following input parameter.
			//
			//	@intForumPostId int
			//
		{
			//Create instance of Connection and Command objects.
			myConn = new SqlConnection( ConfigurationSettings.AppSettings["ClassicautoDB"] );
			SqlCommand myCmd = new SqlCommand( "ForumPostDelete", myConn );
			myCmd.CommandType = CommandType.StoredProcedure;

			//Create and assign parameter.
			SqlParameter prmForumPostId = new SqlParameter( "@intForumPostId", SqlDbType.Int, 4 );
			prmForumPostId.Direction = ParameterDirection.Input;
			prmForumPostId.Value = intForumPostId;
			myCmd.Parameters.Add( prmForumPostId );

			int returnValue;

			//Enclose database code in a try-catch block.
			try
			{
				// Open the connection and execute the Command.
				myConn.Open();
				myCmd.ExecuteNonQuery();

				returnValue = 0;
			}

			catch ( Exception e )
			{
				//Handle exceptions.
				vcErrorMsg = e.Message;
				returnValue = 1;
			}

			finally
			{
				// Close the connection.
				myConn.Close();
				//Release resources.
				myCmd.Dispose();
			}

			return returnValue;
		}

		/// <summary>
		/// Keys on IntCatId rather than a post id, so it acts on every post the procedure ties to
		/// that category.
		/// </summary>
		public int ForumPostDeleteByCategoryId() 
			// This SQL stored procedure requires the following input parameter.
			//
			//	@intCatId int
			//
		{
			//Create instance of Connection and Command objects.
			myConn = new SqlConnection( ConfigurationSettings.AppSettings["ClassicautoDB"] );
			SqlCommand myCmd = new SqlCommand( "ForumPostDeleteByCategoryId", myConn );
			myCmd.CommandType = CommandType.StoredProcedure;

			//Create and assign parameter.
			SqlParameter prmCatId = new SqlParameter( "@intCatId", SqlDbType.Int, 4 );
			prmCatId.Direction = ParameterDirection.Input;
			prmCatId.Value = intCatId;
			myCmd.Parameters.Add( prmCatId );

			int returnValue;

			//Enclose database code in a try-catch block.
			try
			{
				// Open the connection and execute the Command.
				myConn.Open();
				myCmd.ExecuteNonQuery();

				returnValue = 0;
			}

			catch ( Exception e )
			{
				//Handle exceptions.
				vcErrorMsg = e.Message;
				returnValue = 1;
			}

			finally
			{
				// Close the connection.
				myConn.Close();
				//Release resources.
				myCmd.Dispose();
			}

			return returnValue;
		}

		/// <summary>
		/// Set IntCatId, VcPostTitle (up to 50 characters) and VcPostDesc (up to 200 characters)
		/// before calling. On success IntForumPostId receives the id produced by the procedure.
		/// </summary>
		public int ForumPostInsert() 
			// This SQL stored procedure requires the following input and output parameters.
			//
			//	@intForumPostId [int] OUTPUT,
			//	@intCatId int,
			//	@vcPostTitle varchar (50,
			//	@vcPostDesc varchar (200
			//
		{
			//Create instance of Connection and Command objects.
			myConn = new SqlConnection( ConfigurationSettings.AppSettings["ClassicautoDB"] );
			SqlCommand myCmd = new SqlCommand( "ForumPostInsert", myConn );
			myCmd.CommandType = CommandType.StoredProcedure;

			//Create and assign parameters.
			SqlParameter prmintForumPostId = new SqlParameter( "@intForumPostId", SqlDbType.Int, 4 );
			prmintForumPostId.Direction = ParameterDirection.Output;
			myCmd.Parameters.Add( prmintForumPostId );

			SqlParameter prmintCatId = new SqlParameter( "@intCatId", SqlDbType.Int, 4 );
			prmintCatId.Direction = ParameterDirection.Input;
			prmintCatId.Value = intCatId;
			myCmd.Parameters.Add( prmintCatId );

			SqlParameter prmvcPostTitle = new SqlParameter( "@vcPostTitle", SqlDbType.VarChar, 50 );
			prmvcPostTitle.Value = vcPostTitle;
			prmvcPostTitle.Direction = ParameterDirection.Input;
			myCmd.Parameters.Add( prmvcPostTitle );

			SqlParameter prmvcPostDesc = new SqlParameter( "@vcPostDesc", SqlDbType.VarChar, 200 );
			prmvcPostDesc.Value = vcPostDesc;
			prmvcPostDesc.Direction = ParameterDirection.Input;
			myCmd.Parameters.Add( prmvcPostDesc );

			int returnValue;

			//Enclose database code in a try-catch block.
			try
			{
				// Open the connection and execute the Command.
				myConn.Open();
				myCmd.ExecuteNonQuery();

				// Retrieve generated Identity value from Output parameter if it is returned to you.
				if ( prmintForumPostId.Value != System.DBNull.Value )
					intForumPostId = int.Parse(prmintForumPostId.Value.ToString());

				returnValue = 0;
			}

			catch ( Exception e )
			{
				//Handle exceptions.
				vcErrorMsg = e.Message;
				returnValue = 1;
			}

			finally
			{
				// Close the connection.
				myConn.Close();
				//Release resources.
				myCmd.Dispose();
			}

			return returnValue;
		}

		/// <summary>
		/// Lists posts for IntCatId as a DataSet. IntSuccess and the null-on-failure return follow
		/// the same pattern as the other DataSet methods.
		/// </summary>
		public DataSet ForumPostsSelectByCategoryId() 
			// This SQL stored procedure requires the following input parameter.
			//
			//	@intCatId int
			//
		{
			//Create instance of Connection and Command objects.
			myConn = new SqlConnection( ConfigurationSettings.AppSettings["ClassicautoDB"] );
			SqlCommand myCmd = new SqlCommand( "ForumPostsSelectByCategoryId", myConn );
			myCmd.CommandType = CommandType.StoredProcedure;

			//Create and assign parameter.
			SqlParameter prmCatId = new SqlParameter( "@intCatId", SqlDbType.Int, 4 );
			prmCatId.Direction = ParameterDirection.Input;
			prmCatId.Value = intCatId;
			myCmd.Parameters.Add( prmCatId );

			//Declare variables and parameter object.
			DataSet returnValue;
			DataSet myDataSet = new DataSet();
			SqlDataAdapter myCommand = new SqlDataAdapter();

			//Enclose database code in a try-catch block.
			try
			{
				// Open the connection and execute the Command.
				myConn.Open();
				myCmd.ExecuteNonQuery();

				// Create DataSet object from Select command.
				myCommand.SelectCommand = myCmd;
				// The table name here is "SelectArtistBlogs". Any caller reading the table by name
				// must use exactly that string.
				myCommand.Fill( myDataSet, "SelectArtistBlogs" );

				intSuccess = 1;

				returnValue = myDataSet;		// Return DataSet

			}

			catch ( Exception e )
			{
				//Handle exceptions.
				intSuccess = 0;
				vcErrorMsg = e.Message;
				returnValue = null;
			}

			finally
			{
				// Close the connection.
				myConn.Close();
				//Release resources.
				myCmd.Dispose();
				myCommand.Dispose();
				myDataSet.Dispose();
			}

			return returnValue;
		}

		/// <summary>
		/// All four fields are sent, so a caller changing only the title must still load the
		/// current category id and description first. Otherwise those values are overwritten with
		/// whatever the fields hold.
		/// </summary>
		public int ForumPostUpdate() 
			// This SQL stored procedure requires the following input parameters.
			//
			//	@intForumPostId int,
			//	@intCatId int,
			//	@vcPostTitle varchar (50,
			//	@vcPostDesc varchar (200
			//
		{
			//Create instance of Connection and Command objects.
			myConn = new SqlConnection( ConfigurationSettings.AppSettings["ClassicautoDB"] );
			SqlCommand myCmd = new SqlCommand( "ForumPostUpdate", myConn );
			myCmd.CommandType = CommandType.StoredProcedure;

			//Create and assign parameters.
			SqlParameter prmForumPostId = new SqlParameter( "@intForumPostId", SqlDbType.Int, 4 );
			prmForumPostId.Direction = ParameterDirection.Input;
			prmForumPostId.Value = intForumPostId;
			myCmd.Parameters.Add( prmForumPostId );

			SqlParameter prmintCatId = new SqlParameter( "@intCatId", SqlDbType.Int, 4 );
			prmintCatId.Direction = ParameterDirection.Input;
			prmintCatId.Value = intCatId;
			myCmd.Parameters.Add( prmintCatId );

			SqlParameter prmvcPostTitle = new SqlParameter( "@vcPostTitle", SqlDbType.VarChar, 50 );
			prmvcPostTitle.Value = vcPostTitle;
			prmvcPostTitle.Direction = ParameterDirection.Input;
			myCmd.Parameters.Add( prmvcPostTitle );

			SqlParameter prmvcPostDesc = new SqlParameter( "@vcPostDesc", SqlDbType.VarChar, 200 );
			prmvcPostDesc.Value = vcPostDesc;
			prmvcPostDesc.Direction = ParameterDirection.Input;
			myCmd.Parameters.Add( prmvcPostDesc );

			int returnValue;

			//Enclose database code in a try-catch block.
			try
			{
				// Open the connection and execute the Command.
				myConn.Open();
				myCmd.ExecuteNonQuery();

				returnValue = 0;
			}

			catch ( Exception e )
			{
				//Handle exceptions.
				vcErrorMsg = e.Message;
				returnValue = 1;
			}

			finally
			{
				// Close the connection.
				myConn.Close();
				//Release resources.
				myCmd.Dispose();
			}

			return returnValue;
		}

		/// <summary>
		/// Deletes by IntForumReplyId. This method does not touch any topic reply counters.
		/// </summary>
		public int ForumReplyDelete() 
			// This SQL stored procedure requires the following input parameter.
			//
			//	@intForumReplyId int
			//
		{
			//Create instance of Connection and Command objects.
			myConn = new SqlConnection( ConfigurationSettings.AppSettings["ClassicautoDB"] );
			SqlCommand myCmd = new SqlCommand( "ForumReplyDelete", myConn );
			myCmd.CommandType = CommandType.StoredProcedure;

			//Create and assign parameter.
			SqlParameter prmForumReplyId = new SqlParameter( "@intForumReplyId", SqlDbType.Int, 4 );
			prmForumReplyId.Direction = ParameterDirection.Input;
			prmForumReplyId.Value = intForumReplyId;
			myCmd.Parameters.Add( prmForumReplyId );

			int returnValue;

			//Enclose database code in a try-catch block.
			try
			{
				// Open the connection and execute the Command.
				myConn.Open();
				myCmd.ExecuteNonQuery();

				returnValue = 0;
			}

			catch ( Exception e )
			{
				//Handle exceptions.
				vcErrorMsg = e.Message;
				returnValue = 1;
			}

			finally
			{
				// Close the connection.
				myConn.Close();
				//Release resources.
				myCmd.Dispose();
			}

			return returnValue;
		}

		/// <summary>
		/// Set IntForumTopicId, VcName and VcReply before calling. The reply goes as a text
		/// parameter with no size limit on this side. On success IntForumReplyId receives the new
		/// id.
		/// </summary>
		public int ForumReplyInsert() 
			// This SQL stored procedure requires the following input and output parameters.
			//
			//	@intForumReplyId [int] OUTPUT,
			//	@intForumTopicId int,
			//	@vcName varchar (50,
			//	@vcReply text
			//
		{
			//Create instance of Connection and Command objects.
			myConn = new SqlConnection( ConfigurationSettings.AppSettings["ClassicautoDB"] );
			SqlCommand myCmd = new SqlCommand( "ForumReplyInsert", myConn );
			myCmd.CommandType = CommandType.StoredProcedure;

			//Create and assign parameters.
			SqlParameter prmintForumReplyId = new SqlParameter( "@intForumReplyId", SqlDbType.Int, 4 );
			prmintForumReplyId.Direction = ParameterDirection.Output;
			myCmd.Parameters.Add( prmintForumReplyId );

			SqlParameter prmintForumTopicId = new SqlParameter( "@intForumTopicId", SqlDbType.Int, 4 );
			prmintForumTopicId.Direction = ParameterDirection.Input;
			prmintForumTopicId.Value = intForumTopicId;
			myCmd.Parameters.Add( prmintForumTopicId );

			SqlParameter prmvcName = new SqlParameter( "@vcName", SqlDbType.VarChar, 50 );
			prmvcName.Value = vcName;
			prmvcName.Direction = ParameterDirection.Input;
			myCmd.Parameters.Add( prmvcName );

			// SqlDbType.Text takes no size argument, unlike the VarChar parameters.
			SqlParameter prmvcReply = new SqlParameter( "@vcReply", SqlDbType.Text );
			prmvcReply.Value = vcReply;
			prmvcReply.Direction = ParameterDirection.Input;
			myCmd.Parameters.Add( prmvcReply );

			int returnValue;

			//Enclose database code in a try-catch block.
			try
			{
				// Open the connection and execute the Command.
				myConn.Open();
				myCmd.ExecuteNonQuery();

				// Retrieve generated Identity value from Output parameter if it is returned to you.
				if ( prmintForumReplyId.Value != System.DBNull.Value )
					intForumReplyId = int.Parse(prmintForumReplyId.Value.ToString());

				returnValue = 0;
			}

			catch ( Exception e )
			{
				//Handle exceptions.
				vcErrorMsg = e.Message;
				returnValue = 1;
			}

			finally
			{
				// Close the connection.
				myConn.Close();
				//Release resources.
				myCmd.Dispose();
			}

			return returnValue;
		}

		/// <summary>
		/// Only the reply body and its id are sent, so the name and topic of a reply cannot be
		/// changed through this call.
		/// </summary>
		public int ForumReplyUpdate() 
			// This SQL stored procedure requires the following input parameters.
			//
			//	@intForumReplyId int,
			//	@vcReply text
			//
		{
			//Create instance of Connection and Command objects.
			myConn = new SqlConnection( ConfigurationSettings.AppSettings["ClassicautoDB"] );
			SqlCommand myCmd = new SqlCommand( "ForumReplyUpdate", myConn );
			myCmd.CommandType = CommandType.StoredProcedure;

			//Create and assign parameters.
			SqlParameter prmintForumReplyId = new SqlParameter( "@intForumReplyId", SqlDbType.Int, 4 );
			prmintForumReplyId.Direction = ParameterDirection.Input;
			prmintForumReplyId.Value = intForumReplyId;
			myCmd.Parameters.Add( prmintForumReplyId );

			SqlParameter prmvcReply = new SqlParameter( "@vcReply", SqlDbType.Text );
			prmvcReply.Value = vcReply;
			prmvcReply.Direction = ParameterDirection.Input;
			myCmd.Parameters.Add( prmvcReply );

			int returnValue;

			//Enclose database code in a try-catch block.
			try
			{
				// Open the connection and execute the Command.
				myConn.Open();
				myCmd.ExecuteNonQuery();

				returnValue = 0;
			}

			catch ( Exception e )
			{
				//Handle exceptions.
				vcErrorMsg = e.Message;
				returnValue = 1;
			}

			finally
			{
				// Close the connection.
				myConn.Close();
				//Release resources.
				myCmd.Dispose();
			}

			return returnValue;
		}

		/// <summary>
		/// Each filter is added only when it is set. VcKeyword and VcName are added when they
		/// differ from "", and IntForumPostId and IntCatId when they are non-zero. Filters that are
		/// left out fall back to the procedure's own defaults. A field that was never set is null,
		/// and null does not equal "", so that parameter is sent with a null value rather than left
		/// out.
		/// </summary>
		public DataSet ForumSearch() 
			// This SQL stored procedure requires the following input parameters.
			//
			//	@vcKeyword varchar (100,
			//	@vcName varchar (100,
			//	@intForumPostId int
			//	@intCatId int
			//
		{
			//Create instance of Connection and Command objects.
			myConn = new SqlConnection( ConfigurationSettings.AppSettings["ClassicautoDB"] );
			SqlCommand myCmd = new SqlCommand( "ForumSearch", myConn );
			myCmd.CommandType = CommandType.StoredProcedure;

			//Create and assign parameters.
			if ( vcKeyword != "" )
			{
				SqlParameter prmvcKeyword = new SqlParameter( "@vcKeyword", SqlDbType.VarChar, 100 );
				prmvcKeyword.Value = vcKeyword;
				prmvcKeyword.Direction = ParameterDirection.Input;
				myCmd.Parameters.Add( prmvcKeyword );
			}

			if ( vcName != "" )
			{
				SqlParameter prmName = new SqlParameter( "@vcName", SqlDbType.VarChar, 100 );
				prmName.Value = vcName;
				prmName.Direction = ParameterDirection.Input;
				myCmd.Parameters.Add( prmName );
			}
				
			if ( intForumPostId != 0 )
			{
				// The id is sent as an Int, matching the int type listed above.
				SqlParameter prmintForumPostId = new SqlParameter( "@intForumPostId", SqlDbType.Int, 4 );
				prmintForumPostId.Value = intForumPostId;
				prmintForumPostId.Direction = ParameterDirection.Input;
				myCmd.Parameters.Add( prmintForumPostId );
			}

			if ( intCatId != 0 )
			{
				// Same handling as the post id: sent as an Int, and added only when the id is
				// non-zero.
				SqlParameter prmintCatId = new SqlParameter( "@intCatId", SqlDbType.Int, 4 );
				prmintCatId.Value = intCatId;
				prmintCatId.Direction = ParameterDirection.Input;
				myCmd.Parameters.Add( prmintCatId );
			}

			//Declare variables and parameter object.
			DataSet returnValue;
			DataSet myDataSet = new DataSet();
			SqlDataAdapter myCommand = new SqlDataAdapter();

			//Enclose database code in a try-catch block.
			try
			{
				// Open the connection and execute the Command.
				myConn.Open();
				myCmd.ExecuteNonQuery();

				// Create DataSet object from Select command.
				myCommand.SelectCommand = myCmd;
				// The table in the returned DataSet is named "ForumSearch".
				myCommand.Fill( myDataSet, "ForumSearch" );

				intSuccess = 1;

				returnValue = myDataSet;		// Return DataSet

			}

			catch ( Exception e )
			{
				//Handle exceptions.
				intSuccess = 0;
				vcErrorMsg = e.Message;
				returnValue = null;
			}

			finally
			{
				// Close the connection.
				myConn.Close();
				//Release resources.
				myCmd.Dispose();
				myCommand.Dispose();
				myDataSet.Dispose();
			}

			return returnValue;
		}

		/// <summary>
		/// Deletes by IntForumTopicId. Returns 0 or 1 in the same way as the other deletes.
		/// </summary>
		public int ForumTopicDelete() 
			// This SQL stored procedure requires the following input parameter.
			//
			//	@intForumTopicId int
			//
		{
			//Create instance of Connection and Command objects.
			myConn = new SqlConnection( ConfigurationSettings.AppSettings["ClassicautoDB"] );
			SqlCommand myCmd = new SqlCommand( "ForumTopicDelete", myConn );
			myCmd.CommandType = CommandType.StoredProcedure;

			//Create and assign parameter.
			SqlParameter prmForumTopicId = new SqlParameter( "@intForumTopicId", SqlDbType.Int, 4 );
			prmForumTopicId.Direction = ParameterDirection.Input;
			prmForumTopicId.Value = intForumTopicId;
			myCmd.Parameters.Add( prmForumTopicId );

			int returnValue;

			//Enclose database code in a try-catch block.
			try
			{
				// Open the connection and execute the Command.
				myConn.Open();
				myCmd.ExecuteNonQuery();

				returnValue = 0;
			}

			catch ( Exception e )
			{
				//Handle exceptions.
				vcErrorMsg = e.Message;
				returnValue = 1;
			}

			finally
			{
				// Close the connection.
				myConn.Close();
				//Release resources.
				myCmd.Dispose();
			}

			return returnValue;
		}

		/// <summary>
		/// Set IntForumPostId, VcName (up to 50 characters) and VcTopic (up to 100 characters)
		/// before calling. On success IntForumTopicId receives the new id, ready for
		/// IncrementForumTopicViewsCount or ForumReplyInsert on the same object.
		/// </summary>
		public int ForumTopicInsert() 
			// This SQL stored procedure requires the following input and output parameters.
			//
			//	@intForumTopicId [int] OUTPUT,
			//	@intForumPostId int,
			//	@vcName varchar (50,
			//	@vcTopic varchar (100
			//
		{
			//Create instance of Connection and Command objects.
			myConn = new SqlConnection( ConfigurationSettings.AppSettings["ClassicautoDB"] );
			SqlCommand myCmd = new SqlCommand( "ForumTopicInsert", myConn );
			myCmd.CommandType = CommandType.StoredProcedure;

			//Create and assign parameters.
			SqlParameter prmintForumTopicId = new SqlParameter( "@intForumTopicId", SqlDbType.Int, 4 );
			prmintForumTopicId.Direction = ParameterDirection.Output;
			myCmd.Parameters.Add( prmintForumTopicId );

			SqlParameter prmintForumPostId = new SqlParameter( "@intForumPostId", SqlDbType.Int, 4 );
			prmintForumPostId.Direction = ParameterDirection.Input;
			prmintForumPostId.Value = intForumPostId;
			myCmd.Parameters.Add( prmintForumPostId );

			SqlParameter prmvcName = new SqlParameter( "@vcName", SqlDbType.VarChar, 50 );
			prmvcName.Value = vcName;
			prmvcName.Direction = ParameterDirection.Input;
			myCmd.Parameters.Add( prmvcName );

			SqlParameter prmvcTopic = new SqlParameter( "@vcTopic", SqlDbType.VarChar, 100 );
			prmvcTopic.Value = vcTopic;
			prmvcTopic.Direction = ParameterDirection.Input;
			myCmd.Parameters.Add( prmvcTopic );

			int returnValue;

			//Enclose database code in a try-catch block.
			try
			{
				// Open the connection and execute the Command.
				myConn.Open();
				myCmd.ExecuteNonQuery();

				// Retrieve generated Identity value from Output parameter if it is returned to you.
				if ( prmintForumTopicId.Value != System.DBNull.Value )
					intForumTopicId = int.Parse(prmintForumTopicId.Value.ToString());

				returnValue = 0;
			}

			catch ( Exception e )
			{
				//Handle exceptions.
				vcErrorMsg = e.Message;
				returnValue = 1;
			}

			finally
			{
				// Close the connection.
				myConn.Close();
				//Release resources.
				myCmd.Dispose();
			}

			return returnValue;
		}

		/// <summary>
		/// Sends only the topic id and text. The author name stored with the topic is not part of
		/// this call.
		/// </summary>
		public int ForumTopicUpdate() 
			// This SQL stored procedure requires the following input parameters.
			//
			//	@intForumTopicId int,
			//	@vcTopic varchar (100
			//
		{
			//Create instance of Connection and Command objects.
			myConn = new SqlConnection( ConfigurationSettings.AppSettings["ClassicautoDB"] );
			SqlCommand myCmd = new SqlCommand( "ForumTopicUpdate", myConn );
			myCmd.CommandType = CommandType.StoredProcedure;

			//Create and assign parameters.
			SqlParameter prmintForumTopicId = new SqlParameter( "@intForumTopicId", SqlDbType.Int, 4 );
			prmintForumTopicId.Direction = ParameterDirection.Input;
			prmintForumTopicId.Value = intForumTopicId;
			myCmd.Parameters.Add( prmintForumTopicId );

			SqlParameter prmvcTopic = new SqlParameter( "@vcTopic", SqlDbType.VarChar, 100 );
			prmvcTopic.Value = vcTopic;
			prmvcTopic.Direction = ParameterDirection.Input;
			myCmd.Parameters.Add( prmvcTopic );

			int returnValue;

			//Enclose database code in a try-catch block.
			try
			{
				// Open the connection and execute the Command.
				myConn.Open();
				myCmd.ExecuteNonQuery();

				returnValue = 0;
			}

			catch ( Exception e )
			{
				//Handle exceptions.
				vcErrorMsg = e.Message;
				returnValue = 1;
			}

			finally
			{
				// Close the connection.
				myConn.Close();
				//Release resources.
				myCmd.Dispose();
			}

			return returnValue;
		}

		/// <summary>
		/// Sends IntForumTopicId together with DtLastDate. The date must be set before calling,
		/// because an unset DateTime goes out as DateTime.MinValue.
		/// </summary>
		public int IncrementForumTopicRepliesCount() 
			// This SQL stored procedure requires the following input parameters.
			//
			//	@intForumTopicId int,
			//	@dtLastDate datetime
			//
		{
			//Create instance of Connection and Command objects.
			myConn = new SqlConnection( ConfigurationSettings.AppSettings["ClassicautoDB"] );
			SqlCommand myCmd = new SqlCommand( "IncrementForumTopicRepliesCount", myConn );
			myCmd.CommandType = CommandType.StoredProcedure;

			//Create and assign parameters.
			SqlParameter prmintForumTopicId = new SqlParameter( "@intForumTopicId", SqlDbType.Int, 4 );
			prmintForumTopicId.Direction = ParameterDirection.Input;
			prmintForumTopicId.Value = intForumTopicId;
			myCmd.Parameters.Add( prmintForumTopicId );

			// A DateTime parameter of size 8, matching the datetime type listed above.
			SqlParameter prmdtLastDate = new SqlParameter( "@dtLastDate", SqlDbType.DateTime, 8 );
			prmdtLastDate.Direction = ParameterDirection.Input;
			prmdtLastDate.Value = dtLastDate;
			myCmd.Parameters.Add( prmdtLastDate );

			int returnValue;

			//Enclose database code in a try-catch block.
			try
			{
				// Open the connection and execute the Command.
				myConn.Open();
				myCmd.ExecuteNonQuery();

				returnValue = 0;
			}

			catch ( Exception e )
			{
				//Handle exceptions.
				vcErrorMsg = e.Message;
				returnValue = 1;
			}

			finally
			{
				// Close the connection.
				myConn.Close();
				//Release resources.
				myCmd.Dispose();
			}

			return returnValue;
		}

		/// <summary>
		/// A single call counts as one view. Nothing here prevents repeat calls from adding more
		/// than one view for the same visitor.
		/// </summary>
		public int IncrementForumTopicViewsCount() 
			// This SQL stored procedure requires the following input parameter.
			//
			//	@intForumTopicId int
			//
		{
			//Create instance of Connection and Command objects.
			myConn = new SqlConnection( ConfigurationSettings.AppSettings["ClassicautoDB"] );
			SqlCommand myCmd = new SqlCommand( "IncrementForumTopicViewsCount", myConn );
			myCmd.CommandType = CommandType.StoredProcedure;

			//Create and assign parameter.
			SqlParameter prmForumTopicId = new SqlParameter( "@intForumTopicId", SqlDbType.Int, 4 );
			prmForumTopicId.Direction = ParameterDirection.Input;
			prmForumTopicId.Value = intForumTopicId;
			myCmd.Parameters.Add( prmForumTopicId );

			int returnValue;

			//Enclose database code in a try-catch block.
			try
			{
				// Open the connection and execute the Command.
				myConn.Open();
				myCmd.ExecuteNonQuery();

				returnValue = 0;
			}

			catch ( Exception e )
			{
				//Handle exceptions.
				vcErrorMsg = e.Message;
				returnValue = 1;
			}

			finally
			{
				// Close the connection.
				myConn.Close();
				//Release resources.
				myCmd.Dispose();
			}

			return returnValue;
		}

		/// <summary>
		/// Returns a reader that owns an open connection, in the same way as ForumCategoryList. The
		/// caller must close it, and must check for null on failure.
		/// </summary>
		public SqlDataReader SelectForumCategory() 
			// This SQL stored procedure requires the following input parameter.
			//
			//	@intCatId int
			//
		{
			//Create instance of Connection and Command objects.
			myConn = new SqlConnection( ConfigurationSettings.AppSettings["ClassicautoDB"] );
			SqlCommand myCmd = new SqlCommand( "SelectForumCategory", myConn );
			myCmd.CommandType = CommandType.StoredProcedure;

			//Create and assign parameter.
			SqlParameter prmCatId = new SqlParameter( "@intCatId", SqlDbType.Int, 4 );
			prmCatId.Direction = ParameterDirection.Input;
			prmCatId.Value = intCatId;
			myCmd.Parameters.Add( prmCatId );

			SqlDataReader returnValue;

			//Enclose database code in a try-catch block.
			try
			{
				//Open the connection and execute the Command.
				myConn.Open();
				// CloseConnection ties the connection's lifetime to the reader, so the connection
				// is deliberately not closed in the finally block.
				returnValue = myCmd.ExecuteReader( CommandBehavior.CloseConnection );

			}

			catch ( Exception e )
			{
				//Handle exceptions.
				vcErrorMsg = e.Message;
				returnValue = null;
			}

			finally
			{
				//Release resources.
				myCmd.Dispose();
			}

			// Return DataReader.
			return returnValue;
		}

		/// <summary>
		/// Reads the post given by IntForumPostId. The connection and null-handling rules are the
		/// same as for the other reader methods.
		/// </summary>
		public SqlDataReader SelectForumPost() 
			// This SQL stored procedure requires the following input parameter.
			//
			//	@intForumPostId int
			//
		{
			//Create instance of Connection and Command objects.
			myConn = new SqlConnection( ConfigurationSettings.AppSettings["ClassicautoDB"] );
			SqlCommand myCmd = new SqlCommand( "SelectForumPost", myConn );
			myCmd.CommandType = CommandType.StoredProcedure;

			//Create and assign parameter.
			SqlParameter prmForumPostId = new SqlParameter( "@intForumPostId", SqlDbType.Int, 4 );
			prmForumPostId.Direction = ParameterDirection.Input;
			prmForumPostId.Value = intForumPostId;
			myCmd.Parameters.Add( prmForumPostId );

			SqlDataReader returnValue;

			//Enclose database code in a try-catch block.
			try
			{
				//Open the connection and execute the Command.
				myConn.Open();
				returnValue = myCmd.ExecuteReader( CommandBehavior.CloseConnection );

			}

			catch ( Exception e )
			{
				//Handle exceptions.
				vcErrorMsg = e.Message;
				returnValue = null;
			}

			finally
			{
				//Release resources.
				myCmd.Dispose();
			}

			// Return DataReader.
			return returnValue;
		}

		/// <summary>
		/// Reads the posts for IntCatId. The connection is opened through myCmd.Connection, which
		/// is the same object as myConn.
		/// </summary>
		public SqlDataReader SelectForumPostsList() 
			// This SQL stored procedure requires the following input parameter.
			//
			//	@intCatId int
			//
		{
			//Create instance of Connection and Command objects.
			myConn = new SqlConnection( ConfigurationSettings.AppSettings["ClassicautoDB"] );
			SqlCommand myCmd = new SqlCommand( "SelectForumPostsList", myConn );
			myCmd.CommandType = CommandType.StoredProcedure;

			//Create and assign parameter.
			SqlParameter prmCatId = new SqlParameter( "@intCatId", SqlDbType.Int, 4 );
			prmCatId.Direction = ParameterDirection.Input;
			prmCatId.Value = intCatId;
			myCmd.Parameters.Add( prmCatId );

			SqlDataReader returnValue;

			//Enclose database code in a try-catch block.
			try
			{
				//Open the connection and execute the Command.
				myCmd.Connection.Open();
				returnValue = myCmd.ExecuteReader( CommandBehavior.CloseConnection );

			}

			catch ( Exception e )
			{
				//Handle exceptions.
				vcErrorMsg = e.Message;
				returnValue = null;
			}

			finally
			{
				//Release resources.
				myCmd.Dispose();
			}

			// Return DataReader.
			return returnValue;
		}

		/// <summary>
		/// Returns the replies for IntForumTopicId as a DataSet, or null on failure with IntSuccess
		/// set to 0.
		/// </summary>
		public DataSet SelectForumRepliesByForumTopicId() 
			// This SQL stored procedure requires the following input parameter.
			//
			//	@intForumTopicId int
			//
		{
			//Create instance of Connection and Command objects.
			myConn = new SqlConnection( ConfigurationSettings.AppSettings["ClassicautoDB"] );
			SqlCommand myCmd = new SqlCommand( "SelectForumRepliesByForumTopicId", myConn );
			myCmd.CommandType = CommandType.StoredProcedure;

			//Create and assign parameter.
			SqlParameter prmForumTopicId = new SqlParameter( "@intForumTopicId", SqlDbType.Int, 4 );
			prmForumTopicId.Direction = ParameterDirection.Input;
			prmForumTopicId.Value = intForumTopicId;
			myCmd.Parameters.Add( prmForumTopicId );

			//Declare variables and parameter object.
			DataSet returnValue;
			DataSet myDataSet = new DataSet();
			SqlDataAdapter myCommand = new SqlDataAdapter();

			//Enclose database code in a try-catch block.
			try
			{
				// Open the connection and execute the Command.
				myConn.Open();
				myCmd.ExecuteNonQuery();

				// Create DataSet object from Select command.
				myCommand.SelectCommand = myCmd;
				// The table is named "SelectArtistBlogs", the same name used by
				// ForumPostsSelectByCategoryId.
				myCommand.Fill( myDataSet, "SelectArtistBlogs" );

				intSuccess = 1;

				returnValue = myDataSet;		// Return DataSet

			}

			catch ( Exception e )
			{
				//Handle exceptions.
				intSuccess = 0;
				vcErrorMsg = e.Message;
				returnValue = null;
			}

			finally
			{
				// Close the connection.
				myConn.Close();
				//Release resources.
				myCmd.Dispose();
				myCommand.Dispose();
				myDataSet.Dispose();
			}

			return returnValue;
		}

		/// <summary>
		/// Takes the same three filters as ForumCategoriesSelectByForumTopicYear. Unset fields are
		/// sent as 0.
		/// </summary>
		public DataSet SelectForums() 
			// This SQL stored procedure requires the following input parameters.
			//
			//	@intYear smallint,
			//	@intMonth smallint,
			//	@intType tinyint
			//
		{
			//Create instance of Connection and Command objects.
			myConn = new SqlConnection( ConfigurationSettings.AppSettings["ClassicautoDB"] );
			SqlCommand myCmd = new SqlCommand( "SelectForums", myConn );
			myCmd.CommandType = CommandType.StoredProcedure;

			//Create and assign parameters.
			SqlParameter prmYear = new SqlParameter( "@intYear", SqlDbType.Int, 4 );
			prmYear.Direction = ParameterDirection.Input;
			prmYear.Value = intYear;
			myCmd.Parameters.Add( prmYear );

			SqlParameter prmMonth = new SqlParameter( "@intMonth", SqlDbType.Int, 4 );
			prmMonth.Direction = ParameterDirection.Input;
			prmMonth.Value = intMonth;
			myCmd.Parameters.Add( prmMonth );

			SqlParameter prmType = new SqlParameter( "@intType", SqlDbType.Int, 4 );
			prmType.Direction = ParameterDirection.Input;
			prmType.Value = intType;
			myCmd.Parameters.Add( prmType );

			//Declare variables and parameter object.
			DataSet returnValue;
			DataSet myDataSet = new DataSet();
			SqlDataAdapter myCommand = new SqlDataAdapter();

			//Enclose database code in a try-catch block.
			try
			{
				// Open the connection and execute the Command.
				myConn.Open();
				myCmd.ExecuteNonQuery();

				// Create DataSet object from Select command.
				myCommand.SelectCommand = myCmd;
				// The table in the returned DataSet is named "SelectForums".
				myCommand.Fill( myDataSet, "SelectForums" );

				intSuccess = 1;

				returnValue = myDataSet;		// Return DataSet

			}

			catch ( Exception e )
			{
				//Handle exceptions.
				intSuccess = 0;
				vcErrorMsg = e.Message;
				returnValue = null;
			}

			finally
			{
				// Close the connection.
				myConn.Close();
				//Release resources.
				myCmd.Dispose();
				myCommand.Dispose();
				myDataSet.Dispose();
			}

			return returnValue;
		}

		/// <summary>
		/// Reads one topic by IntForumTopicId. The caller owns the returned reader and its
		/// connection.
		/// </summary>
		public SqlDataReader SelectForumTopicById() 
			// This SQL stored procedure requires the following input parameter.
			//
			//	@intForumTopicId int
			//
		{
			//Create instance of Connection and Command objects.
			myConn = new SqlConnection( ConfigurationSettings.AppSettings["ClassicautoDB"] );
			SqlCommand myCmd = new SqlCommand( "SelectForumTopicById", myConn );
			myCmd.CommandType = CommandType.StoredProcedure;

			//Create and assign parameter.
			SqlParameter prmForumTopicId = new SqlParameter( "@intForumTopicId", SqlDbType.Int, 4 );
			prmForumTopicId.Direction = ParameterDirection.Input;
			prmForumTopicId.Value = intForumTopicId;
			myCmd.Parameters.Add( prmForumTopicId );

			SqlDataReader returnValue;

			//Enclose database code in a try-catch block.
			try
			{
				//Open the connection and execute the Command.
				myConn.Open();
				returnValue = myCmd.ExecuteReader( CommandBehavior.CloseConnection );

			}

			catch ( Exception e )
			{
				//Handle exceptions.
				vcErrorMsg = e.Message;
				returnValue = null;
			}

			finally
			{
				//Release resources.
				myCmd.Dispose();
			}

			// Return DataReader.
			return returnValue;
		}

		/// <summary>
		/// Filters topics by IntForumPostId, IntYear, IntMonth and IntType (1 current, -1 archive).
		/// All four are always sent, and unset values go out as 0.
		/// </summary>
		public DataSet SelectForumTopicsByForumPostId() 
			// This SQL stored procedure requires the following input parameters.
			//
			//	@intForumPostId int,
			//	@intYear smallint,
			//	@intMonth smallint,
			//	@intType tinyint
			//
		{
			//Create instance of Connection and Command objects.
			myConn = new SqlConnection( ConfigurationSettings.AppSettings["ClassicautoDB"] );
			SqlCommand myCmd = new SqlCommand( "SelectForumTopicsByForumPostId", myConn );
			myCmd.CommandType = CommandType.StoredProcedure;

			//Create and assign parameters.
			SqlParameter prmForumPostId = new SqlParameter( "@intForumPostId", SqlDbType.Int, 4 );
			prmForumPostId.Direction = ParameterDirection.Input;
			prmForumPostId.Value = intForumPostId;
			myCmd.Parameters.Add( prmForumPostId );

			SqlParameter prmYear = new SqlParameter( "@intYear", SqlDbType.Int, 4 );
			prmYear.Direction = ParameterDirection.Input;
			prmYear.Value = intYear;
			myCmd.Parameters.Add( prmYear );

			SqlParameter prmMonth = new SqlParameter( "@intMonth", SqlDbType.Int, 4 );
			prmMonth.Direction = ParameterDirection.Input;
			prmMonth.Value = intMonth;
			myCmd.Parameters.Add( prmMonth );

			SqlParameter prmType = new SqlParameter( "@intType", SqlDbType.Int, 4 );
			prmType.Direction = ParameterDirection.Input;
			prmType.Value = intType;
			myCmd.Parameters.Add( prmType );

			//Declare variables and parameter object.
			DataSet returnValue;
			DataSet myDataSet = new DataSet();
			SqlDataAdapter myCommand = new SqlDataAdapter();

			//Enclose database code in a try-catch block.
			try
			{
				// Open the connection and execute the Command.
				myConn.Open();
				myCmd.ExecuteNonQuery();

				// Create DataSet object from Select command.
				myCommand.SelectCommand = myCmd;
				// The table is again named "SelectArtistBlogs". Callers reading by name must use
				// that string.
				myCommand.Fill( myDataSet, "SelectArtistBlogs" );

				intSuccess = 1;

				returnValue = myDataSet;		// Return DataSet

			}

			catch ( Exception e )
			{
				//Handle exceptions.
				intSuccess = 0;
				vcErrorMsg = e.Message;
				returnValue = null;
			}

			finally
			{
				// Close the connection.
				myConn.Close();
				//Release resources.
				myCmd.Dispose();
				myCommand.Dispose();
				myDataSet.Dispose();
			}

			return returnValue;
		}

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

		public DateTime DtLastDate
		{
			get
			{
				return dtLastDate;
			}
			set
			{
				dtLastDate = value;
			}
		}

		public int IntCatId
		{
			get
			{
				return intCatId;
			}
			set
			{
				intCatId = value;
			}
		}

		public int IntForumPostId
		{
			get
			{
				return intForumPostId;
			}
			set
			{
				intForumPostId = value;
			}
		}

		public int IntForumReplyId
		{
			get
			{
				return intForumReplyId;
			}
			set
			{
				intForumReplyId = value;
			}
		}

		public int IntForumTopicId
		{
			get
			{
				return intForumTopicId;
			}
			set
			{
				intForumTopicId = value;
			}
		}

		public int IntMonth
		{
			get
			{
				return intMonth;
			}
			set
			{
				intMonth = value;
			}
		}

		public int IntReplies
		{
			get
			{
				return intReplies;
			}
			set
			{
				intReplies = value;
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
		/// Written only by the DataSet methods. After an int-returning or reader-returning method
		/// it still holds the value from an earlier DataSet call.
		/// </summary>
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

		public int IntViews
		{
			get
			{
				return intViews;
			}
			set
			{
				intViews = value;
			}
		}

		public int IntYear
		{
			get
			{
				return intYear;
			}
			set
			{
				intYear = value;
			}
		}

		public string VcCatName
		{
			get
			{
				return vcCatName;
			}
			set
			{
				vcCatName = value;
			}
		}

		/// <summary>
		/// Reflects the most recent failure only. A successful call leaves it unchanged.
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
		/// ForumSearch leaves this filter out only when the value equals "". A null value is still
		/// sent.
		/// </summary>
		public string VcKeyword
		{
			get
			{
				return vcKeyword;
			}
			set
			{
				vcKeyword = value;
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

		public string VcPostDesc
		{
			get
			{
				return vcPostDesc;
			}
			set
			{
				vcPostDesc = value;
			}
		}

		public string VcPostTitle
		{
			get
			{
				return vcPostTitle;
			}
			set
			{
				vcPostTitle = value;
			}
		}

		public string VcReply
		{
			get
			{
				return vcReply;
			}
			set
			{
				vcReply = value;
			}
		}

		public string VcTopic
		{
			get
			{
				return vcTopic;
			}
			set
			{
				vcTopic = value;
			}
		}
	}
}
