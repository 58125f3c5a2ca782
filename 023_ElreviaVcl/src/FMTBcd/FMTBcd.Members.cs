using System;
using System.Globalization;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.FMTBcd
{
    public partial struct TBcd
    {
        /// <summary>The double in fixed notation, normalized to APrecision digits and AScale decimals.</summary>
        public TBcd([In] double AValue, ushort APrecision, ushort AScale)
            : this(AValue.ToString("0.############################", CultureInfo.InvariantCulture).Replace(".", SysUtils.Unit.DecimalSeparator), APrecision, AScale)
        {
        }

        /// <summary>Keeps the value at its own precision and scale, with digits of its own.</summary>
        public void Normalize() => this = Normalize(DigitCount, Scale());
    }

    /// <summary>v.a: the character that parts the sections (positive;negative;zero) of a format.</summary>
    internal static class v
    {
        internal const char a = ';';
    }

    /// <summary>A literal of a format mask and where it stands in the mask.</summary>
    internal partial class TLiteralInfo
    {
        internal string Value;
        internal int Position;

        public TLiteralInfo(string Val, int Pos)
        {
            Value = Val;
            Position = Pos;
        }

        public void Free() => TObjectHelper.Free(this);
    }

    public partial class EBcdException
    {
        public EBcdException() { }
        public EBcdException(string message) : base(message) { }
        public EBcdException(string message, Exception innerException) : base(message, innerException) { }
    }

    public partial class EBcdOverflowException
    {
        public EBcdOverflowException() { }
        public EBcdOverflowException(string message) : base(message) { }
        public EBcdOverflowException(string message, Exception innerException) : base(message, innerException) { }
    }

    public partial class EBcdDivByZero
    {
        public EBcdDivByZero() { }
        public EBcdDivByZero(string message) : base(message) { }
        public EBcdDivByZero(string message, Exception innerException) : base(message, innerException) { }
    }
}
