/*
 * Wraps a set of SQL Server stored procedures for ads, vehicles, photos, saved searches,
 * referrals, coupons and plan payments behind one stateful object. A caller sets the public
 * properties a procedure needs, calls the matching method, then reads the result. Int-returning
 * methods give 0 when no exception occurred and 1 when one did. Query methods return a DataSet,
 * DataTable or open SqlDataReader, or null on failure, and every failure leaves the exception
 * message in VcErrorMsg. Every data method builds a fresh SqlConnection from the EvtafenDB app
 * setting into the shared myConn field, binds parameters from fields and, for inserts, copies
 * output values back into fields such as IntAdTitle.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Classic
{
	/// <summary>
	/// Holds every input and output of the procedures as one flat set of fields. Each method reads
	/// only the fields it binds, so fields it does not use can still hold values from earlier calls
	/// on the same instance.
	/// </summary>
	public class clsAdTitle 
	{

		private int intAdType;

		public int IntAdType
		{
			get{return intAdType;}
			set{intAdType=value;}
		}

		
	
		private int intAdTitle;

		public int IntAdTitle
		{
			get{return intAdTitle;}
			set{intAdTitle=value;}
		}

		private int intAd;

		public int IntAd
		{
			get{return intAd;}
			set{intAd=value;}
		}

		private int intMake;

		public int IntMake
		{
			get{return intMake;}
			set{intMake=value;}
		}

		private int intModel;

		public int IntModel
		{
			get{return intModel;}
			set{intModel=value;}
		}

		private int intMemberId;

		public int IntMemberId
		{
			get{return intMemberId;}
			set{intMemberId=value;}
		}


		private int intCategoryID;

		public int IntCategoryID
		{
			get{return intCategoryID;}
			set{intCategoryID=value;}
		}

		private int intSuccess;

		public int IntSuccess
		{
			get{return intSuccess;}
			set{intSuccess=value;}
		}

		private int intStatus;

		public int IntStatus
		{
			get{return intStatus;}
			set{intStatus=value;}
		}

		private int intCount;

		public int IntCount
		{
			get{return intCount;}
			set{intCount=value;}
		}

	
		/// <summary>
		/// Photo row id used by AdPhotoUpdate, VehiclePhotoDefault and VehiclePhotoDelete. The
		/// photo insert methods key on IntAdTitle or IntVehicle instead.
		/// </summary>
		private int intAdPhotoId;

		public int IntAdPhotoId
		{
			get{return intAdPhotoId;}
			set{intAdPhotoId=value;}
		}

		private int intCommunity;

		public int IntCommunity
		{
			get{return intCommunity;}
			set{intCommunity=value;}
		}

		private int intHVT;

		public int IntHVT
		{
			get{return intHVT;}
			set{intHVT=value;}
		}

		/// <summary>
		/// Sent as a SQL bit by the ad and vehicle insert methods and by AdTitleUpdateByAdId;
		/// VehicleUpdate does not send it.
		/// </summary>
		private bool bInventory;

		public bool BInventory
		{
			get{return bInventory;}
			set{bInventory=value;}
		}

		private bool bAuction;

		public bool BAuction
		{
			get{return bAuction;}
			set{bAuction=value;}
		}

		/// <summary>
		/// Sent as a SQL bit by AdTitleFeatured only.
		/// </summary>
		private bool bFeatured;

		public bool BFeatured
		{
			get{return bFeatured;}
			set{bFeatured=value;}
		}	
		
		/// <summary>
		/// Ad or vehicle title, declared as VarChar 50 in every method that sends it, so SqlClient
		/// cuts a longer title to 50 characters.
		/// </summary>
		private string vcTitle;

		public string VcTitle
		{
			get{return vcTitle;}
			set{vcTitle=value;}
		}

	
		/// <summary>
		/// Stock number, sent as VarChar 50 by the insert and update methods.
		/// </summary>
		private string vcStockNumber;

		public string VcStockNumber
		{
			get{return vcStockNumber;}
			set{vcStockNumber=value;}
		}

	
		/// <summary>
		/// The year is held as text and sent as VarChar 10, so values such as "1967" or a range
		/// written as text both pass without conversion on this side.
		/// </summary>
		private string vcYear;

		public string VcYear
		{
			get{return vcYear;}
			set{vcYear=value;}
		}

		private string vcMake;

		public string VcMake
		{
			get{return vcMake;}
			set{vcMake=value;}
		}

	
		private string vcModel;

		public string VcModel
		{
			get{return vcModel;}
			set{vcModel=value;}
		}

	
		private string vcEngine;

		public string VcEngine
		{
			get{return vcEngine;}
			set{vcEngine=value;}
		}

		private string vcTransmission;

		public string VcTransmission
		{
			get{return vcTransmission;}
			set{vcTransmission=value;}
		}

		private string vcInteriorColor;

		public string VcInteriorColor
		{
			get{return vcInteriorColor;}
			set{vcInteriorColor=value;}
		}

		private string vcExteriorColor;

		public string VcExteriorColor
		{
			get{return vcExteriorColor;}
			set{vcExteriorColor=value;}
		}

		/// <summary>
		/// Mileage is kept as text, VarChar 50, so no numeric validation happens before the
		/// procedure sees it.
		/// </summary>
		private string vcMileage;

		public string VcMileage
		{
			get{return vcMileage;}
			set{vcMileage=value;}
		}

		private string vcPartName;

		public string VcPartName
		{
			get{return vcPartName;}
			set{vcPartName=value;}
		}

	
		/// <summary>
		/// Description text. The AdTitle methods declare it as VarChar 5000 and the Vehicle methods
		/// as VarChar 200, so a 300-character description reaches AdTitleInsert whole but is cut to
		/// 200 characters by VehicleInsert and VehicleUpdate.
		/// </summary>
		private string vcDescription;

		public string VcDescription
		{
			get{return vcDescription;}
			set{vcDescription=value;}
		}

		/// <summary>
		/// City, state, name, phone and email below go out as VarChar 50 with the ad inserts,
		/// AdTitleUpdateByAdId and VehicleInsert; VehicleUpdate sends none of them.
		/// </summary>
		private string vcCity;

		public string VcCity
		{
			get{return vcCity;}
			set{vcCity=value;}
		}

	
		private string vcState;

		public string VcState
		{
			get{return vcState;}
			set{vcState=value;}
		}

		private string vcName;

		public string VcName
		{
			get{return vcName;}
			set{vcName=value;}
		}

	
		private string vcPhone;

		public string VcPhone
		{
			get{return vcPhone;}
			set{vcPhone=value;}
		}

		private string vcEmail;

		public string VcEmail
		{
			get{return vcEmail;}
			set{vcEmail=value;}
		}

	
		/// <summary>
		/// Image file name, VarChar 50, sent by AdPhotoInsert, AdPhotoUpdate and
		/// VehiclePhotoInsert.
		/// </summary>
		private string vcImageName;

		public string VcImageName
		{
			get{return vcImageName;}
			set{vcImageName=value;}
		}

	
		/// <summary>
		/// Photo caption, VarChar 50. GetAllAdsByExpDate also sends this field as the end of its
		/// expiry range, as text of up to 10 characters, so a caption set earlier would be sent
		/// there if it is not replaced first.
		/// </summary>
		private string vcCaption;

		public string VcCaption
		{
			get{return vcCaption;}
			set{vcCaption=value;}
		}

		/// <summary>
		/// Sort text passed verbatim: VarChar 4000 in SearchAds and SearchMemberAds, and VarChar
		/// 100 through the VcOrderby property in GetMembersOrAdWithRefferal.
		/// </summary>
		private string vcorderby;

		public string VcOrderby
		{
			get{return vcorderby;}
			set{vcorderby=value;}
		}

		private string vcwhere;

		public string Vcwhere
		{
			get{return vcwhere;}
			set{vcwhere=value;}
		}

		private int intRenew;

		public int IntRenew
		{
			get{return intRenew;}
			set{intRenew=value;}
		}

		/// <summary>
		/// Plan id sent by AdPlanPriceDetails, AdPlanPriceUpdate, AdTitleInsertFromAdmin and
		/// AdTitlePayUpdate.
		/// </summary>
		private int intAdPlan;

		public int IntAdPlan
		{
			get{return intAdPlan;}
			set{intAdPlan=value;}
		}

		/// <summary>
		/// Sent as SQL money; a decimal outside the money range makes execution throw, and the
		/// calling method returns 1.
		/// </summary>
		private decimal mPrice;

		public decimal MPrice
		{
			get{return mPrice;}
			set{mPrice=value;}
		}

		
		/// <summary>
		/// VcSuccess and VcMessage are plain inputs to AdTitlePayUpdate, VarChar 50 and 100; no
		/// method writes them.
		/// </summary>
		private string vcSuccess;

		public string VcSuccess
		{
			get{return vcSuccess;}
			set{vcSuccess=value;}
		}

		private string vcMessage;

		public string VcMessage
		{
			get{return vcMessage;}
			set{vcMessage=value;}
		}

		/// <summary>
		/// Transaction number, sent as VarChar 50 by AdTitlePayUpdate only.
		/// </summary>
		private string vcTransactionNo;

		public string VcTransactionNo
		{
			get{return vcTransactionNo;}
			set{vcTransactionNo=value;}
		}

		
		/// <summary>
		/// Set only in catch blocks and never cleared. A message from an earlier failure survives
		/// later successful calls, so test the return value first and read this only after it
		/// signals failure.
		/// </summary>
		private string vcErrorMsg;

		public string VcErrorMsg
		{
			get{return vcErrorMsg;}
			set{vcErrorMsg=value;}
		}

		/// <summary>
		/// The billing fields from here to IntBCountry are sent only by AdTitlePayUpdate; the zip
		/// code is VarChar 50 like the other text fields.
		/// </summary>
		private string vcBFirstName;

		public string VcBFirstName
		{
			get{return vcBFirstName;}
			set{vcBFirstName=value;}
		}

		private string vcBLastName;

		public string VcBLastName
		{
			get{return vcBLastName;}
			set{vcBLastName=value;}
		}

		private string vcBEmail;

		public string VcBEmail
		{
			get{return vcBEmail;}
			set{vcBEmail=value;}
		}

		private string vcBAddress;

		public string VcBAddress
		{
			get{return vcBAddress;}
			set{vcBAddress=value;}
		}

		private string vcBCity;

		public string VcBCity
		{
			get{return vcBCity;}
			set{vcBCity=value;}
		}

		private string vcBState;

		public string VcBState
		{
			get{return vcBState;}
			set{vcBState=value;}
		}

		private string vcbZip;

		public string VcbZip
		{
			get{return vcbZip;}
			set{vcbZip=value;}
		}

		private int intBCountry;

		public int IntBCountry
		{
			get{return intBCountry;}
			set{intBCountry=value;}
		}

		/// <summary>
		/// Payment amount sent as money by AdTitlePayUpdate; MPrice is a separate field and that
		/// method does not send it.
		/// </summary>
		private decimal mPlanAmount;

		public decimal MPlanAmount
		{
			get{return mPlanAmount;}
			set{mPlanAmount=value;}
		}

		/// <summary>
		/// Client address text, VarChar 50, sent by AdHitInsert only.
		/// </summary>
		private string vcIPAddress;

		public string VcIPAddress
		{
			get{return vcIPAddress;}
			set{vcIPAddress=value;}
		}

		private System.DateTime dtHitDate;

		public System.DateTime DtHitDate
		{
			get{return dtHitDate;}
			set{dtHitDate=value;}
		}

		/// <summary>
		/// Declared with its property but read by none of the methods here.
		/// </summary>
		private int intAdHit;

		public int IntAdHit
		{
			get{return intAdHit;}
			set{intAdHit=value;}
		}

		/// <summary>
		/// Expiry date sent by the insert and update methods and by UpdateExpDate. It must be set
		/// to a date SQL datetime accepts; the unset value DateTime.MinValue throws at execution
		/// and the method returns 1.
		/// </summary>
		private System.DateTime exDate;

		public System.DateTime ExDate
		{
			get{return exDate;}
			set{exDate=value;}
		}

		/// <summary>
		/// The connection from the most recent call. Each method assigns a new one here, so dbclose
		/// can reach only the last connection created.
		/// </summary>
		private SqlConnection myConn;

		/// <summary>
		/// Coupon code, declared as VarChar 20 wherever it is sent, so longer codes are cut to 20
		/// characters.
		/// </summary>
		private string vcCouponCode;

		public string VcCouponCode
		{
			get{return vcCouponCode;}
			set{vcCouponCode=value;}
		}

		private int intDefault;

		public int IntDefault
		{
			get{return intDefault;}
			set{intDefault=value;}
		}
		
		private int intRefClubId;

		public int IntRefClubId
		{
			get{return intRefClubId;}
			set{intRefClubId=value;}
		}

		private int intRefUsedMemberId;

		public int IntRefUsedMemberId
			
		{
			get{return intRefUsedMemberId;}
			set{intRefUsedMemberId=value;}
		}

		private int intSignUp;

		public int IntSignUp
		{
			get{return intSignUp;}
			set{intSignUp=value;}
		}

		/// <summary>
		/// Vehicle id used by VehiclePhotoInsert, VehiclePhotoSelectAllByIntVehicle and
		/// VehicleSelectById, which key on it instead of IntAdTitle.
		/// </summary>
		private int intVehicle;

		public int IntVehicle
		{
			get{return intVehicle;}
			set{intVehicle=value;}
		}

		private int intType;

		public int IntType
		{
			get{return intType;}
			set{intType=value;}
		}
		
		private int intNo;

		public int IntNo
		{
			get{return intNo;}
			set{intNo=value;}
		}

		private int intVehiclePhoto;

		public int IntVehiclePhoto
		{
			get{return intVehiclePhoto;}
			set{intVehiclePhoto=value;}
		}

		/// <summary>
		/// Carries different things per method: VarChar 10 criteria for GetMyAds, the start of the
		/// expiry range for GetAllAdsByExpDate, and unbounded SQL text for SavedSearchInsert and
		/// SavedSearchUpdate.
		/// </summary>
		private string vcCriteria;

		public string VcCriteria
		{
			get{return vcCriteria;}
			set{vcCriteria=value;}
		}
		

		private System.DateTime dtDate;

		public System.DateTime DtDate
		{
			get{return dtDate;}
			set{dtDate=value;}
		}
		
		/// <summary>
		/// Saved-search id used by GetSavedSearchDeatils, SavedSearchUpdate, SearchAlert and
		/// SearchDelete.
		/// </summary>
		private int intSavedSearch;

		public int IntSavedSearch
		{
			get{return intSavedSearch;}
			set{intSavedSearch=value;}
		}

		/// <summary>
		/// Search text, sized per method: VarChar 4000 for SearchAds, SearchMemberAds and
		/// SearchSavedAds, 2000 for SearchAdsCount, and unbounded SQL text for the saved-search
		/// insert and update. A 3000-character search is therefore sent whole to SearchAds but cut
		/// to 2000 for the count.
		/// </summary>
		private string vcSearch;

		public string VcSearch
		{
			get{return vcSearch;}
			set{vcSearch=value;}
		}

		/// <summary>
		/// Sent as a SQL bit by SavedSearchInsert and SearchAlert.
		/// </summary>
		private bool bAlert;

		public bool BAlert
		{
			get{return bAlert;}
			set{bAlert=value;}
		}

		/// <summary>
		/// Leaves every field at its type default (ints 0, bools false, strings null, DateTimes
		/// DateTime.MinValue), so a method called before its fields are set sends those defaults.
		/// </summary>
		public clsAdTitle()
		{
			
		}

		/// <summary>
		/// Runs the AddToMyGarage procedure with IntMemberId and IntAdTitle as 4-byte ints. Nothing
		/// is read back, so the caller learns only whether an exception occurred: 0 for none, 1
		/// with the message in VcErrorMsg.
		/// </summary>
		public int AddToMyGarage()
		{
			// Each call builds a new connection from the "EvtafenDB" app setting and stores it in
			// myConn, replacing any earlier one. An instance is therefore not safe to share across
			// threads.
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			int intResult;
			SqlCommand myCommand = new SqlCommand("AddToMyGarage" , myConn);

			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterMemberId = new SqlParameter("@intMemberId",SqlDbType.Int,4);
			parameterMemberId.Value = intMemberId;
			parameterMemberId.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterMemberId);

			SqlParameter parameterAdId = new SqlParameter("@intAdTitle",SqlDbType.Int,4);
			parameterAdId.Value = intAdTitle;
			parameterAdId.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterAdId);

			// Open sits inside the try, so a bad connection string or an unreachable server also
			// ends in the catch and yields 1 instead of reaching the caller as an exception.
			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();

				intResult = 0;
			}

			catch(Exception e)
			{
				vcErrorMsg = e.Message;
				intResult = 1;
			}
			finally
			{
				// finally runs on both paths, so the connection is closed even after a failed
				// execute; Close on a SqlConnection that is already closed or was never opened
				// does not throw.
				myConn.Close();
				myCommand.Dispose();
			}
			return intResult;


		}

		/// <summary>
		/// Runs AdHitInsert with IntAdTitle, DtHitDate and VcIPAddress. DtHitDate must be set
		/// first, because its default value is outside the SQL datetime range and would make the
		/// call return 1.
		/// </summary>
		public int AdHitInsert()
		{
			
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			int intResult;
			SqlCommand myCommand = new SqlCommand("AdHitInsert" , myConn);

			myCommand.CommandType = CommandType.StoredProcedure;

			// @intAdTitle is typed BigInt here, while the other methods use Int; the int field
			// widens to it without change of value.
			SqlParameter parameterAdTitle = new SqlParameter("@intAdTitle",SqlDbType.BigInt,8);
			parameterAdTitle.Value = intAdTitle;
			parameterAdTitle.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterAdTitle);

			SqlParameter parameterHitDate = new SqlParameter("@dtHitDate",SqlDbType.DateTime,8);
			parameterHitDate.Value = dtHitDate;
			parameterHitDate.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterHitDate);

			SqlParameter parameterIPAddress = new SqlParameter("@vcIPAddress",SqlDbType.VarChar,50);
			parameterIPAddress.Value = vcIPAddress;
			parameterIPAddress.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterIPAddress);

			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();

				intResult = 0;
			}

			catch(Exception e)
			{
				vcErrorMsg = e.Message;
				intResult = 1;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
			return intResult;

		}

		/// <summary>
		/// Runs AdPhotoInsert for the ad in IntAdTitle with VcImageName and VcCaption, each limited
		/// to 50 characters by its parameter size. No photo id comes back, so
		/// AdPhotoSelectAllByIntAdTitle is the way to find the new row.
		/// </summary>
		public int AdPhotoInsert()
		{
			
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			int intResult;
			SqlCommand myCommand = new SqlCommand("AdPhotoInsert" , myConn);

			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterAdTitle = new SqlParameter("@intAdTitle",SqlDbType.Int,4);
			parameterAdTitle.Value = IntAdTitle;
			parameterAdTitle.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterAdTitle);

			SqlParameter parameterImageName = new SqlParameter("@vcImageName",SqlDbType.VarChar,50);
			parameterImageName.Value = vcImageName;
			parameterImageName.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterImageName);

			SqlParameter parameterCaption = new SqlParameter("@vcCaption",SqlDbType.VarChar,50);
			parameterCaption.Value = vcCaption;
			parameterCaption.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterCaption);

			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();

				intResult = 0;
			}

			catch(Exception e)
			{
				vcErrorMsg = e.Message;
				intResult = 1;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
			return intResult;

		}

		/// <summary>
		/// Runs AdPhotoSelectAllByIntAdTitle for IntAdTitle and returns the rows in a DataSet whose
		/// table is named MyAdPhotos; callers must index it by that name and check for null first.
		/// </summary>
		public DataSet AdPhotoSelectAllByIntAdTitle()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			DataSet objDataset;
			SqlCommand myCommand = new SqlCommand("AdPhotoSelectAllByIntAdTitle" , myConn);
						
			myCommand.CommandType = CommandType.StoredProcedure;
			
			
			SqlParameter parameterAdTitle = new SqlParameter("@intAdTitle",SqlDbType.Int,4);
			parameterAdTitle.Value = intAdTitle;
			parameterAdTitle.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterAdTitle);


			DataSet dsAdPhoto = new DataSet();
			SqlDataAdapter myCommand1 = new SqlDataAdapter();

			try
			{
			
				myConn.Open();
				myCommand.ExecuteNonQuery();
				
				// The adapter reuses the same command, parameters and already open connection.
				// Because the connection was opened explicitly, Fill leaves it open afterwards,
				// and it stays in myConn until dbclose closes it.
				myCommand1.SelectCommand  = myCommand;
				myCommand1.Fill(dsAdPhoto,"MyAdPhotos");
							

				objDataset = dsAdPhoto;

			}


			
			catch(Exception e)
			{
				// On failure the partly filled DataSet and the adapter are disposed and null is
				// returned, so a caller that reads Tables without a null test gets a
				// NullReferenceException.
				myCommand1.Dispose();
				dsAdPhoto.Dispose();
				vcErrorMsg = e.Message;
				objDataset = null;
			}
			finally
			{
				// Only the command is disposed; a filled DataSet holds its own copy of the rows
				// and needs neither the command nor the connection afterwards.
				myCommand.Dispose();
			}
			return objDataset;
		}

		/// <summary>
		/// Runs AdPhotoUpdate with the photo picked by IntAdPhotoId, not by IntAdTitle, and sends
		/// VcImageName and VcCaption (50 characters each) as its new values.
		/// </summary>
		public int AdPhotoUpdate()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			int intResult;
			SqlCommand myCommand = new SqlCommand("AdPhotoUpdate" , myConn);

			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterAdPhotoId = new SqlParameter("@intAdPhotoId",SqlDbType.Int,4);
			parameterAdPhotoId.Value = intAdPhotoId;
			parameterAdPhotoId.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterAdPhotoId);

			SqlParameter parameterImageName = new SqlParameter("@vcImageName",SqlDbType.VarChar,50);
			parameterImageName.Value = vcImageName;
			parameterImageName.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterImageName);

			SqlParameter parameterCaption = new SqlParameter("@vcCaption",SqlDbType.VarChar,50);
			parameterCaption.Value = vcCaption;
			parameterCaption.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterCaption);

			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();

				intResult = 0;
			}

			catch(Exception e)
			{
				vcErrorMsg = e.Message;
				intResult = 1;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
			return intResult;

		}

		/// <summary>
		/// Runs AdPlanPriceDetails for IntAdPlan and returns the open reader. The caller owns the
		/// reader and must close it; on failure null is returned and VcErrorMsg holds the message.
		/// </summary>
		public SqlDataReader AdPlanPriceDetails()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			SqlDataReader objSqlDataReader;
			SqlCommand myCommand = new SqlCommand("AdPlanPriceDetails" , myConn);
						
			myCommand.CommandType = CommandType.StoredProcedure;
			
			
			SqlParameter parameterAdPlan = new SqlParameter("@intAdPlan",SqlDbType.Int,4);
			parameterAdPlan.Value = intAdPlan;
			parameterAdPlan.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterAdPlan);


			try
			{
			
				myCommand.Connection.Open();
				// CommandBehavior.CloseConnection ties the connection's lifetime to the reader, so
				// closing the returned reader also closes myConn. Calling dbclose while the reader
				// is still being read would cut it off.
				objSqlDataReader = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
				

			}


			
			catch(Exception e)
			{
				vcErrorMsg = e.Message;
				// If Open or ExecuteReader throws there is no reader to return, so callers must
				// test for null before calling Read.
				objSqlDataReader = null;
			}
			finally
			{
				myCommand.Dispose();
			}
			return objSqlDataReader;
		}

		/// <summary>
		/// Runs AdPlanPriceUpdate, sending IntAdPlan and MPrice as money; MPrice must lie within
		/// the SQL money range or the call returns 1.
		/// </summary>
		public int AdPlanPriceUpdate()
		{
			
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			int intResult;
			SqlCommand myCommand = new SqlCommand("AdPlanPriceUpdate" , myConn);

			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterAdPlan = new SqlParameter("@intAdPlan",SqlDbType.Int,4);
			parameterAdPlan.Value = intAdPlan;
			parameterAdPlan.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterAdPlan);

			SqlParameter parameterPrice = new SqlParameter("@mPrice",SqlDbType.Money,8);
			parameterPrice.Value = mPrice;
			parameterPrice.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterPrice);


			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();

				intResult = 0;
			}

			catch(Exception e)
			{
				vcErrorMsg = e.Message;
				intResult = 1;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
			return intResult;

		}
	

		/// <summary>
		/// Runs AdRenewUpdate for the ad in IntAdTitle. The return value shows only whether an
		/// exception was raised, 0 or 1.
		/// </summary>
		public int AdRenewUpdate()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			int intResult;
			SqlCommand myCommand = new SqlCommand("AdRenewUpdate" , myConn);

			myCommand.CommandType = CommandType.StoredProcedure;


			SqlParameter parameterSuccess = new SqlParameter("@intSuccess",SqlDbType.Int,4);
			parameterSuccess.Direction = ParameterDirection.Output;
			myCommand.Parameters.Add(parameterSuccess);

			SqlParameter parameterAdTitle = new SqlParameter("@intAdTitle",SqlDbType.Int,4);
			parameterAdTitle.Value = intAdTitle;
			parameterAdTitle.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterAdTitle);


			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();

				intResult = 0;
			}

			catch(Exception e)
			{
				vcErrorMsg = e.Message;
				intResult = 1;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
			return intResult;

		}

		/// <summary>
		/// Runs AdStatistics for IntMemberId, Vcwhere (up to 500 characters) and IntStatus, then
		/// reshapes the result into a new DataTable. The first two columns are copied as text,
		/// every later column becomes Int32, and an added Total column holds the row sum of those
		/// numeric columns. Example: a source row ("A", "B", "3", "5") becomes ("A", "B", 3, 5, 8).
		/// Returns null with VcErrorMsg set if the procedure fails or any value from the third
		/// column on is not an integer.
		/// </summary>
		public DataTable AdStatistics()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			DataTable objDataTable;
			SqlCommand myCommand = new SqlCommand("AdStatistics" , myConn);
						
			myCommand.CommandType = CommandType.StoredProcedure;
			
			
			SqlParameter parameterMemberId = new SqlParameter("@intMemberId",SqlDbType.Int,4);
			parameterMemberId.Value = intMemberId;
			parameterMemberId.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterMemberId);


			SqlParameter parameterwhere = new SqlParameter("@vcwhere",SqlDbType.VarChar,500);
			parameterwhere.Value = vcwhere;
			parameterwhere.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterwhere);

			SqlParameter parameterStatus = new SqlParameter("@intStatus",SqlDbType.Int,4);
			parameterStatus.Value = intStatus;
			parameterStatus.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterStatus);


			DataSet dsAdStat = new DataSet();
			SqlDataAdapter myCommand1 = new SqlDataAdapter();
			// The reshaped table is built separately from the filled one, so the DataSet is only a
			// staging area and is not returned.
			DataTable objNewDataTable = new DataTable();
			try
			{
			
				myConn.Open();
				myCommand.ExecuteNonQuery();
				
				myCommand1.SelectCommand  = myCommand;
				myCommand1.Fill(dsAdStat,"AdStatistics");
							
				
				int inttotcolumn = dsAdStat.Tables["AdStatistics"].Columns.Count;
				int intcounter= 0;
				// The schema is built by position. Counter values 1 and 2 add untyped, that is
				// string, columns; every later source column is added as Int32 under the same
				// name. With exactly two source columns no numeric columns exist and every Total
				// is 0.
				foreach(DataColumn objDataColumn in dsAdStat.Tables["AdStatistics"].Columns)
				{
					intcounter += 1;
					if(intcounter < 3)
						objNewDataTable.Columns.Add(objDataColumn.ColumnName);
					else
						objNewDataTable.Columns.Add(objDataColumn.ColumnName,Type.GetType("System.Int32"));
				}
				
				// Total is appended last, which is why the summing loop stops one column short of
				// Columns.Count.
				objNewDataTable.Columns.Add("Total",Type.GetType("System.Int32"));

				foreach(DataRow objDataRow in dsAdStat.Tables["AdStatistics"].Rows)
				{
					DataRow objRow = objNewDataTable.NewRow();
					int total = 0;
					// Columns 0 and 1 are copied as they are. A source with a single column has no
					// index 1, so this copy throws and the method returns null.
					objRow[0] = objDataRow[0];
					objRow[1] = objDataRow[1];

					// The loop covers the numeric positions only. With source columns Name, Title,
					// Jan and Feb the new table has five columns, so i takes the values 2 and 3
					// and stops before Total at index 4.
					for(int i=2;i<objNewDataTable.Columns.Count-1; i++)
					{
						// Each value is parsed from its string form, so a DBNull (which gives an
						// empty string), non-integer text or a number outside the Int32 range
						// throws, and the whole call returns null. The parsed int is first written
						// back into the source row and then copied across.
						objDataRow[i] = int.Parse(objDataRow[i].ToString());
						total += int.Parse(objDataRow[i].ToString());
						objRow[i] = objDataRow[i];
					}

					
            
					// total is stored as a string; the DataTable converts it back to Int32 because
					// the Total column was created with that type.
					objRow["Total"] = total.ToString();
					objNewDataTable.Rows.Add(objRow);
				}
				objDataTable = objNewDataTable;

			}


			
			catch(Exception e)
			{
				myCommand1.Dispose();
				dsAdStat.Dispose();
				vcErrorMsg = e.Message;
				objDataTable = null;
			}
			finally
			{
				myCommand.Dispose();
			}
			return objDataTable;
		}

		/// <summary>
		/// Runs AdTitleDelete with IntAdTitle and IntStatus. The status is passed through
		/// unchanged, so it must be set before the call.
		/// </summary>
		public int AdTitleDelete()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			int intResult;
			SqlCommand myCommand = new SqlCommand("AdTitleDelete" , myConn);

			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterAdTitle = new SqlParameter("@intAdTitle",SqlDbType.Int,4);
			parameterAdTitle.Value = intAdTitle;
			parameterAdTitle.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterAdTitle);

			SqlParameter parameterStatus = new SqlParameter("@intStatus",SqlDbType.Int,4);
			parameterStatus.Value = intStatus;
			parameterStatus.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterStatus);

			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();

				intResult = 0;
			}

			catch(Exception e)
			{
				vcErrorMsg = e.Message;
				intResult = 1;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
			return intResult;

		}

		/// <summary>
		/// Runs AdTitleFeatured for IntAdTitle, sending BFeatured as a SQL bit so that false and
		/// true go as 0 and 1.
		/// </summary>
		public int AdTitleFeatured()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			int intResult;
			SqlCommand myCommand = new SqlCommand("AdTitleFeatured" , myConn);

			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterAdTitle = new SqlParameter("@intAdTitle",SqlDbType.Int,4);
			parameterAdTitle.Value = intAdTitle;
			parameterAdTitle.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterAdTitle);

			
			SqlParameter parameterFeatured = new SqlParameter("@bFeatured",SqlDbType.Bit,1);
			parameterFeatured.Value = bFeatured;
			parameterFeatured.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterFeatured);
		
			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();

				intResult = 0;
			}

			catch(Exception e)
			{
				vcErrorMsg = e.Message;
				intResult = 1;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
			return intResult;

		}

		/// <summary>
		/// Inserts a full ad record taken from the fields through AdTitleInsert, then copies two
		/// outputs back. IntAdTitle receives the id the procedure returns and IntSuccess its status
		/// value. Text inputs are VarChar 50, except the year at 10 and the description at 5000,
		/// and longer strings are cut to those sizes.
		/// </summary>
		public int AdTitleInsert()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			int intResult;
			SqlCommand myCommand = new SqlCommand("AdTitleInsert" , myConn);

			myCommand.CommandType = CommandType.StoredProcedure;

			// Output parameters are added without a value. After ExecuteNonQuery, SqlClient sets
			// their Value from the procedure, or to DBNull if the procedure leaves them unset.
			SqlParameter parameterSuccess = new SqlParameter("@intSuccess",SqlDbType.Int,4);
			parameterSuccess.Direction = ParameterDirection.Output;
			myCommand.Parameters.Add(parameterSuccess);

			// @intAdTitle is output-only here, so whatever IntAdTitle held before the call is not
			// sent; only the procedure's value can replace it.
			SqlParameter parameterAdTitle = new SqlParameter("@intAdTitle",SqlDbType.Int,4);
			parameterAdTitle.Direction = ParameterDirection.Output;
			myCommand.Parameters.Add(parameterAdTitle);

			// IntMemberId is sent with the record; AdTitleUpdateByAdId does not send it.
			SqlParameter parameterMemberId = new SqlParameter("@intMemberId",SqlDbType.Int,4);
			parameterMemberId.Value = intMemberId;
			parameterMemberId.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterMemberId);


			SqlParameter parameterInventory = new SqlParameter("@bInventory",SqlDbType.Bit,1);
			parameterInventory.Value = bInventory;
			parameterInventory.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterInventory);

			SqlParameter parameterTitle = new SqlParameter("@vcTitle",SqlDbType.VarChar,50);
			parameterTitle.Value = vcTitle;
			parameterTitle.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterTitle);


			SqlParameter parameterPrice = new SqlParameter("@mPrice",SqlDbType.Money,8);
			parameterPrice.Value = mPrice;
			parameterPrice.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterPrice);

			SqlParameter parameterStockNumber = new SqlParameter("@vcStockNumber",SqlDbType.VarChar,50);
			parameterStockNumber.Value = vcStockNumber;
			parameterStockNumber.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterStockNumber);


			SqlParameter parameterAuction = new SqlParameter("@bAuction",SqlDbType.Bit,1);
			parameterAuction.Value = bAuction;
			parameterAuction.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterAuction);

			SqlParameter parameterYear = new SqlParameter("@vcYear",SqlDbType.VarChar,10);
			parameterYear.Value = vcYear;
			parameterYear.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterYear);


			SqlParameter parameterMake = new SqlParameter("@intMake",SqlDbType.Int,4);
			parameterMake.Value = intMake;
			parameterMake.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterMake);

			SqlParameter parameterMakeDesc = new SqlParameter("@vcMake",SqlDbType.VarChar,50);
			parameterMakeDesc.Value = vcMake;
			parameterMakeDesc.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterMakeDesc);

			SqlParameter parameterModel = new SqlParameter("@intModel",SqlDbType.Int,4);
			parameterModel.Value = intModel;
			parameterModel.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterModel);


			SqlParameter parameterModelDesc = new SqlParameter("@vcModel",SqlDbType.VarChar,50);
			parameterModelDesc.Value = vcModel;
			parameterModelDesc.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterModelDesc);

			SqlParameter parameterCategory = new SqlParameter("@intCategoryID",SqlDbType.Int,4);
			parameterCategory.Value = intCategoryID;
			parameterCategory.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterCategory);


			SqlParameter parameterEngine = new SqlParameter("@vcEngine",SqlDbType.VarChar,50);
			parameterEngine.Value = vcEngine;
			parameterEngine.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterEngine);

			SqlParameter parameterTransmission = new SqlParameter("@vcTransmission",SqlDbType.VarChar,50);
			parameterTransmission.Value = vcTransmission;
			parameterTransmission.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterTransmission);


			SqlParameter parameterInteriorColor = new SqlParameter("@vcInteriorColor",SqlDbType.VarChar,50);
			parameterInteriorColor.Value = vcInteriorColor;
			parameterInteriorColor.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterInteriorColor);


			SqlParameter parameterExteriorColor = new SqlParameter("@vcExteriorColor",SqlDbType.VarChar,50);
			parameterExteriorColor.Value = vcExteriorColor;
			parameterExteriorColor.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterExteriorColor);

			SqlParameter parameterMileage = new SqlParameter("@vcMileage",SqlDbType.VarChar,50);
			parameterMileage.Value = vcMileage;
			parameterMileage.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterMileage);


			SqlParameter parameterPartName = new SqlParameter("@vcPartName",SqlDbType.VarChar,50);
			parameterPartName.Value = vcPartName;
			parameterPartName.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterPartName);


			SqlParameter parameterDescription = new SqlParameter("@vcDescription",SqlDbType.VarChar,5000);
			parameterDescription.Value = vcDescription;
			parameterDescription.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterDescription);

			SqlParameter parameterCity = new SqlParameter("@vcCity",SqlDbType.VarChar,50);
			parameterCity.Value = vcCity;
			parameterCity.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterCity);


			SqlParameter parameterState = new SqlParameter("@vcState",SqlDbType.VarChar,50);
			parameterState.Value = vcState;
			parameterState.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterState);

			SqlParameter parameterName = new SqlParameter("@vcName",SqlDbType.VarChar,50);
			parameterName.Value = vcName;
			parameterName.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterName);


			SqlParameter parameterPhone = new SqlParameter("@vcPhone",SqlDbType.VarChar,50);
			parameterPhone.Value = vcPhone;
			parameterPhone.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterPhone);


			SqlParameter parameterEmail = new SqlParameter("@vcEmail",SqlDbType.VarChar,50);
			parameterEmail.Value = vcEmail;
			parameterEmail.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterEmail);

			// @exDate has no explicit size, and the DateTime type fixes its width. An unset ExDate
			// (DateTime.MinValue) lies outside the SQL datetime range, so execution throws and the
			// method returns 1.
			SqlParameter parameterexDate = new SqlParameter("@exDate",SqlDbType.DateTime);
			parameterexDate.Value = exDate;
			parameterexDate.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterexDate);


			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				// Each output is copied back only when it is not DBNull, so a missing output
				// leaves the field as it was. For example, if IntAdTitle held 42 from an earlier
				// call and the procedure returns DBNull, it still reads 42 afterwards.
				if(parameterSuccess.Value != System.DBNull.Value)
					intSuccess = (int)parameterSuccess.Value;	
				if(parameterAdTitle.Value != System.DBNull.Value)
					intAdTitle = (int)parameterAdTitle.Value;					
				
				// 0 means only that no exception occurred; the procedure's own verdict is in
				// IntSuccess, so check that as well.
				intResult = 0;
			}

			catch(Exception e)
			{
				vcErrorMsg = e.Message;
				intResult = 1;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
			return intResult;

		}

		/// <summary>
		/// Same record and the same two outputs as AdTitleInsert, sent to AdTitleInsertFromAdmin.
		/// It also sends IntAdPlan, IntAdType and IntStatus, so those three must be set as well.
		/// </summary>
		public int AdTitleInsertFromAdmin()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			int intResult;
			SqlCommand myCommand = new SqlCommand("AdTitleInsertFromAdmin" , myConn);

			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterSuccess = new SqlParameter("@intSuccess",SqlDbType.Int,4);
			parameterSuccess.Direction = ParameterDirection.Output;
			myCommand.Parameters.Add(parameterSuccess);

			SqlParameter parameterAdTitle = new SqlParameter("@intAdTitle",SqlDbType.Int,4);
			parameterAdTitle.Direction = ParameterDirection.Output;
			myCommand.Parameters.Add(parameterAdTitle);

			SqlParameter parameterMemberId = new SqlParameter("@intMemberId",SqlDbType.Int,4);
			parameterMemberId.Value = intMemberId;
			parameterMemberId.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterMemberId);


			SqlParameter parameterInventory = new SqlParameter("@bInventory",SqlDbType.Bit,1);
			parameterInventory.Value = bInventory;
			parameterInventory.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterInventory);

			SqlParameter parameterTitle = new SqlParameter("@vcTitle",SqlDbType.VarChar,50);
			parameterTitle.Value = vcTitle;
			parameterTitle.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterTitle);


			SqlParameter parameterPrice = new SqlParameter("@mPrice",SqlDbType.Money,8);
			parameterPrice.Value = mPrice;
			parameterPrice.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterPrice);

			SqlParameter parameterStockNumber = new SqlParameter("@vcStockNumber",SqlDbType.VarChar,50);
			parameterStockNumber.Value = vcStockNumber;
			parameterStockNumber.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterStockNumber);


			SqlParameter parameterAuction = new SqlParameter("@bAuction",SqlDbType.Bit,1);
			parameterAuction.Value = bAuction;
			parameterAuction.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterAuction);

			SqlParameter parameterYear = new SqlParameter("@vcYear",SqlDbType.VarChar,10);
			parameterYear.Value = vcYear;
			parameterYear.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterYear);


			SqlParameter parameterMake = new SqlParameter("@intMake",SqlDbType.Int,4);
			parameterMake.Value = intMake;
			parameterMake.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterMake);

			SqlParameter parameterMakeDesc = new SqlParameter("@vcMake",SqlDbType.VarChar,50);
			parameterMakeDesc.Value = vcMake;
			parameterMakeDesc.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterMakeDesc);

			SqlParameter parameterModel = new SqlParameter("@intModel",SqlDbType.Int,4);
			parameterModel.Value = intModel;
			parameterModel.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterModel);


			SqlParameter parameterModelDesc = new SqlParameter("@vcModel",SqlDbType.VarChar,50);
			parameterModelDesc.Value = vcModel;
			parameterModelDesc.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterModelDesc);

			SqlParameter parameterCategory = new SqlParameter("@intCategoryID",SqlDbType.Int,4);
			parameterCategory.Value = intCategoryID;
			parameterCategory.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterCategory);


			SqlParameter parameterEngine = new SqlParameter("@vcEngine",SqlDbType.VarChar,50);
			parameterEngine.Value = vcEngine;
			parameterEngine.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterEngine);

			SqlParameter parameterTransmission = new SqlParameter("@vcTransmission",SqlDbType.VarChar,50);
			parameterTransmission.Value = vcTransmission;
			parameterTransmission.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterTransmission);


			SqlParameter parameterInteriorColor = new SqlParameter("@vcInteriorColor",SqlDbType.VarChar,50);
			parameterInteriorColor.Value = vcInteriorColor;
			parameterInteriorColor.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterInteriorColor);


			SqlParameter parameterExteriorColor = new SqlParameter("@vcExteriorColor",SqlDbType.VarChar,50);
			parameterExteriorColor.Value = vcExteriorColor;
			parameterExteriorColor.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterExteriorColor);

			SqlParameter parameterMileage = new SqlParameter("@vcMileage",SqlDbType.VarChar,50);
			parameterMileage.Value = vcMileage;
			parameterMileage.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterMileage);


			SqlParameter parameterPartName = new SqlParameter("@vcPartName",SqlDbType.VarChar,50);
			parameterPartName.Value = vcPartName;
			parameterPartName.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterPartName);


			SqlParameter parameterDescription = new SqlParameter("@vcDescription",SqlDbType.VarChar,5000);
			parameterDescription.Value = vcDescription;
			parameterDescription.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterDescription);

			SqlParameter parameterCity = new SqlParameter("@vcCity",SqlDbType.VarChar,50);
			parameterCity.Value = vcCity;
			parameterCity.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterCity);


			SqlParameter parameterState = new SqlParameter("@vcState",SqlDbType.VarChar,50);
			parameterState.Value = vcState;
			parameterState.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterState);

			SqlParameter parameterName = new SqlParameter("@vcName",SqlDbType.VarChar,50);
			parameterName.Value = vcName;
			parameterName.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterName);


			SqlParameter parameterPhone = new SqlParameter("@vcPhone",SqlDbType.VarChar,50);
			parameterPhone.Value = vcPhone;
			parameterPhone.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterPhone);


			SqlParameter parameterEmail = new SqlParameter("@vcEmail",SqlDbType.VarChar,50);
			parameterEmail.Value = vcEmail;
			parameterEmail.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterEmail);

			SqlParameter parameterexDate = new SqlParameter("@exDate",SqlDbType.DateTime);
			parameterexDate.Value = exDate;
			parameterexDate.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterexDate);

			// These three inputs are all this method adds over AdTitleInsert; every other
			// parameter matches it in name, type and size.
			SqlParameter parameterPlanId = new SqlParameter("@intAdPlan",SqlDbType.Int,4);
			parameterPlanId.Value = intAdPlan;
			parameterPlanId.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterPlanId);

			SqlParameter parameterAdType = new SqlParameter("@intAdType",SqlDbType.Int,4);
			parameterAdType.Value = intAdType;
			parameterAdType.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterAdType);

			SqlParameter parameterStatus = new SqlParameter("@intStatus",SqlDbType.Int,4);
			parameterStatus.Value = intStatus;
			parameterStatus.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterStatus);

			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				// Same write-back rule as AdTitleInsert: a DBNull output leaves IntSuccess or
				// IntAdTitle unchanged from before the call.
				if(parameterSuccess.Value != System.DBNull.Value)
					intSuccess = (int)parameterSuccess.Value;	
				if(parameterAdTitle.Value != System.DBNull.Value)
					intAdTitle = (int)parameterAdTitle.Value;					
				
				intResult = 0;
			}

			catch(Exception e)
			{
				vcErrorMsg = e.Message;
				intResult = 1;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
			return intResult;

		}

		/// <summary>
		/// Runs the AdTitlePaymentUpdate procedure for IntAdTitle with the plan, amount, billing
		/// details, transaction number, result texts, ad type, status, expiry date and coupon code.
		/// It returns 0 or 1 only, and no field is written on success.
		/// </summary>
		public int AdTitlePayUpdate()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			int intResult;
			SqlCommand myCommand = new SqlCommand("AdTitlePaymentUpdate" , myConn);

			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterSuccess = new SqlParameter("@intSuccess",SqlDbType.Int,4);
			parameterSuccess.Direction = ParameterDirection.Output;
			myCommand.Parameters.Add(parameterSuccess);
		
			SqlParameter parameterAdTitle = new SqlParameter("@intAdTitle",SqlDbType.Int,4);
			parameterAdTitle.Value = intAdTitle;
			parameterAdTitle.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterAdTitle);

			SqlParameter parameterAdPlan = new SqlParameter("@intAdPlan",SqlDbType.Int,4);
			parameterAdPlan.Value = intAdPlan;
			parameterAdPlan.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterAdPlan);

			// MPlanAmount is the amount this method sends, as money; MPrice is not part of this
			// call.
			SqlParameter parameterPlanAmount = new SqlParameter("@mPlanAmount",SqlDbType.Money,8);
			parameterPlanAmount.Value = mPlanAmount;
			parameterPlanAmount.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterPlanAmount);

			SqlParameter parameterBFirstName = new SqlParameter("@vcBFirstName",SqlDbType.VarChar,50);
			parameterBFirstName.Value = vcBFirstName;
			parameterBFirstName.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterBFirstName);

			SqlParameter parameterBLastName = new SqlParameter("@vcBLastName",SqlDbType.VarChar,50);
			parameterBLastName.Value = vcBLastName;
			parameterBLastName.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterBLastName);

			SqlParameter parameterBEmail = new SqlParameter("@vcBEmail",SqlDbType.VarChar,50);
			parameterBEmail.Value = vcBEmail;
			parameterBEmail.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterBEmail);

			SqlParameter parameterBAddress = new SqlParameter("@vcBAddress",SqlDbType.VarChar,50);
			parameterBAddress.Value = vcBAddress;
			parameterBAddress.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterBAddress);

			SqlParameter parameterBCity = new SqlParameter("@vcBCity",SqlDbType.VarChar,50);
			parameterBCity.Value = vcBCity;
			parameterBCity.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterBCity);

			SqlParameter parameterBState = new SqlParameter("@vcBState",SqlDbType.VarChar,50);
			parameterBState.Value = vcBState;
			parameterBState.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterBState);

			// The zip code travels as @vcbZip, VarChar 50, from VcbZip.
			SqlParameter parameterBZip = new SqlParameter("@vcbZip",SqlDbType.VarChar,50);
			parameterBZip.Value = vcbZip;
			parameterBZip.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterBZip);

			SqlParameter parameterBCountry = new SqlParameter("@intBCountry",SqlDbType.Int,4);
			parameterBCountry.Value = intBCountry;
			parameterBCountry.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterBCountry);

			SqlParameter parameterTransactionNo = new SqlParameter("@vcTransactionNo",SqlDbType.VarChar,50);
			parameterTransactionNo.Value = vcTransactionNo;
			parameterTransactionNo.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterTransactionNo);

			SqlParameter parameterSuccessMsg = new SqlParameter("@vcSuccess",SqlDbType.VarChar,50);
			parameterSuccessMsg.Value = vcSuccess;
			parameterSuccessMsg.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterSuccessMsg);

			// VcMessage is sized at 100 characters, twice the 50 used for VcSuccess just above.
			SqlParameter parameterMsg = new SqlParameter("@vcMessage",SqlDbType.VarChar,100);
			parameterMsg.Value = vcMessage;
			parameterMsg.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterMsg);

			SqlParameter parameterType = new SqlParameter("@intAdType",SqlDbType.Int,4);
			parameterType.Value = intAdType;
			parameterType.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterType);

			SqlParameter parameterintStatus = new SqlParameter("@intStatus",SqlDbType.Int,4);
			parameterintStatus.Value = intStatus;
			parameterintStatus.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterintStatus);

			// ExDate must hold a valid SQL datetime here too, or the call returns 1.
			SqlParameter parameterexDate = new SqlParameter("@exDate",SqlDbType.DateTime);
			parameterexDate.Value = exDate;
			parameterexDate.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterexDate);

			// VcCouponCode is capped at 20 characters, the same size the other coupon methods use.
			SqlParameter parameterCoupon = new SqlParameter("@vcCouponCode",SqlDbType.VarChar,20);
			parameterCoupon.Value = vcCouponCode;
			parameterCoupon.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterCoupon);

			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();

				intResult = 0;
			}

			catch(Exception e)
			{
				vcErrorMsg = e.Message;
				intResult = 1;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
			return intResult;

		}

		/// <summary>
		/// Runs AdTitleSelectByAdId for IntAdTitle and returns the open reader, or null on failure.
		/// Closing the reader closes the connection because of CloseConnection.
		/// </summary>
		public SqlDataReader AdTitleSelectByAdId()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			SqlDataReader objSqlDataReader;
			SqlCommand myCommand = new SqlCommand("AdTitleSelectByAdId" , myConn);
						
			myCommand.CommandType = CommandType.StoredProcedure;
			
			
			SqlParameter parameterAdTitle = new SqlParameter("@intAdTitle",SqlDbType.Int,4);
			parameterAdTitle.Value = intAdTitle;
			parameterAdTitle.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterAdTitle);


			try
			{
			
				myCommand.Connection.Open();
				objSqlDataReader = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
				

			}


			
			catch(Exception e)
			{
				// The error goes through the VcErrorMsg property, which writes the same field that
				// the other methods set directly.
				VcErrorMsg = e.Message;
				objSqlDataReader = null;
			}
			finally
			{
				myCommand.Dispose();
			}
			return objSqlDataReader;
		}

		/// <summary>
		/// Same shape as AdTitleSelectByAdId but runs AdTitleSelectDifByAdId; the caller closes the
		/// returned reader to release the connection.
		/// </summary>
		public SqlDataReader AdTitleSelectDifByAdId()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			SqlDataReader objSqlDataReader;
			SqlCommand myCommand = new SqlCommand("AdTitleSelectDifByAdId" , myConn);
						
			myCommand.CommandType = CommandType.StoredProcedure;
			
			
			SqlParameter parameterAdTitle = new SqlParameter("@intAdTitle",SqlDbType.Int,4);
			parameterAdTitle.Value = intAdTitle;
			parameterAdTitle.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterAdTitle);


			try
			{
			
				myCommand.Connection.Open();
				objSqlDataReader = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
				

			}


			
			catch(Exception e)
			{
				VcErrorMsg = e.Message;
				objSqlDataReader = null;
			}
			finally
			{
				myCommand.Dispose();
			}
			return objSqlDataReader;
		}

		/// <summary>
		/// Updates the ad picked by IntAdTitle through AdTitleUpdateByAdId, sending the same record
		/// fields as AdTitleInsert except IntMemberId, with the description again at 5000
		/// characters. It returns 0 or 1, and no field is written back.
		/// </summary>
		public int AdTitleUpdateByAdId()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			int intResult;
			SqlCommand myCommand = new SqlCommand("AdTitleUpdateByAdId" , myConn);

			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterSuccess = new SqlParameter("@intSuccess",SqlDbType.Int,4);
			parameterSuccess.Direction = ParameterDirection.Output;
			myCommand.Parameters.Add(parameterSuccess);

			SqlParameter parameterInventory = new SqlParameter("@bInventory",SqlDbType.Bit,1);
			parameterInventory.Value = bInventory;
			parameterInventory.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterInventory);

			SqlParameter parameterStockNumber = new SqlParameter("@vcStockNumber",SqlDbType.VarChar,50);
			parameterStockNumber.Value = vcStockNumber;
			parameterStockNumber.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterStockNumber);


			SqlParameter parameterAuction = new SqlParameter("@bAuction",SqlDbType.Bit,1);
			parameterAuction.Value = bAuction;
			parameterAuction.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterAuction);

			// Here @intAdTitle is an input, read through the IntAdTitle property, so it must
			// already hold the id of the ad being updated.
			SqlParameter parameterAdTitle = new SqlParameter("@intAdTitle",SqlDbType.Int,4);
			parameterAdTitle.Value = IntAdTitle;
			parameterAdTitle.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterAdTitle);

			SqlParameter parameterTitle = new SqlParameter("@vcTitle",SqlDbType.VarChar,50);
			parameterTitle.Value = vcTitle;
			parameterTitle.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterTitle);


			SqlParameter parameterPrice = new SqlParameter("@mPrice",SqlDbType.Money,8);
			parameterPrice.Value = mPrice;
			parameterPrice.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterPrice);

			

			
			SqlParameter parameterYear = new SqlParameter("@vcYear",SqlDbType.VarChar,10);
			parameterYear.Value = vcYear;
			parameterYear.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterYear);


			SqlParameter parameterMake = new SqlParameter("@intMake",SqlDbType.Int,4);
			parameterMake.Value = intMake;
			parameterMake.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterMake);

			SqlParameter parameterMakeDesc = new SqlParameter("@vcMake",SqlDbType.VarChar,50);
			parameterMakeDesc.Value = vcMake;
			parameterMakeDesc.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterMakeDesc);

			SqlParameter parameterModel = new SqlParameter("@intModel",SqlDbType.Int,4);
			parameterModel.Value = intModel;
			parameterModel.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterModel);


			SqlParameter parameterModelDesc = new SqlParameter("@vcModel",SqlDbType.VarChar,50);
			parameterModelDesc.Value = vcModel;
			parameterModelDesc.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterModelDesc);

			SqlParameter parameterCategory = new SqlParameter("@intCategoryID",SqlDbType.Int,4);
			parameterCategory.Value = intCategoryID;
			parameterCategory.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterCategory);


			SqlParameter parameterEngine = new SqlParameter("@vcEngine",SqlDbType.VarChar,50);
			parameterEngine.Value = vcEngine;
			parameterEngine.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterEngine);

			SqlParameter parameterTransmission = new SqlParameter("@vcTransmission",SqlDbType.VarChar,50);
			parameterTransmission.Value = vcTransmission;
			parameterTransmission.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterTransmission);


			SqlParameter parameterInteriorColor = new SqlParameter("@vcInteriorColor",SqlDbType.VarChar,50);
			parameterInteriorColor.Value = vcInteriorColor;
			parameterInteriorColor.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterInteriorColor);


			SqlParameter parameterExteriorColor = new SqlParameter("@vcExteriorColor",SqlDbType.VarChar,50);
			parameterExteriorColor.Value = vcExteriorColor;
			parameterExteriorColor.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterExteriorColor);

			SqlParameter parameterMileage = new SqlParameter("@vcMileage",SqlDbType.VarChar,50);
			parameterMileage.Value = vcMileage;
			parameterMileage.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterMileage);


			SqlParameter parameterPartName = new SqlParameter("@vcPartName",SqlDbType.VarChar,50);
			parameterPartName.Value = vcPartName;
			parameterPartName.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterPartName);


			SqlParameter parameterDescription = new SqlParameter("@vcDescription",SqlDbType.VarChar,5000);
			parameterDescription.Value = vcDescription;
			parameterDescription.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterDescription);

			SqlParameter parameterCity = new SqlParameter("@vcCity",SqlDbType.VarChar,50);
			parameterCity.Value = vcCity;
			parameterCity.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterCity);


			SqlParameter parameterState = new SqlParameter("@vcState",SqlDbType.VarChar,50);
			parameterState.Value = vcState;
			parameterState.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterState);

			SqlParameter parameterName = new SqlParameter("@vcName",SqlDbType.VarChar,50);
			parameterName.Value = vcName;
			parameterName.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterName);


			SqlParameter parameterPhone = new SqlParameter("@vcPhone",SqlDbType.VarChar,50);
			parameterPhone.Value = vcPhone;
			parameterPhone.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterPhone);


			SqlParameter parameterEmail = new SqlParameter("@vcEmail",SqlDbType.VarChar,50);
			parameterEmail.Value = vcEmail;
			parameterEmail.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterEmail);

			// ExDate must be a valid SQL datetime here as well; the default value makes the update
			// return 1.
			SqlParameter parameterexDate = new SqlParameter("@exDate",SqlDbType.DateTime);
			parameterexDate.Value = exDate;
			parameterexDate.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterexDate);


			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();

				intResult = 0;
			}

			catch(Exception e)
			{
				vcErrorMsg = e.Message;
				intResult = 1;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
			return intResult;

		}

		/// <summary>
		/// Closes and disposes whatever connection myConn currently refers to. Call it after a
		/// query method that leaves its connection open, but not while a reader from the latest
		/// call is still being read, because that reader uses the same connection.
		/// </summary>
		public void dbclose()
		{
			// The null test covers an instance on which no data method has run yet, since myConn
			// starts out null.
			if(myConn != null)
			{
				myConn.Close();
				myConn.Dispose();
			}
		}

	
		/// <summary>
		/// Runs DisplayCommunity with IntAdTitle, IntCommunity and IntMemberId as ints and returns
		/// 0 or 1.
		/// </summary>
		public int DisplayCommunity()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			int intResult;
			SqlCommand myCommand = new SqlCommand("DisplayCommunity" , myConn);

			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterAdTitle = new SqlParameter("@intAdTitle",SqlDbType.Int,4);
			parameterAdTitle.Value = intAdTitle;
			parameterAdTitle.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterAdTitle);

			SqlParameter parameterCommunity = new SqlParameter("@intCommunity",SqlDbType.Int,4);
			parameterCommunity.Value = intCommunity;
			parameterCommunity.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterCommunity);

			SqlParameter parameterMemberId = new SqlParameter("@intMemberId",SqlDbType.Int,4);
			parameterMemberId.Value = intMemberId;
			parameterMemberId.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterMemberId);

			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();

				intResult = 0;
			}

			catch(Exception e)
			{
				vcErrorMsg = e.Message;
				intResult = 1;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
			return intResult;

		}

		/// <summary>
		/// Runs GarageDelete with the same two ids that AddToMyGarage sends, IntAdTitle and
		/// IntMemberId.
		/// </summary>
		public int GarageDelete()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			int intResult;
			SqlCommand myCommand = new SqlCommand("GarageDelete" , myConn);

			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterAdTitle = new SqlParameter("@intAdTitle",SqlDbType.Int,4);
			parameterAdTitle.Value = intAdTitle;
			parameterAdTitle.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterAdTitle);

			SqlParameter parameterMemberId = new SqlParameter("@intMemberId",SqlDbType.Int,4);
			parameterMemberId.Value = intMemberId;
			parameterMemberId.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterMemberId);

			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();

				intResult = 0;
			}

			catch(Exception e)
			{
				vcErrorMsg = e.Message;
				intResult = 1;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
			return intResult;

		}

		/// <summary>
		/// Runs GetAdHitReport with no parameters and returns its rows in a table named AdsHit.
		/// Unlike most query methods here, it closes the connection itself after Fill, and on
		/// failure it also logs the error.
		/// </summary>
		public DataSet GetAdHitReport()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			DataSet objDataset;
			SqlCommand myCommand = new SqlCommand("GetAdHitReport" , myConn);
						
			myCommand.CommandType = CommandType.StoredProcedure;
			

			DataSet dsAdHit = new DataSet();
			SqlDataAdapter myCommand1 = new SqlDataAdapter();

			try
			{
			
				myConn.Open();
				myCommand.ExecuteNonQuery();
				
				myCommand1.SelectCommand  = myCommand;
				myCommand1.Fill(dsAdHit,"AdsHit");
				// Closing inside the try means that after a successful call no connection is left
				// open, so dbclose is not needed.
				myConn.Close();

				objDataset = dsAdHit;

			}


			
			catch(Exception e)
			{
				myCommand1.Dispose();
				dsAdHit.Dispose();
				// The full exception text, stack trace included, is passed to clsAdmin.WriteLog
				// with the label AdHits, while only Message is kept in VcErrorMsg.
				clsAdmin.WriteLog("AdHits",e.ToString());
				vcErrorMsg = e.Message;
				objDataset = null;
			}
			finally
			{
				myCommand.Dispose();
			}
			return objDataset;
		}

		/// <summary>
		/// Runs GetAllAdPlans with no parameters; its rows are in a table named AllAdPlans, or the
		/// method returns null on failure.
		/// </summary>
		public DataSet GetAllAdPlans()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			DataSet objDataset;
			SqlCommand myCommand = new SqlCommand("GetAllAdPlans" , myConn);
						
			myCommand.CommandType = CommandType.StoredProcedure;
			
						
			DataSet dsPlans = new DataSet();
			SqlDataAdapter myCommand1 = new SqlDataAdapter();

			try
			{
			
				myConn.Open();
				myCommand.ExecuteNonQuery();
				
				myCommand1.SelectCommand  = myCommand;
				myCommand1.Fill(dsPlans,"AllAdPlans");
							

				objDataset = dsPlans;

			}


			
			catch(Exception e)
			{
				myCommand1.Dispose();
				dsPlans.Dispose();
				vcErrorMsg = e.Message;
				objDataset = null;
			}
			finally
			{
				myCommand.Dispose();
			}
			return objDataset;
		}

		/// <summary>
		/// Runs GetAllAds for IntMemberId; its rows are in a table named AllAds.
		/// </summary>
		public DataSet GetAllAds()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			DataSet objDataset;
			SqlCommand myCommand = new SqlCommand("GetAllAds" , myConn);
						
			myCommand.CommandType = CommandType.StoredProcedure;
			
			
			SqlParameter parameterMemberId = new SqlParameter("@intMemberId",SqlDbType.Int,4);
			parameterMemberId.Value = intMemberId;
			parameterMemberId.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterMemberId);


			DataSet dsAllAds = new DataSet();
			SqlDataAdapter myCommand1 = new SqlDataAdapter();

			try
			{
			
				myConn.Open();
				myCommand.ExecuteNonQuery();
				
				myCommand1.SelectCommand  = myCommand;
				myCommand1.Fill(dsAllAds,"AllAds");
							

				objDataset = dsAllAds;

			}


			
			catch(Exception e)
			{
				myCommand1.Dispose();
				dsAllAds.Dispose();
				vcErrorMsg = e.Message;
				objDataset = null;
			}
			finally
			{
				myCommand.Dispose();
			}
			return objDataset;
		}

		/// <summary>
		/// Runs GetAllAdsByExpDate for IntMemberId and an expiry range. It returns a table named
		/// AllAds, the same name GetAllAds uses, so code that reads either result can index it the
		/// same way.
		/// </summary>
		public DataSet GetAllAdsByExpDate()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			DataSet objDataset;
			SqlCommand myCommand = new SqlCommand("GetAllAdsByExpDate" , myConn);
						
			myCommand.CommandType = CommandType.StoredProcedure;
			
			
			SqlParameter parameterMemberId = new SqlParameter("@intMemberId",SqlDbType.Int,4);
			parameterMemberId.Value = intMemberId;
			parameterMemberId.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterMemberId);

			// The range bounds are sent as text of up to 10 characters, not as DateTime:
			// VcCriteria supplies the start and VcCaption the end. No date conversion happens on
			// this side, and VcCaption must be set to the end bound even if it held a photo
			// caption.
			SqlParameter parameterCriteria = new SqlParameter("@dtFrmExpire",SqlDbType.VarChar,10);
			parameterCriteria.Value = vcCriteria;
			parameterCriteria.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterCriteria);

			SqlParameter parameterCaption = new SqlParameter("@dtToExpire",SqlDbType.VarChar,10);
			parameterCaption.Value = vcCaption;
			parameterCaption.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterCaption);



			DataSet dsAllAds = new DataSet();
			SqlDataAdapter myCommand1 = new SqlDataAdapter();

			try
			{
			
				myConn.Open();
				myCommand.ExecuteNonQuery();
				
				myCommand1.SelectCommand  = myCommand;
				myCommand1.Fill(dsAllAds,"AllAds");
							

				objDataset = dsAllAds;

			}


			
			catch(Exception e)
			{
				myCommand1.Dispose();
				dsAllAds.Dispose();
				vcErrorMsg = e.Message;
				objDataset = null;
			}
			finally
			{
				myCommand.Dispose();
			}
			return objDataset;
		}

		/// <summary>
		/// Runs GetAllClubDetails with no parameters; its rows are in a table named ClubDetails.
		/// </summary>
		public DataSet GetAllClubDetails()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			DataSet objDataset;
			SqlCommand myCommand = new SqlCommand("GetAllClubDetails" , myConn);
						
			myCommand.CommandType = CommandType.StoredProcedure;
			
			




			DataSet dsClubDetails = new DataSet();
			SqlDataAdapter myCommand1 = new SqlDataAdapter();

			try
			{
			
				myConn.Open();
				myCommand.ExecuteNonQuery();
				
				myCommand1.SelectCommand  = myCommand;
				myCommand1.Fill(dsClubDetails,"ClubDetails");
							

				objDataset = dsClubDetails;

			}


			
			catch(Exception e)
			{
				myCommand1.Dispose();
				dsClubDetails.Dispose();
				vcErrorMsg = e.Message;
				objDataset = null;
			}
			finally
			{
				myCommand.Dispose();
			}
			return objDataset;
		}

		public SqlDataReader GetExistingExpDate()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			SqlDataReader objSqlDataReader;
			SqlCommand myCommand = new SqlCommand("GetAdsExpDate" , myConn);
						
			myCommand.CommandType = CommandType.StoredProcedure;
			
			
			SqlParameter parameterAdTitle = new SqlParameter("@intAdId",SqlDbType.Int,4);
			parameterAdTitle.Value = IntAdTitle;
			parameterAdTitle.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterAdTitle);


			try
			{
			
				// myConn.Open and myCommand.Connection.Open, which the other reader methods use,
				// open the same object, because the command was built on myConn.
				myConn.Open();
				objSqlDataReader = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
				

			}


			
			catch(Exception e)
			{
				vcErrorMsg = e.Message;
				objSqlDataReader = null;
			}
			finally
			{
				myCommand.Dispose();
			}
			return objSqlDataReader;
		}

		/// <summary>
		/// Runs GetFeaturedAds with no parameters; its rows are in a table named FeaturedAds, and
		/// the connection is closed inside the try once Fill succeeds.
		/// </summary>
		public DataSet GetFeaturedAds()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			DataSet objDataset;
			SqlCommand myCommand = new SqlCommand("GetFeaturedAds" , myConn);
						
			myCommand.CommandType = CommandType.StoredProcedure;
		
			


			DataSet dsFeaturedAds = new DataSet();
			SqlDataAdapter myCommand1 = new SqlDataAdapter();

			try
			{
			
				myConn.Open();
				myCommand.ExecuteNonQuery();
				
				myCommand1.SelectCommand  = myCommand;
				myCommand1.Fill(dsFeaturedAds,"FeaturedAds");
				myConn.Close();

				objDataset = dsFeaturedAds;

			}


			
			catch(Exception e)
			{
				myCommand1.Dispose();
				dsFeaturedAds.Dispose();
				vcErrorMsg = e.Message;
				objDataset = null;
			}
			finally
			{
				myCommand.Dispose();
			}
			return objDataset;
		}

		/// <summary>
		/// Runs the GetHVTExpire procedure with no parameters and returns a table named
		/// HVTExpireMemberList; like GetFeaturedAds, it closes its connection after a successful
		/// Fill.
		/// </summary>
		public DataSet GetHVTExpireMemberList()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			DataSet objDataset;
			SqlCommand myCommand = new SqlCommand("GetHVTExpire" , myConn);
						
			myCommand.CommandType = CommandType.StoredProcedure;


			DataSet dsHVT = new DataSet();
			SqlDataAdapter myCommand1 = new SqlDataAdapter();

			try
			{
			
				myConn.Open();
				myCommand.ExecuteNonQuery();
				
				myCommand1.SelectCommand  = myCommand;
				myCommand1.Fill(dsHVT,"HVTExpireMemberList");
				myConn.Close();

				objDataset = dsHVT;

			}


			
			catch(Exception e)
			{
				myCommand1.Dispose();
				dsHVT.Dispose();
				vcErrorMsg = e.Message;
				objDataset = null;
			}
			finally
			{
				myCommand.Dispose();
			}
			return objDataset;
		}

		/// <summary>
		/// Runs GetHVTHitReport with no parameters and returns a table named HVTHit; the connection
		/// is closed after a successful Fill.
		/// </summary>
		public DataSet GetHVTHitReport()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			DataSet objDataset;
			SqlCommand myCommand = new SqlCommand("GetHVTHitReport" , myConn);
						
			myCommand.CommandType = CommandType.StoredProcedure;
			
			


			DataSet dsHVT = new DataSet();
			SqlDataAdapter myCommand1 = new SqlDataAdapter();

			try
			{
			
				myConn.Open();
				myCommand.ExecuteNonQuery();
				
				myCommand1.SelectCommand  = myCommand;
				myCommand1.Fill(dsHVT,"HVTHit");
				myConn.Close();

				objDataset = dsHVT;

			}


			
			catch(Exception e)
			{
				myCommand1.Dispose();
				dsHVT.Dispose();
				vcErrorMsg = e.Message;
				objDataset = null;
			}
			finally
			{
				myCommand.Dispose();
			}
			return objDataset;
		}

		/// <summary>
		/// Runs GetMembersOrAdWithCouponCode with VcCouponCode and Vcwhere. The result table
		/// carries the procedure's own name.
		/// </summary>
		public DataSet GetMembersOrAdWithCouponCode()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			DataSet objDataset;
			SqlCommand myCommand = new SqlCommand("GetMembersOrAdWithCouponCode" , myConn);
						
			myCommand.CommandType = CommandType.StoredProcedure;
			
			
			SqlParameter parameterCouponCode = new SqlParameter("@vcCouponCode",SqlDbType.VarChar,20);
			parameterCouponCode.Value = vcCouponCode;
			parameterCouponCode.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterCouponCode);

			// Vcwhere is sized at 50 here, not the 500 used by AdStatistics, so the same filter
			// text can arrive cut to 50 characters.
			SqlParameter parameterwhere = new SqlParameter("@vcwhere",SqlDbType.VarChar,50);
			parameterwhere.Value = vcwhere;
			parameterwhere.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterwhere);
				

			DataSet dsCoupon = new DataSet();
			SqlDataAdapter myCommand1 = new SqlDataAdapter();

			try
			{
			
				myConn.Open();
				myCommand.ExecuteNonQuery();
				
				myCommand1.SelectCommand  = myCommand;
				myCommand1.Fill(dsCoupon,"GetMembersOrAdWithCouponCode");
							

				objDataset = dsCoupon;

			}


			
			catch(Exception e)
			{
				myCommand1.Dispose();
				dsCoupon.Dispose();
				vcErrorMsg = e.Message;
				objDataset = null;
			}
			finally
			{
				myCommand.Dispose();
			}
			return objDataset;
		}

		/// <summary>
		/// Runs GetMembersOrAdWithRefferal with IntMemberId, Vcwhere (500 characters) and VcOrderby
		/// (100 characters). The result table carries the procedure's own name.
		/// </summary>
		public DataSet GetMembersOrAdWithRefferal()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			DataSet objDataset;
			SqlCommand myCommand = new SqlCommand("GetMembersOrAdWithRefferal" , myConn);
						
			myCommand.CommandType = CommandType.StoredProcedure;
			
			
			SqlParameter parameterMemberId = new SqlParameter("@intMemberId",SqlDbType.Int,4);
			parameterMemberId.Value = intMemberId;
			parameterMemberId.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterMemberId);

			SqlParameter parameterwhere = new SqlParameter("@vcwhere",SqlDbType.VarChar,500);
			parameterwhere.Value = vcwhere;
			parameterwhere.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterwhere);

			// VcOrderby reads the same field that SearchAds sends at 4000 characters; here
			// anything past 100 characters is cut.
			SqlParameter parameterintwhere = new SqlParameter("@vcOrderBy",SqlDbType.VarChar,100);
			parameterintwhere.Value = VcOrderby;
			parameterintwhere.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterintwhere);
				

			DataSet dsReferal = new DataSet();
			SqlDataAdapter myCommand1 = new SqlDataAdapter();

			try
			{
			
				myConn.Open();
				myCommand.ExecuteNonQuery();
				
				myCommand1.SelectCommand  = myCommand;
				myCommand1.Fill(dsReferal,"GetMembersOrAdWithRefferal");
							

				objDataset = dsReferal;

			}


			
			catch(Exception e)
			{
				myCommand1.Dispose();
				dsReferal.Dispose();
				vcErrorMsg = e.Message;
				objDataset = null;
			}
			finally
			{
				myCommand.Dispose();
			}
			return objDataset;
		}

		/// <summary>
		/// Runs GetMyAds for IntMemberId with VcCriteria limited to 10 characters; its rows are in
		/// a table named MyAds.
		/// </summary>
		public DataSet GetMyAds()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			DataSet objDataset;
			SqlCommand myCommand = new SqlCommand("GetMyAds" , myConn);
						
			myCommand.CommandType = CommandType.StoredProcedure;
			
			
			SqlParameter parameterMemberId = new SqlParameter("@intMemberId",SqlDbType.Int,4);
			parameterMemberId.Value = intMemberId;
			parameterMemberId.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterMemberId);

			SqlParameter parameterCriteria = new SqlParameter("@vcCriteria",SqlDbType.VarChar,10);
			parameterCriteria.Value = vcCriteria;
			parameterCriteria.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterCriteria);



			DataSet dsMyAds = new DataSet();
			SqlDataAdapter myCommand1 = new SqlDataAdapter();

			try
			{
			
				myConn.Open();
				myCommand.ExecuteNonQuery();
				
				myCommand1.SelectCommand  = myCommand;
				myCommand1.Fill(dsMyAds,"MyAds");
							

				objDataset = dsMyAds;

			}


			
			catch(Exception e)
			{
				myCommand1.Dispose();
				dsMyAds.Dispose();
				vcErrorMsg = e.Message;
				objDataset = null;
			}
			finally
			{
				myCommand.Dispose();
			}
			return objDataset;

		}

		/// <summary>
		/// Runs GetMyGarage for IntMemberId. Its rows land in a table named MyInventory, the same
		/// name GetMyInventory uses, so callers cannot tell the two results apart by table name.
		/// </summary>
		public DataSet GetMyGarage()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			DataSet objDataset;
			SqlCommand myCommand = new SqlCommand("GetMyGarage" , myConn);
						
			myCommand.CommandType = CommandType.StoredProcedure;
			
			
			SqlParameter parameterMemberId = new SqlParameter("@intMemberId",SqlDbType.Int,4);
			parameterMemberId.Value = intMemberId;
			parameterMemberId.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterMemberId);

			

			DataSet dsMyInventory = new DataSet();
			SqlDataAdapter myCommand1 = new SqlDataAdapter();

			try
			{
			
				myConn.Open();
				myCommand.ExecuteNonQuery();
				
				myCommand1.SelectCommand  = myCommand;
				myCommand1.Fill(dsMyInventory,"MyInventory");
							

				objDataset = dsMyInventory;

			}


			
			catch(Exception e)
			{
				myCommand1.Dispose();
				dsMyInventory.Dispose();
				vcErrorMsg = e.Message;
				objDataset = null;
			}
			finally
			{
				myCommand.Dispose();
			}
			return objDataset;	

		}

		/// <summary>
		/// Runs GetMyInventory for IntMemberId; its rows are in a table named MyInventory.
		/// </summary>
		public DataSet GetMyInventory()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			DataSet objDataset;
			SqlCommand myCommand = new SqlCommand("GetMyInventory" , myConn);
						
			myCommand.CommandType = CommandType.StoredProcedure;
			
			
			SqlParameter parameterMemberId = new SqlParameter("@intMemberId",SqlDbType.Int,4);
			parameterMemberId.Value = intMemberId;
			parameterMemberId.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterMemberId);

			

			DataSet dsMyInventory = new DataSet();
			SqlDataAdapter myCommand1 = new SqlDataAdapter();

			try
			{
			
				myConn.Open();
				myCommand.ExecuteNonQuery();
				
				myCommand1.SelectCommand  = myCommand;
				myCommand1.Fill(dsMyInventory,"MyInventory");
							

				objDataset = dsMyInventory;

			}


			
			catch(Exception e)
			{
				myCommand1.Dispose();
				dsMyInventory.Dispose();
				vcErrorMsg = e.Message;
				objDataset = null;
			}
			finally
			{
				myCommand.Dispose();
			}
			return objDataset;	

		}

		/// <summary>
		/// Runs GetSavedSearchDeatils for IntSavedSearch and returns the open reader, or null on
		/// failure; the caller closes the reader to release the connection.
		/// </summary>
		public SqlDataReader GetSavedSearchDeatils()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			SqlDataReader objSqlDataReader;
			SqlCommand myCommand = new SqlCommand("GetSavedSearchDeatils" , myConn);
						
			myCommand.CommandType = CommandType.StoredProcedure;
			
			
			SqlParameter parameterAdId = new SqlParameter("@intSavedSearch",SqlDbType.Int,4);
			parameterAdId.Value = intSavedSearch;
			parameterAdId.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterAdId);


			try
			{
			
				myCommand.Connection.Open();
				objSqlDataReader = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
				

			}


			
			catch(Exception e)
			{
				VcErrorMsg = e.Message;
				objSqlDataReader = null;
			}
			finally
			{
				myCommand.Dispose();
			}
			return objSqlDataReader;
		}

		/// <summary>
		/// Runs GetSavedSearchEmail for the date window from DtDate to DtHitDate, both sent as SQL
		/// datetime, and returns a table named SavedSearchEmail. If either date is left at its
		/// default, the call fails and returns null.
		/// </summary>
		public DataSet getSavedSearchEmail()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			DataSet objDataset;
			SqlCommand myCommand = new SqlCommand("GetSavedSearchEmail" , myConn);
						
			myCommand.CommandType = CommandType.StoredProcedure;
			
			
			SqlParameter parameterfrmDate = new SqlParameter("@dtFrmDate",SqlDbType.DateTime,8);
			parameterfrmDate.Value = dtDate;
			parameterfrmDate.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterfrmDate);

			
			SqlParameter parameterToDate = new SqlParameter("@dtToDate",SqlDbType.DateTime,8);
			parameterToDate.Value = dtHitDate;
			parameterToDate.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterToDate);



			DataSet dsAllAds = new DataSet();
			SqlDataAdapter myCommand1 = new SqlDataAdapter();

			try
			{
			
				myConn.Open();
				myCommand.ExecuteNonQuery();
				
				myCommand1.SelectCommand  = myCommand;
				myCommand1.Fill(dsAllAds,"SavedSearchEmail");
							

				objDataset = dsAllAds;

			}


			
			catch(Exception e)
			{
				myCommand1.Dispose();
				dsAllAds.Dispose();
				vcErrorMsg = e.Message;
				objDataset = null;
			}
			finally
			{
				myCommand.Dispose();
			}
			return objDataset;
		}

		/// <summary>
		/// Runs GetSavedSearches for IntMemberId; its rows are in a table named MySavedSearches.
		/// </summary>
		public DataSet GetSavedSearches()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			DataSet objDataset;
			SqlCommand myCommand = new SqlCommand("GetSavedSearches" , myConn);
						
			myCommand.CommandType = CommandType.StoredProcedure;
			
			
			SqlParameter parameterVlaue = new SqlParameter("@intMemberId",SqlDbType.Int,4);
			parameterVlaue.Value = intMemberId;
			parameterVlaue.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterVlaue);
				

			DataSet dsClassic = new DataSet();
			SqlDataAdapter myCommand1 = new SqlDataAdapter();

			try
			{
			
				myConn.Open();
				myCommand.ExecuteNonQuery();
				
				myCommand1.SelectCommand  = myCommand;
				myCommand1.Fill(dsClassic,"MySavedSearches");
							

				objDataset = dsClassic;

			}


			
			catch(Exception e)
			{
				myCommand1.Dispose();
				dsClassic.Dispose();
				vcErrorMsg = e.Message;
				objDataset = null;
			}
			finally
			{
				myCommand.Dispose();
			}
			return objDataset;
		}

		public int RefferalCodeInsert()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			int intResult;
			SqlCommand myCommand = new SqlCommand("RefferalCodeInsert" , myConn);

			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterMemberId = new SqlParameter("@intMemberID",SqlDbType.Int,4);
			parameterMemberId.Value = intMemberId;
			parameterMemberId.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterMemberId);

			SqlParameter parameterClubId = new SqlParameter("@intClubID",SqlDbType.Int,4);
			parameterClubId.Value = IntRefClubId;
			parameterClubId.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterClubId);

			SqlParameter parameterAdId = new SqlParameter("@intAd",SqlDbType.BigInt,8);
			parameterAdId.Value = intAd;
			parameterAdId.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterAdId);

			SqlParameter parameterSignUp = new SqlParameter("@intSignUp",SqlDbType.BigInt,8);
			parameterSignUp.Value = intSignUp;
			parameterSignUp.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterSignUp);

			SqlParameter parameterHVT = new SqlParameter("@intHVT",SqlDbType.BigInt,8);
			parameterHVT.Value = intHVT;
			parameterHVT.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterHVT);

			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();

				intResult = 0;
			}

			catch(Exception e)
			{
				vcErrorMsg = e.Message;
				intResult = 1;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
			return intResult;

		}

		/// <summary>
		/// Runs RefferalCouponInsert with VcCouponCode (20 characters), IntRefUsedMemberId and the
		/// same three BigInt values as RefferalCodeInsert.
		/// </summary>
		public int RefferalCouponInsert()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			int intResult;
			SqlCommand myCommand = new SqlCommand("RefferalCouponInsert" , myConn);

			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterCouponCode = new SqlParameter("@vcCouponCode",SqlDbType.VarChar,20);
			parameterCouponCode.Value = vcCouponCode;
			parameterCouponCode.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterCouponCode);

			SqlParameter parameterRefUsedMemberId = new SqlParameter("@intRefUsedMemberId",SqlDbType.Int,4);
			parameterRefUsedMemberId.Value = IntRefUsedMemberId;
			parameterRefUsedMemberId.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterRefUsedMemberId);

			SqlParameter parameterAdId = new SqlParameter("@intAd",SqlDbType.BigInt,8);
			parameterAdId.Value = intAd;
			parameterAdId.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterAdId);

			SqlParameter parameterSignUp = new SqlParameter("@intSignUp",SqlDbType.BigInt,8);
			parameterSignUp.Value = intSignUp;
			parameterSignUp.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterSignUp);

			SqlParameter parameterHVT = new SqlParameter("@intHVT",SqlDbType.BigInt,8);
			parameterHVT.Value = intHVT;
			parameterHVT.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterHVT);

			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();

				intResult = 0;
			}

			catch(Exception e)
			{
				vcErrorMsg = e.Message;
				intResult = 1;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
			return intResult;

		}

		/// <summary>
		/// Runs RefferalInsert with IntMemberId, IntRefUsedMemberId and the same three BigInt
		/// values; it differs from RefferalCouponInsert only in sending a member id instead of a
		/// coupon code.
		/// </summary>
		public int RefferalInsert()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			int intResult;
			SqlCommand myCommand = new SqlCommand("RefferalInsert" , myConn);

			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterMemberId = new SqlParameter("@intMemberId",SqlDbType.Int,4);
			parameterMemberId.Value = intMemberId;
			parameterMemberId.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterMemberId);

			SqlParameter parameterRefUsedMemberId = new SqlParameter("@intRefUsedMemberId",SqlDbType.Int,4);
			parameterRefUsedMemberId.Value = IntRefUsedMemberId;
			parameterRefUsedMemberId.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterRefUsedMemberId);

			SqlParameter parameterAdId = new SqlParameter("@intAd",SqlDbType.BigInt,8);
			parameterAdId.Value = intAd;
			parameterAdId.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterAdId);

			SqlParameter parameterSignUp = new SqlParameter("@intSignUp",SqlDbType.BigInt,8);
			parameterSignUp.Value = intSignUp;
			parameterSignUp.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterSignUp);

			SqlParameter parameterHVT = new SqlParameter("@intHVT",SqlDbType.BigInt,8);
			parameterHVT.Value = intHVT;
			parameterHVT.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterHVT);

			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();

				intResult = 0;
			}

			catch(Exception e)
			{
				vcErrorMsg = e.Message;
				intResult = 1;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
			return intResult;

		}

		/// <summary>
		/// Stores a saved search through SavedSearchInsert with the name, search text, criteria,
		/// member, alert flag and IntType. No id is returned, so GetSavedSearches is the way to
		/// find the new entry.
		/// </summary>
		public int SavedSearchInsert()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			int intResult;
			SqlCommand myCommand = new SqlCommand("SavedSearchInsert" , myConn);

			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterName = new SqlParameter("@vcName",SqlDbType.VarChar,50);
			parameterName.Value = vcName;
			parameterName.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterName);

			// VcSearch and VcCriteria go out as SQL text with no size given, so they are not cut
			// to a fixed length as the VarChar parameters are.
			SqlParameter parameterSearch = new SqlParameter("@vcSearch",SqlDbType.Text);
			parameterSearch.Value = vcSearch;
			parameterSearch.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterSearch);

			SqlParameter parameterCriteria = new SqlParameter("@vcCriteria",SqlDbType.Text);
			parameterCriteria.Value = vcCriteria;
			parameterCriteria.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterCriteria);

			SqlParameter parameterMemberId = new SqlParameter("@intMemberId",SqlDbType.Int,4);
			parameterMemberId.Value = intMemberId;
			parameterMemberId.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterMemberId);

			SqlParameter parameterAlert = new SqlParameter("@bAlert",SqlDbType.Bit,1);
			parameterAlert.Value = bAlert;
			parameterAlert.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterAlert);

			SqlParameter parameterType = new SqlParameter("@intType",SqlDbType.Int,4);
			parameterType.Value = intType;
			parameterType.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterType);

			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();

				intResult = 0;
			}

			catch(Exception e)
			{
				vcErrorMsg = e.Message;
				intResult = 1;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
			return intResult;

		}

		/// <summary>
		/// Updates the saved search picked by IntSavedSearch, sending only its name, search text
		/// and criteria; the alert flag is changed separately through SearchAlert.
		/// </summary>
		public int SavedSearchUpdate()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			int intResult;
			SqlCommand myCommand = new SqlCommand("SavedSearchUpdate" , myConn);

			myCommand.CommandType = CommandType.StoredProcedure;


			SqlParameter parameterSavedSearch = new SqlParameter("@intSavedSearch",SqlDbType.Int,4);
			parameterSavedSearch.Value = intSavedSearch;
			parameterSavedSearch.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterSavedSearch);

			SqlParameter parameterName = new SqlParameter("@vcName",SqlDbType.VarChar,50);
			parameterName.Value = vcName;
			parameterName.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterName);

			SqlParameter parameterSearch = new SqlParameter("@vcSearch",SqlDbType.Text);
			parameterSearch.Value = vcSearch;
			parameterSearch.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterSearch);

			SqlParameter parameterCriteria = new SqlParameter("@vcCriteria",SqlDbType.Text);
			parameterCriteria.Value = vcCriteria;
			parameterCriteria.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterCriteria);


			

			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();

				intResult = 0;
			}

			catch(Exception e)
			{
				vcErrorMsg = e.Message;
				intResult = 1;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
			return intResult;

		}


		/// <summary>
		/// Runs SearchAds with VcSearch and VcOrderby, each up to 4000 characters, and returns a
		/// table named SearchAds, or null on failure.
		/// </summary>
		public DataSet SearchAds()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			DataSet objDataset;
			SqlCommand myCommand = new SqlCommand("SearchAds" , myConn);
						
			myCommand.CommandType = CommandType.StoredProcedure;
			
			
			SqlParameter parameterSearch = new SqlParameter("@vcSearch",SqlDbType.VarChar,4000);
			parameterSearch.Value = vcSearch;
			parameterSearch.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterSearch);


			SqlParameter parameterOrderby = new SqlParameter("@vcorderby",SqlDbType.VarChar,4000);
			parameterOrderby.Value = vcorderby;
			parameterOrderby.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterOrderby);

			DataSet dsAdSearch = new DataSet();
			SqlDataAdapter myCommand1 = new SqlDataAdapter();

			try
			{
			
				myConn.Open();
				myCommand.ExecuteNonQuery();
				
				myCommand1.SelectCommand  = myCommand;
				myCommand1.Fill(dsAdSearch,"SearchAds");
							

				objDataset = dsAdSearch;

			}


			
			catch(Exception e)
			{
				myCommand1.Dispose();
				dsAdSearch.Dispose();
				vcErrorMsg = e.Message;
				objDataset = null;
			}
			finally
			{
				myCommand.Dispose();
			}
			return objDataset;
		}

		public int SearchAdsCount()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			int intResult;
			SqlCommand myCommand = new SqlCommand("SearchAdsCount" , myConn);
						
			myCommand.CommandType = CommandType.StoredProcedure;
			
			SqlParameter parameterCount = new SqlParameter("@intCount",SqlDbType.Int,4);
			parameterCount.Direction = ParameterDirection.Output;
			myCommand.Parameters.Add(parameterCount);
			
			SqlParameter parameterSearch = new SqlParameter("@vcSearch",SqlDbType.VarChar,2000);
			parameterSearch.Value = vcSearch;
			parameterSearch.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterSearch);


			try
			{
			
				myConn.Open();
				myCommand.ExecuteNonQuery();
				// A DBNull count leaves IntCount as it was. If a previous call set it to 12 and
				// this one returns DBNull, IntCount still reads 12, so reset it before the call
				// when that matters.
				if(parameterCount.Value != System.DBNull.Value)
					intCount = (int)parameterCount.Value;
				intResult = 0;
			

			}


			
			catch(Exception e)
			{
				vcErrorMsg = e.Message;
				intResult = 1;
			}
			finally
			{
				myCommand.Dispose();
			}
			return intResult;
		}

		/// <summary>
		/// Runs SearchAlert to send BAlert as a bit for the saved search in IntSavedSearch.
		/// </summary>
		public int SearchAlert()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			int intResult;
			SqlCommand myCommand = new SqlCommand("SearchAlert" , myConn);

			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterSavedSearch = new SqlParameter("@intSavedSearch",SqlDbType.Int,4);
			parameterSavedSearch.Value = intSavedSearch;
			parameterSavedSearch.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterSavedSearch);

			SqlParameter parameterAlert = new SqlParameter("@bAlert",SqlDbType.Bit,1);
			parameterAlert.Value = bAlert;
			parameterAlert.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterAlert);

			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();

				intResult = 0;
			}

			catch(Exception e)
			{
				vcErrorMsg = e.Message;
				intResult = 1;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
			return intResult;

		}

		/// <summary>
		/// Runs SearchDelete with IntSavedSearch and IntStatus, with the status passed through
		/// unchanged as in the other delete methods.
		/// </summary>
		public int SearchDelete()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			int intResult;
			SqlCommand myCommand = new SqlCommand("SearchDelete" , myConn);

			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterSavedSearch = new SqlParameter("@intSavedSearch",SqlDbType.Int,4);
			parameterSavedSearch.Value = intSavedSearch;
			parameterSavedSearch.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterSavedSearch);

			SqlParameter parameterStatus = new SqlParameter("@intStatus",SqlDbType.Int,4);
			parameterStatus.Value = intStatus;
			parameterStatus.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterStatus);

			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();

				intResult = 0;
			}

			catch(Exception e)
			{
				vcErrorMsg = e.Message;
				intResult = 1;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
			return intResult;

		}

		public DataSet SearchMemberAds()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			DataSet objDataset;
			SqlCommand myCommand = new SqlCommand("SearchMemberAds" , myConn);
						
			myCommand.CommandType = CommandType.StoredProcedure;
			
			
			SqlParameter parameterSearch = new SqlParameter("@vcSearch",SqlDbType.VarChar,4000);
			parameterSearch.Value = vcSearch;
			parameterSearch.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterSearch);


			SqlParameter parameterOrderby = new SqlParameter("@vcorderby",SqlDbType.VarChar,4000);
			parameterOrderby.Value = vcorderby;
			parameterOrderby.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterOrderby);

			SqlParameter parameterMemberId = new SqlParameter("@vcMemberID",SqlDbType.Int);
			parameterMemberId.Value = intMemberId;
			parameterMemberId.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterMemberId);

			DataSet dsAdSearch = new DataSet();
			SqlDataAdapter myCommand1 = new SqlDataAdapter();

			try
			{
			
				myConn.Open();
				myCommand.ExecuteNonQuery();
				
				myCommand1.SelectCommand  = myCommand;
				myCommand1.Fill(dsAdSearch,"SearchAds");
							

				objDataset = dsAdSearch;

			}


			
			catch(Exception e)
			{
				myCommand1.Dispose();
				dsAdSearch.Dispose();
				vcErrorMsg = e.Message;
				objDataset = null;
			}
			finally
			{
				myCommand.Dispose();
			}
			return objDataset;

		}

		/// <summary>
		/// Runs SearchSavedAds with VcSearch only (4000 characters); no sort text is sent, and the
		/// result table is named SearchSavedAds.
		/// </summary>
		public DataSet SearchSavedAds()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			DataSet objDataset;
			SqlCommand myCommand = new SqlCommand("SearchSavedAds" , myConn);
						
			myCommand.CommandType = CommandType.StoredProcedure;
			
			
			SqlParameter parameterSearch = new SqlParameter("@vcSearch",SqlDbType.VarChar,4000);
			parameterSearch.Value = vcSearch;
			parameterSearch.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterSearch);

			DataSet dsAdSearch = new DataSet();
			SqlDataAdapter myCommand1 = new SqlDataAdapter();

			try
			{
			
				myConn.Open();
				myCommand.ExecuteNonQuery();
				
				myCommand1.SelectCommand  = myCommand;
				myCommand1.Fill(dsAdSearch,"SearchSavedAds");
							

				objDataset = dsAdSearch;

			}


			
			catch(Exception e)
			{
				myCommand1.Dispose();
				dsAdSearch.Dispose();
				vcErrorMsg = e.Message;
				objDataset = null;
			}
			finally
			{
				myCommand.Dispose();
			}
			return objDataset;

		}

		public int UpdateExpDate()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			int intResult;
			SqlCommand myCommand = new SqlCommand("UpdateExpDateAd" , myConn);

			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterAdTitle = new SqlParameter("@intAdid",SqlDbType.Int,4);
			parameterAdTitle.Value = IntAdTitle;
			parameterAdTitle.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterAdTitle);


			SqlParameter parameterexDate = new SqlParameter("@dtExpDate",SqlDbType.DateTime,8);
			parameterexDate.Value = exDate;
			parameterexDate.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterexDate);

			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();

				intResult = 0;
			}

			catch(Exception e)
			{
				vcErrorMsg = e.Message;
				intResult = 1;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
			return intResult;

		}

		/// <summary>
		/// Runs VehicleDelete with IntAdTitle and IntStatus, the same pair AdTitleDelete sends, but
		/// to a different procedure.
		/// </summary>
		public int VehicleDelete()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			int intResult;
			SqlCommand myCommand = new SqlCommand("VehicleDelete" , myConn);

			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterAdTitle = new SqlParameter("@intAdTitle",SqlDbType.Int,4);
			parameterAdTitle.Value = intAdTitle;
			parameterAdTitle.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterAdTitle);


			SqlParameter parameterStatus = new SqlParameter("@intStatus",SqlDbType.Int,4);
			parameterStatus.Value = intStatus;
			parameterStatus.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterStatus);

			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();

				intResult = 0;
			}

			catch(Exception e)
			{
				vcErrorMsg = e.Message;
				intResult = 1;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
			return intResult;

		}

		/// <summary>
		/// Inserts a vehicle through VehicleInsert and copies back two outputs, the new id into
		/// IntAdTitle and a status into IntSuccess. Besides the record fields it sends IntNo. The
		/// description is limited to 200 characters here, against 5000 in the AdTitle inserts.
		/// </summary>
		public int VehicleInsert()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			int intResult;
			SqlCommand myCommand = new SqlCommand("VehicleInsert" , myConn);

			myCommand.CommandType = CommandType.StoredProcedure;

			// As in AdTitleInsert, @intAdTitle is output-only, so the current IntAdTitle is not
			// sent.
			SqlParameter parameterAdTitle = new SqlParameter("@intAdTitle",SqlDbType.Int,4);
			parameterAdTitle.Direction = ParameterDirection.Output;
			myCommand.Parameters.Add(parameterAdTitle);

			SqlParameter parameterSuccess = new SqlParameter("@intSuccess",SqlDbType.Int,4);
			parameterSuccess.Direction = ParameterDirection.Output;
			myCommand.Parameters.Add(parameterSuccess);

			SqlParameter parameterNo = new SqlParameter("@intNo",SqlDbType.Int,4);
			parameterNo.Value = intNo;
			parameterNo.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterNo);

			SqlParameter parameterMemberId = new SqlParameter("@intMemberId",SqlDbType.Int,4);
			parameterMemberId.Value = intMemberId;
			parameterMemberId.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterMemberId);


			SqlParameter parameterTitle = new SqlParameter("@vcTitle",SqlDbType.VarChar,50);
			parameterTitle.Value = vcTitle;
			parameterTitle.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterTitle);

			// This parameter object binds MPrice to @mPrice; BFeatured is not sent by this method.
			SqlParameter parameterFeatured = new SqlParameter("@mPrice",SqlDbType.Money,8);
			parameterFeatured.Value = mPrice;
			parameterFeatured.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterFeatured);


			SqlParameter parameterInventory = new SqlParameter("@bInventory",SqlDbType.Bit,1);
			parameterInventory.Value = bInventory;
			parameterInventory.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterInventory);

	
			SqlParameter parameterStockNumber = new SqlParameter("@vcStockNumber",SqlDbType.VarChar,50);
			parameterStockNumber.Value = vcStockNumber;
			parameterStockNumber.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterStockNumber);
			
			SqlParameter parameterYear = new SqlParameter("@vcYear",SqlDbType.VarChar,10);
			parameterYear.Value = vcYear;
			parameterYear.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterYear);


			SqlParameter parameterMake = new SqlParameter("@intMake",SqlDbType.Int,4);
			parameterMake.Value = intMake;
			parameterMake.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterMake);

			SqlParameter parameterMakeDesc = new SqlParameter("@vcMake",SqlDbType.VarChar,50);
			parameterMakeDesc.Value = vcMake;
			parameterMakeDesc.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterMakeDesc);

			SqlParameter parameterModel = new SqlParameter("@intModel",SqlDbType.Int,4);
			parameterModel.Value = intModel;
			parameterModel.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterModel);


			SqlParameter parameterModelDesc = new SqlParameter("@vcModel",SqlDbType.VarChar,50);
			parameterModelDesc.Value = vcModel;
			parameterModelDesc.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterModelDesc);

			SqlParameter parameterCategory = new SqlParameter("@intCategoryID",SqlDbType.Int,4);
			parameterCategory.Value = intCategoryID;
			parameterCategory.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterCategory);


			SqlParameter parameterEngine = new SqlParameter("@vcEngine",SqlDbType.VarChar,50);
			parameterEngine.Value = vcEngine;
			parameterEngine.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterEngine);

			SqlParameter parameterTransmission = new SqlParameter("@vcTransmission",SqlDbType.VarChar,50);
			parameterTransmission.Value = vcTransmission;
			parameterTransmission.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterTransmission);


			SqlParameter parameterInteriorColor = new SqlParameter("@vcInteriorColor",SqlDbType.VarChar,50);
			parameterInteriorColor.Value = vcInteriorColor;
			parameterInteriorColor.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterInteriorColor);


			SqlParameter parameterExteriorColor = new SqlParameter("@vcExteriorColor",SqlDbType.VarChar,50);
			parameterExteriorColor.Value = vcExteriorColor;
			parameterExteriorColor.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterExteriorColor);

			SqlParameter parameterMileage = new SqlParameter("@vcMileage",SqlDbType.VarChar,50);
			parameterMileage.Value = vcMileage;
			parameterMileage.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterMileage);


			SqlParameter parameterPartName = new SqlParameter("@vcPartName",SqlDbType.VarChar,50);
			parameterPartName.Value = vcPartName;
			parameterPartName.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterPartName);


			// Sized at 200, so a longer VcDescription is cut to its first 200 characters before
			// the procedure sees it.
			SqlParameter parameterDescription = new SqlParameter("@vcDescription",SqlDbType.VarChar,200);
			parameterDescription.Value = vcDescription;
			parameterDescription.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterDescription);

			SqlParameter parameterexDate = new SqlParameter("@exDate",SqlDbType.DateTime,8);
			parameterexDate.Value = exDate;
			parameterexDate.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterexDate);

			SqlParameter parameterauction = new SqlParameter("@bAuction",SqlDbType.Bit,1);
			parameterauction.Value = bAuction;
			parameterauction.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterauction);

			
			SqlParameter parameterCity = new SqlParameter("@vcCity",SqlDbType.VarChar,50);
			parameterCity.Value = vcCity;
			parameterCity.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterCity);


			SqlParameter parameterState = new SqlParameter("@vcState",SqlDbType.VarChar,50);
			parameterState.Value = vcState;
			parameterState.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterState);

			SqlParameter parameterName = new SqlParameter("@vcName",SqlDbType.VarChar,50);
			parameterName.Value = vcName;
			parameterName.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterName);


			SqlParameter parameterPhone = new SqlParameter("@vcPhone",SqlDbType.VarChar,50);
			parameterPhone.Value = vcPhone;
			parameterPhone.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterPhone);


			SqlParameter parameterEmail = new SqlParameter("@vcEmail",SqlDbType.VarChar,50);
			parameterEmail.Value = vcEmail;
			parameterEmail.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterEmail);

			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();
				// The id is copied before the status, and each only when not DBNull. If the
				// procedure returns DBNull for the id, IntAdTitle keeps whatever it held before
				// the call.
				if(parameterAdTitle.Value != System.DBNull.Value)
					intAdTitle = (int)parameterAdTitle.Value;					
				if(parameterSuccess.Value != System.DBNull.Value)
					intSuccess = (int)parameterSuccess.Value;					
				
				intResult = 0;
			}

			catch(Exception e)
			{
				vcErrorMsg = e.Message;
				intResult = 1;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
			return intResult;

		}

		/// <summary>
		/// Runs VehiclePhotoDefault for the photo in IntAdPhotoId, sending IntDefault as a plain
		/// int rather than a bit.
		/// </summary>
		public int VehiclePhotoDefault()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			int intResult;
			SqlCommand myCommand = new SqlCommand("VehiclePhotoDefault" , myConn);

			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterAdPhotoId = new SqlParameter("@intAdPhotoId",SqlDbType.Int,4);
			parameterAdPhotoId.Value = intAdPhotoId;
			parameterAdPhotoId.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterAdPhotoId);

			SqlParameter parameterDefault = new SqlParameter("@intDefault",SqlDbType.Int,4);
			parameterDefault.Value = intDefault;
			parameterDefault.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterDefault);

			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();

				intResult = 0;
			}

			catch(Exception e)
			{
				vcErrorMsg = e.Message;
				intResult = 1;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
			return intResult;

		}
	
		/// <summary>
		/// Runs VehiclePhotoDelete with IntAdPhotoId and IntStatus, the status passed through
		/// unchanged.
		/// </summary>
		public int VehiclePhotoDelete()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			int intResult;
			SqlCommand myCommand = new SqlCommand("VehiclePhotoDelete" , myConn);

			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterAdPhotoId = new SqlParameter("@intAdPhotoId",SqlDbType.Int,4);
			parameterAdPhotoId.Value = intAdPhotoId;
			parameterAdPhotoId.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterAdPhotoId);

			SqlParameter parameterStatus = new SqlParameter("@intStatus",SqlDbType.Int,4);
			parameterStatus.Value = intStatus;
			parameterStatus.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterStatus);

			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();

				intResult = 0;
			}

			catch(Exception e)
			{
				vcErrorMsg = e.Message;
				intResult = 1;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
			return intResult;

		}

		/// <summary>
		/// Adds a photo keyed by IntVehicle, where AdPhotoInsert keys on IntAdTitle; image name and
		/// caption are limited to 50 characters each.
		/// </summary>
		public int VehiclePhotoInsert()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			int intResult;
			SqlCommand myCommand = new SqlCommand("VehiclePhotoInsert" , myConn);

			myCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter parameterVehicle = new SqlParameter("@intVehicle",SqlDbType.Int,4);
			parameterVehicle.Value = intVehicle;
			parameterVehicle.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterVehicle);


			SqlParameter parameterImageName = new SqlParameter("@vcImageName",SqlDbType.VarChar,50);
			parameterImageName.Value = vcImageName;
			parameterImageName.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterImageName);

			SqlParameter parameterCaption = new SqlParameter("@vcCaption",SqlDbType.VarChar,50);
			parameterCaption.Value = vcCaption;
			parameterCaption.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterCaption);

			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();

				intResult = 0;
			}

			catch(Exception e)
			{
				vcErrorMsg = e.Message;
				intResult = 1;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
			return intResult;

		}

		/// <summary>
		/// Runs VehiclePhotoSelectAllByIntVehicle for IntVehicle and returns a table named
		/// MyVehiclePhotos, or null on failure.
		/// </summary>
		public DataSet VehiclePhotoSelectAllByIntVehicle()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			DataSet objDataset;
			SqlCommand myCommand = new SqlCommand("VehiclePhotoSelectAllByIntVehicle" , myConn);
						
			myCommand.CommandType = CommandType.StoredProcedure;
			
			
			SqlParameter parameterVehicle = new SqlParameter("@intVehicle",SqlDbType.Int,4);
			parameterVehicle.Value = intVehicle;
			parameterVehicle.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterVehicle);


			DataSet dsVehiclePhoto = new DataSet();
			SqlDataAdapter myCommand1 = new SqlDataAdapter();

			try
			{
			
				myConn.Open();
				myCommand.ExecuteNonQuery();
				
				myCommand1.SelectCommand  = myCommand;
				myCommand1.Fill(dsVehiclePhoto,"MyVehiclePhotos");
							

				objDataset = dsVehiclePhoto;

			}


			
			catch(Exception e)
			{
				myCommand1.Dispose();
				dsVehiclePhoto.Dispose();
				vcErrorMsg = e.Message;
				objDataset = null;
			}
			finally
			{
				myCommand.Dispose();
			}
			return objDataset;
		}

		/// <summary>
		/// Runs VehicleSelectById for IntVehicle and returns the open reader, or null on failure;
		/// closing the reader closes the connection.
		/// </summary>
		public SqlDataReader VehicleSelectById()
		{
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			SqlDataReader objSqlDataReader;
			SqlCommand myCommand = new SqlCommand("VehicleSelectById" , myConn);
						
			myCommand.CommandType = CommandType.StoredProcedure;
			
			
			SqlParameter parameterVehicle = new SqlParameter("@intVehicle",SqlDbType.Int,4);
			parameterVehicle.Value = intVehicle;
			parameterVehicle.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterVehicle);


			try
			{
			
				myCommand.Connection.Open();
				objSqlDataReader = myCommand.ExecuteReader(CommandBehavior.CloseConnection);
				

			}


			
			catch(Exception e)
			{
				VcErrorMsg = e.Message;
				objSqlDataReader = null;
			}
			finally
			{
				myCommand.Dispose();
			}
			return objSqlDataReader;

		}

		/// <summary>
		/// Updates the vehicle picked by IntAdTitle through VehicleUpdate, sending the record
		/// fields that VehicleInsert sends except IntNo, BInventory, city, state and contact
		/// details. It has no outputs, and the description is again limited to 200 characters.
		/// </summary>
		public int VehicleUpdate()
		{
			
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			int intResult;
			SqlCommand myCommand = new SqlCommand("VehicleUpdate" , myConn);

			myCommand.CommandType = CommandType.StoredProcedure;

			
			// IntAdTitle is an input here, so it must already hold the id, for example the one
			// VehicleInsert wrote back.
			SqlParameter parameterAdTitle = new SqlParameter("@intAdTitle",SqlDbType.Int,4);
			parameterAdTitle.Value = intAdTitle;
			parameterAdTitle.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterAdTitle);

			SqlParameter parameterMemberId = new SqlParameter("@intMemberId",SqlDbType.Int,4);
			parameterMemberId.Value = intMemberId;
			parameterMemberId.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterMemberId);


			SqlParameter parameterTitle = new SqlParameter("@vcTitle",SqlDbType.VarChar,50);
			parameterTitle.Value = vcTitle;
			parameterTitle.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterTitle);

			SqlParameter parameterFeatured = new SqlParameter("@mPrice",SqlDbType.Money,8);
			parameterFeatured.Value = mPrice;
			parameterFeatured.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterFeatured);


			
	
			SqlParameter parameterStockNumber = new SqlParameter("@vcStockNumber",SqlDbType.VarChar,50);
			parameterStockNumber.Value = vcStockNumber;
			parameterStockNumber.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterStockNumber);
			
			SqlParameter parameterYear = new SqlParameter("@vcYear",SqlDbType.VarChar,10);
			parameterYear.Value = vcYear;
			parameterYear.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterYear);


			SqlParameter parameterMake = new SqlParameter("@intMake",SqlDbType.Int,4);
			parameterMake.Value = intMake;
			parameterMake.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterMake);

			SqlParameter parameterMakeDesc = new SqlParameter("@vcMake",SqlDbType.VarChar,50);
			parameterMakeDesc.Value = vcMake;
			parameterMakeDesc.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterMakeDesc);

			SqlParameter parameterModel = new SqlParameter("@intModel",SqlDbType.Int,4);
			parameterModel.Value = intModel;
			parameterModel.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterModel);


			SqlParameter parameterModelDesc = new SqlParameter("@vcModel",SqlDbType.VarChar,50);
			parameterModelDesc.Value = vcModel;
			parameterModelDesc.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterModelDesc);

			SqlParameter parameterCategory = new SqlParameter("@intCategoryID",SqlDbType.Int,4);
			parameterCategory.Value = intCategoryID;
			parameterCategory.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterCategory);


			SqlParameter parameterEngine = new SqlParameter("@vcEngine",SqlDbType.VarChar,50);
			parameterEngine.Value = vcEngine;
			parameterEngine.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterEngine);

			SqlParameter parameterTransmission = new SqlParameter("@vcTransmission",SqlDbType.VarChar,50);
			parameterTransmission.Value = vcTransmission;
			parameterTransmission.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterTransmission);


			SqlParameter parameterInteriorColor = new SqlParameter("@vcInteriorColor",SqlDbType.VarChar,50);
			parameterInteriorColor.Value = vcInteriorColor;
			parameterInteriorColor.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterInteriorColor);


			SqlParameter parameterExteriorColor = new SqlParameter("@vcExteriorColor",SqlDbType.VarChar,50);
			parameterExteriorColor.Value = vcExteriorColor;
			parameterExteriorColor.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterExteriorColor);

			SqlParameter parameterMileage = new SqlParameter("@vcMileage",SqlDbType.VarChar,50);
			parameterMileage.Value = vcMileage;
			parameterMileage.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterMileage);


			SqlParameter parameterPartName = new SqlParameter("@vcPartName",SqlDbType.VarChar,50);
			parameterPartName.Value = vcPartName;
			parameterPartName.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterPartName);


			SqlParameter parameterDescription = new SqlParameter("@vcDescription",SqlDbType.VarChar,200);
			parameterDescription.Value = vcDescription;
			parameterDescription.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterDescription);

			// ExDate must be a valid SQL datetime, or execution throws and the method returns 1.
			SqlParameter parameterexDate = new SqlParameter("@exDate",SqlDbType.DateTime,8);
			parameterexDate.Value = exDate;
			parameterexDate.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterexDate);


			SqlParameter parameterauction = new SqlParameter("@bAuction",SqlDbType.Bit,1);
			parameterauction.Value = bAuction;
			parameterauction.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parameterauction);


			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();

				intResult = 0;
			}

			catch(Exception e)
			{
				vcErrorMsg = e.Message;
				intResult = 1;
			}
			finally
			{
				myConn.Close();
				myCommand.Dispose();
			}
			return intResult;

		}



	}
}
