/*
 * Stores a boolean as a two-byte integer in the record buffer, where non-zero means true, and maps
 * it to and from two display texts. DisplayValues takes a "true;false" string, which
 * SetDisplayValues splits with CopyText, a one-based substring helper; an empty string restores
 * the resource texts. Getters read through GetData into a temporary unmanaged buffer and turn
 * missing data into false, empty text or Null. SetAsString parses text back by matching prefixes
 * of the same two texts.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Variants;
using Elrevia.Vcl.DBConsts;
namespace Elrevia.Vcl.Db
{
    public partial class TBooleanField: TField
    {
        /// <summary>
        /// One-based substring that never throws. A null S counts as empty, an Index below 1
        /// becomes 1, and Count is cut to what remains. An Index past the end, or a Count of 0 or
        /// less, gives an empty string. Example: CopyText("Yes;No", 5, 255) gives "No".
        /// </summary>
        private static string CopyText( string S, int Index, int Count) {
            int len = S != null ? S.Length : 0;
            if (Index < 1 )
                Index = 1;
            if (Index > len || Count <= 0 )
                return "";
            if (Count > len - Index + 1 )
                Count = len - Index + 1;
            return S.Substring( Index - 1, Count );
        }
        internal void LoadTextValues() {
            FDisplayValues[0 ] = Elrevia.Delphi.System.Unit.LoadResString(typeof(DBConsts.Unit), "Elrevia.Vcl.DBConsts:STextFalse");
            FDisplayValues[1 ] = Elrevia.Delphi.System.Unit.LoadResString(typeof(DBConsts.Unit), "Elrevia.Vcl.DBConsts:STextTrue");
        }
        /// <summary>
        /// Acts only when the text really changes, comparing ordinally with null treated as empty.
        /// For "Yes;No" the separator is at 4, so slot 0 (false) gets "No" and slot 1 (true) gets
        /// "Yes". Without a semicolon P becomes 256. The true text is then the first 255
        /// characters, and the false text is empty for strings of 256 characters or fewer.
        /// </summary>
        internal void SetDisplayValues( string Value) {
            if ( String.CompareOrdinal(FStrDisplayValues ?? "", Value ?? "") != 0 ) {
                FStrDisplayValues = Value;
                if (String.IsNullOrEmpty(Value))
                    LoadTextValues();
                else {
                    int P = Elrevia.Delphi.System.Unit.Pos(";", Value);
                    if (P == 0 )
                        P = 256;
                    FDisplayValues[0] = CopyText( Value, P + 1, 255 );
                    FDisplayValues[1] = CopyText( Value, 1, P - 1 );
                }
                PropertyChanged(true);
            }
        }
        /// <summary>
        /// Missing data reads as false rather than raising. The 2-byte buffer matches GetDataSize.
        /// </summary>
        protected internal override bool GetAsBoolean() {
            IntPtr buffer=Marshal.AllocHGlobal(2);
            try {
                if (GetData( buffer, true))
                    return Marshal.ReadInt16(buffer) != 0;
                else
                    return false;
            } finally {
                Marshal.FreeHGlobal(buffer);
            }
        }
        protected internal override string GetAsString() {
            IntPtr buffer=Marshal.AllocHGlobal(2);
            try {
                if (GetData( buffer, true))
                    return FDisplayValues[Marshal.ReadInt16(buffer) != 0 ? 1 :0] ;
                else
                    return "";
            } finally {
                Marshal.FreeHGlobal(buffer);
            }
        }
        /// <summary>
        /// Missing data becomes Null here, whereas GetAsBoolean reports false.
        /// </summary>
        [return: Variant]
        protected internal override object GetAsVariant() {
            object _result;
            IntPtr buffer=Marshal.AllocHGlobal(2);
            try {
                if (GetData( buffer, true) ){
                    _result = VariantHelper.op_Implicit(Marshal.ReadInt16(buffer) != 0);
                } else {
                    _result = Variants.Unit.Null();
                }
            } finally {
                Marshal.FreeHGlobal(buffer);
            }
            return _result;
        }
        protected internal override Int32 GetDataSize() {
            Int32 _result;
            _result = 2;
            return _result;
        }
        /// <summary>
        /// Width is the length of the longer display text, counting null as 0; for "Yes;No" it is
        /// 3.
        /// </summary>
        protected internal override int GetDefaultWidth() {
            int _result;
            if ((FDisplayValues[0] != null?FDisplayValues[0].Length:0) > (FDisplayValues[1] != null?FDisplayValues[1].Length:0))
                _result = FDisplayValues[0] != null ? FDisplayValues[0].Length : 0;
            else
                _result = FDisplayValues[1] != null ? FDisplayValues[1].Length : 0;
            return _result;
        }
        protected internal override void SetAsBoolean( bool Value) {
            IntPtr buffer=Marshal.AllocHGlobal(2);
            try {
                if (Value)
                    Marshal.WriteInt16(buffer, 1);
                else
                    Marshal.WriteInt16(buffer, 0);
                SetData( buffer, true );
            } finally {
                Marshal.FreeHGlobal(buffer);
            }
        }
        /// <summary>
        /// Empty input stores whichever value has an empty display text, checking false first, and
        /// clears the field when neither is empty. Other input is compared with SameText against
        /// the first llen characters of the false text and then of the true text. With "Yes;No",
        /// "Y" stores true and "N" stores false, and a prefix shared by both texts resolves to
        /// false. Anything else raises a database error naming the value and the field.
        /// </summary>
        protected internal override void SetAsString( string Value) {
            int llen = Value!=null ?Value.Length : 0;
            if (llen  == 0 )
                if ((FDisplayValues[0] != null?FDisplayValues[0].Length:0) == 0 )
                    SetAsBoolean(false);
                else if ((FDisplayValues[1] != null?FDisplayValues[1].Length:0) == 0 )
                    SetAsBoolean(true);
                else
                    Clear();
            else if (SysUtils.Unit.SameText(Value, CopyText( FDisplayValues[0], 1, llen)))
                SetAsBoolean(false);
            else if (SysUtils.Unit.SameText(Value, CopyText( FDisplayValues[1], 1, llen)))
                SetAsBoolean(true);
            else
                Unit.DatabaseErrorFmt(Elrevia.Delphi.System.Unit.LoadResString(typeof(DBConsts.Unit), "Elrevia.Vcl.DBConsts:SInvalidBoolValue"), new object[] {Value, DisplayName}, null);
        }
        protected internal override void SetVarValue( [Variant] object Value) {
            SetAsBoolean(VariantHelper.op_Implicit(Value));
        }
        /// <summary>
        /// The two-slot array must exist before LoadTextValues fills it. The DisplayValues string
        /// itself stays null until it is set.
        /// </summary>
        public TBooleanField( Component AOwner):base( AOwner ) {
            FDisplayValues= new string[1+1];
            SetDataType(TFieldType.ftBoolean);
            LoadTextValues();
        }
        [Browsable(false)]
        public bool Value { get { return GetAsBoolean(); } set { SetAsBoolean(value); } }
        [Browsable(true)]
        public string DisplayValues { get { return FStrDisplayValues; } set { SetDisplayValues(value); } }
static TBooleanField() {
  RuntimeHelpers.RunClassConstructor(typeof(Unit) .TypeHandle);
}
[ComVisibleAttribute(false)]
[CLSCompliantAttribute(false)]
public partial class BooleanFieldFactory: TField.FieldClass {
public BooleanFieldFactory() {
  FInstanceTypeHandle = typeof(TBooleanField) .TypeHandle;
  FClassParent =  TField.FieldClass.Instance;
}
public static BooleanFieldFactory FInstance;
           static BooleanFieldFactory() {
            FInstance = new BooleanFieldFactory();
  RuntimeHelpers.RunClassConstructor(typeof(TBooleanField) .TypeHandle);
}
public override object CreateField(Component AOwner)
   { return new TBooleanField(AOwner); }
        }
    }
}
