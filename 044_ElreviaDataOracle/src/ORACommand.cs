using System;
using System.Collections;
using System.Data;
using System.Runtime.InteropServices;
using System.Text;

using Elrevia.Data.Common;

namespace Elrevia.Data.Oracle
{
  public partial class ORACommand : ISQLCommand
  {
    /// <summary>
    /// Statement handle owned by this command. Release drops it and sets it to null.
    /// </summary>
    unsafe private void *hstmt;  /* statement handle  */
    private ORAConnection ORAConnObj; /* Associated Connection object */
    private int iResultCols;         /* Nbr of columns in the result set */
    private Column [] Columns;       /* Array of column info for result set */
    private int iParamCount;    /* Number of parameters set */
    private ArrayList paramList = null;  /* parameter list reference assigned to it */
    /// <summary>
    /// Managed copy of the last fetched row. It must be at least rowSize bytes, because GetRecord
    /// copies that many.
    /// </summary>
    private byte[] recordBlock;     /* Buffered row data */
    /// <summary>
    /// Unmanaged row buffer that the columns are bound into, at the offsets held in each Column.
    /// Close frees it.
    /// </summary>
    private IntPtr rcBufPtr;    /* Buffered row data ptr */
    private uint rowSize;      /* Buffered row data length */
    private StringBuilder strBuilder;   /* String to use for string buffer */
    private bool arrayOfStructs;    /* When we have array of structs */
        
    /// <summary>
    /// Puts every field back to its empty state. paramList and strBuilder are always non-null after
    /// this.
    /// </summary>
    private unsafe void Initialize()
    {
      hstmt = null;
      ORAConnObj = null;
      iParamCount = 0;
      Columns = null;
      iParamCount = 0;
      paramList = new ArrayList();
      recordBlock = null;
      rowSize = 0;
      rcBufPtr = IntPtr.Zero;
      strBuilder = new StringBuilder(1024);
      arrayOfStructs = false;
    }
    /// <summary>
    /// Takes a statement handle from the connection, then sets the cursor type to BDPVALUE_LOCAL. A
    /// failure to get the handle throws RenverelException.
    /// </summary>
    unsafe public ORACommand(ORAConnection ORAConn)
    {
      int iRet = 0;
      Initialize();

      ORAConnObj = ORAConn;
      
      /* Get the statement handle from the renverel level */
      fixed (void** ptr = &hstmt)
      {
	// Pinned so the native side can write the handle straight into the field.
	iRet = RenverelORA.SQLGetStatement(ORAConnObj.GetHandle(), ptr);
      }

      /* Success!  Now set the cursor type */
      if (iRet == RenverelORA.RENVEREL_SUCCESS)
      {
	iRet = RenverelORA.SQLSetStatementOption(hstmt, RenverelORA.BDPOPT_CURSORTYPE, RenverelORA.BDPVALUE_LOCAL);
      }
      else
      {
	throw new RenverelException(RenverelResources.GetString("CommandFailed"));
      }
    }
    #region Helper Functions
    /// <summary>
    /// Private function to convert a '?' parameter format to a ':1' parameter format 
    /// </summary>
    /// <param name="szSQL">Original sql with '?' parameters</param>
    /// <param name="iParamCount">Nbr of parameters</param>
    /// <returns>Converted sql using the ':1' parameter format </returns>
    internal string ConvertQmarkToColonNbr(string szSQL, int iParamCount)
    {
      // Turns the first iParamCount '?' marks into ":1", ":2", and so on, in order. For example,
      // "select * from t where a=? and b=?" with 2 gives "select * from t where a=:1 and b=:2". A
      // count of 0 returns the text unchanged.
      int index = 0;	/* Number of characters to copy */
      string szConvertedSQL = "";	/* converted SQL */
      int start_index = 0;
      int mark_index = 0;	/* index of '?' */
      int szLength = 0;
      string colon = ":";

      /* If there are no parameters, leave without reformatting the string. */
      if (iParamCount != 0) 
      {

	/* start iteration at 1 since indexing of params is at 1 */
	for (int ix = 1; ix <= iParamCount; ix++)
	{
	  /* Find/gather the data up until the '?' */
	  mark_index = szSQL.IndexOf('?', start_index);
	  if (mark_index > 0)
	  {
	    /* number of characters to copy */
	    index = mark_index - start_index;
	    /* Get the characters before the '?' */
	    szConvertedSQL += szSQL.Substring(start_index, index);
	    
	    /* Add the parameter format to the converted SQL */
	    szConvertedSQL += colon + ix;

	    /* Set the string length variable for next copy */
	    szLength = szConvertedSQL.Length;

	    /* Set the string offset for the next iteration of the loop */
	    mark_index = start_index  = mark_index + 1;
	  }
	  else //We reached the end of the SQL string, nothing more needs to be done.
	  {
	    index = szSQL.Length - start_index;
	    szConvertedSQL += szSQL.Substring(start_index, index);
	    break;
	  }
	}
	/* Add the rest of the string */
	if (mark_index > 0)
	{
	  index = szSQL.Length - mark_index;
	  szConvertedSQL += szSQL.Substring(mark_index, index);
	}
	return szConvertedSQL;
      }
      else
      {
	/* We don't need to re-format, therefore return the original string */
	return szSQL;
      }
    }
    #endregion
    #region ISQLCommand Members

    /// <summary>
    /// Plain statements are rewritten to numbered placeholders before the prepare.
    /// </summary>
    unsafe public int Prepare(string szSQL, short iParamCount)
    {
      string parsedStmt = "";

      //Convert '?' to ':1'
      parsedStmt = ConvertQmarkToColonNbr(szSQL, iParamCount);

      return RenverelORA.SQLPrepare(hstmt, parsedStmt);
    }

    /// <summary>
    /// The procedure text is prepared without '?' conversion, because GetStoredProcedureSQL already
    /// writes numbered placeholders. Array length 1 is set only after the prepare succeeds.
    /// </summary>
    unsafe public int PrepareProc(string szSQL, short iParamCount)
    {
      int iRetCode = 0;

      iRetCode = RenverelORA.SQLPrepare(hstmt, szSQL);

      /* Indicate Array of structs */
      if (iRetCode == RenverelORA.RENVEREL_SUCCESS)
      {
	iRetCode = RenverelORA.SQLSetStatementOption(hstmt, RenverelORA.BDPOPT_ARRAYLENGTH, 1);
      }
      return iRetCode;
    }

    /// <summary>
    /// Provides the sql to the underlying driver without the parameter qualifier - '?' or ':'
    /// </summary>
    public int GetStoredProcedureSQL(StringBuilder SQL, ArrayList ParamList)
    {
      // Rewrites SQL in place into an anonymous block. For example, with a list of ReturnValue,
      // Input, Output and the text "p", the result is "BEGIN :1 := p(:2,:3); END;". Placeholders
      // are numbered by list position, so they match the parameter numbers that SetParameter uses,
      // which are uParamNumber+1.
      string begin = "BEGIN ";
      string end = "; END;";
      bool returnSet = false;
	
      //if false put separator between output(s)
      bool bFirstParam = true;

      /*
	The following set of code wraps a stored procedures parameters and sql text with 
	pre and post text. This makes the parameter count be exactly the same as having
	the parameters in the sql stored procedure text. Makes the Oracle Provider look
	like the ODBC Provider.
      */
      string toSQLStr = SQL.ToString();
      // The original text is saved in toSQLStr before the builder is cleared.
      SQL.Remove(0, SQL.Length);
      //Prepend 'BEGIN '
      SQL.Insert(0, begin);
      for (int i = 0; i < ParamList.Count; i++)
      {
	RenverelSPParam param = (RenverelSPParam)ParamList[i];	
	if (param.Direction == ParameterDirection.ReturnValue)
	{
	  //only one return set per statement
	  if (returnSet) 
	    return -1;

	  returnSet = true;

	  SQL.Insert(SQL.Length,":" + (i+1));	  
	  //Assign results
	  SQL.Insert(SQL.Length," := ");
	}
      }
      //Add stored procedure text
      SQL.Insert(SQL.Length, toSQLStr);

      // The brackets are added whenever the list is not empty. A list holding only a return value
      // gives "BEGIN :1 := p(); END;".
      if (ParamList.Count > 0)
	SQL.Insert(SQL.Length, "(");
      for (int i = 0; i < ParamList.Count; i++)
      {
	RenverelSPParam param = (RenverelSPParam)ParamList[i];	

	switch (param.Direction)
	{
	  case ParameterDirection.InputOutput:
	  case ParameterDirection.Output:
	  case ParameterDirection.Input:
	    break;
	  // Skips the return value here, since it was already put before ":=".
	  default:
	    continue;
	}

	if (!bFirstParam)
	  SQL.Insert(SQL.Length, ",");

	SQL.Insert(SQL.Length, ":" + (i+1));
	bFirstParam = false;
      }
      if (ParamList.Count > 0)
      {
	//append that close parenthesis
	SQL.Insert(SQL.Length, ")");
      }
      //and the end
      SQL.Insert(SQL.Length, end);
      
      return RenverelORA.RENVEREL_SUCCESS;
    }

    /// <summary>
    /// Builds a native buffer for one parameter and binds it. A uParamNumber of 0 starts a new set,
    /// so parameters must arrive in order, starting at 0.
    /// </summary>
    unsafe public int SetParameter(short uParamNumber, short uChildPos, ParameterDirection eParamDir, RenverelType uType, RenverelType subType,
      int lMaxPrecision, int lMaxScale, int Length, object Value, bool bIsNull)
    {
      int iRet = 0;
      RenverelParamType ePType = 0;
      Param parm = null;
      byte *pData = null;

      /* uParamNumber is zero for the first parameter of a new set.
	 When this is the case prepare for a new set of parameters */
      if (uParamNumber == 0)
      {
	// Frees the buffers of the previous set before the list is cleared; otherwise their unmanaged
	// memory would be lost.
	foreach (Param prm in paramList)
	{
	  if (prm.pData != IntPtr.Zero)
	  {
	    Marshal.FreeHGlobal(prm.pData);
	    prm.pData = IntPtr.Zero;
	  }
	  if (prm.pInd != IntPtr.Zero)
	    Marshal.FreeHGlobal(prm.pInd);
	}
	iParamCount = 0;
	paramList.Clear();
      }

      iParamCount++;
      parm = new Param();
      paramList.Add(parm);
      /* Set the indicator */
      if (bIsNull)
      {
	// -1 marks NULL for the native side; 0 means a value is present.
	parm.iInd = -1; //SQL_NULL_DATA;
      }
      else
      {
	parm.iInd = 0;
      }

      switch (eParamDir)
      {
	case ParameterDirection.Input:
	  ePType = RenverelParamType.Input;
	  break;

	case ParameterDirection.ReturnValue:
	  ePType = RenverelParamType.ReturnValue;
	  break;

	case ParameterDirection.Output:
	  ePType = RenverelParamType.Output;
	  break;

	case ParameterDirection.InputOutput:
	  ePType = RenverelParamType.InputOutput;
	  break;

	default:
	  return RenverelORA.RENVEREL_ERROR;
      }

      /* Initialize parameter structure elements */
      parm.uParamNumber = (short)(uParamNumber + 1);
      parm.eParamType = ePType;
      parm.uLogType = (short)uType;
      parm.lMaxPrecision = lMaxPrecision;
      parm.lMaxScale = lMaxScale;
      parm.uSubType = (short)subType;
	
      switch (uType)
      {
	case RenverelType.String:
	// the type the driver's metadata gives character columns, which the resolver hands on
	case RenverelType.AnsiString:
	  /* A subtype indicates a fixed length character */
	  if (parm.uSubType == (short)RenverelType.AnsiString)
	    parm.uPhyType = (short)RenverelParamPhyType.PhyFChar;
	  else
	    parm.uPhyType = (short)RenverelParamPhyType.PhyChar;
	  
	  // A NULL input parameter gets no data buffer. Output and input/output parameters always get
	  // one, so the native side has somewhere to write.
	  if ((parm.iInd !=  -1) || (parm.eParamType != RenverelParamType.Input))
	  {
	    iRet = AssignString(ref parm, Value, Length);
	  }
	  break;

	case RenverelType.Int16:
	  parm.uPhyType = (short)RenverelParamPhyType.PhyNumber;
	  if ((parm.iInd !=  -1) || (parm.eParamType != RenverelParamType.Input))
	  {
	    iRet = AssignInt16(ref parm, Value, Length);
	  }
	  break;

	case RenverelType.Int32:
	  parm.uPhyType = (short)RenverelParamPhyType.PhyNumber;
	  if ((parm.iInd !=  -1) || (parm.eParamType != RenverelParamType.Input))
	  {
	    iRet = AssignInt32(ref parm, Value, Length);
	  }
	  break;

	case RenverelType.Double:
	case RenverelType.Single:
	  parm.uPhyType = (short)RenverelParamPhyType.PhyOraNumber;
	  if ((parm.iInd !=  -1) || (parm.eParamType != RenverelParamType.Input))
	  {
	    iRet = AssignDouble(ref parm, Value, Length);
	  }
	  break;

	case  RenverelType.BCD:
	// an exact number (DbType.Decimal, Int64) goes as BCD does
	case RenverelType.Decimal:
	case RenverelType.Int64:
	  parm.uPhyType = (short)RenverelParamPhyType.PhyNumber;
	  if ((parm.iInd !=  -1) || (parm.eParamType != RenverelParamType.Input))
	  {
	    iRet = AssignDouble (ref parm, Value, Length);
	  }
	  break;

	case RenverelType.Bytes: /* Always binary */
	  parm.uPhyType = (short)RenverelParamPhyType.PhyBinary;
	  if ((parm.iInd !=  -1) || (parm.eParamType != RenverelParamType.Input))
	  {
	    iRet = AssignBlob (ref parm, Value, Length);
	  }
	  else
	  {
	    // A NULL binary input still gets a 3-byte buffer, matching the smallest output buffer in
	    // AssignBlob.
	    parm.pData = Marshal.AllocHGlobal(3);
	    parm.ulLength = 3;
	  }
	  break;

	case RenverelType.Date:
	case RenverelType.DateTime:
	  parm.uPhyType = (short)RenverelParamPhyType.PhyDate;
	  if ((parm.iInd !=  -1) || (parm.eParamType != RenverelParamType.Input))
	  {
	    iRet = AssignDate (ref parm, Value, Length);
	  }
	  break;

	case RenverelType.Blob:
	  /* Process subtype */
	  switch (parm.uSubType)
	  {
	    case (short)RenverelType.OLELongVarBinary:
	      parm.uPhyType = (short)RenverelParamPhyType.PhyLVBinary;
	      break;

	    case (short)RenverelType.OLELongVarNChar:
	      parm.uPhyType = (short)RenverelParamPhyType.PhyLVChar;
	      break;

	    case (short)RenverelType.OLELongVarBinaryBLOBLocator:
	    // the provider's binary and text blob subtypes (a byte array, DbType.Binary; a char array)
	    // go as a BLOB and a CLOB
	    case (short)RenverelType.stBinary:
	      parm.uPhyType = (short)RenverelParamPhyType.PhyLVBinaryBlobLoc;
	      break;

	    case (short)RenverelType.OLELongVarNCharCLOBLocator:
	    case (short)RenverelType.BlobText:
	      parm.uPhyType = (short)RenverelParamPhyType.PhyLVCharClobLoc;
	      break;

	    default:
	      throw new RenverelException(RenverelResources.GetString("SubTypeNotSet"));
	  }

	  if ((parm.iInd != -1) || (parm.eParamType != RenverelParamType.Input))
	  {
	    iRet = AssignLOB (ref parm, Value, Length);
	  }
	  if (iRet == RenverelORA.RENVEREL_SUCCESS)
	  {
	    // LOB parameters switch the statement's cursor type to 1, but only after the buffer has
	    // been set up without error.
	    iRet = RenverelORA.SQLSetStatementOption (hstmt, RenverelORA.BDPOPT_CURSORTYPE, 1);
	  }
	  break;

	case RenverelType.Boolean:
	  // Boolean parameters never get a data buffer, so they bind with a null data pointer.
	  parm.uPhyType = (short)RenverelParamPhyType.PhyBoolean;
	  break;
			  
	default:
	  throw new RenverelException(RenverelResources.GetString("InvalidRenverelType"));
      }
      if (iRet == RenverelORA.RENVEREL_SUCCESS)
      {
	// With no buffer, a null data pointer is passed and only the indicator tells the native side
	// the state. The native side reads the indicator at execute, so it goes to unmanaged memory
	// that stays put.
	parm.pInd = Marshal.AllocHGlobal(2);
	Marshal.WriteInt16(parm.pInd, parm.iInd);
	short* ptrValue = (short*)parm.pInd.ToPointer();
	if (parm.pData == IntPtr.Zero)
	{
	  {
	    iRet = RenverelORA.SQLSetParameter (hstmt, parm.uParamNumber, null, parm.uPhyType, parm.uSubType, parm.lMaxPrecision, 
	      0, (int)parm.ulLength, null, ptrValue, (int)parm.eParamType);
	  }
	}
	else
	{
	  pData = (byte*)parm.pData.ToPointer();
	  {
	    iRet = RenverelORA.SQLSetParameter (hstmt, parm.uParamNumber, null, parm.uPhyType, 
	      parm.uSubType, parm.lMaxPrecision, 
	      0, (int)parm.ulLength, ( void *)pData, ptrValue, 
	      (int)parm.eParamType);
	  }
	}
      }
      return iRet;
    }

    /// <summary>
    /// A cursor object is always returned, even when the statement gives no result columns.
    /// </summary>
    unsafe public int Execute(out ISQLCursor SQLCur, ref short nResultCols)
    {
      int iRet = 0;

      fixed (short *ptr = &nResultCols)
      {
	iRet = RenverelORA.SQLExecute (hstmt, ptr);
      }
      // Reset first, so a failed or row-less execute leaves a column count of 0.
      iResultCols = 0;
      /* Process result columns */
      if ((iRet == RenverelORA.RENVEREL_SUCCESS) && (nResultCols > 0))
      {
	iResultCols = nResultCols;
	SQLCur = new ORACursor(this);

	/* Get the result column descriptors */
	iRet = GetResultCols();
	
	/* Bind the result columns */
	if (iRet == RenverelORA.RENVEREL_SUCCESS)
	{
	  // Binding depends on the row buffer and offsets that GetResultCols sets up, so it runs only
	  // after that call succeeds.
	  iRet = BindCols();
	}
      }
      else
      {
	SQLCur = new ORACursor(this);
      }
      return iRet;
    }

    unsafe public int GetRowsAffected(ref int lRowsAffected)
    {
      int iRet = 0;

      fixed (int *ptr = &lRowsAffected)
      {
	iRet = RenverelORA.SQLRowsAffected (hstmt, ptr);
      }
      return iRet;
    }

    /// <summary>
    /// Frees the row buffer and unbinds. The statement handle is kept so it can run again.
    /// </summary>
    unsafe public int Close()
    {
      if (rcBufPtr != IntPtr.Zero)
      {
	Marshal.FreeHGlobal(rcBufPtr);
	rcBufPtr = IntPtr.Zero;
      }
      
      return RenverelORA.SQLFreeStatement (hstmt, RenverelORA.BDPOPT_UNBIND);
    }

    unsafe public int Release()
    {
      int iRet = 0;
      
      // Safe to call twice: the handle is set to null after it is dropped.
      if (hstmt != (void*)0)
      {
	iRet = RenverelORA.SQLFreeStatement (hstmt, RenverelORA.BDPOPT_DROP);
	hstmt = null;
      }
      return iRet;
    }

    #endregion    
    #region private functions
    /// <summary>
    /// Perform some conversion on the string and set its length within the passed structure
    /// </summary>
    /// <param name="i">Passed params reference to parameter structure</param>
    /// <param name="j">value to be converted to parameter format</param>
    /// <param name="l">internal length of column data</param>
    /// <returns>error code</returns>
    unsafe internal int AssignString(ref Param i, object j, int l)
    {
      // Character buffers use the system default ANSI code page and end with a 0 byte. Input "abc"
      // gives a 4-byte buffer, with ulLength 4 and precision 3. For input/output, the buffer is
      // max(bytes, lMaxPrecision)+1 and ulLength leaves out the terminator. For output,
      // lMaxPrecision+1 bytes are allocated with nothing written.
      int iRet = 0;
      int iStrLength = 0;

      //Only want to do this if it's an input parameter
      if (i.eParamType == RenverelParamType.Input)
      {
	string s = Convert.ToString(j);
	byte[] tmpBytes = Encoding.Default.GetBytes(s);
	iStrLength = Encoding.Default.GetByteCount(s);
	i.pData = Marshal.AllocHGlobal(iStrLength + 1);
	Marshal.Copy(tmpBytes, 0, i.pData, iStrLength);
	byte* bStr = (byte*)i.pData.ToPointer();
	bStr[iStrLength] = (byte)'\0';
	i.ulLength = (uint)(iStrLength+1);
	i.lMaxPrecision = iStrLength;
      }
      else
      {
	if (i.lMaxPrecision == 0)
	{
	  // Parameters that are not input need a size to allocate, so 0 throws.
	  throw new RenverelException(RenverelResources.GetString("InvalidMaxPrecision"));
	}
	else if(i.eParamType == RenverelParamType.InputOutput)
	{
	  string s = Convert.ToString(j);
	  byte[] tmpBytes = Encoding.Default.GetBytes(s);
	  iStrLength = Encoding.Default.GetByteCount(s);
	  iStrLength = (iStrLength > i.lMaxPrecision ? iStrLength : i.lMaxPrecision);
	  i.pData = Marshal.AllocHGlobal(iStrLength+1);
	  Marshal.Copy(tmpBytes, 0, i.pData, tmpBytes.Length);
	  byte* bStr = (byte *)i.pData.ToPointer();
	  bStr[iStrLength] = (byte)'\0';

	  i.ulLength = (uint)(iStrLength);
	    
	  return iRet;
	}
	else
	{
	  i.pData = Marshal.AllocHGlobal(i.lMaxPrecision+1);
	  i.ulLength = (uint)i.lMaxPrecision;
	}
      }
	
      return iRet;
    }

    unsafe internal int AssignInt16(ref Param i, object j, int l)
    {
      // Sent as decimal ASCII text. A null value is written as "0" while the indicator set by
      // SetParameter marks it NULL.
      Int16 sData = 0;
      int iStrLength = 50;

      if ((j != null) && (j != DBNull.Value))
      {
	sData = Convert.ToInt16(j);
      }
	
      string s = sData.ToString();
      // Input buffers are exactly text+1 bytes; for -123 that is 5. Other directions get 50 bytes,
      // so an output value has room.
      if (i.eParamType == RenverelParamType.Input || s.Length > iStrLength)
      {
	iStrLength = s.Length + 1;
      }

      i.pData = Marshal.AllocHGlobal(iStrLength);
      byte[] tmpBytes = Encoding.ASCII.GetBytes(s);
      Marshal.Copy(tmpBytes, 0, i.pData, tmpBytes.Length);
      byte* bStr = (byte*)i.pData.ToPointer();
      bStr[s.Length] = (byte)'\0';
      i.ulLength = (uint)iStrLength;
      
      return 0;
    }

    unsafe internal int AssignInt32(ref Param i, object j, int l)
    {
      Int32 iData = 0;
      int iStrLength = 50;

      if ((j != null) && (j != DBNull.Value))
      {
	iData = Convert.ToInt32(j);
      }
	
      string s = iData.ToString();
      if (i.eParamType == RenverelParamType.Input || s.Length > iStrLength)
      {
	iStrLength = s.Length + 1;
      }
      i.pData = Marshal.AllocHGlobal(iStrLength);
      
      byte[] tmpBytes = Encoding.ASCII.GetBytes(s);
      Marshal.Copy(tmpBytes, 0, i.pData, tmpBytes.Length);
      byte* bStr = (byte*)i.pData.ToPointer();
      bStr[s.Length] = (byte)'\0';
      i.ulLength = (uint)iStrLength;
      
      return 0;
    }

    /// <summary>
    /// Convert.ToString follows the current culture, so the decimal separator in the text can
    /// differ between machines.
    /// </summary>
    unsafe internal int AssignDouble(ref Param i, object j, int l)
    {
      string s = null;
      if (i.eParamType == RenverelParamType.Input)
      {
	s = Convert.ToString(j);
	i.pData = Marshal.AllocHGlobal(s.Length +1 );
	byte[] tmpBytes = Encoding.ASCII.GetBytes(s);
	Marshal.Copy(tmpBytes, 0, i.pData, tmpBytes.Length);
	byte* bStr = (byte*)i.pData.ToPointer();
	bStr[s.Length] = (byte)'\0';
	i.ulLength = (uint)(s.Length + 1);
      }
      else
      {
	// Output buffers are at least 50 bytes, plus a terminator.
	if (i.lMaxPrecision < 50)
	  i.lMaxPrecision = 50;
	i.pData = Marshal.AllocHGlobal(i.lMaxPrecision + 1);
	i.ulLength = (uint)i.lMaxPrecision;
	if (i.eParamType == RenverelParamType.InputOutput)
	{
	  s = Convert.ToString(j);
	  byte[] tmpBytes = Encoding.ASCII.GetBytes(s);
	  Marshal.Copy(tmpBytes, 0, i.pData, tmpBytes.Length);
	  byte* bStr = (byte*)i.pData.ToPointer();
	  bStr[s.Length] = (byte)'\0';
	}
      }
      return 0;
    }

    unsafe internal int AssignDate(ref Param i, object j, int l)
    {
      int iRet = 0;

      // The 7-byte date is always allocated. A null value leaves the bytes unset and depends on
      // the NULL indicator.
      i.pData = Marshal.AllocHGlobal(7);
      i.ulLength = 7;

      if (j != null && j != DBNull.Value)
      {
	DateTime dttm = Convert.ToDateTime(j);

	// This is an Oracle Date datatype
	byte *oDttm = (byte*)i.pData.ToPointer();

	// Each field is stored with an offset. Century and year-within-century have 100 added, and
	// hour, minute and second have 1 added, so midnight is stored as 1, 1, 1.
	oDttm[0] = (byte)(dttm.Year / 100 + 100);
	oDttm[1] = (byte)(dttm.Year % 100 + 100);
	oDttm[2] = (byte)(dttm.Month);
	oDttm[3] = (byte)(dttm.Day);
	oDttm[4] = (byte)(dttm.Hour+1);
	oDttm[5] = (byte)(dttm.Minute+1);
	oDttm[6] = (byte)(dttm.Second+1);
      }
      return iRet;
    }

    // Uses AssignBinary to set up the parameter
    internal int AssignBlob(ref Param i, object j, int l)
    {
      // Input and input/output values are copied with a 2-byte length prefix. Output gets
      // lMaxPrecision+2 bytes, or 3 bytes when no size is given.
      int iRet = 0;

      //Only want to do this if it's an input parameter
      if (i.eParamType == RenverelParamType.Input || i.eParamType == RenverelParamType.InputOutput)
      {
	iRet = AssignBinary (ref i, j);
      }
      else
      {
	if (i.lMaxPrecision <= 0)
	{
	  i.pData = Marshal.AllocHGlobal(3);
	  i.ulLength = 3;
	}
	else
	{
	  i.pData = Marshal.AllocHGlobal(i.lMaxPrecision + 2);
	  i.ulLength = (uint)(i.lMaxPrecision + 2);
	}
      }
      return iRet;
    }

    /// <summary>
    /// Accepts a string (default code page), a byte[] (used as is) or a char[] (default code page);
    /// anything else throws. A byte[3] gives a 5-byte buffer whose prefix holds 3. The prefix comes
    /// from BitConverter, so it follows the machine's byte order.
    /// </summary>
    unsafe internal int AssignBinary(ref Param i, object j)
    {
      int iLength = 0;
      int iRet = 0;
      
      if (j.GetType() == typeof(string))
      {
	string s = Convert.ToString(j);
	byte[] tmpBytes = Encoding.Default.GetBytes(s);
	iLength = Encoding.Default.GetByteCount(s);

	if (i.eParamType == RenverelParamType.InputOutput)
	{
	  // Input/output buffers grow to lMaxPrecision so the returned value fits. The prefix holds
	  // the real data length.
	  iLength = (iLength > i.lMaxPrecision ? iLength : i.lMaxPrecision);
	}
	/* Two bytes extra for length (little endian) */
	i.pData = Marshal.AllocHGlobal(iLength + 2);
	i.ulLength = (uint)iLength + 2;

	/* Set up the two byte length little endian */
	byte[] bytes = BitConverter.GetBytes((Int16)tmpBytes.Length);

	Marshal.Copy(bytes, 0, i.pData, bytes.Length);
	Marshal.Copy(tmpBytes, 0, (IntPtr)((byte *)i.pData.ToPointer() + bytes.Length), tmpBytes.Length);
      }
      else
      {
	byte[] data = null;
	if (j.GetType() == typeof(byte[]))
	{
	  data = (byte[])j;
	  iLength = data.Length;
	}
	else if (j.GetType() == typeof(char[]))
	{
	  char[] cdata = (char[])j;
	  data = Encoding.Default.GetBytes(cdata);
	  iLength = Encoding.Default.GetByteCount(cdata);
	}
	else
	{
	  throw new RenverelException(RenverelResources.GetString("InvalidBlobData"));
	}

	if (i.eParamType == RenverelParamType.InputOutput)
	{
	  iLength = (iLength > i.lMaxPrecision ? iLength : i.lMaxPrecision);
	}
	
	/* Two bytes extra for length (little endian) */
	i.pData = Marshal.AllocHGlobal((iLength+2));
	i.ulLength = (uint)iLength + 2;
		    
	/* Set up the two byte length little endian */
	byte[] bytes = BitConverter.GetBytes((Int16)data.Length);

	Marshal.Copy(bytes, 0, i.pData, bytes.Length);
	Marshal.Copy(data, 0, (IntPtr)((byte *)i.pData.ToPointer() + bytes.Length), data.Length);
      
      }
      return iRet;
    }

    // Uses AssignLongBinary to set up the parameter
    internal int AssignLOB(ref Param i, object j, int l)
    {
      // Input and input/output values are copied with a 4-byte length prefix. Output gets
      // lMaxPrecision+4 bytes with nothing written.
      int iRet = 0;

      //Only want to do this if it's an input parameter
      if (i.eParamType == RenverelParamType.Input || i.eParamType == RenverelParamType.InputOutput)
      {
	iRet = AssignLongBinary (ref i, j);
      }
      else
      {
	i.pData = Marshal.AllocHGlobal(i.lMaxPrecision + 4);
	i.ulLength = (uint)(i.lMaxPrecision + 4);
      }
      return iRet;
    }

    /// <summary>
    /// Allocs and sets up long binary structures for input/output param structures 
    /// </summary>
    /// <param name="i">Param structure to represent a LongVarBinary (internal use)</param>
    /// <param name="j">Object to represent longvar data</param>
    /// <returns>an int error code, RENVEREL_SUCCESS if no occur</returns>
    unsafe internal int AssignLongBinary(ref Param i, object j)
    {
      // Same shapes as AssignBinary, but with a 4-byte prefix. The prefix holds the real data
      // length, not the size of the buffer.
      int iLength = 0;
      int iRet = 0;
      
      if (j.GetType() == typeof(string))
      {
	string s = Convert.ToString(j);
	byte[] tmpBytes = Encoding.Default.GetBytes(s);
	iLength = Encoding.Default.GetByteCount(s);

	if (i.eParamType == RenverelParamType.InputOutput)
	{
	  iLength = (iLength > i.lMaxPrecision ? iLength : i.lMaxPrecision);
	}
	
	/* Four bytes extra for length (little endian) */
	i.pData = Marshal.AllocHGlobal(iLength+4);
	i.ulLength = (uint)(iLength + 4);
		
	/* Set up the four byte length little endian */
	byte[] bytes = BitConverter.GetBytes(tmpBytes.Length);

	Marshal.Copy(bytes, 0, i.pData, bytes.Length);
	Marshal.Copy(tmpBytes, 0, (IntPtr)((byte *)i.pData.ToPointer() + bytes.Length), tmpBytes.Length);
      }
      else
      {
	byte[] data = null;
	if (j.GetType() == typeof(byte[]))
	{
	  data = (byte[])j;
	  iLength = data.Length;
	}
	else if (j.GetType() == typeof(char[]))
	{
	  char[] cdata = (char[])j;
	  data = Encoding.Default.GetBytes(cdata);
	  iLength = Encoding.Default.GetByteCount(cdata);
	}
	else
	{
	  throw new RenverelException(RenverelResources.GetString("InvalidBlobData"));
	}

	if (i.eParamType == RenverelParamType.InputOutput)
	{
	  iLength = (iLength > i.lMaxPrecision ? iLength : i.lMaxPrecision);
	}
	
	/* Four bytes extra for length (little endian) */
	i.pData = Marshal.AllocHGlobal(iLength+4);
	i.ulLength = (uint)(iLength+4);
		    
	/* Set up the four byte length little endian */
	byte[] bytes = BitConverter.GetBytes(data.Length);

	Marshal.Copy(bytes, 0, i.pData, bytes.Length);
	Marshal.Copy(data, 0, (IntPtr)((byte *)i.pData.ToPointer() + bytes.Length), data.Length);
      }
      
      return iRet;
    }

    /// <summary>
    /// Set up a char buffer for the internal column using the max length of non varying char
    /// </summary>
    /// <param name="i">Column structure</param>
    /// <returns>error code</returns>
    unsafe internal int AssignColumnString(ref Column i)
    {
      // Derives the logical type from the physical one. uLength becomes the size of the bind
      // buffer, and uLogLength is the length reported to callers.
      int iRet = RenverelORA.RENVEREL_SUCCESS;

      /* Init logical type */
      i.iLogPrecision = i.iPrecision;
      i.iLogScale = i.iScale;
      i.uLogLength = (uint)i.uLength;
      switch (i.uPhyType)
      {
	case (short)RenverelParamPhyType.PhyNumber:
	case (short)RenverelParamPhyType.PhyOraNumber:
	  i.uLogType = (short)RenverelType.BCD;
	  i.uLogSubType = (short)RenverelType.Unknown;
	  i.szColTypeName = "NUMBER";
	  /* precision is 0 (not set) default number to 38 */
	  /* When NUMBER columns contain '*' for parameters to the NUMBER type,
	     OCIDescribeAny seems to set precision and scale to 0. */
	  if (i.iLogPrecision == 0)
	  {
	    // NUMBER is fetched as text into a 43-byte buffer, reported as 38 digits.
	    i.iLogPrecision = 38;
	  }
	  i.uLength = 43;
	  i.uLogLength = 38;
	  break;
	case (short)RenverelParamPhyType.PhyFChar:
	  i.uLogType = (short)RenverelType.String;
	  i.uLogSubType = (short)RenverelType.AnsiString;
	  i.iLogPrecision = i.uLength;
	  // One extra byte for the terminator. A CHAR(10) gets an 11-byte buffer and a precision of
	  // 10.
	  i.uLength = (short)(i.uLength + 1);
	  i.uLogLength = (uint)i.uLength;
	  i.szColTypeName = "CHAR";
	  break;
	case (short)RenverelParamPhyType.PhyChar:
	case (short)RenverelParamPhyType.PhyLChar:
	  i.uLogType = (short)RenverelType.String;
	  i.uLogSubType = (short)RenverelType.Unknown;
	  i.iLogPrecision = i.uLength;
	  i.uLength = (short)(i.uLength + 1);
	  i.uLogLength = (uint)i.uLength;
	  i.szColTypeName = "VARCHAR";
	  break;
	case (short)RenverelParamPhyType.PhyDate:
	  i.uLogType = (short)RenverelType.DateTime;
	  i.uLogSubType = (short)RenverelType.Unknown;
	  /* Length of ora date */
	  i.uLength = 7;
	  i.uLogLength = ((uint)sizeof(RenverelTimeStamp));
	  i.szColTypeName = "DATE";
	  break;
	case (short)RenverelParamPhyType.PhyLVChar:
	case (short)RenverelParamPhyType.PhyLVCharClobLoc:
	  i.uLogType = (short)RenverelType.Blob;
	  if (i.uPhyType == (short)RenverelParamPhyType.PhyLVCharClobLoc)
	  {
	    i.uLogSubType = (short)RenverelType.OLELongVarNCharCLOBLocator;
	    i.szColTypeName = "CLOB";
	  }
	  else
	  {
	    i.uLogSubType = (short)RenverelType.OLELongVarNChar;
	    i.szColTypeName = "LONG";
	  }
	  /* Set to 1 for when we have a blob but no data */
   	  i.iLogPrecision = 1;
	  break;
	case (short)RenverelParamPhyType.PhyLVBinary:
	case (short)RenverelParamPhyType.PhyLVBinaryBlobLoc:
	  i.uLogType = (short)RenverelType.Blob;
	  if (i.uPhyType == (short)RenverelParamPhyType.PhyLVBinaryBlobLoc)
	  {
	    i.uLogSubType = (short)RenverelType.OLELongVarBinaryBLOBLocator;
	    i.szColTypeName = "BLOB";
	  }
	  else
	  {
	    i.uLogSubType = (short)RenverelType.OLELongVarBinary;
	    i.szColTypeName = "LONG RAW";
	  }
	  /* Set to 1 for when we have a blob but no data */
   	  i.iLogPrecision = 1;
	  break;
	case (short)RenverelParamPhyType.PhyBFile:
	  i.uLogType = (short)RenverelType.Blob;
	  i.uLogSubType = (short)RenverelType.OLELongVarNCharFileLocator;
	  i.szColTypeName = "BFILE";
	  /* Set to 1 for when we have a blob but no data */
	  i.iLogPrecision = 1;
	  break;
	case (short)RenverelParamPhyType.PhyBinary:
	  i.uLogType = (short)RenverelType.Bytes;
	  i.uLogSubType = (short)RenverelType.Unknown;
	  i.szColTypeName = "RAW";
	  i.iLogPrecision = i.uLength;
	  /* Two bytes for length */
	  i.uLength += 2;
	  i.uLogLength = (uint)i.uLength;
           break;
	// Any physical type not listed throws, so a new column type must be added here.
	default:
	  throw new RenverelException(RenverelResources.GetString("InvalidFieldType"));
      }

      return iRet;
    }

    unsafe internal int BindCols()
    {
      int iRet = 0;
      
      if (iResultCols > 0)
      {
	uint uDataOffset = 0;
	uint uNullOffset;
	// Columns are bound in order, 1-based, and binding stops at the first failure. rcBufPtr and
	// every column offset must be set before this.
	for (short i =1; ((iRet == RenverelORA.RENVEREL_SUCCESS) && (i <= iResultCols)); i++)
	{
	  uDataOffset = Columns[i-1].uOffset;
	  uNullOffset = Columns[i-1].uNullOffset;

	  /* add ptr offset to row set pointer*/
	  byte *renverelDataBuffer = (byte *)rcBufPtr.ToPointer() + (int)uDataOffset;

	  byte *nullBuf = (byte *)rcBufPtr.ToPointer() + (int)uNullOffset;

	  iRet = RenverelORA.SQLBindCol (hstmt, i, Columns[i-1].uPhyType, 
	     renverelDataBuffer, Columns[i-1].uLength, (void *)nullBuf);
	}
      }
      return iRet;
    }

    unsafe internal int GetRecord()
    {
      int iRet = 0;
	
      // A successful fetch fills the bound buffer, which is then copied into recordBlock so that
      // values can be read from managed memory.
      iRet = RenverelORA.SQLGetRecord (hstmt);
      if (iRet == RenverelORA.RENVEREL_SUCCESS)
      {
	/* Copy the record into a byte array -- faster for parse */
	Marshal.Copy(rcBufPtr, recordBlock, 0, (int)rowSize);
      }
	
      return iRet;
    }
    #endregion

    #region ISQLCommand Members


    /// <summary>
    /// Get a reference to a Column structure by passing an index for iCol
    /// </summary>
    /// <param name="iCol">short index to Column array of Column members</param>
    /// <param name="column">Column struct reference assigned to a new Column if index is valid</param>
    /// <returns>Error code - RENVEREL_SUCCESS</returns>
    internal int GetColumn(short iCol, out Column column)
    {
      // An index out of range still returns success, with column set to null, so the caller must
      // check for null.
      int renverelResult = RenverelORA.RENVEREL_SUCCESS;
      column = null;

      if ((iCol >= 0) && (iCol < iResultCols))
      {
	column = Columns[iCol];
      }
	
      return renverelResult;
    }

    internal byte[] GetBufferedBlock()
    {
      return recordBlock;
    }

    unsafe internal void* getConnection()
    {
      return ORAConnObj.GetHandle();
    }
    unsafe internal void *getStatement()
    {
      return hstmt;
    }
    internal short GetResultColCount()
    {
      return (short)iResultCols;
    }

    /// <summary>
    /// Works like Execute for the next result set, except that SQLCur is null when that set has no
    /// columns.
    /// </summary>
    unsafe internal int GetNextCursor(out ISQLCursor SQLCur, ref short nResultCols)
    {
      int iRet = 0;

      fixed (short *ptr = &nResultCols)
      {
	iRet = RenverelORA.SQLGetNextCursor (hstmt, ptr);

      }
      /* Process result columns */
      if ((iRet == RenverelORA.RENVEREL_SUCCESS) && (nResultCols > 0))
      {
	// The count is replaced only when the new set has columns.
	iResultCols = nResultCols;	
	
	//Prepare the renverel cursor wrapper
	SQLCur = new ORACursor(this);

	/* Get the result column descriptors */
	iRet = GetResultCols();
	
	/* Bind the result columns */
	if (iRet == RenverelORA.RENVEREL_SUCCESS)
	{
	  iRet = BindCols();
	}
      }
      else
      {
	SQLCur = null;
      }
      return iRet;
    }
    #endregion
  }
}
