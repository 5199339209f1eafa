/*
 * Wraps stored procedures for a member's business listing. A caller fills the public properties
 * and then calls one method, which copies the matching fields into parameters of a new command on
 * a new connection built from the ClassicautoDB app setting. Each call replaces myConn, so the
 * instance holds only the latest connection. The write methods return 0 on success and 1 when any
 * exception is caught, leaving its text in VcErrorMsg; three of them also copy the @intSuccess
 * output into IntSuccess. The reader method leaves its connection open for the caller, who must
 * close the reader or call dbclose.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using System.Configuration;

namespace Classic
{
	/// <summary>
	/// An instance keeps its field values between calls, so a second call on the same instance
	/// sends whatever the properties still hold from the first.
	/// </summary>
	public class clsMemberBusiness
	{
		private bool bCater;
		private bool bFeatured;
		private DateTime dtDate;
		private int intBusinessId;
		private int intCountry;
		private int intMBuisnessid;
		private int intMemberId;
		private int intStatus;
		private int intSuccess;
		/// <summary>
		/// Replaced by every database method. The write methods close it in their finally block,
		/// but after MemberBuisnessSelectByIntMemberId it stays open until the reader or dbclose
		/// closes it.
		/// </summary>
		private SqlConnection myConn;
		private string vcAboutUs;
		private string vcBEmail;
		private string vcCity;
		private string vcCompanyName;
		/// <summary>
		/// Set from the caught exception when a method fails and not cleared on success, so it may
		/// still hold a message from an earlier failed call; check the return value first.
		/// </summary>
		private string vcErrorMsg;
		private string vcFax;
		private string vcImage;
		private string vcMiniSiteName;
		private string vcPhone;
		private string vcSAddress;
		private string vcSAddress2;
		private string vcState;
		private string vcURL;
		private string vcZip;

		public clsMemberBusiness()
		{
		}
		/// <summary>
		/// Closes and disposes whichever connection the latest call created. It is needed after the
		/// reader method even when that method returned null, because a failure after Open can
		/// leave the connection open. It does nothing when myConn is null, and after a write method
		/// it only repeats the Close that method's finally block already did.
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
		/// Sets the featured flag for the member in IntMemberId to BFeatured. It returns 0 when the
		/// procedure ran without an exception and 1 otherwise; a 0 says nothing about how many rows
		/// changed.
		/// </summary>
		public int MemberBuisnessFeatured()
		{
			myConn=new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);
			SqlCommand myCommand=new SqlCommand("MemberBuisnessFeatured",myConn);
			myCommand.CommandType=CommandType.StoredProcedure;
			SqlParameter parameterIntMemberId=new SqlParameter("@intMemberId",SqlDbType.Int,4);
			parameterIntMemberId.Value=intMemberId;
			parameterIntMemberId.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(parameterIntMemberId);
			SqlParameter parameterbFeatured=new SqlParameter("@bFeatured",SqlDbType.Bit,1);
			parameterbFeatured.Value=bFeatured;
			parameterbFeatured.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(parameterbFeatured);
			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				return 0;
			}
			catch(Exception ex)
			{
				vcErrorMsg=ex.Message;
				return 1;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
		}
		public int MemberBuisnessInsertWithFeatured()
		{
			myConn=new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);
			SqlCommand myCommand=new SqlCommand("MemberBuisnessInsertWithFeatured",myConn);
			myCommand.CommandType=CommandType.StoredProcedure;
			// Output parameters need no Value: the procedure fills them, and they can be read only
			// after ExecuteNonQuery returns.
			SqlParameter parameterIntMBuisnessid=new SqlParameter("@intMBuisnessid",SqlDbType.Int,4);
			parameterIntMBuisnessid.Direction=ParameterDirection.Output;
			myCommand.Parameters.Add(parameterIntMBuisnessid);
			SqlParameter parameterIntSuccess=new SqlParameter("@intSuccess",SqlDbType.Int,4);
			parameterIntSuccess.Direction=ParameterDirection.Output;
			myCommand.Parameters.Add(parameterIntSuccess);
			SqlParameter parameterbCater=new SqlParameter("@bCater",SqlDbType.Bit,1);
			parameterbCater.Value=bCater;
			parameterbCater.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(parameterbCater);
			SqlParameter parameterIntMemberId=new SqlParameter("@intMemberId",SqlDbType.Int,4);
			parameterIntMemberId.Value=IntMemberId;
			parameterIntMemberId.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(parameterIntMemberId);
			// For variable-length types, SqlClient sends at most Size characters, so a
			// 60-character company name reaches the procedure as its first 50.
			SqlParameter parameterVcCompanyName=new SqlParameter("@vcCompanyName",SqlDbType.VarChar,50);
			// A property that was never set is null. SqlClient treats a parameter whose Value is
			// null as not supplied, so unless the procedure gives that parameter a default, the
			// call throws and the method returns 1.
			parameterVcCompanyName.Value=vcCompanyName;
			parameterVcCompanyName.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(parameterVcCompanyName);
			SqlParameter parameterIntBusinessId=new SqlParameter("@intBusinessId",SqlDbType.Int,4);
			parameterIntBusinessId.Value=intBusinessId;
			parameterIntBusinessId.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(parameterIntBusinessId);
			SqlParameter parameterVcPhone=new SqlParameter("@vcPhone",SqlDbType.VarChar,20);
			parameterVcPhone.Value=vcPhone;
			parameterVcPhone.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(parameterVcPhone);
			SqlParameter parameterVcFax=new SqlParameter("@vcFax",SqlDbType.VarChar,50);
			parameterVcFax.Value=vcFax;
			parameterVcFax.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(parameterVcFax);
			SqlParameter parameterVcURL=new SqlParameter("@vcURL",SqlDbType.VarChar,100);
			parameterVcURL.Value=vcURL;
			parameterVcURL.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(parameterVcURL);
			SqlParameter parameterVcBEmail=new SqlParameter("@vcBEmail",SqlDbType.VarChar,50);
			parameterVcBEmail.Value=vcBEmail;
			parameterVcBEmail.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(parameterVcBEmail);
			SqlParameter parameterVcSAddress=new SqlParameter("@vcSAddress",SqlDbType.VarChar,50);
			parameterVcSAddress.Value=vcSAddress;
			parameterVcSAddress.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(parameterVcSAddress);
			SqlParameter parameterVcSAddress2=new SqlParameter("@vcSAddress2",SqlDbType.VarChar,50);
			parameterVcSAddress2.Value=vcSAddress2;
			parameterVcSAddress2.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(parameterVcSAddress2);
			SqlParameter parameterVcCity=new SqlParameter("@vcCity",SqlDbType.VarChar,50);
			parameterVcCity.Value=vcCity;
			parameterVcCity.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(parameterVcCity);
			SqlParameter parameterVcState=new SqlParameter("@vcState",SqlDbType.VarChar,50);
			parameterVcState.Value=vcState;
			parameterVcState.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(parameterVcState);
			SqlParameter parameterVcZip=new SqlParameter("@vcZip",SqlDbType.VarChar,20);
			parameterVcZip.Value=vcZip;
			parameterVcZip.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(parameterVcZip);
			SqlParameter parameterIntCountry=new SqlParameter("@intCountry",SqlDbType.Int,4);
			parameterIntCountry.Value=intCountry;
			parameterIntCountry.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(parameterIntCountry);
			// No size is given for Text, so the whole about-us string is sent whatever its length.
			SqlParameter parameterVcAboutUs=new SqlParameter("@vcAboutUs",SqlDbType.Text);
			parameterVcAboutUs.Value=vcAboutUs;
			parameterVcAboutUs.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(parameterVcAboutUs);
			SqlParameter parameterVcImage=new SqlParameter("@vcImage",SqlDbType.VarChar,50);
			parameterVcImage.Value=vcImage;
			parameterVcImage.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(parameterVcImage);
			SqlParameter parameterVcMiniSiteName=new SqlParameter("@vcMiniSiteName",SqlDbType.VarChar,50);
			parameterVcMiniSiteName.Value=vcMiniSiteName;
			parameterVcMiniSiteName.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(parameterVcMiniSiteName);
			SqlParameter parameterbFeatured=new SqlParameter("@bFeatured",SqlDbType.Bit,1);
			parameterbFeatured.Value=bFeatured;
			parameterbFeatured.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(parameterbFeatured);
			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				// A @intSuccess the procedure leaves unset comes back as DBNull, and casting that
				// to int would throw, so the field changes only for a real value. For example, if
				// the procedure sets it to 1, IntSuccess becomes 1 while the method still returns
				// 0, since the method's result reports only exceptions.
				if(parameterIntSuccess.Value!=System.DBNull.Value)
					intSuccess=(int)parameterIntSuccess.Value;
				return 0;
			}
			catch(Exception ex)
			{
				vcErrorMsg=ex.Message;
				return 1;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
		}
		/// <summary>
		/// Runs the select for IntMemberId and returns an open SqlDataReader. Because of
		/// CloseConnection, closing the reader also closes the connection; otherwise dbclose must
		/// do it. Returns null when Open or the query throws, with the message in VcErrorMsg.
		/// </summary>
		public SqlDataReader MemberBuisnessSelectByIntMemberId()
		{
			myConn=new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);
			SqlCommand myCommand=new SqlCommand("MemberBuisnessSelectByIntMemberId",myConn);
			myCommand.CommandType=CommandType.StoredProcedure;
			SqlParameter parameterIntMemberId=new SqlParameter("@intMemberId",SqlDbType.Int,4);
			parameterIntMemberId.Value=intMemberId;
			parameterIntMemberId.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(parameterIntMemberId);
			try
			{
				myCommand.Connection.Open();
				return myCommand.ExecuteReader(CommandBehavior.CloseConnection);
			}
			catch(Exception ex)
			{
				VcErrorMsg=ex.Message;
				return null;
			}
			finally
			{
				// Disposing the command here does not close the returned reader or its connection,
				// so the reader stays usable after the method returns.
				myCommand.Dispose();
			}
		}
		/// <summary>
		/// Sends only the member id and the BCater flag; no other property reaches this procedure.
		/// </summary>
		public int MemberBuisnessUpadteByIntMemberId()
		{
			myConn=new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);
			SqlCommand myCommand=new SqlCommand("MemberBuisnessUpadteByIntMemberId",myConn);
			myCommand.CommandType=CommandType.StoredProcedure;
			SqlParameter parameterIntMemberId=new SqlParameter("@intMemberId",SqlDbType.Int,4);
			parameterIntMemberId.Value=intMemberId;
			parameterIntMemberId.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(parameterIntMemberId);
			SqlParameter parameterbCater=new SqlParameter("@bCater",SqlDbType.Bit,1);
			parameterbCater.Value=bCater;
			parameterbCater.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(parameterbCater);
			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				return 0;
			}
			catch(Exception ex)
			{
				VcErrorMsg=ex.Message;
				return 1;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
		}
		/// <summary>
		/// Adds a business for IntMemberId from all the contact, address and profile properties.
		/// The return value says only whether an exception occurred; the procedure's own outcome
		/// arrives in IntSuccess, which the caller must read separately.
		/// </summary>
		public int MemberBusinessInsert()
		{


			myConn=new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);

			SqlCommand myCommand=new SqlCommand("MemberBuisnessInsert",myConn);
			myCommand.CommandType=CommandType.StoredProcedure;
			SqlParameter parameterIntMBuisnessid=new SqlParameter("@intMBuisnessid",SqlDbType.Int,4);
			parameterIntMBuisnessid.Direction=ParameterDirection.Output;
			myCommand.Parameters.Add(parameterIntMBuisnessid);
			SqlParameter parameterIntSuccess=new SqlParameter("@intSuccess",SqlDbType.Int,4);
			parameterIntSuccess.Direction=ParameterDirection.Output;
			myCommand.Parameters.Add(parameterIntSuccess);
			SqlParameter parameterbCater=new SqlParameter("@bCater",SqlDbType.Bit,1);
			parameterbCater.Value=bCater;
			parameterbCater.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(parameterbCater);
			SqlParameter parameterIntMemberId=new SqlParameter("@intMemberId",SqlDbType.Int,4);
			parameterIntMemberId.Value=IntMemberId;
			parameterIntMemberId.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(parameterIntMemberId);
			SqlParameter parameterVcCompanyName=new SqlParameter("@vcCompanyName",SqlDbType.VarChar,50);
			parameterVcCompanyName.Value=vcCompanyName;
			parameterVcCompanyName.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(parameterVcCompanyName);
			SqlParameter parameterIntBusinessId=new SqlParameter("@intBusinessId",SqlDbType.Int,4);
			parameterIntBusinessId.Value=intBusinessId;
			parameterIntBusinessId.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(parameterIntBusinessId);
			SqlParameter parameterVcPhone=new SqlParameter("@vcPhone",SqlDbType.VarChar,20);
			parameterVcPhone.Value=vcPhone;
			parameterVcPhone.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(parameterVcPhone);
			SqlParameter parameterVcFax=new SqlParameter("@vcFax",SqlDbType.VarChar,50);
			parameterVcFax.Value=vcFax;
			parameterVcFax.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(parameterVcFax);
			SqlParameter parameterVcURL=new SqlParameter("@vcURL",SqlDbType.VarChar,100);
			parameterVcURL.Value=vcURL;
			parameterVcURL.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(parameterVcURL);
			SqlParameter parameterVcBEmail=new SqlParameter("@vcBEmail",SqlDbType.VarChar,50);
			parameterVcBEmail.Value=vcBEmail;
			parameterVcBEmail.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(parameterVcBEmail);
			SqlParameter parameterVcSAddress=new SqlParameter("@vcSAddress",SqlDbType.VarChar,50);
			parameterVcSAddress.Value=vcSAddress;
			parameterVcSAddress.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(parameterVcSAddress);
			SqlParameter parameterVcSAddress2=new SqlParameter("@vcSAddress2",SqlDbType.VarChar,50);
			parameterVcSAddress2.Value=vcSAddress2;
			parameterVcSAddress2.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(parameterVcSAddress2);
			SqlParameter parameterVcCity=new SqlParameter("@vcCity",SqlDbType.VarChar,50);
			parameterVcCity.Value=vcCity;
			parameterVcCity.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(parameterVcCity);
			SqlParameter parameterVcState=new SqlParameter("@vcState",SqlDbType.VarChar,50);
			parameterVcState.Value=vcState;
			parameterVcState.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(parameterVcState);
			SqlParameter parameterVcZip=new SqlParameter("@vcZip",SqlDbType.VarChar,20);
			parameterVcZip.Value=vcZip;
			parameterVcZip.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(parameterVcZip);
			SqlParameter parameterIntCountry=new SqlParameter("@intCountry",SqlDbType.Int,4);
			parameterIntCountry.Value=intCountry;
			parameterIntCountry.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(parameterIntCountry);
			SqlParameter parameterVcAboutUs=new SqlParameter("@vcAboutUs",SqlDbType.Text);
			parameterVcAboutUs.Value=vcAboutUs;
			parameterVcAboutUs.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(parameterVcAboutUs);
			SqlParameter parameterVcImage=new SqlParameter("@vcImage",SqlDbType.VarChar,50);
			parameterVcImage.Value=vcImage;
			parameterVcImage.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(parameterVcImage);
			SqlParameter parameterVcMiniSiteName=new SqlParameter("@vcMiniSiteName",SqlDbType.VarChar,50);
			parameterVcMiniSiteName.Value=vcMiniSiteName;
			parameterVcMiniSiteName.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(parameterVcMiniSiteName);
			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				// The same DBNull guard as the featured insert applies: without a value from the
				// procedure, IntSuccess keeps whatever an earlier call left in it.
				if(parameterIntSuccess.Value!=System.DBNull.Value)
					intSuccess=(int)parameterIntSuccess.Value;
				return 0;
			}
			catch(Exception ex)
			{
				vcErrorMsg=ex.Message;
				return 1;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
		}
		/// <summary>
		/// Stores VcMiniSiteName for IntMemberId. This procedure takes the name as up to 100
		/// characters, while both insert methods send at most 50 of it.
		/// </summary>
		public int UpdateMiniWebSite()
		{
			myConn=new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);
			SqlCommand myCommand=new SqlCommand("UpdateMiniWebSite",myConn);
			myCommand.CommandType=CommandType.StoredProcedure;
			SqlParameter parameterIntSuccess=new SqlParameter("@intSuccess",SqlDbType.Int,4);
			parameterIntSuccess.Direction=ParameterDirection.Output;
			myCommand.Parameters.Add(parameterIntSuccess);
			SqlParameter parameterIntMemberId=new SqlParameter("@intMemberId",SqlDbType.Int,4);
			parameterIntMemberId.Value=IntMemberId;
			parameterIntMemberId.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(parameterIntMemberId);
			SqlParameter parameterVcMiniSiteName=new SqlParameter("@vcMiniSiteName",SqlDbType.VarChar,100);
			parameterVcMiniSiteName.Value=vcMiniSiteName;
			parameterVcMiniSiteName.Direction=ParameterDirection.Input;
			myCommand.Parameters.Add(parameterVcMiniSiteName);
			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				// Here IntSuccess is the only result the procedure reports beyond the exception
				// check, so read it right after the call.
				if(parameterIntSuccess.Value!=System.DBNull.Value)
					intSuccess=(int)parameterIntSuccess.Value;
				return 0;
			}
			catch(Exception ex)
			{
				vcErrorMsg=ex.Message;
				return 1;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
		}
		#region Properties

		public bool BCater
		{
			get {return bCater;}
			set {bCater = value;}
		}

		public bool BFeatured
		{
			get {return bFeatured;}
			set {bFeatured = value;}
		}

		public DateTime DtDate
		{
			get {return dtDate;}
			set {dtDate = value;}
		}

		public int IntBusinessId
		{
			get {return intBusinessId;}
			set {intBusinessId = value;}
		}

		public int IntCountry
		{
			get {return intCountry;}
			set {intCountry = value;}
		}

		public int IntMBuisnessid
		{
			get {return intMBuisnessid;}
			set {intMBuisnessid = value;}
		}

		public int IntMemberId
		{
			get {return intMemberId;}
			set {intMemberId = value;}
		}

		public int IntStatus
		{
			get {return intStatus;}
			set {intStatus = value;}
		}

		public int IntSuccess
		{
			get {return intSuccess;}
			set {intSuccess = value;}
		}

		public string VcAboutUs
		{
			get {return vcAboutUs;}
			set {vcAboutUs = value;}
		}

		public string VcBEmail
		{
			get {return vcBEmail;}
			set {vcBEmail = value;}
		}

		public string VcCity
		{
			get {return vcCity;}
			set {vcCity = value;}
		}

		public string VcCompanyName
		{
			get {return vcCompanyName;}
			set {vcCompanyName = value;}
		}

		public string VcErrorMsg
		{
			get {return vcErrorMsg;}
			set {vcErrorMsg = value;}
		}

		public string VcFax
		{
			get {return vcFax;}
			set {vcFax = value;}
		}

		public string VcImage
		{
			get {return vcImage;}
			set {vcImage = value;}
		}

        public string VcMiniSiteName
        {
            get { return vcMiniSiteName; }
            set { vcMiniSiteName = value; }
        }

		public string VcPhone
		{
			get {return vcPhone;}
			set {vcPhone = value;}
		}

		public string VcSAddress
		{
			get {return vcSAddress;}
			set {vcSAddress = value;}
		}

		public string VcSAddress2
		{
			get {return vcSAddress2;}
			set {vcSAddress2 = value;}
		}

		public string VcState
		{
			get {return vcState;}
			set {vcState = value;}
		}

		public string VcURL
		{
			get {return vcURL;}
			set {vcURL = value;}
		}

		public string VcZip
		{
			get {return vcZip;}
			set {vcZip = value;}
		}
		#endregion
	}
}
