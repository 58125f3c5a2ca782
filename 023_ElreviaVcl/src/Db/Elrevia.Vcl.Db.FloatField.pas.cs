/*
 * Keeps a double as 8 bytes in the record buffer and converts it to and from integer, text and
 * variant. Every read copies through a temporary unmanaged buffer with GetData and turns missing
 * data into 0, an empty string or Null. All writes funnel into SetAsFloat, which first checks the
 * MinValue..MaxValue range when either bound is non-zero. GetText chooses between the edit and
 * display formats, then between currency, fixed and general formatting, always with FPrecision as
 * the precision.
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
    public partial class TFloatField: TNumericField
    {
        /// <summary>
        /// Sets the currency flag that GetText uses to choose currency or
        /// fixed formatting.
        /// </summary>
        internal void SetCurrency( bool Value) {
            if ( FCurrency != Value ) {
                FCurrency = Value;
                PropertyChanged(false);
            }
        }
        /// <summary>
        /// A change to either bound recomputes FCheckRange, so bounds of 0 and 0 switch range
        /// checking off.
        /// </summary>
        internal void SetMaxValue( double Value) {
            FMaxValue = Value;
            UpdateCheckRange();
        }
        internal void SetMinValue( double Value) {
            FMinValue = Value;
            UpdateCheckRange();
        }
        /// <summary>
        /// Clamps to 2..15 before comparing, so 20 is stored as 15 and 1 as 2. PropertyChanged is
        /// raised only on a real change.
        /// </summary>
        internal void SetPrecision( int Value) {
            if (Value < 2 )
                Value = 2;
            if (Value > 15 )
                Value = 15;
            if ( FPrecision != Value ) {
                FPrecision = Value;
                PropertyChanged(false);
            }
        }
        /// <summary>
        /// Checking is on when either bound is non-zero. With MinValue 0 and MaxValue 100 both
        /// bounds apply, so -1 is rejected.
        /// </summary>
        internal void UpdateCheckRange() {
            FCheckRange = (FMinValue != 0) || (FMaxValue != 0);
        }
        protected internal override Double GetAsFloat() {
            Double _result;
            IntPtr buffer=Marshal.AllocHGlobal(8);
            try {
                if (GetData( buffer, true))
                    _result = BitConverter.Int64BitsToDouble(Marshal.ReadInt64(buffer));
                else
                    _result = (double)0;
            } finally {
                Marshal.FreeHGlobal(buffer);
            }
            return _result;
        }
        /// <summary>
        /// Rounds with Math.Round, whose default midpoint rule rounds to even (2.5 gives 2, 3.5
        /// gives 4), inside a checked conversion to long.
        /// </summary>
        protected internal override Int32 GetAsInteger() {
            Int32 _result;
            _result = (int)checked((long)System.Math.Round( GetAsFloat() ));
            return _result;
        }
        /// <summary>
        /// Uses FloatToStr rather than GetText, so DisplayFormat, EditFormat, Precision and the
        /// currency flag have no effect here.
        /// </summary>
        protected internal override string GetAsString() {
            string _result;
            IntPtr buffer=Marshal.AllocHGlobal(8);
            try {
                if (GetData( buffer, true))
                    _result = SysUtils.Unit.FloatToStr(BitConverter.Int64BitsToDouble(Marshal.ReadInt64(buffer)));
                else
                    _result = "";
            } finally {
                Marshal.FreeHGlobal(buffer);
            }
            return _result;
        }
        [return: Variant]
        protected internal override object GetAsVariant() {
            object _result;
            IntPtr buffer=Marshal.AllocHGlobal(8);
            try {
                if (GetData( buffer, true) ){
                    _result = VariantHelper.op_Implicit(BitConverter.Int64BitsToDouble(Marshal.ReadInt64(buffer)));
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
            _result = 8;
            return _result;
        }
        /// <summary>
        /// Editing uses FEditFormat when it is set and DisplayFormat otherwise; display always uses
        /// DisplayFormat. With no format, a currency field gets ffCurrency for display and ffFixed
        /// for editing, both with CurrencyDecimals digits, and any other field gets ffGeneral. A
        /// non-empty format goes to FormatFloat instead.
        /// </summary>
        protected internal override void GetText( ref string Text, bool DisplayText) {
            Double V=0;
            TFloatFormat FmtMode=new TFloatFormat();
            int Precision=0;
            string EditFormat;
            IntPtr buffer=Marshal.AllocHGlobal(8);
            try {
                if (GetData( buffer, true)) {
                    V = BitConverter.Int64BitsToDouble(Marshal.ReadInt64(buffer));
                    if (DisplayText || String.IsNullOrEmpty( FEditFormat ))
                        EditFormat = FDisplayFormat;
                    else
                        EditFormat = FEditFormat;
                    if (String.IsNullOrEmpty( EditFormat )) {
                        if (FCurrency) {
                            if (DisplayText)
                                FmtMode = TFloatFormat.ffCurrency;
                            else
                                FmtMode = TFloatFormat.ffFixed;
                            Precision = SysUtils.Unit.CurrencyDecimals;
                        } else {
                            FmtMode = TFloatFormat.ffGeneral;
                            Precision = 0;
                        }
                        Text = SysUtils.Unit.FloatToStrF(V, FmtMode, FPrecision, Precision);
                    } else
                        Text = SysUtils.Unit.FormatFloat( EditFormat, V);
                } else
                    Text = "";
            } finally {
                Marshal.FreeHGlobal(buffer);
            }
        }
        /// <summary>
        /// Out-of-range values are passed to RangeError before anything is written to the buffer.
        /// </summary>
        protected internal override void SetAsFloat( double Value) {
            if (FCheckRange)
                if ((Value < FMinValue) ||(Value > FMaxValue))
                    RangeError(Value, FMinValue, FMaxValue);
            IntPtr buffer=Marshal.AllocHGlobal(8);
            try {
                Marshal.WriteInt64(buffer, BitConverter.DoubleToInt64Bits(Value));
                SetData( buffer, true );
            } finally {
                Marshal.FreeHGlobal(buffer);
            }
        }
        /// <summary>
        /// Integers go through SetAsFloat, so the range check applies to them too.
        /// </summary>
        protected internal override void SetAsInteger( int Value) {
            SetAsFloat( (double)Value);
        }
        /// <summary>
        /// Empty text clears the field. Unparseable text goes to DatabaseErrorFmt with the value
        /// and the display name, and parsed text is stored through SetAsFloat with its range check.
        /// </summary>
        protected internal override void SetAsString( string Value) {
            double D;
            if (String.IsNullOrEmpty(Value))
                Clear();
            else {
                if (!SysUtils.Unit.TryStrToFloat(Value, out D) )
                    Unit.DatabaseErrorFmt(Elrevia.Delphi.System.Unit.LoadResString(typeof(DBConsts.Unit), "Elrevia.Vcl.DBConsts:SInvalidFloatValue"), new object[] {Value, DisplayName}, null);
                SetAsFloat( D );
            }
        }
        protected internal override void SetVarValue( [Variant] object Value) {
            SetAsFloat(VariantHelper.op_Implicit(Value));
        }
        /// <summary>
        /// Accepts the current DecimalSeparator, compared as a one-character string, in addition to
        /// the characters the numeric base allows.
        /// </summary>
        public override bool IsValidChar( char InputChar) {
            bool _result;
            _result = base.IsValidChar( InputChar );
            if (! _result )
                _result = String.Compare( Char.ToString(InputChar), SysUtils.Unit.DecimalSeparator) == 0 ;
            return _result;
        }
        [Browsable(false)]
        public double Value { get { return GetAsFloat(); } set { SetAsFloat(value); } }
        [Browsable(true),DefaultValue((short)0)]
        public bool currency { get { return FCurrency; } set { SetCurrency(value); } }
        [Browsable(true)]
        public double MaxValue { get { return FMaxValue; } set { SetMaxValue(value); } }
        [Browsable(true)]
        public double MinValue { get { return FMinValue; } set { SetMinValue(value); } }
        /// <summary>
        /// SetPrecision clamps values set here to the range 2..15.
        /// </summary>
        [Browsable(true),DefaultValue(15)]
        public int Precision { get { return FPrecision; } set { SetPrecision(value); } }
static TFloatField() {
  RuntimeHelpers.RunClassConstructor(typeof(Unit) .TypeHandle);
}
[ComVisibleAttribute(false)]
[CLSCompliantAttribute(false)]
public partial class FloatFieldFactory: TNumericField.NumericFieldFactory {
public FloatFieldFactory() {
  FInstanceTypeHandle = typeof(TFloatField) .TypeHandle;
  FClassParent =  TNumericField.NumericFieldFactory.Instance;
}
           public static FloatFieldFactory FInstance;
           static FloatFieldFactory() {
            FInstance = new FloatFieldFactory();
  RuntimeHelpers.RunClassConstructor(typeof(TFloatField) .TypeHandle);
}
public override object CreateField(Component AOwner)
   { return new TFloatField(AOwner); }
        }
    }
}
