// Stand-in for the client-dataset engine (midas.dll): its fields, records and record buffers. A record buffer holds
// each field as a status byte (0 a value, 1 null, 2 not changed) followed by the field's native data (the form the
// dataset's fields read: ANSI text with a terminator, 2/4/8-byte integers, a double, 4-byte days or milliseconds, a
// 34-byte BCD, a blob's number in the base's blob table; a nested field holds the record's id, the master id of its
// detail records, and reads as null).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using D = Elrevia.Vcl.DSIntf.Unit;

namespace Elrevia.Vcl.MidasLib
{
    class Field
    {
        public string Name;
        public int Type, SubType, Units1, Units2, Attr;
        public bool Calculated;
        public int Offset, Size;
        /// <summary>A nested field's own base, which holds the detail records of every record of this base.</summary>
        public DSBase Embedded;

        /// <summary>Bytes of native data the field takes in a record buffer.</summary>
        public static int DataSize(int Type, int Units1)
        {
            switch (Type)
            {
                case D.fldZSTRING: return Units1 + 1;
                case D.fldUNICODE: return Units1 + 2;
                case D.fldVARBYTES: return Units1 + 2;
                case D.fldBYTES: return Units1;
                case D.fldBOOL: case D.fldINT16: case D.fldUINT16: return 2;
                case D.fldINT32: case D.fldUINT32: case D.fldDATE: case D.fldTIME: case D.fldBLOB: return 4;
                case D.fldFLOAT: case D.fldTIMESTAMP: case D.fldINT64: return 8;
                case D.fldBCD: case D.fldFMTBCD: return 34;
                case D.fldDATETIME: return 16;
                default: return 4;
            }
        }

        public bool IsBlob => Type == D.fldBLOB;
        public bool IsText => Type == D.fldZSTRING || Type == D.fldUNICODE;
    }

    /// <summary>A record of a base: its data (the record-buffer image), change-log attribute and original data.</summary>
    class Record
    {
        public int Id;
        public byte[] Data;
        public byte Attr;
        public byte[] Original;
        /// <summary>In a nested base, the id of the master record the record belongs to.</summary>
        public int Master;
        public bool Deleted => (Attr & D.dsRecDeleted) != 0;
    }

    static class Values
    {
        static readonly DateTime Origin = new DateTime(1, 1, 1);

        /// <summary>The value of field f in a record image: null when blank, else a string, long, double, decimal, bool, DateTime or byte[].</summary>
        public static object Get(Field f, byte[] data, Dictionary<int, byte[]> blobs)
        {
            if (data[f.Offset] != 0) return null;
            int o = f.Offset + 1;
            switch (f.Type)
            {
                case D.fldZSTRING:
                {
                    int n = 0;
                    while (n < f.Size && data[o + n] != 0) n++;
                    return Encoding.Default.GetString(data, o, n);
                }
                case D.fldUNICODE: return Encoding.Unicode.GetString(data, o + 2, System.Math.Min(BitConverter.ToUInt16(data, o), f.Size - 2));
                case D.fldBOOL: return BitConverter.ToInt16(data, o) != 0;
                case D.fldINT16: return (long)BitConverter.ToInt16(data, o);
                case D.fldUINT16: return (long)BitConverter.ToUInt16(data, o);
                case D.fldINT32: return (long)BitConverter.ToInt32(data, o);
                case D.fldUINT32: return (long)BitConverter.ToUInt32(data, o);
                case D.fldINT64: return BitConverter.ToInt64(data, o);
                case D.fldFLOAT: return BitConverter.ToDouble(data, o);
                case D.fldDATE: return Origin.AddDays(BitConverter.ToInt32(data, o) - 1);
                case D.fldTIME: return Origin.AddMilliseconds(BitConverter.ToInt32(data, o));
                case D.fldTIMESTAMP: return Origin.AddMilliseconds(BitConverter.ToDouble(data, o) - 86400000.0);
                case D.fldDATETIME:
                    return new DateTime(BitConverter.ToInt16(data, o), BitConverter.ToUInt16(data, o + 2), BitConverter.ToUInt16(data, o + 4),
                        BitConverter.ToUInt16(data, o + 6), BitConverter.ToUInt16(data, o + 8), BitConverter.ToUInt16(data, o + 10)).AddMilliseconds(BitConverter.ToUInt32(data, o + 12));
                case D.fldBCD: case D.fldFMTBCD:
                {
                    // A filter's constant is the short form (18 bytes: up to 32 digits), the digits past it zero.
                    byte[] b = new byte[34];
                    Array.Copy(data, o, b, 0, f.Size);
                    return decimal.Parse(Elrevia.Vcl.FMTBcd.TBcd.FromBytes(b).ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                }
                case D.fldBLOB:
                    return blobs.TryGetValue(BitConverter.ToInt32(data, o), out byte[] blob) ? blob : new byte[0];
                case D.fldVARBYTES:
                {
                    byte[] b = new byte[System.Math.Min(BitConverter.ToUInt16(data, o), f.Size - 2)];
                    Array.Copy(data, o + 2, b, 0, b.Length);
                    return b;
                }
                default:
                {
                    byte[] b = new byte[f.Size];
                    Array.Copy(data, o, b, 0, f.Size);
                    return b;
                }
            }
        }

        /// <summary>Writes value (as Get gives it, or text for text fields) as field f's native data in a record image.</summary>
        public static void Put(Field f, byte[] data, object value, Dictionary<int, byte[]> blobs)
        {
            Array.Clear(data, f.Offset, f.Size + 1);
            if (value == null) { data[f.Offset] = 1; return; }
            int o = f.Offset + 1;
            byte[] b;
            switch (f.Type)
            {
                case D.fldZSTRING: b = Encoding.Default.GetBytes(Convert.ToString(value)); Array.Copy(b, 0, data, o, Fit(b, f.Size - 1)); return;
                case D.fldUNICODE:
                    b = Encoding.Unicode.GetBytes(Convert.ToString(value));
                    int n = System.Math.Min(b.Length, f.Size - 2);
                    BitConverter.GetBytes((ushort)n).CopyTo(data, o);
                    Array.Copy(b, 0, data, o + 2, n);
                    return;
                case D.fldBOOL: b = BitConverter.GetBytes((short)(Convert.ToBoolean(value) ? 1 : 0)); break;
                case D.fldINT16: b = BitConverter.GetBytes(Convert.ToInt16(value)); break;
                case D.fldUINT16: b = BitConverter.GetBytes(Convert.ToUInt16(value)); break;
                case D.fldINT32: b = BitConverter.GetBytes(Convert.ToInt32(value)); break;
                case D.fldUINT32: b = BitConverter.GetBytes(Convert.ToUInt32(value)); break;
                case D.fldINT64: b = BitConverter.GetBytes(Convert.ToInt64(value)); break;
                case D.fldFLOAT: b = BitConverter.GetBytes(Convert.ToDouble(value)); break;
                case D.fldDATE: b = BitConverter.GetBytes((int)((DateTime)value - Origin).TotalDays + 1); break;
                case D.fldTIME: b = BitConverter.GetBytes((int)((DateTime)value).TimeOfDay.TotalMilliseconds); break;
                case D.fldTIMESTAMP: b = BitConverter.GetBytes(System.Math.Round(((DateTime)value - Origin).TotalMilliseconds) + 86400000.0); break;
                case D.fldDATETIME:
                {
                    DateTime t = (DateTime)value;
                    b = new byte[16];
                    BitConverter.GetBytes((short)t.Year).CopyTo(b, 0); BitConverter.GetBytes((ushort)t.Month).CopyTo(b, 2);
                    BitConverter.GetBytes((ushort)t.Day).CopyTo(b, 4); BitConverter.GetBytes((ushort)t.Hour).CopyTo(b, 6);
                    BitConverter.GetBytes((ushort)t.Minute).CopyTo(b, 8); BitConverter.GetBytes((ushort)t.Second).CopyTo(b, 10);
                    BitConverter.GetBytes((uint)t.Millisecond).CopyTo(b, 12);
                    break;
                }
                case D.fldBCD: case D.fldFMTBCD: b = Elrevia.Vcl.FMTBcd.TBcd.ToBytes(Elrevia.Vcl.FMTBcd.Unit.StrToBcd(Convert.ToDecimal(value).ToString(System.Globalization.CultureInfo.InvariantCulture))); break;
                case D.fldBLOB:
                {
                    byte[] content = value as byte[] ?? Encoding.Default.GetBytes(Convert.ToString(value));
                    int id = blobs.Count + 1;
                    while (blobs.ContainsKey(id)) id++;
                    blobs[id] = content;
                    b = BitConverter.GetBytes(id);
                    break;
                }
                case D.fldVARBYTES:
                {
                    byte[] v = (byte[])value;
                    int len = System.Math.Min(v.Length, f.Size - 2);
                    BitConverter.GetBytes((ushort)len).CopyTo(data, o);
                    Array.Copy(v, 0, data, o + 2, len);
                    return;
                }
                default: b = (byte[])value; break;
            }
            Array.Copy(b, 0, data, o, System.Math.Min(b.Length, f.Size));
        }

        /// <summary>How many of a text's bytes fit in max bytes, cut on a character boundary (before a lead byte, not a UTF-8 continuation byte).</summary>
        public static int Fit(byte[] text, int max)
        {
            int n = System.Math.Min(text.Length, max);
            while (n > 0 && n < text.Length && (text[n] & 0xC0) == 0x80) n--;
            return n;
        }

        /// <summary>Orders two values of one kind: blanks first, then numbers, text (optionally ignoring case), dates, bytes.</summary>
        public static int Compare(object a, object b, bool CaseInsensitive)
        {
            if (a == null || b == null) return a == null ? (b == null ? 0 : -1) : 1;
            if (a is string sa && b is string sb)
                return string.Compare(sa, sb, CaseInsensitive ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
            if (a is byte[] ba && b is byte[] bb)
            {
                for (int i = 0; i < System.Math.Min(ba.Length, bb.Length); i++) if (ba[i] != bb[i]) return ba[i].CompareTo(bb[i]);
                return ba.Length.CompareTo(bb.Length);
            }
            if (a is DateTime da && b is DateTime db) return da.CompareTo(db);
            if (a is bool || b is bool) return Convert.ToBoolean(a).CompareTo(Convert.ToBoolean(b));
            if (a is decimal || b is decimal) return Convert.ToDecimal(a).CompareTo(Convert.ToDecimal(b));
            return Convert.ToDouble(a).CompareTo(Convert.ToDouble(b));
        }
    }
}
