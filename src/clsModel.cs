/*
 * Reads car make and model lists through stored procedures. A caller sets VcMake or IntMake and
 * calls one method, which returns an open SqlDataReader on a new connection from the ClassicautoDB
 * app setting, or null with the exception text in VcErrorMsg. The connection closes when the
 * caller closes the reader or calls dbclose; each call replaces myConn, so dbclose reaches only
 * the latest one.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

namespace Classic
{
	public class clsModel
	{
		private int intMake;
		private int intModel;
		private SqlConnection	myConn;
		private string vcErrorMsg;
		private string vcMake;
		private string vcModel;

		public clsModel()
		{
			
		}
		/// <summary>
		/// Also needed after a null return, where the connection may have opened before the query
		/// failed; it does nothing when no method has run yet.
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
		/// Filters by the make name in VcMake, sent as at most 50 characters, while MakeModelsGet
		/// accepts up to 400 for the same parameter.
		/// </summary>
		public SqlDataReader GetAllIVModelsforMake()
		{
			myConn=new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);
			
			SqlCommand myCommand=new SqlCommand("GetAllIVModelsforMake",myConn);
			myCommand.CommandType=CommandType.StoredProcedure;
			SqlParameter vcMakeParam=new SqlParameter("@vcMake",SqlDbType.VarChar,50);
			vcMakeParam.Value=vcMake;
			vcMakeParam.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(vcMakeParam);
			try
			{
				myCommand.Connection.Open();
				return myCommand.ExecuteReader(CommandBehavior.CloseConnection);
			}
			catch(Exception ex)
			{
				vcErrorMsg=ex.Message;
				return null;
			}
			finally
			{
				// Disposing the command leaves the returned reader and its connection open.
				myCommand.Dispose();
			}
		}
		public SqlDataReader MakeModelsGet()
		{
			myConn=new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);
			SqlCommand myCommand=new SqlCommand("MakeModelsGet",myConn);
			myCommand.CommandType=CommandType.StoredProcedure;
			SqlParameter vcMAkeP=new SqlParameter("@vcMake",SqlDbType.VarChar,400);
			vcMAkeP.Value=vcMake;
			vcMAkeP.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(vcMAkeP);
			try
			{
				myCommand.Connection.Open();
				return myCommand.ExecuteReader(CommandBehavior.CloseConnection);
			}
			catch(Exception ex)
			{
				vcErrorMsg=ex.Message;
				return null;
			}
			finally
			{
				myCommand.Dispose();
			}
		}
		/// <summary>
		/// ModelGet and PresentModelsByMake filter by the numeric IntMake rather than the name; a
		/// new instance sends 0 if IntMake was never set.
		/// </summary>
		public SqlDataReader ModelGet()
		{
			myConn=new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);
			SqlCommand myCommand=new SqlCommand("ModelGet",myConn);
			myCommand.CommandType=CommandType.StoredProcedure;
			SqlParameter intmakeP=new SqlParameter("@intmake",SqlDbType.Int,4);
			intmakeP.Value=intMake;
			intmakeP.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(intmakeP);
			try
			{
				myCommand.Connection.Open();
				return myCommand.ExecuteReader(CommandBehavior.CloseConnection);
			}
			catch(Exception ex)
			{
				vcErrorMsg=ex.Message;
				return null;
			}
			finally
			{
				myCommand.Dispose();
			}
		}
		/// <summary>
		/// Takes no input, so no property needs to be set before calling it.
		/// </summary>
		public SqlDataReader ModelSelectAll()
		{
			myConn=new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);
			SqlCommand myCommand=new SqlCommand("ModelSelectAll",myConn);
			myCommand.CommandType=CommandType.StoredProcedure;
			try
			{
				myConn.Open();
				return myCommand.ExecuteReader(CommandBehavior.CloseConnection);
			}
			catch(Exception ex)
			{
				vcErrorMsg=ex.Message;
				return null;
			}
		}
		public SqlDataReader PresentModelsByMake()
		{
			myConn=new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);
			SqlCommand myCommand=new SqlCommand("PresentModelsByMake",myConn);
			myCommand.CommandType=CommandType.StoredProcedure;
			SqlParameter parameterIntMake=new SqlParameter("@intmake",SqlDbType.Int,4);
			parameterIntMake.Value=intMake;
			parameterIntMake.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(parameterIntMake);
			try
			{
				myCommand.Connection.Open();
				return myCommand.ExecuteReader(CommandBehavior.CloseConnection);
			}
			catch(Exception ex)
			{
				vcErrorMsg=ex.Message;
				return null;
			}
			finally
			{
				myCommand.Dispose();
			}
		}

		#region Properties

		public int IntMake
		{
			get {return intMake;}
			set {intMake = value;}
		}

		public int IntModel
		{
			get {return intModel;}
			set {intModel = value;}
		}

		public string VcErrorMsg
		{
			get {return vcErrorMsg;}
			set {vcErrorMsg = value;}
		}

		public string VcMake
		{
			get {return vcMake;}
			set {vcMake = value;}
		}

		public string VcModel
		{
			get {return vcModel;}
			set {vcModel = value;}
		}
		#endregion
	}
}
