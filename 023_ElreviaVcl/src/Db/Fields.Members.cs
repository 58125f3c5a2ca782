using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.FMTBcd;

namespace Elrevia.Vcl.Db
{
    public partial class TField
    {
        /// <summary>The 256-bit set of the given characters, in the form ValidChars takes.</summary>
        internal static byte[] CharSet(string Chars)
        {
            byte[] set = new byte[32];
            foreach (char ch in Chars)
                if (ch < 256) set[ch >> 3] |= (byte)(1 << (ch & 7));
            return set;
        }

        /// <summary>The field kind under the name the object and aggregate fields give it.</summary>
        internal TFieldKind ee { get => FFieldKind; set => FFieldKind = value; }
    }

    public partial class TNumericField
    {
        internal string FDisplayFormat = "";
        internal string FEditFormat = "";
    }

    /// <summary>A 4-byte signed integer; MinValue and MaxValue (c and d) narrow the type range (kr..ks) when set.</summary>
    public partial class TIntegerField
    {
        internal int c;
        internal int d;
        internal int kr = int.MinValue;
        internal int ks = int.MaxValue;

        public TIntegerField(System.ComponentModel.Component AOwner) : base(AOwner)
        {
            SetDataType(TFieldType.ftInteger);
            FValidChars = CharSet("+-0123456789");
        }
    }

    public partial class TLargeintField
    {
        internal long FMinValue;
        internal long FMaxValue;

        public TLargeintField(System.ComponentModel.Component AOwner) : base(AOwner)
        {
            SetDataType(TFieldType.ftLargeint);
            FValidChars = CharSet("+-0123456789");
        }
    }

    public partial class TFloatField
    {
        internal bool FCurrency;
        internal bool FCheckRange;
        internal double FMinValue;
        internal double FMaxValue;
        internal int FPrecision = 15;

        public TFloatField(System.ComponentModel.Component AOwner) : base(AOwner)
        {
            SetDataType(TFieldType.ftFloat);
            FValidChars = CharSet("+-0123456789Ee" + SysUtils.Unit.DecimalSeparator);
        }
    }

    public partial class TBCDField
    {
        internal bool FCurrency;
        internal bool FHasRange;
        internal Currency FMinValue;
        internal Currency FMaxValue;
        internal int FPrecision;

        /// <summary>Size is the number of decimals, 4 by default.</summary>
        public TBCDField(System.ComponentModel.Component AOwner) : base(AOwner)
        {
            SetDataType(TFieldType.ftBCD);
            FSize = 4;
            FValidChars = CharSet("+-0123456789" + SysUtils.Unit.DecimalSeparator);
        }
    }

    /// <summary>kj: currency display, kk: whether kl..km (MinValue..MaxValue) is checked, kn: precision.</summary>
    public partial class TFMTBCDField
    {
        internal bool kj;
        internal bool kk;
        internal string kl = "";
        internal string km = "";
        internal int kn = 15;

        /// <summary>Size is the number of decimals, 8 by default.</summary>
        public TFMTBCDField(System.ComponentModel.Component AOwner) : base(AOwner)
        {
            SetDataType(TFieldType.ftFMTBcd);
            FSize = 8;
            FValidChars = CharSet("+-0123456789" + SysUtils.Unit.DecimalSeparator);
        }

        protected internal virtual bool GetValue(ref TBcd Value)
        {
            IntPtr buffer = Marshal.AllocHGlobal(34);
            try
            {
                bool result = GetData(buffer, true);
                if (result)
                {
                    byte[] bytes = new byte[34];
                    Marshal.Copy(buffer, bytes, 0, 34);
                    Value = TBcd.FromBytes(bytes);
                }
                return result;
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }
    }

    public partial class TBooleanField
    {
        internal string[] FDisplayValues = new string[2];
        internal string FStrDisplayValues = "";
    }

    public partial class TDateTimeField
    {
        internal string FDisplayFormat = "";
    }

    public partial class TSQLTimeStampField
    {
        internal string FDisplayFormat = "";
    }

    /// <summary>a: FixedChar, b: Transliterate.</summary>
    public partial class TStringField
    {
        internal bool a;
        internal bool b = true;

        internal int ej { get => FSize; set => FSize = value; }

        /// <summary>Reads the field's text; false when the field is null.</summary>
        protected internal virtual bool GetValue(ref string Value)
        {
            int size = DataSize;
            IntPtr buffer = Marshal.AllocHGlobal(size + 1);
            try
            {
                bool result = GetData(buffer, true);
                if (result)
                {
                    byte[] bytes = new byte[size];
                    Marshal.Copy(buffer, bytes, 0, size);
                    int length = Array.IndexOf(bytes, (byte)0);
                    Value = Elrevia.Delphi.System.Unit.AnsiEncoding.GetString(bytes, 0, length < 0 ? size : length);
                    if (Transliterate && Value.Length > 0)
                    {
                        string translated = Value;
                        DataSet.Translate(Value, ref translated, false);
                        Value = translated;
                    }
                }
                return result;
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }
    }

    public partial class TVarBytesField
    {
        internal int FDataLength;
        internal int dataLength { get => FDataLength; set => FDataLength = value; }
    }

    public partial class TADTField
    {
        internal int FFieldCount;
    }

    public partial class TReferenceField
    {
        internal string FReferenceTableName = "";
    }

    /// <summary>b: the field's own child fields; ig: the fields it shows (those of a nested data set, for a data set field); ih: ObjectType; ij: UnNamed.</summary>
    public partial class TObjectField
    {
        internal TFields b;
        internal TFields ig;
        internal string ih = "";
        internal bool ij;
    }

    /// <summary>b: the nested data set; jd: the data set held apart and freed with the field; je: IncludeObjectField.</summary>
    public partial class TDataSetField
    {
        internal new TDataSet b;
        internal TDataSet jd;
        internal bool je;
    }

    public partial class TAggregateField
    {
        internal bool eg;
    }

    /// <summary>c: Transliterate; kp: whether the blob was modified while ko was the active record; kq: GraphicHeader.</summary>
    public partial class TBlobField
    {
        internal bool c;
        internal int ko;
        internal bool kp;
        internal bool kq = true;
    }

    public partial class TFields
    {
        internal TDataSet hp { get => dataSet; set => dataSet = value; }
    }

    public abstract partial class TDataSet
    {
        internal TDataSetField ge { get => dataSetFieldLink; set => dataSetFieldLink = value; }
    }
}
