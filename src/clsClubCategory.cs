/*
 * Wraps a set of club-related stored procedures on one SQL Server database behind a single object
 * that holds state. Callers set the public properties, call a method, and then read the result
 * from its return value or from the properties it writes back. Each database method builds a new
 * SqlConnection from the EvtafenDB app setting, stores it in the shared myConn field, binds fields
 * to procedure parameters and runs the procedure. Reader methods return an open SqlDataReader,
 * DataSet methods return a filled DataSet, and write methods return 0 or 1. Exceptions raised
 * inside each try block are caught, and their message is stored in vcErrorMsg instead of reaching
 * the caller.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Data;
using System.Data.SqlClient;

namespace Classic
{
	/// <summary>
	/// Summary description for clsClubCategory.
	/// </summary>
	public class clsClubCategory
	{
		int intCategoryID;
		private int intClub;
		int intClubAffliate;
		/// <summary>
		/// Written only inside catch blocks and never cleared. After a later call succeeds it can
		/// still hold the message from an earlier failure, so check the return value before reading
		/// it.
		/// </summary>
		string vcErrorMsg;
		string vcClub;
		/// <summary>
		/// Founding value kept as text and sent as VarChar(10). A string longer than the declared
		/// size is cut when sent, so a 12-character value arrives as its first 10 characters.
		/// </summary>
		string dtFound;
		int intClubAffliateId;
		/// <summary>
		/// Free-text affiliation that goes out as VarChar(500) on create and update. The similarly
		/// named vcAffiliate is a different field, used only as a search filter.
		/// </summary>
		string vcAffliation;
		/// <summary>
		/// From-date text, sent as VarChar(10) together with dtTDate on create and update.
		/// </summary>
		string dtFDate;
		string dtTDate;
		/// <summary>
		/// Make name. Unlisted make/model saves send it as VarChar(50), but both search methods
		/// declare it as VarChar(25), so a 30-character name is stored whole and searched by its
		/// first 25 characters.
		/// </summary>
		string vcMake;
		string vcModel;
		string vcNoMember;
		string vcRestriction;
		/// <summary>
		/// Sent as an int on create and update. No method here interprets its value.
		/// </summary>
		int intNewsLetter;
		string vcDues;
		string vcAbout;
		string vcImage;
		string vcFirstName;
		string vcLastName;
		string vcEmail;
		string vcStreet1;
		string vcStreet2;
		string vcCity;
		string vcState;
		string vcZip;
		/// <summary>
		/// Numeric country saved with a club profile. The searches use the text field vcCountry
		/// instead.
		/// </summary>
		int intCountry;
		string vcWebsite;
		/// <summary>
		/// Sent as a SQL bit, so false becomes 0 and true becomes 1.
		/// </summary>
		bool bType;
		string vcPhone;
		string vcFax;
		string vcAffiliate;
		/// <summary>
		/// Lower year bound for the two search methods, held as text and sent as VarChar(10).
		/// vcYear2 is the matching upper bound.
		/// </summary>
		string  vcYear1;
		string  vcYear2;
		/// <summary>
		/// Text country filter used by both searches, declared VarChar(10).
		/// </summary>
		string  vcCountry;
		/// <summary>
		/// Keyword filter for both searches, declared VarChar(25).
		/// </summary>
		string  vcKeyWord;
		/// <summary>
		/// Club-name filter. GetCarClubs allows it 500 characters, but
		/// GetMembersWithSimilarIntrests declares only 50, so the same value can be cut in one
		/// search and not in the other.
		/// </summary>
		string  vcCarClub;
		/// <summary>
		/// Stored with the club on create and update, and also the lookup input that
		/// GetReferralCode sends.
		/// </summary>
		string vcReferralCode;
		/// <summary>
		/// Numeric make key. SubmitClubMake links it to intClub, one pair per call; intModel plays
		/// the same part for SubmitClubModels.
		/// </summary>
		int intMake;
		int intModel;
		string vcCategory;
		/// <summary>
		/// With intMyid, one of the two member keys that FriendsInsert sends.
		/// </summary>
		int intFriendid;
		int intMyid;
		int intSuccess;
		/// <summary>
		/// Member user name sent as VarChar(50) by GetMembersWithSimilarIntrests.
		/// </summary>
		string vcMUserName;
		/// <summary>
		/// Featured flag sent as a bit by UpdateFeaturedClub.
		/// </summary>
		bool bFeatured;


		private DateTime dtDate;
		/// <summary>
		/// Every database method assigns a new connection here at its start, so dbclose only ever
		/// reaches the connection of the latest call. A reader returned by an earlier call still
		/// holds its own connection and must be closed through the reader.
		/// </summary>
		private SqlConnection myConn;

		
		

		/// <summary>
		/// Leaves every field at its default (ints 0, bools false, strings null), so set the
		/// properties a method reads before calling it.
		/// </summary>
		public clsClubCategory()
		{
		}




		#region Property_Sets
	
		/// <summary>
		/// Read after FriendsInsert or GetReferralCode to get the procedure's output value.
		/// </summary>
		public int IntSuccess
		{
			get { return intSuccess;}
			set { intSuccess = value; }
		}
	
		public int IntFriendid
		{
			get { return intFriendid;}
			set { intFriendid = value; }
		}
	
		public int IntMyid
		{
			get { return intMyid;}
			set { intMyid = value; }
		}


	

		public DateTime DtDate
		{
			get { return dtDate;}
			set { dtDate = value; }
		}

		public int IntCategoryID
		{
			get { return intCategoryID;}
			set { intCategoryID = value; }
		}

		/// <summary>
		/// After SubmitNewClub succeeds and the procedure returns a key, this property yields that
		/// new key.
		/// </summary>
		public int IntClub
		{
			get { return intClub;}
			set { intClub = value; }
		}

		/// <summary>
		/// A non-null value does not by itself mean the last call failed, because the field is
		/// never cleared.
		/// </summary>
		public string VcErrorMsg
		{
			get { return vcErrorMsg;}
			set { vcErrorMsg = value; }
		}

		public string VcClub
		{
			get { return vcClub;}
			set { vcClub = value; }
		}

		public string DtFound
		{
			get { return dtFound;}
			set { dtFound = value; }
		}

		public int IntClubAffliateId
		{
			get { return intClubAffliateId;}
			set { intClubAffliateId = value; }
		}

		public string VcAffliation
		{
			get { return vcAffliation;}
			set { vcAffliation = value; }
		}

		public string DtFDate
		{
			get { return dtFDate;}
			set { dtFDate = value; }
		}

		public string DtTDate
		{
			get { return dtTDate;}
			set { dtTDate = value; }
		}

		public string VcMake
		{
			get { return vcMake;}
			set { vcMake = value; }
		}

		public string VcModel
		{
			get { return vcModel;}
			set { vcModel = value; }
		}

		public string VcNoMember
		{
			get { return vcNoMember;}
			set { vcNoMember = value; }
		}

		public string VcRestriction
		{
			get { return vcRestriction;}
			set { vcRestriction = value; }
		}

		/// <summary>
		/// Passed through unchanged as an int.
		/// </summary>
		public int IntNewsLetter
		{
			get { return intNewsLetter;}
			set { intNewsLetter = value; }
		}

		public string VcDues
		{
			get { return vcDues;}
			set { vcDues = value; }
		}

		public string VcAbout
		{
			get { return vcAbout;}
			set { vcAbout = value; }
		}

		public string VcImage
		{
			get { return vcImage;}
			set { vcImage = value; }
		}

		public string VcFirstName
		{
			get { return vcFirstName;}
			set { vcFirstName = value; }
		}

		public string VcLastName
		{
			get { return vcLastName;}
			set { vcLastName = value; }
		}

		public string VcEmail
		{
			get { return vcEmail;}
			set { vcEmail = value; }
		}

		public string VcStreet1
		{
			get { return vcStreet1;}
			set { vcStreet1 = value; }
		}

		public string VcStreet2
		{
			get { return vcStreet2;}
			set { vcStreet2 = value; }
		}

		public string VcCity
		{
			get { return vcCity;}
			set { vcCity = value; }
		}

		public string VcState
		{
			get { return vcState;}
			set { vcState = value; }
		}

		public string VcZip
		{
			get { return vcZip;}
			set { vcZip = value; }
		}

		public int IntCountry
		{
			get { return intCountry;}
			set { intCountry = value; }
		}

		public string VcWebsite
		{
			get { return vcWebsite;}
			set { vcWebsite = value; }
		}

		public bool BType
		{
			get { return bType;}
			set { bType = value; }
		}

		public string VcPhone
		{
			get { return vcPhone;}
			set { vcPhone = value; }
		}

		public string VcFax
		{
			get { return vcFax;}
			set { vcFax = value; }
		}

		/// <summary>
		/// Search-only value; create and update never send it.
		/// </summary>
		public string VcAffiliate
		{
			get { return vcAffiliate;}
			set { vcAffiliate = value; }
		}

		public string VcYear1
		{
			get { return vcYear1;}
			set { vcYear1 = value; }
		}

		public string VcYear2
		{
			get { return vcYear2;}
			set { vcYear2 = value; }
		}

		public string VcCountry
		{
			get { return vcCountry;}
			set { vcCountry = value; }
		}

		public string VcKeyWord
		{
			get { return vcKeyWord;}
			set { vcKeyWord = value; }
		}

		public string VcCarClub
		{
			get { return vcCarClub;}
			set { vcCarClub = value; }
		}

		public string VcReferralCode
		{
			get { return vcReferralCode;}
			set { vcReferralCode = value; }
		}

		public int IntMake
		{
			get { return intMake;}
			set { intMake = value; }
		}

		public int IntModel
		{
			get { return intModel;}
			set { intModel = value; }
		}

		public string VcCategory
		{
			get { return vcCategory;}
			set { vcCategory = value; }
		}

		/// <summary>
		/// Consumed only by GetMembersWithSimilarIntrests.
		/// </summary>
		public string VcMUserName
		{
			get { return vcMUserName;}
			set { vcMUserName = value; }
		}

		/// <summary>
		/// Consumed only by UpdateFeaturedClub.
		/// </summary>
		public bool BFeatured
		{
			get { return bFeatured;}
			set { bFeatured = value; }
		}
		#endregion
		public int IntStatus
		{
			get { return intStatus;}
			set { intStatus = value; }
		}
        int intStatus;

				

		#region Methods

		/// <summary>
		/// Runs the procedure for intCategoryID and hands back an open forward-only reader, or null
		/// with vcErrorMsg set if opening or executing throws. The caller owns the reader and must
		/// close it, because nothing else here closes this connection once the call returns.
		/// </summary>
		public SqlDataReader ClubCategorySelectAllByIntCategoryID()
		{
			//open the connection
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			SqlDataReader dr;
			
			//Create instance of Command Object
			SqlCommand myCommand = new SqlCommand("ClubCategorySelectAllByIntCategoryID" , myConn );

			
			//mark the command as Stored Proceedure
			myCommand.CommandType = CommandType.StoredProcedure;
			//add parameters to command which will be passed to stored procedure
			SqlParameter parCategoryid = new SqlParameter("@intcategoryid",SqlDbType.Int, 4); 
			// intCategoryID is copied into the parameter at this point, so changing the property
			// afterwards has no effect on this call.
			parCategoryid.Value = intCategoryID;
			parCategoryid.Direction = ParameterDirection.Input ;
			myCommand.Parameters.Add(parCategoryid);
			
			try
			{
				myCommand.Connection.Open();
				// CloseConnection ties the connection's lifetime to the reader, which makes
				// closing the reader the only step that releases the connection on success.
				dr = myCommand.ExecuteReader(CommandBehavior.CloseConnection);	
			}

			catch (Exception ex)
			{
				vcErrorMsg = ex.Message;
				// Null is the only failure signal; callers must test for it before calling Read.
				dr = null;
				
			}
			finally
			{
				// Disposing the command does not close the reader, which stays readable for the
				// caller.
				myCommand.Dispose();
			}
			
			
			return dr ;
			

		}

		//Method to select all clubs 

		public SqlDataReader PresentClubCategorySelectAllByIntCategoryID()
		{
			//open the connection
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			// Follows the same reader pattern as the method above, but the procedure is called
			// with no parameters, so intCategoryID is not sent at all.
			SqlDataReader dr;
			
			//Create instance of Command Object
			SqlCommand myCommand = new SqlCommand("PresentClubCategorySelectAllByIntCategoryID" , myConn );

			//mark the command as Stored Proceedure
			myCommand.CommandType = CommandType.StoredProcedure;
			
			try
			{
				myCommand.Connection.Open();
				dr = myCommand.ExecuteReader(CommandBehavior.CloseConnection);	
			}

			catch (Exception ex)
			{
				vcErrorMsg = ex.Message;
				dr = null;
				
			}
			finally
			{
				myCommand.Dispose();
			}
			
			
			return dr ;
			

		}

		/// <summary>
		/// Returns a reader over whatever AffiliateSelectAll yields, with no parameters. Null means
		/// failure, and closing the reader also closes its connection.
		/// </summary>
		public SqlDataReader AffiliateSelectAll()
		{
			//open the connection
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			SqlDataReader dr;
			
			//Create instance of Command Object
			SqlCommand myCommand = new SqlCommand("AffiliateSelectAll" , myConn );

			//mark the command as Stored Proceedure
			myCommand.CommandType = CommandType.StoredProcedure;
			
			try
			{
				myCommand.Connection.Open();
				
				// The connection was opened just above, and CloseConnection hands its closing over
				// to the reader's owner.
				dr = myCommand.ExecuteReader(CommandBehavior.CloseConnection);	
			}

			catch (Exception ex)
			{
				vcErrorMsg = ex.Message;
				dr = null;
				
			}
			finally
			{
				myCommand.Dispose();
			}
			
			
			return dr ;
			

		}




		

		/// <summary>
		/// Links the club in intClub to the category in intCategoryID. Returns 0 once the procedure
		/// has run and 1 after any exception, with the message in vcErrorMsg. Call once per
		/// category, since each call sends a single pair.
		/// </summary>
		public int SubmitClubCategorries()
		{
			//open the connection
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);

			
			//Create instance of Command Object
			SqlCommand myCommand = new SqlCommand("SubmitClubCategorries" , myConn );

			//mark the command as Stored Proceedure
			myCommand.CommandType = CommandType.StoredProcedure;
			//add parameters to command which will be passed to stored procedure
			
			SqlParameter parCategoryid = new SqlParameter("@intCategoryID",SqlDbType.Int, 4); 
			parCategoryid.Value = intCategoryID;
			parCategoryid.Direction = ParameterDirection.Input ;
			myCommand.Parameters.Add(parCategoryid);

			SqlParameter parE2 = new SqlParameter("@intClub",SqlDbType.Int, 4); 
			parE2.Value = intClub;
			parE2.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE2);

			
			try
			{
				// The connection is opened through myConn, the same object the command holds, so
				// dbclose in finally closes exactly this connection.
				myConn.Open();
				myCommand.ExecuteNonQuery();
				// The finally block still runs after this return, so the connection is already
				// closed when the caller receives 0.
				return 0;
			}

			catch (Exception ex)
			{
				vcErrorMsg = ex.Message;
				// Returning 1 instead of rethrowing means callers see only this code and the text
				// in vcErrorMsg, not the exception type.
				return 1;
				
			}
			finally
			{
				// dbclose acts only when the connection is Open, so if Open itself failed there is
				// nothing to close and only the command is disposed.
				dbclose();
				myCommand.Dispose();
			}
			

		}


		/// <summary>
		/// Sends free-text vcMake and vcModel with intClub, each as VarChar(50), for a make and
		/// model that have no numeric keys. It follows the same 0/1 result contract as the other
		/// write methods.
		/// </summary>
		public int SubmitClubMakeandModelNotListed()
		{
			//open the connection
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);

			
			//Create instance of Command Object
			SqlCommand myCommand = new SqlCommand("SubmitClubMakeandModelNotListed" , myConn );

			//mark the command as Stored Proceedure
			myCommand.CommandType = CommandType.StoredProcedure;
			//add parameters to command which will be passed to stored procedure
			
			SqlParameter parE2 = new SqlParameter("@intClub",SqlDbType.Int, 4); 
			// The club key is read from the field here, so set IntClub first; after SubmitNewClub
			// it already holds the new club's key.
			parE2.Value = intClub;
			parE2.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE2);

			SqlParameter parE3 = new SqlParameter("@vcMake",SqlDbType.VarChar, 50); 
			parE3.Value = vcMake;
			parE3.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE3);

			SqlParameter parE4 = new SqlParameter("@vcModel",SqlDbType.VarChar, 50); 
			parE4.Value = vcModel;
			parE4.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE4);
			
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
				dbclose();
				myCommand.Dispose();
			}
			

		}

		/// <summary>
		/// Same parameters and result handling as SubmitClubMakeandModelNotListed; only the
		/// procedure name differs.
		/// </summary>
		public int SubmitClubMakeandModelNotListedAdd()
		{
			//open the connection
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);

			
			//Create instance of Command Object
			SqlCommand myCommand = new SqlCommand("SubmitClubMakeandModelNotListedAdd" , myConn );

			//mark the command as Stored Proceedure
			myCommand.CommandType = CommandType.StoredProcedure;
			//add parameters to command which will be passed to stored procedure
			
			SqlParameter parE2 = new SqlParameter("@intClub",SqlDbType.Int, 4); 
			parE2.Value = intClub;
			parE2.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE2);

			SqlParameter parE3 = new SqlParameter("@vcMake",SqlDbType.VarChar, 50); 
			parE3.Value = vcMake;
			parE3.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE3);

			SqlParameter parE4 = new SqlParameter("@vcModel",SqlDbType.VarChar, 50); 
			parE4.Value = vcModel;
			parE4.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE4);
			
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
				dbclose();
				myCommand.Dispose();
			}
			

		}


		/// <summary>
		/// Pairs one make key with one club. For example, to link makes 3 and 7 to club 12, set
		/// IntClub to 12, set IntMake to 3 and call, then set IntMake to 7 and call again, checking
		/// for 0 each time.
		/// </summary>
		public int SubmitClubMake()
		{
			//open the connection
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);

			
			//Create instance of Command Object
			SqlCommand myCommand = new SqlCommand("SubmitClubMake" , myConn );

			//mark the command as Stored Proceedure
			myCommand.CommandType = CommandType.StoredProcedure;
			//add parameters to command which will be passed to stored procedure
			
			SqlParameter parE2 = new SqlParameter("@intMake",SqlDbType.Int, 4); 
			// intMake is sent first and intClub second; the parameters are matched by name, so
			// their order here carries no meaning.
			parE2.Value = intMake;
			parE2.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE2);

			SqlParameter parE3 = new SqlParameter("@intClub",SqlDbType.Int, 4); 
			parE3.Value = intClub;
			parE3.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE3);

			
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
				dbclose();
				myCommand.Dispose();
			}
			

		}

		/// <summary>
		/// Pairs the club in intClub with the model key in intModel. It works like SubmitClubMake,
		/// one pair per call.
		/// </summary>
		public int SubmitClubModels()
		{
			//open the connection
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);

			
			//Create instance of Command Object
			SqlCommand myCommand = new SqlCommand("SubmitClubModels" , myConn );

			//mark the command as Stored Proceedure
			myCommand.CommandType = CommandType.StoredProcedure;
			//add parameters to command which will be passed to stored procedure
			
			SqlParameter parE2 = new SqlParameter("@intClub",SqlDbType.Int, 4); 
			parE2.Value = intClub;
			parE2.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE2);

			SqlParameter parE3 = new SqlParameter("@intModel",SqlDbType.Int, 4); 
			parE3.Value = intModel;
			parE3.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE3);

			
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
				dbclose();
				myCommand.Dispose();
			}
			

		}

		public int FriendsInsert()
		{
			//open the connection
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);

			
			//Create instance of Command Object
			SqlCommand myCommand = new SqlCommand("FriendsInsert" , myConn );

			//mark the command as Stored Proceedure
			myCommand.CommandType = CommandType.StoredProcedure;
			//add parameters to command which will be passed to stored procedure
			
			SqlParameter parE2 = new SqlParameter("@intMyid",SqlDbType.Int, 4); 
			parE2.Value = intMyid;
			parE2.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE2);

			SqlParameter parE3 = new SqlParameter("@intFriendid",SqlDbType.Int, 4); 
			parE3.Value = intFriendid;
			parE3.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE3);


			// An output parameter needs no Value. It is filled by the procedure and can be read
			// only after ExecuteNonQuery has finished.
			SqlParameter parE16 = new SqlParameter("@intSuccess", SqlDbType.Int, 4);
			parE16.Direction = ParameterDirection.Output;
			myCommand.Parameters.Add(parE16);
			

			
			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();

				// The DBNull check keeps the cast from throwing when the procedure leaves the
				// output unset, which would otherwise turn a completed call into a return of 1.
				// intSuccess then keeps its previous value.
				if (parE16.Value != System.DBNull.Value)
					intSuccess = (int) parE16.Value;

				return 0;
			}

			catch (Exception ex)
			{
				vcErrorMsg = ex.Message;
				return 1;
				
			}
			finally
			{
				dbclose();
				myCommand.Dispose();
			}
			

		}

		public int SubmitNewClub()
		{
			//open the connection
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);

			
			//Create instance of Command Object
			SqlCommand myCommand = new SqlCommand("SubmitNewClub" , myConn );

			//mark the command as Stored Proceedure
			myCommand.CommandType = CommandType.StoredProcedure;
			//add parameters to command which will be passed to stored procedure
			
			SqlParameter parE2 = new SqlParameter("@intClub",SqlDbType.Int, 4); 
			// No Value is set, so whatever intClub held before is ignored; the procedure supplies
			// the key.
			parE2.Direction = ParameterDirection.Output;
			myCommand.Parameters.Add(parE2);
			
			SqlParameter parE3 = new SqlParameter("@vcClub",SqlDbType.VarChar, 500); 
			// A string field still null at this point is passed as a null Value, not DBNull.Value,
			// and SqlClient then treats the parameter as not supplied. The procedure needs a
			// default for it, or the call fails and returns 1.
			parE3.Value = vcClub;
			parE3.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE3);
			
			// The founding value must fit in 10 characters; anything longer is cut before it
			// reaches the procedure.
			SqlParameter parE4 = new SqlParameter("@dtFound",SqlDbType.VarChar, 10); 
			parE4.Value = dtFound;
			parE4.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE4);
			
			SqlParameter parE5 = new SqlParameter("@intClubAffliateId",SqlDbType.Int, 4); 
			parE5.Value = intClubAffliateId;
			parE5.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE5);
			
			SqlParameter parE6 = new SqlParameter("@vcAffliation",SqlDbType.VarChar, 500); 
			parE6.Value = vcAffliation;
			parE6.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE6);
			
			SqlParameter parE7 = new SqlParameter("@dtFDate",SqlDbType.VarChar, 10); 
			parE7.Value = dtFDate;
			parE7.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE7);
			
			SqlParameter parE8 = new SqlParameter("@dtTDate",SqlDbType.VarChar, 10); 
			parE8.Value = dtTDate;
			parE8.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE8);
			
			
			SqlParameter parE11 = new SqlParameter("@vcNoMember",SqlDbType.VarChar, 50); 
			parE11.Value = vcNoMember;
			parE11.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE11);
			
			SqlParameter parE12 = new SqlParameter("@vcRestriction",SqlDbType.VarChar, 50); 
			parE12.Value = vcRestriction;
			parE12.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE12);
			
			SqlParameter parE13 = new SqlParameter("@intNewsLetter",SqlDbType.Int, 4); 
			parE13.Value = intNewsLetter;
			parE13.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE13);
			
			SqlParameter parE14 = new SqlParameter("@vcDues",SqlDbType.VarChar, 50); 
			parE14.Value = vcDues;
			parE14.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE14);
			
			// vcAbout is the one long text field, allowed up to 5000 characters, while most other
			// text fields are capped at 50.
			SqlParameter parE15 = new SqlParameter("@vcAbout",SqlDbType.VarChar, 5000); 
			parE15.Value = vcAbout;
			parE15.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE15);
			
			SqlParameter parE16 = new SqlParameter("@vcImage",SqlDbType.VarChar, 50); 
			parE16.Value = vcImage;
			parE16.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE16);
			
			SqlParameter parE17 = new SqlParameter("@vcFirstName",SqlDbType.VarChar, 50); 
			parE17.Value = vcFirstName;
			parE17.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE17);
			
			SqlParameter parE18 = new SqlParameter("@vcLastName",SqlDbType.VarChar, 50); 
			parE18.Value = vcLastName;
			parE18.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE18);
			
			SqlParameter parE19 = new SqlParameter("@vcEmail",SqlDbType.VarChar, 50); 
			parE19.Value = vcEmail;
			parE19.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE19);
			
			SqlParameter parE20 = new SqlParameter("@vcStreet1",SqlDbType.VarChar, 50); 
			parE20.Value = vcStreet1;
			parE20.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE20);
			
			SqlParameter parE21 = new SqlParameter("@vcStreet2",SqlDbType.VarChar, 50); 
			parE21.Value = vcStreet2;
			parE21.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE21);
			
			SqlParameter parE22 = new SqlParameter("@vcCity",SqlDbType.VarChar, 50); 
			parE22.Value = vcCity;
			parE22.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE22);
			
			SqlParameter parE23 = new SqlParameter("@vcState",SqlDbType.VarChar, 50); 
			parE23.Value = vcState;
			parE23.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE23);
			
			SqlParameter parE24 = new SqlParameter("@vcZip",SqlDbType.VarChar, 20); 
			parE24.Value = vcZip;
			parE24.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE24);
			
			SqlParameter parE25 = new SqlParameter("@intCountry",SqlDbType.Int, 4); 
			parE25.Value = intCountry;
			parE25.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE25);
			
			SqlParameter parE26 = new SqlParameter("@vcWebsite",SqlDbType.VarChar, 100); 
			parE26.Value = vcWebsite;
			parE26.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE26);
			
			// The bool is bound to a Bit parameter of size 1, so it is sent as 0 or 1.
			SqlParameter parE27 = new SqlParameter("@bType",SqlDbType.Bit, 1); 
			parE27.Value = bType;
			parE27.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE27);
			
			SqlParameter parE28 = new SqlParameter("@vcPhone",SqlDbType.VarChar, 50); 
			parE28.Value = vcPhone;
			parE28.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE28);
			
			SqlParameter parE29 = new SqlParameter("@vcFax",SqlDbType.VarChar, 50); 
			parE29.Value = vcFax;
			parE29.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE29);
			
			// The referral code saved here is the same value GetReferralCode later sends as its
			// lookup input.
			SqlParameter parE30 = new SqlParameter("@vcReferralCode",SqlDbType.VarChar, 50); 
			parE30.Value = vcReferralCode;
			parE30.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE30);



			
			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();

				// For example, if the procedure sets @intClub to 57, IntClub reads 57 afterwards.
				// SubmitClubCategorries, SubmitClubMake and SubmitClubModels then attach rows to
				// club 57 with no further setup.
				if (parE2.Value != System.DBNull.Value)
					intClub= (int) parE2.Value;

				// 0 is returned even when the output was DBNull; in that case intClub keeps its
				// old value, which the caller cannot tell from a real new key.
				return 0;
			}

			catch (Exception ex)
			{
				vcErrorMsg = ex.Message;
				return 1;
				
			}
			finally
			{
				dbclose();
				myCommand.Dispose();
			}
			

		}

		/// <summary>
		/// Returns an open reader with the row or rows for intClub, or null on failure. The caller
		/// must close the reader, which also closes the connection.
		/// </summary>
		public SqlDataReader GetClubDetails()
		{
			//open the connection
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			SqlDataReader dr;
			
			//Create instance of Command Object
			SqlCommand myCommand = new SqlCommand("GetClubDetails" , myConn );

			//mark the command as Stored Proceedure
			myCommand.CommandType = CommandType.StoredProcedure;
			//add parameters to command which will be passed to stored procedure
			SqlParameter parClubid = new SqlParameter("@intClub",SqlDbType.Int, 4); 
			// The club key is read at this moment, so set IntClub before calling.
			parClubid.Value = intClub;
			parClubid.Direction = ParameterDirection.Input ;
			myCommand.Parameters.Add(parClubid);
			
			try
			{
				myCommand.Connection.Open();
				dr = myCommand.ExecuteReader(CommandBehavior.CloseConnection);	
			}

			catch (Exception ex)
			{
				vcErrorMsg = ex.Message;
				dr = null;
				
			}
			finally
			{
				myCommand.Dispose();
			}
			
			
			return dr ;
			

		}

		

		public SqlDataReader SelectClub()
		{
			//open the connection
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			SqlDataReader dr;
			
			//Create instance of Command Object
			SqlCommand myCommand = new SqlCommand("SelectClub" , myConn );

			//mark the command as Stored Proceedure
			myCommand.CommandType = CommandType.StoredProcedure;
			SqlParameter parClubid = new SqlParameter("@intClubAffliate",SqlDbType.Int, 4); 
			// The value comes from intClub; the field named intClubAffliate is not read here.
			parClubid.Value = intClub;
			parClubid.Direction = ParameterDirection.Input ;
			myCommand.Parameters.Add(parClubid);
			
			try
			{
				myCommand.Connection.Open();
				dr = myCommand.ExecuteReader(CommandBehavior.CloseConnection);	
			}

			catch (Exception ex)
			{
				vcErrorMsg = ex.Message;
				dr = null;
				
			}
			finally
			{
				myCommand.Dispose();
			}
			
			
			return dr ;
			

		}


		/// <summary>
		/// Parameterless reader call; as with every reader method here, null means failure and
		/// closing the reader releases the connection.
		/// </summary>
		public SqlDataReader SelectNationalClub()
		{
			//open the connection
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			SqlDataReader dr;
			
			//Create instance of Command Object
			SqlCommand myCommand = new SqlCommand("SelectNationalClub" , myConn );

			//mark the command as Stored Proceedure
			myCommand.CommandType = CommandType.StoredProcedure;

			try
			{
				myCommand.Connection.Open();
				dr = myCommand.ExecuteReader(CommandBehavior.CloseConnection);	
			}

			catch (Exception ex)
			{
				vcErrorMsg = ex.Message;
				dr = null;
				
			}
			finally
			{
				myCommand.Dispose();
			}
			
			
			return dr ;
			

		}


		/// <summary>
		/// Fills a DataSet holding one table named ClubsList from the GetAllClubs procedure. It
		/// returns null, with vcErrorMsg set, when anything in the try block throws.
		/// </summary>
		public DataSet GetAllClubs()
		{
			//open the connection
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			
			//Create instance of Command Object
			SqlCommand myCommand = new SqlCommand("GetAllClubs" , myConn );

			//mark the command as Stored Proceedure
			myCommand.CommandType = CommandType.StoredProcedure;
			
			//create a dataset to store results
			DataSet myDataSet = new DataSet();
			// The adapter gets its SelectCommand only inside the try block, after the connection
			// is open.
			SqlDataAdapter myDataAdapter= new SqlDataAdapter();
					
			try
			{
				
				myConn.Open();
				myCommand.ExecuteNonQuery();

				//return result in dataset
				myDataAdapter.SelectCommand = myCommand;
				// Fill finds the connection already open and leaves it open, so closing is left to
				// dbclose in the finally block. Callers read the rows through the table name
				// ClubsList.
				myDataAdapter.Fill(myDataSet, "ClubsList");
				
				return myDataSet;
			}

			catch (Exception ex)
			{
				// The finally block runs after this catch as well and repeats these calls; dbclose
				// then finds the connection closed and does nothing the second time.
				vcErrorMsg = ex.Message;
				dbclose();
				myCommand.Dispose();
				myDataAdapter.Dispose();
				myDataSet.Dispose();
				return null;
				
			}
			finally
			{
				dbclose();
				myCommand.Dispose();
				myDataAdapter.Dispose();
				myDataSet.Dispose();
			}

		}

		/// <summary>
		/// Parameterless reader over all clubs for affiliates; the caller closes the reader, and
		/// that closes the connection.
		/// </summary>
		public SqlDataReader GetAllClubsForAffiliate()
		{
			//open the connection
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			SqlDataReader dr;
			
			//Create instance of Command Object
			SqlCommand myCommand = new SqlCommand("GetAllClubsForAffiliate" , myConn );

			//mark the command as Stored Proceedure
			myCommand.CommandType = CommandType.StoredProcedure;
			
					
			try
			{
				myCommand.Connection.Open();
				dr = myCommand.ExecuteReader(CommandBehavior.CloseConnection);	
			}

			catch (Exception ex)
			{
				vcErrorMsg = ex.Message;
				dr = null;
				
			}
			finally
			{
				myCommand.Dispose();
			}
			
			
			return dr ;
			

		}







		/// <summary>
		/// Loads members of the club in the intClub field into a table that is also named
		/// ClubsList, so callers must use that name even though the rows are members.
		/// </summary>
		public DataSet GetALLMembersForClub()
		{
			//open the connection
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			
			//Create instance of Command Object
			SqlCommand myCommand = new SqlCommand("GetALLMembersForClub" , myConn );

			SqlParameter parID = new SqlParameter("@intClub",SqlDbType.Int,4);
			// The parameterless version reads the field, so IntClub must be set beforehand.
			parID.Value = intClub;
			parID.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parID);
			//mark the command as Stored Proceedure
			myCommand.CommandType = CommandType.StoredProcedure;
			
			//create a dataset to store results
			DataSet myDataSet = new DataSet();
			SqlDataAdapter myDataAdapter= new SqlDataAdapter();
					
			try
			{
				
				myConn.Open();
				myCommand.ExecuteNonQuery();

				//return result in dataset
				myDataAdapter.SelectCommand = myCommand;
				myDataAdapter.Fill(myDataSet, "ClubsList");
				
				return myDataSet;
			}

			catch (Exception ex)
			{
				vcErrorMsg = ex.Message;
				dbclose();
				myCommand.Dispose();
				myDataAdapter.Dispose();
				myDataSet.Dispose();
				return null;
				
			}
			finally
			{
				dbclose();
				myCommand.Dispose();
				myDataAdapter.Dispose();
				myDataSet.Dispose();
			}

		}

		/// <summary>
		/// The intClub argument shadows the field, so this overload neither reads nor changes
		/// IntClub. Apart from that it behaves exactly like the parameterless version.
		/// </summary>
		public DataSet GetALLMembersForClub(int intClub)
		{
			//open the connection
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			
			//Create instance of Command Object
			SqlCommand myCommand = new SqlCommand("GetALLMembersForClub" , myConn );

			SqlParameter parID = new SqlParameter("@intClub",SqlDbType.Int,4);
			// intClub here refers to the argument, not the field.
			parID.Value = intClub;
			parID.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parID);
			//mark the command as Stored Proceedure
			myCommand.CommandType = CommandType.StoredProcedure;
			
			//create a dataset to store results
			DataSet myDataSet = new DataSet();
			SqlDataAdapter myDataAdapter= new SqlDataAdapter();
					
			try
			{
				
				myConn.Open();
				myCommand.ExecuteNonQuery();

				//return result in dataset
				myDataAdapter.SelectCommand = myCommand;
				myDataAdapter.Fill(myDataSet, "ClubsList");
				
				return myDataSet;
			}

			catch (Exception ex)
			{
				vcErrorMsg = ex.Message;
				dbclose();
				myCommand.Dispose();
				myDataAdapter.Dispose();
				myDataSet.Dispose();
				return null;
				
			}
			finally
			{
				dbclose();
				myCommand.Dispose();
				myDataAdapter.Dispose();
				myDataSet.Dispose();
			}

		}


		/// <summary>
		/// Club search that sends nine text filters taken from the properties and returns them in a
		/// ClubsList table. How empty or null filters are treated is up to the procedure.
		/// </summary>
		public DataSet GetCarClubs()
		{
			//open the connection
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			
			//Create instance of Command Object
			SqlCommand myCommand = new SqlCommand("GetCarClubs" , myConn );

			SqlParameter parAff= new SqlParameter("@vcAffliate",SqlDbType.VarChar,500);
			// The vcAffiliate field is sent under the name @vcAffliate.
			parAff.Value = vcAffiliate;
			parAff.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parAff);

			SqlParameter parMake= new SqlParameter("@vcMake",SqlDbType.VarChar,25);
			parMake.Value = vcMake;
			parMake.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parMake);

			SqlParameter parModel = new SqlParameter("@vcModel",SqlDbType.VarChar,25);
			parModel.Value = vcModel;
			parModel.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parModel);

			// The year bounds go out as text, so any range comparison happens on the procedure's
			// side.
			SqlParameter parYear1= new SqlParameter("@vcYear1",SqlDbType.VarChar,10);
			parYear1.Value = vcYear1;
			parYear1.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parYear1);


			SqlParameter parYear2 = new SqlParameter("@vcYear2",SqlDbType.VarChar,10);
			parYear2.Value = vcYear2;
			parYear2.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parYear2);

			// The variable is called parCategory but carries vcCountry as @vcCountry, capped at 10
			// characters.
			SqlParameter parCategory= new SqlParameter("@vcCountry",SqlDbType.VarChar,10);
			parCategory.Value = vcCountry;
			parCategory.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parCategory);

			// State is allowed 100 characters here, while create and update send it as
			// VarChar(50).
			SqlParameter parState = new SqlParameter("@vcState",SqlDbType.VarChar,100);
			parState.Value = vcState;
			parState.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parState);

			SqlParameter parKey= new SqlParameter("@vcKeyWord",SqlDbType.VarChar,25);
			parKey.Value = vcKeyWord;
			parKey.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parKey);


			// This search lets the club name run to 500 characters.
			SqlParameter parClub = new SqlParameter("@vcCarClub",SqlDbType.VarChar,500);
			parClub.Value = vcCarClub;
			parClub.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parClub);
	

					
			//mark the command as Stored Proceedure
			myCommand.CommandType = CommandType.StoredProcedure;
			
			//create a dataset to store results
			DataSet myDataSet = new DataSet();
			SqlDataAdapter myDataAdapter= new SqlDataAdapter();
					
			try
			{
				
				myConn.Open();
				myCommand.ExecuteNonQuery();

				//return result in dataset
				myDataAdapter.SelectCommand = myCommand;
				myDataAdapter.Fill(myDataSet, "ClubsList");
				
				return myDataSet;
			}

			catch (Exception ex)
			{
				vcErrorMsg = ex.Message;
				dbclose();
				myCommand.Dispose();
				myDataAdapter.Dispose();
				myDataSet.Dispose();
				return null;
				
			}
			finally
			{
				dbclose();
				myCommand.Dispose();
				myDataAdapter.Dispose();
				myDataSet.Dispose();
			}

		}


		/// <summary>
		/// Parameterless DataSet call. Its table is named LatestClubsList rather than ClubsList, so
		/// callers must look it up by that name.
		/// </summary>
		public DataSet GetTop3CarClubs()
		{
			//open the connection
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			
			//Create instance of Command Object
			SqlCommand myCommand = new SqlCommand("GetTop3CarClubs" , myConn );

			
			//mark the command as Stored Proceedure
			myCommand.CommandType = CommandType.StoredProcedure;
			
			//create a dataset to store results
			DataSet myDataSet = new DataSet();
			SqlDataAdapter myDataAdapter= new SqlDataAdapter();
					
			try
			{
				
				myConn.Open();
				myCommand.ExecuteNonQuery();

				//return result in dataset
				myDataAdapter.SelectCommand = myCommand;
				// The table name passed here is the key callers use in Tables to find the rows.
				myDataAdapter.Fill(myDataSet, "LatestClubsList");
				
				return myDataSet;
			}

			catch (Exception ex)
			{
				vcErrorMsg = ex.Message;
				dbclose();
				myCommand.Dispose();
				myDataAdapter.Dispose();
				myDataSet.Dispose();
				return null;
				
			}
			finally
			{
				dbclose();
				myCommand.Dispose();
				myDataAdapter.Dispose();
				myDataSet.Dispose();
			}

		}

		/// <summary>
		/// Parameterless call that returns its rows in a ClubsList table; how many rows it yields
		/// is decided by the procedure.
		/// </summary>
		public DataSet GetSingleFeaturedClubs()
		{
			//open the connection
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			
			//Create instance of Command Object
			SqlCommand myCommand = new SqlCommand("GetSingleFeaturedClubs" , myConn );

			
			//mark the command as Stored Proceedure
			myCommand.CommandType = CommandType.StoredProcedure;
			
			//create a dataset to store results
			DataSet myDataSet = new DataSet();
			SqlDataAdapter myDataAdapter= new SqlDataAdapter();
					
			try
			{
				
				myConn.Open();
				myCommand.ExecuteNonQuery();

				//return result in dataset
				myDataAdapter.SelectCommand = myCommand;
				myDataAdapter.Fill(myDataSet, "ClubsList");
				
				return myDataSet;
			}

			catch (Exception ex)
			{
				vcErrorMsg = ex.Message;
				dbclose();
				myCommand.Dispose();
				myDataAdapter.Dispose();
				myDataSet.Dispose();
				return null;
				
			}
			finally
			{
				dbclose();
				myCommand.Dispose();
				myDataAdapter.Dispose();
				myDataSet.Dispose();
			}

		}

		/// <summary>
		/// Same shape as GetSingleFeaturedClubs but runs GetFeaturedClubs; the results are also in
		/// a ClubsList table.
		/// </summary>
		public DataSet GetFeaturedClubs()
		{
			//open the connection
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			
			//Create instance of Command Object
			SqlCommand myCommand = new SqlCommand("GetFeaturedClubs" , myConn );

			
			//mark the command as Stored Proceedure
			myCommand.CommandType = CommandType.StoredProcedure;
			
			//create a dataset to store results
			DataSet myDataSet = new DataSet();
			SqlDataAdapter myDataAdapter= new SqlDataAdapter();
					
			try
			{
				
				myConn.Open();
				myCommand.ExecuteNonQuery();

				//return result in dataset
				myDataAdapter.SelectCommand = myCommand;
				myDataAdapter.Fill(myDataSet, "ClubsList");
				
				return myDataSet;
			}

			catch (Exception ex)
			{
				vcErrorMsg = ex.Message;
				dbclose();
				myCommand.Dispose();
				myDataAdapter.Dispose();
				myDataSet.Dispose();
				return null;
				
			}
			finally
			{
				dbclose();
				myCommand.Dispose();
				myDataAdapter.Dispose();
				myDataSet.Dispose();
			}

		}


		/// <summary>
		/// Member search driven by ten text filters, including the member user name and vcCategory.
		/// The results come back in a table named MembersList.
		/// </summary>
		public DataSet GetMembersWithSimilarIntrests()
		{
			//open the connection
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			
			//Create instance of Command Object
			SqlCommand myCommand = new SqlCommand("GetMembersWithSimilarIntrests" , myConn );

			// The user name is sent first, but the procedure matches parameters by name, so
			// position carries no meaning.
			SqlParameter parMUserName = new SqlParameter("@vcMUserName",SqlDbType.VarChar,50);
			parMUserName.Value = vcMUserName;
			parMUserName.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parMUserName);

			SqlParameter parMake = new SqlParameter("@vcMake",SqlDbType.VarChar,25);
			parMake.Value = vcMake;
			parMake.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parMake);

			SqlParameter parModel = new SqlParameter("@vcModel",SqlDbType.VarChar,25);
			parModel.Value = vcModel;
			parModel.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parModel);

			SqlParameter parYear1= new SqlParameter("@vcYear1",SqlDbType.VarChar,10);
			parYear1.Value = vcYear1;
			parYear1.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parYear1);

			SqlParameter parYear2= new SqlParameter("@vcYear2",SqlDbType.VarChar,10);
			parYear2.Value = vcYear2;
			parYear2.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parYear2);

			// Category is capped at 10 characters here; the other search sends no category.
			SqlParameter parCategory= new SqlParameter("@vcCategory",SqlDbType.VarChar,10);
			parCategory.Value = vcCategory;
			parCategory.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parCategory);

			SqlParameter parCountry= new SqlParameter("@vcCountry",SqlDbType.VarChar,10);
			parCountry.Value = vcCountry;
			parCountry.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parCountry);

			SqlParameter parState = new SqlParameter("@vcState",SqlDbType.VarChar,100);
			parState.Value = vcState;
			parState.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parState);

			SqlParameter parKey= new SqlParameter("@vcKeyWord",SqlDbType.VarChar,25);
			parKey.Value = vcKeyWord;
			parKey.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parKey);


			// Only 50 characters of vcCarClub are sent here, compared with 500 in GetCarClubs.
			SqlParameter parClub = new SqlParameter("@vcCarClub",SqlDbType.VarChar,50);
			parClub.Value = vcCarClub;
			parClub.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parClub);
	

					
			//mark the command as Stored Proceedure
			myCommand.CommandType = CommandType.StoredProcedure;
			
			//create a dataset to store results
			DataSet myDataSet = new DataSet();
			SqlDataAdapter myDataAdapter= new SqlDataAdapter();
					
			try
			{
				
				myConn.Open();
				myCommand.ExecuteNonQuery();

				//return result in dataset
				myDataAdapter.SelectCommand = myCommand;
				// The table is named MembersList, unlike the ClubsList used by most other DataSet
				// methods.
				myDataAdapter.Fill(myDataSet, "MembersList");
				
				return myDataSet;
			}

			catch (Exception ex)
			{
				vcErrorMsg = ex.Message;
				dbclose();
				myCommand.Dispose();
				myDataAdapter.Dispose();
				myDataSet.Dispose();
				return null;
				
			}
			finally
			{
				dbclose();
				myCommand.Dispose();
				myDataAdapter.Dispose();
				myDataSet.Dispose();
			}

		}


		/// <summary>
		/// Sets the featured flag of the club in intClub to bFeatured. To unfeature a club, set
		/// BFeatured to false and call again.
		/// </summary>
		public int UpdateFeaturedClub()
		{
			//open the connection
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);

			
			//Create instance of Command Object
			SqlCommand myCommand = new SqlCommand("UpdateFeaturedClub" , myConn );

			//mark the command as Stored Proceedure
			myCommand.CommandType = CommandType.StoredProcedure;
			//add parameters to command which will be passed to stored procedure
			
			SqlParameter parE2 = new SqlParameter("@intClub",SqlDbType.Int, 4); 
			parE2.Value = intClub;
			parE2.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE2);

			// The flag goes out as a Bit, so it is 0 or 1 with no null case.
			SqlParameter parE16 = new SqlParameter("@bFeatured", SqlDbType.Bit, 1);
			parE16.Value = bFeatured;
			parE16.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE16);

			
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
				dbclose();
				myCommand.Dispose();
			}
			

		}


		/// <summary>
		/// Runs DeleteCarClub for intClub and returns 0 or 1. What it removes is defined by the
		/// procedure, not here.
		/// </summary>
		public int DeleteCarClub()
		{
			//open the connection
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);

			
			//Create instance of Command Object
			SqlCommand myCommand = new SqlCommand("DeleteCarClub" , myConn );

			//mark the command as Stored Proceedure
			myCommand.CommandType = CommandType.StoredProcedure;
			//add parameters to command which will be passed to stored procedure
			
			SqlParameter parClub = new SqlParameter("@intClub",SqlDbType.Int, 4); 
			parClub.Value = intClub;
			parClub.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parClub);

			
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
				dbclose();
				myCommand.Dispose();
			}
			

		}

		/// <summary>
		/// Same intClub-only call as DeleteCarClub, against a separate procedure. When both are
		/// needed the caller chooses the order, and each call opens and closes its own connection,
		/// so the two do not share a transaction.
		/// </summary>
		public int DeleteCarClubDetails()
		{
			//open the connection
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);

			
			//Create instance of Command Object
			SqlCommand myCommand = new SqlCommand("DeleteCarClubDetails" , myConn );

			//mark the command as Stored Proceedure
			myCommand.CommandType = CommandType.StoredProcedure;
			//add parameters to command which will be passed to stored procedure
			
			SqlParameter parClub = new SqlParameter("@intClub",SqlDbType.Int, 4); 
			parClub.Value = intClub;
			parClub.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parClub);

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
				dbclose();
				myCommand.Dispose();
			}
			

		}


		/// <summary>
		/// Parameterless DataSet call whose table is named dsClub. Disposal is split differently
		/// from the other DataSet methods: the catch disposes the adapter and DataSet, while
		/// finally closes the connection and disposes only the command.
		/// </summary>
		public DataSet GetClubsWithRefferalCode()
		{
			//open the connection
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			
			//Create instance of Command Object
			SqlCommand myCommand = new SqlCommand("GetClubsWithRefferalCode" , myConn );

			//mark the command as Stored Proceedure
			myCommand.CommandType = CommandType.StoredProcedure;
			
			//create a dataset to store results
			DataSet myDataSet = new DataSet();
			SqlDataAdapter myDataAdapter= new SqlDataAdapter();
					
			try
			{
				
				myConn.Open();
				myCommand.ExecuteNonQuery();

				//return result in dataset
				myDataAdapter.SelectCommand = myCommand;
				// Fill leaves the already-open connection open; dbclose in finally closes it.
				myDataAdapter.Fill(myDataSet, "dsClub");
				
				return myDataSet;
			}

			catch (Exception ex)
			{
				// Only the failure path disposes the adapter and DataSet here, so on success the
				// DataSet goes back to the caller without having been disposed.
				myDataAdapter.Dispose();
				myDataSet.Dispose();

				vcErrorMsg = ex.Message;
				return null;
				
			}
			finally
			{
				dbclose();
				myCommand.Dispose();
			}

		}




		public DataSet GetMembersWithRefferalCode()
		{
			//open the connection
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			
			//Create instance of Command Object
			SqlCommand myCommand = new SqlCommand("GetMembersWithRefferalCode" , myConn );

			//mark the command as Stored Proceedure
			myCommand.CommandType = CommandType.StoredProcedure;
			//add parameters to command which will be passed to stored procedure
			SqlParameter parClub = new SqlParameter("@intClubId",SqlDbType.Int,4 );
			parClub.Value = intClub;
			parClub.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parClub);

			// Despite its name, parOrderBy carries @vcWhere from vcRestriction (up to 500
			// characters); the next variable, parCat, carries @vcOrderBy from vcCategory.
			SqlParameter parOrderBy= new SqlParameter("@vcWhere",SqlDbType.VarChar,500 );
			parOrderBy.Value = vcRestriction;
			parOrderBy.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parOrderBy);

			SqlParameter parCat = new SqlParameter("@vcOrderBy",SqlDbType.VarChar,100 );
			parCat.Value = vcCategory;
			parCat.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parCat);

			
			//create a dataset to store results
			DataSet myDataSet = new DataSet();
			SqlDataAdapter myDataAdapter= new SqlDataAdapter();
					
			try
			{
				
				myConn.Open();
				myCommand.ExecuteNonQuery();

				//return result in dataset
				myDataAdapter.SelectCommand = myCommand;
				// Callers must use the table name GetMembersWithRefferalCode to read the rows.
				myDataAdapter.Fill(myDataSet, "GetMembersWithRefferalCode");
				
				return myDataSet;
			}

			catch (Exception ex)
			{
				myDataAdapter.Dispose();
				myDataSet.Dispose();

				vcErrorMsg = ex.Message;
				return null;
				
			}
			finally
			{
				dbclose();
				myCommand.Dispose();
			}

		}


		public int GetReferralCode()
		{
			//open the connection
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
		
			//Create instance of Command Object
			SqlCommand myCommand = new SqlCommand("GetReferralCode" , myConn );

			//mark the command as Stored Proceedure
			myCommand.CommandType = CommandType.StoredProcedure;

			// An output-only parameter added before the input; matching is by name, so this order
			// carries no meaning.
			SqlParameter parE16 = new SqlParameter("@intResult", SqlDbType.Int, 4);
			parE16.Direction = ParameterDirection.Output;
			myCommand.Parameters.Add(parE16);

			SqlParameter parRefCode = new SqlParameter("@vcReferralCode",SqlDbType.VarChar, 50); 
			parRefCode.Value = vcReferralCode;
			parRefCode.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parRefCode);
			
			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();

				// If the output comes back as DBNull, intSuccess is left unchanged, so a stale
				// value from FriendsInsert or an earlier lookup can remain.
				if (parE16.Value != System.DBNull.Value)
					intSuccess = (int) parE16.Value;

				return 0;
			}

			catch (Exception ex)
			{
				vcErrorMsg = ex.Message;
				return 1;
				
			}
			finally
			{
				dbclose();
				myCommand.Dispose();
			}
			

		}


		/// <summary>
		/// Updates the club keyed by intClub with the full profile, including vcMake and vcModel,
		/// which SubmitNewClub does not send. Every field goes out on each call whether or not the
		/// caller set it, so load the current values into all properties before changing one.
		/// </summary>
		public int ClubUpdateProfile()
		{
			//open the connection
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);

			
			//Create instance of Command Object
			SqlCommand myCommand = new SqlCommand("ClubUpdateProfile" , myConn );

			//mark the command as Stored Proceedure
			myCommand.CommandType = CommandType.StoredProcedure;
			//add parameters to command which will be passed to stored procedure
			
			SqlParameter parE2 = new SqlParameter("@intClub",SqlDbType.Int, 4); 
			// Unlike SubmitNewClub, @intClub is an input here and identifies the row to change.
			parE2.Value = intClub;
			parE2.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE2);
			
			SqlParameter parE3 = new SqlParameter("@vcClub",SqlDbType.VarChar, 500); 
			parE3.Value = vcClub;
			parE3.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE3);
			
			SqlParameter parE4 = new SqlParameter("@dtFound",SqlDbType.VarChar, 10); 
			parE4.Value = dtFound;
			parE4.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE4);
			
			SqlParameter parE5 = new SqlParameter("@intClubAffliateId",SqlDbType.Int, 4); 
			parE5.Value = intClubAffliateId;
			parE5.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE5);
			
			SqlParameter parE6 = new SqlParameter("@vcAffliation",SqlDbType.VarChar, 500); 
			parE6.Value = vcAffliation;
			parE6.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE6);
			
			SqlParameter parE7 = new SqlParameter("@dtFDate",SqlDbType.VarChar, 10); 
			parE7.Value = dtFDate;
			parE7.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE7);
			
			SqlParameter parE8 = new SqlParameter("@dtTDate",SqlDbType.VarChar, 10); 
			parE8.Value = dtTDate;
			parE8.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE8);

			// Make and model are sent as VarChar(50), the same size the unlisted make/model saves
			// use.
			SqlParameter parE9 = new SqlParameter("@vcMake",SqlDbType.VarChar, 50); 
			parE9.Value = vcMake;
			parE9.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE9);
			
			SqlParameter parE10 = new SqlParameter("@vcModel",SqlDbType.VarChar, 50); 
			parE10.Value = vcModel;
			parE10.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE10);
			
			SqlParameter parE11 = new SqlParameter("@vcNoMember",SqlDbType.VarChar, 50); 
			parE11.Value = vcNoMember;
			parE11.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE11);
			
			SqlParameter parE12 = new SqlParameter("@vcRestriction",SqlDbType.VarChar, 50); 
			parE12.Value = vcRestriction;
			parE12.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE12);
			
			SqlParameter parE13 = new SqlParameter("@intNewsLetter",SqlDbType.Int, 4); 
			parE13.Value = intNewsLetter;
			parE13.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE13);
			
			SqlParameter parE14 = new SqlParameter("@vcDues",SqlDbType.VarChar, 50); 
			parE14.Value = vcDues;
			parE14.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE14);
			
			SqlParameter parE15 = new SqlParameter("@vcAbout",SqlDbType.VarChar, 5000); 
			parE15.Value = vcAbout;
			parE15.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE15);
			
			SqlParameter parE16 = new SqlParameter("@vcImage",SqlDbType.VarChar, 50); 
			parE16.Value = vcImage;
			parE16.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE16);
			
			SqlParameter parE17 = new SqlParameter("@vcFirstName",SqlDbType.VarChar, 50); 
			parE17.Value = vcFirstName;
			parE17.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE17);
			
			SqlParameter parE18 = new SqlParameter("@vcLastName",SqlDbType.VarChar, 50); 
			parE18.Value = vcLastName;
			parE18.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE18);
			
			SqlParameter parE19 = new SqlParameter("@vcEmail",SqlDbType.VarChar, 50); 
			parE19.Value = vcEmail;
			parE19.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE19);
			
			SqlParameter parE20 = new SqlParameter("@vcStreet1",SqlDbType.VarChar, 50); 
			parE20.Value = vcStreet1;
			parE20.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE20);
			
			SqlParameter parE21 = new SqlParameter("@vcStreet2",SqlDbType.VarChar, 50); 
			parE21.Value = vcStreet2;
			parE21.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE21);
			
			SqlParameter parE22 = new SqlParameter("@vcCity",SqlDbType.VarChar, 50); 
			parE22.Value = vcCity;
			parE22.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE22);
			
			SqlParameter parE23 = new SqlParameter("@vcState",SqlDbType.VarChar, 50); 
			parE23.Value = vcState;
			parE23.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE23);
			
			SqlParameter parE24 = new SqlParameter("@vcZip",SqlDbType.VarChar, 20); 
			parE24.Value = vcZip;
			parE24.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE24);
			
			SqlParameter parE25 = new SqlParameter("@intCountry",SqlDbType.Int, 4); 
			parE25.Value = intCountry;
			parE25.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE25);
			
			SqlParameter parE26 = new SqlParameter("@vcWebsite",SqlDbType.VarChar, 100); 
			parE26.Value = vcWebsite;
			parE26.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE26);
			
			SqlParameter parE27 = new SqlParameter("@bType",SqlDbType.Bit, 1); 
			parE27.Value = bType;
			parE27.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE27);
			
			SqlParameter parE28 = new SqlParameter("@vcPhone",SqlDbType.VarChar, 50); 
			parE28.Value = vcPhone;
			parE28.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE28);
			
			SqlParameter parE29 = new SqlParameter("@vcFax",SqlDbType.VarChar, 50); 
			parE29.Value = vcFax;
			parE29.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE29);
			
			// This is the last parameter; the list otherwise matches SubmitNewClub field for field
			// apart from make and model.
			SqlParameter parE30 = new SqlParameter("@vcReferralCode",SqlDbType.VarChar, 50); 
			parE30.Value = vcReferralCode;
			parE30.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parE30);
	


			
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
				dbclose();
				myCommand.Dispose();
			}
			

		}

		/// <summary>
		/// Like the GetALLMembersForClub overload that takes an argument, this reads the argument
		/// rather than the field and returns its rows in a table named ClubsList.
		/// </summary>
		public DataSet GetFewMembersForClub(int intClub)
		{
			//open the connection
			myConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["EvtafenDB"]);
			
			//Create instance of Command Object
			SqlCommand myCommand = new SqlCommand("GetFewMembersForClub" , myConn );

			SqlParameter parID = new SqlParameter("@intClub",SqlDbType.Int,4);
			// intClub here is the argument, which shadows the field of the same name.
			parID.Value = intClub;
			parID.Direction = ParameterDirection.Input;
			myCommand.Parameters.Add(parID);
			//mark the command as Stored Proceedure
			myCommand.CommandType = CommandType.StoredProcedure;
			
			//create a dataset to store results
			DataSet myDataSet = new DataSet();
			SqlDataAdapter myDataAdapter= new SqlDataAdapter();
					
			try
			{
				
				myConn.Open();
				myCommand.ExecuteNonQuery();

				//return result in dataset
				myDataAdapter.SelectCommand = myCommand;
				myDataAdapter.Fill(myDataSet, "ClubsList");
				
				return myDataSet;
			}

			catch (Exception ex)
			{
				vcErrorMsg = ex.Message;
				dbclose();
				myCommand.Dispose();
				myDataAdapter.Dispose();
				myDataSet.Dispose();
				return null;
				
			}
			finally
			{
				dbclose();
				myCommand.Dispose();
				myDataAdapter.Dispose();
				myDataSet.Dispose();
			}

		}


		/// <summary>
		/// Closes and disposes myConn only when it is Open; a connection that never opened, or is
		/// already closed, is left undisposed. It is public, but it only ever reaches the
		/// connection from the most recent call.
		/// </summary>
		public void dbclose()
		{
				// The null test covers an instance on which no database method has run yet.
				if (myConn != null && myConn.State == ConnectionState.Open)
				{
					// Close comes before Dispose, and both act on the same connection object held
					// in myConn.
					myConn.Close();
					myConn.Dispose();
				}
		}

		#endregion
	}
}
