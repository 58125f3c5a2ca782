/*
 * Sets an entry's value from a variant: each .NET type picks one typed setter, null and DBNull set
 * IsNull, and a type not listed ends in a not-supported error.
 */
using System;
using Elrevia.Delphi.System;
using Elrevia.Vcl.FMTBcd;
using Elrevia.Vcl.IB;

namespace Elrevia.Vcl.IBSQL
{
    public partial class TIBXSQLVAR
    {
        /// <summary>Sets the value from a variant through the typed setter that its type calls for; null and Null clear it.</summary>
        internal void SetVariant([Elrevia.Vcl.Variants.Variant] object Value)
        {
            switch (Value)
            {
                case null:
                case DBNull _:
                    IsNull = true;
                    break;
                case string s: AsString = s; break;
                case bool b: AsBoolean = b; break;
                // A byte goes through AsShort, so 200 is stored as the short 200.
                case byte b: AsShort = b; break;
                case short sh: AsShort = sh; break;
                // int and long go to different setters: AsLong for 32-bit values, AsInt64 for
                // 64-bit ones.
                case int i: AsLong = i; break;
                case long l: AsInt64 = l; break;
                case float f: AsFloat = f; break;
                case double d: AsDouble = d; break;
                case Currency c: AsCurrency = c; break;
                // A decimal is first cast to Currency and then stored through the same setter a
                // Currency uses.
                case decimal m: AsCurrency = (Currency)m; break;
                case TDateTime t: AsDateTime = t; break;
                case TBcd bcd: AsBcd = bcd; break;
                default:
                    Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeNotSupported, null);
                    break;
            }
        }
    }
}
