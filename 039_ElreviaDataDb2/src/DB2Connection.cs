/*
 * Wraps a native DB2 connection handle behind ISQLConnection. The constructor initialises the
 * client library once across all instances, Connect allocates and opens the handle, and the
 * transaction, error and disconnect methods pass that handle to RenverelDB2 calls. Option text
 * given to SetOptions sets the quoting flag and isolation level that Connect, GetMetaData and
 * GetResolver later read, so SetOptions must run before Connect for its isolation to apply at
 * connect time.
 */
using System;
using System.Text;
using System.Data;
using Elrevia.Data.Schema;
using Elrevia.Data.Common;

namespace Elrevia.Data.Db2
{
	public class DB2Connection : ISQLConnection
	{
		/// <summary>
		/// Native handle that stays zero until Connect allocates it; every later native call passes
		/// it on, so those calls need Connect to have succeeded.
		/// </summary>
		unsafe private void* m_pDB2Conn = null;

		#region private members

		private const int DB2_CONNECTION_OPTION_ISOLATION_LEVEL = 6;
		private const int DB2_TRANSACTION_BEGIN = 1;
		private const int DB2_TRANSACTION_COMMIT = 2;
		private const int DB2_TRANSACTION_ROLLBACK = 5;

		/// <summary>
		/// Count of constructed instances, shared by all connections and guarded by m_oDriverLock:
		/// SQLInit runs only while it is zero, and the finalizer that brings it back to zero calls
		/// SQLExit.
		/// </summary>
		private static	short	m_iDriverLoaded = 0;
		private static readonly object m_oDriverLock = new object();
		private string			m_sQuoteObject = "";
		private string			m_sOptions = "";

		private StringBuilder	m_sErrorBuf = null;

		private bool			m_bQuoteObjects = false;
		private RenverelIsolation	m_TransactionIsolation = 0;

		private string[]		m_aszDB2ConnOptions = new string[] { "QuoteObjects", "TransactionIsolation" };

		/// <summary>
		/// Parses m_sOptions, so "QuoteObjects=true;TransactionIsolation=DirtyRead" sets the quote
		/// flag and DirtyRead. Names match case-insensitively, unknown names and pieces without '='
		/// are skipped, and an unknown isolation value throws; otherwise it returns 0.
		/// </summary>
		private int	SetConnectionOptions()
		{
			string[] arrOptions;
			int				err = 0;

			if (m_sOptions != "")
			{

				arrOptions = m_sOptions.Split(';');
				foreach (string s in arrOptions)
				{
					// Reassigning arrOptions does not disturb the foreach, which keeps enumerating
					// the array it started with; for "A=B=C" only the A/B pair is checked.
					arrOptions = s.Split('=');
					for(int i=0; i<arrOptions.Length-1; i+=2)
					{
						if (string.Compare(arrOptions[i], m_aszDB2ConnOptions[0], true) == 0)
						{
							string optionValue = arrOptions[i+1];
							if (string.Compare(optionValue, "True", true) == 0)
								this.m_bQuoteObjects = true;
							else
								this.m_bQuoteObjects = false;
						}

						if (string.Compare(arrOptions[i], m_aszDB2ConnOptions[1], true) == 0)
						{
							string optionValue = arrOptions[i+1];
							if (string.Compare(optionValue, "ReadCommitted", true) == 0)
								this.m_TransactionIsolation = RenverelIsolation.ReadCommitted;
							else if ( string.Compare(optionValue, "RepeatableRead", true) == 0)
								this.m_TransactionIsolation = RenverelIsolation.RepeatableRead;
							else if ( string.Compare(optionValue, "DirtyRead", true) == 0)
								this.m_TransactionIsolation = RenverelIsolation.DirtyRead;
							else
								throw new RenverelException(RenverelResources.GetString("InvalidIsolation"));
						}
					}
				}
			}

			return err;
		}

		#endregion private members

		unsafe private void init ()
		{
			m_pDB2Conn = (void *) 0;

			m_sErrorBuf = new StringBuilder( 1024 );
		}

		
		unsafe public DB2Connection()
		{
			int rc;	

			init();
			
			lock (m_oDriverLock)
			{
				if ( m_iDriverLoaded == 0)
				{
					rc = RenverelDB2.SQLInit("db2cli.dll", "");
					if ( rc != 0 )
					{
						// The count was never raised, so suppressing the finalizer stops it from
						// calling SQLExit for a driver whose SQLInit failed.
						GC.SuppressFinalize(this);
						throw new RenverelException (RenverelResources.GetString("DB2InitFailed"));
					}
				}
				m_iDriverLoaded ++;
			}
		}

		~DB2Connection()
		{
			lock (m_oDriverLock)
			{
				if ( m_iDriverLoaded > 0)
					m_iDriverLoaded --;
				
				if ( m_iDriverLoaded == 0 )
					RenverelDB2.SQLExit();
			}
		}

		#region Interface ISQLConnection

		//This is to set the Driver Specific Connection Options
		public int SetOptions(string ConnOptions)
		{  
 			this.m_sOptions = ConnOptions;
			return this.SetConnectionOptions();
		}

		unsafe public int Connect (string szDatabase, string szUser, string szPasswd, string szHost)
		{
			int rc = 0;

			// The handle field sits in a movable object, so fixed pins it while the native call
			// writes the new handle through its address; each later step runs only if the one
			// before returned 0, and the first nonzero code is returned.
			fixed (void **ppConn = &m_pDB2Conn)
			{
				rc = RenverelDB2.SQLAllocConnection(ppConn);
			}

			if ( rc == 0 )
				rc = RenverelDB2.SQLGetConnection(this.m_pDB2Conn, szDatabase, szUser, szPasswd);

			if ( rc == 0 )
				rc = RenverelDB2.SQLSetConnectionOption(this.m_pDB2Conn, DB2_CONNECTION_OPTION_ISOLATION_LEVEL, (int) this.m_TransactionIsolation);

			return rc;
		}

		unsafe public int Disconnect()
		{
			return RenverelDB2.SQLDisConnect(this.m_pDB2Conn);
		}

		unsafe public int FreeConnect()
		{
			return RenverelDB2.SQLFreeConnection(this.m_pDB2Conn);
		}
		/// <summary>
		/// Reconnecting releases the current native handle and reuses Connect, which allocates a fresh one.
		/// </summary>
		public int ChangeDatabase(string szDatabase, string szUser, string szPasswd,
		                          bool bConnected)
		{
			int rc = 0;

			// Only a live connection is disconnected and freed first; a nonzero code from either
			// step stops before reconnecting.
			if (bConnected == true)
			{
				rc = Disconnect();
				if ( rc == 0 )
					rc = FreeConnect();
			}

			if ( rc == 0 )
				rc = Connect(szDatabase, szUser, szPasswd, "");

			return rc;
		}

		public ISQLCommand	GetSQLCommand()
		{
			return new DB2Command(this);
		}
	
		public ISQLMetaData	GetMetaData()
		{
			ISQLMetaData oMetaData;

			oMetaData = new DB2MetaData(this);
			// QuoteObjects receives the string stored through SetProperty, CONN_QUOTE_OBJECT the
			// flag parsed from the options.
			oMetaData.SetProperty(MetaDataProps.QuoteObjects, this.m_sQuoteObject);
			oMetaData.SetProperty(MetaDataProps.CONN_QUOTE_OBJECT, this.m_bQuoteObjects);

			return oMetaData;
		}
		
		public ISQLResolver	GetResolver()
		{
			ISQLResolver oResolver;

			oResolver = new DB2Resolver(this);
			if (this.m_bQuoteObjects == true)
			{
				oResolver.QuotePrefix = "\"";
				oResolver.QuoteSuffix = "\"";
			}
			return oResolver;
		}
		unsafe public int BeginTransaction(int ilTransID, int Isolation)
		{
			int rc = 0;

			// The chosen level stays in m_TransactionIsolation, so a later Connect, as in
			// ChangeDatabase, applies it again; levels other than these three, such as
			// Serializable, throw.
			switch ((IsolationLevel) Isolation)
			{
				case IsolationLevel.ReadCommitted:
					this.m_TransactionIsolation = RenverelIsolation.ReadCommitted;
					break;
				case IsolationLevel.RepeatableRead:
					this.m_TransactionIsolation = RenverelIsolation.RepeatableRead;
					break;
				case IsolationLevel.ReadUncommitted:
					this.m_TransactionIsolation = RenverelIsolation.DirtyRead;
					break;
				default:
					throw new RenverelException(RenverelResources.GetString("InvalidIsolation"));
			}
			rc = RenverelDB2.SQLSetConnectionOption(this.m_pDB2Conn, DB2_CONNECTION_OPTION_ISOLATION_LEVEL, (int) this.m_TransactionIsolation);
			
			if ( rc == 0 )
				return RenverelDB2.SQLTransact(this.m_pDB2Conn, DB2_TRANSACTION_BEGIN);
			
			return rc;
		}

		unsafe public int Commit(int ilTransID)
		{
			return RenverelDB2.SQLTransact(this.m_pDB2Conn, DB2_TRANSACTION_COMMIT);
		}

		unsafe public int Rollback(int ilTransID)
		{ 
			return RenverelDB2.SQLTransact(this.m_pDB2Conn, DB2_TRANSACTION_ROLLBACK);
		}

		public void SetProperty(ConnectionProps eConnProp, object Value)
		{
			switch (eConnProp) 
			{
				case ConnectionProps.QuoteObjects:
					this.m_sQuoteObject = (string) Value;
					break;
			}
		}

		public void GetProperty(ConnectionProps eConnProp, out object Value)
		{

			// Only QuoteObjects can be read back; any other property yields null.
			switch (eConnProp) 
			{
				case ConnectionProps.QuoteObjects:
					Value = this.m_sQuoteObject;
					break;
				default:
					Value = null;
					break;
			}
		}


		#endregion Interface ISQLConnection

		unsafe public int GetErrorMessage(ref StringBuilder ErrorMessage)
		{
			short len = 0;
			// The buffer's capacity is passed as its size, and the length reported through len is
			// not returned.
			return RenverelDB2.SQLGetError(this.m_pDB2Conn, null, ErrorMessage, ErrorMessage.Capacity, &len);
		}

		// Access DB2 Connection handle
		unsafe internal void* GetHandle()
		{
			return this.m_pDB2Conn;
		}

	}
}
