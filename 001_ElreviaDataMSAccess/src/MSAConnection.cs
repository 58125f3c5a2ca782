/*
 * Wraps a native Access connection handle behind ISQLConnection, with a static reference count so
 * the native layer is initialized by the first live instance and shut down when the finalizer
 * brings the count back to zero. SetOptions parses a semicolon-separated key=value string into
 * authentication, isolation, blob-size and quoting fields. Connect, GetSQLCommand, GetMetaData and
 * GetResolver read those fields, so options must be set before those calls to affect them. Connect
 * allocates the handle and configures it, and the transaction and error methods then use that
 * handle.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using Elrevia.Data.Common;
using Elrevia.Data.Schema;

namespace Elrevia.Data.MSAccess
{
	/// <summary>
	/// Summary description for MSAConnection.
	/// </summary>
	public class MSAConnection : ISQLConnection
	{
		/// <summary>
		/// Shared by every instance in the process: the constructor calls SQLInit only when this is
		/// 0, and the finalizer calls SQLExit once it drops back to 0.
		/// </summary>
		private static short rc = 0;			// Reference Count Initialization
		/// <summary>
		/// Null until Connect allocates it; passed to every native call and handed out through
		/// Getdbc.
		/// </summary>
		private unsafe void* m_hConn = null;
		private StringBuilder m_szErrMsg = null;
		private string mdbName = "";
		private string m_hostName = "";
		private string m_szConnOptions = "";
		/// <summary>
		/// Splits the option string on ";" and each piece on "=", matching keys against limits
		/// case-insensitively. For example "BlobSize=2048;QuoteObjects=true" sets blobSize to 2048
		/// and quote to true. Keys it does not recognize are ignored, and it always returns 0; bad
		/// values throw instead.
		/// </summary>
		private int ParseConnectionOptions()
		{
			int i, iRet = 0;
			if (m_szConnOptions != "")
			{
				foreach (string param in System.Text.RegularExpressions.Regex.Split(m_szConnOptions, ";", RegexOptions.None))
				{ 
					string[] tempParam = System.Text.RegularExpressions.Regex.Split(param, "=",RegexOptions.None);
					// Steps through key/value pairs; a piece with no "=" has one element, so the
					// loop body never runs, and "a=b=c" is read only as key "a" with value "b".
					for (i = 0; i < (tempParam.Length-1); i+=2)
					{
						if(String.Compare(tempParam[i],(limits[0]),true) == 0) 
						{
							string osAuthentication = tempParam[i+1];
                            useOsAuthentication = (String.Compare(osAuthentication,"True",true) == 0 ?
                            true : false);
						}
						if(String.Compare(tempParam[i],limits[1],true) == 0) 
						{
							string isolationlevel = tempParam[i+1];
							if(String.Compare(isolationlevel,"ReadCommitted",true) == 0) 
								isolation = RenverelIsolation.ReadCommitted;
							else if(String.Compare(isolationlevel,"RepeatableRead",true) == 0) 
								isolation = RenverelIsolation.RepeatableRead;
							else if(String.Compare(isolationlevel,"DirtyRead",true) == 0) 
								isolation = RenverelIsolation.DirtyRead;
							else
								isolation = RenverelIsolation.None;

							// An unrecognized name has already set isolation to None when this
							// throws, so the field keeps None afterwards.
							if(isolation == RenverelIsolation.None )
								throw new RenverelException(RenverelResources.GetString("InvalidIsolation"));
						}
						if(String.Compare(tempParam[i],limits[2],true) == 0) 
						{
							string blobsize = tempParam[i+1];
							// Convert.ToInt32 throws FormatException for non-numeric text; zero
							// passes the check and only negatives are rejected.
							blobSize = Convert.ToInt32(blobsize);
							if(blobSize < 0 )
								throw new RenverelException(RenverelResources.GetString("InvalidBlobSize"));
						}
						if(String.Compare(tempParam[i],limits[3],true) == 0) 
						{
							string quoteObjects = tempParam[i+1];
							// Any value other than "True" in some letter case turns quoting off.
							quote = (String.Compare(quoteObjects, "True",true) == 0 ?
							true : false);
						}
					}
				}
			}
			return iRet;
		}

		private unsafe void InitMemberAttributes()
		{
			m_hConn = null;
			m_szErrMsg = new System.Text.StringBuilder(1024);
			m_hostName = "";
		}
		private bool useOsAuthentication = false;
		private bool quote  = false;
		private int blobSize = 1024;
		private RenverelIsolation isolation = RenverelIsolation.ReadCommitted;
		/// <summary>
		/// ParseConnectionOptions looks up these keys by index 0 to 3, so the order here must match
		/// the parser.
		/// </summary>
		private string[] limits = {"OsAuthentication","TransactionIsolation","BlobSize","QuoteObjects"};
		
		// Constructor and Destructor
		public unsafe MSAConnection()
		{
			int iRet = 0;
			InitMemberAttributes();
            // Increment reference count
			if (rc == 0)
			{
				iRet = RenverelMSA.SQLInit("","");
				if ( iRet != 0 )
					throw new RenverelException(RenverelResources.GetString("MSAInitFailed"));
			}	
			rc++;
		}

		/// <summary>
		/// Runs on the garbage collector's schedule, so the native layer is shut down only after
		/// every instance has been finalized, not when connections are closed.
		/// </summary>
		~MSAConnection()
		{
			// Decrement reference count
			if ( rc > 0 )
				rc--;
			if ( rc == 0 )
				RenverelMSA.SQLExit();

		}
		//ISQLConnection Specific
		public int SetOptions(String ConnOptions)
		{
			m_szConnOptions = ConnOptions;
			return ParseConnectionOptions();
		}
		
		/// <summary>
		/// Each step runs only if the previous one returned 0, and the first nonzero code is
		/// returned with the later steps skipped. The fixed block pins this object so the native
		/// allocator can write the handle straight into m_hConn.
		/// </summary>
		public unsafe int Connect(String szDatabase, String szUser, String szPasswd, String szHost)
		{
			int iRet = 0;
			m_hostName = szHost;
			fixed(void** p = &m_hConn)
			{
				iRet = RenverelMSA.SQLAllocConnection(p);
			}
			if (iRet == 0)
				iRet = RenverelMSA.SQLSetConnectionOption(m_hConn, (short)ConnOption.MODE,
				 useOsAuthentication ? 1 : 0);
			if(iRet == 0)
                iRet = RenverelMSA.SQLSetConnectionOption(m_hConn,(short)ConnOption.PASSWD, szHost);
			if ( iRet == 0 )
				iRet = RenverelMSA.SQLGetConnection(m_hConn,szDatabase,szUser,szPasswd);
			if (iRet == 0)
				iRet = RenverelMSA.SQLSetConnectionOption(m_hConn, (short)ConnOption.TXNISOLATION,(int) isolation);
			return iRet;
		}

		public unsafe int Disconnect()
		{
			return RenverelMSA.SQLDisConnect(m_hConn);
		}

		public unsafe int FreeConnect()
		{
			return RenverelMSA.SQLFreeConnection(m_hConn);
		}
		
		/// <summary>
		/// Skips the disconnect when bConnected is false, and reconnects with the host stored by
		/// the last Connect.
		/// </summary>
		public int ChangeDatabase(String szDatabase, String szUser,String szPasswd, bool bConnected)
		{
			int iRet = 0;
			if (bConnected == true)
				iRet = Disconnect();
			if (iRet == 0)
				iRet = Connect(szDatabase,szUser,szPasswd,m_hostName);
			return iRet;
		}

		public ISQLCommand GetSQLCommand()
		{
			// Copies the BlobSize option into the command.
			ISQLCommand cmd = new MSACommand(this); 
			((MSACommand)cmd).BlobSize = blobSize;
			return cmd;
		}
		
		public ISQLMetaData GetMetaData()
		{
			ISQLMetaData meta = new MSAMetaData(this);
			meta.SetProperty(MetaDataProps.DatabaseName,mdbName);
			meta.SetProperty(MetaDataProps.Quote,quote);
			return meta;
		}

		public ISQLResolver GetResolver()
		{
			ISQLResolver resolver = new MSAResolver(this);
			// With QuoteObjects on, identifiers are wrapped in square brackets, e.g. [Order
			// Details].
			if (quote)
			{
				resolver.QuotePrefix = "[";
				resolver.QuoteSuffix = "]";
			}
			return resolver;
		}

		/// <summary>
		/// Maps the ADO.NET level, e.g. ReadUncommitted to DirtyRead. Any other level throws before
		/// any native call. The chosen level stays in isolation, so a later Connect applies it too.
		/// </summary>
		public unsafe int BeginTransaction(int ilTransID, int Isolation)
		{
			int iRet;
			switch (Isolation)
			{
				case (int) System.Data.IsolationLevel.ReadCommitted:
					isolation = RenverelIsolation.ReadCommitted;
					break;
				case (int) System.Data.IsolationLevel.RepeatableRead:
					isolation = RenverelIsolation.RepeatableRead;
					break;
				case (int) System.Data.IsolationLevel.ReadUncommitted:
					isolation = RenverelIsolation.DirtyRead;
					break;
				default:
					throw new RenverelException(RenverelResources.GetString("InvalidIsolation"));
			}
			iRet = RenverelMSA.SQLSetConnectionOption(m_hConn,(short)ConnOption.TXNISOLATION,(int) isolation);
			if (iRet == 0)
				return RenverelMSA.SQLTransact(m_hConn,(short)SQLConstants.SQL_BEGIN);
			return iRet;
		}

		public unsafe int Commit(int ilTransID)
		{
			return RenverelMSA.SQLTransact(m_hConn, (short)SQLConstants.SQL_COMMIT);
		}
		
		public unsafe int Rollback(int ilTransID)
		{
			return RenverelMSA.SQLTransact(m_hConn, (short)SQLConstants.SQL_ROLLBACK);
		}

		/// <summary>
		/// Only Database is stored. The cast throws InvalidCastException for a non-string value,
		/// and other properties are silently ignored.
		/// </summary>
		public void	SetProperty(ConnectionProps eConnProp, object Value)
		{
			switch(eConnProp)
			{
				case(ConnectionProps.Database):
					mdbName = (string)Value;
					break;
				default:
					break;
			}
		}
		public void	GetProperty(ConnectionProps eConnProp, out object Value)
		{
			switch(eConnProp)
			{
				case(ConnectionProps.Database):
					Value = mdbName;
					break;
				default:
					Value = null;
					break;
			}
		}
		/// <summary>
		/// The builder's capacity is passed as the buffer size, and the returned length is
		/// discarded.
		/// </summary>
		public unsafe int GetErrorMessage(ref StringBuilder ErrorMessage)
		{
			short len = 0;
			return RenverelMSA.SQLGetError(m_hConn, null, ErrorMessage, ErrorMessage.Capacity, &len);
		}

		internal unsafe void* Getdbc()
		{
			return m_hConn;
		}
	}
}
