/*
 * Fetches rows, lays out the row buffer from the column descriptions, and fills date and time
 * parameter buffers before execution. It also reads parameter buffers back after execution and
 * fetches error text. SQLCreateMetaData frees any previous m_pIOBuff before allocating one sized
 * from the offsets it assigns, so running it again for a new result set does not keep the old
 * buffer. Date parameters get native memory in Param.pData, which GetParameter later decodes by
 * the same physical type. Error text comes from the connection's handle through the shared
 * m_pErrMsg builder.
 */
using System ;
using System.Text ;
using System.Runtime.InteropServices ;
using Elrevia.Data.Common ;

namespace Elrevia.Data.Interbase 
{
/*
 * IBCommand: result set layout, fetch, date parameters, output parameters and error text
 */
public partial class IBCommand
{
  // Fetches the next row into the bound buffer; the cursor's Next.
  internal int Execute()
  {
    // Returns SQLGetRecord's status unchanged.
    return SQLGetRecord() ;
  }


  public unsafe int GetErrorMessage( ref StringBuilder ErrorMessage )
  {
    int   ret = 0 ;
    short iLen = 0 ;

    // The text is limited to m_pErrMsg's capacity and iLen is not used. The caller's builder is
    // replaced with the text whatever ret is.
    ret = RenverelIB.SQLGetError( m_pConn.DBHandle, m_pErrMsg, m_pErrMsg.Capacity, &iLen ) ;
    ErrorMessage.Length = 0 ;
    ErrorMessage.Append( m_pErrMsg.ToString() ) ;
    return ret ;
  }


  // Describes each result column and lays the row buffer out: each value at an 8-byte aligned
  // offset, followed by its 4-byte null/length indicator.
  internal unsafe int SQLCreateMetaData()
  {
    int  ret = 0 ;
    uint nOffset = 0 ;

    if( m_pIOBuff != System.IntPtr.Zero )
      {
      Marshal.FreeHGlobal( m_pIOBuff ) ;
      m_pIOBuff = System.IntPtr.Zero ;
      }
    m_pColumnList = new Column[m_nResultCols] ;
    // Stops after the first nonzero ret. The failing column is still stored, later entries stay
    // null, and the buffer is sized for the columns laid out so far.
    for( short i = 0; ret == 0 && i < m_nResultCols; i++ )
      {
      Column pCol = new Column() ;
      StringBuilder szName = new StringBuilder( 256 ) ;
      StringBuilder szTable = new StringBuilder( 256 ) ;
      short iNameLen = 0, uPhyType = 0, uSubType = 0, uLength = 0, iPrecision = 0, iScale = 0, iNullable = 0 ;

      // The native call numbers columns from 1, while uColNum keeps the 0-based index.
      ret = RenverelIB.SQLDescribeCol( m_pSQLStmt, (short)(i + 1), szName, 256, &iNameLen, &uPhyType, &uSubType,
                                    &uLength, &iPrecision, &iScale, &iNullable, szTable ) ;
      pCol.uColNum    = i ;
      pCol.szColName  = szName.ToString() ;
      pCol.szTblName  = szTable.ToString() ;
      pCol.uPhyType   = uPhyType ;
      pCol.uLength    = uLength ;
      pCol.iPrecision = iPrecision ;
      pCol.iScale     = iScale ;
      pCol.uAttribute = iNullable ;
      // The layout below reads pCol.uLength after this call, so any length it sets shapes the
      // buffer.
      SQLFillColumn( ref pCol ) ;

      // Example: a first column of length 10 gets value offset 0 and indicator offset 12 (10
      // rounded up to a multiple of 4), leaving 16. A second column of length 4 then gets 16 and
      // 20, leaving 24.
      nOffset = ( nOffset + 7 ) & ~7u ;
      pCol.uOffset = nOffset ;
      nOffset += (uint)pCol.uLength ;
      nOffset = ( nOffset + 3 ) & ~3u ;
      pCol.uNullOffset = nOffset ;
      nOffset += 4 ;
      m_pColumnList[i] = pCol ;
      }
    m_ulLength = nOffset ;
    m_pIOBuff  = Marshal.AllocHGlobal( (int)m_ulLength ) ;
    m_pBuffer  = new byte[m_ulLength] ;
    return ret ;
  }


  private unsafe int SetDateTimeValue( ref Param pParam, object Value, uint ulLength )
  {
    int ret = 0 ;

    // Memory is allocated for every direction, but only Input parameters have a value written into
    // it.
    pParam.pData    = Marshal.AllocHGlobal( (int)ulLength ) ;
    pParam.ulLength = ulLength ;
    if( pParam.eParamType == RenverelParamType.Input )
      {
      RenverelTimeStamp ts = new RenverelTimeStamp( Convert.ToDateTime( Value ) ) ;
      void* pDest = ( (IntPtr)pParam.pData ).ToPointer() ;
      // Anything not DATE or TIME is encoded as a full timestamp.
      switch( pParam.uPhyType )
        {
        case IBTypes.fldIBDATE:
          ret = RenverelIB.SQLPutDate( &ts, pDest ) ;
          break ;
        case IBTypes.fldIBTIME:
          ret = RenverelIB.SQLPutTime( &ts, pDest ) ;
          break ;
        default:
          ret = RenverelIB.SQLPutTimeStamp( &ts, pDest ) ;
          break ;
        }
      }
    return ret ;
  }

  internal int SetTimeStampValue( ref Param pParam, object Value, int Length )
  {
    // The Length argument is ignored: timestamps take 8 bytes, dates and times 4 each.
    return SetDateTimeValue( ref pParam, Value, 8 ) ;
  }

  internal int SetDateValue( ref Param pParam, object Value, int Length )
  {
    return SetDateTimeValue( ref pParam, Value, 4 ) ;
  }

  internal int SetTimeValue( ref Param pParam, object Value, int Length )
  {
    return SetDateTimeValue( ref pParam, Value, 4 ) ;
  }


  // Reads a parameter's buffer back after Execute, in the layout SetParameter gave it.
  public unsafe int GetParameter( short uParamNumber, short uChildPos, ref object Value, ref bool bIsNull )
  {
    int   ret = 0 ;
    Param pParam ;

    if( uParamNumber < 0 || uParamNumber >= m_pParaList.Count )
      throw new RenverelException( RenverelResources.GetString( "OutOfRange" ) ) ;
    pParam  = (Param)m_pParaList[uParamNumber] ;
    // A value is null if it is an input marked -1 in iInd, or if any parameter's native Int16
    // indicator at pInd reads -1.
    bIsNull = ( pParam.iInd == -1 && pParam.eParamType == RenverelParamType.Input )
              || ( pParam.pInd != System.IntPtr.Zero && Marshal.ReadInt16( pParam.pInd ) == -1 ) ;
    Value   = null ;
    // A null value or a parameter with no buffer returns Value null with ret 0.
    if( bIsNull || pParam.pData == System.IntPtr.Zero )
      return ret ;

    byte* pData = (byte*)( (IntPtr)pParam.pData ).ToPointer() ;
    // Physical types not listed below leave Value null.
    switch( pParam.uPhyType )
      {
      case IBTypes.fldIBSHORT:
        Value = *(short*)pData ;
        break ;
      case IBTypes.fldIBLONG:
        Value = *(int*)pData ;
        break ;
      case IBTypes.fldIBFLOAT:
        Value = *(float*)pData ;
        break ;
      case IBTypes.fldIBDOUBLE:
        // an exact number (Decimal, BCD, Int64) goes as a double and comes back as its own type
        if( pParam.uLogType == (short)RenverelType.Double )
          Value = *(double*)pData ;
        else if( pParam.uLogType == (short)RenverelType.Int64 )
          Value = (long)*(double*)pData ;
        else
          Value = (decimal)*(double*)pData ;
        break ;
      case IBTypes.fldIBCHAR:
        // Reads exactly ulLength bytes in the default encoding, padding included.
        Value = new string( (sbyte*)pData, 0, (int)pParam.ulLength, System.Text.Encoding.Default ) ;
        break ;
      case IBTypes.fldIBVARCHAR:
        // A length prefix holding 3 gives the three bytes at offsets 2 to 4.
        Value = new string( (sbyte*)pData, 2, *(short*)pData, System.Text.Encoding.Default ) ;
        break ;
      case IBTypes.fldIBTIMESTAMP:
      case IBTypes.fldIBDATE:
      case IBTypes.fldIBTIME:
        RenverelTimeStamp ts = new RenverelTimeStamp() ;
        if( pParam.uPhyType == IBTypes.fldIBDATE )
          ret = RenverelIB.SQLGetDate( pData, &ts ) ;
        else if( pParam.uPhyType == IBTypes.fldIBTIME )
          ret = RenverelIB.SQLGetTime( pData, &ts ) ;
        else
          ret = RenverelIB.SQLGetTimeStamp( pData, &ts ) ;
        // Value is set from ts even when the decode returned nonzero; ret reports that.
        Value = ts.ToDateTime() ;
        break ;
      case IBTypes.fldIBBLOB:
      case IBTypes.fldIBTEXTBLOB:
        int nLen = 0 ;
        // The buffer is handed to the native blob calls rather than read as the value. If the
        // length call fails or reports 0, nothing is read and the array of nLen zero bytes is
        // used.
        ret = RenverelIB.SQLGetBlobLength( m_pConn.DBHandle, pData, &nLen ) ;
        byte[] blob = new byte[nLen] ;
        if( ret == 0 && nLen > 0 )
          fixed( byte* pDest = &blob[0] )
            ret = RenverelIB.SQLGetBlob( m_pConn.DBHandle, pData, pDest, nLen ) ;
        if( pParam.uPhyType == IBTypes.fldIBTEXTBLOB )
          Value = System.Text.Encoding.Default.GetString( blob ) ;
        else
          Value = blob ;
        break ;
      }
    return ret ;
  }
}
}
