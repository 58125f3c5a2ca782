/*
 * Adapts database column values to typed field objects in four ways. The shared numeric base adds
 * a display format, an edit format and a range error helper. The integer field keeps the value as
 * a 64-bit number with per-type and user-set limits. The binary, GUID and variant fields convert
 * between stored objects and the byte array, string and variant views. Every field reads through
 * GetData and writes through SetData of the TADONETField base. Each static constructor forces
 * Unit's class constructor to run before the type is first used.
 */
namespace Elrevia.Vcl.ADONETDb
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Data;
    using System.Data.Common;
    using Elrevia.Delphi;
    using Elrevia.Delphi.System;
    using Elrevia.Vcl;
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.DBConsts;
    using Elrevia.Vcl.Db;
    
    public partial class TADONETNumericField : Elrevia.Vcl.ADONETDb.TADONETField
    {
        /// <summary>
        /// Format used for display text; GetText in TADONETIntegerField also falls back to it when
        /// the edit format is empty.
        /// </summary>
        internal System.String displayFormatValue;
        /// <summary>
        /// Format used for edit text; when empty, editing shows the display format instead.
        /// </summary>
        internal System.String editFormatValue;
        /// <summary>
        /// Reports an out-of-range value through DatabaseErrorFmt, filling the SFieldRangeError
        /// resource text with the value, the field's DisplayName, and the lower and upper limits,
        /// in that order.
        /// </summary>
        protected internal void RangeError([Elrevia.Delphi.System.Extended()] System.Double Value, [Elrevia.Delphi.System.Extended()] System.Double Min, [Elrevia.Delphi.System.Extended()] System.Double Max)
        {
            Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SFieldRangeError"), new object[] {Value, base.DisplayName, Min, Max}, null);
        }
        
        /// <summary>
        /// Stores the new format and calls PropertyChanged(false) only when the helper call on the
        /// old and new strings returns nonzero, so assigning the same format again raises no change
        /// notice.
        /// </summary>
        protected internal void SetDisplayFormat([System.Runtime.InteropServices.In] System.String Value)
        {
            if (!(Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(this.displayFormatValue, Value) == 0))
            {
                this.displayFormatValue = Value;
                base.PropertyChanged(false);
            }
        }
        
        /// <summary>
        /// Same rule as SetDisplayFormat: the field is updated and PropertyChanged(false) is raised
        /// only when the helper call reports a difference.
        /// </summary>
        protected internal void SetEditFormat([System.Runtime.InteropServices.In] System.String Value)
        {
            if (!(Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(this.editFormatValue, Value) == 0))
            {
                this.editFormatValue = Value;
                base.PropertyChanged(false);
            }
        }
        
        /// <summary>
        /// Numeric fields start right-justified; this matches the DefaultValue on Alignment below,
        /// so a designer treats that alignment as the default and does not persist it.
        /// </summary>
        public TADONETNumericField(System.ComponentModel.Component AOwner) : base(AOwner)
        {
            this.Alignment = Elrevia.Vcl.Classes.TAlignment.taRightJustify;
        }
        
        /// <summary>
        /// Redeclared only to give the inherited property a right-justified default value and keep
        /// it browsable; both accessors pass straight through to the base.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute((System.Int16)(Elrevia.Vcl.Classes.TAlignment.taRightJustify))]
        [System.ComponentModel.BrowsableAttribute((System.Boolean)(true))]
        public Elrevia.Vcl.Classes.TAlignment Alignment
        {
            get
            {
                return base.Alignment;
            }
            set
            {
                base.Alignment = value;
            }
        }
        
        /// <summary>
        /// Setting goes through SetDisplayFormat so that only a real change raises PropertyChanged.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute((System.Boolean)(true))]
        public System.String DisplayFormat
        {
            get
            {
                return this.displayFormatValue;
            }
            [param: System.Runtime.InteropServices.In()]
            set
            {
                this.SetDisplayFormat(value);
            }
        }
        
        /// <summary>
        /// Setting goes through SetEditFormat so that only a real change raises PropertyChanged.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute((System.Boolean)(true))]
        public System.String EditFormat
        {
            get
            {
                return this.editFormatValue;
            }
            [param: System.Runtime.InteropServices.In()]
            set
            {
                this.SetEditFormat(value);
            }
        }
        
        /// <summary>
        /// Runs Unit's class constructor before this type is used.
        /// </summary>
        static TADONETNumericField()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }
    
    public partial class TADONETIntegerField : Elrevia.Vcl.ADONETDb.TADONETNumericField
    {
        /// <summary>
        /// Limits of the underlying column type, set by SetFieldType; they stay zero until that
        /// method has run, so MinValue and MaxValue can then only be set to zero.
        /// </summary>
        internal System.Int64 typeMinValue;
        internal System.Int64 typeMaxValue;
        /// <summary>
        /// User limits behind MinValue and MaxValue; while both are zero, SetAsLargeint skips range
        /// checking entirely.
        /// </summary>
        internal System.Int64 minBound;
        internal System.Int64 maxBound;
        /// <summary>
        /// Raises RangeError when value lies outside the inclusive range min to max, converting all
        /// three numbers to double for the message. Example: value 150 with min 0 and max 100
        /// reports 150, 0, 100.
        /// </summary>
        internal void CheckRange(System.Int64 value, System.Int64 min, System.Int64 max)
        {
            System.Double valueAsFloat;
            System.Double minAsFloat;
            System.Double maxAsFloat;
            if ((value < min) || (value > max))
                this.RangeError(valueAsFloat = System.Convert.ToDouble(value), minAsFloat = System.Convert.ToDouble(min), maxAsFloat = System.Convert.ToDouble(max));
        }
        
        /// <summary>
        /// The new upper limit must itself fit the column type: for ftSmallint, setting 40000 fails
        /// because it exceeds 32767, and maxBound is then left unchanged if the error throws.
        /// </summary>
        internal void SetMaxValue(System.Int64 value)
        {
            this.CheckRange(value, this.typeMinValue, this.typeMaxValue);
            this.maxBound = value;
        }
        
        /// <summary>
        /// Checked against the column type's range like SetMaxValue before being stored.
        /// </summary>
        internal void SetMinValue(System.Int64 value)
        {
            this.CheckRange(value, this.typeMinValue, this.typeMaxValue);
            this.minBound = value;
        }
        
        /// <summary>
        /// Produces a byte image sized to the column type using BitConverter, so the byte order
        /// follows the machine's endianness. ftSmallint and ftWord give 2 bytes, ftLargeint gives
        /// 8, and every other type gives 4 from the Int32 value.
        /// </summary>
        protected internal override System.Byte[] GetAsByteArray()
        {
            Elrevia.Vcl.Db.TFieldType fieldType;
            System.Byte[] Result = default(System.Byte[]);
            switch (fieldType = this.DataType)
            {
                case Elrevia.Vcl.Db.TFieldType.ftSmallint:
                    
                    Result = System.BitConverter.GetBytes((System.Int16)this.GetAsInteger());
                    break;
                case Elrevia.Vcl.Db.TFieldType.ftWord:
                    
                    // ftWord is written as unsigned 16 bits, so 65535 becomes two 0xFF bytes
                    // rather than being treated as out of range.
                    Result = System.BitConverter.GetBytes((System.UInt16)this.GetAsInteger());
                    break;
                default:
                    if ((fieldType == Elrevia.Vcl.Db.TFieldType.ftLargeint))
                        Result = System.BitConverter.GetBytes(this.GetAsLargeint());
                    else
                        Result = System.BitConverter.GetBytes(this.GetAsInteger());
                    break;
            }
            return Result;
        }
        
        /// <summary>
        /// Reads through GetAsLargeint so that 64-bit values are not cut to 32 bits before
        /// conversion.
        /// </summary>
        protected internal override System.Double GetAsFloat()
        {
            return System.Convert.ToDouble(this.GetAsLargeint());
        }
        
        /// <summary>
        /// Returns 0 when there is no data; otherwise the 64-bit value is cast down to Int32.
        /// </summary>
        protected internal override System.Int32 GetAsInteger()
        {
            System.Int64 i = default(System.Int64);
            if ((this.GetValue(ref i) == true))
                return ((System.Int32)(i));
            else
                return 0;
        }
        
        /// <summary>
        /// Full-width read used by AsLargeInt, Value and GetAsFloat; no data yields 0.
        /// </summary>
        protected internal System.Int64 GetAsLargeint()
        {
            System.Int64 i = default(System.Int64);
            System.Boolean DataAvailable = default(System.Boolean);
            if ((DataAvailable = this.GetValue(ref i)) == false)
                i = 0;
            return i;
        }
        
        /// <summary>
        /// No data gives an empty string rather than "0", so a null column can be told apart from a
        /// stored zero.
        /// </summary>
        protected internal override System.String GetAsString()
        {
            System.Int64 i = default(System.Int64);
            if ((this.GetValue(ref i) == true))
                return Elrevia.Vcl.SysUtils.Unit.IntToStr(i);
            else
                return "";
        }
        
        /// <summary>
        /// Fixed byte sizes per column type: 2 for ftSmallint and ftWord, 4 for ftInteger and
        /// ftAutoInc, 8 for ftLargeint. Any other type falls back to the Size property.
        /// </summary>
        protected internal override System.Int32 GetDataSize()
        {
            switch (this.DataType)
            {
                case Elrevia.Vcl.Db.TFieldType.ftSmallint:
                case Elrevia.Vcl.Db.TFieldType.ftWord:
                    
                    return 2;
                case Elrevia.Vcl.Db.TFieldType.ftInteger:
                case Elrevia.Vcl.Db.TFieldType.ftAutoInc:
                    
                    return 4;
                case Elrevia.Vcl.Db.TFieldType.ftLargeint:
                    
                    return 8;
                default: break;
            }
            return this.Size;
        }
        
        /// <summary>
        /// Large integers get a default display width of 15; all other types keep the inherited
        /// width.
        /// </summary>
        protected internal override System.Int32 GetDefaultWidth()
        {
            if ((this.DataType == Elrevia.Vcl.Db.TFieldType.ftLargeint))
                return 15;
            else
                return base.GetDefaultWidth();
        }
        
        /// <summary>
        /// Builds display or edit text; no data gives an empty string.
        /// </summary>
        protected internal override void GetText(ref System.String Text, System.Boolean DisplayText)
        {
            System.Int64 i = default(System.Int64);
            if ((this.GetValue(ref i) == true))
            {
                System.String FormatToUse;
                // Display requests, and edit requests while the edit format is empty, both use the
                // display format. Example: DisplayText false with EditFormat "0.00" picks "0.00".
                if ((DisplayText == true) || (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(this.editFormatValue, "") == 0))
                    FormatToUse = this.displayFormatValue;
                else
                    FormatToUse = this.editFormatValue;
                // With no format the number is printed plainly; otherwise it is converted to
                // double and passed to FormatFloat, so 1234 with "#,##0" prints as grouped digits.
                if ((Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(FormatToUse, "") == 0))
                    Text = Elrevia.Vcl.SysUtils.Unit.IntToStr(i);
                else
                    Text = Elrevia.Vcl.SysUtils.Unit.FormatFloat(FormatToUse, System.Convert.ToDouble(i));
            }
            else
                Text = "";
        }
        
        /// <summary>
        /// Shared reader for every getter: returns false when GetData reports no data, leaving
        /// Value untouched; otherwise converts the stored variant to Int64.
        /// </summary>
        protected internal System.Boolean GetValue(ref System.Int64 Value)
        {
            System.Boolean Result = false;
            System.Object v = default(System.Object);
            Result = this.GetData(ref v);
            if (Result == true)
            {
                Value = Elrevia.Vcl.Variants.VariantHelper.op_Implicit(v);
            }
            return Result;
        }
        
        /// <summary>
        /// Accepts a byte image only of length 1, 2, 4 or 8; null counts as length 0 and takes the
        /// error branch.
        /// </summary>
        protected internal override void SetAsByteArray([System.Runtime.InteropServices.In] System.Byte[] Value)
        {
            System.Int64 i = 0L;
            switch ((Value != null ? Value.Length : 0))
            {
                case 1:
                    
                    // A single byte is read as unsigned, giving 0 to 255.
                    i = Value[0];
                    break;
                case 2:
                    
                    // Two bytes are read as signed Int16, so the two 0xFF bytes written for an
                    // ftWord 65535 read back here as -1.
                    i = System.BitConverter.ToInt16(Value, 0);
                    break;
                case 4:
                    
                    i = System.BitConverter.ToInt32(Value, 0);
                    break;
                case 8:
                    
                    i = System.BitConverter.ToInt64(Value, 0);
                    break;
                // Any other length, such as 3, reports SInvalidVarByteArray with the field's
                // DisplayName.
                default:
                    
                    Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SInvalidVarByteArray"), new object[] {base.DisplayName}, null);
                    break;
            }
            // Stored as a boxed Int64 without passing through SetAsLargeint, so MinValue and
            // MaxValue are not checked here.
            this.SetData((System.Object)(i));
        }
        
        /// <summary>
        /// Math.Round with its default midpoint rounding sends halves to the even neighbour: 2.5
        /// stores 2 and 3.5 stores 4.
        /// </summary>
        protected internal override void SetAsFloat(System.Double Value)
        {
            this.SetAsLargeint(System.Convert.ToInt64(System.Math.Round(Value)));
        }
        
        /// <summary>
        /// Widened to Int64 and routed through SetAsLargeint so that the MinValue and MaxValue
        /// check applies.
        /// </summary>
        protected internal override void SetAsInteger(System.Int32 Value)
        {
            this.SetAsLargeint(Value);
        }
        
        /// <summary>
        /// Central writer for integer values: when either user limit is nonzero the value must lie
        /// within minBound to maxBound inclusive. Example: MinValue 0 and MaxValue 100 reject 150;
        /// both limits zero accept any value.
        /// </summary>
        protected internal void SetAsLargeint(System.Int64 Value)
        {
            if (!(this.minBound == 0L) || !(this.maxBound == 0L))
                this.CheckRange(Value, this.minBound, this.maxBound);
            this.SetData((System.Object)(Value));
        }
        
        /// <summary>
        /// Variants are converted to Int64 and go through the same range check as typed writes.
        /// </summary>
        protected internal override void SetVarValue([System.Runtime.InteropServices.In()] [Elrevia.Vcl.Variants.Variant] System.Object Value)
        {
            this.SetAsLargeint(Elrevia.Vcl.Variants.VariantHelper.op_Implicit(Value));
        }
        
        /// <summary>
        /// Accepts only the four integer column types and records their natural limits; any other
        /// type leaves DataType and the limits unchanged.
        /// </summary>
        public override void SetFieldType(Elrevia.Vcl.Db.TFieldType Value)
        {
            switch (Value)
            {
                case Elrevia.Vcl.Db.TFieldType.ftInteger:
                case Elrevia.Vcl.Db.TFieldType.ftAutoInc:
                    
                    base.SetDataType(Value);
                    this.typeMinValue = -2147483648L;
                    this.typeMaxValue = 2147483647L;
                    break;
                case Elrevia.Vcl.Db.TFieldType.ftLargeint:
                    
                    base.SetDataType(Elrevia.Vcl.Db.TFieldType.ftLargeint);
                    // The minimum Int64 is written as the largest negative literal minus one
                    // because -9223372036854775808 cannot be written as a single long literal.
                    this.typeMinValue = -9223372036854775807L - 1;
                    this.typeMaxValue = 9223372036854775807L;
                    break;
                case Elrevia.Vcl.Db.TFieldType.ftSmallint:
                    
                    base.SetDataType(Elrevia.Vcl.Db.TFieldType.ftSmallint);
                    this.typeMinValue = -32768L;
                    this.typeMaxValue = 32767L;
                    break;
                case Elrevia.Vcl.Db.TFieldType.ftWord:
                    
                    base.SetDataType(Elrevia.Vcl.Db.TFieldType.ftWord);
                    this.typeMinValue = 0L;
                    this.typeMaxValue = 65535L;
                    break;
            }
        }
        
        /// <summary>
        /// Both AsLargeInt and Value read and write through the same 64-bit path as GetAsLargeint
        /// and SetAsLargeint.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute((System.Boolean)(false))]
        public System.Int64 AsLargeInt
        {
            get
            {
                return this.GetAsLargeint();
            }
            set
            {
                this.SetAsLargeint(value);
            }
        }
        
        [System.ComponentModel.BrowsableAttribute((System.Boolean)(false))]
        public System.Int64 Value
        {
            get
            {
                return this.GetAsLargeint();
            }
            set
            {
                this.SetAsLargeint(value);
            }
        }
        
        /// <summary>
        /// Zero for both MinValue and MaxValue means no user range; see SetAsLargeint.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute((System.Int64)0)]
        [System.ComponentModel.BrowsableAttribute((System.Boolean)(true))]
        public System.Int64 MaxValue
        {
            get
            {
                return this.maxBound;
            }
            set
            {
                this.SetMaxValue(value);
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute((System.Int64)0)]
        [System.ComponentModel.BrowsableAttribute((System.Boolean)(true))]
        public System.Int64 MinValue
        {
            get
            {
                return this.minBound;
            }
            set
            {
                this.SetMinValue(value);
            }
        }
        
        static TADONETIntegerField()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }
    
    public partial class TADONETBinaryField : Elrevia.Vcl.ADONETDb.TADONETField
    {
        /// <summary>
        /// Returns the stored bytes as they are when the data is already a byte array; other stored
        /// objects are turned into bytes by StructureToBytes.
        /// </summary>
        protected internal override System.Byte[] GetAsByteArray()
        {
            System.Byte[] Result = default(System.Byte[]);
            System.Object o = default(System.Object);
            // When there is no data the result is a new zero-length array, not null, so callers
            // can read Length directly.
            if ((this.GetData(ref o) == false))
            {
                System.Byte[] source = Result;
                System.Byte[] destination = new System.Byte[0];
                if (source != null)
                {
                    System.Int32 length = default(System.Int32);
                    if ((length = source.Length) > 0)
                        length = 0;
                    if (length > 0)
                        System.Array.Copy(source, destination, length);
                }
                Result = destination;
            }
            else if (o.GetType().Equals(typeof(System.Byte[])) == true)
                Result = o as System.Byte[];
            else
                Result = Elrevia.Vcl.WinUtils.Unit.StructureToBytes(o);
            // The array returned for stored bytes is the same object GetData produced.
            return Result;
        }
        
        /// <summary>
        /// Empty or missing bytes give an empty string; otherwise StringOf turns the bytes into
        /// text.
        /// </summary>
        protected internal override System.String GetAsString()
        {
            System.Byte[] b = this.GetAsByteArray();
            if ((b != null ? b.Length : 0) == 0)
                return "";
            else
                return Elrevia.Delphi.System.Unit.StringOf(b);
        }
        
        /// <summary>
        /// Display and edit text both come from the base class's GetAsString, not the
        /// byte-to-string override above.
        /// </summary>
        protected internal override void GetText(ref System.String Text, System.Boolean DisplayText)
        {
            Text = base.GetAsString();
        }
        
        /// <summary>
        /// Wraps the byte array from GetAsByteArray, which may be zero-length for no data, as a
        /// variant.
        /// </summary>
        [return: Elrevia.Vcl.Variants.Variant()]
        protected internal override System.Object GetAsVariant()
        {
            System.Object Result = null;
            Result = (System.Object)(Elrevia.Vcl.Variants.VariantHelper.op_Implicit(this.GetAsByteArray()));
            return Result;
        }
        
        /// <summary>
        /// Uses Size when it is positive, else 256; ftVarBytes adds 2 more bytes. Example: Size 0
        /// with ftVarBytes gives 256 + 2 = 258.
        /// </summary>
        protected internal override System.Int32 GetDataSize()
        {
            System.Int32 Result = default(System.Int32);
            if ((this.Size > 0))
                Result = this.Size;
            else
                Result = 256;
            if ((this.DataType == Elrevia.Vcl.Db.TFieldType.ftVarBytes))
                Result = Result + 2;
            return Result;
        }
        
        /// <summary>
        /// Stores the array reference itself; nothing is copied or checked against Size.
        /// </summary>
        protected internal override void SetAsByteArray([System.Runtime.InteropServices.In] System.Byte[] Value)
        {
            this.SetData((System.Object)(Value as System.Object));
        }
        
        /// <summary>
        /// An empty string clears the field instead of storing a zero-length array; any other text
        /// is turned into bytes by BytesOf and stored through SetAsByteArray.
        /// </summary>
        protected internal override void SetAsString([System.Runtime.InteropServices.In] System.String Value)
        {
            if ((Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(Value, "") == 0))
                this.Clear();
            else
            {
                System.Byte[] b = Elrevia.Delphi.System.Unit.BytesOf(Value);
                this.SetAsByteArray(b);
            }
        }
        
        /// <summary>
        /// Text cannot be assigned to a binary field; the exception built by AccessError is thrown.
        /// </summary>
        protected internal override void SetText([System.Runtime.InteropServices.In] System.String Value)
        {
            throw this.AccessError("Text");
        }
        
        /// <summary>
        /// Only byte arrays are accepted as variants; any other value reports SInvalidVarByteArray
        /// with the field's DisplayName.
        /// </summary>
        protected internal override void SetVarValue([System.Runtime.InteropServices.In()] [Elrevia.Vcl.Variants.Variant] System.Object Value)
        {
            if (Value is System.Byte[])
                this.SetAsByteArray(Value as System.Byte[]);
            else
                Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SInvalidVarByteArray"), new object[] {base.DisplayName}, null);
        }
        
        /// <summary>
        /// New binary fields start as ftBytes; SetFieldType can later switch them to another type
        /// in the accepted range.
        /// </summary>
        public TADONETBinaryField(System.ComponentModel.Component AOwner) : base(AOwner)
        {
            base.SetDataType(Elrevia.Vcl.Db.TFieldType.ftBytes);
        }
        
        public override void SetFieldType(Elrevia.Vcl.Db.TFieldType Value)
        {
            // Accepts only types whose enum values lie from ftBytes to ftVarBytes inclusive; any
            // other value is ignored.
            if ((Value >= Elrevia.Vcl.Db.TFieldType.ftBytes) && (Value <= Elrevia.Vcl.Db.TFieldType.ftVarBytes))
                base.SetDataType(Value);
        }
        
        static TADONETBinaryField()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }
    
    public partial class TADONETGuidField : Elrevia.Vcl.ADONETDb.TADONETField
    {
        /// <summary>
        /// Yields the 16-byte form of the GUID, including for no data, where GetAsGuid returns
        /// Guid.Empty.
        /// </summary>
        protected internal override System.Byte[] GetAsByteArray()
        {
            return this.GetAsGuid().ToByteArray();
        }
        
        /// <summary>
        /// Converts whatever GetData holds: a Guid is unboxed, a byte array goes to the Guid
        /// constructor, which needs exactly 16 bytes, and any other object is parsed from its
        /// ToString text by StringToGUID. No data gives Guid.Empty.
        /// </summary>
        protected internal System.Guid GetAsGuid()
        {
            System.Guid Result = default(System.Guid);
            System.Object o = default(System.Object);
            if ((this.GetData(ref o) == true))
                if (o is System.Guid)
                    Result = (System.Guid)(o);
                else if (o.GetType().Equals(typeof(System.Byte[])) == true)
                    Result = new System.Guid(o as System.Byte[]);
                else
                    Result = Elrevia.Vcl.SysUtils.Unit.StringToGUID(o.ToString());
            else
                Result = System.Guid.Empty;
            return Result;
        }
        
        protected internal override System.String GetAsString()
        {
            System.String Result = null;
            System.Guid sGID = default(System.Guid);
            // Guid.Empty, which GetAsGuid also returns for no data, is shown as an empty string;
            // any other GUID is formatted by GUIDToString.
            if ((sGID = this.GetAsGuid()) == System.Guid.Empty)
                Result = "";
            else
                Result = Elrevia.Vcl.SysUtils.Unit.GUIDToString(sGID);
            return Result;
        }
        
        /// <summary>
        /// Reports a fixed data size of 39 for every GUID field, whatever Size holds.
        /// </summary>
        protected internal override System.Int32 GetDataSize()
        {
            return 39;
        }
        
        /// <summary>
        /// The Guid constructor requires a 16-byte array and throws for any other length, including
        /// null.
        /// </summary>
        protected internal override void SetAsByteArray([System.Runtime.InteropServices.In] System.Byte[] Value)
        {
            this.SetData((System.Object)(new System.Guid(Value)));
        }
        
        /// <summary>
        /// Stores the boxed Guid; AsGuid, Value and SetAsString all write through here.
        /// </summary>
        protected internal void SetAsGuid([System.Runtime.InteropServices.In] System.Guid Value)
        {
            this.SetData((System.Object)(Value));
        }
        
        /// <summary>
        /// The text is parsed by StringToGUID before being stored, so invalid text fails during
        /// parsing and nothing is written.
        /// </summary>
        protected internal override void SetAsString([System.Runtime.InteropServices.In] System.String Value)
        {
            this.SetAsGuid(Elrevia.Vcl.SysUtils.Unit.StringToGUID(Value));
        }
        
        protected internal override void SetVarValue([System.Runtime.InteropServices.In()] [Elrevia.Vcl.Variants.Variant] System.Object Value)
        {
            if (System.Object.ReferenceEquals(typeof(System.Object), typeof(System.Byte[])) == true)
                this.SetAsByteArray(Value as System.Byte[]);
            else
                this.SetData(Value);
        }
        
        public TADONETGuidField(System.ComponentModel.Component AOwner) : base(AOwner)
        {
            base.SetDataType(Elrevia.Vcl.Db.TFieldType.ftGuid);
        }
        
        [System.ComponentModel.BrowsableAttribute((System.Boolean)(false))]
        public System.Guid Value
        {
            get
            {
                return this.GetAsGuid();
            }
            [param: System.Runtime.InteropServices.In()]
            set
            {
                this.SetAsGuid(value);
            }
        }
        
        [System.ComponentModel.BrowsableAttribute((System.Boolean)(false))]
        public System.Guid AsGuid
        {
            get
            {
                return this.GetAsGuid();
            }
            [param: System.Runtime.InteropServices.In()]
            set
            {
                this.SetAsGuid(value);
            }
        }
        
        static TADONETGuidField()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }
    
    public partial class TADONETObjectField : Elrevia.Vcl.ADONETDb.TADONETField
    {
        /// <summary>
        /// Starts from an initialised BCD, converts the variant into it, then calls CloneDigits on
        /// the result before returning it.
        /// </summary>
        protected internal override Elrevia.Vcl.FMTBcd.TBcd GetAsBCD()
        {
            Elrevia.Vcl.FMTBcd.TBcd Result = default(Elrevia.Vcl.FMTBcd.TBcd);
            Result.__Initialize__();
            Result = Elrevia.Vcl.FMTBcd.TBcd.op_Implicit(this.GetAsVariant());
            Result.CloneDigits();
            return Result;
        }
        
        /// <summary>
        /// Like every getter in this class, it reads the stored variant through GetAsVariant and
        /// relies on the implicit conversion to the requested type, so the conversion rules decide
        /// what happens with null or mismatched values.
        /// </summary>
        protected internal override System.Boolean GetAsBoolean()
        {
            System.Boolean Result = default(System.Boolean);
            Result = Elrevia.Vcl.Variants.VariantHelper.op_Implicit(this.GetAsVariant());
            return Result;
        }
        
        protected internal override Elrevia.Delphi.System.Currency GetAsCurrency()
        {
            Elrevia.Delphi.System.Currency Result = default(Elrevia.Delphi.System.Currency);
            Result = Elrevia.Vcl.Variants.VariantHelper.op_Implicit(this.GetAsVariant());
            return Result;
        }
        
        protected internal override Elrevia.Delphi.System.TDateTime GetAsDateTime()
        {
            Elrevia.Delphi.System.TDateTime Result = default(Elrevia.Delphi.System.TDateTime);
            Result = Elrevia.Vcl.Variants.VariantHelper.op_Implicit(this.GetAsVariant());
            return Result;
        }
        
        protected internal override System.Double GetAsFloat()
        {
            System.Double Result = 0;
            Result = Elrevia.Vcl.Variants.VariantHelper.op_Implicit(this.GetAsVariant());
            return Result;
        }
        
        protected internal override System.Int32 GetAsInteger()
        {
            System.Int32 Result = default(System.Int32);
            Result = Elrevia.Vcl.Variants.VariantHelper.op_Implicit(this.GetAsVariant());
            return Result;
        }
        
        protected internal override Elrevia.Vcl.SqlTimSt.TSQLTimeStamp GetAsSqlTimeStamp()
        {
            Elrevia.Vcl.SqlTimSt.TSQLTimeStamp Result = default(Elrevia.Vcl.SqlTimSt.TSQLTimeStamp);
            Result = Elrevia.Vcl.SqlTimSt.TSQLTimeStamp.op_Implicit(this.GetAsVariant());
            return Result;
        }
        
        protected internal override System.String GetAsString()
        {
            System.String Result = null;
            Result = Elrevia.Vcl.Variants.Unit.VarToStr(this.GetAsVariant());
            return Result;
        }
        
        /// <summary>
        /// BCD values are stored as their string form through SetAsString, not as a number.
        /// </summary>
        protected internal override void SetAsBCD([System.Runtime.InteropServices.In] Elrevia.Vcl.FMTBcd.TBcd Value)
        {
            SetAsString(Value.ToString());
        }
        
        protected internal override void SetAsBoolean(System.Boolean Value)
        {
            this.SetData((System.Object)Value);
        }
        
        /// <summary>
        /// Currency is stored as a boxed decimal.
        /// </summary>
        protected internal override void SetAsCurrency(Elrevia.Delphi.System.Currency Value)
        {
            this.SetData((System.Object)(System.Decimal)Value);
        }
        
        /// <summary>
        /// TDateTime is read as a double and turned into a DateTime with DateTime.FromOADate, which
        /// takes the OLE Automation date format.
        /// </summary>
        protected internal override void SetAsDateTime(Elrevia.Delphi.System.TDateTime Value)
        {
            this.SetData((System.Object)(System.DateTime.FromOADate((System.Double)Value)));
        }
        
        protected internal override void SetAsFloat(System.Double Value)
        {
            this.SetData((System.Object)Value);
        }
        
        protected internal override void SetAsInteger(System.Int32 Value)
        {
            this.SetData((System.Object)Value);
        }
        
        /// <summary>
        /// The timestamp is stored as the string from its ToString call with an empty format,
        /// through SetAsString.
        /// </summary>
        protected internal override void SetAsSQLTimeStamp([System.Runtime.InteropServices.In] Elrevia.Vcl.SqlTimSt.TSQLTimeStamp Value)
        {
            System.String s = Value.ToString("");
            SetAsString(s);
        }
        
        /// <summary>
        /// Strings are stored unchanged as the variant value; null is passed on as null.
        /// </summary>
        protected internal override void SetAsString([System.Runtime.InteropServices.In] System.String Value)
        {
            this.SetData((System.Object)(Value as System.Object));
        }
        
        protected internal override void SetVarValue([System.Runtime.InteropServices.In()] [Elrevia.Vcl.Variants.Variant] System.Object Value)
        {
            this.SetData((System.Object)Value);
        }
        
        /// <summary>
        /// Variant fields hold whatever object the setters store, so the data type is fixed to
        /// ftVariant.
        /// </summary>
        public TADONETObjectField(System.ComponentModel.Component AOwner) : base(AOwner)
        {
            base.SetDataType(Elrevia.Vcl.Db.TFieldType.ftVariant);
        }
        
        static TADONETObjectField()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }
}
