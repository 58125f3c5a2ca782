/***********************************************************
 * File        : command.cs
 * Project     : dbx.net
 * Auto Created
 *
 * IBCOMMAND
 *
 * Data Provider containing IB Command Client class.
***********************************************************/

using System ;
using System.Text ;
using System.Data ;
using System.Collections ;
using System.Runtime.InteropServices ;
using Elrevia.Data.Common ;


namespace Elrevia.Data.Interbase 
{

/*
 * IBCommand
 */
public partial class IBCommand : ISQLCommand 
{
	/// <summary>
	/// Native statement handle that the constructor fills in from the connection's handle. Every
	/// native statement call goes through it, and Release sets it back to null once the free
	/// succeeds.
	/// </summary>
	private unsafe void* m_pSQLStmt ;

	private IBConnection m_pConn ;
	/// <summary>
	/// Number of result columns from the last Execute. Execute zeroes it first, so after a
	/// statement without a result set, GetColumn rejects every index and SQLBindCols binds nothing.
	/// </summary>
	private int     m_nResultCols ;
	/// <summary>
	/// Column descriptions indexed from 0. SQLBindCols reads entry uColNum-1 because native column
	/// numbers start at 1.
	/// </summary>
	private Column[] m_pColumnList ;


        
	private int m_nParams ;
	/// <summary>
	/// Param objects in call order. Their unmanaged pData and pInd blocks are freed only when
	/// SetParameter is next called with parameter number 0.
	/// </summary>
	private ArrayList m_pParaList ;


	/// <summary>
	/// Managed copy of the current row. SQLGetRecord refills it from m_pIOBuff, and GetData hands
	/// it out.
	/// </summary>
	private byte []m_pBuffer ;
	/// <summary>
	/// Unmanaged row buffer whose column slots are bound by SQLBindCols. Close frees it.
	/// </summary>
	private IntPtr m_pIOBuff ;
	/// <summary>
	/// Number of bytes SQLGetRecord copies from m_pIOBuff into m_pBuffer for each record.
	/// </summary>
	private uint   m_ulLength ;

	private StringBuilder m_pErrMsg ;


  #region Local Methods
  /// <summary>
  /// Gives every field a known empty value, before the constructor asks for a statement handle.
  /// </summary>
  private unsafe void SQLCmdInit() 
  {
    m_pSQLStmt = null ;
    m_pConn = null ;

    m_nResultCols = 0 ;
    m_pColumnList = null ;

    m_nParams = 0 ;
    m_pParaList = new ArrayList() ;

    m_pBuffer = null ;
    m_ulLength = 0 ;
    m_pIOBuff = System.IntPtr.Zero ;
    m_pErrMsg = new StringBuilder(1024) ;
  }
	
  #endregion Local Methods

  #region RenverelCommand Implementation

  //Constructor
  public unsafe IBCommand( IBConnection IBConn )
    {
    int ret = 0 ;
    SQLCmdInit() ;
    m_pConn = IBConn;
    // Pins the handle field so the native call can write the new statement handle straight into
    // it.
    fixed( void **handle = &m_pSQLStmt ) {
      ret = RenverelIB.SQLGetStatement( m_pConn.DBHandle, handle ) ;
    }
    // Any nonzero code throws, so a command object is returned only after SQLGetStatement has
    // succeeded.
    if( ret != 0 )
    {
      throw new RenverelException(RenverelResources.GetString("CommandFailed"));
    }
  }

  /// <summary>
  /// Only the dialect option is handled, as statement option 48, and Value must unbox to int. Any
  /// other option returns 0 without a native call.
  /// </summary>
  internal unsafe int SetOption( IBCommandOptions Option, object Value ) 
      {
    int ret = 0 ;
    switch( Option ) 
    {
      case IBCommandOptions.eSQLDialect:
        ret = RenverelIB.SQLSetStatementOption( m_pSQLStmt, 48 ,
                   (int)Value ) ;
        break ;
    }
    return ret ;
      }

  //Statement Methods
  public unsafe int Prepare( string szSQL, short iParamCount )
  {

    int ret = 0 ;
        
    // The parameter count is not passed on, and the native result code is returned unchanged.
    ret = RenverelIB.SQLPrepare( m_pSQLStmt, szSQL) ; 
    return ret ;
  }

  public unsafe int PrepareProc( string szSQL, short iParamCount )
  {
    int ret = 0 ;

    // Statement option 19 (stored procedure) is set to 1 only when the prepare succeeded, so a
    // failed prepare returns its own code.
    ret = RenverelIB.SQLPrepare( m_pSQLStmt, szSQL) ; 
    if( ret == 0 )
      ret = RenverelIB.SQLSetStatementOption( m_pSQLStmt, 19,
					             1 ) ;
    return ret ;
        
  }

  
  /// <summary>
  /// SQL must already hold the procedure name. The prefix goes in front, then one placeholder per
  /// Input parameter; Output parameters get none. Example: "P" with [Input, Output, Input] becomes
  /// "EXECUTE PROCEDURE P ?, ?". With a null or empty list only the prefix is added. The method
  /// always returns 0.
  /// </summary>
  public int GetStoredProcedureSQL( StringBuilder SQL,
                                    ArrayList     ParamList )
    {
    string     szProc = "EXECUTE PROCEDURE ";
    SQL.Insert( 0,  szProc );
    
    int nInputs = 0;
    for( int i = 0; ParamList != null && i < ParamList.Count; i++ )
      {
      
      RenverelSPParam  pParam = (RenverelSPParam)ParamList[i] ;
      
      if( pParam.Direction == ParameterDirection.Input )
	      {
	      // Uses a count of inputs, not the list index, to place the separator.
	      if( nInputs++ == 0 ) 
	        SQL.Insert( SQL.Length, " ?" );
	      else
	        SQL.Insert( SQL.Length, ", ?" );
	      }	
	    }

     return 0 ;
    }


  /// <summary>
  /// uParamNumber counts from 0. Number 0 frees all earlier parameters and starts a new list, so
  /// parameters must be set in order from 0 for each statement. Each call appends one Param and
  /// hands it to the native layer with its 1-based number.
  /// </summary>
  public unsafe int SetParameter(
    short        uParamNumber,
    short        uChildPos,
    ParameterDirection eParamDir,
    RenverelType uType,
    RenverelType   subType ,
    int    lMaxPrecision,
    int    lMaxScale,
    int          Length,
    object       Value,
    bool         bIsNull)
  {
	  int         ret = 0;
	  RenverelParamType	eLclParamType = 0;
	  Param			pParam = null ;

	  // Frees each earlier parameter's unmanaged data and output indicator before the list is
	  // cleared, because the new list no longer refers to them.
	  if( uParamNumber == 0)
	    {
	    for(int i=0; i<m_pParaList.Count; i++)
		    {
		    pParam = (Param)m_pParaList[i] ;
		    if( pParam.pData != System.IntPtr.Zero )
			    {
			    Marshal.FreeHGlobal( pParam.pData ) ;
			    pParam.pData = System.IntPtr.Zero;
			    }
		    if( pParam.pInd != System.IntPtr.Zero )
			    Marshal.FreeHGlobal( pParam.pInd ) ;
		    }
	    m_nParams = 0;
	    m_pParaList.Clear();
	    }
    m_nParams ++;
    pParam = new Param();
    m_pParaList.Add(pParam);
	
    // -1 marks SQL NULL. A null Input then gets no data buffer, and its native call receives a
    // null data pointer.
    if( bIsNull )
      pParam.iInd = -1;
    else 
      pParam.iInd = 0;

	  // Only Input and Output are accepted. Any other direction throws after the Param was added
	  // to the list, but before memory is allocated for it.
	  switch(eParamDir)
		  {
		  case ParameterDirection.Input:
			  eLclParamType = RenverelParamType.Input;
			  break;

		  case ParameterDirection.Output:
			  eLclParamType = RenverelParamType.Output;
			  break;

		  case ParameterDirection.InputOutput:
		  case ParameterDirection.ReturnValue:
		  default:
            throw new RenverelException(RenverelResources.GetString("InvalidParamType"));
		  }
  
	  // Native parameter numbers start at 1, so the 0-based position is shifted.
	  pParam.uParamNumber	= (short)(uParamNumber+1);
	  pParam.eParamType		= eLclParamType ;
	  pParam.uLogType			= (short)uType;
	  pParam.lMaxPrecision	= lMaxPrecision ;
	  pParam.lMaxScale		= lMaxScale ;
	  pParam.uSubType			= (short)subType ;

	  // Chooses the physical type from the logical type. The value writer runs unless this is a
	  // null Input, and an Output always gets a buffer for the native side to fill.
	  switch( uType )
		  {
		  case RenverelType.String:
			  //New Interbase SubTypes.
			  switch( (int)(pParam.uSubType)) {
			    case Commands.RENVEREL_STYPE_IB_CHAR:
			      pParam.uPhyType = IBTypes.fldIBCHAR;
			      break;
			    default:
 			      pParam.uPhyType = IBTypes.fldIBVARCHAR;
			      break;
			  }
			  if( pParam.iInd != -1 || pParam.eParamType == RenverelParamType.Output )
				  ret = SetStringValue( ref pParam, Value, Length);
			  break;
		  case RenverelType.Int16:
			  pParam.uPhyType = IBTypes.fldIBSHORT;
			  if( pParam.iInd != -1 || pParam.eParamType == RenverelParamType.Output )
				  ret = SetShortValue( ref pParam, Value, Length);
			  break;
		  case RenverelType.Int32:
			  pParam.uPhyType = IBTypes.fldIBLONG;
			  if( pParam.iInd != -1 || pParam.eParamType == RenverelParamType.Output )
				  ret = SetLongValue( ref pParam, Value, Length);
			  break;
		  case RenverelType.Single:
			  pParam.uPhyType = IBTypes.fldIBFLOAT;
			  if( pParam.iInd != -1 || pParam.eParamType == RenverelParamType.Output )
				  ret = SetFloatValue( ref pParam, Value, Length);
			  break;
		  case RenverelType.Double:
		  case RenverelType.BCD:
		  // an exact number (DbType.Decimal, Int64) goes as BCD does
		  case RenverelType.Decimal:
		  case RenverelType.Int64:
			  pParam.uPhyType = IBTypes.fldIBDOUBLE;
			  if( pParam.iInd != -1 || pParam.eParamType == RenverelParamType.Output )
				  ret = SetDoubleValue( ref pParam, Value, Length);
			  break;
		  case RenverelType.DateTime:
			  pParam.uPhyType = IBTypes.fldIBTIMESTAMP;
			  if( pParam.iInd != -1 || pParam.eParamType == RenverelParamType.Output )
				  ret = SetTimeStampValue( ref pParam, Value, Length);
			  break;
		  case RenverelType.Date:
			  pParam.uPhyType = IBTypes.fldIBDATE;
			  if( pParam.iInd != -1 || pParam.eParamType == RenverelParamType.Output )
				  ret = SetDateValue( ref pParam, Value, Length);
			  break;
		  case RenverelType.Time:
			  pParam.uPhyType = IBTypes.fldIBTIME;
			  if( pParam.iInd != -1 || pParam.eParamType == RenverelParamType.Output )
				  ret = SetTimeValue( ref pParam, Value, Length);
			  break;
                case RenverelType.Blob:
                      // Subtype 53 binds as a text blob and any other subtype as a binary blob.
                      switch( (int)(pParam.uSubType)) {
                    case Commands.RENVEREL_STYPE_IB_TEXT_BLOB:
                      pParam.uPhyType = IBTypes.fldIBTEXTBLOB;
                      break;
                    default:
               pParam.uPhyType = IBTypes.fldIBBLOB;
                      break;
                  }
			  if( pParam.iInd != -1 || pParam.eParamType == RenverelParamType.Output )
				  ret = SetBlobValue( ref pParam, Value, Length);

			  // The S_STMT_POPBLOB statement option is set only after the blob buffer was prepared
			  // without error.
			  if( ret == 0 )
				  ret = RenverelIB.SQLSetStatementOption( m_pSQLStmt, Commands.S_STMT_POPBLOB, 1 ) ;
                    break;
		  default:
			  throw new RenverelException(RenverelResources.GetString("InvalidRenverelType"));
		  }

	  // An output's indicator is written when the procedure runs, so it stays in unmanaged memory.
	  if( ret == 0 && pParam.eParamType == RenverelParamType.Output )
		  pParam.pInd = Marshal.AllocHGlobal( 2 ) ;
	  // Both branches make the same call. They differ only in the data pointer, which is null when
	  // no buffer was allocated, as for a null Input.
	  if( ret == 0) {
		  if( pParam.pData == System.IntPtr.Zero ) {
        // An input's indicator is pinned only for the duration of the call.
        fixed( short* pInd = &pParam.iInd ) {
			  ret = RenverelIB.SQLSetParameter(  m_pSQLStmt, 
                                        pParam.uParamNumber,
						                                null,
						                                pParam.uPhyType,
						                                (short)pParam.lMaxPrecision,
						                                0,
						                                (int)pParam.ulLength,
						                                null,
						                                pParam.pInd != System.IntPtr.Zero ? (short*)pParam.pInd : pInd,
						                                (int)pParam.eParamType) ;
        }
		  }
		  else {
        unsafe { 
          byte* pData = (byte*)( (IntPtr)pParam.pData ).ToPointer() ;
          fixed( short* pInd = &pParam.iInd ) {
		      ret = RenverelIB.SQLSetParameter(  m_pSQLStmt, 
                                        pParam.uParamNumber,
						                                null,
						                                pParam.uPhyType,
						                                (short)pParam.lMaxPrecision,
						                                0,
						                                (int)pParam.ulLength, 
						                                pData,
						                                pParam.pInd != System.IntPtr.Zero ? (short*)pParam.pInd : pInd,
						                                (int)pParam.eParamType ) ;
          }
        }
		  }
	  }
    // Returns the first nonzero code, from either the value writer or the native bind.
    return ret;
  }


  /// <summary>
  /// The native call writes the column count through a pinned pointer. A cursor is created on both
  /// paths, so the out parameter is always set. When columns exist, metadata is built and then
  /// bound, each step only if the one before returned 0.
  /// </summary>
  public unsafe int Execute( out ISQLCursor SQLCur, ref short nResultCols )
  {
	int ret = 0;

    fixed( short* pResultCols = &nResultCols ) {
      ret = RenverelIB.SQLExecute(m_pSQLStmt, pResultCols);
    }
	// Cleared before the check, so a failed execute or a statement without rows leaves no column
	// count from an earlier run.
	m_nResultCols = 0 ;
    if( ret == 0 && nResultCols > 0 )
		{
		m_nResultCols = nResultCols ;
        SQLCur = new IBCursor(this);
		ret = SQLCreateMetaData();
		if( ret == 0 )
			ret = SQLBindCols() ;
        
        }
	else
		SQLCur = new IBCursor(this);	
	return ret;
  }


  public unsafe int GetRowsAffected( ref int lRowsAffected ) 
  {
    int ret = 0 ;

    // Pins the caller's variable so the native call can write the row count into it.
    fixed( int* pRowsAffected = &lRowsAffected ) {
      ret = RenverelIB.SQLRowsAffected( m_pSQLStmt, pRowsAffected ) ;
    }
    return ret ;
  }


  public unsafe int Close() 
  {
	// The pointer is zeroed after freeing, so a second Close does not free the same block again.
	// The statement handle itself is kept, and the native free is called with option 0.
	if( m_pIOBuff != System.IntPtr.Zero )
		{
		Marshal.FreeHGlobal( m_pIOBuff ) ;
		m_pIOBuff = System.IntPtr.Zero;
		}
	return RenverelIB.SQLFreeStatement( m_pSQLStmt, 0 ) ;
  }


  public unsafe int Release() 
  {
	  int  ret = 0;
	  // Acts only on a non-null handle and clears it only on success, so repeated calls after a
	  // successful release return 0 without a native call.
	  if( (IntPtr)m_pSQLStmt != System.IntPtr.Zero )
	    {
		  ret = RenverelIB.SQLFreeStatement( m_pSQLStmt, 1 ) ;
		  if( ret == 0 )
			  m_pSQLStmt = null;
	    }
	  return ret;
  }
	

  #endregion

  #region Set parameter values
  /// <summary>
  /// Builds the unmanaged buffer for a string parameter, using Encoding.Default bytes. Inputs get
  /// the value copied in, and Outputs get an empty buffer sized from lMaxPrecision.
  /// </summary>
  internal unsafe int SetStringValue( ref Param pParam, object Value, int Length ) 
  {
	int ret = 0;
	int nSize = 0;
	// CHAR layout is the bytes plus a terminating zero, and ulLength leaves out the terminator.
	// Example: "abc" allocates 4 bytes and gets ulLength 3.
	if( pParam.uSubType == 51 ) 
		{

		//
		// if( uSubType == char)
		//
                if( pParam.eParamType == RenverelParamType.Input )
			  {
			  string s = Convert.ToString(Value);
		    byte[] ch = System.Text.Encoding.Default.GetBytes(s);
			  nSize = System.Text.Encoding.Default.GetByteCount(s);
			  pParam.pData = Marshal.AllocHGlobal( nSize + 1 ) ;
		    Marshal.Copy(ch, 0, pParam.pData, nSize ) ;
		    byte* pData = (byte*) ( (IntPtr)pParam.pData ).ToPointer() ;
			  pData[nSize] = 0;
			  pParam.ulLength = (uint)nSize;
			  }
		  else
			  {
			  // An Output CHAR needs a declared size to allocate, so lMaxPrecision 0 throws.
			  if( pParam.lMaxPrecision == 0 )
				{
                throw new RenverelException(RenverelResources.GetString("InvalidMaxPrecision"));
				}
			  nSize = pParam.lMaxPrecision;
			  pParam.pData = Marshal.AllocHGlobal( nSize + 1 ) ;
			  pParam.ulLength = (uint)nSize;
			  }
		}
	else
	    //
		// if( uSubType == varchar)
		//
		{
		if( pParam.eParamType == RenverelParamType.Input )
			{
			string s = Convert.ToString(Value);
		        byte[] ch = System.Text.Encoding.Default.GetBytes(s);
			nSize = System.Text.Encoding.Default.GetByteCount(s);
			// VARCHAR layout is a 2-byte length followed by the bytes. Example: "abc" allocates 6
			// bytes, writes 3 as the prefix and sets ulLength 5.
			pParam.pData = Marshal.AllocHGlobal( nSize + 2 + 1 ) ;
			pParam.ulLength = (uint)(nSize + 2 );
			// The length prefix holds the byte count, not the character count, in BitConverter's
			// machine byte order.
			byte[] ln = BitConverter.GetBytes((short)nSize);
		  Marshal.Copy( ln, 0, pParam.pData, ln.Length ) ;
              unsafe {
		  Marshal.Copy(ch, 0, (IntPtr)((byte*)( (IntPtr) pParam.pData ).ToPointer() + ln.Length ), ch.Length ) ;
              }
			}
		else
			{
			if( pParam.lMaxPrecision == 0 )
				{
				throw new RenverelException(RenverelResources.GetString("InvalidMaxPrecision"));
				}
			pParam.iInd = 0;
			// The output buffer leaves 2 extra bytes for the length prefix the native side writes.
			pParam.pData = Marshal.AllocHGlobal( pParam.lMaxPrecision + 2 ) ;
			pParam.ulLength = (uint)(pParam.lMaxPrecision + 2);
			}
		}

	return ret;
  }


  /// <summary>
  /// A null or DBNull value writes 0, so an Output also gets a zeroed 2-byte buffer.
  /// Convert.ToInt16 throws on values outside the short range, such as 40000.
  /// </summary>
  internal int SetShortValue( ref Param pParam, object Value, int Length ) 
  {
	short nShort = 0;
	if( Value != null && Value != System.DBNull.Value ) 
		nShort = Convert.ToInt16(Value);
	pParam.pData = Marshal.AllocHGlobal( 2 ) ;
	Marshal.WriteInt16( pParam.pData, nShort );
	pParam.ulLength = 2;
	return 0;
  }


  /// <summary>
  /// Same scheme as SetShortValue with a 4-byte int. Convert.ToInt32 throws on values outside the
  /// int range.
  /// </summary>
  internal int SetLongValue( ref Param pParam, object Value, int Length) 
  {
	int nLong = 0;
	if( Value != null && Value != System.DBNull.Value ) 
		nLong = Convert.ToInt32(Value);
	pParam.pData = Marshal.AllocHGlobal( 4 ) ;
	Marshal.WriteInt32( pParam.pData, nLong );
	pParam.ulLength = 4;
	return 0;
  }


  internal int SetFloatValue( ref Param pParam, object Value, int Length) 
  {
	float fFloat = 0;
	if( Value != null && Value != System.DBNull.Value ) 
		fFloat = Convert.ToSingle(Value);
	pParam.pData = Marshal.AllocHGlobal( 4 ) ;
	byte[] floatdata = new byte[4];
	// BitConverter gives the float's bytes in machine byte order, and those 4 bytes are copied
	// into the unmanaged buffer.
	floatdata = BitConverter.GetBytes(fFloat);
	Marshal.Copy(floatdata, 0, pParam.pData , floatdata.Length);
	pParam.ulLength = 4;
	return 0;
  }


  internal  int SetDoubleValue( ref Param pParam, object Value, int Length) 
  {
	// Null or DBNull becomes 0.0. Exact decimal and Int64 values also arrive here and are
	// converted to double.
	double dDouble = 0;
	if( Value != null && Value != System.DBNull.Value ) 
		dDouble = Convert.ToDouble(Value);
	pParam.pData = Marshal.AllocHGlobal( 8 ) ;
	byte[] doubledata = new byte[8];
	doubledata = BitConverter.GetBytes(dDouble);
	Marshal.Copy(doubledata, 0, pParam.pData, doubledata.Length);
	pParam.ulLength = 8;
	return 0;
  }


  /// <summary>
  /// An Input blob accepts a string (encoded with Encoding.Default), a byte array copied as is, or
  /// a char array (encoded). Each allocates one byte more than ulLength. Any other type leaves
  /// pData zero.
  /// </summary>
  internal int SetBlobValue( ref Param pParam, object Value, int Length) 
  {
	int ret = 0;
	int nSize = 0;
	//Blob Initialization...
	if( pParam.eParamType == RenverelParamType.Input )
	{
	  if( Value.GetType() == typeof(string) )
		{
		string s = Convert.ToString(Value);
		byte[] ch = System.Text.Encoding.Default.GetBytes(s);
                nSize = System.Text.Encoding.Default.GetByteCount(s);
		pParam.pData = Marshal.AllocHGlobal( nSize + 1 ) ;
		Marshal.Copy(ch, 0, pParam.pData, nSize ) ;
		pParam.ulLength = (uint)nSize;
		} 
	  else if( Value.GetType() == typeof(Byte[]) )
		{
		byte[] ch = (Byte[])Value;
		pParam.pData = Marshal.AllocHGlobal( ch.Length + 1 ) ;
		Marshal.Copy(ch, 0, pParam.pData, ch.Length ) ;
		pParam.ulLength = (uint)ch.Length;
		}
	  else if ( Value.GetType() == typeof(Char[]) ) 
		{
		char[] ch = (char[]) Value;
                byte[] byts = System.Text.Encoding.Default.GetBytes(ch);
		pParam.pData  = Marshal.AllocHGlobal (byts.Length + 1);
		Marshal.Copy(byts, 0, pParam.pData, byts.Length);
		pParam.ulLength = (uint)byts.Length;
		}
	}
	else
	     {
           // An Output blob gets a fixed 18-byte buffer whatever its value or declared size.
           pParam.ulLength = 18 ;
	     pParam.pData = Marshal.AllocHGlobal( (int)pParam.ulLength ) ;
	     }
	return ret;
  }


  #endregion

  #region Set Column values

  /// <summary>
  /// Fills a column's logical fields from the physical ones (uPhyType, uLength, iScale). Logical
  /// precision, scale and length start from the physical values, and each case overrides them where
  /// needed. Unlisted physical types keep the logical type they already held. The method always
  /// returns 0.
  /// </summary>
  internal unsafe int SQLFillColumn( ref Column pCol ) 
  {
	int retcode = 0;

	pCol.iLogPrecision  = pCol.uLength;
	pCol.iLogScale      = pCol.iScale ;
	pCol.uLogLength     = (uint)pCol.uLength;

	switch( pCol.uPhyType )
		{
		case IBTypes.fldIBSHORT:
			pCol.uLogType		= (short)RenverelType.Int16;
			pCol.uLogSubType	= 0;
			pCol.szColTypeName = "SMALLINT";
			break;

		case IBTypes.fldIBLONG:
			pCol.uLogType		= (short)RenverelType.Int32;
			pCol.uLogSubType	= 0;	
			pCol.szColTypeName = "INTEGER";
			break;

		case IBTypes.fldIBFLOAT:
			pCol.uLogType		= (short)RenverelType.Single;
			pCol.uLogSubType	= 0;
			pCol.uLogLength		= 4;	
			pCol.szColTypeName = "FLOAT";
			break;

		case IBTypes.fldIBDOUBLE:
			pCol.uLogType		= (short)RenverelType.Double;
			pCol.uLogSubType	= 0;	
			pCol.uLogLength		= 8;	
			pCol.szColTypeName = "DOUBLE PRECISION";
			break;

		case IBTypes.fldIBCHAR:
			pCol.uLogType		= (short)RenverelType.String;
			pCol.uLogSubType	= 51;	
			pCol.iLogPrecision  = pCol.uLength; 
			pCol.uLogLength		= (uint)(pCol.uLength + 1);
			// The physical length also grows, so SQLBindCols binds room for a terminator. Example:
			// CHAR(10) gets precision 10, logical length 11 and bind length 11.
			pCol.uLength += 1;
			pCol.szColTypeName = "CHAR";
			break;

		case IBTypes.fldIBVARCHAR:
			pCol.uLogType		= (short)RenverelType.String;
			pCol.uLogSubType	= 0;	
			pCol.iLogPrecision  = pCol.uLength; 
			pCol.uLogLength		= (uint)(pCol.uLength + 1);
			// Example: VARCHAR(10) gets logical length 11, and its bind length becomes 12 to hold
			// the 2-byte length prefix.
			pCol.uLength = (short)(pCol.uLength + 2);
			pCol.szColTypeName = "VARCHAR";
			break;

		case IBTypes.fldIBTIMESTAMP:
			pCol.uLogType		= (short)RenverelType.DateTime;
			pCol.uLogSubType	= 0;
			pCol.uLogLength		= (uint)sizeof( RenverelTimeStamp ) ;
			pCol.szColTypeName = "TIMESTAMP";
			break;

		case IBTypes.fldIBDATE:
			pCol.uLogType		= (short)RenverelType.Date;
			pCol.uLogSubType	= 0;
			pCol.uLogLength		= (uint)sizeof( RenverelTimeStamp ) ;
			pCol.szColTypeName = "DATE";
			break;

		case IBTypes.fldIBTIME:
			pCol.uLogType		= (short)RenverelType.Time;
			pCol.uLogSubType	= 0;
			pCol.uLogLength		= (uint)sizeof( RenverelTimeStamp ) ;
			pCol.szColTypeName = "TIME";
			break;

		case IBTypes.fldIBINT64:
		case IBTypes.fldIBDECIMAL:
		case IBTypes.fldIBNUMERIC:
			pCol.uLogType		= (short)RenverelType.BCD;
			pCol.uLogSubType	= 0;
			pCol.szColTypeName = "NUMERIC";
			break;

		case IBTypes.fldIBBLOB :
			pCol.uLogType		= (short)RenverelType.Blob;
			pCol.uLogSubType	= 52;
			pCol.szColTypeName = "BLOB SUB_TYPE 0";
			// A physical blob whose iScale is 1 is reported as text, the same as fldIBTEXTBLOB.
			if( pCol.iScale == 1)
			    {
				pCol.uLogSubType = 53;
				pCol.szColTypeName = "BLOB SUB_TYPE 1";
				}
			break ;

		case IBTypes.fldIBTEXTBLOB:
			pCol.uLogType		= (short)RenverelType.Blob;
			pCol.uLogSubType	= 53;
			pCol.szColTypeName = "BLOB SUB_TYPE 1";
			break ;
		case IBTypes.fldIBARRAY:
			pCol.uLogType		= (short)RenverelType.ILChildArray;
			pCol.uLogSubType	= 0;
			pCol.szColTypeName = "ARRAY";
			break;
		}

	return retcode;
  }


  /// <summary>
  /// Binds each 1-based column to slots inside m_pIOBuff, at uOffset for the data and uNullOffset
  /// for its null indicator. Example: offsets 8 and 40 bind to base+8 and base+40. The loop stops
  /// at the first nonzero code. The offsets and the buffer must already be set, which is why
  /// Execute calls this after SQLCreateMetaData.
  /// </summary>
  internal unsafe int SQLBindCols()
  {
      int ret = 0 ;
      uint noffset=0;
      uint noffset2=0;


      if( m_nResultCols != 0 )
	  {
          for( short uColNum = 1; ret == 0 && uColNum <= m_nResultCols; uColNum++)
            {
            noffset   = m_pColumnList[uColNum-1].uOffset;
            noffset2  = m_pColumnList[uColNum-1].uNullOffset;

            byte* pData = (byte*) ( (IntPtr)m_pIOBuff ).ToPointer() + (int)noffset ;
            byte* pNull = (byte*) ( (IntPtr)m_pIOBuff ).ToPointer() + (int)noffset2 ;

            ret = RenverelIB.SQLBindCol( m_pSQLStmt, 
                              uColNum, 
						                  m_pColumnList[uColNum-1].uPhyType, 
						                  pData , 
                              m_pColumnList[uColNum-1].uLength, 
                              pNull ) ;  
		    }
	}
    return ret;
}


  internal unsafe int SQLGetRecord()
  {
    int ret = 0 ;
    // The native fetch writes the row into the bound m_pIOBuff slots. The row is copied into
    // m_pBuffer only on success, so on failure the last good row remains.
    ret = RenverelIB.SQLGetRecord( m_pSQLStmt ) ;
	if( ret == 0 )
		Marshal.Copy( m_pIOBuff, m_pBuffer, 0, (int)m_ulLength ) ;
    return ret ;	  
}


  /// <summary>
  /// Column numbers here count from 0, unlike binding. An index outside 0 to m_nResultCols-1 throws
  /// instead of returning a code.
  /// </summary>
  internal int GetColumn( short iColumnNumber, out Column pColumn )
  {
	int ret = 0;

	pColumn = null;
	if( iColumnNumber >=0 && iColumnNumber < m_nResultCols )
		{
		pColumn = m_pColumnList[iColumnNumber] ;
		}
	else
	    {
		throw new RenverelException(RenverelResources.GetString("OutOfRange"));
		}
	return ret;
  }


  internal byte[] GetData() 
  {
    // Returns the shared buffer itself, which the next SQLGetRecord overwrites.
    return m_pBuffer ;      
  }


  internal unsafe void* GetDBHandle() 
  {
    return m_pConn.DBHandle ;
  }

  internal short GetColumnCount() {
	  return (short)m_nResultCols ;
  }

  #endregion
}
}
