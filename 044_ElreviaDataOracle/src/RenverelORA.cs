/*
 * Gives the driver its status and option constants and a set of static calls into a native client
 * library. Each wrapper that takes strings copies them to unmanaged memory, pins any out handle so
 * the native side can write the new handle straight into the caller's variable, makes one cdecl
 * call, frees what it allocated and returns the native status unchanged. The connect, commit,
 * rollback and disconnect calls take only the connection handle. The catalog queries take the
 * connection handle and yield a new statement handle. ORACommand keeps a statement handle and
 * passes it back on every later call, checking each returned status before going on.
 */
using System;
using System.Runtime.InteropServices;

namespace Elrevia.Data.Oracle
{
  /// <summary>
  /// The constants the driver uses, and static wrappers over the other version's client library
  /// (bdporacli91.dll); the entry points of bdpora15.dll that the driver calls are in
  /// RenverelORA.Bdpora15Imports.cs. Each call returns the native status, which the
  /// callers compare with RENVEREL_SUCCESS (0) or RENVEREL_ERROR (-1). String arguments are copied into
  /// unmanaged UTF-16 buffers that exist only for the length of one native call.
  /// </summary>
  unsafe public sealed partial class RenverelORA
  {
    /// <summary>
    /// Every native status is compared with this value. ORACommand's constructor throws when
    /// getting the statement handle returns anything else, and Execute binds result columns only
    /// after the execute call returned it.
    /// </summary>
    public const int RENVEREL_SUCCESS = 0;
    /// <summary>
    /// ORACommand.SetParameter returns this itself for an unknown parameter direction, and
    /// GetStoredProcedureSQL returns the same -1 as a literal when a second return-value parameter
    /// appears.
    /// </summary>
    public const int RENVEREL_ERROR = -1;
    /// <summary>
    /// Option number for the cursor type. The ORACommand constructor sets it to BDPVALUE_LOCAL (0),
    /// and SetParameter sets it to the literal 1 once a Blob parameter has been assigned.
    /// </summary>
    public const int BDPOPT_CURSORTYPE = 0;
    public const int BDPVALUE_LOCAL = 0;
    /// <summary>
    /// PrepareProc sets this option to 1 right after a stored procedure call prepares successfully.
    /// </summary>
    public const int BDPOPT_ARRAYLENGTH = 19;
    /// <summary>
    /// Both free options are short because _SQLFreeStatement takes a short option. ORACommand.Close
    /// passes UNBIND (0) and leaves its handle set. Release passes DROP (1) and then nulls the
    /// handle, so a second Release makes no native call.
    /// </summary>
    public const short BDPOPT_UNBIND = 0;
    public const short BDPOPT_DROP = 1;

    /// <summary>
    /// With the constructor private, the class is used only through its static members.
    /// </summary>
    private RenverelORA() {}

    /// <summary>
    /// The fixed statements take the addresses of both out variables, so the native call writes the
    /// new environment and connection handles straight into the caller's storage. The status comes
    /// back unchanged, and the out values are whatever the native side left there.
    /// </summary>
    static public int SQLAllocConnect(out void* phenv, out void* phdb)
    {
      fixed (void** phenv_= &phenv)
      {
	fixed (void** phdb_ = &phdb)
	  return _SQLAllocConnect(phenv_, phdb_);
      }
    }

    static public int SQLConnect(void* hdbc, string szDSN, string szUID, string szAuthStr)
    {
      // StringToHGlobalUni returns IntPtr.Zero for a null string, so a null argument reaches the
      // native side as a null pointer. FreeHGlobal on IntPtr.Zero does nothing, so the frees below
      // hold for null arguments too.
      IntPtr ptr_szDSN = Marshal.StringToHGlobalUni(szDSN);
      IntPtr ptr_szUID = Marshal.StringToHGlobalUni(szUID);
      IntPtr ptr_szAuthStr = Marshal.StringToHGlobalUni(szAuthStr);
      int result;
      result = _SQLConnect(hdbc, ptr_szDSN.ToPointer(), ptr_szUID.ToPointer(), ptr_szAuthStr.ToPointer());
      // The buffers are freed only after the native call has returned, because the native side
      // reads the strings through these pointers while it runs.
      Marshal.FreeHGlobal(ptr_szDSN);
      Marshal.FreeHGlobal(ptr_szUID);
      Marshal.FreeHGlobal(ptr_szAuthStr);
      return result;
    }

    static public int SQLDisconnect(void* hdbc)
    {
      return _SQLDisconnect(hdbc);
    }

    /// <summary>
    /// The cb* lengths pass through untouched and are not worked out from the strings here, so each
    /// caller must keep every length consistent with its string.
    /// </summary>
    static public int SQLGetCatalogs(void *hdbc, out void* phstmt, string szTableQualifier, short cbTableQualifier, string szTableOwner, short cbTableOwner, string szTableName, short cbTableName)
    {
      IntPtr ptr_szTableQualifier = Marshal.StringToHGlobalUni(szTableQualifier);
      IntPtr ptr_szTableOwner = Marshal.StringToHGlobalUni(szTableOwner);
      IntPtr ptr_szTableName = Marshal.StringToHGlobalUni(szTableName);
      int result = 0;
      void* ptr_szTableQualifier_;
      void** ptr_phstmt_;
      void* ptr_szTableOwner_;
      void* ptr_szTableName_;

      fixed (void** ptr_phstmt = &phstmt)
      {
	ptr_szTableQualifier_ = ptr_szTableQualifier.ToPointer();
	ptr_phstmt_ = ptr_phstmt;
	ptr_szTableOwner_ = ptr_szTableOwner.ToPointer();
	ptr_szTableName_ = ptr_szTableName.ToPointer();
	      
	// On success the native side has stored a new statement handle through ptr_phstmt_. That
	// pointer is the caller's phstmt variable, pinned above.
	result = _SQLGetCatalogs(hdbc, ptr_phstmt_, ptr_szTableQualifier_, cbTableQualifier, ptr_szTableOwner_, cbTableOwner, ptr_szTableName_, cbTableName);
	// Freeing inside the fixed block, or after it as SQLGetProcedureCols does, gives the same
	// result. The pin covers only the handle variable, not these unmanaged buffers.
	Marshal.FreeHGlobal(ptr_szTableQualifier);
	Marshal.FreeHGlobal(ptr_szTableOwner);
	Marshal.FreeHGlobal(ptr_szTableName);
      }
      return result;
    }

    /// <summary>
    /// Unlike the catalog calls there are no strings to copy; only the handle variable is pinned
    /// for the native side to fill.
    /// </summary>
    static public int SQLGetTypeInfo(void *hdbc, out void* hstmt, int pDataType)
    {
      fixed (void **ptr_hstmt = &hstmt)
	  return _SQLGetTypeInfo(hdbc, ptr_hstmt, pDataType);
    }

    static public int SQLGetTables(void *hdbc, out void* hstmt, string szTableQualifier, short cbTableQualifier, string szTableOwner, short cbTableOwner, string szTableName, short cbTableName, string szTableType, short cbTableType)
    {
      IntPtr ptr_szTableQualifier = Marshal.StringToHGlobalUni(szTableQualifier);
      IntPtr ptr_szTableOwner = Marshal.StringToHGlobalUni(szTableOwner);
      IntPtr ptr_szTableName = Marshal.StringToHGlobalUni(szTableName);
      IntPtr ptr_szTableType = Marshal.StringToHGlobalUni(szTableType);
      int result = 0;
      void* ptr_szTableQualifier_;
      void** ptr_hstmt_;
      void* ptr_szTableOwner_;
      void* ptr_szTableName_;
      void* ptr_szTableType_;
      fixed (void** ptr_hstmt = &hstmt)
      {
	ptr_szTableQualifier_ = ptr_szTableQualifier.ToPointer();
	ptr_hstmt_ = ptr_hstmt;
	ptr_szTableOwner_ = ptr_szTableOwner.ToPointer();
	ptr_szTableName_ = ptr_szTableName.ToPointer();
	ptr_szTableType_ = ptr_szTableType.ToPointer();
	// The connection handle and the slot for the new statement handle come first, then each of the
	// four name filters followed by its caller-supplied length.
	result = _SQLGetTables(hdbc, ptr_hstmt_, ptr_szTableQualifier_, cbTableQualifier, 
	  ptr_szTableOwner_, cbTableOwner, ptr_szTableName_, cbTableName, ptr_szTableType_, cbTableType);
	Marshal.FreeHGlobal(ptr_szTableQualifier);
	Marshal.FreeHGlobal(ptr_szTableOwner);
	Marshal.FreeHGlobal(ptr_szTableName);
	Marshal.FreeHGlobal(ptr_szTableType);
      }
      return result;
    }

    static public int SQLGetColumns(void *hdbc, out void* hstmt, string szTableQualifier, short cbTableQualifier, string szTableOwner, 
      short cbTableOwner, string szTableName, short cbTableName, string szColumnName, short cbColumnName)
    {
      IntPtr ptr_szTableQualifier = Marshal.StringToHGlobalUni(szTableQualifier);
      IntPtr ptr_szTableOwner = Marshal.StringToHGlobalUni(szTableOwner);
      IntPtr ptr_szTableName = Marshal.StringToHGlobalUni(szTableName);
      IntPtr ptr_szColumnName = Marshal.StringToHGlobalUni(szColumnName);
      int result = 0;
      void* ptr_szTableQualifier_;
      void** ptr_hstmt_;
      void* ptr_szTableOwner_;
      void* ptr_szTableName_;
      void* ptr_szColumnName_;

      fixed (void** ptr_hstmt = &hstmt)
      {
	ptr_szTableQualifier_ = ptr_szTableQualifier.ToPointer();
	ptr_hstmt_ = ptr_hstmt;
	ptr_szTableOwner_ = ptr_szTableOwner.ToPointer();
	ptr_szTableName_ = ptr_szTableName.ToPointer();
	ptr_szColumnName_ = ptr_szColumnName.ToPointer();

	result = _SQLGetColumns(hdbc, ptr_hstmt_, ptr_szTableQualifier_, cbTableQualifier, 
	  ptr_szTableOwner_, cbTableOwner, ptr_szTableName_, cbTableName, ptr_szColumnName_, cbColumnName);
	Marshal.FreeHGlobal(ptr_szTableQualifier);
	Marshal.FreeHGlobal(ptr_szTableOwner);
	Marshal.FreeHGlobal(ptr_szTableName);
	Marshal.FreeHGlobal(ptr_szColumnName);
      }
      return result;
    }

    static public int SQLGetProcedures (void *hdbc, out void* hstmt, string szTableQualifier, short cbTableQualifier, string szTableOwner, short cbTableOwner, string szTableName, short cbTableName)
    {
      IntPtr ptr_szTableQualifier = Marshal.StringToHGlobalUni(szTableQualifier);
      IntPtr ptr_szTableOwner = Marshal.StringToHGlobalUni(szTableOwner);
      IntPtr ptr_szTableName = Marshal.StringToHGlobalUni(szTableName);
      int result = 0;
      void* ptr_szTableQualifier_;
      void** ptr_hstmt_;
      void* ptr_szTableOwner_;
      void* ptr_szTableName_;

      fixed (void** ptr_hstmt = &hstmt)
      {
	ptr_szTableQualifier_ = ptr_szTableQualifier.ToPointer();
	ptr_hstmt_ = ptr_hstmt;
	ptr_szTableOwner_ = ptr_szTableOwner.ToPointer();
	ptr_szTableName_ = ptr_szTableName.ToPointer();
	result = _SQLGetProcedures(hdbc, ptr_hstmt_, ptr_szTableQualifier_, cbTableQualifier,
	  ptr_szTableOwner_, cbTableOwner, ptr_szTableName_, cbTableName);
	Marshal.FreeHGlobal(ptr_szTableQualifier);
	Marshal.FreeHGlobal(ptr_szTableOwner);
	Marshal.FreeHGlobal(ptr_szTableName);
      }
      return result;
    }

    static public int SQLGetProcedureCols(void *hdbc, out void* hstmt, string szTableQualifier, 
      short cbTableQualifier, string szTableOwner, short cbTableOwner, string szTableName,
      short cbTableName, string szColumnName, short cbColumnName)
    {
      IntPtr ptr_szTableQualifier = Marshal.StringToHGlobalUni(szTableQualifier);
      IntPtr ptr_szTableOwner = Marshal.StringToHGlobalUni(szTableOwner);
      IntPtr ptr_szTableName = Marshal.StringToHGlobalUni(szTableName);
      IntPtr ptr_szColumnName = Marshal.StringToHGlobalUni(szColumnName);
      int result = 0;
      void* ptr_szTableQualifier_;
      void** ptr_hstmt_;
      void* ptr_szTableOwner_;
      void* ptr_szTableName_;
      void* ptr_szColumnName_;

      fixed (void** ptr_hstmt = &hstmt)
      {
	ptr_szTableQualifier_ = ptr_szTableQualifier.ToPointer();
	ptr_hstmt_ = ptr_hstmt;
	ptr_szTableOwner_ = ptr_szTableOwner.ToPointer();
	ptr_szTableName_ = ptr_szTableName.ToPointer();
	ptr_szColumnName_ = ptr_szColumnName.ToPointer();
	result = _SQLGetProcedureCols(hdbc, ptr_hstmt_, ptr_szTableQualifier_, cbTableQualifier,
	  ptr_szTableOwner_, cbTableOwner, ptr_szTableName_, cbTableName, ptr_szColumnName_, cbColumnName);
      }
      Marshal.FreeHGlobal(ptr_szTableQualifier);
      Marshal.FreeHGlobal(ptr_szTableOwner);
      Marshal.FreeHGlobal(ptr_szTableName);
      Marshal.FreeHGlobal(ptr_szColumnName);

      return result;
    }

    static public int SQLPrimaryKeys(void *hdbc, out void* hstmt, 
      string szTableQualifier, short cbTableQualifier, string szTableOwner,
      short cbTableOwner, string szTableName, short cbTableName)
    {
      IntPtr ptr_szTableQualifier = Marshal.StringToHGlobalUni(szTableQualifier);
      IntPtr ptr_szTableOwner = Marshal.StringToHGlobalUni(szTableOwner);
      IntPtr ptr_szTableName = Marshal.StringToHGlobalUni(szTableName);
      int result = 0;
      void* ptr_szTableQualifier_;
      void** ptr_hstmt_;
      void* ptr_szTableOwner_;
      void* ptr_szTableName_;

      fixed (void** ptr_hstmt = &hstmt)
      {
	ptr_szTableQualifier_ = ptr_szTableQualifier.ToPointer();
	ptr_hstmt_ = ptr_hstmt;
	ptr_szTableOwner_ = ptr_szTableOwner.ToPointer();
	ptr_szTableName_ = ptr_szTableName.ToPointer();
	result = _SQLPrimaryKeys(hdbc, ptr_hstmt_, ptr_szTableQualifier_, cbTableQualifier,
	  ptr_szTableOwner_, cbTableOwner, ptr_szTableName_, cbTableName);
      }
      
      Marshal.FreeHGlobal(ptr_szTableQualifier);
      Marshal.FreeHGlobal(ptr_szTableOwner);
      Marshal.FreeHGlobal(ptr_szTableName);
      return result;
    }

    //
    // Uses out parameter
    //
    static public int SQLForeignKeys(void *hdbc, out void* hstmt, 
      string pk_szTableQualifier, short pk_cbTableQualifier, 
      string pk_szTableOwner, short pk_cbTableOwner,
      string pk_szTableName, short pk_cbTableName,
      string fk_szTableQualifier, short fk_cbTableQualifier, 
      string fk_szTableOwner, short fk_cbTableOwner,
      string fk_szTableName, short fk_cbTableName)
    {
      IntPtr ptr_pk_szTableQualifier = Marshal.StringToHGlobalUni(pk_szTableQualifier);
      IntPtr ptr_pk_szTableOwner = Marshal.StringToHGlobalUni(pk_szTableOwner);
      IntPtr ptr_pk_szTableName = Marshal.StringToHGlobalUni(pk_szTableName);
      IntPtr ptr_fk_szTableQualifier = Marshal.StringToHGlobalUni(fk_szTableQualifier);
      IntPtr ptr_fk_szTableOwner = Marshal.StringToHGlobalUni(fk_szTableOwner);
      IntPtr ptr_fk_szTableName = Marshal.StringToHGlobalUni(fk_szTableName);
      int result = 0;
      
      void* ptr_pk_szTableQualifier_;
      void** ptr_hstmt_;
      void* ptr_pk_szTableOwner_;
      void* ptr_pk_szTableName_;
      void* ptr_fk_szTableQualifier_;
      void* ptr_fk_szTableOwner_;
      void* ptr_fk_szTableName_;

      fixed (void** ptr_hstmt = &hstmt)
      {
	ptr_pk_szTableQualifier_ = ptr_pk_szTableQualifier.ToPointer();
	ptr_hstmt_ = ptr_hstmt;
	ptr_pk_szTableOwner_ = ptr_pk_szTableOwner.ToPointer();
	ptr_pk_szTableName_ = ptr_pk_szTableName.ToPointer();
	ptr_fk_szTableQualifier_ = ptr_fk_szTableQualifier.ToPointer();
	ptr_fk_szTableOwner_ = ptr_fk_szTableOwner.ToPointer(); 
	ptr_fk_szTableName_ = ptr_fk_szTableName.ToPointer();
	result = _SQLForeignKeys(hdbc, ptr_hstmt_, ptr_pk_szTableQualifier_, pk_cbTableQualifier,
	  ptr_pk_szTableOwner_, pk_cbTableOwner, ptr_pk_szTableName_, pk_cbTableName, 
	  ptr_fk_szTableQualifier_, fk_cbTableQualifier, ptr_fk_szTableOwner_, fk_cbTableOwner,
	  ptr_fk_szTableName_, fk_cbTableName);
	Marshal.FreeHGlobal(ptr_pk_szTableQualifier);
	Marshal.FreeHGlobal(ptr_pk_szTableOwner);
	Marshal.FreeHGlobal(ptr_pk_szTableName);
	Marshal.FreeHGlobal(ptr_fk_szTableQualifier);
	Marshal.FreeHGlobal(ptr_fk_szTableOwner);
	Marshal.FreeHGlobal(ptr_fk_szTableName);
      }
      return result;
    }

    /// <summary>
    /// Overload for callers that name only the primary-key table.
    /// </summary>
    static public int SQLForeignKeys(void *hdbc, out void* hstmt, 
      string pk_szTableQualifier, short pk_cbTableQualifier, 
      string pk_szTableOwner, short pk_cbTableOwner,
      string pk_szTableName, short pk_cbTableName)
    {
      IntPtr ptr_pk_szTableQualifier = Marshal.StringToHGlobalUni(pk_szTableQualifier);
      IntPtr ptr_pk_szTableOwner = Marshal.StringToHGlobalUni(pk_szTableOwner);
      IntPtr ptr_pk_szTableName = Marshal.StringToHGlobalUni(pk_szTableName);
      int result = 0;
      
      void* ptr_pk_szTableQualifier_;
      void** ptr_hstmt_;
      void* ptr_pk_szTableOwner_;
      void* ptr_pk_szTableName_;

      fixed (void** ptr_hstmt = &hstmt)
      {
	ptr_pk_szTableQualifier_ = ptr_pk_szTableQualifier.ToPointer();
	ptr_hstmt_ = ptr_hstmt;
	ptr_pk_szTableOwner_ = ptr_pk_szTableOwner.ToPointer();
	ptr_pk_szTableName_ = ptr_pk_szTableName.ToPointer();
	// The three foreign-key name pointers go to the native side as null with lengths of 0, so both
	// overloads use the same entry point.
	result = _SQLForeignKeys(hdbc, ptr_hstmt_, ptr_pk_szTableQualifier_, pk_cbTableQualifier,
	  ptr_pk_szTableOwner_, pk_cbTableOwner, ptr_pk_szTableName_, pk_cbTableName, null, 
	  0, null, 0, null, 0);
	Marshal.FreeHGlobal(ptr_pk_szTableQualifier);
	Marshal.FreeHGlobal(ptr_pk_szTableOwner);
	Marshal.FreeHGlobal(ptr_pk_szTableName);
      }
      return result;
    }

    /// <summary>
    /// Takes the connection handle, the same one ORACommand reaches through
    /// ORAConnection.GetHandle, not a statement handle.
    /// </summary>
    static public int SQLRollback(void *hdbc)
    {
      return _SQLRollback(hdbc);
    }

    static public int SQLCommit(void *hdbc)
    {
      return _SQLCommit(hdbc);
    }

    /* ***************** */
    /* DllImports       */
    /* ************** */
    [DllImport("bdporacli91.dll", ExactSpelling = true, CharSet = CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
    private static extern unsafe int _SQLAllocConnect(void **phenv, void **phdb);

    /// <summary>
    /// Every string argument crosses as a void* to a UTF-16 buffer the wrapper built, so
    /// CharSet.Unicode has no effect on how it is passed. ExactSpelling keeps the entry point name
    /// exactly as written, and Cdecl must match how the library exports its functions, or the stack
    /// is left unbalanced.
    /// </summary>
    [DllImport("bdporacli91.dll", ExactSpelling = true, CharSet = CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
    private static extern unsafe int _SQLConnect(void *hdbc, void *szDSN, void *szUID, void *szAuthStr);

    [DllImport("bdporacli91.dll", ExactSpelling = true, CharSet = CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
    private static extern unsafe int _SQLDisconnect(void *hdbc);

    [DllImport("bdporacli91.dll", ExactSpelling=true, CharSet = CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
    private static extern unsafe int _SQLGetStatement(void *hdbc, void **hstmt);

    [DllImport("bdporacli91.dll", ExactSpelling=true, CharSet=CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
    private static extern unsafe int _SQLSetStatementOption (void *hstmt, int uOption, int uValue);

    [DllImport("bdporacli91.dll", ExactSpelling=true, CharSet=CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
    private static extern unsafe int _SQLPrepare (void *hstmt, void *szSQL);

    /// <summary>
    /// ORACommand.SetParameter passes null for szParamName and 0 for lScale, and binds by position
    /// through uParamNumber, counted from 1. pInd points at two bytes from AllocHGlobal that stay
    /// allocated until the next first-parameter call. pData is null when no buffer was assigned,
    /// for example for a null Input string, and then only the indicator value of -1 describes the
    /// parameter.
    /// </summary>
    [DllImport("bdporacli91.dll", ExactSpelling=true, CharSet=CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
    private static extern unsafe int _SQLSetParameter(void *hstmt, short uParamNumber, void* szParamName, short uType, short uSubType, int lPrecision, int lScale, int lMaxLenBytes, void *pData, short  *pInd, int uParamType);
    
    /// <summary>
    /// pResultCols receives the number of result columns. ORACommand.Execute pins its ref short for
    /// this. When the count is above zero it also fetches the column descriptors and binds them;
    /// otherwise it returns a cursor with no columns.
    /// </summary>
    [DllImport("bdporacli91.dll", ExactSpelling=true, CharSet = CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
    private static extern unsafe int _SQLExecute(void *hstmt, short  *pResultCols);

    /// <summary>
    /// uOption picks between unbinding (BDPOPT_UNBIND) and dropping the statement (BDPOPT_DROP).
    /// </summary>
    [DllImport("bdporacli91.dll", ExactSpelling=true, CharSet = CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
    private static extern unsafe int _SQLFreeStatement(void *hstmt, short uOption);

    /// <summary>
    /// Writes the affected-row count into the int that ORACommand.GetRowsAffected pins.
    /// </summary>
    [DllImport("bdporacli91.dll", ExactSpelling=true, CharSet=CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
    private static extern unsafe int _SQLRowsAffected (void *hstmt, int *pRowCount);

    [DllImport("bdporacli91.dll", ExactSpelling=true, CharSet=CharSet.Unicode, CallingConvention=CallingConvention.Cdecl )]
    private static extern unsafe int _SQLGetCatalogs(void *hdbc, void **phstmt, void *szTableQualifier, short cbTableQualifier, void *szTableOwner, short cbTableOwner, void *szTableName, short cbTableName);

    /// <summary>
    /// ORACommand.BindCols passes pointers into its single row buffer at each column's data and
    /// null-indicator offsets. Each _SQLGetRecord then fills that buffer, and GetRecord copies
    /// rowSize bytes of it into recordBlock. The buffer must therefore stay allocated for as long
    /// as the columns are bound.
    /// </summary>
    [DllImport("bdporacli91.dll", ExactSpelling=true, CharSet=CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
    private static extern unsafe int _SQLBindCol(void *hstmt, short uCol, short uType, void *pData, int uBufferLength, void *pInd);

    //Here we don't want to pass parameters so the marshalling is not needed
    [DllImport("bdporacli91.dll", ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
    private static extern unsafe int _SQLGetRecord(void *hstmt);    

    /// <summary>
    /// Declared public, so code outside the class can call it directly as well as through
    /// SQLGetTypeInfo, which pins the out handle for it.
    /// </summary>
    [DllImport("bdporacli91.dll", ExactSpelling=true, CharSet=CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
    public static extern unsafe int _SQLGetTypeInfo (void *hdbc, void **hstmt, int pDataType);

    [DllImport("bdporacli91.dll", ExactSpelling=true, CharSet=CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
    private static extern unsafe int _SQLGetTables (void *hdbc, void **hstmt, void *szTableQualifier,short cbTableQualifier, void *szTableOwner, short cbTableOwner,  void *szTableName, short cbTableName, void *szTableType, short cbTableType);

    [DllImport("bdporacli91.dll", ExactSpelling=true, CharSet=CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
    private static extern unsafe int _SQLGetColumns (void *hdbc, void **hstmt, void *szTableQualifier, short cbTableQualifier, void *szTableOwner, short cbTableOwner, void *szTableName, short cbTableName, void *szColumnName, short cbColumnName);

    [DllImport("bdporacli91.dll", ExactSpelling=true, CharSet=CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
    private static extern unsafe int _SQLGetProcedures (void *hdbc, void **hstmt, void *szTableQualifier, short cbTableQualifier, void *szTableOwner, short cbTableOwner, void *szTableName, short cbTableName);

    [DllImport("bdporacli91.dll", ExactSpelling=true, CharSet=CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
    private static extern unsafe int _SQLGetProcedureCols(void *hdbc, void **hstmt, void *szTableQualifier, short cbTableQualifier, void *szTableOwner, short cbTableOwner, void *szTableName, short cbTableName, void *szColumnName, short cbColumnName);

    [DllImport("bdporacli91.dll", ExactSpelling=true, CharSet=CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
    private static extern unsafe int _SQLPrimaryKeys(void *hdbc, void **hstmt, void *szTableQualifier, short cbTableQualifier, void *szTableOwner, short cbTableOwner, void *szTableName, short cbTableName);

    [DllImport("bdporacli91.dll", ExactSpelling=true, CharSet=CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
    private static extern unsafe int _SQLForeignKeys(void *hdbc, void **hstmt, void *pk_szTableQualifier, short pk_cbTableQualifier, void *pk_szTableOwner, short pk_cbTableOwner, void *pk_szTableName, short pk_cbTableName, void *fk_szTableQualifier, short fk_cbTableQualifier, void *fk_szTableOwner, short fk_cbTableOwner, void *fk_szTableName, short fk_cbTableName);

    [DllImport("bdporacli91.dll", ExactSpelling=true, CharSet=CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
    private static extern unsafe int _SQLRollback(void *hdbc);

    [DllImport("bdporacli91.dll", ExactSpelling=true, CharSet=CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
    private static extern unsafe int _SQLCommit(void *hdbc);

    /// <summary>
    /// Moves the same statement handle on to its next result set and writes that set's column
    /// count. ORACommand.GetNextCursor rebinds columns when the count is above zero and returns a
    /// null cursor otherwise.
    /// </summary>
    [DllImport("bdporacli91.dll", ExactSpelling=true, CharSet=CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
    private static extern unsafe int _SQLGetNextCursor (void *hstmt, short *pResultCols);
  }
}
