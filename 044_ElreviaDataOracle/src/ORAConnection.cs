	// Oracle ISQL implementation Connection class
namespace Elrevia.Data.Oracle
{
using System;

using System.Text;
using Elrevia.Data.Common;
using Elrevia.Data.Schema;


	// Class: ORAConnection
	/**
	Implements ISQLConnection for Oracle. The client application instantiates the Oracle-specific ISQLConnection 
	server-specific object and its associated metadata, and client applications then interact 
	with the server through the object interface.<br> 
	*/
	public class ORAConnection:ISQLConnection
	{
		/// <summary>
		/// Counts live instances across all connections and is guarded by s_ConnectsLock, so the
		/// first construction initializes the native library and the last finalizer releases it.
		/// </summary>
		static	private	Int16	nConnects = 0 ;
		static	private	readonly	object	s_ConnectsLock = new object() ;
		/// <summary>
		/// Native connection handle; it stays null until Connect allocates it, and Disconnect,
		/// FreeConnect, the transaction calls and GetErrorMessage all pass it as is.
		/// </summary>
		private	unsafe		void*	m_hConnection = null ;
		private		System.Text.StringBuilder	m_ErrorBuff = null ;
		/// <summary>
		/// Set only by the OsAuthentication option and read by Connect, so SetOptions must run
		/// before Connect to have any effect.
		/// </summary>
		private		bool		m_bBounding = false ; 
		private		string		m_szLocale = "" ;
		private		string		m_ConnnectOptions = "" ;
		private		bool		m_bTransaction = false ; 
		private		bool		m_bUsequotes = false ; 
		/// <summary>
		/// Defaults to ReadCommitted; the TransactionIsolation option or BeginTransaction can
		/// change it, and Connect sends it to the server after logging in.
		/// </summary>
		private		RenverelIsolation	m_eTransIsolation = RenverelIsolation.ReadCommitted ;

		/// <summary>
		/// Option keys are matched case-insensitively by index in GetConnectOptions: index 0 sets
		/// m_bBounding, index 1 the isolation level and index 2 quoting.
		/// </summary>
		private		string[]	sz_Options = {"OsAuthentication", "TransactionIsolation", "QuoteObjects"} ;
        
		/**
		Constructor. <br> 
		Initializes the buffer and loads the client library on first use.
		*/
		unsafe public ORAConnection() 
		{
			int retcode = 0 ;

			/* Create error buffer */
			Init();
   
   			lock( s_ConnectsLock )
   			{
   			if( nConnects == 0 )
   			{
	   			retcode = RenverelORA.SQLInit("oci.dll", "");
				if(retcode != 0)
				{
					// Suppressing finalization keeps the finalizer from decrementing a count that
					// this instance never incremented.
					GC.SuppressFinalize(this);
					throw new RenverelException(RenverelResources.GetString("ORAInitFailed"));
				}
		    	}
		    	nConnects++;
   			}
		}

		//~ORAConnection
		~ORAConnection() 
		{
   			// A failed construction is not finalized, so each finalizer ends one counted instance.
   			lock( s_ConnectsLock )
   			{
   			if( nConnects > 0 )
    				nConnects-- ;

	    		if( nConnects == 0 )
    				RenverelORA.SQLExit() ;
   			}
		}

		//public int SetOptions
		public int SetOptions(string ConnOptions)
		{
			// The new string replaces any earlier one, but flags not named in it keep their
			// previous values.
			m_ConnnectOptions = ConnOptions;
			
			return GetConnectOptions();
		}

		private int GetConnectOptions()
		{
		    int		retcode = 0;

		    // Each segment is split on '=', so
		    // "TransactionIsolation=RepeatableRead;QuoteObjects=true" yields two key/value pairs.
		    // A segment without '=' produces one element and is skipped, and unknown keys are
		    // ignored.
		    if(m_ConnnectOptions != "")
		    {
			/*For each connection parameter*/
			foreach(string pair in m_ConnnectOptions.Split(';'))
			{
    			    string[] option = pair.Split('=');
				for(int j = 0; j < option.Length - 1; j += 2)
				{
				    if(String.Compare(option[j], sz_Options[0], true) == 0)
				    {
				        string	instring = option[j+1];
				  			
					// Any value other than a case-insensitive "True" clears the flag.
					if(String.Compare(instring, "True", true) == 0)
				        	m_bBounding = true;	
					else
				        	m_bBounding = false;
					
				    }

				    if(String.Compare(option[j], sz_Options[1], true) == 0)
				    {
				        string szInString = option[j+1];
						// An unrecognized level throws, but flags parsed from earlier segments
						// stay set.
						if(String.Compare(szInString, "ReadCommitted", true) == 0)
							m_eTransIsolation = RenverelIsolation.ReadCommitted ; 
						else if(String.Compare(szInString, "RepeatableRead", true) == 0)
							m_eTransIsolation = RenverelIsolation.RepeatableRead ; 
						else if(String.Compare(szInString, "DirtyRead", true) == 0)
							m_eTransIsolation = RenverelIsolation.DirtyRead ; 
						else 
							throw new RenverelException(RenverelResources.GetString("InvalidIsolation")); 
					
    				    }

				    if(String.Compare(option[j], sz_Options[2], true) == 0)
				    {
				        string	instring = option[j+1];
				  			
					if(String.Compare(instring, "True", true) == 0)
				        	m_bUsequotes = true;	
					else
				        	m_bUsequotes = false;
					
				    }
				}
			}
 		    }

		    return retcode;
		}

		private	unsafe void Init() 
		{
			m_hConnection = null ;
			m_ErrorBuff = new StringBuilder(1024) ;
		}

		//ORAConnect
		unsafe public int Connect(string szDatabase, string szUser, string szPasswd, string szHost)
		{
			int retcode = 0 ;

			// Pinning m_hConnection lets the native allocator write the new handle directly into
			// the field.
			fixed (void** phConnection = &m_hConnection)
			{
				retcode = RenverelORA.SQLAllocConnection(phConnection);
			}
			// Each step runs only if the previous one returned 0, so the first nonzero code is
			// returned and later steps are skipped. The m_bBounding option is applied before
			// logging in, and the isolation level is applied after.
			if (retcode == 0)
			{
				retcode = RenverelORA.SQLSetConnectionOption(m_hConnection, 
							51,
							m_bBounding ? 1 : 0);
			}
			if (retcode == 0)
			{
				retcode = RenverelORA.SQLGetConnection(m_hConnection, szDatabase, szUser, szPasswd);
			}
			if (retcode == 0)
			{
				retcode = RenverelORA.SQLSetConnectionOption(m_hConnection,
							6,
							(int)m_eTransIsolation);
				if (retcode == 0)
				{
					retcode = RenverelORA.SQLSetConnectionOption(m_hConnection,
							1,
							1);
				}
			}

		    return retcode;
	    	}

		// Disconnect
		unsafe public int Disconnect()
		{
		    return RenverelORA.SQLDisConnect(m_hConnection);
		}

		// FreeConnect
		unsafe public int FreeConnect()
		{
		    return RenverelORA.SQLFreeConnection(m_hConnection);
    		}

		// ChangeDatabase
		public int ChangeDatabase(string szDatabase, string szUser, string szPasswd, bool bConnected)
		{
			int retcode = 0 ;

			// An open connection is closed and its handle freed before a new one is allocated; if
			// either step fails, no reconnect is attempted.
			if( bConnected == true )
			{
			    retcode = Disconnect();
			    if( retcode == 0 )
			        retcode = FreeConnect();
			}
			if( retcode == 0 )
		    	retcode = Connect(szDatabase, szUser, szPasswd, "");

	    	return retcode;
		}

		//public int GetSQLCommand
		public ISQLCommand GetSQLCommand()
		{
                        return new ORACommand(this);
		}

		public	ISQLMetaData GetMetaData()
		{
			ISQLMetaData MetaData;

			// The locale and quoting values current at this call are handed to the new metadata
			// object.
			MetaData = new ORAMetaData(this);
			MetaData.SetProperty(MetaDataProps.Locale, m_szLocale);
			MetaData.SetProperty(MetaDataProps.QuoteObjects, m_bUsequotes);

			return MetaData;
		}

		public ISQLResolver GetResolver()
		{

			ISQLResolver Resolver;

			Resolver = new ORAResolver(this);
			// With quoting off, the resolver's quote prefix and suffix are left as ORAResolver
			// sets them.
			if( m_bUsequotes == true)
			{
				Resolver.QuotePrefix = "\"";
				Resolver.QuoteSuffix = "\"";
			}

			return Resolver;
		}

		//public int BeginTransaction
		unsafe public int BeginTransaction(int ilTransID, int Isolation)
		{
			int retcode = 0 ;
			// Only ReadUncommitted, ReadCommitted and RepeatableRead map to a RenverelIsolation
			// value; any other level, such as Serializable, throws before any native call.
			switch((System.Data.IsolationLevel) Isolation)
			{
			    case System.Data.IsolationLevel.ReadUncommitted :
			        m_eTransIsolation = RenverelIsolation.DirtyRead ;
			         break;
			    case System.Data.IsolationLevel.ReadCommitted : 
			        m_eTransIsolation = RenverelIsolation.ReadCommitted ;
			         break;
    			    case System.Data.IsolationLevel.RepeatableRead : 
			        m_eTransIsolation = RenverelIsolation.RepeatableRead ;
			         break;
			     default :
			        throw new RenverelException(RenverelResources.GetString("InvalidIsolation"));
			}

		    // The chosen level is stored and set on the connection first, and the transaction is
		    // started only if that succeeds.
		    retcode = RenverelORA.SQLSetConnectionOption(m_hConnection,
							     6,
		             				    (int)m_eTransIsolation);

		    if(retcode == 0)
		    {
            		retcode = RenverelORA.SQLTransact(m_hConnection, 
							1, ilTransID,
							0, 
							(short)m_eTransIsolation) ;
		    }

		    return retcode;
		}

		//public int Commit
		unsafe public int Commit(int ilTransID)
		{
		    int retcode = 0 ;

		    // Commit and Rollback differ only in the second argument passed to SQLTransact.
		    retcode = RenverelORA.SQLTransact(m_hConnection, 
						2, ilTransID,
						0, 0) ;
		    return retcode;
		}

		//public int Rollback
		unsafe public int Rollback(int ilTransID)
		{
		    int retcode = 0 ;

		    retcode = RenverelORA.SQLTransact(m_hConnection, 
					5, ilTransID,
					0, 0) ;

		    return retcode;
		}

		public void SetProperty(ConnectionProps eConnProp, object Value)
		{
		    switch (eConnProp)
		    {
		    // Only Locale is stored; other properties are ignored here, and GetProperty returns
		    // null for them.
		    case ConnectionProps.Locale :
			m_szLocale = (string)Value;
			break;
		    default:
			break;
		    }
		}

		public void GetProperty(ConnectionProps eConnProp, out object Value)
		{
		    switch (eConnProp)
		    {
		    case ConnectionProps.Locale :
			Value = m_szLocale;
			break;
		    default:
			Value = null;
			break;
		    }
		}

		unsafe public int GetErrorMessage(ref System.Text.StringBuilder ErrorMessage)
		{
			short len = 0;
			// The length written to len is discarded, and the buffer's capacity bounds how much
			// the native call may write.
			return RenverelORA.SQLGetError(m_hConnection, null, ErrorMessage, ErrorMessage.Capacity, &len);
		}

		unsafe internal void* GetHandle()
		{
			return m_hConnection;
		}
	}
}
