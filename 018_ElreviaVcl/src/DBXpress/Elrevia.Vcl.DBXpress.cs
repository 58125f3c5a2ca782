/*
 * Declares the managed view of a native SQL driver interface exported by DbxIntf.dll. It holds
 * numeric constants for status codes, trace categories, metadata object kinds and field types,
 * plus flat P/Invoke entry points grouped by handle kind: driver, connection, command, cursor and
 * metadata. Handles come back through ref or out IntPtr parameters and go back in as the first
 * Handle argument of the matching group, and each group has its own release entry. Every entry
 * returns a ushort status instead of throwing, so callers must check it. The static constructor
 * makes the System and Windows units initialise before this one.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Windows;

namespace Elrevia.Vcl.DBXpress
{
	/// <summary>
	/// Declares no instance members, so its constants and extern methods are always reached through
	/// the type name.
	/// </summary>
	public class Unit
	{
		public const byte MAXNAMELEN = 64;
		public const byte NAMEBUFLEN = 32;
		/// <summary>
		/// SQL_ERROR is the only signed constant; as an sbyte it holds -1, which none of the byte
		/// constants can represent.
		/// </summary>
		public const sbyte SQL_ERROR = -1;
		/// <summary>
		/// SQL_NULL_DATA shares the value 100 with DBXERR_NODATA and DBX_MAXSTATICERRORS, so a
		/// comparison against 100 cannot tell these three apart.
		/// </summary>
		public const byte SQL_NULL_DATA = 100;
		/// <summary>
		/// Status codes 0 through 25 run without gaps; the next codes declared here are 100 and
		/// 101.
		/// </summary>
		public const byte DBXERR_NONE = 0;
		public const byte DBXERR_WARNING = 1;
		public const byte DBXERR_NOMEMORY = 2;
		public const byte DBXERR_INVALIDFLDTYPE = 3;
		public const byte DBXERR_INVALIDHNDL = 4;
		public const byte DBXERR_NOTSUPPORTED = 5;
		public const byte DBXERR_INVALIDTIME = 6;
		public const byte DBXERR_INVALIDXLATION = 7;
		public const byte DBXERR_OUTOFRANGE = 8;
		public const byte DBXERR_INVALIDPARAM = 9;
		public const byte DBXERR_EOF = 10;
		public const byte DBXERR_SQLPARAMNOTSET = 11;
		public const byte DBXERR_INVALIDUSRPASS = 12;
		public const byte DBXERR_INVALIDPRECISION = 13;
		public const byte DBXERR_INVALIDLEN = 14;
		public const byte DBXERR_INVALIDTXNISOLEVEL = 15;
		public const byte DBXERR_INVALIDTXNID = 16;
		public const byte DBXERR_DUPLICATETXNID = 17;
		public const byte DBXERR_DRIVERRESTRICTED = 18;
		public const byte DBXERR_LOCALTRANSACTIVE = 19;
		public const byte DBXERR_MULTIPLETRANSNOTENABLED = 20;
		public const byte DBXERR_CONNECTIONFAILED = 21;
		public const byte DBXERR_DRIVERINITFAILED = 22;
		public const byte DBXERR_OPTLOCKFAILED = 23;
		public const byte DBXERR_INVALIDREF = 24;
		public const byte DBXERR_NOTABLE = 25;
		public const byte DBXERR_NODATA = 100;
		/// <summary>
		/// DBX_MAXSTATICERRORS equals DBXERR_NODATA, and DBXERR_SQLERROR is one above it. A test
		/// such as code &gt; DBX_MAXSTATICERRORS therefore selects only DBXERR_SQLERROR among the
		/// codes in this class.
		/// </summary>
		public const byte DBX_MAXSTATICERRORS = 100;
		public const byte DBXERR_SQLERROR = 101;
		/// <summary>
		/// The tr values are zero plus distinct powers of two, so the nonzero ones combine into a
		/// mask without overlap, e.g. trQPREPARE | trERROR = 1 | 4 = 5. trUNKNOWN, being 0, adds
		/// nothing to any mask.
		/// </summary>
		public const byte trUNKNOWN = 0;
		public const byte trQPREPARE = 1;
		public const byte trQEXECUTE = 2;
		public const byte trERROR = 4;
		public const byte trSTMT = 8;
		public const byte trCONNECT = 16;
		public const byte trTRANSACT = 32;
		public const byte trBLOB = 64;
		public const byte trMISC = 128;
		/// <summary>
		/// From 256 upward the values no longer fit in a byte, so trVENDOR, trDATAIN and trDATAOUT
		/// are ushort, and a mask holding them needs at least 16 bits.
		/// </summary>
		public const ushort trVENDOR = 256;
		public const ushort trDATAIN = 512;
		public const ushort trDATAOUT = 1024;
		/// <summary>
		/// Table kinds are single bits from 1 to 32. The groups below restart at 1, so a value only
		/// means something within its own group; for example, 1 is eSQLTable, eSQLProcedure,
		/// eSQLRowId and eSQLNonUnique at once.
		/// </summary>
		public const byte eSQLTable = 1;
		public const byte eSQLView = 2;
		public const byte eSQLSystemTable = 4;
		public const byte eSQLSynonym = 8;
		public const byte eSQLTempTable = 16;
		public const byte eSQLLocal = 32;
		/// <summary>
		/// Procedure kinds, single bits 1 to 8, combinable the same way as the table kinds.
		/// </summary>
		public const byte eSQLProcedure = 1;
		public const byte eSQLFunction = 2;
		public const byte eSQLPackage = 4;
		public const byte eSQLSysProcedure = 8;
		/// <summary>
		/// Column flags, single bits 1 to 8; e.g. eSQLAutoIncr | eSQLDefault = 4 | 8 = 12.
		/// </summary>
		public const byte eSQLRowId = 1;
		public const byte eSQLRowVersion = 2;
		public const byte eSQLAutoIncr = 4;
		public const byte eSQLDefault = 8;
		/// <summary>
		/// Index kinds, single bits 1 to 4.
		/// </summary>
		public const byte eSQLNonUnique = 1;
		public const byte eSQLUnique = 2;
		public const byte eSQLPrimaryKey = 4;
		/// <summary>
		/// The fld values 0 to 25 are contiguous, and MAXLOGFLDTYPES is 26, one past the last. A
		/// type t is therefore in range exactly when t &lt; MAXLOGFLDTYPES, and an array indexed by
		/// these types needs 26 slots.
		/// </summary>
		public const byte fldUNKNOWN = 0;
		public const byte fldZSTRING = 1;
		public const byte fldDATE = 2;
		public const byte fldBLOB = 3;
		public const byte fldBOOL = 4;
		public const byte fldINT16 = 5;
		public const byte fldINT32 = 6;
		public const byte fldFLOAT = 7;
		public const byte fldBCD = 8;
		public const byte fldBYTES = 9;
		public const byte fldTIME = 10;
		public const byte fldTIMESTAMP = 11;
		public const byte fldUINT16 = 12;
		public const byte fldUINT32 = 13;
		public const byte fldFLOATIEEE = 14;
		public const byte fldVARBYTES = 15;
		public const byte fldLOCKINFO = 16;
		public const byte fldCURSOR = 17;
		public const byte fldINT64 = 18;
		public const byte fldUINT64 = 19;
		public const byte fldADT = 20;
		public const byte fldARRAY = 21;
		public const byte fldREF = 22;
		public const byte fldTABLE = 23;
		public const byte fldDATETIME = 24;
		public const byte fldFMTBCD = 25;
		public const byte MAXLOGFLDTYPES = 26;
		/// <summary>
		/// Subtype values overlap the logical types (fldstMONEY = 21 = fldARRAY), so a subtype only
		/// means something next to its logical type. ISQLCursor_getColumnType and
		/// ISQLCommand_setParameter carry the two as separate arguments.
		/// </summary>
		public const byte fldstMONEY = 21;
		public const byte fldstMEMO = 22;
		public const byte fldstBINARY = 23;
		public const byte fldstFMTMEMO = 24;
		public const byte fldstOLEOBJ = 25;
		public const byte fldstGRAPHIC = 26;
		public const byte fldstDBSOLEOBJ = 27;
		public const byte fldstTYPEDBINARY = 28;
		public const byte fldstACCOLEOBJ = 30;
		public const byte fldstHMEMO = 33;
		public const byte fldstHBINARY = 34;
		public const byte fldstBFILE = 36;
		/// <summary>
		/// Subtypes are not declared in numeric order: fldstPASSWORD is 1, and 31, 32, 29, 35 and
		/// 37 follow 36. Read them by name, not by position.
		/// </summary>
		public const byte fldstPASSWORD = 1;
		public const byte fldstFIXED = 31;
		public const byte fldstUNICODE = 32;
		public const byte fldstAUTOINC = 29;
		public const byte fldstADTNestedTable = 35;
		public const byte fldstADTDATE = 37;

		/// <summary>
		/// With CharSet.Ansi, each string argument is sent as a null-terminated ANSI copy, and a
		/// null string is sent as a null pointer. pDriver is ref, so whatever the caller holds is
		/// passed in before the handle comes back; initialise it, typically to IntPtr.Zero.
		/// </summary>
		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort GetSQLDriver([HMODULE] int DriverLib, string DriverFunc, string VendorLib, string SResourceFile, ref IntPtr pDriver);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLDriver_getSQLConnection(IntPtr Handle, ref IntPtr pConn);

		/// <summary>
		/// PropValue is a plain int, so any option value set this way must fit in 32 bits.
		/// </summary>
		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLDriver_SetOption(IntPtr Handle, TSQLDriverOption eDOption, int PropValue);

		/// <summary>
		/// The caller supplies an unmanaged buffer in PropValue and its size in MaxLength. Length
		/// is ref here but out in the other GetOption entries, so here it must be assigned before
		/// the call.
		/// </summary>
		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLDriver_GetOption(IntPtr Handle, TSQLDriverOption eDOption, IntPtr PropValue, short MaxLength, ref short Length);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLDriver_release(IntPtr Handle);

		/// <summary>
		/// All three strings are marshaled as ANSI copies that exist only for the duration of the
		/// call.
		/// </summary>
		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLConnection_connect(IntPtr Handle, string ServerName, string UserName, string Password);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLConnection_disconnect(IntPtr Handle);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLConnection_release(IntPtr Handle);

		/// <summary>
		/// Here and in getSQLMetaData the handle is an out parameter, so unlike GetSQLDriver the
		/// caller need not initialise it.
		/// </summary>
		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLConnection_getSQLCommand(IntPtr Handle, out IntPtr pComm);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLConnection_getSQLMetaData(IntPtr Handle, out IntPtr pMetaData);

		/// <summary>
		/// Three overloads bind the same native export, and the C# type of the third argument picks
		/// its marshaling: an int by value, a TSQLCallbackEvent by that type's own rules, or a
		/// string as an ANSI pointer.
		/// </summary>
		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLConnection_SetOption(IntPtr Handle, TSQLConnectionOption eConnectOption, int lValue);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLConnection_SetOption(IntPtr Handle, TSQLConnectionOption eConnectOption, TSQLCallbackEvent lValue);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLConnection_SetOption(IntPtr Handle, TSQLConnectionOption eConnectOption, string lValue);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLConnection_GetOption(IntPtr Handle, TSQLConnectionOption eDOption, IntPtr PropValue, short MaxLength, out short Length);

		/// <summary>
		/// This overload lets the native side fill a managed uint in place, avoiding an unmanaged
		/// buffer for 32-bit options.
		/// </summary>
		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLConnection_GetOption(IntPtr Handle, TSQLConnectionOption eDOption, ref uint PropValue, short MaxLength, out short Length);

		/// <summary>
		/// TranID is a raw pointer, so the memory it refers to must remain allocated while the
		/// native call runs.
		/// </summary>
		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLConnection_beginTransaction(IntPtr Handle, IntPtr TranID);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLConnection_commit(IntPtr Handle, IntPtr TranID);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLConnection_rollback(IntPtr Handle, IntPtr TranID);

		/// <summary>
		/// No buffer size is passed, so the StringBuilder must already have enough capacity. Call
		/// ISQLConnection_getErrorMessageLen first and create the builder with at least that
		/// capacity; the command, cursor and metadata variants follow the same pairing.
		/// </summary>
		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLConnection_getErrorMessage(IntPtr Handle, StringBuilder Error);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLConnection_getErrorMessageLen(IntPtr Handle, out short ErrorLen);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLCommand_SetOption(IntPtr Handle, TSQLCommandOption eSqlCommandOption, int ulValue);

		/// <summary>
		/// The string overload sends the value as an ANSI pointer, whereas the int overload passes
		/// it by value.
		/// </summary>
		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLCommand_SetOption(IntPtr Handle, TSQLCommandOption eSqlCommandOption, string ulValue);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLCommand_GetOption(IntPtr Handle, TSQLCommandOption eSqlCommandOption, IntPtr PropValue, short MaxLength, out short Length);

		/// <summary>
		/// pBuffer is an IntPtr, so the value must already sit in unmanaged memory, with Length
		/// describing its size.
		/// </summary>
		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLCommand_setParameter(IntPtr Handle, ushort ulParameter, ushort ulChildPos, TSTMTParamType eParamType, ushort uLogType, ushort uSubType, int iPrecision, int iScale, uint Length, IntPtr pBuffer, int lInd);

		/// <summary>
		/// IsBlank here is a ref int, whereas the cursor getters use ref LongBool for their blank
		/// flag.
		/// </summary>
		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLCommand_getParameter(IntPtr Handle, ushort ParameterNumber, ushort ulChildPos, IntPtr Value, int Length, ref int IsBlank);

		/// <summary>
		/// ParamCount is a ushort, so at most 65535 parameters can be declared.
		/// </summary>
		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLCommand_prepare(IntPtr Handle, string SQL, ushort ParamCount);

		/// <summary>
		/// Cursor is ref, so assign it, typically IntPtr.Zero, before calling.
		/// </summary>
		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLCommand_execute(IntPtr Handle, ref IntPtr Cursor);

		/// <summary>
		/// Takes the SQL text directly, with no separate prepare call before it; Cursor is ref as
		/// in execute.
		/// </summary>
		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLCommand_executeImmediate(IntPtr Handle, string SQL, ref IntPtr Cursor);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLCommand_getNextCursor(IntPtr Handle, ref IntPtr Cursor);

		/// <summary>
		/// Rows is a ref uint, so the caller must assign it before the call.
		/// </summary>
		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLCommand_getRowsAffected(IntPtr Handle, ref uint Rows);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLCommand_close(IntPtr Handle);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLCommand_release(IntPtr Handle);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLCommand_getErrorMessage(IntPtr Handle, StringBuilder Error);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLCommand_getErrorMessageLen(IntPtr Handle, out short ErrorLen);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLCursor_SetOption(IntPtr Handle, TSQLCursorOption eOption, int PropValue);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLCursor_GetOption(IntPtr Handle, TSQLCursorOption eOption, IntPtr PropValue, short MaxLength, out short Length);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLCursor_getErrorMessage(IntPtr Handle, StringBuilder Error);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLCursor_getErrorMessageLen(IntPtr Handle, out short ErrorLen);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLCursor_getColumnCount(IntPtr Handle, ref ushort pColumns);

		/// <summary>
		/// Uses the same two-step pattern as the error messages: pLen comes from here, and the
		/// StringBuilder given to getColumnName needs at least that capacity because it carries no
		/// size.
		/// </summary>
		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLCursor_getColumnNameLength(IntPtr Handle, ushort ColumnNumber, ref ushort pLen);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLCursor_getColumnName(IntPtr Handle, ushort ColumnNumber, StringBuilder pColumnName);

		/// <summary>
		/// Logical type and subtype come back through two separate refs; compare puType with the
		/// fld constants only.
		/// </summary>
		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLCursor_getColumnType(IntPtr Handle, ushort ColumnNumber, ref ushort puType, ref ushort puSubType);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLCursor_getColumnLength(IntPtr Handle, ushort ColumnNumber, ref uint pLength);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLCursor_getColumnPrecision(IntPtr Handle, ushort ColumnNumber, ref short piPrecision);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLCursor_getColumnScale(IntPtr Handle, ushort ColumnNumber, ref short piScale);

		/// <summary>
		/// The LongBool flags are passed by reference, so each variable needs a value before the
		/// call.
		/// </summary>
		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLCursor_isNullable(IntPtr Handle, ushort ColumnNumber, ref LongBool Nullable);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLCursor_isAutoIncrement(IntPtr Handle, ushort ColumnNumber, ref LongBool AutoIncr);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLCursor_isReadOnly(IntPtr Handle, ushort ColumnNumber, ref LongBool ReadOnly);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLCursor_isSearchable(IntPtr Handle, ushort ColumnNumber, ref LongBool Searchable);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLCursor_isBlobSizeExact(IntPtr Handle, ushort ColumnNumber, ref LongBool IsExact);

		/// <summary>
		/// Returns only a status; the row's values are then read with the getters below.
		/// </summary>
		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLCursor_next(IntPtr Handle);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLCursor_release(IntPtr Handle);

		/// <summary>
		/// Value points to a buffer the caller allocates, and nothing in the signature bounds its
		/// size. It must be large enough for the column, for example sized from
		/// ISQLCursor_getColumnLength.
		/// </summary>
		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLCursor_getString(IntPtr Handle, ushort ColumnNumber, IntPtr Value, ref LongBool IsBlank);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLCursor_getShort(IntPtr Handle, ushort ColumnNumber, IntPtr Value, ref LongBool IsBlank);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLCursor_getLong(IntPtr Handle, ushort ColumnNumber, IntPtr Value, ref LongBool IsBlank);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLCursor_getDouble(IntPtr Handle, ushort ColumnNumber, IntPtr Value, ref LongBool IsBlank);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLCursor_getBcd(IntPtr Handle, ushort ColumnNumber, IntPtr Value, ref LongBool IsBlank);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLCursor_getTimeStamp(IntPtr Handle, ushort ColumnNumber, IntPtr Value, ref LongBool IsBlank);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLCursor_getTime(IntPtr Handle, ushort ColumnNumber, IntPtr Value, ref LongBool IsBlank);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLCursor_getDate(IntPtr Handle, ushort ColumnNumber, IntPtr Value, ref LongBool IsBlank);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLCursor_getBytes(IntPtr Handle, ushort ColumnNumber, IntPtr Value, ref LongBool IsBlank);

		/// <summary>
		/// getBlobSize reports Length first. Allocate a buffer of that length and pass the same
		/// Length to getBlob, which has no other way to learn the buffer size.
		/// </summary>
		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLCursor_getBlobSize(IntPtr Handle, ushort ColumnNumber, ref uint Length, ref LongBool IsBlank);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLCursor_getBlob(IntPtr Handle, ushort ColumnNumber, IntPtr Value, ref LongBool IsBlank, uint Length);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLMetaData_SetOption(IntPtr Handle, TSQLMetaDataOption eDOption, int PropValue);

		/// <summary>
		/// The string overload sends the value as an ANSI pointer, while the int overload above
		/// passes it by value.
		/// </summary>
		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLMetaData_SetOption(IntPtr Handle, TSQLMetaDataOption eDOption, string PropValue);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLMetaData_GetOption(IntPtr Handle, TSQLMetaDataOption eDOption, IntPtr PropValue, short MaxLength, out short Length);

		/// <summary>
		/// The ref char and ref LongBool overloads let the native side write straight into a
		/// managed variable instead of an unmanaged buffer.
		/// </summary>
		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLMetaData_GetOption(IntPtr Handle, TSQLMetaDataOption eDOption, ref char PropValue, short MaxLength, out short Length);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLMetaData_GetOption(IntPtr Handle, TSQLMetaDataOption eDOption, ref LongBool PropValue, short MaxLength, out short Length);

		/// <summary>
		/// The resulting cursor is returned through an out parameter, like the other metadata
		/// queries below.
		/// </summary>
		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLMetaData_getObjectList(IntPtr Handle, TSQLObjectType eObjType, out IntPtr Cursor);

		/// <summary>
		/// The IntPtr overloads of getTables, getProcedures, getColumns and getProcedureParams let
		/// a caller pass a raw pointer, such as IntPtr.Zero or a buffer marshaled by hand, where
		/// the string overload would copy a managed string.
		/// </summary>
		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLMetaData_getTables(IntPtr Handle, string TableName, uint TableType, out IntPtr Cursor);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLMetaData_getTables(IntPtr Handle, IntPtr TableName, uint TableType, out IntPtr Cursor);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLMetaData_getProcedures(IntPtr Handle, string ProcedureName, uint ProcType, out IntPtr Cursor);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLMetaData_getProcedures(IntPtr Handle, IntPtr ProcedureName, uint ProcType, out IntPtr Cursor);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLMetaData_getColumns(IntPtr Handle, string TableName, string ColumnName, uint ColType, out IntPtr Cursor);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLMetaData_getColumns(IntPtr Handle, string TableName, IntPtr ColumnName, uint ColType, out IntPtr Cursor);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLMetaData_getProcedureParams(IntPtr Handle, string ProcName, string ParamName, out IntPtr Cursor);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLMetaData_getProcedureParams(IntPtr Handle, string ProcName, IntPtr ParamName, out IntPtr Cursor);

		/// <summary>
		/// getIndices has only a string overload, so a pattern can be passed only as a managed
		/// string.
		/// </summary>
		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLMetaData_getIndices(IntPtr Handle, string TableName, uint IndexType, out IntPtr Cursor);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLMetaData_getErrorMessage(IntPtr Handle, StringBuilder Error);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLMetaData_getErrorMessageLen(IntPtr Handle, out short ErrorLen);

		[DllImport("DbxIntf.dll", CharSet = CharSet.Ansi)]
		public static extern ushort ISQLMetaData_release(IntPtr Handle);

		/// <summary>
		/// An explicit static constructor runs once, before the first use of any non-const static
		/// member. Const fields are compiled into their callers and never trigger it.
		/// </summary>
		static Unit()
		{
			// RunClassConstructor makes these two units initialise first; if a unit's type
			// initializer has already run, the call does nothing further.
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
			// em() has an empty body, so this call does no work here.
			em();
		}

		/// <summary>
		/// Has an empty body. Because it is a static method, an outside call to Unit.em() makes the
		/// runtime run Unit's static constructor, which reading one of the constants would not do.
		/// </summary>
		public static void em()
		{
		}
	}
}
