/***********************************************************
 * File        : connection.cs
 * Project     : dbx.net
 * Auto Created
 *
 * IBCONN
 *
 * Data Provider containing IB Connection Cleint class.
***********************************************************/

using System ;
using System.Data ;
using System.Text ;
using Elrevia.Data.Common ;
using Elrevia.Data.Schema ;

namespace Elrevia.Data.Interbase 
{
/*
 * IBConnection
 */
public partial class IBConnection : ISQLConnection 
{
	//Connection handle
	private unsafe void*        m_SQLConn = null ;
	private StringBuilder     m_pErrMsg = null ;
	/// <summary>
	/// Set through SetProperty(Database) and passed to every metadata object as its CatalogName.
	/// </summary>
	private string        m_szCatalog = "" ;

	//Define Connection options
	private string m_szConnOptions = "" ;
	private string m_RoleName = "" ;
	/// <summary>
	/// Defaults to dialect 3. It sets each new command's dialect, and GetResolver adds quote
	/// characters only at dialect 3.
	/// </summary>
	private int m_iDialect = 3 ;
	private string m_CharSet = "" ;
	private bool  m_WaitOnLocks = false ;
	private bool  m_CommitRetain = false ;
	private bool  m_RollBackRetain = false ;
	private bool  m_bQuoteObject = false ;
	private RenverelIsolation m_IsolationLevel = RenverelIsolation.ReadCommitted ;
	/// <summary>
	/// ParseConnectionInfo picks keys by position in this array, so the order must stay as it is.
	/// </summary>
	private string []m_vConnItems = {
			"RoleName",
			"SQLDialect",
			"ServerCharSet",
			"WaitOnLocks",
			"CommitRetain",
			"RollbackRetain",
			"TransactionIsolation",
			"QuoteObjects"
	} ;	

	//Local Methods
	private int ParseConnectionInfo()
	{
	// Splits the options on ';' and each item on '='. Keys match case-insensitively, and unknown
	// keys are ignored. An item without '=' yields one piece, so the inner loop skips it. Example:
	// "SQLDialect=1;WaitOnLocks=true" sets dialect 1 and turns waiting on. Fields are never reset,
	// so keys left out keep their earlier values.
	int     ret = 0                 ;
	if( m_szConnOptions != "" )
	  {
	  string    []option  ;
	  foreach( string optionstr in m_szConnOptions.Split( new char[] { ';' } ) )
	    {
        option    = optionstr.Split( new char[]{ '='} ) ;

  		  for( int i=0; i<option.Length-1; i+=2 )
			  {
			  if( string.Compare( option[i], m_vConnItems[0], true) == 0)
				  m_RoleName = option[i+1];

			  if( string.Compare( option[i], m_vConnItems[1], true) == 0)
				  {
					string s = option[i+1];
				  // Convert.ToInt16 throws on text that is not a number. Values outside 0 to 3
				  // throw InvalidDialect.
				  m_iDialect = Convert.ToInt16( s );
				  if( m_iDialect < 0 || m_iDialect > 3)
					  {
					  throw new RenverelException(
							  RenverelResources.GetString("InvalidDialect") ) ;			
					  }
				  }
			  if( string.Compare( option[i], m_vConnItems[2], true) == 0)
				  m_CharSet = option[i+1];

			  if( string.Compare( option[i], m_vConnItems[3], true) == 0)
				  {
				  string s = option[i+1];
				  // Only "True", in any case, sets the flag. Any other value clears it.
				  if( string.Compare( s, "True" ,true ) == 0)
					  m_WaitOnLocks = true;
				  else
					  m_WaitOnLocks = false;
				  }

			  if( string.Compare( option[i], m_vConnItems[4] ,true) == 0)
				  {
				  string s = option[i+1];
				  if( string.Compare( s, "True" ,true ) == 0)
					  m_CommitRetain = true;
				  else
					  m_CommitRetain = false;
				  }

			  if( string.Compare(option[i], m_vConnItems[5] , true ) == 0)
				  {
				  string s = option[i+1];
				  if( string.Compare( s, "True" ,true ) == 0)
					  m_RollBackRetain = true;
				  else
					  m_RollBackRetain = false;
				  }

			  if( string.Compare(option[i], m_vConnItems[6] , true) == 0)
				  {
				  string s = option[i+1];
				  if( string.Compare( s, "ReadCommitted" , true ) == 0)
					  m_IsolationLevel = RenverelIsolation.ReadCommitted;
				  else if( string.Compare( s, "RepeatableRead" , true ) == 0)
					  m_IsolationLevel = RenverelIsolation.RepeatableRead;
				  else if( string.Compare( s, "DirtyRead" , true ) == 0)
					  m_IsolationLevel = RenverelIsolation.DirtyRead;
				  else
					  m_IsolationLevel = RenverelIsolation.Unspecified;
				  // DirtyRead and unknown names are parsed but then rejected, so only
				  // ReadCommitted and RepeatableRead pass here.
				  if(  !(	m_IsolationLevel == RenverelIsolation.ReadCommitted ||
					        m_IsolationLevel == RenverelIsolation.RepeatableRead) )
					  {
					  throw new RenverelException(
							  RenverelResources.GetString("InvalidIsolation") ) ;
					  }
				  }

			  if( string.Compare( option[i], m_vConnItems[7]   , true )== 0 )
				  {
				  string s = option[ i + 1 ] ;
				  if( string.Compare( s , "True" ,true ) == 0 )
					  m_bQuoteObject = true;
				  else
					  m_bQuoteObject = false;
				  }
			  }
	    }
	  }	
	return ret ;
	}

  private unsafe void SQLConnInit()
  {
    m_SQLConn = null ;
    m_pErrMsg = new StringBuilder(1024) ;
  }

  //Connection ref. count
  private static short m_nInit = 0;
  /// <summary>
  /// Guards the shared m_nInit count, which the constructor and the finalizer update from different
  /// threads.
  /// </summary>
  private static readonly object m_InitLock = new object();

  //Constructor
  public unsafe IBConnection()
    {	
    int ret = 0;
    SQLConnInit() ;

    // The count is guarded by m_InitLock, so connections created on several threads at once run the
    // init only once.
    lock ( m_InitLock )
    {
    // Only the first live connection initializes the native library. A failed init throws before
    // the count rises.
    if ( m_nInit == 0 )
      {
      ret = RenverelIB.SQLInit( "gds32.dll", "" ) ;
      if ( ret != 0 )
        {
        throw new RenverelException(RenverelResources.GetString("IBInitFailed"));
        }
      }
          
    m_nInit++ ;
    }
    }
        

  //Destructor
  ~IBConnection()
    {
    lock ( m_InitLock )
    {
    // The finalizer decrements the count and calls SQLExit once no counted connection remains.
    if ( m_nInit > 0 )
      {
      m_nInit-- ;
      }

    if ( m_nInit == 0 )
      {
      RenverelIB.SQLExit() ;
      }
    }
    }
        
  #region Public Implementation

  //Method to Set Connection Options....
  public int SetOptions( string ConnOptions ) 
    {
    m_szConnOptions      = ConnOptions;
     
    // Stores the raw string and parses it at once. An invalid dialect or isolation throws here.
    return ParseConnectionInfo();
    }


 //Connection Methods
  public unsafe int Disconnect() 
  {
    return RenverelIB.SQLDisConnect(m_SQLConn) ;
  }


  public unsafe int FreeConnect() 
  {
    return RenverelIB.SQLFreeConnection(m_SQLConn) ;
}


  public int ChangeDatabase( string szDatabase, string szUser,
                             string szPasswd, bool bConnected )
  {
    int               ret = 0 ;

    // Disconnects first only when the caller reports an open connection, then reconnects with an
    // empty fourth argument. Returns the first nonzero code.
    if( bConnected ) 
       ret = Disconnect() ;

    if( ret == 0 )
      ret = Connect( szDatabase, szUser, szPasswd, "" ) ;
    return ret ;
  }


  public ISQLCommand GetSQLCommand() 
  {
    ISQLCommand cmd = new IBCommand(this) ;
    if( cmd != null )
      ((IBCommand)cmd).SetOption( IBCommandOptions.eSQLDialect,
					             m_iDialect  ) ;

    return cmd ;
  }


  public ISQLMetaData GetMetaData() 
  {
	ISQLMetaData metadata ;
	metadata = new IBMetaData(this);
	metadata.SetProperty(MetaDataProps.CatalogName, m_szCatalog);
	metadata.SetProperty(MetaDataProps.QuoteObjects, m_bQuoteObject);
	return metadata ;
  }


  public ISQLResolver GetResolver()
  {
    ISQLResolver resolver ;

    resolver = new IBResolver( this ) ;
    // Quote characters are set only when QuoteObjects is on and the dialect is 3. Otherwise the
    // resolver keeps its own defaults.
    if( m_bQuoteObject && m_iDialect == 3  ) {
      resolver.QuotePrefix = "\"" ;
      resolver.QuoteSuffix = "\"" ;
    }
    return resolver; 
  }


  public unsafe int BeginTransaction(int ilTransID, int Isolation)
  {
    int ret = 0 ;
    // The ADO.NET level is mapped to a RenverelIsolation, which is written to the connection's TPB and
    // then passed to the start call. Any other level throws before native code is reached.
    switch((IsolationLevel)Isolation)
    {
      case IsolationLevel.ReadCommitted:
      {
        m_IsolationLevel = RenverelIsolation.ReadCommitted;
        break;
      }
      case IsolationLevel.RepeatableRead:
      {
        m_IsolationLevel = RenverelIsolation.RepeatableRead;
        break;
      }
      case IsolationLevel.ReadUncommitted:
      {
        m_IsolationLevel = RenverelIsolation.DirtyRead;
        break;
      }
      default:
      {
        throw new RenverelException(RenverelResources.GetString("InvalidIsolation"));
      }
    }
    
    // The start call runs only after the TPB option was set without error. Otherwise that option's
    // code is returned.
    ret = RenverelIB.SQLSetConnectionOption( m_SQLConn, Commands.IB_CONN_TPB,
									        (int) m_IsolationLevel ) ;
    if( ret == 0 )
      {
      return RenverelIB.SQLTransact( m_SQLConn, Commands.IB_TRANS_START, 
						            ilTransID, 0,
						            (short)m_IsolationLevel ) ;
      }
    else
      return ret ;

  }


  public unsafe int Commit( int ilTransID ) 
  {
    // Native transaction code 2 is commit. The retain options go to the native layer in Connect,
    // which then commits retaining.
    return RenverelIB.SQLTransact( m_SQLConn, 2, ilTransID, 0, 0 ) ;
  }


  public unsafe int Rollback( int ilTransID ) 
  {
    // Native transaction code 5 is rollback, as the transaction-code comment in Commands records.
    return RenverelIB.SQLTransact( m_SQLConn, 5, ilTransID, 0, 0 ) ;
  }

  public void SetProperty( ConnectionProps eConnProp, object Value ) { 
    // Only Database is stored, and Value is cast to string. Other properties are ignored.
    switch( eConnProp ) { 
      case  ConnectionProps.Database :
        m_szCatalog = (string)Value;
        break;
    }
  }

  public void GetProperty( ConnectionProps eConnProp, out object Value ) 
  { 
    switch( eConnProp ) { 
      case  ConnectionProps.Database:
        Value = m_szCatalog;
        break;
      // Properties other than Database come back as null.
      default:
        Value = null;
        break;
    }
  }

  public int SQLDialect { 
    get { 
      return m_iDialect ;
    }
  }
  #endregion

  /// <summary>
  /// IBCommand reads this handle to allocate its statement and through GetDBHandle.
  /// </summary>
  internal unsafe void * DBHandle{
    get { return m_SQLConn ; }
  }
}
}
