/*
 * Holds a date-time value as the raw 64-bit pattern of a double in the record buffer, and converts
 * it to and from float, text and variant. TryGetDateTime is the single read path: it copies the
 * stored value through an unmanaged buffer and reports whether data was present. GetAsDateTime,
 * GetAsVariant and GetText branch on that result. DataType, set by this constructor or replaced by
 * the date and time subclasses, selects both the default text format and the parser that
 * SetAsString uses.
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
using Elrevia.Vcl.MaskUtils;
namespace Elrevia.Vcl.Db
{
    public partial class TDateTimeField: TField
    {
        /// <summary>
        /// Value is written only when GetData reports data, so on failure the caller's variable is
        /// left as it was.
        /// </summary>
        internal unsafe bool TryGetDateTime( ref TDateTime Value) {
            bool _result;
            IntPtr buffer=Marshal.AllocHGlobal(sizeof(TDateTime));
            try {
                _result = GetData( buffer, false);
                if (_result)
                    Value = (TDateTime)BitConverter.Int64BitsToDouble(Marshal.ReadInt64(buffer));
            } finally {
                Marshal.FreeHGlobal(buffer);
            }
            return _result;
        }
        internal void SetDisplayFormat( string Value) {
            if ( String.CompareOrdinal(FDisplayFormat ?? "", Value ?? "") != 0 ) {
                FDisplayFormat = Value;
                PropertyChanged(false);
            }
        }
        /// <summary>
        /// Copies exactly eight bytes, one Int64, from Source to Dest.
        /// </summary>
        protected internal override void CopyData( IntPtr Source, IntPtr Dest) {
            Marshal.WriteInt64(Dest, Marshal.ReadInt64(Source));
        }
        /// <summary>
        /// Missing data reads as 0 instead of raising.
        /// </summary>
        protected internal override TDateTime GetAsDateTime() {
            TDateTime _result=new TDateTime();
            if (!TryGetDateTime(ref  _result))
                _result = (TDateTime)0 ;
            return _result;
        }
        protected internal override double GetAsFloat() {
            double _result;
            _result = (double)GetAsDateTime();
            return _result;
        }
        protected internal override string GetAsString() {
            string _result=default(string);
            GetText(ref  _result, false);
            return _result;
        }
        [return: Variant]
        protected internal override object GetAsVariant() {
            object _result;
            TDateTime tmp=new TDateTime();
            if (TryGetDateTime(ref  tmp) ){
                _result = VariantHelper.op_Implicit(tmp);
            } else {
                _result = Variants.Unit.Null();
            }
            return _result;
        }
        protected internal override unsafe Int32 GetDataSize() {
            Int32 _result;
            _result = sizeof(TDateTime);
            return _result;
        }
        /// <summary>
        /// Computes twice the data size plus 2. With the 4-byte size that TDateField and TTimeField
        /// report, the result is 10.
        /// </summary>
        protected internal override int GetDefaultWidth() {
            int _result;
            _result = (GetDataSize() << 1) + 2;
            return _result;
        }
        /// <summary>
        /// A non-empty DisplayFormat is used only for display text. Otherwise the data type
        /// decides: ShortDateFormat for ftDate, LongTimeFormat for ftTime, and for ftDateTime
        /// ShortDateFormat only when the time part is zero. In every other case Fmt is still null
        /// when it is passed to DateTimeToString. Missing data gives an empty string.
        /// </summary>
        protected internal override void GetText( ref string Text, bool DisplayText) {
            string Fmt=default(string);
            TDateTime DT=new TDateTime();
            if (TryGetDateTime(ref  DT) ){
                if (DisplayText && !String.IsNullOrEmpty( FDisplayFormat ))
                    Fmt = FDisplayFormat;
				else switch ( DataType ) {
                        case TFieldType.ftDate : 
                             Fmt = SysUtils.Unit.ShortDateFormat;
                             break ;
                        case TFieldType.ftTime : 
                             Fmt = SysUtils.Unit.LongTimeFormat;
                             break ;
                        case TFieldType.ftDateTime :
                            if (DT.Time() == (TDateTime)0)
                                Fmt = SysUtils.Unit.ShortDateFormat;
                            break ;
                        }
                SysUtils.Unit.DateTimeToString( ref Text, Fmt, DT);
            } else
                Text = "";
        }
        /// <summary>
        /// Stores the double's raw bits as an Int64, the same layout that TryGetDateTime reads
        /// back.
        /// </summary>
        protected internal override unsafe void SetAsDateTime( TDateTime Value) {
            IntPtr buffer=Marshal.AllocHGlobal(sizeof(TDateTime));
            try {
                Marshal.WriteInt64(buffer, BitConverter.DoubleToInt64Bits((double)Value));
                SetData( buffer, false );
            } finally {
                Marshal.FreeHGlobal(buffer);
            }
        }
        protected internal override void SetAsFloat( double Value) {
            SetAsDateTime( (TDateTime)Value);
        }
        /// <summary>
        /// Null or empty text clears the field. ftDate and ftTime use the date-only and time-only
        /// parsers, and every other type uses the combined one. Errors from those parsers are not
        /// caught here.
        /// </summary>
        protected internal override void SetAsString( string Value) {
            TDateTime V;
            if (String.IsNullOrEmpty(Value))
                Clear();
            else {
                switch ( DataType ) {
                    case TFieldType.ftDate : 
                         V = SysUtils.Unit.StrToDate(Value);
                         break ;
                    case TFieldType.ftTime : 
                         V = SysUtils.Unit.StrToTime(Value);
                         break ;
                    default : 
                         V = SysUtils.Unit.StrToDateTime(Value);
                         break ;
                    }
                SetAsDateTime( V );
            }
        }
        protected internal override void SetVarValue( [Variant] object Value) {
            SetAsDateTime(VariantHelper.op_Implicit(Value));
        }
        /// <summary>
        /// The subclasses call SetDataType again after this, so ftDateTime is only the default.
        /// </summary>
        public TDateTimeField( Component AOwner):base( AOwner ) {
            SetDataType(TFieldType.ftDateTime);
        }
        [Browsable(false)]
        public TDateTime Value { get { return GetAsDateTime(); } set { SetAsDateTime(value); } }
        [Browsable(true)]
        public string DisplayFormat { get { return FDisplayFormat; } set { SetDisplayFormat(value); } }
        [Browsable(true),TEditMask]
        public string EditMask { [return:TEditMask]get { return base.EditMask; } [param:TEditMask]set { base.EditMask = value; } }
static TDateTimeField() {
  RuntimeHelpers.RunClassConstructor(typeof(Unit) .TypeHandle);
}
[ComVisibleAttribute(false)]
[CLSCompliantAttribute(false)]
public partial class DateTimeFieldFactory: TField.FieldClass {
public DateTimeFieldFactory() {
  FInstanceTypeHandle = typeof(TDateTimeField) .TypeHandle;
  FClassParent =  TField.FieldClass.Instance;
}
           public static DateTimeFieldFactory FInstance;
           static DateTimeFieldFactory() {
            FInstance = new DateTimeFieldFactory();
  RuntimeHelpers.RunClassConstructor(typeof(TDateTimeField) .TypeHandle);
}
public override object CreateField(Component AOwner)
   { return new TDateTimeField(AOwner); }
        }
    }
}
