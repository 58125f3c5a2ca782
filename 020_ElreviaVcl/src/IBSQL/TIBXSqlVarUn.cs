/*
 * Converts one column or parameter value between the raw native buffer described by a TSQLVAR and
 * typed values such as integers, doubles, Currency, TBcd, TDateTime, strings and blob identifiers.
 * Getters switch on Data.SqlDef, read the native bytes with Marshal, and apply the column's
 * decimal SqlScale through the ScaleTo helpers. Most setters clear the null flag, retype and
 * resize the native buffer, write the new bytes, and set Changed on every entry of the parent
 * Sqlda whose name equals ColumnName, so parameters that share a name all receive the value. Null
 * state lives in the low bit of SqlType and in the 16-bit indicator at SqlInd. Blob columns hold
 * only an identifier; their contents move through TIBBlobStream or the client library's blob
 * calls, using the owning query's database and transaction.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using Elrevia.Vcl.IBHeader;
using Elrevia.Vcl.IBExternals;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.FMTBcd;
using Elrevia.Vcl.IBDatabase;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.IB;
using Elrevia.Vcl.Variants;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using System.ComponentModel;

namespace Elrevia.Vcl.IBSQL
{
    public partial class TIBXSQLVAR : IDisposable
    {
        /// <summary>
        /// Type codes compared against Data.SqlDef and combined into Data.SqlType. Every code here
        /// is even, so the low bit of SqlType stays free to carry the nullable flag that
        /// HasNullFlag tests and the setters preserve.
        /// </summary>
        private const short SQL_VARYING = 448;
        private const short SQL_TEXT = 452;
        private const short SQL_DOUBLE = 480;
        private const short SQL_FLOAT = 482;
        private const short SQL_LONG = 496;
        private const short SQL_SHORT = 500;
        private const short SQL_TIMESTAMP = 510;
        private const short SQL_BLOB = 520;
        private const short SQL_D_FLOAT = 530;
        private const short SQL_ARRAY = 540;
        private const short SQL_QUAD = 550;
        private const short SQL_TYPE_TIME = 560;
        private const short SQL_TYPE_DATE = 570;
        private const short SQL_INT64 = 580;
        private const short SQL_BOOLEAN = 590;

        /// <summary>
        /// File modes handed to TFileStream, the first by LoadFromFile and the second by
        /// SaveToFile.
        /// </summary>
        private const ushort FileOpenReadShareDenyWrite = 32;
        private const ushort FileCreate = 65535;

        /// <summary>
        /// Parent descriptor area. Setters scan its FNames and FCount to find every entry whose
        /// name matches ColumnName.
        /// </summary>
        internal TIBXSQLDA Sqlda;
        internal TIBSQL SqlQuery;
        /// <summary>
        /// Exposed read-only through Index.
        /// </summary>
        internal int Position;
        /// <summary>
        /// Set by the setters once they have written a buffer; read and reset through Modified.
        /// </summary>
        internal bool Changed;
        /// <summary>
        /// Key the setters compare with CompareStr against Sqlda's names to find the entries to
        /// update; exposed as Name.
        /// </summary>
        internal string ColumnName;
        /// <summary>
        /// Native descriptor wrapper, chosen in the constructor according to the client library
        /// version and exposed as both Data and SqlVar.
        /// </summary>
        internal TSQLVAR SqlVarData;
        /// <summary>
        /// When positive, WriteText rejects any text whose byte count exceeds it, reporting
        /// ibxeStringTooLarge with both lengths.
        /// </summary>
        internal short DbKeyMaxLength;
        /// <summary>
        /// Client library entry points for the date and time codecs and the blob calls; set in the
        /// constructor and dropped in Dispose.
        /// </summary>
        internal Elrevia.Vcl.IBIntf.IGDSLibrary GdsLibrary;
        private bool Disposed;

        /// <summary>
        /// Applies a decimal scale: a positive scale multiplies by 10^scale, a negative one divides
        /// by 10^-scale. Example: val 12345 with scale -2 builds curScaler 100 and returns 123.45.
        /// curScaler is a long, so it can only hold powers up to 10^18.
        /// </summary>
        internal double ScaleToDouble(long val, int scale)
        {
            long curScaler = 1;
            if (scale > 0)
            {
                for (int i = 1; i <= scale; i++)
                    curScaler *= 10;
                return (double)val * (double)curScaler;
            }
            else if (scale < 0)
            {
                for (int i = -1; i >= scale; i--)
                    curScaler *= 10;

                return (double)val / (double)curScaler;
            }
            else
                return val;
        }

        /// <summary>
        /// Same scaling as ScaleToDouble but in integer arithmetic, so a negative scale truncates
        /// toward zero. Example: -12399 with scale -2 gives -12399 / 100 = -123.
        /// </summary>
        internal long ScaleToInt64(long val, int scale)
        {
            long curScaler = 1;
            if (scale > 0)
            {
                for (int i = 1; i <= scale; i++)
                    curScaler *= 10;
                return val * curScaler;
            }
            else if (scale < 0)
            {
                for (int i = -1; i >= scale; i--)
                    curScaler *= 10;

                return val / curScaler;
            }
            else
                return val;
        }

        /// <summary>
        /// Builds the scaled value as decimal text and parses it with StrToCurr, so no binary
        /// floating-point step touches the digits. Example: val -1205 with scale -2 gives curScaler
        /// 100, FracPart "5" padded to "05", integer part "12", and the text "-12.05". A parse
        /// failure is reported as ibxeInvalidDataConversion.
        /// </summary>
        internal Currency ScaleToCurrency(long val, int scale)
        {
            long curScaler;
            int i;
            Currency result = (Currency)0;

            curScaler = 1;
            if (scale > 0)
            {
                // This is the easiest one!
                for (i = 1; i <= scale; i++)
                    curScaler *= 10;
                // With a positive scale no fraction can arise, so the product in long is converted
                // directly.
                result = (Currency)(val * curScaler);
            }
            else
            {
                if (scale < 0)
                {
                    for (i = -1; i >= scale; i--)
                        curScaler *= 10;
                    string FracPart, S1;
                    // Abs keeps the fraction digits free of a sign; the sign is added once, in
                    // front of the whole text.
                    FracPart = Elrevia.Vcl.SysUtils.Unit.IntToStr(System.Math.Abs(val % curScaler));
                    S1 = "";
                    // Left-pads the fraction with zeros to exactly -scale digits, so 5 at scale -3
                    // becomes "005" rather than "5", which would misplace the digits.
                    for (int J = 1; J <= ((-scale) - FracPart.Length); J++)
                    {
                        S1 = "0" + S1;
                    }

                    // The sign must be added explicitly because the integer part of a small
                    // negative value is 0. Example: val -5 at scale -2 gives val / curScaler = 0,
                    // and only the "-" prefix keeps "-0.05" negative.
                    if (val < 0)
                    {
                        string S;
                        S = "-" + Elrevia.Vcl.SysUtils.Unit.IntToStr(System.Math.Abs(val / curScaler)) +
                        Elrevia.Vcl.SysUtils.Unit.DecimalSeparator + S1 + FracPart;
                        try
                        {
                            result = Elrevia.Vcl.SysUtils.Unit.StrToCurr(S);
                        }
                        catch (Exception)
                        {
                            Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeInvalidDataConversion, new object[]{
    null});
                        }
                    }
                    else
                    {

                        string S;
                        S = Elrevia.Vcl.SysUtils.Unit.IntToStr(System.Math.Abs(val / curScaler)) +
                          Elrevia.Vcl.SysUtils.Unit.DecimalSeparator + S1 + FracPart;
                        try
                        {
                            result = Elrevia.Vcl.SysUtils.Unit.StrToCurr(S);
                        }
                        catch (Exception)
                        {
                            Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeInvalidDataConversion, new object[]{
    null});
                        }
                    }
                }
                else
                {
                    // A scale of zero means the stored integer is already the value.
                    result = (Currency)val;
                }
            }
            return result;
        }

        /// <summary>
        /// Inserts the decimal separator into the digit string of val and parses the result as a
        /// TBcd. Example: -12345 at scale -2 gives the digits "12345", split min(5, 3) = 3, then
        /// "123" + separator + "45", and the "-" is put back in front.
        /// </summary>
        internal TBcd ScaleToBcd(long val, int scale)
        {
            TBcd result;
            string S;
            S = Elrevia.Vcl.SysUtils.Unit.IntToStr(val);
            // The sign is removed so that the padding and the split position count digits only.
            bool negative = S.StartsWith("-");
            if (negative)
                S = S.Substring(1);
            // When there are no more digits than fraction places, zeros are added so that one
            // integer digit remains. Example: 5 at scale -3 pads to length 1 - (-3) = 4, "0005",
            // which splits to "0.005".
            if (scale < 0 && S.Length <= -scale)
                S = S.PadLeft(1 - scale, '0');
            // At scale 0, split equals the length, so the separator lands at the end with an empty
            // fraction.
            int split = System.Math.Min(S.Length, S.Length + scale);
            S = S.Substring(0, split) + Elrevia.Vcl.SysUtils.Unit.DecimalSeparator +
                S.Substring(split);
            if (negative)
                S = "-" + S;

            // Stuff it into a TBcd structure;
            result = TBcd.Parse(S);
            result.Normalize();

            return result;
        }


        /// <summary>
        /// Dialects below 3 go through GetDouble. In dialect 3, integer columns are scaled exactly
        /// through ScaleToCurrency, text is parsed with StrToCurr, and floating types go through
        /// GetDouble. Any other type reports ibxeInvalidDataConversion, and null yields 0.
        /// </summary>
        internal Currency GetCurrency()
        {
            Currency result;
            if (SqlQuery.Database.SQLDialect < 3)
                result = (Currency)GetDouble();
            else
            {
                result = (Currency)0;
                if (!IsNull)
                {
                    
                    switch (Data.SqlDef)
                    {
                        case SQL_TEXT:
                        case SQL_VARYING:
                            {
                                try
                                {
                                    result = Elrevia.Vcl.SysUtils.Unit.StrToCurr(AsString);
                                }
                                catch (Exception)
                                {
                                    Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeInvalidDataConversion, new object[] { null });
                                }
                            }
                            break;
                        case SQL_SHORT:
                            {
                                // The buffer holds the unscaled integer in the width of the column
                                // type. Reading it with the matching Marshal call and widening it
                                // to long lets one helper serve all three widths.
                                result = ScaleToCurrency((long)(Marshal.ReadInt16(Data.SqlData)),
                                  Data.SqlScale);
                            };
                            break;
                        case SQL_LONG:
                            {
                                result = ScaleToCurrency((long)Marshal.ReadInt32(Data.SqlData),
                                   Data.SqlScale);
                            };
                            break;
                        case SQL_INT64:
                            {
                                result = ScaleToCurrency(
                                   Marshal.ReadInt64(Data.SqlData), Data.SqlScale);
                            };
                            break;
                        case SQL_FLOAT:
                        case SQL_DOUBLE:
                        case SQL_D_FLOAT:
                            {
                                result = (Currency)GetDouble();
                            }
                            break;
                        default:
                            Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeInvalidDataConversion, new object[] { null });
                            break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Null yields 0. Integer columns pass through ScaleToInt64, so the fraction of a scaled
        /// value is dropped: 12345 stored with scale -2 reads as 123. Floating columns are
        /// truncated by the cast to long.
        /// </summary>
        internal long GetInt64()
        {
            long result;
            result = 0;
            if (!IsNull)
            {
                switch (Data.SqlDef)
                {
                    case SQL_TEXT:
                    case SQL_VARYING:
                        {
                            try
                            {
                                result = Elrevia.Vcl.SysUtils.Unit.StrToInt64(AsString);
                            }
                            catch (Exception)
                            {
                                Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeInvalidDataConversion, new object[] { null });
                            }
                        }
                        break;
                    case SQL_SHORT:
                        {
                            result = ScaleToInt64((long)Marshal.ReadInt16(Data.SqlData),
                              Data.SqlScale);
                        }
                        break;
                    case SQL_LONG:
                        {
                            result = ScaleToInt64((long)Marshal.ReadInt32(Data.SqlData),
                                 Data.SqlScale);
                        }
                        break;
                    case SQL_INT64:
                        {
                            result = ScaleToInt64(Marshal.ReadInt64(Data.SqlData),
                               Data.SqlScale);
                        }
                        break;
                    case SQL_FLOAT:
                    case SQL_DOUBLE:
                    case SQL_D_FLOAT:
                        {
                            result = (long)(AsDouble);
                        }
                        break;
                    // A boolean is stored as a 16-bit value. Only 0 and 1 are mapped; any other
                    // stored value leaves the result at 0.
                    case SQL_BOOLEAN:
                        {
                            switch (Marshal.ReadInt16(Data.SqlData))
                            {
                                case 0: result = 0; break;
                                case 1: result = 1; break;
                                default:
                                    break;
                            }
                        }
                        break;
                    default:
                        Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeInvalidDataConversion, new object[] { null });
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Null yields a default TDateTime. The client library decodes the native date and time
        /// types into a tm-style structure whose year counts from 1900 and month from 0, hence the
        /// +1900 and +1 before encoding. Any field combination that the TryEncode calls reject is
        /// reported as ibxeInvalidDataConversion.
        /// </summary>
        internal TDateTime GetDateTime()
        {
            TDateTime result;
            result = new TDateTime();
            if (!IsNull)
            {
                TCTimeStructure times = new TCTimeStructure();
                switch (Data.SqlDef)
                {
                    case SQL_TEXT:
                    case SQL_VARYING:
                        {
                            try
                            {
                                // Text is parsed with StrToDate, and only an EConvertError is
                                // turned into ibxeInvalidDataConversion.
                                result = Elrevia.Vcl.SysUtils.Unit.StrToDate(AsString);
                            }
                            catch (EConvertError)
                            {
                                Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeInvalidDataConversion, new object[] { null });
                            }
                        }
                        break;
                    case SQL_TYPE_DATE:
                        {
                            GdsLibrary.isc_decode_sql_date(Data.SqlData, ref times);
                            if (!TDateTime.TryEncodeDate((ushort)(times.tm_year + 1900),
  (ushort)(times.tm_mon + 1), (ushort)times.tm_mday, out result))
                            {
                                Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeInvalidDataConversion, new object[] { null });
                            }
                        }
                        break;
                    case SQL_TYPE_TIME:
                        {
                            GdsLibrary.isc_decode_sql_time(Data.SqlData, ref times);
                            // A TIME value has no date part, so the result carries only hours,
                            // minutes and seconds, with milliseconds passed as 0.
                            if (!TDateTime.TryEncodeTime((ushort)times.tm_hour, (ushort)times.tm_min,
  (ushort)times.tm_sec, (ushort)0, out result))
                            {
                                Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeInvalidDataConversion, new object[] { null });
                            }
                        }
                        break;
                    case SQL_TIMESTAMP:
                        {
                            GdsLibrary.isc_decode_date(Data.SqlData, ref times);
                            // Both parts are encoded, but milliseconds are passed as 0, so no
                            // sub-second part reaches the result.
                            if (!TDateTime.TryEncodeDateTime((ushort)(times.tm_year + 1900),
  (ushort)(times.tm_mon + 1), (ushort)times.tm_mday,
  (ushort)times.tm_hour, (ushort)times.tm_min,
  (ushort)times.tm_sec, (ushort) 0, out result))
                            {
                                Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeInvalidDataConversion, new object[] { null });
                            }
                        }
                        break;
                    default:
                        Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeInvalidDataConversion, new object[] { null });
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Null yields 0. Integer columns are scaled by ScaleToDouble, text is parsed with
        /// StrToFloat, and floating types are reinterpreted from their raw bits. The result is then
        /// rounded to the column's scale.
        /// </summary>
        internal double GetDouble()
        {
            double result;
            result = 0;
            if (!IsNull)
            {
                switch (Data.SqlDef)
                {
                    case SQL_TEXT:
                    case SQL_VARYING:
                        {
                            try
                            {
                                result = Elrevia.Vcl.SysUtils.Unit.StrToFloat(AsString);
                            }
                            catch (Exception)
                            {
                                Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeInvalidDataConversion, new object[] { null });
                            }
                        }
                        break;
                    case SQL_SHORT:
                        {
                            result = this.ScaleToDouble(
                                (long)Marshal.ReadInt16(Data.SqlData), Data.SqlScale);
                        }
                        break;
                    case SQL_LONG:
                        {
                            result = this.ScaleToDouble(
                                (long)Marshal.ReadInt32(Data.SqlData), Data.SqlScale);
                        }
                        break;
                    case SQL_INT64:
                        {
                            result = this.ScaleToDouble(Marshal.ReadInt64(Data.SqlData),
                              Data.SqlScale);
                        }
                        break;
                    case SQL_FLOAT:
                        {
                            // A FLOAT column holds a 4-byte single. Its bits are read as an Int32,
                            // reinterpreted through the byte array as a float, and then widened to
                            // double.
                            result = BitConverter.ToSingle(BitConverter.GetBytes(
                                Marshal.ReadInt32(Data.SqlData)), 0);
                        }
                        break;
                    case SQL_DOUBLE:
                    case SQL_D_FLOAT:
                        {
                            // The 8 stored bytes are taken as the bit pattern of an IEEE double.
                            result = BitConverter.Int64BitsToDouble(Marshal.ReadInt64(Data.SqlData));
                        }
                        break;
                    case SQL_BOOLEAN:
                        {
                            switch (Marshal.ReadInt16(Data.SqlData))
                            {
                                case 0: result = 0.0; break;
                                case 1: result = 1.0; break;
                                default:
                                    break;
                            }
                        }
                        break;
                    default:
                        Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeInvalidDataConversion, new object[] { null });
                        break;
                }
                // Critical! Make sure that the value has no more digits than
                // what is shown.
                if (Data.SqlScale != 0)
                    result = Elrevia.Vcl.SysUtils.Unit.StrToFloat(Elrevia.Vcl.SysUtils.Unit.FloatToStrF(result, TFloatFormat.ffFixed, 15, System.Math.Abs((int)Data.SqlScale)));
            }
            return result;
        }

        /// <summary>
        /// Reads through AsDouble and narrows the value. A double outside float's range casts to
        /// infinity; infinity and NaN are both turned into an OverflowException here, which is
        /// reported as ibxeInvalidDataConversion, and the result then stays 0.
        /// </summary>
        internal float GetFloat()
        {
            float result = 0.0f;
            try
            {
                float value = (float)AsDouble;
                if (float.IsInfinity(value) || float.IsNaN(value))
                    throw new OverflowException();
                result = value;
            }
            catch (OverflowException)
            {
                Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeInvalidDataConversion, new object[] { null });
            }
            return result;
        }

        /// <summary>
        /// Null yields 0. Integer columns are scaled through ScaleToDouble and then truncated
        /// through long to int. Example: 12399 with scale -2 gives 123.99, then 123. Text is parsed
        /// with StrToInt.
        /// </summary>
        internal int GetInteger()
        {
            int result;
            result = 0;
            if (!IsNull)
            {
                switch (Data.SqlDef)
                {
                    case SQL_TEXT:
                    case SQL_VARYING:
                        {
                            try
                            {
                                result = Elrevia.Vcl.SysUtils.Unit.StrToInt(AsString);
                            }
                            catch (Exception)
                            {
                                Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeInvalidDataConversion, new object[] { null });
                            }
                        }
                        break;
                    case SQL_SHORT:
                        {
                            result = (int)(long)(this.ScaleToDouble(
                                (long)Marshal.ReadInt16(Data.SqlData),
                              Data.SqlScale));
                        }
                        break;
                    case SQL_LONG:
                        {
                            result = (int)(long)(this.ScaleToDouble((long)Marshal.ReadInt32(Data.SqlData),
                                 Data.SqlScale));
                        }
                        break;
                    case SQL_INT64:
                        {
                            result = (int)(long)(this.ScaleToDouble(Marshal.ReadInt64(Data.SqlData),
                               Data.SqlScale));
                        }
                        break;
                    case SQL_FLOAT:
                    case SQL_DOUBLE:
                    case SQL_D_FLOAT:
                        {
                            result = (int)(long)(AsDouble);
                        }
                        break;
                    case SQL_BOOLEAN:
                        {
                            switch (Marshal.ReadInt16(Data.SqlData))
                            {
                                case 0: result = 0; break;
                                case 1: result =1; break;
                                default:
                                    break;
                            }
                        }
                        break;
                    default:
                        Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeInvalidDataConversion, new object[] { null });
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the data buffer pointer itself, not a copy of the bytes; IntPtr.Zero signals
        /// null.
        /// </summary>
        internal IntPtr GetIntPtr()
        {
            if (!IsNull)
                return Data.SqlData;
            else
                return IntPtr.Zero;
        }

        /// <summary>
        /// Blob, array and quad columns store an identifier rather than the content, and
        /// PtrToStructure copies it out of the buffer. Null yields zero in both parts, and any
        /// other column type reports ibxeInvalidDataConversion.
        /// </summary>
        internal TGDS_QUAD GetQuad()
        {
            TGDS_QUAD result;
            result.gds_quad_high = 0;
            result.gds_quad_low = (uint)0;
            if (!IsNull)
            {
                switch (Data.SqlDef)
                {
                    case SQL_BLOB:
                    case SQL_ARRAY:
                    case SQL_QUAD:
                        {
                            result = (TGDS_QUAD)Marshal.PtrToStructure(Data.SqlData, typeof(TGDS_QUAD));
                        }
                        break;
                    default:
                        Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeInvalidDataConversion, new object[] { null });
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Reads through AsLong, which is GetInteger, and narrows to short. Any exception raised on
        /// the way is reported as ibxeInvalidDataConversion.
        /// </summary>
        internal short GetShort()
        {
            short result;
            result = 0;
            try
            {
                result = (short)AsLong;
            }
            catch (Exception)
            {
                Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeInvalidDataConversion, new object[] { null });
            }
            return result;
        }

        /// <summary>
        /// Null yields an empty string. Each column type has its own text form, and blobs are read
        /// in full.
        /// </summary>
        internal string GetString()
        {
            string result = "";
            if (!IsNull)
            {

                switch (Data.SqlDef)
                {
                    case SQL_BOOLEAN:
                        {
                            // The texts for true and false come from DBConsts rather than being
                            // fixed here.
                            if (AsBoolean)
                                result = DBConsts.Unit.STextTrue;
                            else
                                result = DBConsts.Unit.STextFalse;
                        }
                        break;
                    case SQL_ARRAY:
                        {
                            // Array contents are not read; only placeholder text is returned.
                            result = "(Array)";
                        }
                        break;
                    case SQL_BLOB:
                        {
                            // The blob's contents are streamed through SaveToStream into a string
                            // stream. Free runs in finally, so the stream is released even when
                            // reading fails.
                            TStringStream Result = new TStringStream("");
                            try
                            {
                                SaveToStream(Result);
                                result = Result.DataString;
                            }
                            finally
                            {
                                Result.Free();
                            }
                        }
                        break;
                    case SQL_TEXT:
                    case SQL_VARYING:
                        {
                            int len;
                            // TEXT is fixed-length, so all SqlLen bytes are read, padding
                            // included. VARYING starts with a 16-bit length, so the pointer moves
                            // past it. Example: a VARYING value "abc" has prefix 3, and its text
                            // is read from offset 2.
                            IntPtr p = Data.SqlData;
                            if (Data.SqlDef == SQL_TEXT)
                                len = Data.SqlLen;
                            else
                            {
                                len = Marshal.ReadInt16(Data.SqlData);
                                p = p + sizeof(short);
                            }
                            // The bytes are decoded with the ANSI code page.
                            result = Marshal.PtrToStringAnsi(p, len);
                        }
                        break;
                    case SQL_TIMESTAMP:
                        {
                            result = Elrevia.Vcl.SysUtils.Unit.DateTimeToStr(AsDateTime);
                        }
                        break;

                    case SQL_SHORT:
                    case SQL_LONG:
                        {
                            // Scale 0 prints the integer. Scales down to -4 print through
                            // Currency's exact decimal form, and finer scales fall back to the
                            // double's text.
                            if (Data.SqlScale == 0)
                                result = Elrevia.Vcl.SysUtils.Unit.IntToStr(AsLong);
                            else
                                if (Data.SqlScale >= -4) // Most common scale, much faster, we'll special case it
                                result = Elrevia.Vcl.SysUtils.Unit.CurrToStr(AsCurrency);
                            else
                                result = Elrevia.Vcl.SysUtils.Unit.FloatToStr(AsDouble);
                        }
                        break;
                    case SQL_INT64:
                        {
                            if (Data.SqlScale == 0)
                                result = Elrevia.Vcl.SysUtils.Unit.IntToStr(AsInt64);
                            else
                                if (Data.SqlScale >= -4) // Most common scale, much faster, we'll special case it
                                result = Elrevia.Vcl.SysUtils.Unit.CurrToStr(AsCurrency);
                            else
                                result = Elrevia.Vcl.SysUtils.Unit.FloatToStr(AsDouble);
                        }
                        break;
                    case SQL_FLOAT:
                    case SQL_DOUBLE:
                    case SQL_D_FLOAT:
                        {
                            result = Elrevia.Vcl.SysUtils.Unit.FloatToStr(AsDouble);
                        }
                        break;
                    case SQL_TYPE_DATE:
                        {
                            // A DATE column prints with DateTimeToStr in dialect 1 and with the
                            // date alone in dialect 3.
                            switch (SqlQuery.Database.SQLDialect)
                            {
                                case 1:
                                    {
                                        result = Elrevia.Vcl.SysUtils.Unit.DateTimeToStr(AsDateTime);
                                    }
                                    break;
                                case 3:
                                    {
                                        result = Elrevia.Vcl.SysUtils.Unit.DateToStr(AsDateTime);
                                    }
                                    break;
                            }
                        }
                        break;
                    case SQL_TYPE_TIME:
                        {
                            result = Elrevia.Vcl.SysUtils.Unit.TimeToStr(AsDateTime);
                        }
                        break;
                    default:
                        {
                            Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeInvalidDataConversion, new object[] { null });
                        }
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Null yields a Variant Null. Otherwise the column type picks the boxed type: int for
        /// unscaled SHORT and LONG, long for unscaled INT64, Currency for scales down to -4, double
        /// for finer scales and floating types, TDateTime, or bool. Blobs and arrays yield
        /// placeholder text without being read, unlike GetString, which reads blobs.
        /// </summary>
        [return: Elrevia.Vcl.Variants.Variant]
        internal object GetVariant()
        {
            object result;
            if (IsNull)
                result = Elrevia.Vcl.Variants.Unit.Null();
            else
            {
                switch (Data.SqlDef)
                {
                    case SQL_TEXT:
                    case SQL_VARYING:
                        result = AsString;
                        break;
                    case SQL_SHORT:
                    case SQL_LONG:
                        if (Data.SqlScale == 0)
                            result = AsLong;
                        else
                                if (Data.SqlScale >= -4) // Most common scale, more optimal
                            result = AsCurrency;
                        else
                            result = AsDouble;
                        break;
                    case SQL_INT64:
                        if (Data.SqlScale == 0)
                            result = AsInt64;
                        else
                                if (Data.SqlScale >= -4) // Most common scale, more optimal
                            result = AsCurrency;
                        else
                            result = AsDouble;
                        break;
                    case SQL_FLOAT:
                    case SQL_DOUBLE:
                    case SQL_D_FLOAT:
                        result = AsDouble;
                        break;
                    case SQL_TIMESTAMP:
                    case SQL_TYPE_DATE:
                    case SQL_TYPE_TIME:
                        result = AsDateTime;
                        break;
                    case SQL_BLOB:
                        result = "(Blob)";
                        break;
                    case SQL_ARRAY:
                        result = "(Array)";
                        break;
                    case SQL_BOOLEAN:
                        result = AsBoolean;
                        break;
                    default:
                        // For an unsupported type, result is set to Null before the conversion
                        // error is reported.
                        result = Elrevia.Vcl.Variants.Unit.Null();
                        Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeInvalidDataConversion, new object[] { null });
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// True only when the nullable bit is set and the indicator holds -1. The &amp;&amp; stops
        /// first for non-nullable entries, so SqlInd is never read when they may have no indicator.
        /// </summary>
        internal bool GetIsNull()
        {
            bool result;
            if (!(IsNullable && Marshal.ReadInt16(Data.SqlInd) == -1))
                result = false;
            else
                result = true;
            return result;
        }

        /// <summary>
        /// The low bit of SqlType marks a nullable column. Example: 497, which is SQL_LONG | 1, is
        /// nullable, while 496 is not.
        /// </summary>
        internal bool HasNullFlag()
        {
            return (Data.SqlType & 1) == 1;
        }

        internal int GetSize()
        {
            return Data.SqlLen;
        }

        internal int GetSqlType()
        {
            return Data.SqlDef;
        }

        /// <summary>
        /// Dialects below 3 store the value as a double. In dialect 3, each matching entry becomes
        /// an 8-byte INT64 with scale -4, so ScaleToCurrency and ScaleToDouble read the stored
        /// integer back divided by 10^4.
        /// </summary>
        internal void SetCurrency(Currency Value)
        {
            if (SqlQuery.Database.SQLDialect < 3)
                AsDouble = (double)Value;
            else
            {
                // Null is cleared first, so the indicator reads 0 once the value is in place.
                if (IsNullable)
                    IsNull = false;

                for (int RCmp = 0; RCmp < Sqlda.FCount; RCmp++)
                {
                    if (Elrevia.Vcl.SysUtils.Unit.CompareStr(Sqlda.FNames.get_Strings(RCmp), ColumnName) == 0)
                    {
                        TIBXSQLVAR TempVar = Sqlda[RCmp];
                        // & binds tighter than |, so this is SQL_INT64 | (SqlType & 1): the type
                        // is replaced and the nullable bit kept. Example: a nullable 497 becomes
                        // 581.
                        TempVar.Data.SqlType = (short)(SQL_INT64 | TempVar.Data.SqlType & 1);
                        TempVar.Data.SqlScale = -4;
                        TempVar.Data.SqlLen = sizeof(long);
                        // The buffer is resized to the new length before the write, so it fits
                        // whatever width the column had before.
                        TempVar.Data.SetDataSize(0, TempVar.Data.SqlLen);
                        Marshal.StructureToPtr(Value, TempVar.Data.SqlData, false);
                        TempVar.Changed = true;
                    }
                }
            }
        }

        /// <summary>
        /// Needs no dialect check. Each matching entry becomes an unscaled 8-byte INT64, so getters
        /// read the value back unchanged.
        /// </summary>
        internal void SetInt64(long value)
        {
            if (IsNullable)
                IsNull = false;

            for (int RCmp = 0; RCmp < Sqlda.FCount; RCmp++)
            {
                if (Elrevia.Vcl.SysUtils.Unit.CompareStr(Sqlda.FNames.get_Strings(RCmp), ColumnName) == 0)
                {
                    TIBXSQLVAR TempVar = Sqlda[RCmp];
                    TempVar.Data.SqlType = (short)(SQL_INT64 | TempVar.Data.SqlType & 1);
                    TempVar.Data.SqlScale = 0;
                    TempVar.Data.SqlLen = sizeof(long);
                    TempVar.Data.SetDataSize(0, TempVar.Data.SqlLen);
                    Marshal.WriteInt64(TempVar.Data.SqlData, (long)value);
                    TempVar.Changed = true;
                }
            }
        }

        /// <summary>
        /// Dialects below 3 fall back to AsDateTime and store a timestamp. In dialect 3, each
        /// matching entry becomes a 4-byte DATE encoded by the client library.
        /// </summary>
        internal void SetDate(TDateTime value)
        {
            if (SqlQuery.Database.SQLDialect < 3)
                AsDateTime = value;
            else
            {
                if (IsNullable)
                    IsNull = false;

                for (int RCmp = 0; RCmp < Sqlda.FCount; RCmp++)
                {
                    if (Elrevia.Vcl.SysUtils.Unit.CompareStr(Sqlda.FNames.get_Strings(RCmp), ColumnName) == 0)
                    {
                        TIBXSQLVAR TempVar = Sqlda[RCmp];
                        TempVar.Data.SqlType = (short)(SQL_TYPE_DATE | TempVar.Data.SqlType & 1);
                        ushort year = 0, month = 0, day = 0;
                        Elrevia.Vcl.SysUtils.Unit.DecodeDate(value, ref year, ref month, ref day);
                        TCTimeStructure times = new TCTimeStructure();
                        times.tm_sec = 0;
                        times.tm_min = 0;
                        times.tm_hour = 0;
                        times.tm_mday = day;
                        // Reverses GetDateTime's offsets: month M is stored as M - 1 and year Y as
                        // Y - 1900, as the tm-style structure expects.
                        times.tm_mon = month - 1;
                        times.tm_year = year - 1900;
                        TempVar.Data.SqlLen = sizeof(int);
                        TempVar.Data.SetDataSize(0, TempVar.Data.SqlLen);
                        GdsLibrary.isc_encode_sql_date(ref times, TempVar.Data.SqlData);
                        TempVar.Changed = true;
                    }
                }
            }
        }

        /// <summary>
        /// Dialects below 3 store a full timestamp through AsDateTime. In dialect 3, each matching
        /// entry becomes a 4-byte TIME encoded from hours, minutes and seconds, with the date
        /// fields zeroed; the decoded milliseconds are not stored.
        /// </summary>
        internal void SetTime(TDateTime value)
        {
            if (SqlQuery.Database.SQLDialect < 3)
                AsDateTime = value;
            else
            {
                if (IsNullable)
                    IsNull = false;

                for (int RCmp = 0; RCmp < Sqlda.FCount; RCmp++)
                {
                    if (Elrevia.Vcl.SysUtils.Unit.CompareStr(Sqlda.FNames.get_Strings(RCmp), ColumnName) == 0)
                    {
                        TIBXSQLVAR TempVar = Sqlda[RCmp];
                        TempVar.Data.SqlType = (short)(SQL_TYPE_TIME | TempVar.Data.SqlType & 1);
                        ushort hour = 0, minute = 0, second = 0, MilliSeconds = 0;
                        Elrevia.Vcl.SysUtils.Unit.DecodeTime(value, ref hour, ref minute, ref second, ref MilliSeconds);
                        TCTimeStructure times = new TCTimeStructure();
                        times.tm_sec = second;
                        times.tm_min = minute;
                        times.tm_hour = hour;
                        times.tm_mday = 0;
                        times.tm_mon = 0;
                        times.tm_year = 0;
                        TempVar.Data.SqlLen = sizeof(int);
                        TempVar.Data.SetDataSize(0, TempVar.Data.SqlLen);
                        GdsLibrary.isc_encode_sql_time(ref times, TempVar.Data.SqlData);
                        TempVar.Changed = true;
                    }
                }
            }
        }

        /// <summary>
        /// Each matching entry becomes a TIMESTAMP. The date and time fields are decoded from
        /// value, converted to the tm-style offsets, and encoded by the client library into a
        /// buffer the size of a TGDS_QUAD.
        /// </summary>
        internal unsafe void SetDateTime(TDateTime value)
        {
            if (IsNullable)
                IsNull = false;
            for (int RCmp = 0; RCmp < Sqlda.FCount; RCmp++)
            {
                if (Elrevia.Vcl.SysUtils.Unit.CompareStr(Sqlda.FNames.get_Strings(RCmp), ColumnName) == 0)
                {
                    TIBXSQLVAR TempVar = Sqlda[RCmp];
                    TempVar.Data.SqlType = (short)(SQL_TIMESTAMP | TempVar.Data.SqlType & 1);
                    TCTimeStructure times = new TCTimeStructure();
                    ushort year = 0, month = 0, day = 0;
                    Elrevia.Vcl.SysUtils.Unit.DecodeDate(value, ref year, ref month, ref day);
                    ushort hour = 0, minute = 0, second = 0, MilliSeconds = 0;
                    Elrevia.Vcl.SysUtils.Unit.DecodeTime(value, ref hour, ref minute, ref second, ref MilliSeconds);
                    times.tm_sec = second;
                    times.tm_min = minute;
                    times.tm_hour = hour;
                    times.tm_mday = day;
                    times.tm_mon = month - 1;
                    times.tm_year = year - 1900;
                    // sizeof on a struct type needs an unsafe context, which is why the method is
                    // marked unsafe.
                    TempVar.Data.SqlLen = (short)sizeof(TGDS_QUAD);
                    TempVar.Data.SetDataSize(0, TempVar.Data.SqlLen);
                    GdsLibrary.isc_encode_date(ref times, TempVar.Data.SqlData);
                    TempVar.Changed = true;
                }
            }
        }

        /// <summary>
        /// Stores the double's 64-bit pattern in an 8-byte DOUBLE buffer. Scale is reset to 0 so
        /// that GetDouble neither rescales nor rounds the value.
        /// </summary>
        internal void SetDouble(double Value)
        {
            if (IsNullable)
                IsNull = false;
            for (int RCmp = 0; RCmp < Sqlda.FCount; RCmp++)
            {
                if (Elrevia.Vcl.SysUtils.Unit.CompareStr(Sqlda.FNames.get_Strings(RCmp), ColumnName) == 0)
                {
                    TIBXSQLVAR TempVar = Sqlda[RCmp];
                    TempVar.Data.SqlType = (short)(SQL_DOUBLE | TempVar.Data.SqlType & 1);
                    TempVar.Data.SqlLen = sizeof(double);
                    TempVar.Data.SqlScale = 0;
                    TempVar.Data.SetDataSize(0, TempVar.Data.SqlLen);
                    Marshal.WriteInt64(TempVar.Data.SqlData, BitConverter.DoubleToInt64Bits(Value));
                    TempVar.Changed = true;
                }
            }
        }

        /// <summary>
        /// BitConverter yields the float's 4 bytes in machine order, and they are copied raw into a
        /// 4-byte FLOAT buffer with scale 0.
        /// </summary>
        internal void SetFloat(float Value)
        {
            if (IsNullable)
                IsNull = false;
            for (int RCmp = 0; RCmp < Sqlda.FCount; RCmp++)
            {
                if (Elrevia.Vcl.SysUtils.Unit.CompareStr(Sqlda.FNames.get_Strings(RCmp), ColumnName) == 0)
                {
                    TIBXSQLVAR TempVar = Sqlda[RCmp];
                    TempVar.Data.SqlType = (short)(SQL_FLOAT | TempVar.Data.SqlType & 1);
                    TempVar.Data.SqlLen = sizeof(float);
                    TempVar.Data.SqlScale = 0;
                    TempVar.Data.SetDataSize(0, TempVar.Data.SqlLen);
                    Marshal.Copy(BitConverter.GetBytes(Value), 0, TempVar.Data.SqlData, sizeof(float));
                    TempVar.Changed = true;
                }
            }
        }

        /// <summary>
        /// Each matching entry becomes an unscaled 4-byte LONG.
        /// </summary>
        internal void SetInteger(int Value)
        {
            if (IsNullable)
                IsNull = false;
            for (int RCmp = 0; RCmp < Sqlda.FCount; RCmp++)
            {
                if (Elrevia.Vcl.SysUtils.Unit.CompareStr(Sqlda.FNames.get_Strings(RCmp), ColumnName) == 0)
                {
                    TIBXSQLVAR TempVar = Sqlda[RCmp];
                    TempVar.Data.SqlType = (short)(SQL_LONG | TempVar.Data.SqlType & 1);
                    TempVar.Data.SqlLen = sizeof(int);
                    TempVar.Data.SqlScale = 0;
                    TempVar.Data.SetDataSize(0, TempVar.Data.SqlLen);
                    Marshal.WriteInt32(TempVar.Data.SqlData, (int)Value);
                    TempVar.Changed = true;
                }
            }
        }

        /// <summary>
        /// IntPtr.Zero on a nullable entry means null. Otherwise each matching entry is retyped to
        /// TEXT and receives exactly its current SqlLen bytes from Value, without a resize, so
        /// Value must point to at least that many readable bytes.
        /// </summary>
        internal void SetIntPtr(IntPtr Value)
        {
            if (IsNullable && Value == IntPtr.Zero)
                IsNull = true;
            else
            {
                IsNull = false;
                for (int RCmp = 0; RCmp < Sqlda.FCount; RCmp++)
                {
                    if (Elrevia.Vcl.SysUtils.Unit.CompareStr(Sqlda.FNames.get_Strings(RCmp), ColumnName) == 0)
                    {
                        TIBXSQLVAR TempVar = Sqlda[RCmp];
                        TempVar.Data.SqlType = (short)(SQL_TEXT | Data.SqlType & 1);
                        // Copy Data
                        int OldSize = TempVar.Data.SqlLen;
                        // Marshal.Copy has no pointer-to-pointer overload, so the bytes pass
                        // through a managed array.
                        byte[] DataVar = new byte[(OldSize < 0) ? 0 : OldSize];

                        Marshal.Copy(Value, DataVar, 0, (int)TempVar.Data.SqlLen);
                        Marshal.Copy(DataVar, 0, TempVar.Data.SqlData, (int)TempVar.Data.SqlLen);
                        TempVar.Changed = true;
                    }
                }
            }
        }



        /// <summary>
        /// Only BLOB and ARRAY targets accept an identifier; any other type reports
        /// ibxeInvalidDataConversion before the write.
        /// </summary>
        internal unsafe void SetQuad(TGDS_QUAD Value)
        {
            if (IsNullable)
                IsNull = false;
            for (int RCmp = 0; RCmp < Sqlda.FCount; RCmp++)
            {
                if (Elrevia.Vcl.SysUtils.Unit.CompareStr(Sqlda.FNames.get_Strings(RCmp), ColumnName) == 0)
                {
                    TIBXSQLVAR TempVar = Sqlda[RCmp];
                    if (TempVar.Data.SqlDef != SQL_BLOB && TempVar.Data.SqlDef != SQL_ARRAY)
                        Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeInvalidDataConversion, new object[] { null });
                    TempVar.Data.SqlLen = (short)sizeof(TGDS_QUAD);
                    TempVar.Data.SetDataSize(0, TempVar.Data.SqlLen);
                    Marshal.StructureToPtr(Value, TempVar.Data.SqlData, false);
                    TempVar.Changed = true;
                }
            }
        }

        /// <summary>
        /// Each matching entry becomes an unscaled 2-byte SHORT.
        /// </summary>
        internal void SetShort(short Value)
        {
            if (IsNullable)
                IsNull = false;

            for (int RCmp = 0; RCmp < Sqlda.FCount; RCmp++)
            {
                if (Elrevia.Vcl.SysUtils.Unit.CompareStr(Sqlda.FNames.get_Strings(RCmp), ColumnName) == 0)
                {
                    TIBXSQLVAR TempVar = Sqlda[RCmp];
                    TempVar.Data.SqlType = (short)(SQL_SHORT | TempVar.Data.SqlType & 1);
                    TempVar.Data.SqlLen = sizeof(short);
                    TempVar.Data.SqlScale = 0;
                    TempVar.Data.SetDataSize(0, TempVar.Data.SqlLen);
                    Marshal.WriteInt16(TempVar.Data.SqlData, (short)Value);
                    TempVar.Changed = true;
                }
            }
        }

        /// <summary>
        /// Routes by the current column type. Text columns take the bytes through WriteText. Blob
        /// columns get a new blob built from the string's bytes, whose identifier LoadFromStream
        /// stores. Date and time columns parse the text with StrToDateTime. Any other type is
        /// rewritten as TEXT.
        /// </summary>
        internal void SetString(string Value)
        {
            ValueHolder TempVar;
            TempVar.Value = Value;
            if (IsNullable)
                IsNull = false;
            switch (Data.SqlDef)
            {
                case SQL_TEXT:
                case SQL_VARYING:
                    WriteText(this, ref TempVar);
                    break;
                case SQL_BLOB:
                    {
                        TMemoryStream Source = new TMemoryStream();
                        byte[] bytes = Elrevia.Delphi.System.Unit.BytesOf(TempVar.Value);
                        // A null byte array from BytesOf is written as zero bytes.
                        Source.Write(bytes, bytes != null ? bytes.Length : 0);
                        try
                        {
                            LoadFromStream(Source);
                        }
                        finally
                        {
                            Source.Free();
                        }
                    }
                    break;
                default:
                    // An empty string means null only for these non-text, non-blob types; text
                    // columns store it as zero-length text.
                    if (Elrevia.Vcl.SysUtils.Unit.CompareStr(TempVar.Value, "") == 0)
                        IsNull = true;
                    else
                    {
                        switch (Data.SqlDef)
                        {
                            case SQL_TIMESTAMP:
                            case SQL_TYPE_DATE:
                            case SQL_TYPE_TIME:
                                {
                                    // Going through AsDateTime stores a TIMESTAMP even when the
                                    // column was a DATE or TIME.
                                    AsDateTime = Elrevia.Vcl.SysUtils.Unit.StrToDateTime(TempVar.Value);
                                }
                                break;
                            default:
                                WriteText(this, ref TempVar);
                                break;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// For each matching entry, a DB_KEY column receives the raw bytes in its existing buffer,
        /// with type and length unchanged. Any other column becomes TEXT whose SqlLen equals the
        /// byte count, in a buffer one byte longer. Example: "abc" gives SqlLen 3 and a 4-byte
        /// buffer.
        /// </summary>
        private static void WriteText(TIBXSQLVAR Owner, ref ValueHolder TempVar)
        {
            // Copy Data
            byte[] DataVar = Elrevia.Delphi.System.Unit.BytesOf(TempVar.Value);
            int DataLen = DataVar != null ? DataVar.Length : 0;
            for (int RefCmp = 0; RefCmp < Owner.Sqlda.FCount; RefCmp++)
            {
                if (Elrevia.Vcl.SysUtils.Unit.CompareStr(Owner.Sqlda.FNames.get_Strings(RefCmp), Owner.ColumnName) == 0)
                {
                    TIBXSQLVAR TempVar2 = Owner.Sqlda[RefCmp];
                    if ((Elrevia.Vcl.SysUtils.Unit.CompareStr(TempVar2.Data.SqlName, "DB_KEY") ==
                         0) ||
                        (Elrevia.Vcl.SysUtils.Unit.CompareStr(TempVar2.Data.SqlName, "RDB$DB_KEY") == 0))
                        Marshal.Copy(DataVar, 0, TempVar2.Data.SqlData, DataLen);
                    else
                    {
                        TempVar2.Data.SqlType = (short)(SQL_TEXT | Owner.Data.SqlType & 1);
                        /* if the SQLDA is preallocted, we need check here to ensure
                           that the string fits */
                        if ((Owner.DbKeyMaxLength > 0) && (DataLen > Owner.DbKeyMaxLength))
                        {
                            // Example: with DbKeyMaxLength 8, a 10-byte string reports
                            // ibxeStringTooLarge with the arguments 10 and 8.
                            Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeStringTooLarge,
                                new object[]{
                           DataLen,
                           Owner.DbKeyMaxLength});
                        }
                        TempVar2.Data.SqlLen = (short)(DataLen);
                        // Even zero-length text gets a one-byte buffer; the copy below is skipped
                        // when there are no bytes.
                        TempVar2.Data.SetDataSize(0, TempVar2.Data.SqlLen + 1);
                        if (DataLen > 0)
                            Marshal.Copy(
                                DataVar, 0, TempVar2.Data.SqlData, DataLen);
                    }
                    // Changed is set for DB_KEY entries as well as retyped ones.
                    TempVar2.Changed = true;
                }
            }
        }

        /// <summary>
        /// Setting true first makes the entry nullable when needed, so an indicator exists, then
        /// writes -1 to each matching indicator. Setting false writes 0 only when the entry is
        /// nullable, since a non-nullable entry is never null. Each write checks the indicator
        /// pointer first.
        /// </summary>
        internal void SetIsNull(bool value)
        {
            if (value == true)
            {
                if (!(IsNullable == true))
                    IsNullable = true;
                for (int ref2 = 0; ref2 < Sqlda.FCount; ref2++)
                {
                    if (Elrevia.Vcl.SysUtils.Unit.CompareStr(Sqlda.FNames.get_Strings(ref2), ColumnName) == 0)
                    {
                        TIBXSQLVAR var2 = Sqlda[ref2];
                        if (var2.Data.SqlInd != IntPtr.Zero)
                            Marshal.WriteInt16(var2.Data.SqlInd, -1);
                        var2.Changed = true;
                    }
                }
            }
            else if ((value == false) && (IsNullable == true))
            {
                for (int ref1 = 0; ref1 < Sqlda.FCount; ref1++)
                {
                    if (Elrevia.Vcl.SysUtils.Unit.CompareStr(Sqlda.FNames.get_Strings(ref1), ColumnName) == 0)
                    {
                        TIBXSQLVAR var1 = Sqlda[ref1];
                        if (var1.Data.SqlInd != IntPtr.Zero)
                            Marshal.WriteInt16(var1.Data.SqlInd, 0);
                        var1.Changed = true;
                    }
                }
            }
        }

        /// <summary>
        /// Acts only when the requested state differs. Turning it on sets the low type bit and
        /// allocates a 2-byte indicator; turning it off sets SqlType back to SqlDef and sizes the
        /// indicator to 0.
        /// </summary>
        internal void SetIsNullable(bool Index)
        {
            for (int RCmp = 0; RCmp < Sqlda.FCount; RCmp++)
            {
                if (Elrevia.Vcl.SysUtils.Unit.CompareStr(Sqlda.FNames.get_Strings(RCmp), ColumnName) == 0)
                {
                    TIBXSQLVAR TempVar = Sqlda[RCmp];
                    if (Index != IsNullable )
                    {
                        if (Index)
                        {
                            TempVar.Data.SqlType =
                                (short)(TempVar.Data.SqlType | 1);
                            TempVar.Data.SetIndSize(0, sizeof(short));
                        }
                        else
                        {
                            TempVar.Data.SqlType = TempVar.Data.SqlDef;
                            TempVar.Data.SetIndSize(0, 0);
                        }
                    }
                }
            }
        }

        internal void SetTrimString([In] string value)
        {
            // Trailing whitespace is removed before the value goes through SetString.
            SetString(Elrevia.Vcl.SysUtils.Unit.TrimRight(value));
        }

        internal string GetTrimString()
        {
            // Fixed-length TEXT comes back padded to SqlLen, and TrimRight strips that padding.
            return Elrevia.Vcl.SysUtils.Unit.TrimRight(GetString());
        }

        /// <summary>
        /// Only BOOLEAN columns convert. The value is true exactly when the stored 16-bit value
        /// equals 1, and null yields false.
        /// </summary>
        internal bool GetBoolean()
        {
            bool result = false;
            if (!IsNull)
            {
                switch (Data.SqlDef)
                {
                    case SQL_BOOLEAN:
                        result = Marshal.ReadInt16(Data.SqlData) == 1;
                        break;
                    default:
                        Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeInvalidDataConversion, new object[] { null });
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Writes a 16-bit 1 or 0 straight into the existing data buffer, so that buffer must
        /// already hold at least two bytes. Type, length and indicator are left as they are.
        /// </summary>
        internal void SetBoolean([In] bool value)
        {
            if (value)
                Marshal.WriteInt16(Data.SqlData, 1);
            else
                Marshal.WriteInt16(Data.SqlData, 0);
        }

        /// <summary>
        /// Copies the whole native descriptor of value into each matching entry, using the struct
        /// size of the V1 or V2 layout. The entry's own SqlInd and SqlData pointers are then
        /// restored, so it keeps its own buffers, and the indicator and data bytes are copied into
        /// those buffers.
        /// </summary>
        internal void SetSqlVar([In] TSQLVAR value)
        {
            for (int RCmp = 0; RCmp < Sqlda.FCount; RCmp++)
            {
                if (Elrevia.Vcl.SysUtils.Unit.CompareStr(Sqlda.FNames.get_Strings(RCmp), ColumnName) == 0)
                {
                    TIBXSQLVAR TempVar = Sqlda[RCmp];
                    // The pointers are saved before the struct copy overwrites them with the
                    // source's pointers.
                    IntPtr OldInd = TempVar.Data.SqlInd;
                    IntPtr OldData = TempVar.Data.SqlData;
                    byte[] dataBuffer;
                    if (TempVar.Data is TSQLVAR_V1)
                    {
                        // Copy Data
                        dataBuffer = new byte[Marshal.SizeOf(typeof(Elrevia.Vcl.IBHeader.TXSQLVAR_V1))];
                        Marshal.Copy(value.XSqlVar, dataBuffer, 0, Marshal.SizeOf(typeof(Elrevia.Vcl.IBHeader.TXSQLVAR_V1)));
                        Marshal.Copy(dataBuffer, 0, TempVar.Data.XSqlVar, Marshal.SizeOf(typeof(Elrevia.Vcl.IBHeader.TXSQLVAR_V1)));
                    }
                    else
                    {
                        // Copy Data
                        dataBuffer = new byte[Marshal.SizeOf(typeof(Elrevia.Vcl.IBHeader.TXSQLVAR))];
                        Marshal.Copy(value.XSqlVar, dataBuffer, 0, Marshal.SizeOf(typeof(Elrevia.Vcl.IBHeader.TXSQLVAR)));
                        Marshal.Copy(dataBuffer, 0, TempVar.Data.XSqlVar, Marshal.SizeOf(typeof(Elrevia.Vcl.IBHeader.TXSQLVAR)));
                    }
                    TempVar.Data.SqlInd = OldInd;
                    TempVar.Data.SqlData = OldData;
                    // A nullable source gets an indicator allocated if the entry has none, and its
                    // indicator value is copied. A non-nullable source causes any existing
                    // indicator to be dropped.
                    if ((value.SqlType & 1) == 1)
                    {
                        if (TempVar.Data.SqlInd == IntPtr.Zero)
                            TempVar.Data.SetIndSize(0, sizeof(short));
                        Marshal.WriteInt16(TempVar.Data.SqlInd, Marshal.ReadInt16(value.SqlInd));
                    }
                    else if (TempVar.Data.SqlInd != IntPtr.Zero)
                        TempVar.Data.SetIndSize(0, 0);
                    int TempLen;
                    // A VARYING buffer also holds the 2-byte length prefix. Example: SqlLen 10
                    // gives 12 bytes to allocate and copy.
                    if (TempVar.Data.SqlDef == SQL_VARYING)
                        TempLen = TempVar.Data.SqlLen + 2;
                    else
                        TempLen = TempVar.Data.SqlLen;
                    Data.SqlScale = value.SqlScale;
                    TempVar.Data.SetDataSize(0, TempLen);
                    dataBuffer = new byte[(TempLen < 0) ? 0 : TempLen];
                    // When the source has no data pointer, the buffer is resized but nothing is
                    // copied into it.
                    if (TempLen > 0 && value.SqlData != IntPtr.Zero)
                    {
                        Marshal.Copy(value.SqlData, dataBuffer, 0, TempLen);
                        Marshal.Copy(dataBuffer, 0, TempVar.Data.SqlData, TempLen);
                    }
                    TempVar.Changed = true;
                }
            }
        }

        /// <summary>
        /// Starts from a zero TBcd. Dialects below 3 convert through GetDouble. In dialect 3,
        /// integer columns are scaled exactly by ScaleToBcd, text is parsed with TBcd.Parse, and
        /// floating types go through GetDouble. Any other type reports ibxeInvalidDataConversion,
        /// and null leaves zero.
        /// </summary>
        internal TBcd GetBcd()
        {
            TBcd result = (TBcd)(ushort)0;
            result.Normalize();
            if (SqlQuery.Database.SQLDialect < 3)
            {
                result = (TBcd)(GetDouble());
                result.Normalize();
            }
            else
            {
                if (!IsNull)
                {
                    switch (Data.SqlDef)
                    {
                        case SQL_TEXT:
                        case SQL_VARYING:
                            {
                                try
                                {
                                    result = TBcd.Parse(AsString);
                                    result.Normalize();
                                }
                                catch (Exception)
                                {
                                    Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeInvalidDataConversion, new object[] { null });
                                }
                            }
                            break;
                        case SQL_SHORT:
                            {
                                result = ScaleToBcd((long)Marshal.ReadInt16(Data.SqlData),
                                  Data.SqlScale);
                                result.Normalize();
                            };
                            break;
                        case SQL_LONG:
                            {
                                result = ScaleToBcd((long)Marshal.ReadInt32(Data.SqlData),
                                   Data.SqlScale);
                                result.Normalize();
                            };
                            break;
                        case SQL_INT64:
                            {
                                result = ScaleToBcd(
                                   Marshal.ReadInt64(Data.SqlData), Data.SqlScale);
                                result.Normalize();
                            };
                            break;
                        case SQL_FLOAT:
                        case SQL_DOUBLE:
                        case SQL_D_FLOAT:
                            {
                                result = (TBcd)(GetDouble());
                                result.Normalize();
                            }
                            break;

                        default:
                            Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeInvalidDataConversion, new object[] { null });
                            break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Dialects below 3 store the value as a double. In dialect 3, each matching entry becomes
        /// an INT64 whose SqlScale is minus value.Scale(), holding value times 10^Scale(). Example:
        /// if Scale() reports 3 for 12.345, SqlScale becomes -3 and 12345 is stored.
        /// </summary>
        internal void SetBcd([In] TBcd value)
        {
            if (SqlQuery.Database.SQLDialect < 3)
                AsDouble = (double)value;
            else
            {
                if (IsNullable)
                    IsNull = false;

                for (int RCmp = 0; RCmp < Sqlda.FCount; RCmp++)
                {
                    if (Elrevia.Vcl.SysUtils.Unit.CompareStr(Sqlda.FNames.get_Strings(RCmp), ColumnName) == 0)
                    {
                        TIBXSQLVAR TempVar = Sqlda[RCmp];
                        TempVar.Data.SqlType = (short)(SQL_INT64 | TempVar.Data.SqlType & 1);
                        TempVar.Data.SqlScale = (short)(-1 * value.Scale());
                        TempVar.Data.SqlLen = sizeof(long);
                        TempVar.Data.SetDataSize(0, TempVar.Data.SqlLen);
                        Marshal.WriteInt64(TempVar.Data.SqlData, BcdToScaledInt64(value, (int)(value.Scale())));
                        TempVar.Changed = true;
                    }
                }
            }
        }

        /// <summary>
        /// Multiplies by 10^scale for a positive scale and divides by 10^-scale for a negative one,
        /// normalizing after each step. The result is then turned into a long by parsing its text
        /// with StrToInt64.
        /// </summary>
        private static long BcdToScaledInt64(TBcd value, int scale)
        {
            value.Normalize();
            long curScaler = 1;
            if (scale > 0)
            {
                for (int i = 1; i <= scale; i++)
                    curScaler *= 10;
                value = (TBcd)curScaler * value;
                value.Normalize();
            }
            else if (scale < 0)
            {
                for (int i = -1; i >= scale; i--)
                    curScaler *= 10;
                value = value / (double)curScaler;
                value.Normalize();
            }
            return Elrevia.Vcl.SysUtils.Unit.StrToInt64(value.ToString());
        }

        /// <summary>
        /// A client library of version 7 or later gets the V2 descriptor layout, and an older one
        /// gets V1. SetSqlVar chooses its copy size from this same choice.
        /// </summary>
        public TIBXSQLVAR(TIBXSQLDA Parent, TIBSQL Query)
        {
            Sqlda = Parent;
            SqlQuery = Query;
            GdsLibrary = Elrevia.Vcl.IBIntf.Unit.GetGDSLibrary();
            if (GdsLibrary.GetIBClientVersion() >= (Currency)7)
                SqlVarData = new TSQLVAR_V2();
            else
                SqlVarData = new TSQLVAR_V1();
        }

        /// <summary>
        /// The Disposed flag makes repeated calls harmless. FreeAndNil takes a ref object, and a
        /// ref argument must match the parameter type exactly, so the field goes through an object
        /// local and is cast back.
        /// </summary>
        public virtual void Dispose()
        {
            if (!Disposed)
            {
                object sqlVar = SqlVarData;
                Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref sqlVar);
                SqlVarData = sqlVar as TSQLVAR;
                GdsLibrary = null;
                Disposed = true;
            }
        }

        /// <summary>
        /// Copies Source into this entry. A null source makes the target null, and arrays are
        /// skipped. When neither side is a blob, the whole descriptor is copied through SqlVar.
        /// When the target is a blob, a new blob is written from either the source blob's content
        /// or the source's raw bytes. When only the source is a blob, its content becomes TEXT in
        /// the target.
        /// </summary>
        public void Assign(TIBXSQLVAR Source)
        {
            bool readBlob = true;
            bool writeBlob = true;
            byte[] buffer = null;
            IntPtr blobData = IntPtr.Zero;
            // The open and create calls write the blob handles they return into these cells,
            // which start at zero as the calls require.
            IntPtr sourceBlob = Marshal.AllocHGlobal(IntPtr.Size);
            IntPtr targetBlob = Marshal.AllocHGlobal(IntPtr.Size);
            int numSegments = 0, maxSegmentSize = 0, totalSize = 0;
            short blobType = 0;
            try
            {
                Marshal.WriteIntPtr(sourceBlob, IntPtr.Zero);
                Marshal.WriteIntPtr(targetBlob, IntPtr.Zero);
                if (Source.IsNull)
                {
                    IsNull = true;
                    return;
                }
                // An array on either side leaves the target unchanged.
                if (Data.SqlDef == SQL_ARRAY || Source.Data.SqlDef == SQL_ARRAY)
                    return;
                if (Data.SqlDef != SQL_BLOB && Source.Data.SqlDef != SQL_BLOB)
                {
                    SqlVar = Source.SqlVar;
                    return;
                }
                if (Source.Data.SqlDef != SQL_BLOB)
                {
                    // A varying text source holds its length in its first two bytes and its text
                    // after them; any other source is copied whole.
                    int sourceLen = (Source.Data.SqlDef == SQL_VARYING) ? Marshal.ReadInt16(Source.Data.SqlData) : Source.Data.SqlLen;
                    // Example: a VARYING source with prefix 3 gives a 3-byte buffer copied from
                    // offset 2.
                    buffer = new byte[(sourceLen < 0) ? 0 : sourceLen];
                    if (Source.Data.SqlDef == SQL_VARYING)
                        Marshal.Copy(Source.Data.SqlData + 2, buffer, 0, sourceLen);
                    else
                        Marshal.Copy(Source.Data.SqlData, buffer, 0, (int)Source.Data.SqlLen);
                    // The bytes already sit in blobData and totalSize, so there is no source blob
                    // to open or read.
                    readBlob = false;
                    totalSize = sourceLen;
                    blobData = Marshal.AllocHGlobal(totalSize);
                    Marshal.Copy(buffer, 0, blobData, totalSize);
                }
                else if (Data.SqlDef != SQL_BLOB)
                    writeBlob = false;
                if (readBlob)
                {
                    // The open call fills sourceBlob with a handle for the identifier in Source's
                    // buffer, using the source query's database and transaction. GetBlobInfo then
                    // supplies the totalSize that sizes both copies.
                    Source.SqlQuery.Call(GdsLibrary.isc_open_blob2(Elrevia.Vcl.IB.Unit.StatusVector(), Source.SqlQuery.DBHandle, Source.SqlQuery.TRHandle, sourceBlob, Source.Data.SqlData, 0, IntPtr.Zero), true);
                    try
                    {
                        Elrevia.Vcl.IBBlob.Unit.GetBlobInfo(sourceBlob, ref numSegments, ref maxSegmentSize, ref totalSize, ref blobType);
                        blobData = Marshal.AllocHGlobal(totalSize);
                        Elrevia.Vcl.IBBlob.Unit.ReadBlob(sourceBlob, blobData, totalSize);
                        buffer = new byte[(totalSize < 0) ? 0 : totalSize];
                        Marshal.Copy(blobData, buffer, 0, totalSize);
                    }
                    finally
                    {
                        // Closing in finally releases the source handle even when the read fails.
                        Source.SqlQuery.Call(GdsLibrary.isc_close_blob(Elrevia.Vcl.IB.Unit.StatusVector(), sourceBlob), true);
                    }
                }
                if (writeBlob)
                {
                    // The create call opens a new blob in the target's connection and writes its
                    // identifier into the target's data buffer.
                    SqlQuery.Call(GdsLibrary.isc_create_blob2(Elrevia.Vcl.IB.Unit.StatusVector(), SqlQuery.DBHandle, SqlQuery.TRHandle, targetBlob, Data.SqlData, 0, IntPtr.Zero), true);
                    try
                    {
                        // The target blob is written from blobData, the source's bytes.
                        Elrevia.Vcl.IBBlob.Unit.WriteBlob(targetBlob, blobData, totalSize);
                        IsNull = false;
                    }
                    finally
                    {
                        SqlQuery.Call(GdsLibrary.isc_close_blob(Elrevia.Vcl.IB.Unit.StatusVector(), targetBlob), true);
                    }
                }
                else
                {
                    // A non-blob target becomes fixed-length TEXT of exactly totalSize bytes.
                    Data.SqlType = SQL_TEXT;
                    Data.SqlLen = (short)totalSize;
                    Data.SetDataSize(totalSize, totalSize);
                    Marshal.Copy(buffer, 0, Data.SqlData, totalSize);
                }
            }
            finally
            {
                // FreeHGlobal on IntPtr.Zero does nothing, so blobData is freed on every path,
                // including the early returns.
                Marshal.FreeHGlobal(blobData);
                Marshal.FreeHGlobal(sourceBlob);
                Marshal.FreeHGlobal(targetBlob);
            }
        }

        /// <summary>
        /// Opens the file with the share-deny-write mode and loads it as a new blob through
        /// LoadFromStream. The file stream is freed in finally.
        /// </summary>
        public void LoadFromFile([In] string FileName)
        {
            TFileStream fileStream = new TFileStream(FileName, FileOpenReadShareDenyWrite);
            try
            {
                LoadFromStream(fileStream);
            }
            finally
            {
                fileStream.Free();
            }
        }

        /// <summary>
        /// Writes the stream's content into a new blob and stores that blob's identifier in this
        /// entry. The seek to the start means the whole stream is loaded whatever its current
        /// position. FinalizeBlob must run before DBBlobID is read. Setting AsQuad goes through
        /// SetQuad, which accepts only BLOB and ARRAY columns.
        /// </summary>
        public void LoadFromStream(TStream Stream)
        {
            Elrevia.Vcl.IBBlob.TIBBlobStream blobStream = new Elrevia.Vcl.IBBlob.TIBBlobStream();
            try
            {
                blobStream.Mode = TBlobStreamMode.bmWrite;
                blobStream.Database = SqlQuery.Database;
                blobStream.Transaction = SqlQuery.Transaction;
                Stream.Seek(0L, TSeekOrigin.soBeginning);
                blobStream.LoadFromStream(Stream);
                blobStream.FinalizeBlob();
                AsQuad = blobStream.DBBlobID;
            }
            finally
            {
                blobStream.Free();
            }
        }

        /// <summary>
        /// Creates the file with the FileCreate mode and writes the blob content into it; the file
        /// stream is freed in finally.
        /// </summary>
        public void SaveToFile([In] string FileName)
        {
            TFileStream fileStream = new TFileStream(FileName, FileCreate);
            try
            {
                SaveToStream(fileStream);
            }
            finally
            {
                fileStream.Free();
            }
        }

        /// <summary>
        /// The blob identifier comes from AsQuad, so a column that is not a BLOB, ARRAY or QUAD
        /// reports ibxeInvalidDataConversion before any read.
        /// </summary>
        public void SaveToStream(TStream Stream)
        {
            Elrevia.Vcl.IBBlob.TIBBlobStream blobStream = new Elrevia.Vcl.IBBlob.TIBBlobStream();
            try
            {
                blobStream.Mode = TBlobStreamMode.bmRead;
                blobStream.Database = SqlQuery.Database;
                blobStream.Transaction = SqlQuery.Transaction;
                blobStream.DBBlobID = AsQuad;
                blobStream.SaveToStream(Stream);
            }
            finally
            {
                blobStream.Free();
            }
        }

        public void Clear()
        {
            // Goes through SetIsNull, which makes the entry nullable first when it was not.
            IsNull = true;
        }

        [Browsable(false)]
        public bool AsBoolean
        {
            get { return GetBoolean(); }
            set { SetBoolean(value); }
        }

        /// <summary>
        /// AsDate, AsTime and AsDateTime share the GetDateTime getter; only their setters differ,
        /// storing DATE, TIME and TIMESTAMP respectively.
        /// </summary>
        [Browsable(false)]
        public TDateTime AsDate
        {
            get { return GetDateTime(); }
            set { SetDate(value); }
        }

        [Browsable(false)]
        public TDateTime AsTime
        {
            get { return GetDateTime(); }
            set { SetTime(value); }
        }

        [Browsable(false)]
        public TDateTime AsDateTime
        {
            get { return GetDateTime(); }
            set { SetDateTime(value); }
        }

        [Browsable(false)]
        public double AsDouble
        {
            get { return GetDouble(); }
            set { SetDouble(value); }
        }

        [Browsable(false)]
        public float AsFloat
        {
            get { return GetFloat(); }
            set { SetFloat(value); }
        }

        [Browsable(false)]
        public Currency AsCurrency
        {
            get { return GetCurrency(); }
            set { SetCurrency(value); }
        }

        [Browsable(false)]
        public long AsInt64
        {
            get { return GetInt64(); }
            set { SetInt64(value); }
        }

        [Browsable(false)]
        public int AsInteger
        {
            get { return GetInteger(); }
            set { SetInteger(value); }
        }

        /// <summary>
        /// Same accessors as AsInteger: a 32-bit value read through GetInteger and written as a
        /// LONG.
        /// </summary>
        [Browsable(false)]
        public int AsLong
        {
            get { return GetInteger(); }
            set { SetInteger(value); }
        }

        [Browsable(false)]
        public IntPtr AsIntPtr
        {
            get { return GetIntPtr(); }
            set { SetIntPtr(value); }
        }

        [Browsable(false)]
        public TGDS_QUAD AsQuad
        {
            get { return GetQuad(); }
            set { SetQuad(value); }
        }

        [Browsable(false)]
        public short AsShort
        {
            get { return GetShort(); }
            set { SetShort(value); }
        }

        [Browsable(false)]
        public string AsString
        {
            get { return GetString(); }
            set { SetString(value); }
        }

        [Browsable(false)]
        public string AsTrimString
        {
            get { return GetTrimString(); }
            set { SetTrimString(value); }
        }

        [Browsable(false)]
        public object AsVariant
        {
            [return: Elrevia.Vcl.Variants.Variant]
            get { return GetVariant(); }
            [param: Elrevia.Vcl.Variants.Variant]
            set { SetVariant(value); }
        }

        [Browsable(false)]
        public TBcd AsBcd
        {
            get { return GetBcd(); }
            set { SetBcd(value); }
        }

        /// <summary>
        /// Setting SqlVar copies a descriptor's content into every matching entry through
        /// SetSqlVar; setting Data only replaces this wrapper's reference.
        /// </summary>
        [Browsable(false)]
        public TSQLVAR SqlVar
        {
            get { return SqlVarData; }
            set { SetSqlVar(value); }
        }

        [Browsable(false)]
        public TSQLVAR Data
        {
            get { return SqlVarData; }
            set { SqlVarData = value; }
        }

        [Browsable(false)]
        public bool IsNull
        {
            get { return GetIsNull(); }
            set { SetIsNull(value); }
        }

        [Browsable(false)]
        public bool IsNullable
        {
            get { return HasNullFlag(); }
            set { SetIsNullable(value); }
        }

        [Browsable(false)]
        public int Index
        {
            get { return Position; }
        }

        [Browsable(false)]
        public bool Modified
        {
            get { return Changed; }
            set { Changed = value; }
        }

        [Browsable(false)]
        public string Name
        {
            get { return ColumnName; }
        }

        [Browsable(false)]
        public int Size
        {
            get { return GetSize(); }
        }

        [Browsable(false)]
        public int SQLType
        {
            get { return GetSqlType(); }
        }

        /// <summary>
        /// Same accessors as AsVariant.
        /// </summary>
        [Browsable(false)]
        public object Value
        {
            [return: Elrevia.Vcl.Variants.Variant]
            get { return GetVariant(); }
            [param: Elrevia.Vcl.Variants.Variant]
            set { SetVariant(value); }
        }
    }

}
