/*
 * Allocates the native connection handle into m_SQLConn and applies the connection options held in
 * fields, then attaches to the database with the user and password. It also reads the native error
 * text for that same handle.
 */
using System ;
using System.Text ;
using Elrevia.Data.Common ;

namespace Elrevia.Data.Interbase 
{
/*
 * IBConnection: connect and error text
 */
public partial class IBConnection
{
  // Allocates the native connection, hands it the options parsed by SetOptions and attaches.
  public unsafe int Connect( string szDatabase, string szUser, string szPasswd, string szHostName )
  {
    int ret = 0 ;

    // Pinning the field lets the native call write the new handle into it.
    fixed( void **handle = &m_SQLConn ) {
      ret = RenverelIB.SQLAllocConnection( handle ) ;
    }
    // Each later step runs only while ret is 0. The first failing code is returned, and the
    // allocated handle stays in m_SQLConn.
    if( ret == 0 )
      ret = RenverelIB.SQLSetConnectionOption( m_SQLConn, Commands.IB_CONN_ROLE, m_RoleName ) ;
    if( ret == 0 )
      ret = RenverelIB.SQLSetConnectionOption( m_SQLConn, Commands.IB_CONN_CHARSET, m_CharSet ) ;
    if( ret == 0 )
      ret = RenverelIB.SQLSetConnectionOption( m_SQLConn, Commands.IB_CONN_DIALECT, m_iDialect ) ;
    if( ret == 0 )
      ret = RenverelIB.SQLSetConnectionOption( m_SQLConn, Commands.IB_CONN_WAITONLOCKS, m_WaitOnLocks ? 1 : 0 ) ;
    if( ret == 0 )
      ret = RenverelIB.SQLSetConnectionOption( m_SQLConn, Commands.IB_CONN_COMMITRETAIN, m_CommitRetain ? 1 : 0 ) ;
    if( ret == 0 )
      ret = RenverelIB.SQLSetConnectionOption( m_SQLConn, Commands.IB_CONN_ROLLBACKRETAIN, m_RollBackRetain ? 1 : 0 ) ;
    if( ret == 0 )
      ret = RenverelIB.SQLSetConnectionOption( m_SQLConn, Commands.IB_CONN_TPB, (int) m_IsolationLevel ) ;
    if( ret == 0 )
      ret = RenverelIB.SQLGetConnection( m_SQLConn, szDatabase, szUser, szPasswd ) ;
    return ret ;
  }


  public unsafe int GetErrorMessage( ref StringBuilder ErrorMessage )
  {
    int   ret = 0 ;
    short iLen = 0 ;

    // Uses m_SQLConn, so the text is that of this connection's last native call.
    ret = RenverelIB.SQLGetError( m_SQLConn, m_pErrMsg, m_pErrMsg.Capacity, &iLen ) ;
    ErrorMessage.Length = 0 ;
    ErrorMessage.Append( m_pErrMsg.ToString() ) ;
    return ret ;
  }
}
}
