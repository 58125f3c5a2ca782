/*
 * Stores a string field as UTF-16 code units in the record buffer, with room for Size characters
 * plus a two-byte terminator. Reads copy into an unmanaged buffer of (Size + 1) * 2 bytes and read
 * it back as a zero-terminated Unicode string. Writes cut the text to Size characters, encode it
 * with WideBytesOf, append two zero bytes and pass the result to SetData. The factory replaces the
 * size check so that any non-negative size is accepted.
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
    public partial class TWideStringField: TStringField
    {
        /// <summary>
        /// Copies Size 16-bit units, one per pass, at byte offsets 0, 2, 4 and so on.
        /// </summary>
        protected internal override void CopyData( IntPtr Source, IntPtr Dest) {
            Int32 I=0;
            Int32 _step=1;
             for(I=0;  I <  Size;  I += _step) {
                Marshal.WriteInt16(Dest, 2 * I, Marshal.ReadInt16(Source, 2 * I));
            }
        }
        /// <summary>
        /// GetAsString and the Value property both go through GetAsWideString, so they return the
        /// same text.
        /// </summary>
        protected internal override string GetAsString() {
            string _result;
            _result = GetAsWideString();
            return _result;
        }
        [return: Variant]
        protected internal override object GetAsVariant() {
            object _result;
            IntPtr buffer=Marshal.AllocHGlobal(Size + 1 << 1);
            try {
                if (GetData( buffer, false) ){
                    _result = VariantHelper.op_Implicit(Marshal.PtrToStringUni(buffer));
                } else {
                    _result = Variants.Unit.Null();
                }
            } finally {
                Marshal.FreeHGlobal(buffer);
            }
            return _result;
        }
        /// <summary>
        /// Missing data gives an empty string. PtrToStringUni stops at the first zero code unit.
        /// </summary>
        protected internal string GetAsWideString() {
            string _result;
            IntPtr buffer=Marshal.AllocHGlobal(Size + 1 << 1);
            try {
                if (GetData( buffer, false))
                    _result = Marshal.PtrToStringUni(buffer);
                else
                    _result = "";
            } finally {
                Marshal.FreeHGlobal(buffer);
            }
            return _result;
        }
        /// <summary>
        /// Addition binds tighter than the shift, so this is (Size + 1) * 2; a Size of 20 gives 42
        /// bytes.
        /// </summary>
        protected internal override Int32 GetDataSize() {
            Int32 _result;
            _result = Size + 1 << 1;
            return _result;
        }
        protected internal override void SetAsString( string Value) {
            SetAsWideString(Value);
        }
        protected internal override void SetVarValue( [Variant] object Value) {
            SetAsWideString(VariantHelper.op_Implicit(Value));
        }
        /// <summary>
        /// Text longer than Size keeps its first Size characters. For a Size of 3, "hello" becomes
        /// "hel", which is six bytes followed by two zero bytes. If WideBytesOf returns null, only
        /// the two zero bytes are written.
        /// </summary>
        protected internal void SetAsWideString( string Value) {
            string V=default(string);
            byte[] Bytes;
            if ((Value != null?Value.Length:0) > Size) {
                V = Value.Substring( 1-1, Size);
                Bytes = Elrevia.Delphi.System.Unit.WideBytesOf(V);
            } else
                Bytes = Elrevia.Delphi.System.Unit.WideBytesOf(Value);
            byte[] Padded = new byte[(Bytes != null ? Bytes.Length : 0) + 2];
            if (Bytes != null)
                Array.Copy(Bytes, Padded, Bytes.Length);
            IntPtr buffer=Marshal.AllocHGlobal(Padded.Length);
            try {
                Marshal.Copy(Padded, 0, buffer, Padded.Length);
                SetData( buffer, false );
            } finally {
                Marshal.FreeHGlobal(buffer);
            }
        }
        public TWideStringField( Component AOwner):base( AOwner ) {
            SetDataType(TFieldType.ftWideString);
        }
        [Browsable(false)]
        public string Value { get { return GetAsWideString(); } set { SetAsWideString(value); } }
static TWideStringField() {
  RuntimeHelpers.RunClassConstructor(typeof(Unit) .TypeHandle);
}
[ComVisibleAttribute(false)]
[CLSCompliantAttribute(false)]
public partial class WideStringFieldFactory: TStringField.StringFieldFactory {
public WideStringFieldFactory() {
  FInstanceTypeHandle = typeof(TWideStringField) .TypeHandle;
  FClassParent =  TStringField.StringFieldFactory.nn;
}
           public static WideStringFieldFactory FInstance;
           static WideStringFieldFactory() {
            FInstance = new WideStringFieldFactory();
  RuntimeHelpers.RunClassConstructor(typeof(TWideStringField) .TypeHandle);
}
/// <summary>
/// Rejects only negative sizes, raising the invalid-field-size database error; 0 and any positive
/// size pass.
/// </summary>
protected internal override void CheckTypeSize(int Value) {
            if (Value < 0 )
                Unit.DatabaseError(Elrevia.Delphi.System.Unit.LoadResString(typeof(DBConsts.Unit), "Elrevia.Vcl.DBConsts:SInvalidFieldSize"), null);
        }
public override object CreateField(Component AOwner)
   { return new TWideStringField(AOwner); }
        }
    }
}
