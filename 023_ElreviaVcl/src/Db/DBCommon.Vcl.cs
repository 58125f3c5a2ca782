/*
 * Shared helpers and tables for the dataset layer: field-type constants and name lists, global
 * dialog and screen hooks, byte helpers for graphic headers and raw buffers, field-list parsing
 * and mapping of variant type codes to field types. Every failure path ends in DatabaseError,
 * which always throws EDatabaseError. It puts the owning component's name in front of the message
 * when the component has one. DatabaseErrorFmt, GetFieldProperty, RegisterFields and
 * RaiseListIndexError therefore never return normally on an error. DBScreen and DBApplication
 * start null until InitializeScreens assigns them.
 */
namespace Elrevia.Vcl.Db;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.DBConsts;
using Elrevia.Vcl.FMTBcd;
using Elrevia.Vcl.RTLConsts;
using Elrevia.Vcl.SqlTimSt;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.TypInfo;
using Elrevia.Vcl.Variants;
public partial class Unit
{
	public const TFieldTypeBits ftNonTextTypes = TFieldTypeBits.ftBytes | TFieldTypeBits.ftVarBytes | TFieldTypeBits.ftBlob | TFieldTypeBits.ftMemo | TFieldTypeBits.ftGraphic | TFieldTypeBits.ftFmtMemo | TFieldTypeBits.ftParadoxOle | TFieldTypeBits.ftDBaseOle | TFieldTypeBits.ftTypedBinary | TFieldTypeBits.ftCursor | TFieldTypeBits.ftADT |  TFieldTypeBits.ftArray | TFieldTypeBits.ftReference | TFieldTypeBits.ftDataSet;
	public const TFieldTypes ftFixedSizeTypes = TFieldTypes.ftSmallint | TFieldTypes.ftInteger | TFieldTypes.ftWord | TFieldTypes.ftBoolean | TFieldTypes.ftFloat | TFieldTypes.ftCurrency | TFieldTypes.ftDate | TFieldTypes.ftTime | TFieldTypes.ftDateTime | TFieldTypes.ftAutoInc | TFieldTypes.ftLargeint | TFieldTypes.ftTimeStamp;
	/// <summary>
	/// dsWriteModes repeats these three states and adds the calc, filter, new-value and
	/// internal-calc states, so every edit mode is also a write mode.
	/// </summary>
	public const TDataSetStates dsEditModes = TDataSetStates.dsEdit | TDataSetStates.dsInsert | TDataSetStates.dsSetKey;
	public const TDataSetStatesWide dsWriteModes = TDataSetStatesWide.dsEdit | TDataSetStatesWide.dsInsert | TDataSetStatesWide.dsSetKey | TDataSetStatesWide.dsCalcFields | TDataSetStatesWide.dsFilter | TDataSetStatesWide.dsNewValue | TDataSetStatesWide.dsInternalCalc;
	public static readonly string[] FieldTypeNames = new string[] { "Unknown", "String", "Smallint", "Integer", "Word", "Boolean", "Float", "Currency", "BCD", "Date", "Time", "DateTime", "Bytes", "VarBytes", "AutoInc", "Blob", "Memo", "Graphic", "FmtMemo", "ParadoxOle", "DBaseOle", "TypedBinary", "Cursor", "FixedChar", "WideString", "Largeint", "ADT", "Array", "Reference", "DataSet", "OraBlob", "OraClob", "Variant", "Interface", "IDispatch", "Guid", "TimeStamp", "FMTBcd" };
	public static readonly int[] FieldTypeVarMap;
	public const TLargeFieldTypes ObjectFieldTypes = TLargeFieldTypes.ftADT | TLargeFieldTypes.ftArray | TLargeFieldTypes.ftReference | TLargeFieldTypes.ftDataSet;
	public const ushort dsMaxStringSize = 8192;
	/// <summary>
	/// These global hooks stay null until something assigns them, so each one must be checked for
	/// null before it is invoked.
	/// </summary>
	public static DatabaseLoginHandler LoginDialogProc;
	public static ReadOnlyLoginHandler LoginDialogExProc;
	public static CredentialsHandler RemoteLoginDialogProc;
	public static IndexChangedHandler ScreenCursorProc;
	public static SessionHandler PasswordDialog;
	public static IDBScreen DBScreen;
	public static IDBApplication DBApplication;
	internal static readonly byte[] PackedBytes = new byte[] { (byte)0, (byte)1, (byte)2, (byte)3, (byte)4, (byte)5, (byte)6, (byte)7, (byte)0, (byte)1, (byte)2, (byte)3, (byte)4, (byte)6, (byte)2, (byte)5, (byte)1, (byte)4, (byte)4, (byte)0, (byte)9, (byte)10, (byte)11, (byte)4, (byte)16, (byte)4, (byte)4, (byte)3, (byte)7, (byte)8, (byte)6, (byte)10, (byte)18, (byte)3, (byte)13, (byte)15, (byte)25, (byte)1, (byte)25 };
	internal static readonly TDataEvent[] DataEventTypes = new TDataEvent[] { TDataEvent.deFieldChange, TDataEvent.deRecordChange, TDataEvent.deDataSetChange, TDataEvent.deDataSetScroll, TDataEvent.deLayoutChange, TDataEvent.deUpdateRecord, TDataEvent.deUpdateState, TDataEvent.deCheckBrowseMode, TDataEvent.dePropertyChange, TDataEvent.deFieldListChange, TDataEvent.deFocusControl, TDataEvent.deConnectChange, TDataEvent.deReconcileError, TDataEvent.deDisabledStateChange };
	internal static readonly byte[][] ByteRows = new byte[][] { new byte[]{2, 3, 9, 10, 15, 16}, new byte[]{2}, new byte[]{3}, new byte[]{6}, new byte[]{4, 5, 17}, new byte[]{4}, new byte[]{5}, new byte[]{20}, new byte[]{0}, new byte[]{139, 19, 141, 14, 25, 27, 24, 251, 252}, new byte[]{1}, new byte[]{0}, new byte[]{0} };
	internal static byte[] ScratchBytes = new byte[]{2, 3, 9, 10, 15, 16} ;
	internal static readonly ushort[] SizeTable = new ushort[] { (ushort)0, (ushort)2, (ushort)4, (ushort)2, (ushort)4, (ushort)8, (ushort)4, (ushort)8, (ushort)8, (ushort)4, (ushort)4, (ushort)16, (ushort)20, (ushort)20, (ushort)0, (ushort)0, (ushort)0, (ushort)0, (ushort)8, (ushort)4, (ushort)4, (ushort)4, (ushort)16, (ushort)8, (ushort)4, (ushort)8, (ushort)0, (ushort)0, (ushort)0, (ushort)0, (ushort)6 };
	internal static readonly TFieldType[] FieldTypeTable = new TFieldType[] { TFieldType.ftString, TFieldType.ftSmallint, TFieldType.ftInteger, TFieldType.ftWord, TFieldType.ftBoolean, TFieldType.ftFloat, TFieldType.ftCurrency, TFieldType.ftBCD, TFieldType.ftDate, TFieldType.ftTime, TFieldType.ftDateTime, TFieldType.ftBytes, TFieldType.ftVarBytes, TFieldType.ftAutoInc, TFieldType.ftBlob, TFieldType.ftMemo, TFieldType.ftGraphic, TFieldType.ftFmtMemo, TFieldType.ftDBaseOle, TFieldType.ftParadoxOle, TFieldType.ftUnknown, TFieldType.ftADT, TFieldType.ftReference, TFieldType.ftDataSet, TFieldType.ftBCD, TFieldType.ftTimeStamp, TFieldType.ftFMTBcd, TFieldType.ftVariant };
	/// <summary>
	/// These are thin wrappers over the Delphi-style string Delete and Insert, which change the
	/// string passed by ref in place.
	/// </summary>
	internal static void DeleteChars(ref string AStr, int AIndex, int ACount) => Elrevia.Delphi.System.Unit.Delete(ref AStr, AIndex, ACount);
	internal static void InsertString([In] string AStr, ref string ADest, int AIndex) => Elrevia.Delphi.System.Unit.Insert(AStr, ref ADest, AIndex);
	internal static void NoOp() { }
	/// <summary>
	/// Writes Count at offset 0, HType at 2 and Size at 4 into a buffer of sizeof(TGraphicHeader)
	/// bytes, using the machine byte order that BitConverter uses. BytesToGraphicHeader reads back
	/// from the same offsets, so the two methods must change together.
	/// </summary>
	internal static unsafe byte[] GraphicHeaderToBytes([In] TGraphicHeader AHeader) {
		byte[] vResult = new byte[sizeof(TGraphicHeader)];
		BitConverter.GetBytes(AHeader.Count).CopyTo(vResult, 0);
		BitConverter.GetBytes(AHeader.HType).CopyTo(vResult, 2);
		BitConverter.GetBytes(AHeader.Size).CopyTo(vResult, 4);
		return vResult;
	}
	/// <summary>
	/// Reads two 16-bit fields and one 32-bit field from the offsets GraphicHeaderToBytes writes.
	/// ABuffer needs at least 8 bytes, or BitConverter throws.
	/// </summary>
	internal static TGraphicHeader BytesToGraphicHeader([In] byte[] ABuffer) {
		TGraphicHeader vResult;
		vResult.Count = BitConverter.ToUInt16(ABuffer, 0);
		vResult.HType = BitConverter.ToUInt16(ABuffer, 2);
		vResult.Size = (int)BitConverter.ToUInt32(ABuffer, 4);
		return vResult;
	}
	/// <summary>
	/// Never returns. When the component is non-null and its name is not empty, the text becomes
	/// "Name: message", so a component Orders with the message "Field required" gives "Orders:
	/// Field required". Otherwise the message is thrown unchanged.
	/// </summary>
	public static void DatabaseError([In] string AMessage, Component Component = null) {
	  if ((Component != null) && !string.IsNullOrEmpty(TComponentHelper.get_Name(Component)))
	    throw new EDatabaseError(Elrevia.Vcl.SysUtils.Unit.Format("%s: %s", new object[]{ TComponentHelper.get_Name(Component), AMessage }));
	  

	  throw new EDatabaseError(AMessage);

	}
	
	public static void DatabaseErrorFmt([In] string AMessage, [In] object[] Args, Component Component = null) => DatabaseError(Elrevia.Vcl.SysUtils.Unit.Format(AMessage, Args), Component);
	/// <summary>
	/// Raises SFieldNotFound, prefixed with the control's name, when the dataset has no field of
	/// that name. A returned value is therefore never null.
	/// </summary>
	public static TField GetFieldProperty(TDataSet DataSet, Component Control, [In] string FieldName) {
	  TField Result = DataSet.FindField(FieldName);
	  if (Result == null)
	    DatabaseErrorFmt(Elrevia.Vcl.DBConsts.Unit.SFieldNotFound, new object[]{ FieldName }, Control);
	  return Result;
	}
	/// <summary>
	/// Compares byte by byte through Marshal.ReadByte and stops at the first difference. A Size of
	/// zero or less skips the loop and reports the buffers as equal.
	/// </summary>
	public static bool BuffersEqual(IntPtr Buf1, IntPtr Buf2, int Size) {
	  bool Result = true;
	  int I = 0;
	  while (I < Size) {
	    if (Marshal.ReadByte(Buf1, I) != Marshal.ReadByte(Buf2, I))
	    {
	      Result = false;
	      break;
	    }
	    ++I;
	    
	  }
	  return Result;
	}

	/// <summary>
	/// Pos is 1-based, and each call consumes one semicolon-separated name. For "A; B" starting at
	/// 1, the scan stops at the ';' in position 2, returns "A" and moves Pos to 3. The next call
	/// trims " B" to "B" and leaves Pos at 5, one past the end, which tells a caller's loop to
	/// stop.
	/// </summary>
	public static string ExtractFieldName([In] string Fields, ref int Pos) {
	  int I = Pos;
	  while ((I <= (Fields?.Length ?? 0)) && (Fields[I - 1] != ';')) ++I; //C# is [0, n - 1]
	  string Result = Elrevia.Vcl.SysUtils.Unit.Trim(Fields.Substring(Pos - 1, I - Pos));
	  // Steps over the separator so the next call starts on the following name. When no ';' ends
	  // the last name, Pos is left one past the last character.
	  if ((I <= (Fields?.Length ?? 0)) && (Fields[I - 1] == ';')) ++I;
	  Pos = I;
	  return Result;
	}
	/// <summary>
	/// Hands the classes to RegisterFieldsProc. When no handler is assigned, it raises
	/// SInvalidFieldRegistration instead.
	/// </summary>
	public static void RegisterFields([In] params TField.FieldClass[] FieldClasses) {
	  if (RegisterFieldsProc != null)
	    RegisterFieldsProc(FieldClasses);
	  else
	    DatabaseError(Elrevia.Vcl.DBConsts.Unit.SInvalidFieldRegistration);
	}
	/// <summary>
	/// Listed codes map directly; for example, 18 falls through with 3 to ftInteger. Any other code
	/// is compared with the custom variant ids reported by the SQL timestamp and FMTBcd units, and
	/// a code that still does not match yields ftUnknown.
	/// </summary>
	public static TFieldType VarTypeToDataType(int VarType) {
	  switch (VarType) {
	    case 2:
	    case 16:
	    case 17:
	      return TFieldType.ftSmallint;
	    case 3:
	    case 18:
	      return TFieldType.ftInteger;
	    case 6:
	    case 14:
	      return TFieldType.ftBCD;
	    case 4:
	    case 5:
	    case 19:
	      return TFieldType.ftFloat;
	    case 23:
	      return TFieldType.ftDateTime;
	    case 11:
	      return TFieldType.ftBoolean;
	    case 8:
	      return TFieldType.ftString;
	    case 20:
	      return TFieldType.ftLargeint;
	    default:
	      if (VarType == Elrevia.Vcl.SqlTimSt.Unit.VarSQLTimeStamp()) return TFieldType.ftTimeStamp;
	      else 
	        if (VarType == Elrevia.Vcl.FMTBcd.Unit.VarFMTBcd()) return TFieldType.ftFMTBcd;
	        else return TFieldType.ftUnknown;
	  }
	}
	/// <summary>
	/// Formats the bad index into the list-index message and raises it with the dataset as the
	/// component, so the dataset's name prefixes the text.
	/// </summary>
	internal static void RaiseListIndexError(int AIndex, TDataSet This) {
	  DatabaseError(Elrevia.Vcl.SysUtils.Unit.Format(Elrevia.Vcl.RTLConsts.Unit.SListIndexError, new object[]{ AIndex }), This);
	}
	/// <summary>
	/// Characters from 8 to 71 are tested against a 64-bit mask, where a set bit at (AChar - 8)
	/// marks a separator; the shift therefore stays between 0 and 63. Characters outside that range
	/// are never separators.
	/// </summary>
	internal static bool IsSeparatorChar(char AChar) {
	  if (((((AChar >= (char)8 ) && (AChar <= (char)71 ))) && (AChar <= (char)113 ))) return ((((2251877139873828UL & ((ulong)1 << (AChar - (char)8 ))))) != 0);
	  return false;
	}
	/// <summary>
	/// Double quote, single quote and backtick count as quote characters.
	/// </summary>
	internal static bool IsQuoteChar(char AChar) {
	  switch (AChar) {
	    case (char)34 :
	    case (char)39 :
	    case (char)96 :
	      return true;
	    default:
	      return false;
	  }
	}
	/// <summary>
	/// A single default object serves as both screen and application. Because the cast uses as,
	/// DBApplication ends up null if that object does not implement IDBApplication.
	/// </summary>
	public static void InitializeScreens() {
	  DBScreen = new TDefaultDBScreenApplication() as IDBScreen;
	  DBApplication = DBScreen as IDBApplication;
	}
}
