/*
 * Shared constants, lookup tables and helper routines for the SQL expression layer's work with the
 * dbExpress driver interfaces. The helpers map dataset field types to driver type codes, copy
 * parameter values into unmanaged buffers and bind them to a command, read blob sizes and quoted
 * object names, and locate the driver and connection configuration files. Parameter binding goes
 * from FldTypeMap and FldSubTypeMap through PutParamValueData (and MemToBCD for BCD values) to
 * ISQLCommand_setParameter. Each buffer is freed in a finally block after its bind call. The
 * static constructor creates SQLResourceMgr through Initialization and registers Finalization to
 * release it at exit.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Variants;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Contnrs;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBCommon;
using Elrevia.Vcl.DBXpress;
using Elrevia.Vcl.SqlTimSt;
using Elrevia.Vcl.SqlConst;
using Elrevia.Vcl.DBConsts;
using Elrevia.Vcl.Registry;
using Elrevia.Vcl.IniFiles;
using Elrevia.Vcl.Math;
using Elrevia.Vcl.DBConnAdmin;
using Elrevia.Vcl.FMTBcd;
using Elrevia.Vcl.StrUtils;

namespace Elrevia.Vcl.SqlExpr
{
	public partial class Unit
	{
		public const string SSelect = "select";

		public const string SSelectStar = " select * ";

		public const string SSelectStarFrom = " select * from ";

		public const string SSelectSpaces = " select ";

		public const string SWhere = " where ";
		public const string SAnd = " and ";
		public const string SOrderBy = " order by ";
		/// <summary>
		/// Single-character placeholder; ReplaceParams writes its own " ? " text with surrounding
		/// spaces rather than this constant.
		/// </summary>
		public const char SParam = '?';

		public const byte DefaultCursor = 0;

		public const sbyte HourGlassCursor = -11;

		public const sbyte DefaultMaxBlobSize = -1;

		public const byte DefaultRowsetSize = 20;

		public const ushort TErrorMessageSize = 2048;

		// driver field types
		private const ushort fldUNKNOWN = 0;
		/// <summary>
		/// These codes are compared against the values FldTypeMap yields, and the switch statements
		/// in the binding routines branch on them, so they must match the table contents exactly.
		/// </summary>
		private const ushort fldZSTRING = 1;
		private const ushort fldBLOB = 3;
		private const ushort fldFLOAT = 7;
		private const ushort fldBCD = 8;
		private const ushort fldBYTES = 9;
		private const ushort fldVARBYTES = 15;
		private const ushort fldADT = 20;
		private const ushort fldARRAY = 21;
		private const ushort fldREF = 22;
		private const ushort fldFMTBCD = 25;

		/// <summary>
		/// Created by Initialization when the class is first initialized, and freed and set to null
		/// by Finalization at exit.
		/// </summary>
		internal static TSQLResourceMgr SQLResourceMgr = null;

		/// <summary>
		/// Resolved once when the class is initialized; the array order is the lookup order, so
		/// inserting an entry shifts the position of every later message.
		/// </summary>
		internal static readonly string[] SQLErrorMsgs = new string[] {
			Delphi.System.Unit.GetResourceString(typeof(SqlConst.Unit), "Elrevia.Vcl.SqlConst:SNOERROR"),
			Delphi.System.Unit.GetResourceString(typeof(SqlConst.Unit), "Elrevia.Vcl.SqlConst:SWARNING"), 
			Delphi.System.Unit.GetResourceString(typeof(SqlConst.Unit), "Elrevia.Vcl.SqlConst:SNOMEMORY"),
			Delphi.System.Unit.GetResourceString(typeof(SqlConst.Unit), "Elrevia.Vcl.SqlConst:SINVALIDFLDTYPE"), 
			Delphi.System.Unit.GetResourceString(typeof(SqlConst.Unit), "Elrevia.Vcl.SqlConst:SINVALIDHNDL"),
			Delphi.System.Unit.GetResourceString(typeof(SqlConst.Unit), "Elrevia.Vcl.SqlConst:SNOTSUPPORTED"), 
			Delphi.System.Unit.GetResourceString(typeof(SqlConst.Unit), "Elrevia.Vcl.SqlConst:SINVALIDTIME"),
			Delphi.System.Unit.GetResourceString(typeof(SqlConst.Unit), "Elrevia.Vcl.SqlConst:SINVALIDXLATION"), 
			Delphi.System.Unit.GetResourceString(typeof(SqlConst.Unit), "Elrevia.Vcl.SqlConst:SOUTOFRANGE"),
			Delphi.System.Unit.GetResourceString(typeof(SqlConst.Unit), "Elrevia.Vcl.SqlConst:SINVALIDPARAM"), 
			Delphi.System.Unit.GetResourceString(typeof(SqlConst.Unit), "Elrevia.Vcl.SqlConst:SEOF"),
			Delphi.System.Unit.GetResourceString(typeof(SqlConst.Unit), "Elrevia.Vcl.SqlConst:SSQLPARAMNOTSET"), 
			Delphi.System.Unit.GetResourceString(typeof(SqlConst.Unit), "Elrevia.Vcl.SqlConst:SINVALIDUSRPASS"),
			Delphi.System.Unit.GetResourceString(typeof(SqlConst.Unit), "Elrevia.Vcl.SqlConst:SINVALIDPRECISION"), 
			Delphi.System.Unit.GetResourceString(typeof(SqlConst.Unit), "Elrevia.Vcl.SqlConst:SINVALIDLEN"),
			Delphi.System.Unit.GetResourceString(typeof(SqlConst.Unit), "Elrevia.Vcl.SqlConst:SINVALIDXISOLEVEL"), 
			Delphi.System.Unit.GetResourceString(typeof(SqlConst.Unit), "Elrevia.Vcl.SqlConst:SINVALIDTXNID"),
			Delphi.System.Unit.GetResourceString(typeof(SqlConst.Unit), "Elrevia.Vcl.SqlConst:SDUPLICATETXNID"), 
			Delphi.System.Unit.GetResourceString(typeof(SqlConst.Unit), "Elrevia.Vcl.SqlConst:SDRIVERRESTRICTED"),
			Delphi.System.Unit.GetResourceString(typeof(SqlConst.Unit), "Elrevia.Vcl.SqlConst:SLOCALTRANSACTIVE"), 
			Delphi.System.Unit.GetResourceString(typeof(SqlConst.Unit), "Elrevia.Vcl.SqlConst:SMULTIPLETRANSNOTENABLED"),
			Delphi.System.Unit.GetResourceString(typeof(SqlConst.Unit), "Elrevia.Vcl.SqlConst:SCONNECTIONFAILED"), 
			Delphi.System.Unit.GetResourceString(typeof(SqlConst.Unit), "Elrevia.Vcl.SqlConst:SDRIVERINITFAILED"),
			Delphi.System.Unit.GetResourceString(typeof(SqlConst.Unit), "Elrevia.Vcl.SqlConst:SOPTLOCKFAILED"), 
			Delphi.System.Unit.GetResourceString(typeof(SqlConst.Unit), "Elrevia.Vcl.SqlConst:SINVALIDREF"),
			Delphi.System.Unit.GetResourceString(typeof(SqlConst.Unit), "Elrevia.Vcl.SqlConst:SNOTABLE")
		};

		/// <summary>
		/// Forces the static constructors of every unit this one depends on to run first, in the
		/// listed order. It then registers Finalization as an exit procedure and calls
		/// Initialization, so SQLResourceMgr exists before any helper here runs.
		/// </summary>
		static Unit()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Delphi.System.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Windows.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(SysUtils.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Variants.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Classes.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Contnrs.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Db.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(DBCommon.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(DBXpress.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(SqlTimSt.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(SqlConst.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(DBConsts.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Registry.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(IniFiles.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Math.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(DBConnAdmin.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FMTBcd.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(StrUtils.Unit).TypeHandle);
			Delphi.System.Unit.AddExitProc(new _FinalizeHandler(Finalization));
			Initialization();
		}

		/// <summary>
		/// Indexed by the numeric value of a TFieldType cast to byte, and yields the driver field
		/// type code passed to setParameter. With 38 entries, any TFieldType value of 38 or more
		/// would fall outside the table.
		/// </summary>
		public static readonly byte[] FldTypeMap = new byte[38] {
			(byte)0, (byte)1, (byte)5, (byte)6, (byte)12,
			(byte)4, (byte)7, (byte)7, (byte)8, (byte)2,
			(byte)10, (byte)11, (byte)9, (byte)15, (byte)6,
			(byte)3, (byte)3, (byte)3, (byte)3, (byte)3,
			(byte)3, (byte)3, (byte)17, (byte)1, (byte)1,
			(byte)18, (byte)20, (byte)21, (byte)22, (byte)23,
			(byte)3, (byte)3, (byte)0, (byte)0, (byte)0,
			(byte)1, (byte)24, (byte)25
		};
		/// <summary>
		/// Uses the same index as FldTypeMap, but the binding routines read it only when the main
		/// code is fldZSTRING or fldBLOB; the value found is passed as the field subtype.
		/// </summary>
		public static readonly ushort[] FldSubTypeMap = new ushort[38] {
			(ushort)0, (ushort)0, (ushort)0, (ushort)0, (ushort)0,
			(ushort)0, (ushort)0, unchecked((ushort)21), (ushort)0, (ushort)0,
			(ushort)0, (ushort)0, (ushort)0, (ushort)0, unchecked((ushort)29),
			unchecked((ushort)23), unchecked((ushort)22), unchecked((ushort)26), unchecked((ushort)24), unchecked((ushort)25),
			unchecked((ushort)27), unchecked((ushort)28), (ushort)0, unchecked((ushort)31), unchecked((ushort)32),
			(ushort)0, (ushort)0, (ushort)0, (ushort)0, (ushort)0,
			unchecked((ushort)34), unchecked((ushort)33), (ushort)0, (ushort)0, (ushort)0,
			(ushort)0, (ushort)0, (ushort)0
		};
		/// <summary>
		/// Runs the other way, from a driver type code to a TFieldType. Position n matches code n,
		/// so the entries at fldZSTRING, fldBLOB, fldFLOAT, fldBCD, fldBYTES, fldVARBYTES, fldADT,
		/// fldARRAY, fldREF and fldFMTBCD are ftString, ftBlob, ftFloat, ftBCD, ftBytes,
		/// ftVarBytes, ftADT, ftArray, ftReference and ftFMTBcd.
		/// </summary>
		public static readonly TFieldType[] DataTypeMap = new TFieldType[26] {
			TFieldType.ftUnknown, TFieldType.ftString, 
			TFieldType.ftDate, TFieldType.ftBlob,
			TFieldType.ftBoolean, TFieldType.ftSmallint, 
			TFieldType.ftInteger, TFieldType.ftFloat, 
			TFieldType.ftBCD, TFieldType.ftBytes, 
			TFieldType.ftTime, TFieldType.ftDateTime,
			TFieldType.ftWord, TFieldType.ftInteger, 
			TFieldType.ftUnknown, TFieldType.ftVarBytes,
			TFieldType.ftUnknown, TFieldType.ftCursor, 
			TFieldType.ftLargeint, TFieldType.ftLargeint, 
			TFieldType.ftADT, TFieldType.ftArray, 
			TFieldType.ftReference, TFieldType.ftDataSet, 
			TFieldType.ftTimeStamp, TFieldType.ftFMTBcd
		};
		/// <summary>
		/// Maps a position to a blob-family TFieldType; positions with no more specific type fall
		/// back to ftBlob.
		/// </summary>
		public static readonly TFieldType[] BlobTypeMap = new TFieldType[15] {
			TFieldType.ftMemo, TFieldType.ftBlob, 
			TFieldType.ftFmtMemo, TFieldType.ftParadoxOle,
			TFieldType.ftGraphic, TFieldType.ftDBaseOle, 
			TFieldType.ftTypedBinary, TFieldType.ftBlob, 
			TFieldType.ftBlob, TFieldType.ftBlob,
			TFieldType.ftBlob, TFieldType.ftOraClob, 
			TFieldType.ftOraBlob, TFieldType.ftBlob, 
			TFieldType.ftBlob
		};

		/// <summary>
		/// Passes _name to the connection as the qualified-name option and reads the quoted form
		/// back into a 256-byte unmanaged buffer. The driver's returned length decides how many
		/// ANSI bytes become the result. A nonzero status from either call goes to SQLError as a
		/// connection error.
		/// </summary>
		internal static string GetQualObjName(TCustomSQLDataSet sqlDataSet, string _name, string defschema)
		{
			var MethodResult = default(string);
			var status = default(ushort);
			var qualifiedLength = default(short);
			MethodResult = "";
			status = DBXpress.Unit.ISQLConnection_SetOption(sqlDataSet.GetConnection().SQLConnection, TSQLConnectionOption.eConnQualifiedName, _name);
			if (status != 0)
				sqlDataSet.SQLError(status, TSQLExceptionType.exceptConnection);
			var qualifiedName = default(nint);
			const int maxname = 256;
			qualifiedName = Marshal.AllocHGlobal(maxname);
			try
			{
				// The buffer is zeroed so any bytes the driver leaves unwritten are zero, not
				// leftover memory.
				DBCommon.Unit.InitializeBuffer(qualifiedName, maxname, (byte)0);
				status = DBXpress.Unit.ISQLConnection_GetOption(sqlDataSet.GetConnection().SQLConnection, TSQLConnectionOption.eConnQuotedObjectName, qualifiedName, (short)maxname, out qualifiedLength);
				if (status != 0)
					sqlDataSet.SQLError(status, TSQLExceptionType.exceptConnection);
				// The string is cut at qualifiedLength, not at a terminator, so the result holds
				// exactly the bytes the driver reported.
				MethodResult = Marshal.PtrToStringAnsi(qualifiedName, (int)qualifiedLength);
			}
			finally
			{
				// Freed in finally so the 256 bytes are released even when GetOption fails or
				// SQLError raises.
				Marshal.FreeHGlobal(qualifiedName);
			}
			return MethodResult;
		}

		/// <summary>
		/// Folds the scope set into a bit mask: table 1, view 2, system table 4, synonym 8. For
		/// example, {tsTable, tsView} gives 1 | 2 = 3, and an empty set gives 0.
		/// </summary>
		internal static uint GetSchemaScopes(TTableScopes Scopes)
		{
			var MethodResult = default(uint);
			MethodResult = 0;
			if ((Scopes & TTableScopes.tsTable) != 0)
				MethodResult |= 1;
			if ((Scopes & TTableScopes.tsView) != 0)
				MethodResult |= 2;
			if ((Scopes & TTableScopes.tsSysTable) != 0)
				MethodResult |= 4;
			if ((Scopes & TTableScopes.tsSynonym) != 0)
				MethodResult |= 8;
			return MethodResult;
		}

		/// <summary>
		/// Reads the named value from the current user's dbExpress key. If the key is missing or
		/// the value is empty, it falls back to DefaultFile in the executable's folder. For
		/// example, with ParamStr(0) = C:\App\app.exe and DefaultFile dbxdrivers.ini, the result is
		/// C:\App\dbxdrivers.ini.
		/// </summary>
		internal static string GetRegistryFile(string Setting, string DefaultFile, bool DesignMode)
		{
			var MethodResult = default(string);
			var Reg = default(TRegistry);
			MethodResult = "";
			Reg = new TRegistry();
			try
			{
				Reg.RootKey = Windows.Unit.HKEY_CURRENT_USER;
				if (Reg.OpenKeyReadOnly("\\Software\\Elrevia\\BDS\\dbExpress"))
					MethodResult = Reg.ReadString(Setting);
			}
			finally
			{
				// The registry object is freed before the fallback is built, even when
				// OpenKeyReadOnly or ReadString raises.
				Reg.Free();
			}
			if (string.IsNullOrEmpty(MethodResult))
				MethodResult = string.Concat(SysUtils.Unit.ExtractFileDir(Delphi.System.Unit.ParamStr(0)), "\\", DefaultFile);
			return MethodResult;
		}

		/// <summary>
		/// Reads the "Driver Registry File" setting, falling back to dbxdrivers.ini beside the
		/// executable.
		/// </summary>
		public static string GetDriverRegistryFile([DefaultParameterValue(false)] bool DesignMode)
		{
			return GetRegistryFile("Driver Registry File", "dbxdrivers.ini", DesignMode);
		}

		/// <summary>
		/// Reads the "Connection Registry File" setting, falling back to dbxconnections.ini beside
		/// the executable; GetConnectionNames reads DriverName entries from this file.
		/// </summary>
		public static string GetConnectionRegistryFile([DefaultParameterValue(false)] bool DesignMode)
		{
			return GetRegistryFile("Connection Registry File", "dbxconnections.ini", DesignMode);
		}
		/// <summary>
		/// Asks the cursor for the size of blob column id in the current row. At Eof the result is
		/// 0 with no driver call, and a blob the driver flags as null is also reported as 0. The
		/// result is stored in CurrentBlobSize, except on the MaxBlobSize == 0 path, which returns
		/// 0 before that assignment.
		/// </summary>
		internal static uint GetBlobSize(TCustomSQLDataSet sqlDataSet, int id)
		{
			var MethodResult = default(uint);
			var nullblob = default(LongBool);
			var hr = default(ushort);
			MethodResult = 0;
			if (!sqlDataSet.Eof)
			{
				if (sqlDataSet.MaxBlobSize == 0)
					return MethodResult;
				// A nonzero status raises a cursor error through SQLError before nullblob is
				// checked.
				hr = DBXpress.Unit.ISQLCursor_getBlobSize(sqlDataSet.FCursor, (ushort)id, ref MethodResult, ref nullblob);
				if (hr != 0)
					sqlDataSet.SQLError(hr, TSQLExceptionType.exceptCursor);
				if (nullblob != LongBool.False)
					MethodResult = 0;
			}
			sqlDataSet.CurrentBlobSize = MethodResult;
			return MethodResult;
		}

		/// <summary>
		/// Replaces the quoted literals found by GetAPos with " ? " placeholders. The quote
		/// character is the first character of nextChar, or a single quote when nextChar is empty
		/// or starts with NUL or a space. The search walks a shrinking copy, newsql, while the
		/// replacements are made in SQLText.
		/// </summary>
		internal static string ReplaceParams(string SQLText, int offset, string nextChar)
		{
			var MethodResult = default(string);
			var startPos = default(int);
			var endPos = default(int);
			var inString = default(bool);
			var quoteChar = default(char);
			var paramText = default(string);
			var newsql = default(string);
			quoteChar = '\0';
			if (nextChar.Length > 0)
				quoteChar = nextChar[0];
			if (quoteChar == '\0' || quoteChar == ' ')
				quoteChar = '\'';
			inString = false;
			newsql = SQLText;
			startPos = GetAPos(newsql, inString, quoteChar, false);
			if (startPos > 0)
				do
				{
					// Delphi Copy is 1-based, so this keeps everything after startPos; the next
					// GetAPos search starts just past the opening quote.
					newsql = Delphi.System.Unit.Copy(newsql, startPos + 1, (newsql?.Length ?? 0) - startPos);
					endPos = GetAPos(newsql, inString, quoteChar, true);
					// No closing position means the literal runs to the end of the remaining text,
					// so all of it becomes paramText.
					if (endPos == 0)
						paramText = Delphi.System.Unit.Copy(newsql, 1, newsql?.Length ?? 0);
					else
						paramText = Delphi.System.Unit.Copy(newsql, 1, endPos - 1);
					SQLText = SysUtils.Unit.StringReplace(SQLText, paramText, " ? ", default(TReplaceFlags));
					// Searches from the same truncated newsql, so the loop ends when GetAPos
					// returns 0 for the remaining text.
					startPos = GetAPos(newsql, inString, quoteChar, false);
				} while (startPos > 0);
			MethodResult = SQLText;
			return MethodResult;
		}

		/// <summary>
		/// Loads the whole ini file into memory, reads one section as name=value lines, and returns
		/// the value for ident. Both the ini object and the string list are freed in nested finally
		/// blocks, so a failed read still releases them.
		/// </summary>
		internal static string GetIniToken(string section, string ident, string aFileName)
		{
			var MethodResult = default(string);
			var Values = default(TStrings);
			var inif = default(IniFiles.TMemIniFile);
			Values = new TStringList();
			try
			{
				inif = new IniFiles.TMemIniFile(aFileName);
				inif.ReadSectionValues(section, Values);
				try
				{
					MethodResult = Values.get_Values(ident);
				}
				finally
				{
					inif.Free();
				}
			}
			finally
			{
				Values.Free();
			}
			return MethodResult;
		}

		/// <summary>
		/// Delegates to the connection admin object; DesignMode is not passed on.
		/// </summary>
		public static void GetDriverNames(TStrings List, [DefaultParameterValue(true)] bool DesignMode)
		{
			var MyConnAdmin = default(IConnectionAdmin);
			MyConnAdmin = DBConnAdmin.Unit.GetConnectionAdmin();
			MyConnAdmin.GetDriverNames(List);
		}

		/// <summary>
		/// Fills List with every connection name. When Driver is non-empty, it then removes each
		/// entry whose DriverName in the connection registry file differs from Driver under
		/// WideCompareText's case-insensitive compare.
		/// </summary>
		public static void GetConnectionNames(TStrings List, [DefaultParameterValue("")] string Driver, [DefaultParameterValue(true)] bool DesignMode)
		{
			var i = default(int);
			IConnectionAdmin MyConnAdmin;
			MyConnAdmin = DBConnAdmin.Unit.GetConnectionAdmin();
			MyConnAdmin.GetConnectionNames(List, "");
			if (!string.IsNullOrEmpty(Driver))
			{
				List.BeginUpdate();
				try
				{
					// Walks from the last index down to 0 so that Delete only shifts entries that
					// have already been checked.
					i = List.Count - 1;
					if (i >= 0)
						do
						{
							// GetIniToken reloads the connection file for every entry, so the cost
							// grows with the number of connections.
							if (SysUtils.Unit.WideCompareText(GetIniToken(List.get_Strings(i), "DriverName", GetConnectionRegistryFile(DesignMode)), Driver) != 0)
								List.Delete(i);
							i--;
						} while (!(i < 0));
				}
				finally
				{
					// Paired with BeginUpdate in a finally block so List leaves update mode even
					// when reading the file raises.
					List.EndUpdate();
				}
			}
		}
		/// <summary>
		/// Writes Param's value into Buffer through GetData; a zero Buffer writes nothing. For
		/// string, memo and fixed-char parameters, NativeStr is first set from VarToStr(Value), so
		/// GetData writes the string form of the value.
		/// </summary>
		internal static void PutParamValueData(TParam Param, nint Buffer, [In] nint blobPtr)
		{
			if (Buffer != IntPtr.Zero)
			{
				switch (Param.DataType)
				{
					case TFieldType.ftString:
					case TFieldType.ftMemo:
					case TFieldType.ftFixedChar:
						Param.NativeStr = Variants.Unit.VarToStr(Param.Value);
						Param.GetData(Buffer);
						break;
					default:
						Param.GetData(Buffer);
						break;
				}
			}
		}

		/// <summary>
		/// Counts the parameters after Pos that share spDesc's iParamNum, stopping at the first
		/// entry with a different iParamNum or at the end of Params. iUnits1 counts direct members;
		/// iUnits2 also counts the members of nested ADT entries, which are handled by recursion
		/// and then skipped using their iUnits2. Units[i] records the distance of entry i from Pos.
		/// </summary>
		internal static void SetSPParamsInfo([In] TParams Params, [In] TList ProcParams, [In] int Pos, ref SPParamDesc spDesc, ref ushort[] Units)
		{
			SPParamDesc subSpDesc;
			int i;
			i = Pos + 1;
			spDesc.iUnits1 = 0;
			spDesc.iUnits2 = 0;
			while (i < Params.Count)
			{
				subSpDesc = ProcParams.get_Items(i) as SPParamDesc;
				if (subSpDesc.iParamNum != spDesc.iParamNum)
				{
					break;
				}
				else
				{
					spDesc.iUnits1++;
					spDesc.iUnits2++;
					Units[i] = (ushort)(i - Pos);
					if (subSpDesc.iDataType == TFieldType.ftADT)
					{
						SetSPParamsInfo(Params, ProcParams, i, ref subSpDesc, ref Units);
						spDesc.iUnits2 += subSpDesc.iUnits2;
						i = i + subSpDesc.iUnits2;
					}
					else
						i = i + 1;
				}
			}
		}

		/// <summary>
		/// Reads 34 bytes at Buffer into a TBcd, so the caller must supply at least 34 readable
		/// bytes. The freshly initialized value is replaced by the one built from the bytes.
		/// </summary>
		internal static TBcd MemToBCD(nint Buffer) //Use 34 byte buffer.
		{
			var MethodResult = default(TBcd);
			var bcdPrec8 = default(byte[]);
			MethodResult = new TBcd();
			MethodResult.__Initialize__();
			bcdPrec8 = new byte[34];
			Marshal.Copy(Buffer, bcdPrec8, 0, 34);
			MethodResult = TBcd.FromBytes(bcdPrec8);
			MethodResult.CheckInitialized();
			return MethodResult;
		}
		/// <summary>
		/// Binds stored-procedure parameters to the command, using ProcParams entries at the same
		/// index as DataParams. The descriptor supplies the driver type, argument kind and length;
		/// the TParam supplies the value, size and subtype. Members of ADT or array parameters are
		/// bound with their parent's number and their own ordinal, taken from the units array that
		/// SetSPParamsInfo fills.
		/// </summary>
		internal static void SetParamsFromCursor([In] TSQLConnection SQLConnection, [In] nint Cursor,
			[In] TParams DataParams, TList ProcParams)
		{
			var paramCount = default(int);
			var index = default(uint);
			var fldType = default(ushort);
			var fldSubType = default(ushort);
			var scale = default(int);
			var size = default(int);
			var buff = default(nint);
			var NullIndicator = default(int);
			var dsStream = default(nint);
			var units = default(ushort[]);
			var srcIndex = default(int);
			var byteIndex = default(int);
			var hr = default(ushort);
			var bcd = default(TBcd);
			bcd.__Initialize__();

			dsStream = IntPtr.Zero;
			var localMaxBlobSize = default(int);
			var spDesc = default(SPParamDesc);
			paramCount = DataParams.Count;
			units = new ushort[paramCount];
			for (srcIndex = 0; srcIndex <= (paramCount) - 1; srcIndex++)
			{
				buff = IntPtr.Zero;

				try
				{
					// An unset kind is turned into input, so the null and size checks below treat
					// the parameter as input.
					if (DataParams.get_Items(srcIndex).ParamType == TParamType.ptUnknown)
						DataParams.get_Items(srcIndex).ParamType = TParamType.ptInput;
					index = (uint)(srcIndex + 1);
					//  fldType is the result fieldtype
					fldType = FldTypeMap[(byte)DataParams.get_Items(srcIndex).DataType];
					fldSubType = 0;
					if (fldType == fldZSTRING || fldType == fldBLOB)
					{
						fldSubType = FldSubTypeMap[(byte)DataParams.get_Items(srcIndex).DataType];
					}
					else if (fldType == fldUNKNOWN)
					{
						Db.Unit.DatabaseErrorFmt(Delphi.System.Unit.GetResourceString(typeof(SqlConst.Unit), "Elrevia.Vcl.SqlConst:SNoParameterValue"), new object[] { DataParams.get_Items(srcIndex).Name }, null);
					}
					spDesc = ProcParams.get_Items(srcIndex) as SPParamDesc;
					localMaxBlobSize = (int)spDesc.iLen;
					fldType = FldTypeMap[(byte)spDesc.iDataType];
					// Output parameters have no value to measure, so their buffer size comes from
					// the descriptor's length.
					if (DataParams.get_Items(srcIndex).ParamType != TParamType.ptOutput)
						size = DataParams.get_Items(srcIndex).GetDataSize();
					else
						size = (int)spDesc.iLen;
					// A null input parameter gets NullIndicator 1 and no buffer, so buff stays
					// zero and nothing is freed for it.
					if (DataParams.get_Items(srcIndex).ParamType == TParamType.ptInput && DataParams.get_Items(srcIndex).IsNull)
					{
						NullIndicator = 1;
					}
					else
					{
						// allocate buffer
						if (size > 0)
						{
							NullIndicator = 0;
							buff = Marshal.AllocHGlobal(size);
							if (DataParams.get_Items(srcIndex).ParamType != TParamType.ptOutput)
							{
								PutParamValueData(DataParams.get_Items(srcIndex), buff, dsStream);
							}
							else
							{
								// Output buffers are zero-filled, so the driver starts from known
								// bytes.
								for (byteIndex = 0; byteIndex <= size - 1; byteIndex++)
									Marshal.WriteByte(buff, byteIndex, 0);
							}
							// get buffer size
							if (DataParams.get_Items(srcIndex).ParamType == TParamType.ptInput)
							{
								DataParams.get_Items(srcIndex).Size = 0;
							}
							// For output parameters, the max length sent is 0 unless the type is
							// float, which goes on to the switch to get 4 or 8.
							if (DataParams.get_Items(srcIndex).ParamType == TParamType.ptOutput && fldType != fldFLOAT)
							{
								localMaxBlobSize = 0;
							}
							else
							{
								switch (fldType)
								{
									case fldZSTRING:
									case fldBLOB:
									case fldBYTES:
									case fldVARBYTES:
										localMaxBlobSize = size;
										scale = 0;
										// For input-output parameters, Size grows to the buffer's
										// capacity: size - 2 for varbytes, size - 1 for strings,
										// otherwise size. For example, a 21-byte string buffer
										// sets Size to 20.
										if (DataParams.get_Items(srcIndex).ParamType == TParamType.ptInputOutput && size > DataParams.get_Items(srcIndex).Size)
										{
											if (fldType == fldVARBYTES)
												DataParams.get_Items(srcIndex).Size = size - 2;
											else if (fldType == fldZSTRING)
												DataParams.get_Items(srcIndex).Size = size - 1;
											else
												DataParams.get_Items(srcIndex).Size = size;
										}
										break;
									case fldFLOAT:
										// A precision of 4 binds a 4-byte float; any other
										// precision binds 8 bytes.
										if (DataParams.get_Items(srcIndex).Precision == 4)
											localMaxBlobSize = 4;
										else
											localMaxBlobSize = 8;
										break;
									case fldBCD:
									case fldFMTBCD:
										// BCD and FMTBCD are both bound as fldBCD. When Size is 0,
										// precision and scale are read from the value already in
										// the buffer; scale is the low six bits of
										// SignSpecialPlaces, so 130 & 63 = 2.
										fldType = fldBCD;
										if (DataParams.get_Items(srcIndex).Size == 0)
										{
											bcd = MemToBCD(buff);
											bcd.CheckInitialized();
											DataParams.get_Items(srcIndex).Size = (int)bcd.Precision;
											scale = bcd.SignSpecialPlaces & 63;
										}
										else
										{
											scale = DataParams.get_Items(srcIndex).NumericScale;
										}
										break;
									case fldADT:
									case fldARRAY:
										// Fills units for the members that follow this ADT or
										// array parameter and adds their counts to spDesc before
										// the bind.
										SetSPParamsInfo(DataParams, ProcParams, srcIndex, ref spDesc, ref units);
										localMaxBlobSize = size;
										break;
									case fldUNKNOWN:
										break;
								} //case
							}
						}
						else
						{
							// An empty ADT or array parameter (codes from fldADT up to, but not
							// including, fldREF) raises an error. Any other empty parameter is
							// bound as null.
							if (fldType >= fldADT && fldType < fldREF)
								Db.Unit.DatabaseError(Delphi.System.Unit.GetResourceString(typeof(SqlConst.Unit), "Elrevia.Vcl.SqlConst:SObjectTypenameRequired"), null);
							NullIndicator = 1;
						}
					}
					// index - units[srcIndex] turns a member's position into its parent's 1-based
					// number, and units[srcIndex] becomes the member ordinal. For example, a
					// member at srcIndex 4 with units 2 binds as parameter 3, ordinal 2; top-level
					// entries have units 0. The cast to TSTMTParamType relies on the two enums
					// having matching numeric values.
					hr = DBXpress.Unit.ISQLCommand_setParameter(Cursor, (ushort)(index - units[srcIndex]),
						units[srcIndex], (TSTMTParamType)(uint)spDesc.iArgType, fldType, fldSubType, DataParams.get_Items(srcIndex).Size,
						scale, (uint)localMaxBlobSize, buff, NullIndicator);
					if (hr != 0)
						SQLConnection.SQLError(hr, TSQLExceptionType.exceptConnection, IntPtr.Zero);
				}
				finally
				{
					if (buff != (nint)IntPtr.Zero)
						Marshal.FreeHGlobal(buff);
				}

			}
		}
		/// <summary>
		/// Binds query parameters in order as parameters 1..n, with no procedure descriptors and a
		/// member ordinal of 0. NullIndicator follows IsNull for every kind of parameter. A null
		/// parameter still gets a zero-length allocation, and no value is copied into it.
		/// </summary>
		internal static void SetSQLParamsFromDataSet([In] TSQLConnection SQLConnection, [In] nint Cursor, [In] TParams DataParams)
		{
			var paramCount = default(int);
			var index = default(uint);
			var fldType = default(ushort);
			var fldSubType = default(ushort);
			var prec = default(int);
			var scale = default(int);
			var size = default(uint);
			var buff = default(nint);
			var NullIndicator = default(int);
			var dsStream = default(nint);
			var srcIndex = default(int);
			var hr = default(ushort);
			var bcd = default(TBcd);
			bcd.__Initialize__();
			dsStream = IntPtr.Zero;
			paramCount = DataParams.Count;
			for (srcIndex = 0; srcIndex <= ((paramCount) - 1); srcIndex++)
			{
				buff = IntPtr.Zero;
				if (DataParams.get_Items(srcIndex).IsNull)
					NullIndicator = 1;
				else
					NullIndicator = 0;
				try
				{
					if (DataParams.get_Items(srcIndex).ParamType == TParamType.ptUnknown)
						DataParams.get_Items(srcIndex).ParamType = TParamType.ptInput;
					index = (uint)(srcIndex + 1);
					//  fldType is the result fieldtype
					fldType = FldTypeMap[(byte)DataParams.get_Items(srcIndex).DataType];
					// fldSubType, prec and scale are reset for each parameter, so values from an
					// earlier parameter cannot carry over.
					fldSubType = 0;
					prec = 0;
					scale = 0;
					if (fldType == fldZSTRING || fldType == fldBLOB)
					{
						fldSubType = FldSubTypeMap[(byte)DataParams.get_Items(srcIndex).DataType];
					}
					else if (fldType == fldUNKNOWN)
					{
						Db.Unit.DatabaseErrorFmt(Delphi.System.Unit.GetResourceString(typeof(SqlConst.Unit), "Elrevia.Vcl.SqlConst:SNoParameterValue"), new object[] { DataParams.get_Items(srcIndex).Name }, null);
					}
					size = (uint)DataParams.get_Items(srcIndex).GetDataSize();
					// allocate buffer
					if (NullIndicator == 1)
						buff = Marshal.AllocHGlobal(0);
					else
					{
						buff = Marshal.AllocHGlobal((int)size);
						PutParamValueData(DataParams.get_Items(srcIndex), buff, dsStream);
					}
					switch (fldType)
					{
						// The string precision is the data size minus 1, so a data size of 6 gives
						// precision 5; an empty value gives 0.
						case fldZSTRING:
							if (size > 0)
								prec = DataParams.get_Items(srcIndex).GetDataSize() - 1;
							else
								prec = 0;
							scale = 0;
							break;
						case fldBLOB:
							prec = (int)size;
							break;
						case fldBYTES:
							prec = DataParams.get_Items(srcIndex).GetDataSize();
							break;
						case fldVARBYTES:
							// The varbytes precision is the data size minus 2, so a data size of
							// 10 gives precision 8.
							prec = DataParams.get_Items(srcIndex).GetDataSize() - 2;
							break;
						case fldFLOAT:
							prec = 8;
							break;
						case fldBCD:
						case fldFMTBCD:
							// BCD and FMTBCD are both bound as fldBCD. Precision and scale are
							// read from the buffer only for non-null values, and a null BCD keeps
							// 0 and 0.
							fldType = fldBCD;
							if (NullIndicator == 0)
							{
								bcd = MemToBCD(buff);
								bcd.CheckInitialized();
								prec = bcd.Precision;
								scale = bcd.SignSpecialPlaces & 63;
							}
							break;
						case fldUNKNOWN:
							break;
					}//case
					// The TParamType value is cast straight to TSTMTParamType, which relies on the
					// two enums sharing numeric values. A nonzero result raises a connection
					// error, and the buffer is still freed by the finally block.
					hr = DBXpress.Unit.ISQLCommand_setParameter(Cursor, (ushort)index, 0,
						(TSTMTParamType)(uint)DataParams.get_Items(srcIndex).ParamType, fldType, fldSubType, prec, scale, size, buff,
						NullIndicator);
					if (hr != 0)
						SQLConnection.SQLError(hr, TSQLExceptionType.exceptConnection, IntPtr.Zero);
				}
				finally
				{
					if (buff != (nint)IntPtr.Zero)
						Marshal.FreeHGlobal(buff);
				}
			}
		}
		/// <summary>
		/// Frees every SPParamDesc in the list, then the list itself, and leaves the caller's
		/// variable null; a null list does nothing.
		/// </summary>
		public static void FreeProcParams(ref TList ProcParams)
		{
			var i = default(int);
			SPParamDesc spDesc;
			if (ProcParams != null)
			{
				for (i = 0; i <= (ProcParams.Count) - 1; i++)
				{
					spDesc = ProcParams.get_Items(i) as SPParamDesc;
					spDesc.Free();
				}
				// FreeAndNil takes an object by reference, so the list goes through a temporary
				// and the null result is copied back into ProcParams.
				object ProcParams_tempVariableCopy = ProcParams as object;
				SysUtils.Unit.FreeAndNil(ref ProcParams_tempVariableCopy);
				ProcParams = ProcParams_tempVariableCopy as TList;
			}
		}

		/// <summary>
		/// Appends one TParam per descriptor in list order, so DataParams and ProcParams share
		/// indexes as SetParamsFromCursor expects. Existing entries in Params are kept, and Size is
		/// copied only for parameters that are not input.
		/// </summary>
		public static void LoadParamListItems(TParams Params, TList ProcParams)
		{
			var i = default(int);
			TParam param;
			SPParamDesc spDesc;
			for (i = 0; i <= (ProcParams.Count) - 1; i++)
			{
				spDesc = ProcParams.get_Items(i) as SPParamDesc;
				param = Params.Add() as TParam;
				param.Name = spDesc.szName;
				param.ParamType = spDesc.iArgType;
				param.DataType = spDesc.iDataType;
				if (param.ParamType != TParamType.ptInput)
					param.Size = (int)spDesc.iLen;
			}
		}

		/// <summary>
		/// Rewrites the 34-byte BCD at Buffer in place, with Precision capped at 32; a zero Buffer
		/// does nothing. When the stored SignSpecialPlaces is 38 and the requested places are 0 or
		/// 38, the value is normalized to 32 digits and 6 places. The 128 bit of Scale is carried
		/// into the call, since 134 = 128 + 6. Otherwise the given Precision and Scale are used.
		/// </summary>
		internal static void NormalizeBcdData(nint Buffer, ushort Precision, ushort Scale)
		{
			var bcd = default(TBcd);
			var bcdBytes = default(byte[]);
			var places = default(ushort);
			bcd.__Initialize__();
			if (Buffer != IntPtr.Zero)
			{
				if (Precision > 32)
					Precision = 32;
				bcdBytes = new byte[34];
				Marshal.Copy(Buffer, bcdBytes, 0, 34);
				bcd = TBcd.FromBytes(bcdBytes);
				bcd.CheckInitialized();
				places = (ushort)(Scale & 63);
				if (bcd.SignSpecialPlaces == 38 && (places == 0 || places == 38))
				{
					if ((Scale & 128) != 0)
						bcd = bcd.Normalize((ushort)32, (ushort)134);
					else
						bcd = bcd.Normalize((ushort)32, (ushort)6);
					bcd.CheckInitialized();
				}
				else
				{
					bcd = bcd.Normalize(Precision, Scale);
					bcd.CheckInitialized();
				}
				bcdBytes = TBcd.ToBytes(bcd);
				Marshal.Copy(bcdBytes, 0, Buffer, 34);
			}
		}

		/// <summary>
		/// Opens SQLQuery on the connection and returns the first field of the first row as an
		/// integer. If no row is returned, or the value read is -1, the finally block raises the
		/// not-supported error.
		/// </summary>
		internal static int GetDefaultSchemaInt(string SQLQuery, TSQLConnection SQLConnection)
		{
			var MethodResult = default(int);
			var Query = default(TSQLDataSet);
			var tmp = default(int);
			tmp = -1;
			Query = new TSQLDataSet(null);
			try
			{
				Query.SQLConnection = SQLConnection;
				Query.CommandText = SQLQuery;
				Query.Active = true;
				if (!Query.Eof)
					tmp = Query.Fields.get_Fields(0).AsInteger;
			}
			finally
			{
				if (tmp == -1)
					Db.Unit.DatabaseError(Delphi.System.Unit.GetResourceString(typeof(SqlConst.Unit), "Elrevia.Vcl.SqlConst:SNOTSUPPORTED"), null);
				Query.Free();
			}
			MethodResult = tmp;
			return MethodResult;
		}

		/// <summary>
		/// Registered as an exit procedure by the static constructor; it frees SQLResourceMgr and
		/// sets the field to null through a temporary object reference.
		/// </summary>
		public static void Finalization()
		{
			try
			{
				object SQLResourceMgr_tempVariableCopy = SQLResourceMgr as object;
				SysUtils.Unit.FreeAndNil(ref SQLResourceMgr_tempVariableCopy);
				SQLResourceMgr = SQLResourceMgr_tempVariableCopy as TSQLResourceMgr;
			}
			finally
			{
			}
		}

		/// <summary>
		/// Called from the static constructor after the exit procedure is registered, so the
		/// manager exists before any caller can reach this class.
		/// </summary>
		public static void Initialization()
		{
			SQLResourceMgr = new TSQLResourceMgr();
		}

	}
}
