/*
 * Converts parameter collections to and from nested variant arrays, and moves single values
 * between variants and raw memory, for a client dataset layer. PackageParams flattens a TParams
 * into an array with one small array per parameter, and UnpackParams rebuilds a TParams from that
 * layout. ParamTypeFromVarType and ParamLenFromVarType look up variant type codes in two parallel
 * read-only tables. WriteVariantToPointer and FieldValueFromPointer write and read scalars in
 * unmanaged memory, choosing the binary form by a type code or field type. AddSQLExprAttr lays out
 * a constraint record in a caller's buffer: a header, then error text, then parsed expression
 * data. The only shared state is the two tables, which are filled once in the static constructor.
 */
namespace Elrevia.Vcl.DBClient
{
    using Elrevia.Delphi;
    using Elrevia.Delphi.System;
    using Elrevia.Vcl.ActiveX;
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.Consts;
    using Elrevia.Vcl.Contnrs;
    using Elrevia.Vcl.Db;
    using Elrevia.Vcl.DBCommon;
    using Elrevia.Vcl.DBConsts;
    using Elrevia.Vcl.DSIntf;
    using Elrevia.Vcl.FMTBcd;
    using Elrevia.Vcl.MidConst;
    using Elrevia.Vcl.Midas;
    using Elrevia.Vcl.Provider;
    using Elrevia.Vcl.Registry;
    using Elrevia.Vcl.SqlTimSt;
    using Elrevia.Vcl.SysUtils;
    using Elrevia.Vcl.Types;
    using Elrevia.Vcl.TypInfo;
    using Elrevia.Vcl.Variants;
    using Elrevia.Vcl.WinUtils;
    using Elrevia.Vcl.Windows;
    
    
    public class Unit
    {
        
        
        /// <summary>
        /// Combined set of all five parameter flags, cast to TParamTypes to serve as the default
        /// filter of PackageParams.
        /// </summary>
        public const ParamFlags AllParamTypes = ParamFlags.ptUnknown | ParamFlags.ptInput | ParamFlags.ptOutput | ParamFlags.ptInputOutput | ParamFlags.ptResult;
        
        public const sbyte AllRecords = -1;



        /// <summary>
        /// Indexed by a variant type code minus 2 and read only through ParamTypeFromVarType, whose
        /// range check keeps the index within 0..18.
        /// </summary>
        internal static readonly int[] ParamTypeTable;
        
        /// <summary>
        /// Parallel to ParamTypeTable with the same indexing, read through ParamLenFromVarType;
        /// both tables must keep 19 entries to cover the codes 2..20 those methods accept.
        /// </summary>
        internal static readonly int[] ParamLengthTable;

        static Unit()
        {
            ParamTypeTable = new int[] { 1, 1, 4, 4, 5, 8, 9, 0, 0, 3, 0, 0, 5, 0, 0, 1, 2, 2, 4 };
            ParamLengthTable = new int[] { 2, 4, 4, 8, 8, 8, 0, 0, 0, 2, 0, 0, 8, 0, 0, 1, 2, 4, 8 };

            // Runs the class constructors of the units this code calls into, in this order and
            // before InitializeModule; RunClassConstructor does nothing for a type whose
            // constructor has already run.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ActiveX.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Variants.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.DBCommon.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.DSIntf.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Midas.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SqlTimSt.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.TypInfo.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Contnrs.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.WinUtils.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.FMTBcd.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Provider.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.DBConsts.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.MidConst.Unit).TypeHandle);

            InitializeModule();
        }
        
        /// <summary>
        /// Makes two passes over Params. The first counts the parameters that pass the type filter
        /// so the variant array can be created at its exact size, and the second fills it. A
        /// parameter passes when its type ordinal is below 8 and its bit is set in Types. Returns
        /// Null rather than an empty array when nothing passes, including when Params is empty.
        /// </summary>
        [return: Elrevia.Vcl.Variants.OleVariant()]
        public static object PackageParams(TParams Params, [System.Runtime.InteropServices.DefaultParameterValue(((TParamTypes)(AllParamTypes)))] TParamTypes Types)
        {
            TParam Param;
            TParamType ParamType;
            object Value;
            object Result = Elrevia.Vcl.Variants.Unit.Null();
            int Count = 0;
            int Index;
            int LastIndex = ((Elrevia.Vcl.Classes.TCollection)(Params)).Count - 1;
            for (int I = 0; I <= LastIndex; I++)
            {
                ParamType = Params.get_Items(I).ParamType;
                // The ordinal is checked to be below 8 before shifting, so the bit test stays
                // inside the set. This test must match the one in the second pass, or Index would
                // run past or fall short of Count.
                if ((uint)((int)ParamType) < 8u && ((int)Types & 1 << (int)ParamType) != 0)
                {
                    Count = Count + 1;
                }
            }
            if (Count > 0)
            {
                Index = 0;
                // Bounds are zero-based, so three matching parameters give an array indexed 0..2.
                Result = Elrevia.Vcl.Variants.Unit.VarArrayCreate(new int[] { 0, Count - 1 }, Elrevia.Vcl.Variants.Unit.varVariant);
                LastIndex = ((Elrevia.Vcl.Classes.TCollection)(Params)).Count - 1;
                for (int I = 0; I <= LastIndex; I++)
                {
                    Param = Params.get_Items(I);
                    ParamType = Param.ParamType;
                    if ((uint)((int)ParamType) < 8u && ((int)Types & 1 << (int)ParamType) != 0)
                    {
                        Value = Param.Value;
                        int ValueType = Elrevia.Vcl.Variants.Unit.VarType(Param.Value);
                        // Values whose variant type code is 7 or 23 are converted to type 5 before
                        // packing; every other value is stored as it is.
                        if (ValueType == 7 || ValueType == 23)
                        {
                            Value = Elrevia.Vcl.Variants.Unit.VarAsType(Param.Value, 5);
                        }
                        // Element order is the layout UnpackParams reads back: 0 name, 1 value, 2
                        // data type ordinal, 3 parameter type ordinal, 4 size, 5 precision, 6
                        // numeric scale. The ordinals are narrowed to sbyte.
                        object[] Item = new object[7];
                        Item[0] = Param.Name;
                        Item[1] = Value;
                        Item[2] = (sbyte)((byte)Param.DataType);
                        Item[3] = (sbyte)((int)Param.ParamType);
                        Item[4] = Param.Size;
                        Item[5] = Param.Precision;
                        Item[6] = Param.NumericScale;
                        // Index advances only for packed parameters, so skipped ones leave no gap
                        // in the result.
                        Elrevia.Vcl.Variants.OleVariantHelper.set_Items(Result, new int[] { Index }, Elrevia.Vcl.Variants.Unit.VarArrayOf(Item));
                        Index = Index + 1;
                    }
                }
            }
            return Result;
        }
        
        /// <summary>
        /// Rebuilds Dest from an array in the PackageParams layout. Nothing happens, and Dest keeps
        /// its contents, when Source is Null, is not an array, or has a first element that is not
        /// itself an array. Items are built in a temporary collection and assigned to Dest only
        /// after every item is read, so a failure partway leaves Dest untouched and the temporary
        /// is still freed.
        /// </summary>
        public static void UnpackParams([System.Runtime.InteropServices.In()] [Elrevia.Vcl.Variants.OleVariant()] object Source, TParams Dest)
        {
            if (!Elrevia.Vcl.Variants.Unit.VarIsNull(Source) && Elrevia.Vcl.Variants.Unit.VarIsArray(Source))
            {
                if (Elrevia.Vcl.Variants.Unit.VarIsArray(Elrevia.Vcl.Variants.OleVariantHelper.get_Items(Source, new int[] { 0 })))
                {
                    TParams TempParams = new TParams();
                    try
                    {
                        int HighIndex = Elrevia.Vcl.Variants.Unit.VarArrayHighBound(Source, 1);
                        for (int I = 0; I <= HighIndex; I++)
                        {
                            object Item = Elrevia.Vcl.Variants.OleVariantHelper.get_Items(Source, new int[] { I });
                            // ItemHigh decides which optional fields are present: entries from
                            // index 2 on are read only when the item reaches that index, so a
                            // two-element item of name and value is accepted. Indexes 0 and 1 are
                            // always read, so every item needs at least two elements.
                            int ItemHigh = Elrevia.Vcl.Variants.Unit.VarArrayHighBound(Item, 1);
                            TParam Param = ((Elrevia.Vcl.Classes.TCollection)(TempParams)).Add() as TParam;
                            Param.Name = Elrevia.Vcl.Variants.OleVariantHelper.op_Implicit(Elrevia.Vcl.Variants.OleVariantHelper.get_Items(Item, new int[] { 0 }));
                            int Ordinal;
                            if (ItemHigh > 1)
                            {
                                // Ordinals pass through byte before the enum cast, matching the
                                // sbyte narrowing done when packing.
                                Ordinal = Elrevia.Vcl.Variants.OleVariantHelper.op_Implicit(Elrevia.Vcl.Variants.OleVariantHelper.get_Items(Item, new int[] { 2 }));
                                Param.DataType = ((TFieldType)((byte)Ordinal));
                            }
                            if (ItemHigh > 2)
                            {
                                Ordinal = Elrevia.Vcl.Variants.OleVariantHelper.op_Implicit(Elrevia.Vcl.Variants.OleVariantHelper.get_Items(Item, new int[] { 3 }));
                                Param.ParamType = ((TParamType)((int)((byte)Ordinal)));
                            }
                            if (ItemHigh > 3)
                            {
                                Param.Size = Elrevia.Vcl.Variants.OleVariantHelper.op_Implicit(Elrevia.Vcl.Variants.OleVariantHelper.get_Items(Item, new int[] { 4 }));
                            }
                            if (ItemHigh > 4)
                            {
                                Param.Precision = Elrevia.Vcl.Variants.OleVariantHelper.op_Implicit(Elrevia.Vcl.Variants.OleVariantHelper.get_Items(Item, new int[] { 5 }));
                            }
                            if (ItemHigh > 5)
                            {
                                Param.NumericScale = Elrevia.Vcl.Variants.OleVariantHelper.op_Implicit(Elrevia.Vcl.Variants.OleVariantHelper.get_Items(Item, new int[] { 6 }));
                            }
                            Param.Value = Elrevia.Vcl.Variants.OleVariantHelper.get_Items(Item, new int[] { 1 });
                        }
                        ((Elrevia.Vcl.Classes.TCollection)(Dest)).Assign(TempParams);
                    }
                    finally
                    {
                        ((Elrevia.Vcl.Classes.TCollection)(TempParams)).Free();
                    }
                }
            }
        }
        
        /// <summary>
        /// Writes Value into memory at P in the binary form chosen by the variant type code AType.
        /// Returns false, without writing anything, for codes it does not handle. The caller must
        /// supply room for the width each case writes: 1, 2, 4 or 8 bytes.
        /// </summary>
        public static bool WriteVariantToPointer([Elrevia.Vcl.Variants.Variant()] object Value, int AType, System.IntPtr P)
        {
            bool Result = true;
            switch (AType)
            {
                // Codes 2 and 18 both write 16 bits, and codes 3 and 19 both write 32 bits.
                case 2:
                case 18:
                    System.Runtime.InteropServices.Marshal.WriteInt16(P, ((short)(Elrevia.Vcl.Variants.VariantHelper.op_Implicit(Value))));
                    break;
                case 3:
                case 19:
                    System.Runtime.InteropServices.Marshal.WriteInt32(P, Elrevia.Vcl.Variants.VariantHelper.op_Implicit(Value));
                    break;
                case 4:
                    // The value is converted to float and its four bytes are copied, because
                    // Marshal has no single-precision write.
                    System.Runtime.InteropServices.Marshal.Copy(System.BitConverter.GetBytes((float)Elrevia.Vcl.Variants.VariantHelper.op_Implicit(Value)), 0, P, 4);
                    break;
                case 5:
                    System.Runtime.InteropServices.Marshal.WriteInt64(P, System.BitConverter.DoubleToInt64Bits(Elrevia.Vcl.Variants.VariantHelper.op_Implicit(Value)));
                    break;
                case 11:
                    // Booleans are stored as a 16-bit 1 or 0.
                    if (Elrevia.Vcl.Variants.VariantHelper.op_Implicit(Value))
                    {
                        System.Runtime.InteropServices.Marshal.WriteInt16(P, ((short)(1)));
                    }
                    else
                    {
                        System.Runtime.InteropServices.Marshal.WriteInt16(P, ((short)(0)));
                    }
                    break;
                case 14:
                    // decimal.ToOACurrency scales by 10,000 into a 64-bit integer, so 1.5 is
                    // stored as 15000.
                    System.Runtime.InteropServices.Marshal.WriteInt64(P, decimal.ToOACurrency(Elrevia.Vcl.Variants.VariantHelper.op_Implicit(Value)));
                    break;
                case 17:
                    System.Runtime.InteropServices.Marshal.WriteByte(P, ((byte)(Elrevia.Vcl.Variants.VariantHelper.op_Implicit(Value))));
                    break;
                case 20:
                    System.Runtime.InteropServices.Marshal.WriteInt64(P, Elrevia.Vcl.Variants.VariantHelper.op_Implicit(Value));
                    break;
                case 23:
                    // Date-time values are converted to a time stamp, then to a millisecond count,
                    // and stored as the bits of a double. The ftDateTime case of
                    // FieldValueFromPointer reads them back the same way.
                    double MSecs = ((double)(Elrevia.Vcl.SysUtils.Unit.TimeStampToMSecs(Elrevia.Vcl.SysUtils.Unit.DateTimeToTimeStamp(Elrevia.Vcl.Variants.VariantHelper.op_Implicit(Value)))));
                    System.Runtime.InteropServices.Marshal.WriteInt64(P, System.BitConverter.DoubleToInt64Bits(MSecs));
                    break;
                default:
                    Result = false;
                    break;
            }
            return Result;
        }
        
        /// <summary>
        /// Maps variant type codes 2 through 20 to the table entry at T - 2, so T = 3 reads index
        /// 1. Any code outside that range returns 0 without touching the table.
        /// </summary>
        public static int ParamTypeFromVarType(int T)
        {
            if (T < 2 || T > 20) return 0; else return ParamTypeTable[T - 2];
        }
        
        /// <summary>
        /// Uses the same range check and indexing as ParamTypeFromVarType, against the length
        /// table; codes below 2 or above 20 give 0.
        /// </summary>
        public static int ParamLenFromVarType(int T)
        {
            if (T < 2 || T > 20) return 0; else return ParamLengthTable[T - 2];
        }
        
        /// <summary>
        /// The Exclusive flag and the field count are compared first, and the Size bytes of key
        /// data are compared only when both match.
        /// </summary>
        internal static bool KeyBuffersEqual(TKeyBuffer Left, TKeyBuffer Right, int Size)
        {
            bool Result = Left.Exclusive == Right.Exclusive && Left.FieldCount == Right.FieldCount;
            if (Result)
            {
                Result = Elrevia.Vcl.Db.Unit.BuffersEqual(Left.Data, Right.Data, Size);
            }
            return Result;
        }
        
        /// <summary>
        /// A null array counts as length 0, so null equals an empty array and two nulls are equal.
        /// The element loop runs only after the lengths match, so Right is never indexed past its
        /// end.
        /// </summary>
        internal static bool ByteArraysEqual(byte[] Left, byte[] Right)
        {
            int LeftLength = Left != null ? Left.Length : 0;
            if (LeftLength != (Right != null ? Right.Length : 0))
            {
                return false;
            }
            for (int I = 0; I < LeftLength; I++)
            {
                if (Left[I] != Right[I])
                {
                    return false;
                }
            }
            return true;
        }
        
        /// <summary>
        /// Reads one value of the aggregate's data type from Data and returns it as a variant; any
        /// type not listed returns Null. Data must point at memory laid out the way each case
        /// expects.
        /// </summary>
        [return: Elrevia.Vcl.Variants.Variant()]
        internal static object FieldValueFromPointer(TAggregate Aggregate, System.IntPtr Data)
        {
            byte[] Bytes;
            object Result;
            Elrevia.Vcl.SysUtils.TTimeStamp TimeStamp;
            System.IntPtr Text;
            switch (Aggregate.DataType)
            {
                // String and GUID values are read as null-terminated ANSI text.
                case Elrevia.Vcl.Db.TFieldType.ftString:
                case Elrevia.Vcl.Db.TFieldType.ftGuid:
                    Result = Elrevia.Vcl.Variants.VariantHelper.op_Implicit(System.Runtime.InteropServices.Marshal.PtrToStringAnsi(Data));
                    break;
                case Elrevia.Vcl.Db.TFieldType.ftSmallint:
                    Result = Elrevia.Vcl.Variants.VariantHelper.op_Implicit(System.Runtime.InteropServices.Marshal.ReadInt16(Data));
                    break;
                case Elrevia.Vcl.Db.TFieldType.ftInteger:
                    Result = Elrevia.Vcl.Variants.VariantHelper.op_Implicit(System.Runtime.InteropServices.Marshal.ReadInt32(Data));
                    break;
                case Elrevia.Vcl.Db.TFieldType.ftBoolean:
                    // Any nonzero 16-bit value reads as true.
                    Result = Elrevia.Vcl.Variants.VariantHelper.op_Implicit(System.Runtime.InteropServices.Marshal.ReadInt16(Data) != 0);
                    break;
                case Elrevia.Vcl.Db.TFieldType.ftFloat:
                    Result = Elrevia.Vcl.Variants.VariantHelper.op_Implicit(System.BitConverter.Int64BitsToDouble(System.Runtime.InteropServices.Marshal.ReadInt64(Data)));
                    break;
                case Elrevia.Vcl.Db.TFieldType.ftBCD:
                    // Exactly 34 bytes are copied and decoded by TBcd.FromBytes, so Data must have
                    // at least that many readable bytes. ftFMTBcd uses the same layout, wrapped in
                    // an FMTBcd variant.
                    Bytes = new byte[34];
                    System.Runtime.InteropServices.Marshal.Copy(Data, Bytes, 0, Bytes.Length);
                    Result = TBcd.FromBytes(Bytes);
                    break;
                case Elrevia.Vcl.Db.TFieldType.ftDate:
                    // A 32-bit date value is read, with the time part set to zero.
                    TimeStamp.Time = 0;
                    TimeStamp.Date = System.Runtime.InteropServices.Marshal.ReadInt32(Data);
                    Result = Elrevia.Vcl.Variants.VariantHelper.op_Implicit(Elrevia.Vcl.SysUtils.Unit.TimeStampToDateTime(TimeStamp));
                    break;
                case Elrevia.Vcl.Db.TFieldType.ftTime:
                    TimeStamp.Time = System.Runtime.InteropServices.Marshal.ReadInt32(Data);
                    // Only the time part comes from memory; the date part is fixed to a constant.
                    TimeStamp.Date = 693594;
                    Result = Elrevia.Vcl.Variants.VariantHelper.op_Implicit(Elrevia.Vcl.SysUtils.Unit.TimeStampToDateTime(TimeStamp));
                    break;
                case Elrevia.Vcl.Db.TFieldType.ftDateTime:
                    // The stored double is a millisecond count and is rounded before conversion,
                    // so a stored 1000.6 becomes 1001 milliseconds.
                    Result = Elrevia.Vcl.Variants.VariantHelper.op_Implicit(Elrevia.Vcl.SysUtils.Unit.TimeStampToDateTime(Elrevia.Vcl.SysUtils.Unit.MSecsToTimeStamp(Elrevia.Delphi.System.Unit.Round(System.BitConverter.Int64BitsToDouble(System.Runtime.InteropServices.Marshal.ReadInt64(Data))))));
                    break;
                case Elrevia.Vcl.Db.TFieldType.ftWideString:
                    // Data holds a pointer to a buffer that starts with a 16-bit count, followed
                    // by UTF-16 characters from offset 2. The count is passed on as the character
                    // length.
                    Text = System.Runtime.InteropServices.Marshal.ReadIntPtr(Data);
                    Result = Elrevia.Vcl.Variants.VariantHelper.op_Implicit(System.Runtime.InteropServices.Marshal.PtrToStringUni(((System.IntPtr)(Text + 2)), ((int)(System.Runtime.InteropServices.Marshal.ReadInt16(Text)))));
                    break;
                case Elrevia.Vcl.Db.TFieldType.ftTimeStamp:
                    // The structure is copied directly from memory into a SQL time stamp variant.
                    Result = Elrevia.Vcl.SqlTimSt.Unit.VarSQLTimeStampCreate(((Elrevia.Vcl.SqlTimSt.TSQLTimeStamp)(System.Runtime.InteropServices.Marshal.PtrToStructure(Data, typeof(Elrevia.Vcl.SqlTimSt.TSQLTimeStamp)))));
                    break;
                case Elrevia.Vcl.Db.TFieldType.ftFMTBcd:
                    Bytes = new byte[34];
                    System.Runtime.InteropServices.Marshal.Copy(Data, Bytes, 0, Bytes.Length);
                    Result = Elrevia.Vcl.FMTBcd.Unit.VarFMTBcdCreate(TBcd.FromBytes(Bytes));
                    break;
                default:
                    Result = Elrevia.Vcl.Variants.Unit.Null();
                    break;
            }
            return Result;
        }
        
        /// <summary>
        /// Fills Mem with one constraint record: a header the size of TSQLExprInfo, then the error
        /// text, then the parsed expression data. On entry Size is the room available in Mem, and
        /// on return it is the number of bytes used. The header holds the 32-bit error length at
        /// offset 0, the field index at offset 4 and the Required flag as a byte at offset 8.
        /// </summary>
        public static void AddSQLExprAttr(TExprParser ExprParser, [System.Runtime.InteropServices.In()] string ExprText, [System.Runtime.InteropServices.In()] string ExprErrMsg, [System.Runtime.InteropServices.In()] string FieldName, int FieldIndex, TConstraintType ConstraintType, bool Required, System.IntPtr Mem, ref int Size)
        {
            int ErrLen;
            int MemSize = Size;
            int InfoSize;
            TParserOptions Options;
            string ErrorText;
            // A default message is built only for non-default constraints that have no message,
            // and it names the field only for field constraints that have a field name.
            // Default-value constraints, and any call that passes a message, use ExprErrMsg as it
            // is, which may be empty.
            if (ConstraintType != TConstraintType.ctDefault && string.IsNullOrEmpty(ExprErrMsg))
            {
                if (ConstraintType == TConstraintType.ctField && !string.IsNullOrEmpty(FieldName))
                {
                    ErrorText = Elrevia.Vcl.SysUtils.Unit.Format("%s %s: %s %s", new object[] { Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.MidConst.Unit), "Elrevia.Vcl.MidConst:SConstraintFailed"), Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.MidConst.Unit), "Elrevia.Vcl.MidConst:SField"), FieldName, ExprText });
                }
                else
                {
                    ErrorText = Elrevia.Vcl.SysUtils.Unit.Format("%s %s", new object[] { Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.MidConst.Unit), "Elrevia.Vcl.MidConst:SConstraintFailed"), ExprText });
                }
            }
            else
            {
                ErrorText = ExprErrMsg;
            }
            // ErrLen counts the bytes of the encoded text. An empty message leaves it at 0, so no
            // text is copied and the parser data starts right after the header.
            ErrLen = Elrevia.Delphi.System.Unit.BytesOf(ErrorText).Length;
            InfoSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(TSQLExprInfo));
            // From here MemSize is the room left after the header. It is reduced again by the
            // text, so the parser data cannot be copied past Size.
            MemSize = MemSize - InfoSize;
            if (ErrLen > 0)
            {
                // A message that does not fit in the space left after the header is cut to one
                // less than that space and ended with a terminator, filling the space exactly. For
                // example, 10 bytes free and a 15-character message gives ErrLen 10: 9 copied
                // characters and the terminator.
                if (ErrLen >= MemSize)
                {
                    int TruncLen = MemSize - 1;
                    if (TruncLen > (ErrorText ?? string.Empty).Length) ErrorText = (ErrorText ?? string.Empty).PadRight(TruncLen); else ErrorText = (ErrorText ?? string.Empty).Substring(0, TruncLen);
                    if (MemSize > (ErrorText ?? string.Empty).Length) ErrorText = (ErrorText ?? string.Empty).PadRight(MemSize, '\0'); else ErrorText = (ErrorText ?? string.Empty).Substring(0, MemSize);
                    ErrLen = MemSize;
                }
                else
                {
                    // A message that fits gets one extra byte for a terminator, so ErrLen
                    // counts the text's bytes plus one.
                    ErrLen = ErrLen + 1;
                    if (ErrLen > (ErrorText ?? string.Empty).Length) ErrorText = (ErrorText ?? string.Empty).PadRight(ErrLen, '\0'); else ErrorText = (ErrorText ?? string.Empty).Substring(0, ErrLen);
                }
                // The text is written immediately after the header; ErrLen bytes are taken, which
                // includes the terminator added above.
                System.Runtime.InteropServices.Marshal.Copy(Elrevia.Delphi.System.Unit.BytesOf(ErrorText), 0, ((System.IntPtr)(Mem + InfoSize)), ErrLen);
                MemSize = MemSize - ErrLen;
            }
            System.Runtime.InteropServices.Marshal.WriteInt32(Mem, ErrLen);
            System.Runtime.InteropServices.Marshal.WriteInt32(Mem, 4, FieldIndex);
            System.Runtime.InteropServices.Marshal.WriteByte(Mem, 8, ((byte)(Required ? 1 : 0)));
            // poExtSyntax is always set; the other options are added according to the constraint
            // type and whether a field name is given.
            Options = TParserOptions.poExtSyntax;
            if (ConstraintType == TConstraintType.ctDefault) Options |= TParserOptions.poDefaultExpr;
            if (ConstraintType == TConstraintType.ctRecord) Options |= TParserOptions.poUseOrigNames;
            if (!string.IsNullOrEmpty(FieldName)) Options |= TParserOptions.poFieldNameGiven;
            ExprParser.SetExprParams(ExprText, default(TFilterOptions), Options, FieldName);
            // The parser data is copied up to the smaller of its own size and the room left.
            // Example: Size 100 with a 12-byte header and the message "abc" leaves 84 bytes after
            // 4 bytes of text; 50 bytes of parser data are copied in full and Size becomes 66.
            if (ExprParser.DataSize < MemSize) MemSize = ExprParser.DataSize;
            System.Runtime.InteropServices.Marshal.Copy(ExprParser.FilterData, 0, ((System.IntPtr)(Mem + InfoSize + ErrLen)), MemSize);
            Size = MemSize + InfoSize + ErrLen;
        }

        public static void InitializeModule()
        {
        }
    }
}
