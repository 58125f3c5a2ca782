/*
 * Holds one query parameter: a variant value plus a declared field type, null flag, bound flag,
 * direction, size, precision and scale. The typed AsXxx setters stamp the field type first and
 * then go through the Value setter, whose SetAsVariant updates the null and bound flags and infers
 * a type only while it is still ftUnknown. The getters read the variant back, with a zero, false
 * or empty default when null. GetDataSize and GetData turn the value into a raw native buffer laid
 * out by field type, and the two SetData overloads read such a buffer back, so their type cases,
 * sizes and layouts must stay in step. Reads of type, direction and value go through ResolveParam,
 * which caches the parameter they act on.
 */
namespace Elrevia.Vcl.Db;

using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.DBConsts;
using Elrevia.Vcl.FMTBcd;
using Elrevia.Vcl.SqlTimSt;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Variants;
using System;
using System.ComponentModel;

public partial class TParam : TCollectionItem
{
    /// <summary>
    /// Cached result of ResolveParam; null until its first call and never reset afterwards, not
    /// even when Name changes.
    /// </summary>
    internal TParam ResolvedParam;
    
    /// <summary>
    /// Backing text for NativeStr; it starts empty and nothing else in this class reads or writes
    /// it.
    /// </summary>
    internal string nativeStrText;
    
    /// <summary>
    /// The value as a variant; Unassigned after construction or Clear, and read raw by AssignTo,
    /// GetData and the typed getters.
    /// </summary>
    internal object variantValue;
    
    /// <summary>
    /// Backing stores for Precision and NumericScale; AssignFieldValue fills NumericScale from a
    /// BCD field's Size.
    /// </summary>
    internal int precisionValue;
    
    internal int numericScaleValue;
    
    /// <summary>
    /// Set by Clear and by SetAsVariant on a clear or null value; GetIsNull ORs it with a check of
    /// the variant itself, so either one makes the param null.
    /// </summary>
    internal bool nullFlag;
    
    internal string paramName;
    
    /// <summary>
    /// Declared type. Writing this field directly, as the AsXxx setters do, skips the clearing that
    /// writing DataType triggers through SetDataType.
    /// </summary>
    internal TFieldType fieldType;
    
    /// <summary>
    /// True once a non-clear value is set, so a null value still counts as bound; stored_Value
    /// reads it.
    /// </summary>
    internal bool isBound;
    
    internal TParamType paramKind;
    
    internal int sizeValue;
    
    /// <summary>
    /// Finds the param that type, direction and value act on: the collection's ParamByName match
    /// when this item has a collection and a name, otherwise this item. The constructor's ParamType
    /// assignment calls this while Name is still empty, so the cache holds this item itself and a
    /// later rename does not change it.
    /// </summary>
    internal TParam ResolveParam() {
        if (this.ResolvedParam == null) {
            if ((this.Collection != null) 
                    && !string.IsNullOrEmpty(this.Name)) {
                this.ResolvedParam = (this.Collection as TParams).ParamByName(this.Name);
            }
            else {
                this.ResolvedParam = this;
            }
        }
        
        return this.ResolvedParam;
    }
    
    /// <summary>
    /// A free-standing param has no dataset; otherwise the owning TParams supplies it, for
    /// SetDataType's design-state check and for the error calls.
    /// </summary>
    internal TDataSet GetDataSet2() {
        
        if ((Collection == null)) {
            return null;
        }
        
        return (Collection as TParams).GetDataSet();
    }
    
    internal bool IsBound() {
        
        return Bound;
    }
    
    /// <summary>
    /// Type and direction are read and written on the resolved param rather than on this item's own
    /// fields.
    /// </summary>
    internal TFieldType GetDataType() {
        
        return this.ResolveParam().fieldType;
    }
    
    internal TParamType GetParamType() {
        
        return this.ResolveParam().paramKind;
    }
    
    internal void SetParamType(TParamType Value) {
        this.ResolveParam().paramKind = Value;
    }
    
    /// <summary>
    /// Copies type, value, flags and sizes from another param; a null Param leaves this one
    /// unchanged.
    /// </summary>
    protected internal void AssignParam(TParam Param) {
        if ((Param != null)) {
            // Writes fieldType directly so the incoming type does not trigger SetDataType's clear,
            // and so the Value assignment below sees a known type and skips inference.
            this.fieldType = Param.DataType;
            // A null source is copied by clearing rather than by copying its variant.
            if (Param.IsNull) {
                this.Clear();
            }
            else {
                this.Value = Param.variantValue;
            }
            
            // Copied after the value because SetAsVariant resets isBound from the value it
            // receives.
            this.isBound = Param.Bound;
            this.Name = Param.Name;
            // An explicit direction already on this param wins; only ptUnknown is replaced.
            if ((this.ParamType == TParamType.ptUnknown)) {
                this.ParamType = Param.ParamType;
            }
            
            this.Size = Param.Size;
            this.Precision = Param.Precision;
            this.NumericScale = Param.NumericScale;
        }
    }
    
    /// <summary>
    /// A TField target receives the raw variant; any other target goes to the base implementation.
    /// </summary>
    protected internal override void AssignTo(MarshalByRefObject Dest) {
        
        if (Dest is TField) {
            (Dest as TField).Value = this.variantValue;
        }
        else {
            base.AssignTo(Dest);
        }
    }
    
    /// <summary>
    /// A null param yields an empty BCD, otherwise the variant is converted; CloneDigits runs on
    /// either result, and the AsFMTBCD getter runs it once more.
    /// </summary>
    protected internal TBcd GetAsFMTBCD() {
        
        TBcd Result = default;
        
        if (this.IsNull) {
            Result = TBcd.Empty();
            Result.CloneDigits();
        }
        else {
            Result = TBcd.op_Implicit(this.variantValue);
            Result.CloneDigits();
        }
        return Result;
    }
    
    /// <summary>
    /// As with the other typed getters, a null param reads as the type's zero value instead of
    /// raising; a non-null one goes through VariantHelper's implicit conversion to Currency.
    /// </summary>
    protected internal Currency GetAsBCD() {
        
        Currency Result;
        
        if (this.IsNull) {
            Result = (Currency)0;
        }
        else {
            Result = VariantHelper.op_Implicit(this.variantValue);
        }
        return Result;
    }
    
    protected internal bool GetAsBoolean() {
        
        bool Result;
        
        if (this.IsNull) {
            Result = false;
        }
        else {
            // Convert.ToBoolean on the variant, so a string must parse as true or false and a
            // number is true when non-zero.
            Result = System.Convert.ToBoolean(this.variantValue);
        }
        return Result;
    }
    
    /// <summary>
    /// Backs AsDate, AsTime and AsDateTime alike, so all three return the whole TDateTime whatever
    /// type was set.
    /// </summary>
    protected internal TDateTime GetAsDateTime() {
        
        TDateTime Result;
        
        if (this.IsNull) {
            Result = (TDateTime)0;
        }
        else {
            Result = VariantHelper.op_Implicit(this.variantValue);
        }
        return Result;
    }
    
    /// <summary>
    /// Null gives TSQLTimeStamp.Empty() rather than a converted zero.
    /// </summary>
    protected internal TSQLTimeStamp GetAsSQLTimeStamp() {
        
        TSQLTimeStamp Result;
        
        if (this.IsNull) {
            Result = TSQLTimeStamp.Empty();
        }
        else {
            Result = TSQLTimeStamp.op_Implicit(this.variantValue);
        }
        return Result;
    }
    
    protected internal Currency GetAsCurrency() {
        
        Currency Result;
        
        if (this.IsNull) {
            Result = (Currency)0;
        }
        else {
            Result = VariantHelper.op_Implicit(this.variantValue);
        }
        return Result;
    }
    
    protected internal double GetAsFloat() {
        
        double Result;
        
        if (this.IsNull) {
            Result = 0;
        }
        else {
            Result = System.Convert.ToDouble(this.variantValue);
        }
        return Result;
    }
    
    /// <summary>
    /// Backs AsInteger, AsSmallInt and AsWord; Convert.ToInt32 throws OverflowException outside
    /// Int32, e.g. for an ftLargeint value of 3000000000.
    /// </summary>
    protected internal int GetAsInteger() {
        
        int Result;
        
        if (this.IsNull) {
            Result = 0;
        }
        else {
            Result = System.Convert.ToInt32(this.variantValue);
        }
        return Result;
    }
    
    /// <summary>
    /// Unlike GetAsString this has no boolean case: a boolean value goes straight to VarToStr.
    /// </summary>
    protected internal string GetAsMemo() {
        
        string Result;
        
        if (this.IsNull) {
            Result = "";
        }
        else {
            Result = Elrevia.Vcl.Variants.Unit.VarToStr(this.variantValue);
        }
        return Result;
    }
    
    protected internal string GetAsString() {
        
        string Result;
        
        if (this.IsNull) {
            Result = "";
        }
        else {
            // A boolean param is rendered with the true and false resource strings from DBConsts
            // rather than VarToStr, so its text follows those resources; this also applies to
            // AsBlob and Text, which read through here.
            if (this.DataType == TFieldType.ftBoolean) {
                if (System.Convert.ToBoolean(this.variantValue)) {
                    Result = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:STextTrue");
                }
                else {
                    Result = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:STextFalse");
                }
            }
            else {
                Result = Elrevia.Vcl.Variants.Unit.VarToStr(this.variantValue);
            }
        }
        return Result;
    }
    
    /// <summary>
    /// Value is read from the resolved param, while IsNull and the typed getters read this item's
    /// own fields.
    /// </summary>
    [return: Variant()]
    protected internal object GetAsVariant() => ResolveParam().variantValue;
    
    /// <summary>
    /// A newly constructed param is null on both counts: nullFlag starts true and the variant
    /// Unassigned.
    /// </summary>
    protected internal bool GetIsNull() {
        return (this.nullFlag 
                    || (Elrevia.Vcl.Variants.Unit.VarIsNull(this.variantValue) 
                    || Elrevia.Vcl.Variants.Unit.VarIsClear(this.variantValue)));
    }
    
    /// <summary>
    /// Each typed setter stamps fieldType first, and SetAsVariant only infers a type while it is
    /// ftUnknown, so the type chosen here stands; e.g. AsCurrency = 5 leaves ftCurrency where Value
    /// = 5 on a fresh param would infer one from the variant's type code.
    /// </summary>
    protected internal void SetAsBCD([System.Runtime.InteropServices.In] Currency Value) {
        this.fieldType = TFieldType.ftBCD;
        this.Value = Value;
    }
    
    /// <summary>
    /// Wrapped as the FMTBcd custom variant, which SetAsVariant's inference also recognizes.
    /// </summary>
    protected internal void SetAsFMTBCD([System.Runtime.InteropServices.In] TBcd Value) {
        this.fieldType = TFieldType.ftFMTBcd;
        this.Value = Elrevia.Vcl.FMTBcd.Unit.VarFMTBcdCreate(Value);
    }
    
    /// <summary>
    /// The blob is held as a string; GetDataSize counts its characters and GetData writes one byte
    /// for each.
    /// </summary>
    protected internal void SetAsBlob([System.Runtime.InteropServices.In] string Value) {
        this.fieldType = TFieldType.ftBlob;
        this.Value = Value;
    }
    
    protected internal void SetAsBoolean(bool Value) {
        this.fieldType = TFieldType.ftBoolean;
        this.Value = Value;
    }
    
    protected internal void SetAsCurrency([System.Runtime.InteropServices.In] Currency Value) {
        this.fieldType = TFieldType.ftCurrency;
        this.Value = Value;
    }
    
    protected internal void SetAsDate([System.Runtime.InteropServices.In] TDateTime Value) {
        this.fieldType = TFieldType.ftDate;
        this.Value = Value;
    }
    
    protected internal void SetAsDateTime([System.Runtime.InteropServices.In] TDateTime Value) {
        this.fieldType = TFieldType.ftDateTime;
        this.Value = Value;
    }
    
    /// <summary>
    /// Wrapped as the SQL time stamp custom variant, which GetAsSQLTimeStamp converts back.
    /// </summary>
    protected internal void SetAsSQLTimeStamp([System.Runtime.InteropServices.In] TSQLTimeStamp Value) {
        this.fieldType = TFieldType.ftTimeStamp;
        this.Value = Elrevia.Vcl.SqlTimSt.Unit.VarSQLTimeStampCreate(Value);
    }
    
    protected internal void SetAsFloat([System.Runtime.InteropServices.In] double Value) {
        this.fieldType = TFieldType.ftFloat;
        this.Value = Value;
    }
    
    protected internal void SetAsInteger(int Value) {
        this.fieldType = TFieldType.ftInteger;
        this.Value = Value;
    }
    
    protected internal void SetAsMemo([System.Runtime.InteropServices.In] string Value) {
        this.fieldType = TFieldType.ftMemo;
        this.Value = Value;
    }
    
    /// <summary>
    /// A param already typed ftFixedChar keeps that type; any other becomes ftString.
    /// </summary>
    protected internal void SetAsString([System.Runtime.InteropServices.In] string Value) {
        if ((this.fieldType != TFieldType.ftFixedChar)) {
            this.fieldType = TFieldType.ftString;
        }
        
        this.Value = Value;
    }
    
    /// <summary>
    /// No range check here; GetData later keeps only the low 16 bits.
    /// </summary>
    protected internal void SetAsSmallInt(int Value) {
        this.fieldType = TFieldType.ftSmallint;
        this.Value = Value;
    }
    
    protected internal void SetAsTime([System.Runtime.InteropServices.In] TDateTime Value) {
        this.fieldType = TFieldType.ftTime;
        this.Value = Value;
    }
    
    /// <summary>
    /// Updates flags and value only on the resolved param; when that is another item the call is
    /// forwarded to it.
    /// </summary>
    protected internal void SetAsVariant([System.Runtime.InteropServices.In] [Variant()] object Value) {
        if (object.Equals(this.ResolveParam(), this)) {
            // Only a clear value unbinds; a null value leaves the param bound and null, so
            // stored_Value still keeps it.
            this.isBound = !Elrevia.Vcl.Variants.Unit.VarIsClear(Value);
            this.nullFlag = (Elrevia.Vcl.Variants.Unit.VarIsClear(Value) 
                        || Elrevia.Vcl.Variants.Unit.VarIsNull(Value));
            // Inference runs only while the type is unknown, so a typed setter's or SetDataType's
            // choice is never overwritten; each listed variant type code maps to one field type.
            if ((this.fieldType == TFieldType.ftUnknown)) {
                switch (Elrevia.Vcl.Variants.Unit.VarType(Value)) {
                    case 2:
                    case 16:
                    case 17:
                        this.fieldType = TFieldType.ftSmallint;
                        break;
                    case 3:
                    case 18:
                        this.fieldType = TFieldType.ftInteger;
                        break;
                    case 6:
                    case 14:
                        this.fieldType = TFieldType.ftBCD;
                        break;
                    case 4:
                    case 5:
                    case 19:
                        this.fieldType = TFieldType.ftFloat;
                        break;
                    case 23:
                        this.fieldType = TFieldType.ftDateTime;
                        break;
                    case 11:
                        this.fieldType = TFieldType.ftBoolean;
                        break;
                    case 8:
                        if ((this.fieldType != TFieldType.ftFixedChar)) {
                            this.fieldType = TFieldType.ftString;
                        }
                        
                        break;
                    case 20:
                        this.fieldType = TFieldType.ftLargeint;
                        break;
                    case 0:
                    case 1:
                    default:
                        // Custom variant types have codes known only at run time, so the SQL time
                        // stamp and FMTBcd types are tested here; anything else stays ftUnknown,
                        // and GetData or GetDataSize then raise the unknown-type error.
                        if ((Elrevia.Vcl.Variants.Unit.VarType(Value) == Elrevia.Vcl.SqlTimSt.Unit.VarSQLTimeStamp())) {
                            this.fieldType = TFieldType.ftTimeStamp;
                        }
                        else {
                            if ((Elrevia.Vcl.Variants.Unit.VarType(Value) == Elrevia.Vcl.FMTBcd.Unit.VarFMTBcd())) {
                                this.fieldType = TFieldType.ftFMTBcd;
                            }
                            else {
                                this.fieldType = TFieldType.ftUnknown;
                            }
                        }
                        
                        break;
                }
            }
            
            // Stored as given after the type is settled; the value itself is not converted to the
            // inferred type.
            this.variantValue = Value;
        }
        else {
            ResolveParam().SetAsVariant(Value);
        }
    }
    
    /// <summary>
    /// Accepts any int; GetData keeps only the low 16 bits.
    /// </summary>
    protected internal void SetAsWord(int Value) {
        this.fieldType = TFieldType.ftWord;
        this.Value = Value;
    }
    
    /// <summary>
    /// Changing the type keeps the value only at design time: with a dataset in csDesigning state
    /// and a non-null value, the value is cast to the variant type Unit.SizeTable gives for the new
    /// type, otherwise it is cleared. E.g. at run time a param holding 5 set to ftString becomes
    /// null.
    /// </summary>
    protected internal void SetDataType(TFieldType Value) {
        this.ResolveParam().fieldType = Value;
        if (((this.DataSet != null) 
                    && (((int)(Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this.DataSet)) & ((int)(Elrevia.Vcl.Classes.TComponentState.csDesigning))) != 0)
                    && !this.ResolveParam().IsNull)) {
            // The table is indexed by the field type's ordinal; a VT of 10 skips the cast and
            // clears.
            ushort VT = Unit.SizeTable[((int)(Value))];
            if ((VT != 10)) {
                try {
                    object TempValue = null;
                    // The cast writes into a fresh temporary, so a failed cast leaves the stored
                    // variant as it was until the catch clears it.
                    Elrevia.Vcl.Variants.Unit.VarCast(ref TempValue, this.ResolveParam().variantValue, ((int)(VT)));
                    this.ResolveParam().variantValue = TempValue;
                }
                catch (System.Exception E) {
                    // Non-Exception throwables arrive wrapped in RuntimeWrappedException, and the
                    // wrapped object is stored instead.
                    object E_local = E is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)E).WrappedException : E;
                    Elrevia.Delphi.System.Unit.__n27183e02080b4dd4d85181a9 = E_local;
                    this.ResolveParam().Clear();
                    Elrevia.Delphi.System.Unit.__n27183e02080b4dd4d85181a9 = null;
                }
            }
            else {
                this.ResolveParam().Clear();
            }
        }
        else {
            this.ResolveParam().Clear();
        }
    }
    
    /// <summary>
    /// Goes through Value, so unlike AsString it infers a type only when none is set and otherwise
    /// keeps the current one.
    /// </summary>
    protected internal void SetText([System.Runtime.InteropServices.In] string Value) {
        this.Value = Value;
    }
    
    /// <summary>
    /// Falls back to the base collection item's display name while no name is set.
    /// </summary>
    protected internal override string GetDisplayName() {
        if (string.IsNullOrEmpty(this.paramName)) {
            return base.GetDisplayName();
        }
        
        return this.paramName;
    }
    
    protected internal TDataSet DataSet {
        get {
            return this.GetDataSet2();
        }
    }
    
    /// <summary>
    /// ParamType and DataType go through their setters, so ResolveParam and SetDataType's clear
    /// both run here; the field writes that follow give the starting state: unbound, null,
    /// Unassigned, sizes zero and empty native text.
    /// </summary>
    public TParam(TCollection Collection) : 
            base(Collection) {
        this.ParamType = TParamType.ptUnknown;
        this.DataType = TFieldType.ftUnknown;
        this.sizeValue = 0;
        this.precisionValue = 0;
        this.numericScaleValue = 0;
        this.variantValue = Elrevia.Vcl.Variants.Unit.Unassigned();
        this.isBound = false;
        this.nullFlag = true;
        this.nativeStrText = "";
    }
    
    /// <summary>
    /// The caller's direction replaces the ptUnknown set by the other constructor.
    /// </summary>
    public TParam(TParams AParams, TParamType AParamType) : 
            this(AParams) {
        this.ParamType = AParamType;
    }
    
    /// <summary>
    /// Source kinds are checked in order: param, field, string list, stream-persistable object,
    /// then base; a source that is both TStrings and IStreamPersist takes the string-list path.
    /// </summary>
    public override void Assign(MarshalByRefObject Source) {
        
        if (Source is TParam) {
            this.AssignParam(Source as TParam);
        }
        else {
            if (Source is TField) {
                this.AssignField(Source as TField);
            }
            else {
                if (Source is TStrings) {
                    TParam.AssignFromStrings(this, Source as TStrings);
                }
                else {
                    if (Source is Elrevia.Vcl.Classes.IStreamPersist) {
                        TParam.AssignFromStreamPersist(this, Source as Elrevia.Vcl.Classes.IStreamPersist);
                    }
                    else {
                        base.Assign(Source);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// The field's name becomes this param's name after type and value are copied.
    /// </summary>
    public void AssignField(TField Field) {
        if ((Field != null)) {
            this.AssignFieldValue(Field, Field.Value);
            this.Name = Field.FieldName;
        }
    }
    
    /// <summary>
    /// Takes type, size and scale from Field but the value from the separate Value argument, so a
    /// caller can pass a value other than the field's current one.
    /// </summary>
    public void AssignFieldValue(TField Field, [System.Runtime.InteropServices.In] [Variant()] object Value) {
        
        if ((Field != null)) {
            // Fixed-width string fields map to ftFixedChar; a memo field with Size above 255 is
            // sent as ftString, while one of 255 or less keeps ftMemo.
            if (((Field.DataType == TFieldType.ftString) 
                        && (Field as TStringField).FixedChar)) {
                this.DataType = TFieldType.ftFixedChar;
            }
            else {
                if (((Field.DataType == TFieldType.ftMemo) 
                            && (Field.Size > 255))) {
                    this.DataType = TFieldType.ftString;
                }
                else {
                    this.DataType = Field.DataType;
                }
            }
            
            // The DataType assignment above already cleared the value at run time; a null value
            // leaves it cleared, anything else is assigned and keeps the type just set.
            if (Elrevia.Vcl.Variants.Unit.VarIsNull(Value)) {
                this.Clear();
            }
            else {
                this.Value = Value;
            }
            
            // Size takes Field.DataSize, not Field.Size; for BCD and FMTBcd fields Field.Size goes
            // to NumericScale instead.
            this.Size = Field.DataSize;
            TFieldType FieldDataType = Field.DataType;
            if ((FieldDataType == TFieldType.ftBCD || FieldDataType == TFieldType.ftFMTBcd)) this.NumericScale = Field.Size;
            // Bound is forced on even when the field value was null.
            this.isBound = true;
        }
    }
    
    /// <summary>
    /// Type, direction and the bound flag stay as they are; only the value becomes null and
    /// Unassigned.
    /// </summary>
    public void Clear() {
        this.nullFlag = true;
        this.variantValue = Elrevia.Vcl.Variants.Unit.Unassigned();
    }
    
    /// <summary>
    /// Writes the value into unmanaged memory at Buffer in the native layout for DataType. No
    /// length is passed in, so the caller sizes the buffer from GetDataSize, whose counts these
    /// cases follow, e.g. 2 bytes for a boolean, 8 for a float, 34 for BCD. A null value is written
    /// as the getters' zero or empty default.
    /// </summary>
    public void GetData(IntPtr Buffer) {
        
        double TempDT;
        
        string TempStr;
        
        switch (this.DataType) {
            case TFieldType.ftUnknown:
                Unit.DatabaseErrorFmt(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SUnknownFieldType"), new object[]{this.Name}, this.DataSet);
                break;
            case TFieldType.ftString:
            case TFieldType.ftMemo:
            case TFieldType.ftFmtMemo:
            case TFieldType.ftOraClob:
            case TFieldType.ftFixedChar:
            case TFieldType.ftADT:
                // The trailing NUL is the extra byte GetDataSize adds to the text's byte count.
                TempStr = string.Concat(this.GetAsString(), "\0");
                System.Runtime.InteropServices.Marshal.Copy(Elrevia.Delphi.System.Unit.BytesOf(TempStr), 0, Buffer, (Elrevia.Delphi.System.Unit.BytesOf(TempStr)?.Length ?? 0));
                break;
            case TFieldType.ftSmallint:
                // Values outside Int16 keep only their low 16 bits: 70000 (0x11170) is written as
                // 0x1170, which is 4464.
                System.Runtime.InteropServices.Marshal.WriteInt16(Buffer, ((short)(this.GetAsInteger())));
                break;
            case TFieldType.ftInteger:
            case TFieldType.ftAutoInc:
                System.Runtime.InteropServices.Marshal.WriteInt32(Buffer, this.GetAsInteger());
                break;
            case TFieldType.ftLargeint:
                // Read straight from the variant since there is no 64-bit getter; null writes 0.
                System.Runtime.InteropServices.Marshal.WriteInt64(Buffer, this.IsNull ? 0 : System.Convert.ToInt64(this.variantValue));
                break;
            case TFieldType.ftWord:
                // Going through ushort keeps the bit pattern of values 32768 to 65535: 40000
                // becomes ushort 40000, then short -25536, both 0x9C40.
                System.Runtime.InteropServices.Marshal.WriteInt16(Buffer, ((short)(((ushort)(this.GetAsInteger())))));
                break;
            case TFieldType.ftBoolean:
                // Booleans take two bytes holding 1 or 0.
                System.Runtime.InteropServices.Marshal.WriteInt16(Buffer, ((short)(this.GetAsBoolean() ? 1 : 0)));
                break;
            case TFieldType.ftFloat:
            case TFieldType.ftCurrency:
                // Currency is written as a double too, which is how SetData reads ftCurrency back.
                System.Runtime.InteropServices.Marshal.WriteInt64(Buffer, BitConverter.DoubleToInt64Bits(this.GetAsFloat()));
                break;
            case TFieldType.ftBCD:
                // 34 bytes of the BCD image, for ftBCD as for ftFMTBcd; SetData reads the same 34
                // bytes back.
                System.Runtime.InteropServices.Marshal.Copy(TBcd.ToBytes(this.AsFMTBCD), 0, Buffer, 34);
                break;
            case TFieldType.ftDate:
                // Only the day part of the time stamp is written here, and only its time part for
                // ftTime below.
                System.Runtime.InteropServices.Marshal.WriteInt32(Buffer, Elrevia.Vcl.SysUtils.Unit.DateTimeToTimeStamp(this.AsDateTime).Date);
                break;
            case TFieldType.ftTime:
                System.Runtime.InteropServices.Marshal.WriteInt32(Buffer, Elrevia.Vcl.SysUtils.Unit.DateTimeToTimeStamp(this.AsDateTime).Time);
                break;
            case TFieldType.ftDateTime:
                // The time stamp's millisecond count stored as a double's bits; an infinite or NaN
                // count throws OverflowException instead of being written.
                TempDT = (double)Elrevia.Vcl.SysUtils.Unit.TimeStampToMSecs(Elrevia.Vcl.SysUtils.Unit.DateTimeToTimeStamp(this.AsDateTime));
                if (double.IsInfinity(TempDT) || double.IsNaN(TempDT)) {
                    throw new System.OverflowException();
                }
                System.Runtime.InteropServices.Marshal.WriteInt64(Buffer, BitConverter.DoubleToInt64Bits(TempDT));
                break;
            case TFieldType.ftBytes:
            case TFieldType.ftVarBytes:
                // Only an array value is copied, as many bytes as GetDataSize counts; any other
                // value writes nothing.
                if (Elrevia.Vcl.Variants.Unit.VarIsArray(this.variantValue)) {
                    System.Runtime.InteropServices.Marshal.Copy((this.variantValue as byte[]), 0, Buffer, ((this.variantValue as byte[]))?.Length ?? 0);
                }
                break;
            case TFieldType.ftBlob:
            case TFieldType.ftGraphic:
            case TFieldType.ftParadoxOle:
            case TFieldType.ftDBaseOle:
            case TFieldType.ftTypedBinary:
            case TFieldType.ftOraBlob:
                // One byte a character, as GetDataSize counts them.
                TDataSet.StrToBytes(this.GetAsString(), Buffer);
                break;
            // These types carry no data here: nothing is written and GetDataSize reports 0.
            case TFieldType.ftCursor:
            case TFieldType.ftArray:
            case TFieldType.ftReference:
            case TFieldType.ftDataSet:
                break;
            case TFieldType.ftTimeStamp:
                // Marshalled as the TSQLTimeStamp structure; false means no old contents at Buffer
                // are freed first.
                System.Runtime.InteropServices.Marshal.StructureToPtr(this.AsSQLTimeStamp, Buffer, false);
                break;
            case TFieldType.ftFMTBcd:
                System.Runtime.InteropServices.Marshal.Copy(TBcd.ToBytes(this.AsFMTBCD), 0, Buffer, 34);
                break;
            default:
                Unit.DatabaseErrorFmt(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SBadFieldType"), new object[]{this.Name}, this.DataSet);
                break;
        }
    }
    
    /// <summary>
    /// Byte count GetData writes for the current DataType, so callers can allocate first; unknown
    /// and unlisted types reach the same DatabaseErrorFmt calls as in GetData.
    /// </summary>
    public unsafe int GetDataSize() {
        
        int Result = 0;
        
        string TempStr;
        
        switch (this.DataType) {
            case TFieldType.ftUnknown:
                Unit.DatabaseErrorFmt(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SUnknownFieldType"), new object[]{this.Name}, this.DataSet);
                break;
            case TFieldType.ftString:
            case TFieldType.ftMemo:
            case TFieldType.ftFmtMemo:
            case TFieldType.ftOraClob:
            case TFieldType.ftFixedChar:
            case TFieldType.ftADT:
                // Text bytes plus one for the NUL that GetData appends.
                Result = (Elrevia.Delphi.System.Unit.BytesOf(Elrevia.Vcl.Variants.Unit.VarToStr(this.variantValue))?.Length ?? 0) + 1;
                break;
            case TFieldType.ftBoolean:
                Result = sizeof(ushort);
                break;
            case TFieldType.ftBCD:
            case TFieldType.ftFMTBcd:
                Result = 34;
                break;
            case TFieldType.ftTimeStamp:
                Result = sizeof(TSQLTimeStamp);
                break;
            case TFieldType.ftFloat:
            case TFieldType.ftCurrency:
            case TFieldType.ftDateTime:
                Result = sizeof(double);
                break;
            case TFieldType.ftLargeint:
                Result = sizeof(long);
                break;
            case TFieldType.ftInteger:
            case TFieldType.ftDate:
            case TFieldType.ftTime:
            case TFieldType.ftAutoInc:
                Result = sizeof(int);
                break;
            case TFieldType.ftSmallint:
                Result = sizeof(short);
                break;
            case TFieldType.ftWord:
                Result = sizeof(ushort);
                break;
            case TFieldType.ftBytes:
            case TFieldType.ftVarBytes:
                if (Elrevia.Vcl.Variants.Unit.VarIsArray(this.variantValue)) {
                    // Length taken as high bound plus one, i.e. a zero lower bound is assumed: an
                    // array with high bound 15 gives 16.
                    Result = Elrevia.Vcl.Variants.Unit.VarArrayHighBound(this.variantValue, 1) + 1;
                }
                else {
                    Result = 0;
                }
                break;
            case TFieldType.ftBlob:
            case TFieldType.ftGraphic:
            case TFieldType.ftParadoxOle:
            case TFieldType.ftDBaseOle:
            case TFieldType.ftTypedBinary:
            case TFieldType.ftOraBlob:
                // Counts characters, and a null VarToStr result counts as 0.
                TempStr = Elrevia.Vcl.Variants.Unit.VarToStr(this.variantValue);
                if (TempStr == null) {
                    Result = 0;
                }
                else {
                    Result = TempStr.Length;
                }
                break;
            case TFieldType.ftCursor:
            case TFieldType.ftArray:
            case TFieldType.ftReference:
            case TFieldType.ftDataSet:
                Result = 0;
                break;
            default:
                Unit.DatabaseErrorFmt(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SBadFieldType"), new object[]{this.Name}, this.DataSet);
                break;
        }
        return Result;
    }
    
    /// <summary>
    /// Loads the whole file as BlobType through LoadFromStream and frees the stream even when
    /// loading throws.
    /// </summary>
    public void LoadFromFile([System.Runtime.InteropServices.In] string FileName, TBlobType BlobType) {
        TStream Stream = new TFileStream(FileName, ((ushort)(0)));
        try {
            this.LoadFromStream(Stream, BlobType);
        }
        finally {
            Stream.Free();
        }
    }
    
    /// <summary>
    /// BlobType is cast by ordinal to TFieldType and stored before the value, so the blob's own
    /// type survives the assignment.
    /// </summary>
    public void LoadFromStream(TStream Stream, TBlobType BlobType) {
        this.fieldType = (TFieldType)BlobType;
        // Rewinds first so the whole stream is read however far it was already consumed, e.g.
        // right after SaveToStream in AssignFromStreamPersist.
        Stream.Position = 0;
        int DataSize = ((int)(Stream.Size));
        byte[] Buf = default;
        // A negative size gives an empty buffer.
        Buf = new byte[DataSize < 0 ? 0 : DataSize];
        Stream.ReadBuffer(Buf, DataSize);
        // A binary blob's bytes are carried one character a byte, a memo's go through ANSI
        // encoding into a string. Because the value is assigned after fieldType, the blob type is kept.
        this.Value = TBlobField.IsBinary(this.fieldType) ? TDataSet.BytesToStr(Buf, Buf.Length) : Elrevia.Delphi.System.Unit.StringOf(Elrevia.Delphi.System.Unit.AnsiEncoding.GetBytes(Elrevia.Delphi.System.Unit.__n16eb5097114ff07bbe98cdfa(Buf)));
    }
    
    /// <summary>
    /// Only the first Size bytes are used, and SetAsBlob retypes the param ftBlob whatever blob
    /// type it had.
    /// </summary>
    public void SetBlobData(byte[] Buffer, int Size) => this.AsBlob = TDataSet.BytesToStr(Buffer, Size);
    
    /// <summary>
    /// Reads an ANSI string up to the first zero byte, then retypes the param ftBlob through
    /// AsBlob.
    /// </summary>
    public void SetBlobData(IntPtr Buffer) => this.AsBlob = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(Buffer);
    
    /// <summary>
    /// Reads a value laid out as GetData writes it, from offset 0 of a managed array, and stores it
    /// through the typed setters, which restamp the type; an array shorter than the type needs
    /// makes BitConverter throw. This overload has no ftLargeint case, so such a param reaches the
    /// bad-type error.
    /// </summary>
    public void SetData(byte[] Buffer) {
        
        TTimeStamp TimeStamp = default;
        
        switch (this.DataType) {
            case TFieldType.ftUnknown:
                Unit.DatabaseErrorFmt(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SUnknownFieldType"), new object[]{this.Name}, this.DataSet);
                break;
            case TFieldType.ftString:
            case TFieldType.ftFixedChar:
                this.Value = Elrevia.Delphi.System.Unit.StringOf(Buffer);
                break;
            case TFieldType.ftSmallint:
                this.AsSmallInt = BitConverter.ToInt16(Buffer, 0);
                break;
            case TFieldType.ftInteger:
            case TFieldType.ftAutoInc:
                this.AsInteger = BitConverter.ToInt32(Buffer, 0);
                break;
            case TFieldType.ftWord:
                this.AsWord = BitConverter.ToUInt16(Buffer, 0);
                break;
            case TFieldType.ftBoolean:
                this.AsBoolean = BitConverter.ToUInt16(Buffer, 0) != 0;
                break;
            case TFieldType.ftFloat:
                this.AsFloat = BitConverter.ToDouble(Buffer, 0);
                break;
            case TFieldType.ftCurrency:
                // The double is cast to Currency, matching GetData's writing of currency as a
                // double.
                this.AsCurrency = (Currency)BitConverter.ToDouble(Buffer, 0);
                break;
            case TFieldType.ftBCD:
                // The BCD image is converted to Currency and stored through AsBCD, so the param
                // holds a Currency rather than a TBcd.
                this.AsBCD = (Currency)TBcd.FromBytes(Buffer);
                break;
            case TFieldType.ftDate:
                // A date carries no time part, so the time field is zeroed.
                TimeStamp.Time = 0;
                TimeStamp.Date = BitConverter.ToInt32(Buffer, 0);
                this.AsDate = Elrevia.Vcl.SysUtils.Unit.TimeStampToDateTime(TimeStamp);
                break;
            case TFieldType.ftTime:
                TimeStamp.Time = BitConverter.ToInt32(Buffer, 0);
                // A time alone is given the fixed date 693594 so the time stamp can be converted.
                TimeStamp.Date = 693594;
                this.AsTime = Elrevia.Vcl.SysUtils.Unit.TimeStampToDateTime(TimeStamp);
                break;
            case TFieldType.ftDateTime:
                // Reverses GetData's millisecond double back into a TDateTime.
                this.AsDateTime = Elrevia.Vcl.SysUtils.Unit.TimeStampToDateTime(Elrevia.Vcl.SysUtils.Unit.MSecsToTimeStamp(Elrevia.Delphi.System.Unit.__nc995c433d07adee8dfab3c3e(BitConverter.ToDouble(Buffer, 0))));
                break;
            case TFieldType.ftBlob:
            case TFieldType.ftGraphic:
            case TFieldType.ftParadoxOle:
            case TFieldType.ftDBaseOle:
            case TFieldType.ftTypedBinary:
            case TFieldType.ftOraBlob:
                // Every byte of the array is taken as blob data, one character a byte.
                this.SetBlobData(Buffer, Buffer?.Length ?? 0);
                break;
            case TFieldType.ftMemo:
            case TFieldType.ftFmtMemo:
            case TFieldType.ftOraClob:
                // Memo-like types go through AsMemo here, so ftFmtMemo and ftOraClob become
                // ftMemo; the IntPtr overload reads those two as blobs.
                this.AsMemo = Elrevia.Delphi.System.Unit.StringOf(Buffer);
                break;
            case TFieldType.ftCursor:
                // Written to the field directly, bypassing SetAsVariant, so the null and bound
                // flags keep their previous state.
                this.variantValue = (sbyte)0;
                break;
            case TFieldType.ftTimeStamp:
                this.AsSQLTimeStamp = TSQLTimeStamp.FromBytes(Buffer);
                break;
            case TFieldType.ftFMTBcd:
                this.AsFMTBCD = TBcd.FromBytes(Buffer);
                break;
            default:
                Unit.DatabaseErrorFmt(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SBadFieldType"), new object[]{this.Name}, this.DataSet);
                break;
        }
    }
    
    /// <summary>
    /// Unmanaged counterpart of the byte-array overload: strings, memos and blobs are read as
    /// NUL-terminated ANSI text, fixed-size types with Marshal reads.
    /// </summary>
    public void SetData(IntPtr Buffer) {
        
        byte[] Data = default;
        
        TTimeStamp TimeStamp = default;
        
        switch (this.DataType) {
            case TFieldType.ftUnknown:
                Unit.DatabaseErrorFmt(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SUnknownFieldType"), new object[]{this.Name}, this.DataSet);
                break;
            case TFieldType.ftString:
            case TFieldType.ftFixedChar:
                this.Value = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(Buffer);
                break;
            case TFieldType.ftSmallint:
                this.AsSmallInt = System.Runtime.InteropServices.Marshal.ReadInt16(Buffer);
                break;
            case TFieldType.ftInteger:
            case TFieldType.ftAutoInc:
                this.AsInteger = System.Runtime.InteropServices.Marshal.ReadInt32(Buffer);
                break;
            case TFieldType.ftLargeint:
                // Assigned through Value; the type is already ftLargeint, so SetAsVariant keeps
                // it.
                this.Value = System.Runtime.InteropServices.Marshal.ReadInt64(Buffer);
                break;
            case TFieldType.ftWord:
                // The 16 bits are taken as unsigned, so 0x9C40 comes back as 40000.
                this.AsWord = (ushort)System.Runtime.InteropServices.Marshal.ReadInt16(Buffer);
                break;
            case TFieldType.ftBoolean:
                this.AsBoolean = System.Runtime.InteropServices.Marshal.ReadInt16(Buffer) != 0;
                break;
            case TFieldType.ftFloat:
                this.AsFloat = BitConverter.Int64BitsToDouble(System.Runtime.InteropServices.Marshal.ReadInt64(Buffer));
                break;
            case TFieldType.ftCurrency:
                this.AsCurrency = (Currency)BitConverter.Int64BitsToDouble(System.Runtime.InteropServices.Marshal.ReadInt64(Buffer));
                break;
            case TFieldType.ftBCD:
                // Copies the 34 bytes GetData wrote before decoding them.
                Data = new byte[34];
                System.Runtime.InteropServices.Marshal.Copy(Buffer, Data, 0, Data.Length);
                this.AsBCD = (Currency)TBcd.FromBytes(Data);
                break;
            case TFieldType.ftDate:
                TimeStamp.Time = 0;
                TimeStamp.Date = System.Runtime.InteropServices.Marshal.ReadInt32(Buffer);
                this.AsDate = Elrevia.Vcl.SysUtils.Unit.TimeStampToDateTime(TimeStamp);
                break;
            case TFieldType.ftTime:
                TimeStamp.Time = System.Runtime.InteropServices.Marshal.ReadInt32(Buffer);
                TimeStamp.Date = 693594;
                this.AsTime = Elrevia.Vcl.SysUtils.Unit.TimeStampToDateTime(TimeStamp);
                break;
            case TFieldType.ftDateTime:
                this.AsDateTime = Elrevia.Vcl.SysUtils.Unit.TimeStampToDateTime(Elrevia.Vcl.SysUtils.Unit.MSecsToTimeStamp(Elrevia.Delphi.System.Unit.__nc995c433d07adee8dfab3c3e(BitConverter.Int64BitsToDouble(System.Runtime.InteropServices.Marshal.ReadInt64(Buffer)))));
                break;
            case TFieldType.ftBlob:
            case TFieldType.ftGraphic:
            case TFieldType.ftFmtMemo:
            case TFieldType.ftParadoxOle:
            case TFieldType.ftDBaseOle:
            case TFieldType.ftTypedBinary:
            case TFieldType.ftOraBlob:
            case TFieldType.ftOraClob:
                // Here ftFmtMemo and ftOraClob are read as blobs, and SetAsBlob retypes them
                // ftBlob.
                this.SetBlobData(Buffer);
                break;
            case TFieldType.ftMemo:
                this.AsMemo = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(Buffer);
                break;
            case TFieldType.ftCursor:
                this.variantValue = (sbyte)0;
                break;
            case TFieldType.ftTimeStamp:
                this.AsSQLTimeStamp = ((TSQLTimeStamp)(System.Runtime.InteropServices.Marshal.PtrToStructure(Buffer, typeof(TSQLTimeStamp))));
                break;
            case TFieldType.ftFMTBcd:
                Data = new byte[34];
                System.Runtime.InteropServices.Marshal.Copy(Buffer, Data, 0, Data.Length);
                this.AsFMTBCD = TBcd.FromBytes(Data);
                break;
            default:
                Unit.DatabaseErrorFmt(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SBadFieldType"), new object[]{this.Name}, this.DataSet);
                break;
        }
    }
    
    [System.ComponentModel.BrowsableAttribute(false)]
    public Currency AsBCD {
        get {
            return this.GetAsBCD();
        }
        set {
            this.SetAsBCD(value);
        }
    }
    
    /// <summary>
    /// The getter runs CloneDigits again on the copy GetAsFMTBCD returns.
    /// </summary>
    [System.ComponentModel.BrowsableAttribute(false)]
    public TBcd AsFMTBCD {
        get {
            
            TBcd Result = default;
            Result = this.GetAsFMTBCD();
            Result.CloneDigits();
            return Result;
        }
        set {
            this.SetAsFMTBCD(value);
        }
    }
    
    /// <summary>
    /// Reads back as text through GetAsString and writes with SetAsBlob, which sets ftBlob.
    /// </summary>
    [System.ComponentModel.BrowsableAttribute(false)]
    public string AsBlob {
        get {
            return this.GetAsString();
        }
        set {
            this.SetAsBlob(value);
        }
    }
    
    [System.ComponentModel.BrowsableAttribute(false)]
    public bool AsBoolean {
        get {
            return this.GetAsBoolean();
        }
        set {
            this.SetAsBoolean(value);
        }
    }
    
    [System.ComponentModel.BrowsableAttribute(false)]
    public Currency AsCurrency {
        get {
            return this.GetAsCurrency();
        }
        set {
            this.SetAsCurrency(value);
        }
    }
    
    /// <summary>
    /// Setting stamps ftDate, but reading returns the whole TDateTime, time part included.
    /// </summary>
    [System.ComponentModel.BrowsableAttribute(false)]
    public TDateTime AsDate {
        get {
            return this.GetAsDateTime();
        }
        set {
            this.SetAsDate(value);
        }
    }
    
    [System.ComponentModel.BrowsableAttribute(false)]
    public TDateTime AsDateTime {
        get {
            return this.GetAsDateTime();
        }
        set {
            this.SetAsDateTime(value);
        }
    }
    
    [System.ComponentModel.BrowsableAttribute(false)]
    public double AsFloat {
        get {
            return this.GetAsFloat();
        }
        set {
            this.SetAsFloat(value);
        }
    }
    
    [System.ComponentModel.BrowsableAttribute(false)]
    public int AsInteger {
        get {
            return this.GetAsInteger();
        }
        set {
            this.SetAsInteger(value);
        }
    }
    
    /// <summary>
    /// Reads through GetAsInteger with no narrowing; only GetData truncates to 16 bits.
    /// </summary>
    [System.ComponentModel.BrowsableAttribute(false)]
    public int AsSmallInt {
        get {
            return this.GetAsInteger();
        }
        set {
            this.SetAsSmallInt(value);
        }
    }
    
    [System.ComponentModel.BrowsableAttribute(false)]
    public TSQLTimeStamp AsSQLTimeStamp {
        get {
            return this.GetAsSQLTimeStamp();
        }
        set {
            this.SetAsSQLTimeStamp(value);
        }
    }
    
    [System.ComponentModel.BrowsableAttribute(false)]
    public string AsMemo {
        get {
            return this.GetAsMemo();
        }
        set {
            this.SetAsMemo(value);
        }
    }
    
    [System.ComponentModel.BrowsableAttribute(false)]
    public string AsString {
        get {
            return this.GetAsString();
        }
        set {
            this.SetAsString(value);
        }
    }
    
    [System.ComponentModel.BrowsableAttribute(false)]
    public TDateTime AsTime {
        get {
            return this.GetAsDateTime();
        }
        set {
            this.SetAsTime(value);
        }
    }
    
    [System.ComponentModel.BrowsableAttribute(false)]
    public int AsWord {
        get {
            return this.GetAsInteger();
        }
        set {
            this.SetAsWord(value);
        }
    }
    
    /// <summary>
    /// Plain flag: setting it leaves the value alone, and the next Value assignment overwrites it.
    /// </summary>
    [System.ComponentModel.BrowsableAttribute(false)]
    public bool Bound {
        get {
            return this.isBound;
        }
        set {
            this.isBound = value;
        }
    }
    
    [System.ComponentModel.BrowsableAttribute(false)]
    public bool IsNull {
        get {
            return this.GetIsNull();
        }
    }
    
    [System.ComponentModel.BrowsableAttribute(false)]
    public string NativeStr {
        get {
            return this.nativeStrText;
        }
        set {
            this.nativeStrText = value;
        }
    }
    
    /// <summary>
    /// Reads like AsString but writes through Value, so the type is inferred only when still
    /// unknown.
    /// </summary>
    [System.ComponentModel.BrowsableAttribute(false)]
    public string Text {
        get {
            return this.GetAsString();
        }
        set {
            this.SetText(value);
        }
    }
    
    /// <summary>
    /// Setting it runs SetDataType, which clears the value outside design time.
    /// </summary>
    [System.ComponentModel.BrowsableAttribute(true)]
    public TFieldType DataType {
        get {
            return this.GetDataType();
        }
        set {
            this.SetDataType(value);
        }
    }
    
    [System.ComponentModel.BrowsableAttribute(true)]
    [System.ComponentModel.DefaultValueAttribute(0)]
    public int Precision {
        get {
            return this.precisionValue;
        }
        set {
            this.precisionValue = value;
        }
    }
    
    [System.ComponentModel.BrowsableAttribute(true)]
    [System.ComponentModel.DefaultValueAttribute(0)]
    public int NumericScale {
        get {
            return this.numericScaleValue;
        }
        set {
            this.numericScaleValue = value;
        }
    }
    
    /// <summary>
    /// Renaming does not reset ResolvedParam.
    /// </summary>
    [System.ComponentModel.BrowsableAttribute(true)]
    public string Name {
        get {
            return this.paramName;
        }
        set {
            this.paramName = value;
        }
    }
    
    [System.ComponentModel.BrowsableAttribute(true)]
    public TParamType ParamType {
        get {
            return this.GetParamType();
        }
        set {
            this.SetParamType(value);
        }
    }
    
    [System.ComponentModel.BrowsableAttribute(true)]
    [System.ComponentModel.DefaultValueAttribute(0)]
    public int Size {
        get {
            return this.sizeValue;
        }
        set {
            this.sizeValue = value;
        }
    }
    
    /// <summary>
    /// Reads the resolved param's variant; writing runs SetAsVariant, which updates the null and
    /// bound flags and may infer a type.
    /// </summary>
    public object Value {
        [return: Variant()]
        get {
            return this.GetAsVariant();
        }
        [param: Variant()]
        set {
            this.SetAsVariant(value);
        }
    }
    
    /// <summary>
    /// The value is persisted only while bound, so a null param is still stored but one whose last
    /// value was Unassigned is not.
    /// </summary>
    public bool stored_Value() => this.IsBound();
    
    /// <summary>
    /// Runs Unit's static constructor first so its static data, such as SizeTable, is ready before
    /// any param uses it.
    /// </summary>
    static TParam() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
    
    /// <summary>
    /// Streams the source into memory and loads the bytes as an ftGraphic blob; the memory stream
    /// is freed even when this fails.
    /// </summary>
    private static void AssignFromStreamPersist([System.Runtime.InteropServices.In] TParam Param, [System.Runtime.InteropServices.In] Elrevia.Vcl.Classes.IStreamPersist Source) {
        TMemoryStream Stream = new TMemoryStream();
        try {
            Source.SaveToStream(Stream);
            Param.LoadFromStream(Stream, Elrevia.Vcl.Db.TBlobType.ftGraphic);
        }
        finally {
            Stream.Free();
        }
    }
    
    /// <summary>
    /// The whole list text becomes a memo value, setting ftMemo.
    /// </summary>
    private static void AssignFromStrings([System.Runtime.InteropServices.In] TParam Param, TStrings Source) => Param.AsMemo = Source.Text;
}
