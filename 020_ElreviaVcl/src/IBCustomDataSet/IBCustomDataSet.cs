/*
 * Adapts string and BCD column values to the generic field getters and setters. Each getter reads
 * through GetValue with a ref local, and when that returns false it substitutes an empty string,
 * zero or Null. The string setter copies the text to unmanaged ANSI memory for SetData and frees
 * it afterwards. Both static constructors run Unit's class constructor before the types are used.
 */
namespace Elrevia.Vcl.IBCustomDataSet
{
    using System.Runtime.InteropServices;
    using System;
    using System.ComponentModel;
    using Elrevia.Vcl.Db;
    using Currency = Elrevia.Delphi.System.Currency;

    public partial class TIBStringField : TStringField
    {
        /// <summary>
        /// Dispose releases this with FreeHGlobal, so anything stored here must be an HGlobal
        /// allocation; IntPtr.Zero means there is nothing to free.
        /// </summary>
        internal IntPtr ValueBuffer;

        protected internal override String GetAsString()
        {
            String _result = default;
            // A false result yields "" rather than the null left in _result.
            if (!GetValue(ref _result))
                _result = "";
            return _result;
        }

        [return: Elrevia.Vcl.Variants.Variant]
        protected internal override Object GetAsVariant()
        {
            Object _result;
            String Retvar = default;
            if (GetValue(ref Retvar))
            {
                _result = (Object)Retvar;
                }
            else
            {
                _result = Elrevia.Vcl.Variants.Unit.Null();
                }
            return _result;
        }

        protected internal override void SetAsString([In] String Value)
        {
            // The text is converted to the ANSI code page, and the finally block frees the copy
            // even if SetData throws.
            IntPtr ptr = Marshal.StringToHGlobalAnsi(Value);
            try
            {
                SetData(ptr, true);
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
        }

        public TIBStringField(System.ComponentModel.Component AOwner)
            : base(AOwner)
        {
            Size = 20;
        }

        public override void Dispose()
        {
            // Disposed_ stops a second Dispose call from freeing ValueBuffer twice.
            if (!Disposed_)
            {
                if (ValueBuffer != IntPtr.Zero)
                    Marshal.FreeHGlobal(ValueBuffer);
                base.Dispose();
                Disposed_ = true;
            }
        }

        static TIBStringField()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

    }

    public partial class TIBBCDField : TBCDField
    {
        protected internal override Currency GetAsCurrency()
        {
            Currency _result = default;
            // A missing value reads as 0, so callers cannot tell it apart from a stored zero.
            if (!GetValue(ref _result))
                _result = (Currency)0;
            return _result;
        }

        protected internal override String GetAsString()
        {
            Currency Cur = default;
            // A missing value gives "" here, while GetAsCurrency gives 0 for the same field.
            if (GetValue(ref Cur))
                return Elrevia.Vcl.SysUtils.Unit.CurrToStr(Cur);
            else
                return "";
        }

        [return: Elrevia.Vcl.Variants.Variant]
        protected internal override Object GetAsVariant()
        {
            Object _result;
            Currency AsCur = default;
            if (GetValue(ref AsCur))
            {
                _result = (Object)AsCur;
                }
            else
            {
                _result = Elrevia.Vcl.Variants.Unit.Null();
                }
            return _result;
        }

        protected internal override int GetDataSize()
        {
            // This 8-byte data size matches the Size of 8 set in the constructor.
            return 8;
        }

        public TIBBCDField(System.ComponentModel.Component AOwner)
            : base(AOwner)
        {
            SetDataType(TFieldType.ftBCD);
            Size = 8;
        }

        /// <summary>
        /// Size is redeclared only to carry designer attributes; DefaultValue 8 matches the
        /// constructor, so a size of 8 is treated as the default.
        /// </summary>
        [BrowsableAttribute(true)]
        [DefaultValueAttribute(8)]
        public new int Size
        {
            get
            {
                return base.Size;
            }

            set
            {
                base.Size = value;
            }

        }

        static TIBBCDField()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

    }

}
