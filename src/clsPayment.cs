/*
 * Reads the payment gateway settings by running the GetPayflowProDetails stored procedure on the
 * database named by the ClassicautoDB app setting. The settings come back as a DataSet whose table
 * is named PayflowPro.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

namespace Classic
{
	/// <summary>
	/// Payment gateway details
	/// </summary>
	public class clsPayment
	{
		SqlConnection myConn;
		private string vcErrorMsg;

		public string VcErrorMsg
		{
			get { return this.vcErrorMsg; }
		}

		public clsPayment()
		{
		}

		/// <summary>
		/// The payment gateway row: vcPartner, vcVendor, vcLogin, vcPassword, vcPfurl
		/// </summary>
		public DataSet GetPayflowProDetails()
		{
			myConn = new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);
			SqlCommand myCmd = new SqlCommand("GetPayflowProDetails", myConn);
			myCmd.CommandType = CommandType.StoredProcedure;
			DataSet ds = new DataSet();
			SqlDataAdapter adapt = new SqlDataAdapter(myCmd);
			try
			{
				adapt.Fill(ds, "PayflowPro");
				return ds;
			}
			catch (Exception ex)
			{
				// On any failure the message is kept for VcErrorMsg and null is returned, so
				// callers must check for null before reading the table.
				vcErrorMsg = ex.Message;
				return null;
			}
			finally
			{
				myConn.Close();
				myCmd.Dispose();
				adapt.Dispose();
			}
		}
	}
}
