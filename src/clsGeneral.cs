/*
 * Collects site-wide helpers in one class: stored-procedure calls against the database named by
 * the ClassicautoDB setting, HTML mail through SmtpMail, a 4:3 center crop for images, Triple DES
 * text encryption, URL rewriting through ClsHandleUrl, and a per-day text log. Callers set the
 * instance properties first (name, email, contact id and so on), then call an instance method,
 * which copies those fields into stored-procedure parameters. Methods that return an int give 0 on
 * success and 1 on failure, with the exception message left in VcErrorMsg, while methods that
 * return a reader or DataSet give null on failure. The static URL helpers report their outcome
 * through the shared ErrorNumber instead.
 */
using System;
using System.Configuration;
using System.IO;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Web.Mail;
using System.Drawing;
using System.Web;
using HandleUrl;
using System.Security.Cryptography;
using System.Configuration;
 
namespace Classic
{
   /// <summary>
   /// Holds one request's input values in private fields. Each database method opens its own
   /// SqlConnection and stores it in myConn. The reader-returning methods hand back a reader opened
   /// with CommandBehavior.CloseConnection, so closing the reader closes the connection, and
   /// dbclose can also close myConn directly.
   /// </summary>
   public class clsGeneral
   {
       /// <summary>
       /// Read once, when the class is first used. It is passed to every ClsHandleUrl call made by
       /// GetReWrittenURL and ReWriteURL.
       /// </summary>
       private static string m_strKey = ConfigurationSettings.AppSettings["UrlKey"]; /*Encryption key, a setting of the site*/
       /// <summary>
       /// Codes held in the static ErrorNumber. Only Gen_NoError, Gen_Error and DA_InvalidCall are
       /// assigned anywhere in this class.
       /// </summary>
       public enum ErrMsgs /*Error Message list*/
		{
			Gen_NoError= 0,
            Gen_Error= 1,
		    DA_ConnError= 2,
		    DA_SqlNULL = 3,
            DA_InvalidCall = 4,
            XML_InvalidNode = 5,
            Usr_Exists = 6,
            File_NotFound = 7,
            File_ZeroByte = 8,
            File_InvalidSize = 9
		}
       private System.DateTime dtDate;
       private int intContactID;
       private int intCountry;
       private int intStateId;
       private int intStatus;
       private int intSuccess;
       private int intTitle;
       /// <summary>
       /// Connection from the latest database call on this instance. Each call replaces it, so
       /// dbclose reaches only the most recent one.
       /// </summary>
       private SqlConnection myConn;
       private string vcAddress;
       private string vcCity;
       private string vcComments;
       private string vcCompany;
       private string vcCountryname;
       private string vcDescription;
       private string vcEmail;
       private string vcErrorMsg;
       private string vcFax;
       private string vcJobTitle;
       private string vcName;
       private string vcPhone;
       private string vcState;
       private string vcStateAbbr;
       private string vcStatename;
       private string vcStateName;
       private string vcZip;
       /// <summary>
       /// Static, so every caller in the process shares it. GetReWrittenURL and ReWriteURL reset it
       /// to Gen_NoError on entry, then set the outcome that ErrorNumber returns.
       /// </summary>
       private static  ErrMsgs m_strErrNo;
		public clsGeneral()
		{
			
		}
        #region Methods

		/// <summary>
		/// Inserts VcName, VcEmail and VcDescription through the BugReportInsert procedure. The
		/// finally block closes the connection on both the success path and the failure path.
		/// </summary>
		public int BugReportInsert()
		{
			myConn = new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);
			SqlCommand myCmd;
			myCmd = new SqlCommand("BugReportInsert", myConn);
			myCmd.CommandType = CommandType.StoredProcedure;
			
			SqlParameter prmvcName;
			prmvcName = new SqlParameter("@vcName",SqlDbType.NVarChar,50);
			prmvcName.Value = vcName;
			prmvcName.Direction = ParameterDirection.Input;
			myCmd.Parameters.Add(prmvcName);
			
			SqlParameter prmvcEmail;
			prmvcEmail = new SqlParameter("@vcEmail",SqlDbType.NVarChar,50);
			prmvcEmail.Value = vcEmail;
			prmvcEmail.Direction = ParameterDirection.Input;
			myCmd.Parameters.Add(prmvcEmail);
			
			SqlParameter prmvcDescription;
			prmvcDescription = new SqlParameter("@vcDescription",SqlDbType.NVarChar,7000);
			prmvcDescription.Value = vcDescription ;
			prmvcDescription.Direction = ParameterDirection.Input;
			myCmd.Parameters.Add(prmvcDescription);

			try
			{
				myConn.Open();
				myCmd.ExecuteNonQuery();
				return 0;
			}
			catch(Exception ex)
			{
				vcErrorMsg = ex.Message;
				return 1;
			}
			finally
			{
				myConn.Close();
				myCmd.Dispose();
			}

		}

		/// <summary>
		/// Runs ContactList and loads its rows into a table of the same name. On success IntSuccess
		/// is 1; on failure it is 0, VcErrorMsg is set and null is returned.
		/// </summary>
		public DataSet ContactList()
		{
			myConn = new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);
			SqlCommand myCmd;
			myCmd = new SqlCommand("ContactList", myConn);
			myCmd.CommandType = CommandType.StoredProcedure;
            DataSet MyDs = new DataSet();
            SqlDataAdapter myAdapter = new SqlDataAdapter();
			
			try
			{
				myConn.Open();
				myCmd.ExecuteNonQuery();
				// Fill uses the connection already opened above and leaves it open, so closing
				// falls to the finally block.
				myAdapter.SelectCommand = myCmd;
				myAdapter.Fill(MyDs, "ContactList");
				intSuccess = 1;
				return MyDs;
			}
			catch(Exception ex)
			{
				intSuccess = 0;
				vcErrorMsg = ex.Message;
				if(myConn != null)
				{
					myConn.Close();
					myConn.Dispose();
				}
				myCmd.Dispose();
				myAdapter.Dispose();
				MyDs.Dispose();
				return null;
			}
			finally
			{
				if(myConn != null)
				{
					myConn.Close();
					myConn.Dispose();
				}
				myCmd.Dispose();
				myAdapter.Dispose();
				MyDs.Dispose(); 
			}
		}

		/// <summary>
		/// Returns a reader over the ContactListbyID rows for IntContactID. The connection stays
		/// open until the caller closes that reader.
		/// </summary>
		public SqlDataReader ContactsbyId()
		{
			myConn = new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);
			SqlCommand myCmd;
			myCmd = new SqlCommand("ContactListbyID", myConn);
			myCmd.CommandType = CommandType.StoredProcedure;
			
			SqlParameter prmvcContactID;
			prmvcContactID = new SqlParameter("@intContactID",SqlDbType.Int,4);
			prmvcContactID.Value = intContactID;
			prmvcContactID.Direction = ParameterDirection.Input;
			myCmd.Parameters.Add(prmvcContactID);
			SqlDataReader myReader;

			try
			{
				myCmd.Connection.Open();
				myReader = myCmd.ExecuteReader(CommandBehavior.CloseConnection);
				return myReader;
			}
			catch(Exception ex)
			{
				// Writes through the VcErrorMsg property, which stores into the same vcErrorMsg
				// field.
				VcErrorMsg = ex.Message;
				return null;
			}
			finally
			{
				myCmd.Dispose();
			}
		}

		/// <summary>
		/// Deletes the contact with IntContactID. The affected-row count is discarded, so a return
		/// of 0 does not show whether a row existed.
		/// </summary>
		public int ContactsDeleteByID()
		{
			myConn = new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);
			SqlCommand myCmd;
			myCmd = new SqlCommand("ContactsDeleteByID", myConn);
			myCmd.CommandType = CommandType.StoredProcedure;
			
			SqlParameter prmvcContactID;
			prmvcContactID = new SqlParameter("@intContactID",SqlDbType.Int,4);
			prmvcContactID.Value = intContactID;
			prmvcContactID.Direction = ParameterDirection.Input;
			myCmd.Parameters.Add(prmvcContactID);
			
			try
			{
				myConn.Open();
				myCmd.ExecuteNonQuery();
				return 0;
			}
			catch(Exception ex)
			{
				vcErrorMsg = ex.Message;
				return 1;
			}
			finally
			{
				myConn.Close();
				myCmd.Dispose();
			}
		}

		/// <summary>
		/// Sends the contact form fields to ContactusInsert. The declared sizes are 20 characters
		/// for name and phone, 10 for zip, 7000 for comments and 50 for every other field.
		/// </summary>
		public int ContactUsInsert()
		{
			myConn = new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);
			SqlCommand myCmd;
			myCmd = new SqlCommand("ContactusInsert", myConn);
			myCmd.CommandType = CommandType.StoredProcedure;
			
			SqlParameter prmvcName;
			prmvcName = new SqlParameter("@vcName",SqlDbType.NVarChar,20);
			prmvcName.Value = vcName;
			prmvcName.Direction = ParameterDirection.Input;
			myCmd.Parameters.Add(prmvcName);
			
			SqlParameter prmvcEmail;
			prmvcEmail = new SqlParameter("@vcEmail",SqlDbType.NVarChar,50);
			prmvcEmail.Value = vcEmail;
			prmvcEmail.Direction = ParameterDirection.Input;
			myCmd.Parameters.Add(prmvcEmail);
			
			SqlParameter prmvcAddress;
			prmvcAddress = new SqlParameter("@vcAddress",SqlDbType.NVarChar,50);
			prmvcAddress.Value = vcAddress;
			prmvcAddress.Direction = ParameterDirection.Input;
			myCmd.Parameters.Add(prmvcAddress);
			
			SqlParameter prmvcJobTitle;
			prmvcJobTitle = new SqlParameter("@vcJobTitle",SqlDbType.NVarChar,50);
			prmvcJobTitle.Value = vcJobTitle; 
			prmvcJobTitle.Direction = ParameterDirection.Input;
			myCmd.Parameters.Add(prmvcJobTitle);
			
			SqlParameter prmvcCompany;
			prmvcCompany = new SqlParameter("@vcCompany",SqlDbType.NVarChar,50);
			prmvcCompany.Value = vcCompany;
			prmvcCompany.Direction = ParameterDirection.Input;
			myCmd.Parameters.Add(prmvcCompany);
			
			SqlParameter prmvcCity;
			prmvcCity = new SqlParameter("@vcCity",SqlDbType.NVarChar,50);
			prmvcCity.Value = vcCity;
			prmvcCity.Direction = ParameterDirection.Input;
			myCmd.Parameters.Add(prmvcCity);
			
			SqlParameter prmvcStateName;
			prmvcStateName = new SqlParameter("@vcStateName",SqlDbType.NVarChar,50);
			// The state comes from vcState, which callers set through VcState.
			prmvcStateName.Value = vcState;
			prmvcStateName.Direction = ParameterDirection.Input;
			myCmd.Parameters.Add(prmvcStateName);
			
			SqlParameter prmvcZip;
			prmvcZip = new SqlParameter("@vcZip",SqlDbType.NVarChar,10);
			prmvcZip.Value = vcZip;
			prmvcZip.Direction = ParameterDirection.Input;
			myCmd.Parameters.Add(prmvcZip);
			
			SqlParameter prrmvcPhone;
			prrmvcPhone = new SqlParameter("@vcPhone",SqlDbType.NVarChar,20);
			prrmvcPhone.Value = vcPhone;
			prrmvcPhone.Direction = ParameterDirection.Input;
			myCmd.Parameters.Add(prrmvcPhone);
			
			SqlParameter prmvcFax;
			prmvcFax = new SqlParameter("@vcFax",SqlDbType.NVarChar,50);
			prmvcFax.Value = vcFax;
			prmvcFax.Direction = ParameterDirection.Input;
			myCmd.Parameters.Add(prmvcFax);
			
			SqlParameter prmvcComments;
			prmvcComments = new SqlParameter("@vcComments",SqlDbType.NVarChar,7000);
			prmvcComments.Value = vcComments;
			prmvcComments.Direction = ParameterDirection.Input;
			myCmd.Parameters.Add(prmvcComments);

			try
			{
				myConn.Open();
				myCmd.ExecuteNonQuery();
				return 0;
			}
			catch(Exception ex)
			{
				vcErrorMsg = ex.Message;
				return 1;
			}
			finally
			{
				myConn.Close();
				myCmd.Dispose();
			}
		}

		/// <summary>
		/// Returns a reader over every country, or null with VcErrorMsg set. The caller must close
		/// the reader to release the connection.
		/// </summary>
		public SqlDataReader CountrySelectAll()
		{
			myConn = new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);
			SqlCommand myCmd;
			myCmd = new SqlCommand("CountrySelectAll", myConn);
			myCmd.CommandType = CommandType.StoredProcedure;
			try
			{
				myConn.Open();
				SqlDataReader myreader = myCmd.ExecuteReader(CommandBehavior.CloseConnection);
				return myreader;
			}
			catch(Exception ex)
			{
				vcErrorMsg = ex.Message;
				return null;
			}
		}

		/// <summary>
		/// Crops the image to about a 4:3 shape around its center without scaling. On both branches
		/// below the chosen factor works out to 1, so the picture is drawn at full size and shifted
		/// by a negative offset; whatever falls outside the smaller bitmap is clipped.
		/// </summary>
		public static System.Drawing.Image CropCenter(System.Drawing.Image imgPhoto)
		{

			int sourceWidth = imgPhoto.Width;
			int sourceHeight = imgPhoto.Height;
			int sourceX = 0;
			int sourceY = 0;

			int destX = 0;
			int destY = 0;

			float nPercent = 0;
			float nPercentW = 0;
			float nPercentH = 0;

			int destWidth = 0;
			int destheight = 0;

			float aspectRatio=(float)sourceWidth/(float)sourceHeight;
			// Wider than 4:3 keeps the full height and trims the width. For example, 800x400 has a
			// ratio of 2, so destWidth is 532 and destheight is 400.
			if (aspectRatio>1.33)
			{
				destWidth= System.Convert.ToInt32((double)(1.33*sourceHeight));
				destheight = sourceHeight;
			}
			else
			{
				// Otherwise the full width is kept. For example, 400x800 gives destheight = 300
				// and destWidth = 400, and 1200x1000 gives 900 by 1200.
				destheight = System.Convert.ToInt32((double)(0.75*sourceWidth));
				destWidth = sourceWidth;
			}
			nPercentW = ((float)destWidth / (float)sourceWidth);
			nPercentH = ((float)destheight / (float)sourceHeight);

			// In the wide case nPercentH is 1 and nPercentW is below 1, so the else branch runs.
			// In the tall case nPercentW is 1, so this branch runs. Either way nPercent is 1.
			if (nPercentH < nPercentW)
			{
				nPercent = nPercentW;
				// For 400x800: (300 - 800) / 2 = -250, so the middle 300 rows are kept.
				destY = (int)((destheight - (sourceHeight * nPercent))/2);
			}
			else
			{
				nPercent = nPercentH;
				// For 800x400: (532 - 800) / 2 = -134, so the middle 532 columns are kept.
				destX = (int)((destWidth - (sourceWidth * nPercent))/2);

			}

			int destrageWidth = (int)(sourceWidth * nPercent);
			int destrageheight = (int)(sourceHeight * nPercent);

			// Returns a new 24-bit bitmap. The input image is left as it is, and the caller owns
			// both images.
			System.Drawing.Bitmap bmPhoto = new System.Drawing.Bitmap(destWidth, destheight, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

			bmPhoto.SetResolution(imgPhoto.HorizontalResolution, imgPhoto.VerticalResolution);

			System.Drawing.Graphics grPhoto = System.Drawing.Graphics.FromImage(bmPhoto);

			grPhoto.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

			// The source rectangle is the whole image and the destination rectangle has the same
			// size. Only the offset moves it, so the crop comes from clipping.
			grPhoto.DrawImage(imgPhoto, new System.Drawing.Rectangle(destX, destY, destrageWidth, destrageheight), new System.Drawing.Rectangle(sourceX, sourceY, sourceWidth, sourceHeight), System.Drawing.GraphicsUnit.Pixel);

			grPhoto.Dispose();

			return bmPhoto;
		}

		/// <summary>
		/// Closes and disposes the connection from the latest call on this instance. Does nothing
		/// if no database call has run yet.
		/// </summary>
		public void dbclose()
		{
			if(myConn != null)
			{
				myConn.Close();
				myConn.Dispose();
			}
		}

		/// <summary>
		/// Reverses Encrypt. Base64-decodes the input, then decrypts it with Triple DES in ECB mode
		/// with PKCS7 padding, keyed from the SecurityKey setting. useHashing must match the flag
		/// used when encrypting, or the key differs and decryption throws or returns other text.
		/// Exceptions are not caught here.
		/// </summary>
		public string Decrypt(String cipherString, bool useHashing)
		{
			byte[] keyArray;
			byte[] toEncryptArray = Convert.FromBase64String(cipherString);

			System.Configuration.AppSettingsReader settingsReader = new AppSettingsReader();
			//Get your key from config file to open the lock!
			string key = (string)settingsReader.GetValue("SecurityKey", typeof(String));


			// With hashing, the key is the 16-byte MD5 of the UTF-8 setting text, which Triple DES
			// accepts as a two-part key. Without hashing, the setting's UTF-8 bytes must
			// themselves be 16 or 24 bytes long, or assigning Key throws.
			if (useHashing)
			{
				MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
				keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(key));

				hashmd5.Clear();
			}
			else
				keyArray = UTF8Encoding.UTF8.GetBytes(key);

			TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
			tdes.Key = keyArray;
			tdes.Mode = CipherMode.ECB;
			tdes.Padding = PaddingMode.PKCS7;

			ICryptoTransform cTransform = tdes.CreateDecryptor();
			byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

			tdes.Clear();

			return UTF8Encoding.UTF8.GetString(resultArray);
		}

		/// <summary>
		/// UTF-8-encodes the text, encrypts it with the same key, mode and padding as Decrypt, and
		/// returns base64. ECB encrypts each 8-byte block on its own, so equal text and key always
		/// give equal output. A 5-byte string pads to one block, which is 12 base64 characters; an
		/// 8-byte string gains a full padding block, giving 16 bytes, which is 24 characters.
		/// </summary>
		public string Encrypt(String toEncrypt, bool useHashing)
		{
			byte[] keyArray;
			byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);

			System.Configuration.AppSettingsReader settingsReader = new AppSettingsReader();
			string key = (string)settingsReader.GetValue("SecurityKey", typeof(String));

			if (useHashing)
			{
				MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
				keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(key));

				hashmd5.Clear();
			}
			else
				keyArray = UTF8Encoding.UTF8.GetBytes(key);

			TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
			tdes.Key = keyArray;
			tdes.Mode = CipherMode.ECB;
			tdes.Padding = PaddingMode.PKCS7;

			ICryptoTransform cTransform = tdes.CreateEncryptor();
			byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

			tdes.Clear();

			return Convert.ToBase64String(resultArray, 0, resultArray.Length);
		}

		/// <summary>
		/// Looks up by VcName through ForgotPassword and returns an open reader, or null with
		/// VcErrorMsg set. Closing the reader closes the connection.
		/// </summary>
		public SqlDataReader ForgotPassword()
		{
			myConn = new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);
			SqlCommand myCmd;
			myCmd = new SqlCommand("ForgotPassword", myConn);
			myCmd.CommandType = CommandType.StoredProcedure;
			
			SqlParameter prmvcName;
			prmvcName = new SqlParameter("@vcName",SqlDbType.NVarChar,50);
			prmvcName.Value = vcName;
			prmvcName.Direction = ParameterDirection.Input;
			myCmd.Parameters.Add(prmvcName);
			
			try
			{
				myConn.Open();
				SqlDataReader myReader = myCmd.ExecuteReader(CommandBehavior.CloseConnection);
				return myReader;
			}
			catch(Exception ex)
			{
				vcErrorMsg = ex.Message;
				return null;
			}
		}
		/// <summary>
		/// Builds a relative link from three parts: the last segment of inputPath, a question mark,
		/// and the query text ClsHandleUrl makes from inputStr using the site key. For example,
		/// inputPath "/cars/list.aspx" yields "list.aspx?" followed by that text. A path with no
		/// slash is used whole, because LastIndexOf gives -1 and Substring(0) keeps everything.
		/// </summary>
		public static string GetReWrittenURL(string inputStr,string inputPath)
		{
			string strOutPut = "";
			string strOutResult = inputStr;
			m_strErrNo = ErrMsgs.Gen_NoError;
			try
			{
				// Blank input or a blank path sets DA_InvalidCall and returns inputStr unchanged.
				// A null argument throws inside the try, and the catch then sets Gen_Error and
				// returns an empty string.
				if (inputStr.Trim()!="" && inputPath.Trim()!="")
				{
					ClsHandleUrl clsUrlHandle = new ClsHandleUrl();
					strOutResult = clsUrlHandle.GetReWrittenURL(inputStr,m_strKey);
					strOutPut = inputPath;
					// When the handler reports an error, the link still carries the page name but
					// ends in a bare question mark.
					if (clsUrlHandle.ErrMsg!="")
						strOutResult ="";
					clsUrlHandle = null;
					return strOutPut.Substring(strOutPut.LastIndexOf("/")+1)+"?"+strOutResult ;
				}
				else
				{
					m_strErrNo = ErrMsgs.DA_InvalidCall;
				}
			}
			catch
			{
				m_strErrNo = ErrMsgs.Gen_Error;
				strOutResult = "";
				return strOutResult;
			}
			return strOutResult;
		}

        public int NewsInsert()
		{
			myConn = new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);
			SqlCommand myCmd;
			myCmd = new SqlCommand("NewsLetterSignUpInsert", myConn);
			myCmd.CommandType = CommandType.StoredProcedure;
			
			SqlParameter prmvcEmail;
			prmvcEmail = new SqlParameter("@vcEmail",SqlDbType.NVarChar,50);
			prmvcEmail.Value = vcEmail;
			prmvcEmail.Direction = ParameterDirection.Input;
			myCmd.Parameters.Add(prmvcEmail);
			
			SqlParameter prmvcName;
			prmvcName = new SqlParameter("@vcName",SqlDbType.NVarChar,50);
			prmvcName.Value = vcName;
			prmvcName.Direction = ParameterDirection.Input;
			myCmd.Parameters.Add(prmvcName);

			SqlParameter prmIntsuccess;
			prmIntsuccess = new SqlParameter("@intSuccess",SqlDbType.Int,4);
			prmIntsuccess.Direction = ParameterDirection.Output;
			myCmd.Parameters.Add(prmIntsuccess); 

			try
			{
				myConn.Open();
				myCmd.ExecuteNonQuery();
				// Output values can be read only after ExecuteNonQuery returns. A NULL leaves
				// IntSuccess at whatever it held before.
				if(prmIntsuccess.Value != System.DBNull.Value)
				{
					intSuccess =(int)prmIntsuccess.Value;
				}

				return 0;
			}
			catch(Exception ex)
			{
				vcErrorMsg = ex.Message;
				return 1;
			}
			finally
			{
				myConn.Close();
				myCmd.Dispose();
			}
		}
		/// <summary>
		/// Asks ClsHandleUrl to rewrite inputStr with the site key. Unlike GetReWrittenURL, a
		/// handler error falls back to the original inputStr rather than an empty string. Blank
		/// input sets DA_InvalidCall and is returned as is; null input or any exception gives
		/// Gen_Error and an empty string.
		/// </summary>
		public static string ReWriteURL(string inputStr)
		{
			string strOutResult = inputStr;
			m_strErrNo = ErrMsgs.Gen_NoError; 
			try
			{
			
				if (inputStr.Trim()!="")
				{
					ClsHandleUrl clsUrlHandle = new ClsHandleUrl();

					strOutResult=clsUrlHandle.ReWriteURL(inputStr,m_strKey);
					if (clsUrlHandle.ErrMsg!="")
						strOutResult =inputStr;
					clsUrlHandle=null;
					return strOutResult;
				}
				else
				{
					m_strErrNo=ErrMsgs.DA_InvalidCall;
				}
			}
			catch 
			{
				m_strErrNo = ErrMsgs.Gen_Error;
				strOutResult = "";
				return strOutResult;
			}
			return strOutResult;
		}
		/// <summary>
		/// Sends an HTML mail at normal priority through the server named by the SMTPServer
		/// setting, with Reply-To set to the sender. Returns 0 on success, or 1 with the exception
		/// message in VcErrorMsg.
		/// </summary>
		public int SendMail(string FEmail, string TEmail, string Subject, string Body)
		{
			
			MailMessage MyEmail = new MailMessage();
			try
			{
				MyEmail.From = FEmail;
				MyEmail.To = TEmail;
			
				MyEmail.Subject = Subject;
				MyEmail.Body = Body;
				MyEmail.Priority = MailPriority.Normal;
			
				MyEmail.BodyFormat = MailFormat.Html;
				MyEmail.Headers.Add("Reply-To",FEmail);

				// SmtpMail.SmtpServer is static, so this assignment applies to every send in the
				// process.
				SmtpMail.SmtpServer = ConfigurationSettings.AppSettings["SMTPServer"];
			
				SmtpMail.Send(MyEmail);

				return 0;
			}
			catch(Exception ex)
			{
				vcErrorMsg = ex.Message;
				return 1;
			}
		}
		/// <summary>
		/// Sends mail like SendMail but sets no priority. Attach names a folder, and the file
		/// logo.jpg inside it is attached; for example, "C:\site\img" attaches
		/// "C:\site\img\logo.jpg". Any exception, including one from the attachment, returns 1.
		/// </summary>
		public int SendMailAttach(string FEmail, string TEmail, string Subject, string Body,string Attach)
		{
			MailMessage MyEmail = new MailMessage();
			try
			{
				MyEmail.From = FEmail;
				MyEmail.To = TEmail;
			
				MyEmail.Subject = Subject;
				MyEmail.Body = Body;
			
				MyEmail.BodyFormat = MailFormat.Html;
				MyEmail.Headers.Add("Reply-To",FEmail);
				Attach = Attach +"\\logo.jpg";
				
				MyEmail.Attachments.Add(new MailAttachment(Attach));


				SmtpMail.SmtpServer = ConfigurationSettings.AppSettings["SMTPServer"];
			
				SmtpMail.Send(MyEmail);

				return 0;
			}
			catch(Exception ex)
			{
				vcErrorMsg = ex.Message;
				return 1;
			}
		}

		//send mail from confirmation page
		public int SendMailConfirm(string FEmail, string TEmail, string Subject, string Body)
		{
			
			// Builds and sends the message exactly as SendMail does, with the same return codes.
			MailMessage MyEmail = new MailMessage();
			try
			{
				MyEmail.From = FEmail;
				MyEmail.To = TEmail;
			
				MyEmail.Subject = Subject;
				MyEmail.Body = Body;
				MyEmail.Priority = MailPriority.Normal;
			
				MyEmail.BodyFormat = MailFormat.Html;
				MyEmail.Headers.Add("Reply-To",FEmail);
				SmtpMail.SmtpServer = ConfigurationSettings.AppSettings["SMTPServer"];
			
				SmtpMail.Send(MyEmail);

				return 0;
			}
			catch(Exception ex)
			{
				vcErrorMsg = ex.Message;
				return 1;
			}
		}

		/// <summary>
		/// Returns a reader over the StateGet rows for VcCountryname, or null with VcErrorMsg set.
		/// The caller closes the reader to release the connection.
		/// </summary>
		public SqlDataReader StateGet()
		{
			myConn = new SqlConnection(ConfigurationSettings.AppSettings["ClassicautoDB"]);
			SqlCommand myCmd;
			myCmd = new SqlCommand("StateGet", myConn);
			myCmd.CommandType = CommandType.StoredProcedure;
			SqlDataReader myReader;

			SqlParameter prmCountryName;
			prmCountryName = new SqlParameter("@vccountryname", SqlDbType.Int, 4);
			prmCountryName.Value = vcCountryname;
			prmCountryName.Direction = ParameterDirection.Input;
			myCmd.Parameters.Add(prmCountryName);
			
			try
			{
				myCmd.Connection.Open();
				myReader = myCmd.ExecuteReader(CommandBehavior.CloseConnection);
				return myReader;
			}
			catch(Exception ex)
			{
				vcErrorMsg = ex.Message;
				return null;
			}
			finally
			{
				myCmd.Dispose();
			}
		}

        
        /// <summary>
        /// Appends an audit entry to a per-day text file in the folder given by the LogFilePath
        /// setting. A flag of 2 marks an ad expiry change: it adds a heading line and labels the id
        /// as Ad Id, while any other flag labels it User Id. Every line is stamped with the current
        /// time, and trailing line breaks separate one entry from the next.
        /// </summary>
        public static  void WriteLog(string strUpdatedBy,string strExistingDate, string strModifiedDate,string strUserId, int flag)
        {
            // The first += treats the null start as empty text.
            string strErr = null;
            if (flag == 2)
                strErr += "***** Update For Ad Expiry Date *****" +"\r\n";
            strErr += "[" +  System.DateTime.Now.ToString() + "]:  Updated By: " + strUpdatedBy + "\r\n";
            strErr += "[" +  System.DateTime.Now.ToString() + "]:  Previous Date: " + strExistingDate + "\r\n";
            strErr += "[" +  System.DateTime.Now.ToString() + "]:  Modified Date: " + strModifiedDate + "\r\n";
            if (flag == 2)
                strErr += "[" +  System.DateTime.Now.ToString() + "]:  Ad Id: " + strUserId;
            else
                strErr += "[" +  System.DateTime.Now.ToString() + "]:  User Id: " + strUserId;

            strErr += "\r\n\r\n\r\n";
            if (strErr != "")
            {

                string LogPath = System.Configuration.ConfigurationSettings.AppSettings["LogFilePath"];
                StreamWriter sw = null;
                FileStream fsfile = null;
                string fName = "";
                try
                {
                    // The file name is the server culture's short date with only slashes removed.
                    // It is appended directly to LogPath, so the setting needs its own trailing
                    // separator.
                    fName = DateTime.Now.Date.ToShortDateString();
                    fName = fName.Replace("/", "");
                    fName = LogPath + fName + ".txt";
                    if (File.Exists(fName))
                    {
                        sw = File.AppendText(fName);
                        sw.WriteLine(strErr);
                        sw.Close();
                    }
                    else
                    {
                        // Creates the file and closes it at once, so CreateText can open it again.
                        // Both branches write the entry the same way.
                        File.Create(fName).Close();
                        fsfile = null;
                        sw = File.CreateText(fName);
                        sw.WriteLine(strErr);
                        sw.Close();
                    }
                }
                catch (Exception ex)
                {
                    // Appends the exception text to the same file. An exception from this second
                    // write leaves the method.
                    string file_err = ex.ToString();
                    System.IO.StreamWriter oFile = null;
                    oFile = File.AppendText(fName);
                    oFile.WriteLine(file_err);
                    oFile.Close();
                }
                finally
                {
                    // By this point sw is either closed or still null. The inner catch swallows
                    // the error from a null writer, so the finally block never throws.
                    try
                    {
                        sw.Close();
                        sw = null;
                        fsfile = null;
                    }
                    catch (Exception e)
                    {
                        e.ToString();
                    }
                }
            }

        }
        #endregion
        #region Properties
        public System.DateTime DtDate
		{
			get{ return dtDate; }
			set{ dtDate = value; }
		}

        /// <summary>
        /// Static and read-only. Reports the outcome of the latest GetReWrittenURL or ReWriteURL
        /// call anywhere in the process.
        /// </summary>
        public static ErrMsgs ErrorNumber
        {
            get { return m_strErrNo; }
        }

		public  int  IntContactID
		{
			get{ return intContactID; }
			set{ intContactID = value; }
		}

		public  int  IntCountry
		{
			get{ return intCountry; }
			set{ intCountry = value; }
		}

		public int IntStateId
		{
			get{ return intStateId; }
			set{ intStateId = value; }
		}

		public int IntStatus
		{
			get{ return intStatus; }
			set{ intStatus = value; }
		}

		/// <summary>
		/// Set by ContactList (1 or 0) and by NewsInsert (from the procedure's output parameter).
		/// </summary>
		public  int  IntSuccess
		{
			get{ return intSuccess; }
			set{ intSuccess = value; }
		}

		public  int  IntTitle
		{
			get{ return intTitle; }
			set{ intTitle = value; }
		}

		public  string  VcAddress
		{
			get{ return vcAddress; }
			set{ vcAddress = value; }
		}

		public  string  VcCity
		{
			get{ return vcCity; }
			set{ vcCity = value; }
		}

		public  string  VcComments
		{
			get{ return vcComments; }
			set{ vcComments = value; }
		}

		public  string  VcCompany
		{
			get{ return vcCompany; }
			set{ vcCompany = value; }
		}

		/// <summary>
		/// Input for StateGet.
		/// </summary>
		public  string  VcCountryname
		{
			get{ return vcCountryname; }
			set{ vcCountryname = value; }
		}

		public  string  VcDescription
		{
			get{ return vcDescription; }
			set{ vcDescription = value; }
		}

		public  string  VcEmail
		{
			get{ return vcEmail; }
			set{ vcEmail = value; }
		}

		/// <summary>
		/// Holds the message of the last failure. Successful calls do not clear it, so read it only
		/// after a failure result.
		/// </summary>
		public  string  VcErrorMsg
		{
			get{ return vcErrorMsg; }
			set{ vcErrorMsg = value; }
		}

		public  string  VcFax
		{
			get{ return vcFax; }
			set{ vcFax = value; }
		}

		public  string  VcJobTitle
		{
			get{ return vcJobTitle; }
			set{ vcJobTitle = value; }
		}

		public  string  VcName
		{
			get{ return vcName; }
			set{ vcName = value; }
		}

		public  string  VcPhone
		{
			get{ return vcPhone; }
			set{ vcPhone = value; }
		}

		public  string  VcState
		{
			get{ return vcState; }
			set{ vcState = value; }
		}

		public  string  VcStateAbbr
		{
			get{ return vcStateAbbr; }
			set{ vcStateAbbr = value; }
		}

		public string  VcStateName
		{
			get{ return vcStateName; }
			set{ vcStateName = value; }
		}

		public string VcZip
		{
			get{ return vcZip; }
			set{ vcZip = value; }
		}
		#endregion
	}
}
