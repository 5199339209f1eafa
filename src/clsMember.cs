/*
 * Calls named SQL Server stored procedures for members, messages, coupons, garage and portfolio
 * entries, and login logging, using the connection string in the ClassicautoDB app setting.
 * Callers set the public properties first. Each method copies the fields it needs into
 * SqlParameters, runs its procedure and, for some procedures, writes output parameters back into
 * the same fields, so one instance holds both inputs and results. Most methods create a new
 * SqlConnection and store it in the shared myConn field, replacing the previous one. Each database
 * method catches failures, puts the message in vcErrorMsg, and returns a status code, null or
 * nothing instead of throwing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
namespace Classic
{
	[Serializable()]
	public class clsMember
	{
		#region Variables
		private int intMemberId;
		private int intCountry;
		private int intPlantype;
		private int intStatus;
		private int intSuccess;
		private int intMemberIdUpdate;
		private int intMessageId;
		private int intFromId;
		private int intToId;
		private int intMyid;
		private int intFriendid;
		private decimal mAmount;
		private decimal smValue;
		private int intCouponId;
		private string vcUsername;
		/// <summary>
		/// MemberInsert, DealerInsertFromAdmin and MemberLogin send this as VarChar(10). A
		/// SqlParameter with a declared Size cuts a longer string to that size before sending, so
		/// an 11-character entry arrives as its first 10 characters.
		/// </summary>
		private string vcPassword;
		private string vcFirstName;
		private string vcLastName;
		private string vcEmail;
		private string vcAddress;
		private string vcStreet1;
		private string vcStreet2;
		private string vcCity;
		private string vcState;
		private string vcZip;
		/// <summary>
		/// Sent as Char(10) by the two insert methods and as VarChar(10) by the member-list
		/// methods. MemberLogin fills it from a char(10) output, which SQL Server returns padded
		/// with trailing spaces to ten characters.
		/// </summary>
		private string cUserType;
		private string vcTransactionNo;
		private string vcSuccess;
		private string vcOptionalTranNo;
		private string vcProfileId;
		private string vcMessage;
		private string vcErrorMsg;
		private string vcSubject;
		private string vcMake;
		private string vcModel;
		private string vcMonthYear1;
		private string vcMonthYear2;
		/// <summary>
		/// All DateTime fields start at DateTime.MinValue, year 1, which is below the 1753 floor of
		/// SQL DATETIME. Sending an unset date makes the call throw and end in its catch.
		/// GetHVTMonths and GetVPHVTMonths test Year != 1 to leave such dates out.
		/// </summary>
		private System.DateTime dtExpiresOn;
		private System.DateTime dtExpDate;
		private string vcIP;
		private string vcSession;						
        private System.DateTime dtSubscribedOn;
		private System.DateTime dtLastPayment;
		private System.DateTime dtDate;
		private string vcCondition;
		private System.DateTime dtFrom;
		private System.DateTime dtTo;
		private string vcorderby;
		private string strQuery;
		private string vcYear;		
		/// <summary>
		/// The connection slot shared by every method that assigns it. Each call replaces it with a
		/// new SqlConnection, so afterwards only the most recent connection can be reached, through
		/// dbclose. getLoginDetails and getLoginDetailsSummary never touch this field.
		/// </summary>
		private System.Data.SqlClient.SqlConnection myConn;
		private string vcCouponCode;
		private string vcCountFor;
		private int intHvtSubsId;
		#endregion

		#region Constructor
		/// <summary>
		/// An empty constructor. Ints and decimals start at 0, strings at null and DateTime values
		/// at DateTime.MinValue, so set each field a method reads before calling that method.
		/// </summary>
		public clsMember()
		{ }
		#endregion

		#region Methods
		public int MemberInsert()
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);

			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("MemberInsert", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;

			//Parameters
			SqlParameter parMemberId = new SqlParameter("@intMemberId", SqlDbType.Int, 4);
			// Output parameters need no Value. After ExecuteNonQuery, their Value holds what the
			// procedure assigned, or DBNull if it assigned nothing.
			parMemberId.Direction = System.Data.ParameterDirection.Output;
			myCommand.Parameters.Add(parMemberId);

			SqlParameter parSuccess = new SqlParameter("@intSuccess", SqlDbType.Int, 4);
			parSuccess.Direction = System.Data.ParameterDirection.Output;
			myCommand.Parameters.Add(parSuccess);

			SqlParameter parintMemberIdUpdate = new SqlParameter("@intMemberIdUpdate", SqlDbType.Int, 4);
			parintMemberIdUpdate.Value = this.intMemberIdUpdate;
			parintMemberIdUpdate.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parintMemberIdUpdate);

			SqlParameter parUsername = new SqlParameter("@vcUsername", SqlDbType.VarChar, 20);
			// If a string field is still null, the parameter's Value is null. ADO.NET treats that
			// as a parameter that was not supplied, so the procedure uses its declared default, or
			// the call fails and lands in the catch.
			parUsername.Value = this.vcUsername;
			parUsername.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parUsername);

			SqlParameter parPassword = new SqlParameter("@vcPassword", SqlDbType.VarChar, 10);
			parPassword.Value = this.vcPassword;
			parPassword.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parPassword);

			SqlParameter parFirstName = new SqlParameter("@vcFirstName", SqlDbType.VarChar, 50);
			parFirstName.Value = this.vcFirstName;
			parFirstName.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parFirstName);

			SqlParameter parLastName = new SqlParameter("@vcLastName", SqlDbType.VarChar, 50);
			parLastName.Value = this.vcLastName;
			parLastName.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parLastName);

			SqlParameter parEmail = new SqlParameter("@vcEmail", SqlDbType.VarChar, 50);
			parEmail.Value = this.vcEmail;
			parEmail.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parEmail);

			SqlParameter parStreet1 = new SqlParameter("@vcStreet1", SqlDbType.VarChar, 50);
			parStreet1.Value = this.vcStreet1;
			parStreet1.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parStreet1);

			SqlParameter parStreet2 = new SqlParameter("@vcStreet2", SqlDbType.VarChar, 50);
			parStreet2.Value = this.vcStreet2;
			parStreet2.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parStreet2);

			SqlParameter parCity = new SqlParameter("@vcCity", SqlDbType.VarChar, 50);
			parCity.Value = this.vcCity;
			parCity.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parCity);

			SqlParameter parState = new SqlParameter("@vcState", SqlDbType.VarChar, 50);
			parState.Value = this.vcState;
			parState.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parState);

			SqlParameter parZip = new SqlParameter("@vcZip", SqlDbType.VarChar, 20);
			parZip.Value = this.vcZip;
			parZip.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parZip);

			SqlParameter parCountry = new SqlParameter("@intCountry", SqlDbType.Int, 4);
			parCountry.Value = this.intCountry;
			parCountry.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parCountry);

			SqlParameter parUserType = new SqlParameter("@cUserType", SqlDbType.Char, 10);
			parUserType.Value = this.cUserType;
			parUserType.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parUserType);

			SqlParameter parPlantype = new SqlParameter("@intPlantype", SqlDbType.Int, 4);
			parPlantype.Value = this.intPlantype;
			parPlantype.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parPlantype);
			//Execute and return
			try
			{
				// Open sits inside the try, so a failure to connect also returns 1 and fills
				// VcErrorMsg, just like an error raised by the procedure.
				myConn.Open();
				myCommand.ExecuteNonQuery();
				//Returns an Integer
				if (parSuccess.Value != System.DBNull.Value)
					this.intSuccess = (int)parSuccess.Value;

				// The DBNull checks keep the casts from throwing. When an output is DBNull, the
				// field is not reset and keeps the value it held before this call.
				if (parMemberId.Value != System.DBNull.Value)
					this.intMemberId = (int)parMemberId.Value;

				// This returns 0 whatever IntSuccess now holds. Callers read IntSuccess to learn
				// the procedure's outcome and use the return value only to detect an exception.
				return 0;
			}
			catch(Exception ex)
			{
                vcErrorMsg = ex.Message;
				return 1;	//Some error occured
			}
			finally
			{
				// Runs on both the success and the catch path. Close on a connection that never
				// opened does nothing, so a failed Open needs no separate handling.
				myConn.Close();
				myCommand.Dispose();
			}
		}
		/// <summary>
		/// Runs RefferalPayOut for IntMemberId. It returns 0 if the call completed and 1 if it
		/// threw, and reads nothing back from the database.
		/// </summary>
		public int RefferalPayOut()
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);

			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("RefferalPayOut", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;

			//Parameters

			SqlParameter parIntMemberId = new SqlParameter("@intMemberId", SqlDbType.Int, 4);
			parIntMemberId.Value = intMemberId;
			parIntMemberId.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parIntMemberId);


			//Execute and return
			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				return 0;
			}
			catch(Exception ex)
			{
				vcErrorMsg = ex.Message;
				return 1;	//Some error occured
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
		}
		public int MembersMessagesInsert()
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);

			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("MembersMessagesInsert", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parintFromId = new SqlParameter("@intFromId", SqlDbType.Int, 4);
			parintFromId.Value = intFromId;
			parintFromId.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parintFromId);

			SqlParameter parintToId = new SqlParameter("@intToId", SqlDbType.Int, 4);
			parintToId.Value = intToId;
			parintToId.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parintToId);


			SqlParameter parvcSubject = new SqlParameter("@vcSubject", SqlDbType.VarChar, 100);
			parvcSubject.Value = vcSubject;
			parvcSubject.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parvcSubject);

			// Parameter sizes cap the text: a body longer than 5000 characters is cut to 5000
			// before sending, and a subject is cut at 100.
			SqlParameter parvcMessage = new SqlParameter("@vcMessage", SqlDbType.VarChar, 5000);
			parvcMessage.Value = vcMessage;
			parvcMessage.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parvcMessage);

			SqlParameter parintAdTitle = new SqlParameter("@intAdTitle", SqlDbType.Int, 4);
			parintAdTitle.Value = IntMyid;
			parintAdTitle.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parintAdTitle);

			//Execute and return
			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				return 0;
			}
			catch(Exception ex)
			{
				vcErrorMsg = ex.Message;
				return 1;	//Some error occured
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
		}
		/// <summary>
		/// Returns ExecuteNonQuery's count of affected rows. That count is -1 when the procedure
		/// turns row counting off. The catch also returns 1, so a return of 1 can mean either one
		/// affected row or a caught exception; VcErrorMsg holds the message in the second case.
		/// </summary>
		public int MemberLastPaymentUpdate()
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);
			
			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("MemberLastPaymentUpdate", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;
			
			//Parameters
			SqlParameter parIntMemberId = new SqlParameter("@intMemberId", SqlDbType.BigInt, 8);
			parIntMemberId.Direction = System.Data.ParameterDirection.Input;
			parIntMemberId.Value = this.intMemberId;
			myCommand.Parameters.Add(parIntMemberId);
			
			SqlParameter parStatus = new SqlParameter("@dtLastPayment", SqlDbType.DateTime);
			parStatus.Value = this.dtLastPayment;
			parStatus.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parStatus);
			
			//Execute and return
			try
			{
				myConn.Open();
				int i = myCommand.ExecuteNonQuery();
				
				return i;
			}
			catch(Exception ex)
			{
				vcErrorMsg = ex.Message;
				return 1;	//Some error occured
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
		}
		/// <summary>
		/// Inserts a billing row for IntMemberId from the name, the single-line VcAddress (not
		/// VcStreet1 or VcStreet2), city, state, zip, country, the transaction fields, plan type
		/// and coupon code. It returns 0 or 1 depending only on whether an exception occurred.
		/// </summary>
		public int MemberBillingInsert()
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);

			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("MemberBillingInsert", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;

			//Parameters
			SqlParameter parMemberBillId = new SqlParameter("@intMemberBillId", SqlDbType.Int, 4);
			parMemberBillId.Direction = System.Data.ParameterDirection.Output;
			myCommand.Parameters.Add(parMemberBillId);

			SqlParameter parMemberId = new SqlParameter("@intMemberId", SqlDbType.Int, 4);
			parMemberId.Value = this.intMemberId;
			parMemberId.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parMemberId);

			SqlParameter parFirstName = new SqlParameter("@vcFirstName", SqlDbType.VarChar, 50);
			parFirstName.Value = this.vcFirstName;
			parFirstName.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parFirstName);

			SqlParameter parLastName = new SqlParameter("@vcLastName", SqlDbType.VarChar, 50);
			parLastName.Value = this.vcLastName;
			parLastName.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parLastName);

			SqlParameter parEmail = new SqlParameter("@vcEmail", SqlDbType.VarChar, 50);
			parEmail.Value = this.vcEmail;
			parEmail.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parEmail);

			SqlParameter parStreet1 = new SqlParameter("@vcAddress", SqlDbType.VarChar, 50);
			parStreet1.Value = this.vcAddress;
			parStreet1.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parStreet1);

			SqlParameter parCity = new SqlParameter("@vcCity", SqlDbType.VarChar, 50);
			parCity.Value = this.vcCity;
			parCity.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parCity);

			SqlParameter parState = new SqlParameter("@vcState", SqlDbType.VarChar, 50);
			parState.Value = this.vcState;
			parState.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parState);

			SqlParameter parZip = new SqlParameter("@vcZip", SqlDbType.VarChar, 20);
			parZip.Value = this.vcZip;
			parZip.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parZip);

			SqlParameter parCountry = new SqlParameter("@intCountry", SqlDbType.Int, 4);
			parCountry.Value = this.intCountry;
			parCountry.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parCountry);

			SqlParameter parTransactionNo = new SqlParameter("@vcTransactionNo", SqlDbType.VarChar, 50);
			parTransactionNo.Value = this.vcTransactionNo;
			parTransactionNo.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parTransactionNo);

			SqlParameter parProfileId = new SqlParameter("@vcProfileId", SqlDbType.VarChar, 50);
			parProfileId.Value = this.vcProfileId;
			parProfileId.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parProfileId);

			SqlParameter parvcOptionalTranNo = new SqlParameter("@vcOptionalTranNo", SqlDbType.VarChar, 50);
			parvcOptionalTranNo.Value = this.vcOptionalTranNo;
			parvcOptionalTranNo.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parvcOptionalTranNo);
			
			// vcSuccess goes in as text. It is separate from the integer IntSuccess that other
			// methods fill from output parameters.
			SqlParameter parSuccess = new SqlParameter("@vcSuccess", SqlDbType.VarChar, 50);
			parSuccess.Value = this.vcSuccess;
			parSuccess.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parSuccess);

			SqlParameter parMessage = new SqlParameter("@vcMessage", SqlDbType.VarChar, 100);
			parMessage.Value = this.vcMessage;
			parMessage.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parMessage);

			SqlParameter parPlantype = new SqlParameter("@intPlantype", SqlDbType.Int, 4);
			parPlantype.Value = this.intPlantype;
			parPlantype.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parPlantype);

			SqlParameter parvcCouponCode = new SqlParameter("@vcCouponCode", SqlDbType.VarChar, 20);
			parvcCouponCode.Value = this.vcCouponCode;
			parvcCouponCode.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parvcCouponCode);
			//Execute and return
			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				return 0;
			}
			catch(Exception ex)
			{
				vcErrorMsg = ex.Message;
				return 1;	//Some error occured
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
		}
		/// <summary>
		/// Adds a portfolio entry for IntMemberId. The return value is ExecuteNonQuery's row count,
		/// or -2 if the call threw (the pages show VcErrorMsg for it; 1 would read as one row added).
		/// </summary>
		public int HVTPorfolioInsert()
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);

			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("HVTPorfolioInsert", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;

			//Parameters
			SqlParameter parMemberId = new SqlParameter("@intMemberId", SqlDbType.BigInt, 8);
			parMemberId.Direction = System.Data.ParameterDirection.Input;
			parMemberId.Value = this.intMemberId;
			myCommand.Parameters.Add(parMemberId);

			SqlParameter parvcYear = new SqlParameter("@vcYear", SqlDbType.VarChar, 50);
			parvcYear.Value=this.vcYear;
			parvcYear.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parvcYear);

			SqlParameter parvcMake = new SqlParameter("@vcMake", SqlDbType.VarChar, 50);
			parvcMake.Value=this.vcMake;
			parvcMake.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parvcMake);

			SqlParameter parvcModel = new SqlParameter("@vcModel", SqlDbType.VarChar, 50);
			parvcModel.Value=this.vcModel;
			parvcModel.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parvcModel);

			SqlParameter parvcCondition = new SqlParameter("@vcCondition", SqlDbType.VarChar, 50);
			// @vcCondition is filled from vcMessage, not vcCondition, so callers set VcMessage for
			// it. HVTPorfolioDelete fills the parameter the same way.
			parvcCondition.Value=this.vcMessage;
			parvcCondition.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parvcCondition);
			
			SqlParameter parFromDate = new SqlParameter("@dtFrom", SqlDbType.DateTime);
			// Neither date is checked before sending. An unset DtFrom or DtTo still holds year 1,
			// which makes the call throw and return -2.
			parFromDate.Value=this.dtFrom;
			parFromDate.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parFromDate);

			SqlParameter parToDate = new SqlParameter("@dtTo", SqlDbType.DateTime);
			parToDate.Value=this.dtTo;
			parToDate.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parToDate);

			//Execute and return
			try
			{
				myConn.Open();
				int intTemp;
				// ExecuteNonQuery never returns less than -1 (the value given when row counting is
				// off), so no completed call can produce -2.
				intTemp=myCommand.ExecuteNonQuery();
				
				return intTemp;
			}
			catch(Exception ex)
			{
				vcErrorMsg = ex.Message;
				return -2;	//Some error occured
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
		}
		/// <summary>
		/// Logs a hit for IntMemberId, tagged with VcCountFor and the current time. The method
		/// returns nothing, so the only trace of a failure is the message left in VcErrorMsg.
		/// </summary>
		public void HVTHitInsert()
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);

			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("HVTHitInsert", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;

			//Parameters
			SqlParameter parMemberId = new SqlParameter("@MemberId", SqlDbType.Int);
			parMemberId.Value = this.IntMemberId;
			parMemberId.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parMemberId);

			SqlParameter parCountFor = new SqlParameter("@CountFor", SqlDbType.VarChar,50);
			parCountFor.Value = this.VcCountFor;
			parCountFor.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parCountFor);
			
			SqlParameter parLastDt = new SqlParameter("@LastDt", SqlDbType.DateTime);
			// DateTime.Now is the local clock of the machine running this code, not the database
			// server's clock.
			parLastDt.Value = System.DateTime.Now;
			parLastDt.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parLastDt);
						
			//Execute and return
			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
			}
			catch(Exception ex)
			{
				vcErrorMsg = ex.Message;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
		}//End Function
		/// <summary>
		/// Sends the same seven inputs as HVTPorfolioInsert, including the vcMessage-for-condition
		/// mapping, to HVTPorfolioDelete. Unlike the insert, it returns 0 or 1 instead of a row
		/// count.
		/// </summary>
		public int HVTPorfolioDelete()
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);

			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("HVTPorfolioDelete", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;

			//Parameters
			SqlParameter parMemberId = new SqlParameter("@intMemberId", SqlDbType.BigInt, 8);
			parMemberId.Direction = System.Data.ParameterDirection.Input;
			parMemberId.Value = this.intMemberId;
			myCommand.Parameters.Add(parMemberId);

			SqlParameter parvcYear = new SqlParameter("@vcYear", SqlDbType.VarChar, 50);
			parvcYear.Value=this.vcYear;
			parvcYear.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parvcYear);

			SqlParameter parvcMake = new SqlParameter("@vcMake", SqlDbType.VarChar, 50);
			parvcMake.Value=this.vcMake;
			parvcMake.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parvcMake);

			SqlParameter parvcModel = new SqlParameter("@vcModel", SqlDbType.VarChar, 50);
			parvcModel.Value=this.vcModel;
			parvcModel.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parvcModel);

			SqlParameter parvcCondition = new SqlParameter("@vcCondition", SqlDbType.VarChar, 50);
			parvcCondition.Value=this.vcMessage;
			parvcCondition.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parvcCondition);
			
			SqlParameter parFromDate = new SqlParameter("@dtFrom", SqlDbType.DateTime);
			parFromDate.Value=this.dtFrom;
			parFromDate.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parFromDate);

			SqlParameter parToDate = new SqlParameter("@dtTo", SqlDbType.DateTime);
			parToDate.Value=this.dtTo;
			parToDate.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parToDate);

			//Execute and return
			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				return 0;
			}
			catch(Exception ex)
			{
				vcErrorMsg = ex.Message;
				return 1;	//Some error occured
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
		}

		public int HvtSubScribersInsert()
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);

			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("HvtSubScribersInsert", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;

			//Parameters
			SqlParameter parSubscrID = new SqlParameter("@intSuccess", SqlDbType.Int, 4);
			parSubscrID.Direction = System.Data.ParameterDirection.Output;
			myCommand.Parameters.Add(parSubscrID);

			SqlParameter parMemberId = new SqlParameter("@intMemberId", SqlDbType.Int, 4);
			parMemberId.Value = intMemberId;
			parMemberId.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parMemberId);

			SqlParameter parmAmount = new SqlParameter("@mAmount", SqlDbType.Money, 8);
			parmAmount.Value = this.mAmount;
			parmAmount.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parmAmount);

			SqlParameter parFirstName = new SqlParameter("@vcFirstName", SqlDbType.VarChar, 50);
			parFirstName.Value = this.vcFirstName;
			parFirstName.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parFirstName);

			SqlParameter parLastName = new SqlParameter("@vcLastName", SqlDbType.VarChar, 50);
			parLastName.Value = this.vcLastName;
			parLastName.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parLastName);

			SqlParameter parEmail = new SqlParameter("@vcEmail", SqlDbType.VarChar, 50);
			parEmail.Value = this.vcEmail;
			parEmail.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parEmail);

			SqlParameter parStreet1 = new SqlParameter("@vcAddress", SqlDbType.VarChar, 50);
			parStreet1.Value = this.vcAddress;
			parStreet1.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parStreet1);

			SqlParameter parCity = new SqlParameter("@vcCity", SqlDbType.VarChar, 50);
			parCity.Value = this.vcCity;
			parCity.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parCity);

			SqlParameter parState = new SqlParameter("@vcState", SqlDbType.VarChar, 50);
			parState.Value = this.vcState;
			parState.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parState);

			SqlParameter parZip = new SqlParameter("@vcZip", SqlDbType.VarChar, 50);
			parZip.Value = this.vcZip;
			parZip.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parZip);

			SqlParameter parCountry = new SqlParameter("@intCountry", SqlDbType.Int, 4);
			parCountry.Value = this.intCountry;
			parCountry.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parCountry);

			SqlParameter parTransactionNo = new SqlParameter("@vcTransactionNo", SqlDbType.VarChar, 50);
			parTransactionNo.Value = this.vcTransactionNo;
			parTransactionNo.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parTransactionNo);
			
			SqlParameter parSuccess = new SqlParameter("@vcSuccess", SqlDbType.VarChar, 50);
			parSuccess.Value = this.vcSuccess;
			parSuccess.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parSuccess);

			SqlParameter parMessage = new SqlParameter("@vcMessage", SqlDbType.VarChar, 100);
			parMessage.Value = this.vcMessage;
			parMessage.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parMessage);

			SqlParameter parExpiresOn = new SqlParameter("@dtExpiresOn", SqlDbType.DateTime);
			// If DtExpiresOn was never set it still holds DateTime.MinValue, which lies outside
			// the DATETIME range. The call then ends in the catch and returns 1.
			parExpiresOn.Value = this.dtExpiresOn;
			parExpiresOn.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parExpiresOn);

			SqlParameter parvcCouponCode = new SqlParameter("@vcCouponCode", SqlDbType.VarChar, 20);
			parvcCouponCode.Value = this.vcCouponCode;
			parvcCouponCode.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parvcCouponCode);
			//Execute and return
			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				return 0;
			}
			catch(Exception ex)
			{
				vcErrorMsg = ex.Message;
				return 1;	//Some error occured
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
		}//HVT subscription

		/// <summary>
		/// Uses the same parameter set and output handling as MemberInsert but calls
		/// DealerInsertFromAdmin. After a 0 return, IntMemberId and IntSuccess hold the procedure's
		/// outputs wherever those were not DBNull.
		/// </summary>
		public int DealerInsertFromAdmin()
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);

			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("DealerInsertFromAdmin", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;

			//Parameters
			SqlParameter parMemberId = new SqlParameter("@intMemberId", SqlDbType.Int, 4);
			parMemberId.Direction = System.Data.ParameterDirection.Output;
			myCommand.Parameters.Add(parMemberId);

			SqlParameter parSuccess = new SqlParameter("@intSuccess", SqlDbType.Int, 4);
			parSuccess.Direction = System.Data.ParameterDirection.Output;
			myCommand.Parameters.Add(parSuccess);

			SqlParameter parintMemberIdUpdate = new SqlParameter("@intMemberIdUpdate", SqlDbType.Int, 4);
			parintMemberIdUpdate.Value = this.intMemberIdUpdate;
			parintMemberIdUpdate.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parintMemberIdUpdate);

			SqlParameter parUsername = new SqlParameter("@vcUsername", SqlDbType.VarChar, 20);
			parUsername.Value = this.vcUsername;
			parUsername.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parUsername);

			SqlParameter parPassword = new SqlParameter("@vcPassword", SqlDbType.VarChar, 10);
			parPassword.Value = this.vcPassword;
			parPassword.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parPassword);

			SqlParameter parFirstName = new SqlParameter("@vcFirstName", SqlDbType.VarChar, 50);
			parFirstName.Value = this.vcFirstName;
			parFirstName.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parFirstName);

			SqlParameter parLastName = new SqlParameter("@vcLastName", SqlDbType.VarChar, 50);
			parLastName.Value = this.vcLastName;
			parLastName.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parLastName);

			SqlParameter parEmail = new SqlParameter("@vcEmail", SqlDbType.VarChar, 50);
			parEmail.Value = this.vcEmail;
			parEmail.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parEmail);

			SqlParameter parStreet1 = new SqlParameter("@vcStreet1", SqlDbType.VarChar, 50);
			parStreet1.Value = this.vcStreet1;
			parStreet1.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parStreet1);

			SqlParameter parStreet2 = new SqlParameter("@vcStreet2", SqlDbType.VarChar, 50);
			parStreet2.Value = this.vcStreet2;
			parStreet2.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parStreet2);

			SqlParameter parCity = new SqlParameter("@vcCity", SqlDbType.VarChar, 50);
			parCity.Value = this.vcCity;
			parCity.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parCity);

			SqlParameter parState = new SqlParameter("@vcState", SqlDbType.VarChar, 50);
			parState.Value = this.vcState;
			parState.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parState);

			SqlParameter parZip = new SqlParameter("@vcZip", SqlDbType.VarChar, 20);
			parZip.Value = this.vcZip;
			parZip.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parZip);

			SqlParameter parCountry = new SqlParameter("@intCountry", SqlDbType.Int, 4);
			parCountry.Value = this.intCountry;
			parCountry.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parCountry);

			SqlParameter parUserType = new SqlParameter("@cUserType", SqlDbType.Char, 10);
			parUserType.Value = this.cUserType;
			parUserType.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parUserType);

			SqlParameter parPlantype = new SqlParameter("@intPlantype", SqlDbType.Int, 4);
			parPlantype.Value = this.intPlantype;
			parPlantype.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parPlantype);
			//Execute and return
			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				//Returns an Integer
				if (parSuccess.Value != System.DBNull.Value)
					this.intSuccess = (int)parSuccess.Value;

				if (parMemberId.Value != System.DBNull.Value)
					this.intMemberId = (int)parMemberId.Value;

				return 0;
			}
			catch(Exception ex)
			{
				vcErrorMsg = ex.Message;
				return 1;	//Some error occured
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
		}

		/// <summary>
		/// Returns an open SqlDataReader over the GetAll procedure's rows.
		/// CommandBehavior.CloseConnection ties the connection's life to the reader, so the caller
		/// must close the reader to close myConn. On failure it returns null and puts the message
		/// in VcErrorMsg.
		/// </summary>
		public SqlDataReader GetAll()
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);

			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("GetAll", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;

			//Execute and return
			try
			{
				// myCommand.Connection is the same object as myConn, so opening it here opens the
				// shared connection.
				myCommand.Connection.Open();
				SqlDataReader myReader = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
				return myReader;
			}
			catch(Exception ex)
			{
                VcErrorMsg = ex.Message;
				return null;
			}
			finally
			{
				// Disposing the command does not close its connection, so the returned reader can
				// still be read after this finally runs.
				myCommand.Dispose();
			}
		}
        /// <summary>
        /// Uses the same reader pattern as GetAll, filtered by IntMemberId. The caller must close
        /// the returned reader to release the connection.
        /// </summary>
        public SqlDataReader GetMemberDetails()
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);

			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("GetMemberDetails", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;

			//Parameters
			SqlParameter parIntMemberId = new SqlParameter("@intMemberId", SqlDbType.Int, 4);
			parIntMemberId.Value = this.intMemberId;
			parIntMemberId.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parIntMemberId);

			//Execute and return
			try
			{
				myCommand.Connection.Open();
				SqlDataReader myReader = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
				return myReader;
			}
			catch(Exception ex)
			{
                VcErrorMsg = ex.Message;
				return null;
			}
			finally
			{
				myCommand.Dispose();
			}
		}
        //User-specified function which returns the ads details for a specific dealer
		public SqlDataReader GetAdStatusForDealer()
        {

            //*****Specifying the connecting string*****// 
            myConn =new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);


            //** Creating the stored procedure for database**//
            SqlCommand myCommand = new  SqlCommand("GetAdsStatusForDealer",myConn);
            myCommand.CommandType = CommandType.StoredProcedure;

            //**specifying sql paramater and setting its direction**//
            // intMemberId is coming as pmaramter from stored proceedure -GetAdsStatusForDealer
            SqlParameter parMemberId = new SqlParameter("@intMemberId", SqlDbType.Int,4);
            // The dealer is identified by IntMemberId. The procedure is named
            // GetAdsStatusForDealer, with "Ads", so that is the name to search for in the
            // database.
            parMemberId.Value = this.intMemberId;
            parMemberId.Direction = System.Data.ParameterDirection.Input;
            myCommand.Parameters.Add(parMemberId);
            
            //sql data reader object reading the data basedon the paramter and dealer ID taken above
      		try
	    	{    
                myCommand.Connection.Open();
                SqlDataReader myReader = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return myReader;
			}
			catch(Exception ex)
			{       
                VcErrorMsg = ex.Message;
                return null;
			}
			finally
			{
				myCommand.Dispose();
			}
		}

        //User-specified function which brings up all members who has ads 
		public SqlDataReader GetAllMembersWithAds()
		{   
            //*****Specifying the connecting string*****// 
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);
            //** Creating the stored procedure for database**//
			SqlCommand myCommand = new SqlCommand("GetAllMembersWithAds", myConn);
			// Reader over GetAllMembersWithAds, which takes no parameters. Closing the reader
			// closes the connection, as in GetAll.
			myCommand.CommandType = CommandType.StoredProcedure;

			//sql data reader object reading the data
			try
			{
				myCommand.Connection.Open();
				SqlDataReader myReader = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
				return myReader;
			}
			catch(Exception ex)
			{           
			    VcErrorMsg = ex.Message;
				return null;
			}
			finally
			{
				myCommand.Dispose();
			}
        }

		/// <summary>
		/// Fills a DataSet table named AllMembers with the members matching CUserType. Fill uses
		/// the connection that is already open and leaves it open, and finally disposes only the
		/// command, so myConn stays open after return until dbclose is called.
		/// </summary>
		public DataSet GetAllMembersWithRefferal()
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);

			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("GetAllMembersWithRefferal", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;


			// The user type is sent as VarChar(10) here, so it arrives unpadded, while the insert
			// methods send the same field as a space-padded Char(10).
			SqlParameter parcUserType = new SqlParameter("@cUserType", SqlDbType.VarChar, 10);
			parcUserType.Value = this.cUserType;
			parcUserType.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parcUserType);

			//DataSet Object
			DataSet myDataSet = new DataSet();

			//DataAdapter Objetc
			SqlDataAdapter myDataAdapter = new SqlDataAdapter();

			//Execute and return
			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				myDataAdapter.SelectCommand = myCommand;
				// Fill names the first result table AllMembers. If the procedure returns more
				// result sets, the later tables become AllMembers1, AllMembers2 and so on.
				myDataAdapter.Fill(myDataSet, "AllMembers");

				return myDataSet;
			}
			catch(Exception ex)
			{
                vcErrorMsg = ex.Message;
				// On failure the adapter and DataSet are disposed and null is returned. The
				// connection is not closed on this path either.
				myDataAdapter.Dispose();
				myDataSet.Dispose();
				return null;
			}
			finally
			{
				myCommand.Dispose();
			}
		}


		/// <summary>
		/// Same as GetAllMembersWithRefferal except for the procedure it calls: the CUserType
		/// filter, the AllMembers table name and the open connection left for dbclose are all
		/// identical.
		/// </summary>
		public DataSet GetAllMembers()
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);

			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("GetAllMembers", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;


			SqlParameter parcUserType = new SqlParameter("@cUserType", SqlDbType.VarChar, 10);
			parcUserType.Value = this.cUserType;
			parcUserType.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parcUserType);

			//DataSet Object
			DataSet myDataSet = new DataSet();

			//DataAdapter Objetc
			SqlDataAdapter myDataAdapter = new SqlDataAdapter();

			//Execute and return
			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				myDataAdapter.SelectCommand = myCommand;
				myDataAdapter.Fill(myDataSet, "AllMembers");

				return myDataSet;
			}
			catch(Exception ex)
			{
                vcErrorMsg = ex.Message;
				myDataAdapter.Dispose();
				myDataSet.Dispose();
				return null;
			}
			finally
			{
				myCommand.Dispose();
			}
		}
		/// <summary>
		/// Fills table MembersList with the garage rows for IntMemberId. Unlike the methods above,
		/// finally closes and disposes the connection, command, adapter and DataSet on every path,
		/// including the one that returns the DataSet.
		/// </summary>
		public DataSet GetMemberGarageDetails()
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);

			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("GetMemberGarageDetails", myConn);
			SqlParameter parMemberId = new SqlParameter("@intMemberId", SqlDbType.Int, 4);
			parMemberId.Value = intMemberId;
			parMemberId.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parMemberId);
			// CommandType is set after the parameters are added. The order does not matter; it
			// only has to be set before the command runs.
			myCommand.CommandType = CommandType.StoredProcedure;


			//Dataset Object
			DataSet myDataSet = new DataSet();
			SqlDataAdapter myDataAdapter = new SqlDataAdapter();
			//Execute and return
			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				myDataAdapter.SelectCommand = myCommand;
				myDataAdapter.Fill(myDataSet, "MembersList");

				return myDataSet;
			}
			catch(Exception ex)
			{
                vcErrorMsg = ex.Message;
				return null;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
				myDataAdapter.Dispose();
				myDataSet.Dispose();
			}
		}
		/// <summary>
		/// A paged variant of GetMemberGarageDetails: it uses the same procedure and cleanup, but
		/// keeps only one page of rows.
		/// </summary>
		public DataSet GetMemberGarageDetails(int intCurrIndex,int intPageSize)
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);

			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("GetMemberGarageDetails", myConn);
			SqlParameter parMemberId = new SqlParameter("@intMemberId", SqlDbType.Int, 4);
			parMemberId.Value = intMemberId;
			parMemberId.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parMemberId);
			myCommand.CommandType = CommandType.StoredProcedure;


			//Dataset Object
			DataSet myDataSet = new DataSet();
			SqlDataAdapter myDataAdapter = new SqlDataAdapter();
			//Execute and return
			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				myDataAdapter.SelectCommand = myCommand;
				// Fill skips the first intCurrIndex rows and keeps at most intPageSize. With 20
				// and 10, zero-based rows 20 to 29 land in MembersList. The skipped rows are still
				// read from the server and then discarded.
				myDataAdapter.Fill(myDataSet,intCurrIndex,intPageSize,"MembersList");

				return myDataSet;
			}
			catch(Exception ex)
			{
                vcErrorMsg = ex.Message;
				return null;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
				myDataAdapter.Dispose();
				myDataSet.Dispose();
			}
		}
		/// <summary>
		/// Closes and disposes only the connection most recently stored in myConn. Call it after
		/// using a DataSet from a method that leaves the connection open. Calling it while a
		/// returned reader is still in use closes that reader's connection.
		/// </summary>
		public void dbclose()
		{
			// myConn is null only until the first method that assigns it has run.
			if (myConn!=null)
			{
				myConn.Close();
				myConn.Dispose();
			}
		}
		/// <summary>
		/// Uses a local connection rather than myConn, so dbclose has no effect on it. Fill opens
		/// the closed connection itself and closes it again, so no explicit Open is needed.
		/// </summary>
		public DataSet getLoginDetails()
		{
			
			SqlConnection myconn= new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);
			
			SqlCommand cmd = new SqlCommand("getLoginDetails",myconn);
			cmd.CommandType = CommandType.StoredProcedure;
			SqlParameter	parIntMemberId;
			parIntMemberId = new SqlParameter("@intMemberID", SqlDbType.Int, 4);
			parIntMemberId.Value =IntMemberId;
			parIntMemberId.Direction = ParameterDirection.Input;
			cmd.Parameters.Add(parIntMemberId);

			SqlDataAdapter myDA = new SqlDataAdapter(cmd);
			DataSet myDS = new DataSet();
			try
			{
				myDA.Fill(myDS);
				return myDS;
		    }
			catch (Exception ex)
			{
                vcErrorMsg = ex.Message;
				// The finally block repeats this same cleanup. Close and Dispose can be called
				// more than once without error.
				if (myconn!= null)
				{
					myconn.Close();
					myconn.Dispose();
				}
                cmd.Dispose();
				myDA.Dispose();
				myDS.Dispose();
				
				return null;
			}
			finally
			{
				if (myconn!= null)
				{
					myconn.Close();
					myconn.Dispose();
				}
				cmd.Dispose();
				myDA.Dispose();
				myDS.Dispose();
			}
			
		}
		/// <summary>
		/// The adapter gets the procedure name as command text with the default CommandType.Text.
		/// SQL Server runs a batch that starts with a procedure name as an EXEC of that procedure,
		/// which works only because no parameters are passed.
		/// </summary>
		public DataSet getLoginDetailsSummary()
		{
			
			SqlDataAdapter myDA;

			DataSet myDS = new DataSet();
			myDA= new SqlDataAdapter("getLoginDetailsSummary",System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);
			
			//Execute and return
			try
			{
				myDA.Fill(myDS);
				return myDS;
		    }
			catch (Exception ex)
			{
                vcErrorMsg = ex.Message;
                myDA.Dispose();
				myDS.Dispose();
				
				return null;
			}
			finally
			{
				myDA.Dispose();
				myDS.Dispose();
			}
		}
        /// <summary>
        /// Calls the same procedure as GetMemberHVTSubsciberDetails but returns the rows in a
        /// DataSet table named AllCoupons instead of a reader. The connection is left open for
        /// dbclose.
        /// </summary>
        public DataSet GetAllHVTSubsciberDetails()
        {
            //Connection String
            myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);

            //Stored Procedure
            SqlCommand myCommand = new SqlCommand("GetMemberHVTSubsciberDetails", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;

            //Parameters
            SqlParameter parintMemberId = new SqlParameter("@intMemberId", SqlDbType.Int, 4);
            parintMemberId.Value = this.intMemberId;
            parintMemberId.Direction = System.Data.ParameterDirection.Input;
            myCommand.Parameters.Add(parintMemberId);

            //DataSet Object
            DataSet myDataSet = new DataSet();

            //DataAdapter Objetc
            SqlDataAdapter myDataAdapter = new SqlDataAdapter();

            //Execute and return
            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();
                myDataAdapter.SelectCommand = myCommand;
                myDataAdapter.Fill(myDataSet, "AllCoupons");

                return myDataSet;
            }
            catch (Exception ex)
            {
                vcErrorMsg = ex.Message;
                myDataAdapter.Dispose();
                myDataSet.Dispose();

                return null;
            }
            finally
            {
                myCommand.Dispose();
            }
        }		
		/// <summary>
		/// Reader over the MemberDetails procedure for IntMemberId. Closing the reader closes the
		/// connection.
		/// </summary>
		public SqlDataReader MemberDeatails()
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);
			
			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("MemberDetails", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;
			
			//Parameters
			SqlParameter parIntMemberId = new SqlParameter("@intMemberId", SqlDbType.Int, 4);
			parIntMemberId.Value = intMemberId;
			parIntMemberId.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parIntMemberId);
			
			//Execute and return
			try
			{
				myCommand.Connection.Open();
				SqlDataReader myReader = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
				return myReader;
			}
			catch(Exception ex)
			{
                VcErrorMsg = ex.Message;
				return null;
			}
			finally
			{
				myCommand.Dispose();
			}
		}
		/// <summary>
		/// Reader form of the GetMemberHVTSubsciberDetails call for IntMemberId.
		/// GetAllHVTSubsciberDetails returns the same procedure's rows as a DataSet.
		/// </summary>
		public SqlDataReader GetMemberHVTSubsciberDetails()
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);

			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("GetMemberHVTSubsciberDetails", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;

			//Parameters
			SqlParameter parintMemberId = new SqlParameter("@intMemberId", SqlDbType.Int, 4);
			parintMemberId.Value = this.intMemberId;
			parintMemberId.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parintMemberId);

			//Execute and return
			try
			{
				myCommand.Connection.Open();
				SqlDataReader myReader = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
				return myReader;
			}
			catch(Exception ex)
			{
                VcErrorMsg = ex.Message;
				return null;
			}
			finally
			{
				myCommand.Dispose();
			}
		}
		/// <summary>
		/// Reader over MemberRefferalAmount for IntMemberId, following the same CloseConnection
		/// pattern.
		/// </summary>
		public SqlDataReader MemberRefferalAmount()
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);
			
			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("MemberRefferalAmount", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;
			
			//Parameters
			SqlParameter parIntMemberId = new SqlParameter("@intMemberId", SqlDbType.Int, 4);
			parIntMemberId.Value = intMemberId;
			parIntMemberId.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parIntMemberId);
			
			//Execute and return
			try
			{
                myCommand.Connection.Open();
				SqlDataReader myReader = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
				return myReader;
			}
			catch(Exception ex)
			{
                VcErrorMsg = ex.Message;
				return null;
			}
			finally
			{
				myCommand.Dispose();
			}
		}
		/// <summary>
		/// Sends IntMemberId together with IntStatus. If the caller never set IntStatus, the
		/// procedure receives 0. Returns 0 or 1 depending only on whether an exception occurred.
		/// </summary>
		public int MemberDelete()
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);

			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("MemberDelete", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;

			//Parameters
			SqlParameter parintMemberId = new SqlParameter("@intMemberId", SqlDbType.Int, 4);
			parintMemberId.Value = this.intMemberId;
			parintMemberId.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parintMemberId);

			SqlParameter parStatus = new SqlParameter("@intStatus", SqlDbType.Int, 4);
			parStatus.Value = this.intStatus;
			parStatus.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parStatus);

			//Execute and return
			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				return 0;
			}
			catch(Exception ex)
			{
				vcErrorMsg = ex.Message;
				return 1;	//Some error occured
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
		}
        /// <summary>
        /// Reads one number from GetMessageCount for IntMemberId. If no row comes back,
        /// ExecuteScalar returns null; if the value is NULL, it returns DBNull. Either one makes
        /// the cast throw, and the catch returns 0, so 0 can mean a real zero or a failure, and
        /// only VcErrorMsg tells them apart.
        /// </summary>
        public int GetMessageCount()
        {
            int intCount = 0;
            myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);
            SqlCommand myCommand = new SqlCommand("GetMessageCount", myConn);
            myCommand.CommandType= CommandType.StoredProcedure;
            SqlParameter parIntMemberId = new SqlParameter("@intMemberId", SqlDbType.Int, 4);
            parIntMemberId.Value = this.intMemberId;
            parIntMemberId.Direction = System.Data.ParameterDirection.Input;
            myCommand.Parameters.Add(parIntMemberId);

            try
            {
                myCommand.Connection.Open();
                // Unboxing needs an exact int. A bigint or decimal result throws
                // InvalidCastException even for a small value such as 3.
                intCount = (int)myCommand.ExecuteScalar();
                // On success the connection is closed here, before the return.
                myCommand.Connection.Close();
                return intCount;
            }
            catch (Exception ex)
            {
                VcErrorMsg = ex.Message;
                return 0;
            }
            finally
            {
                myCommand.Dispose();              
            }
     
        }
		/// <summary>
		/// Fills the billing rows for IntMemberId into a table named MyMessages, the same name
		/// GetMyMessages uses. The connection is left open for dbclose.
		/// </summary>
		public DataSet GetMemberBillingDetails()
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);

			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("GetMemberBillingDetails", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parintMemberId = new SqlParameter("@intMemberId", SqlDbType.Int, 4);
			parintMemberId.Value = this.intMemberId;
			parintMemberId.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parintMemberId);

			//DataSet Object
			DataSet myDataSet = new DataSet();

			//DataAdapter Objetc
			SqlDataAdapter myDataAdapter = new SqlDataAdapter();

			//Execute and return
			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				myDataAdapter.SelectCommand = myCommand;
				myDataAdapter.Fill(myDataSet, "MyMessages");

				return myDataSet;
			}
			catch(Exception ex)
			{
				myDataAdapter.Dispose();
				myDataSet.Dispose();
				vcErrorMsg = ex.Message;
				return null;
			}
			finally
			{
				myCommand.Dispose();
			}
		}
		public DataSet GetMyMessages()
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);

			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("GetMyMessages", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parintMemberId = new SqlParameter("@intMemberId", SqlDbType.Int, 4);
			parintMemberId.Value = this.intMemberId;
			parintMemberId.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parintMemberId);

			SqlParameter parvcOrderBy = new SqlParameter("@vcSortOrder", SqlDbType.VarChar, 50);
			parvcOrderBy.Value = this.vcorderby;
			parvcOrderBy.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parvcOrderBy);

			//DataSet Object
			DataSet myDataSet = new DataSet();

			//DataAdapter Objetc
			SqlDataAdapter myDataAdapter = new SqlDataAdapter();

			//Execute and return
			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				myDataAdapter.SelectCommand = myCommand;
				myDataAdapter.Fill(myDataSet, "MyMessages");

				return myDataSet;
			}
			catch(Exception ex)
			{
                vcErrorMsg = ex.Message;
				myDataAdapter.Dispose();
				myDataSet.Dispose();


				return null;
			}
			finally
			{
				myCommand.Dispose();
			}
		}
		/// <summary>
		/// Sends IntMessageId together with IntStatus to MessageDelete. Returns 0 or 1 depending
		/// only on whether an exception occurred.
		/// </summary>
		public int MessageDelete()
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);

			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("MessageDelete", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;

			//Parameters
			SqlParameter parintMessageId = new SqlParameter("@intMessageId", SqlDbType.Int, 4);
			parintMessageId.Value = this.intMessageId;
			parintMessageId.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parintMessageId);

			SqlParameter parStatus = new SqlParameter("@intStatus", SqlDbType.Int, 4);
			parStatus.Value = this.intStatus;
			parStatus.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parStatus);

			//Execute and return
			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				return 0;
			}
			catch(Exception ex)
			{
				vcErrorMsg = ex.Message;
				return 1;	//Some error occured
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
		}
        /// <summary>
        /// Reader over GetMessageDetails for IntMessageId. Closing the reader closes the
        /// connection.
        /// </summary>
        public SqlDataReader GetMessageDetails()
        {
            //Connection String
            myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);

            //Stored Procedure
            SqlCommand myCommand = new SqlCommand("GetMessageDetails", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;

            //Parameters
            SqlParameter parintMessageId = new SqlParameter("@intMessageId", SqlDbType.Int, 4);
            parintMessageId.Value = this.intMessageId;
            parintMessageId.Direction = System.Data.ParameterDirection.Input;
            myCommand.Parameters.Add(parintMessageId);

            //Execute and return
            try
            {
                myCommand.Connection.Open();
                SqlDataReader myReader = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return myReader;
            }
            catch (Exception ex)
            {
                VcErrorMsg = ex.Message;
                return null;
            }
            finally
            {
                myCommand.Dispose();
            }
        }
		public void memberLogInsert()
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);

			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("MemberLogInsert", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;

			//Parameters
			SqlParameter parintMemberId = new SqlParameter("@MemberID", SqlDbType.Int);
			parintMemberId.Value = this.IntMemberId;
			parintMemberId.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parintMemberId);

			SqlParameter parlogintime = new SqlParameter("@LoginTime", SqlDbType.DateTime);
			parlogintime.Value = System.DateTime.Now;
			parlogintime.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parlogintime);

			SqlParameter parlogouttime = new SqlParameter("@logoutTime", SqlDbType.DateTime);
			// DBNull.Value sends an explicit SQL NULL. A null Value would instead count as a
			// parameter that was not supplied.
			parlogouttime.Value = System.DBNull.Value;
			parlogouttime.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parlogouttime);

			SqlParameter parip = new SqlParameter("@LoginIP", SqlDbType.VarChar,50);
			parip.Direction = System.Data.ParameterDirection.Input;
			parip.Value = this.VcIP;
			myCommand.Parameters.Add(parip);

			SqlParameter parsessionid = new SqlParameter("@sessionID", SqlDbType.VarChar, 50);
			parsessionid.Direction = System.Data.ParameterDirection.Input;
			// The caller must fill VcIP and VcSession before the call. Each is sent as
			// VarChar(50), so a longer value is cut to 50 characters.
			parsessionid.Value = this.VcSession;
			myCommand.Parameters.Add(parsessionid);

			SqlParameter parflag = new SqlParameter("@flag", SqlDbType.VarChar, 5);
			parflag.Direction = System.Data.ParameterDirection.Input;
			parflag.Value = "A";
			myCommand.Parameters.Add(parflag);
						
			//Execute and return
			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
			}
			catch(Exception ex)
			{
				vcErrorMsg = ex.Message;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
		}//End Function
		public void memberLogUpdate()
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);

			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("MemberLogInsert", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;

			//Parameters
			SqlParameter parintMemberId = new SqlParameter("@MemberID", SqlDbType.Int);
			parintMemberId.Value = this.IntMemberId;
			parintMemberId.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parintMemberId);

			SqlParameter parlogintime = new SqlParameter("@LoginTime", SqlDbType.DateTime);
			parlogintime.Value = System.DBNull.Value;
			parlogintime.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parlogintime);

			SqlParameter parlogouttime = new SqlParameter("@logoutTime", SqlDbType.DateTime);
			parlogouttime.Value = System.DateTime.Now;
			parlogouttime.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parlogouttime);

			SqlParameter parip = new SqlParameter("@LoginIP", SqlDbType.VarChar,50);
			parip.Direction = System.Data.ParameterDirection.Input;
			parip.Value = this.VcIP;
			myCommand.Parameters.Add(parip);

			SqlParameter parsessionid = new SqlParameter("@sessionID", SqlDbType.VarChar, 50);
			parsessionid.Direction = System.Data.ParameterDirection.Input;
			parsessionid.Value = this.VcSession;
			myCommand.Parameters.Add(parsessionid);


			SqlParameter parflag = new SqlParameter("@flag", SqlDbType.VarChar, 5);
			parflag.Direction = System.Data.ParameterDirection.Input;
			parflag.Value = "U";
			myCommand.Parameters.Add(parflag);
						
			//Execute and return
			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
			}
			catch(Exception ex)
			{
				vcErrorMsg = ex.Message;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
		}//End Function		
		/// <summary>
		/// Checks VcUsername and VcPassword through MemberLogin. The procedure's outputs fill
		/// IntSuccess, IntMemberId, CUserType and IntPlantype. The return value is 0 whenever no
		/// exception occurred, whatever the login outcome; IntSuccess carries that outcome.
		/// </summary>
		public int MemberLogin()
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);

			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("MemberLogin", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;

			//Parameters
			SqlParameter parVcUsername = new SqlParameter("@vcUsername", SqlDbType.VarChar, 20);
			parVcUsername.Value = this.vcUsername;
			parVcUsername.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parVcUsername);

			SqlParameter parVcPassword = new SqlParameter("@vcPassword", SqlDbType.VarChar, 10);
			parVcPassword.Value = this.vcPassword;
			parVcPassword.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parVcPassword);

			SqlParameter parSuccess = new SqlParameter("@intSuccess", SqlDbType.Int, 4);
			parSuccess.Direction = System.Data.ParameterDirection.Output;
			myCommand.Parameters.Add(parSuccess);

            SqlParameter parMemberId = new SqlParameter("@intMemberId", SqlDbType.Int, 4);
			parMemberId.Direction = System.Data.ParameterDirection.Output;
			myCommand.Parameters.Add(parMemberId);

			SqlParameter parusertype = new SqlParameter("@cUserType", SqlDbType.Char,10);
			parusertype.Direction = System.Data.ParameterDirection.Output;
			myCommand.Parameters.Add(parusertype);

			SqlParameter parPlanType = new SqlParameter("@intPlanType ", SqlDbType.Int);
			parPlanType.Direction = System.Data.ParameterDirection.Output;
			myCommand.Parameters.Add(parPlanType);
			//Execute and return
			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
                // If @intSuccess is DBNull, intSuccess keeps whatever an earlier call on this
                // instance left there, and the login-log check below reads that value.
                if (parSuccess.Value != System.DBNull.Value)
                {
                    this.intSuccess = (int)parSuccess.Value;
                }
                if (parMemberId.Value != System.DBNull.Value)
                    this.intMemberId = (int)parMemberId.Value;
                // memberLogInsert runs once IntMemberId holds this login's member. It replaces the
                // shared myConn field with its own connection, so this call's connection closes first.
                myConn.Close();
                if (this.intSuccess == 1)
                    memberLogInsert();
                // A char(10) output comes back padded with spaces to ten characters; a five-letter
                // type, for example, arrives followed by five spaces.
                if (parusertype.Value != System.DBNull.Value)
                    this.cUserType = (string)parusertype.Value;

                    // Despite its indentation, this if/else is not inside the user-type check. It
                    // runs on every successful call and sets IntPlantype to 0 when the output is
                    // DBNull.
                    if (parPlanType.Value != System.DBNull.Value)
                        this.IntPlantype = (int)parPlanType.Value;
                    else
                        this.IntPlantype = 0;
				return 0;
			}
			catch(Exception ex)
			{
				vcErrorMsg = ex.Message;
				return 1;	//Some error occured
			}
			finally
			{
				// By this point myConn may hold the connection that memberLogInsert created and
				// already closed. Close on a closed connection does nothing.
				myConn.Close();
				myCommand.Dispose();
			}
		}
		/// <summary>
		/// Reader over GetSingleMember, which takes no parameters. Closing the reader closes the
		/// connection.
		/// </summary>
		public SqlDataReader GetSingleMember()
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);

			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("GetSingleMember", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;

			//Execute and return
			try
			{
				myConn.Open();
				SqlDataReader myReader = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
				return myReader;
			}
			catch(Exception ex)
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
		/// Fills table Member with the sign-up report rows. Here finally closes myConn, and the
		/// returned DataSet stays readable because Fill has already copied the rows into memory.
		/// </summary>
		public DataSet GetMemberSignUpReport()
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);

			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("GetMemberSignUpReport", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;

			//DataSet Object
			DataSet myDataSet = new DataSet();

			//DataAdapter Objetc
			SqlDataAdapter myDataAdapter = new SqlDataAdapter();

			//Execute and return
			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				myDataAdapter.SelectCommand = myCommand;
				myDataAdapter.Fill(myDataSet, "Member");

				return myDataSet;
			}
			catch(Exception ex)
			{
                vcErrorMsg = ex.Message;
				return null;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
		}
		public DataSet GetHVTDetails()
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);

			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("GetHVTDetails", myConn);
			// A Text parameter declared without a size takes its size from the value, so a long
			// query string is sent in full.
			SqlParameter parStrQuery = new SqlParameter("@strQuery", SqlDbType.Text);
			parStrQuery.Value = this.strQuery;
			parStrQuery.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parStrQuery);

			myCommand.CommandType = CommandType.StoredProcedure;


			//DataSetObject
			DataSet myDataSet = new DataSet();
			//DataAdapterObjetc
			SqlDataAdapter myDataAdapter = new SqlDataAdapter();

			//Execute and return
			try
			{
				// Allows 600 seconds instead of the 30-second default. Both ExecuteNonQuery and
				// Fill use this command, so both get the longer limit.
				myCommand.CommandTimeout = 600;
				myConn.Open();	
				myCommand.ExecuteNonQuery();
				myDataAdapter.SelectCommand = myCommand;
				myDataAdapter.Fill(myDataSet, "GetHVTDetails");
				// IntSuccess is set to 0 on success and 1 on failure, so callers can check it as
				// well as testing the returned DataSet for null.
				this.intSuccess = 0;
				return myDataSet;
			}
			catch(Exception ex)
			{	
                vcErrorMsg = ex.Message;
				myDataAdapter.Dispose();
				myDataSet.Dispose();
				this.intSuccess = 1;
				return null;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
				myDataAdapter.Dispose();
				myDataSet.Dispose();
			}
		}			
		/// <summary>
		/// Reader over GetHVTMonths. Each filter parameter is added only when its field is set, so
		/// the procedure sees only the filters the caller supplied.
		/// </summary>
		public SqlDataReader GetHVTMonths()
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);
			
			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("GetHVTMonths", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;
			
			//Parameters
			if(vcYear!=null)
			{
				SqlParameter parvcYear = new SqlParameter("@vcYear", SqlDbType.VarChar, 50);
				parvcYear.Value = vcYear;
				parvcYear.Direction = System.Data.ParameterDirection.Input;
				myCommand.Parameters.Add(parvcYear);
			}
			// The end year travels in VcErrorMsg: callers set it to the year text, or to null to
			// leave @vcToYear out. Every catch in this class also writes that field, so set it
			// immediately before this call.
			if(vcErrorMsg!=null)
			{
				SqlParameter parvcToYear = new SqlParameter("@vcToYear", SqlDbType.VarChar, 50);
				parvcToYear.Value = vcErrorMsg;
				parvcToYear.Direction = System.Data.ParameterDirection.Input;
				myCommand.Parameters.Add(parvcToYear);
			}
			

			if(vcMake!=null)
			{
				SqlParameter parvcMake = new SqlParameter("@vcMake", SqlDbType.VarChar, 50);
				parvcMake.Value = vcMake;
				parvcMake.Direction = System.Data.ParameterDirection.Input;
				myCommand.Parameters.Add(parvcMake);
			}
			if(vcModel!=null)
			{
				SqlParameter parvcModel = new SqlParameter("@vcModel", SqlDbType.VarChar, 50);
				parvcModel.Value = vcModel;
				parvcModel.Direction = System.Data.ParameterDirection.Input;
				myCommand.Parameters.Add(parvcModel);
			}
			// The dates are sent only as a pair. Year 1 is DateTime's default, so Year != 1 means
			// the field was set. If DtFrom is set but DtTo is left at its default, neither date is
			// sent.
			if(dtFrom.Date.Year!=1)
			{
				if(dtTo.Date.Year!=1 )
				{
					SqlParameter parFromDate = new SqlParameter("@dtFrom", SqlDbType.DateTime);
					parFromDate.Value = dtFrom;
					parFromDate.Direction = System.Data.ParameterDirection.Input;
					myCommand.Parameters.Add(parFromDate);

					SqlParameter parToDate = new SqlParameter("@dtTo", SqlDbType.DateTime);
					parToDate.Value = dtTo;
					parToDate.Direction = System.Data.ParameterDirection.Input;
					myCommand.Parameters.Add(parToDate);
				}
			}
			//Execute and return
			try
			{
				// Applies the same 600-second limit as GetHVTDetails, here to the reader's
				// execution.
				myCommand.CommandTimeout=600;
				myCommand.Connection.Open();
				SqlDataReader myReader = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
				return myReader;
			}
			catch(Exception ex)
			{
                VcErrorMsg = ex.Message;
				return null;
			}
			finally
			{
				myCommand.Dispose();
			}
		}
		/// <summary>
		/// Fills table ProfileId with rows for IntMemberId. The connection stays open until
		/// dbclose.
		/// </summary>
		public DataSet GetMemberProfileId()
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);

			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("GetMemberProfileId", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parintMemberId = new SqlParameter("@intMemberId", SqlDbType.Int,4);
			parintMemberId.Value = intMemberId;
			parintMemberId.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parintMemberId);

			//DataSet Object
			DataSet myDataSet = new DataSet();
			//DataAdapter Objetc
			SqlDataAdapter myDataAdapter = new SqlDataAdapter();

			//Execute and return
			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				myDataAdapter.SelectCommand = myCommand;
				myDataAdapter.Fill(myDataSet, "ProfileId");
				return myDataSet;
			}
			catch(Exception ex)
			{	
                vcErrorMsg = ex.Message;
				myDataAdapter.Dispose();
				myDataSet.Dispose();
				return null;
			}
			finally
			{
				myCommand.Dispose();
			}
		}
		/// <summary>
		/// Has the same shape as GetMemberProfileId, including the ProfileId table name, but calls
		/// GetMemberProfileIdWithLastPayment.
		/// </summary>
		public DataSet GetMemberProfileIdWithLastPayment()
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);

			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("GetMemberProfileIdWithLastPayment", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parintMemberId = new SqlParameter("@intMemberId", SqlDbType.Int,4);
			parintMemberId.Value = intMemberId;
			parintMemberId.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parintMemberId);

			//DataSet Object
			DataSet myDataSet = new DataSet();
			//DataAdapter Objetc
			SqlDataAdapter myDataAdapter = new SqlDataAdapter();

			//Execute and return
			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				myDataAdapter.SelectCommand = myCommand;
				myDataAdapter.Fill(myDataSet, "ProfileId");
				return myDataSet;
			}
			catch(Exception ex)
			{	
                vcErrorMsg = ex.Message;
				myDataAdapter.Dispose();
				myDataSet.Dispose();
				return null;
			}
			finally
			{
				myCommand.Dispose();
			}
		}
		/// <summary>
		/// Fills table MembersList from GetGarageDetails for IntMemberId. The catch and the finally
		/// both close and dispose everything; repeating the calls has no effect.
		/// </summary>
		public DataSet GetGarageDetails()
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);

			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("GetGarageDetails", myConn);
			SqlParameter parintMemberId = new SqlParameter("@intMemberId", SqlDbType.Int, 4);
			parintMemberId.Value = intMemberId;
			parintMemberId.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parintMemberId);
			myCommand.CommandType = CommandType.StoredProcedure;


			//Dataset Object
			DataSet myDataSet = new DataSet();
			SqlDataAdapter myDataAdapter = new SqlDataAdapter();
			//Execute and return
			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				myDataAdapter.SelectCommand = myCommand;
				myDataAdapter.Fill(myDataSet, "MembersList");
				return myDataSet;
			}
			catch(Exception ex)
			{
                vcErrorMsg = ex.Message;
				if (myConn!= null)
				{
					myConn.Close();
					myConn.Dispose();
				}
                myCommand.Dispose();
				myDataAdapter.Dispose();
				myDataSet.Dispose();
				return null;
			}
			finally
			{
				if (myConn!= null)
				{
					myConn.Close();
					myConn.Dispose();
				}
				myCommand.Dispose();
				myDataAdapter.Dispose();
				myDataSet.Dispose();
			}
		}
		/// <summary>
		/// Fills table ClubId from GetClubIdFromRefCode. The parameter is VarChar(50), wider than
		/// the 20 characters used for usernames in the login and insert methods.
		/// </summary>
		public DataSet GetClubIdFromRefCode()
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);

			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("GetClubIdFromRefCode", myConn);
			SqlParameter parvcReferralCode = new SqlParameter("@vcReferralCode", SqlDbType.VarChar, 50);
			parvcReferralCode.Value = vcUsername;//Here Username means ReferralCode Comes
			parvcReferralCode.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parvcReferralCode);

			myCommand.CommandType = CommandType.StoredProcedure;


			//Dataset Object
			DataSet myDataSet = new DataSet();
			SqlDataAdapter myDataAdapter = new SqlDataAdapter();
			//Execute and return
			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				myDataAdapter.SelectCommand = myCommand;
				myDataAdapter.Fill(myDataSet, "ClubId");
				return myDataSet;
			}
			catch(Exception ex)
			{
                vcErrorMsg = ex.Message;
				if (myConn!= null)
				{
					myConn.Close();
					myConn.Dispose();
				}
				myCommand.Dispose();
				myDataAdapter.Dispose();
				myDataSet.Dispose();
				return null;
			}
			finally
			{
				if (myConn!= null)
				{
					myConn.Close();
					myConn.Dispose();
				}
				myCommand.Dispose();
				myDataAdapter.Dispose();
				myDataSet.Dispose();
			}
		}

		/// <summary>
		/// Fills table MemberID with the rows matching VcUsername. With the parameter limited to 20
		/// characters, a longer name is cut before the lookup.
		/// </summary>
		public DataSet GetMemberIdFromUserName()
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);

			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("GetMemberIdFromUserName", myConn);
			SqlParameter parvcUserName = new SqlParameter("@vcUserName", SqlDbType.VarChar, 20);
			parvcUserName.Value = vcUsername;
			parvcUserName.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parvcUserName);

			myCommand.CommandType = CommandType.StoredProcedure;


			//Dataset Object
			DataSet myDataSet = new DataSet();
			SqlDataAdapter myDataAdapter = new SqlDataAdapter();
			//Execute and return
			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				myDataAdapter.SelectCommand = myCommand;
				myDataAdapter.Fill(myDataSet, "MemberID");
				return myDataSet;
			}
			catch(Exception ex)
			{
                vcErrorMsg = ex.Message;
				if (myConn!= null)
				{
					myConn.Close();
					myConn.Dispose();
				}
				myCommand.Dispose();
				myDataAdapter.Dispose();
				myDataSet.Dispose();
				return null;
			}
			finally
			{
				if (myConn!= null)
				{
					myConn.Close();
					myConn.Dispose();
				}
				myCommand.Dispose();
				myDataAdapter.Dispose();
				myDataSet.Dispose();
			}
		}

		/// <summary>
		/// Year, make and model are sent only when non-null, while condition and both dates are
		/// always sent. An unset date therefore sends the call into the catch, which returns null
		/// and sets IntSuccess to 1.
		/// </summary>
		public DataSet GetInventoryEvalDetails()
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);
			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("MyInventoryEvalDetails", myConn);
			if(vcYear!=null)
			{
				SqlParameter parvcYear = new SqlParameter("@vcYear", SqlDbType.VarChar, 50);
				parvcYear.Value = vcYear;
				parvcYear.Direction = System.Data.ParameterDirection.Input;
				myCommand.Parameters.Add(parvcYear);
			}
			if(vcMake!=null)
			{
				SqlParameter parvcMake = new SqlParameter("@vcMake", SqlDbType.VarChar, 50);
				parvcMake.Value = vcMake;
				parvcMake.Direction = System.Data.ParameterDirection.Input;
				myCommand.Parameters.Add(parvcMake);
			}
			if(vcModel!=null)
			{
				SqlParameter parvcModel = new SqlParameter("@vcModel", SqlDbType.VarChar, 50);
				parvcModel.Value = vcModel;
				parvcModel.Direction = System.Data.ParameterDirection.Input;
				myCommand.Parameters.Add(parvcModel);
			}

			// This method's condition parameter is named @condition and filled from vcCondition,
			// unlike the HVT portfolio methods, which fill theirs from vcMessage.
			SqlParameter parvcCondition = new SqlParameter("@condition", SqlDbType.VarChar, 50);
			parvcCondition.Value = vcCondition;
			parvcCondition.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parvcCondition);

			SqlParameter parFromDate = new SqlParameter("@dtFrom", SqlDbType.DateTime);
			parFromDate.Value = dtFrom;
			parFromDate.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parFromDate);

			SqlParameter parToDate = new SqlParameter("@dtTo", SqlDbType.DateTime);
			parToDate.Value = dtTo;
			parToDate.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parToDate);

			myCommand.CommandType = CommandType.StoredProcedure;


			//Dataset Object
			DataSet myDataSet = new DataSet();
			SqlDataAdapter myDataAdapter = new SqlDataAdapter();
			//Execute and return
			try
			{
				myConn.Open();	
				myCommand.ExecuteNonQuery();
				myDataAdapter.SelectCommand = myCommand;
				myDataAdapter.Fill(myDataSet, "EvalList");
				this.intSuccess = 0;
				return myDataSet;
			}
			catch(Exception ex)
			{	
                vcErrorMsg = ex.Message;
				if (myConn!= null)
				{
					myConn.Close();
					myConn.Dispose();
				}
                myCommand.Dispose();
				myDataAdapter.Dispose();
				myDataSet.Dispose();
				this.intSuccess = 1;
				return null;
			}
			finally
			{
				if (myConn!= null)
				{
					myConn.Close();
					myConn.Dispose();
				}
				myCommand.Dispose();
				myDataAdapter.Dispose();
				myDataSet.Dispose();
			}
		}

		public DataSet GetValuationPortfolio()
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);

			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("GetValuationPortfolio", myConn);

			SqlParameter parintMemberId = new SqlParameter("@intMemberId", SqlDbType.VarChar, 50);
			// The member id is sent as text: 42 goes over as the VarChar "42", so the procedure
			// receives a string rather than a number.
			parintMemberId.Value = this.intMemberId.ToString();
			parintMemberId.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parintMemberId);

			SqlParameter parvcCondition = new SqlParameter("@condition", SqlDbType.VarChar, 50);
			parvcCondition.Value = vcCondition;
			parvcCondition.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parvcCondition);

			// Model is the only optional filter here. A null VcModel leaves @vcModel out, while
			// condition and the dates are always sent.
			if(vcModel!=null)
			{
				SqlParameter parvcModel = new SqlParameter("@vcModel", SqlDbType.VarChar, 50);
				parvcModel.Value = vcModel;
				parvcModel.Direction = System.Data.ParameterDirection.Input;
				myCommand.Parameters.Add(parvcModel);
			}
			SqlParameter parFromDate = new SqlParameter("@dtFrom", SqlDbType.DateTime);
			parFromDate.Value = dtFrom;
			parFromDate.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parFromDate);

			SqlParameter parToDate = new SqlParameter("@dtTo", SqlDbType.DateTime);
			parToDate.Value = dtTo;
			parToDate.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parToDate);

			myCommand.CommandType = CommandType.StoredProcedure;


			//Dataset Object
			DataSet myDataSet = new DataSet();
			SqlDataAdapter myDataAdapter = new SqlDataAdapter();
			//Execute and return
			try
			{
				myConn.Open();	
				myCommand.ExecuteNonQuery();
				myDataAdapter.SelectCommand = myCommand;
				myDataAdapter.Fill(myDataSet, "GetValuationPortfolio");
				this.intSuccess = 0;
				return myDataSet;
			}
			catch(Exception ex)
			{	
                vcErrorMsg = ex.Message;
				if (myConn!= null)
				{
					myConn.Close();
					myConn.Dispose();
				}
                myCommand.Dispose();
				myDataAdapter.Dispose();
				myDataSet.Dispose();
				this.intSuccess = 1;
				return null;
			}
			finally
			{
				if (myConn!= null)
				{
					myConn.Close();
					myConn.Dispose();
				}
				myCommand.Dispose();
				myDataAdapter.Dispose();
				myDataSet.Dispose();
			}


		}

		/// <summary>
		/// Reader over GetVPHVTMonths with the member id as text, an optional model and the same
		/// paired-date rule as GetHVTMonths.
		/// </summary>
		public SqlDataReader GetVPHVTMonths()
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);
			
			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("GetVPHVTMonths", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;
						
			SqlParameter parintMemberId = new SqlParameter("@intMemberId", SqlDbType.VarChar, 50);
			parintMemberId.Value = this.intMemberId.ToString();
			parintMemberId.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parintMemberId);

			if(vcModel!=null)
			{
				SqlParameter parvcModel = new SqlParameter("@vcModel", SqlDbType.VarChar, 50);
				parvcModel.Value = vcModel;
				parvcModel.Direction = System.Data.ParameterDirection.Input;
				myCommand.Parameters.Add(parvcModel);
			}
			if(dtFrom.Date.Year!=1)
			{
				if(dtTo.Date.Year!=1 )
				{
					SqlParameter parFromDate = new SqlParameter("@dtFrom", SqlDbType.DateTime);
					parFromDate.Value = dtFrom;
					parFromDate.Direction = System.Data.ParameterDirection.Input;
					myCommand.Parameters.Add(parFromDate);

					SqlParameter parToDate = new SqlParameter("@dtTo", SqlDbType.DateTime);
					parToDate.Value = dtTo;
					parToDate.Direction = System.Data.ParameterDirection.Input;
					myCommand.Parameters.Add(parToDate);
				}
			}
			//Execute and return
			try
			{
				myCommand.Connection.Open();
				SqlDataReader myReader = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
				return myReader;
			}
			catch(Exception ex)
			{
                VcErrorMsg = ex.Message;
				return null;
			}
			finally
			{
				myCommand.Dispose();
			}
		}

		/// <summary>
		/// Always sends year, make and model. If any of them is null, that parameter counts as not
		/// supplied, so the procedure must declare a default for it or the call returns null.
		/// </summary>
		public SqlDataReader GetMonthsForHVT()
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);
			
			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("GetMonthsForHVT", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;
						
			SqlParameter parvcYear = new SqlParameter("@vcYear", SqlDbType.VarChar, 50);
			parvcYear.Value = vcYear;
			parvcYear.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parvcYear);

			SqlParameter parvcMake = new SqlParameter("@vcMake", SqlDbType.VarChar, 50);
			parvcMake.Value = vcMake;
			parvcMake.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parvcMake);

			SqlParameter parvcModel = new SqlParameter("@vcModel", SqlDbType.VarChar, 50);
			parvcModel.Value = vcModel;
			parvcModel.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parvcModel);

			//Execute and return
			try
			{
				myCommand.Connection.Open();
				SqlDataReader myReader = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
				return myReader;
			}
			catch(Exception ex)
			{
                VcErrorMsg = ex.Message;
				return null;
			}
			finally
			{
				myCommand.Dispose();
			}
		}
		/// <summary>
		/// Fills table AllCouponCode with no parameters. Here finally closes myConn, so no dbclose
		/// call is needed.
		/// </summary>
		public DataSet GetAllCouponCode()
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);

			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("GetAllCouponCode", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;

			//DataSet Object
			DataSet myDataSet = new DataSet();

			//DataAdapter Objetc
			SqlDataAdapter myDataAdapter = new SqlDataAdapter();

			//Execute and return
			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				myDataAdapter.SelectCommand = myCommand;
				myDataAdapter.Fill(myDataSet, "AllCouponCode");

				return myDataSet;
			}
			catch(Exception ex)
			{
				myDataAdapter.Dispose();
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
		public int GetCouponDeatails()
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);

			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("GetCouponDetails", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;

			//Parameters
			
			SqlParameter parIntSuccess = new SqlParameter("@intSuccess", SqlDbType.Int, 4);
			parIntSuccess.Direction = System.Data.ParameterDirection.Output;
			myCommand.Parameters.Add(parIntSuccess);

			SqlParameter parSMValue = new SqlParameter("@smValue", SqlDbType.SmallMoney, 4);
			parSMValue.Direction = System.Data.ParameterDirection.Output;
			myCommand.Parameters.Add(parSMValue);

			SqlParameter parvcCouponCode = new SqlParameter("@vcCouponCode", SqlDbType.VarChar, 50);
			parvcCouponCode.Value = this.vcCouponCode;
			parvcCouponCode.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parvcCouponCode);

			//Execute and return
			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				//Returns an Integer
				if (parIntSuccess.Value != System.DBNull.Value)
					this.intSuccess = (int)parIntSuccess.Value;

				// A SmallMoney output arrives boxed as a decimal, so the cast matches exactly. If
				// the output is DBNull, SMValue keeps its previous value.
				if (parSMValue.Value != System.DBNull.Value)
					this.smValue = (decimal)parSMValue.Value;
					

				return 0;
			}
			catch(Exception ex)
			{
                VcErrorMsg = ex.Message;
				return 1;	//Some error occured
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
		}
		/// <summary>
		/// Fills table AllCoupons. The connection is left open for dbclose.
		/// </summary>
		public DataSet GetAllCoupons()
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);

			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("GetAllCoupons", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;

			//DataSet Object
			DataSet myDataSet = new DataSet();

			//DataAdapter Objetc
			SqlDataAdapter myDataAdapter = new SqlDataAdapter();

			//Execute and return
			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				myDataAdapter.SelectCommand = myCommand;
				myDataAdapter.Fill(myDataSet, "AllCoupons");

				return myDataSet;
			}
			catch(Exception ex)
			{
				myDataAdapter.Dispose();
				myDataSet.Dispose();
                vcErrorMsg = ex.Message;
				return null;
			}
			finally
			{
				myCommand.Dispose();
			}
		}
		/// <summary>
		/// Adds a coupon from VcCouponCode, SMValue and DtExpDate. An unset DtExpDate is year 1,
		/// which sends the call into the catch with 1.
		/// </summary>
		public int CouponCodeInsert()
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);

			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("CouponCodeInsert", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;

			//Parameters
			SqlParameter parCouponId = new SqlParameter("@intCouponId", SqlDbType.Int, 4);
			parCouponId.Direction = System.Data.ParameterDirection.Output;
			myCommand.Parameters.Add(parCouponId);

			SqlParameter parvcCouponCode = new SqlParameter("@vcCouponCode", SqlDbType.VarChar, 50);
			parvcCouponCode.Value = this.vcCouponCode;
			parvcCouponCode.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parvcCouponCode);

			SqlParameter parsmValue = new SqlParameter("@smValue", SqlDbType.SmallMoney, 4);
			parsmValue.Value = this.smValue;
			parsmValue.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parsmValue);

			SqlParameter parExpDate = new SqlParameter("@dtExpDate", SqlDbType.DateTime);
			parExpDate.Value = this.dtExpDate;
			parExpDate.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parExpDate);

			//Execute and return
			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				return 0;
			}
			catch(Exception ex)
			{
                vcErrorMsg = ex.Message;
				return 1;	//Some error occured
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
		}
		/// <summary>
		/// Sends VcCouponCode together with IntStatus to CouponDelete. Returns 0 or 1 depending
		/// only on whether an exception occurred.
		/// </summary>
		public int CouponDelete()
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);

			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("CouponDelete", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;

			//Parameters
			SqlParameter parvcCouponCode = new SqlParameter("@vcCouponCode", SqlDbType.VarChar, 50);
			parvcCouponCode.Value = this.vcCouponCode;
			parvcCouponCode.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parvcCouponCode);

			SqlParameter parintStatus = new SqlParameter("@intStatus", SqlDbType.Int, 4);
			parintStatus.Value = this.intStatus;
			parintStatus.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parintStatus);

			//Execute and return
			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				return 0;
			}
			catch(Exception ex)
			{
                vcErrorMsg = ex.Message;
				return 1;	//Some error occured
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
		}
		/// <summary>
		/// Identifies the pair by IntMyid and IntFriendid, not by IntMemberId.
		/// </summary>
		public int FriendDelete()
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);

			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("FriendDelete", myConn);
			myCommand.CommandType = CommandType.StoredProcedure;

			//Parameters
			SqlParameter parintMyId = new SqlParameter("@intMyid", SqlDbType.Int, 4);
			parintMyId.Value = this.intMyid;
			parintMyId.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parintMyId);

			SqlParameter parintFriendId = new SqlParameter("@intFriendid", SqlDbType.Int, 4);
			parintFriendId.Value = this.intFriendid;
			parintFriendId.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parintFriendId);

			//Execute and return
			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				return 0;
			}
			catch(Exception ex)
			{
                vcErrorMsg = ex.Message;
				return 1;	//Some error occured
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
		}
		public DataSet GetMembersFriendsList()
		{
			//Connection String
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ClassicautoDB"]);

			//Stored Procedure
			SqlCommand myCommand = new SqlCommand("GetMembersFriendsList", myConn);
			// This parameter carries intMemberId under the @intMyid name, so set IntMemberId, not
			// IntMyid, before calling.
			SqlParameter parintMemberId = new SqlParameter("@intMyid", SqlDbType.Int, 4);
			parintMemberId.Value = intMemberId;
			parintMemberId.Direction = System.Data.ParameterDirection.Input;
			myCommand.Parameters.Add(parintMemberId);
			myCommand.CommandType = CommandType.StoredProcedure;


			//Dataset Object
			DataSet myDataSet = new DataSet();
			SqlDataAdapter myDataAdapter = new SqlDataAdapter();
			//Execute and return
			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				myDataAdapter.SelectCommand = myCommand;
				myDataAdapter.Fill(myDataSet, "FriendsList");
				return myDataSet;
			}
			catch(Exception ex)
			{
                vcErrorMsg = ex.Message;
				if (myConn!= null)
				{
					myConn.Close();
					myConn.Dispose();
				}
                myCommand.Dispose();
				myDataAdapter.Dispose();
				myDataSet.Dispose();
				return null;
			}
			finally
			{
				if (myConn!= null)
				{
					myConn.Close();
					myConn.Dispose();
				}
                myCommand.Dispose();
				myDataAdapter.Dispose();
				myDataSet.Dispose();
			}
		}
        #endregion

        #region Properties

        /// <summary>
        /// The properties are plain wrappers over the fields: none validates or converts, so a
        /// value set here goes unchanged into the next method's parameters.
        /// </summary>
        public int IntMemberId
		{
			get { return intMemberId; }
			set { intMemberId = value; }
		}
		public int IntCountry
		{
			get { return intCountry; }
			set { intCountry = value; }
		}
		public int IntPlantype
		{
			get { return intPlantype; }
			set { intPlantype = value; }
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
		public int IntMemberIdUpdate
		{
			get { return intMemberIdUpdate; }
			set { intMemberIdUpdate = value; }
		}
		public int IntMessageId
		{
			get { return intMessageId; }
			set { intMessageId = value; }
		}
		public int IntFromId
		{
			get { return intFromId; }
			set { intFromId = value; }
		}
		public int IntToId
		{
			get { return intToId; }
			set { intToId = value; }
		}
		public int IntMyid
		{
			get { return intMyid; }
			set { intMyid = value; }
		}

		public int IntFriendid
		{
			get { return intFriendid; }
			set { intFriendid = value; }
		}
		public decimal MAmount
		{
			get { return mAmount; }
			set { mAmount = value; }
		}
		public decimal SMValue
		{
			get { return smValue; }
			set { smValue = value; }
		}
		public string VcUsername
		{
			get { return vcUsername; }
			set { vcUsername = value; }
		}
		public string VcPassword
		{
			get { return vcPassword; }
			set { vcPassword = value; }
		}
		public string VcFirstName
		{
			get { return vcFirstName; }
			set { vcFirstName = value; }
		}
		public string VcLastName
		{
			get { return vcLastName; }
			set { vcLastName = value; }
		}
		public string VcEmail
		{
			get { return vcEmail; }
			set { vcEmail = value; }
		}
		public string VcAddress
		{
			get { return vcAddress; }
			set { vcAddress = value; }
		}
		public string VcStreet1
		{
			get { return vcStreet1; }
			set { vcStreet1 = value; }
		}
		public string VcStreet2
		{
			get { return vcStreet2; }
			set { vcStreet2 = value; }
		}
		public string VcCity
		{
			get { return vcCity; }
			set { vcCity = value; }
		}
		public string VcState
		{
			get { return vcState; }
			set { vcState = value; }
		}
		public string VcZip
		{
			get { return vcZip; }
			set { vcZip = value; }
		}
		public string CUserType
		{
			get { return cUserType; }
			set { cUserType = value; }
		}
		public string VcTransactionNo
		{
			get { return vcTransactionNo; }
			set { vcTransactionNo = value; }
		}
		public string VcSuccess
		{
			get { return vcSuccess; }
			set { vcSuccess = value; }
		}
		public string VcOptionalTranNo
		{
			get { return vcOptionalTranNo; }
			set { vcOptionalTranNo = value; }
		}
		public string VcProfileId
		{
			get { return vcProfileId; }
			set { vcProfileId = value; }
		}
		public string VcMessage
		{
			get { return vcMessage; }
			set { vcMessage = value; }
		}
		public string VcErrorMsg
		{
			get { return vcErrorMsg; }
			set { vcErrorMsg = value; }
		}
		public string VcSubject
		{
			get { return vcSubject; }
			set { vcSubject = value; }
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
		public string VcMonthYear1
		{
			get { return vcMonthYear1; }
			set { vcMonthYear1 = value; }
		}
		public string VcMonthYear2
		{
			get { return vcMonthYear2; }
			set { vcMonthYear2 = value; }
		}
		public System.DateTime DtExpiresOn
		{
			get { return dtExpiresOn; }
			set { dtExpiresOn = value; }
		}
		public System.DateTime DtExpDate
		{
			get { return dtExpDate; }
			set { dtExpDate = value; }
		}
		public string VcIP
		{
			get { return vcIP; }
			set { vcIP = value; }
		}
		public string VcSession
		{
			get { return vcSession; }
			set { vcSession = value; }
		}
		public System.DateTime DtSubscribedOn
		{
			get { return dtSubscribedOn; }
			set { dtSubscribedOn = value; }
		}
		public System.DateTime DtLastPayment
		{
			get { return dtLastPayment; }
			set { dtLastPayment = value; }
		}
		public System.DateTime DtDate
		{
			get { return dtDate; }
			set { dtDate = value; }
		}
		public string VcCondition
		{
			get { return vcCondition; }
			set { vcCondition = value; }
		}
		public System.DateTime DtFrom
		{
			get { return dtFrom; }
			set { dtFrom = value; }
		}
		public System.DateTime DtTo
		{
			get { return dtTo; }
			set { dtTo = value; }
		}
		public string VcOrderby
		{
			get { return vcorderby; }
			set { vcorderby = value; }
		}
		public string StrQuery
		{
			get { return strQuery; }
			set { strQuery = value; }
		}
		public string VcYear
		{
			get { return vcYear; }
			set { vcYear = value; }
		}
		public string VcCouponCode
		{
			get { return vcCouponCode; }
			set { vcCouponCode = value; }
		}
		public int IntCouponId
		{
			get { return intCouponId; }
			set { intCouponId = value; }
		}
		public string VcCountFor
		{
			get { return vcCountFor;}
			set { vcCountFor = value; }
		}
		public int IntHvtSubsId
		{
			get { return intHvtSubsId;}
			set { intHvtSubsId = value; }
		}		
		#endregion
	}
}
