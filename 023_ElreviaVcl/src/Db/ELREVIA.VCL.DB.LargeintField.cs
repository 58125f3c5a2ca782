/*
 * Holds a 64-bit integer in an 8-byte record buffer and converts it to and from float, int,
 * string, variant and formatted text. Every read goes through GetValue, which copies the record
 * data into a temporary unmanaged buffer. Every write goes through SetAsLargeint, which checks the
 * range and then copies the value out through SetData. MinValue and MaxValue turn range checking
 * on only when at least one of them is nonzero. A null field reads as 0, as an empty string, or as
 * a Variant Null, depending on the accessor.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.Db
{
    public partial class TLargeintField : TNumericField
    {
        #region Nested Types
        
        [ComVisible(false), CLSCompliant(false)]
        public partial class LargeintFieldFactory : TNumericField.NumericFieldFactory
        {
            public LargeintFieldFactory() : base()
            {
                this.FInstanceTypeHandle = typeof(TLargeintField).TypeHandle;
                this.FClassParent = TNumericField.NumericFieldFactory.Instance;
            }
            
            public static LargeintFieldFactory Instance;
            static LargeintFieldFactory()
            {
                Instance = new TLargeintField.LargeintFieldFactory();
                RuntimeHelpers.RunClassConstructor(typeof (TLargeintField).TypeHandle);
            }
            
            public override object CreateField(System.ComponentModel.Component AOwner)
            {
                 return new TLargeintField(AOwner);
            }
        }
        #endregion
        
        /// <summary>
        /// The comparison is done on longs. The values are widened to double only to report the
        /// failure through RangeError.
        /// </summary>
        internal void CheckRange(long Value, long Min, long Max)
        {
            if ((Value < Min) || (Value > Max))
              RangeError((double)Value, (double)Min, (double)Max);
        }
        
        protected internal override double GetAsFloat()
        {
            return (double)GetAsLargeint();
        }
        
        /// <summary>
        /// A null field gives 0. A stored value is narrowed to int with a plain cast.
        /// </summary>
        protected internal override int GetAsInteger()
        {
            long value = 0L;
            
            if (GetValue(ref value))
              return (int)value;
            else
              return 0;
        }
        
        /// <summary>
        /// A null field reads as 0, which looks the same as a stored 0; IsNull is the way to tell
        /// them apart.
        /// </summary>
        protected internal long GetAsLargeint()
        {
            long value = 0L;
            
            if (!GetValue(ref value))
              value = 0L;
            return value;
        }
        
        protected internal override string GetAsString()
        {
            long value = 0L;
            
            if (GetValue(ref value))
              return Elrevia.Vcl.SysUtils.Unit.IntToStr(value);
            else
              return "";
        }
        
        /// <summary>
        /// A null field gives a Variant Null; otherwise the long is boxed.
        /// </summary>
        [return: Elrevia.Vcl.Variants.Variant]
        protected internal override object GetAsVariant()
        {
            object result;
            
            if (IsNull)
              result = Elrevia.Vcl.Variants.Unit.Null();
            else
            {
                result = (object)(long)GetAsLargeint();
            }
            return result;
        }
        
        /// <summary>
        /// 8 bytes, the same as the unmanaged buffers used by GetValue and SetAsLargeint.
        /// </summary>
        protected internal override int GetDataSize()
        {
            return 8;
        }
        
        protected internal override int GetDefaultWidth()
        {
            return 15;
        }
        
        /// <summary>
        /// DisplayFormat is used for display text, and also for edit text when no EditFormat is
        /// set; otherwise EditFormat is used. An empty format gives plain IntToStr. Any other
        /// format goes through FormatFloat on a double, so magnitudes above 2^53 may be rounded.
        /// </summary>
        protected internal override void GetText(ref string Text, bool DisplayText)
        {
            long value = 0L;
            
            if (GetValue(ref value))
            {
                string format;
                
                if (DisplayText || String.IsNullOrEmpty(FEditFormat))
                  format = FDisplayFormat;
                else
                  format = FEditFormat;
                if (String.IsNullOrEmpty(format))
                  Text = Elrevia.Vcl.SysUtils.Unit.IntToStr(value);
                else
                  Text = Elrevia.Vcl.SysUtils.Unit.FormatFloat(format, (double)value);
            }
            else
              Text = "";
        }
        
        /// <summary>
        /// Allocates 8 unmanaged bytes, lets GetData fill them, and reads the long only if GetData
        /// reports data. If not, Value keeps what the caller passed in. The buffer is freed in
        /// finally.
        /// </summary>
        protected internal bool GetValue(ref long Value)
        {
            bool result;
            IntPtr buffer;
            
            buffer = Marshal.AllocHGlobal(8);
            try
            {
                result = GetData(buffer, true);
                if (result)
                  Value = Marshal.ReadInt64(buffer);
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
            
            return result;
        }
        
        /// <summary>
        /// Math.Round rounds halves to even, so 2.5 becomes 2 and 3.5 becomes 4. The checked cast
        /// throws OverflowException for results outside the long range.
        /// </summary>
        protected internal override void SetAsFloat(double Value)
        {
            SetAsLargeint(checked((long)System.Math.Round(Value)));
        }
        
        protected internal override void SetAsInteger(int Value)
        {
          SetAsLargeint(Value);
        }
        
        /// <summary>
        /// Bounds of 0 and 0 turn the check off. Example: Min 0 and Max 100 with value 150 calls
        /// RangeError before anything is written.
        /// </summary>
        protected internal void SetAsLargeint(long Value)
        {
            IntPtr buffer;
            
            if ((this.FMinValue != 0L) || (this.FMaxValue != 0L))
              CheckRange(Value, this.FMinValue, this.FMaxValue);
            buffer = Marshal.AllocHGlobal(8);
            try
            {
                Marshal.WriteInt64(buffer, Value);
                SetData(buffer, true);
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }
        
        /// <summary>
        /// An empty string clears the field. Otherwise any exception from parsing or from
        /// SetAsLargeint, including its range check, is reported as SInvalidIntegerValue with the
        /// text and DisplayName.
        /// </summary>
        protected internal override void SetAsString([In]string Value)
        {
            object inner;
            
            if (String.IsNullOrEmpty(Value))
              Clear();
            else
            {
                try
                {
                    SetAsLargeint(Convert.ToInt64(Value));
                }
                catch (Exception ex0)
                {
                    // A non-CLS thrown object is unwrapped from RuntimeWrappedException. The
                    // caught exception is stored in OutException while the error is raised, then
                    // cleared.
                    inner = (ex0 as RuntimeWrappedException) ==
                        null ? ex0 : ((RuntimeWrappedException)ex0).WrappedException;
                    Elrevia.Delphi.System.Unit.OutException = inner;
                    Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(
                         Elrevia.Delphi.System.Unit.LoadResString(
                              typeof(Elrevia.Vcl.DBConsts.Unit),
                                   "Elrevia.Vcl.DBConsts:SInvalidIntegerValue"),
                              new object[2]
                                {Value, DisplayName}
                                ,
                                    null)
                    ;
                    Elrevia.Delphi.System.Unit.OutException = null;
                }
            }
        }
        
        /// <summary>
        /// Converts the variant with Convert.ToInt64, so the usual conversion rules and exceptions
        /// apply, and then applies the range check.
        /// </summary>
        protected internal override void SetVarValue([In][Elrevia.Vcl.Variants.Variant]object Value)
        {
            SetAsLargeint(Convert.ToInt64(Value));
        }

        #region Property AsLargeInt Accessors
        [System.ComponentModel.Browsable(false)]
        public long AsLargeInt
        {
            get
            { return GetAsLargeint(); }
            set
            { SetAsLargeint(value); }
        }
        #endregion

        #region Property Value Accessors
        [System.ComponentModel.Browsable(false)]
        new public long Value
        {
            get
            { return GetAsLargeint(); }
            set
            { SetAsLargeint(value); }
        }
        #endregion

        #region Property MaxValue Accessors
        /// <summary>
        /// Defaults to 0. If MinValue is also 0, SetAsLargeint skips range checking.
        /// </summary>
        [System.ComponentModel.Browsable(true),
         System.ComponentModel.DefaultValue(0L)]
        public long MaxValue
        {
            get
            { return FMaxValue; }
            set
            { FMaxValue = value; }
        }
        #endregion

        #region Property MinValue Accessors
        [System.ComponentModel.Browsable(true),
         System.ComponentModel.DefaultValue(0L)]
        public long MinValue
        {
            get
            { return FMinValue; }
            set
            { FMinValue = value; }
        }
        #endregion

        static TLargeintField() { RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.Unit).TypeHandle); }
    }
}
