/*
 * Provides free-standing functions over TSQLTimeStamp. Several overloads produce a variant-typed
 * object holding a timestamp; the others parse, format, convert to and from TDateTime, validate or
 * read the weekday, each forwarding to a TSQLTimeStamp member or a cast. The static constructor
 * fills five two-entry tables and forces the initializers of the units this code uses. It then
 * registers TSQLTimeStamp as a custom variant type and stores the returned id in VariantTypeId,
 * which VarSQLTimeStamp hands out.
 */
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using System;
using System.Runtime.CompilerServices;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Types;

namespace Elrevia.Vcl.SqlTimSt
{
    public class Unit
    {
        /// <summary>
        /// Signs holds 1 and -1, and each offsets table holds a negative and positive pair, for
        /// example -12 and 12 for months.
        /// </summary>
        internal static readonly int[] Signs;
        internal static readonly int[] MonthOffsets;
        internal static readonly int[] HourOffsets;
        internal static readonly int[] MinuteOffsets;
        internal static readonly int[] SecondOffsets;
        /// <summary>
        /// Stays zero until RegisterVariantType runs in the static constructor. Since that method
        /// is public, a later call replaces it with a new registration result.
        /// </summary>
        internal static int VariantTypeId;

        [return: Elrevia.Vcl.Variants.Variant]
        public static object VarSQLTimeStampCreate(string AValue)
        {
            return TSQLTimeStamp.Parse(AValue);
        }


        [return: Elrevia.Vcl.Variants.Variant]
        public static object VarSQLTimeStampCreate(TDateTime AValue)
        {
            return new TSQLTimeStamp(AValue);
        }


        /// <summary>
        /// The parameterless and TSQLTimeStamp overloads route through this one; it replaces
        /// whatever aDest held with the timestamp.
        /// </summary>
        public static void VarSQLTimeStampCreate([Elrevia.Vcl.Variants.Variant] ref object aDest, TSQLTimeStamp ASQLTimeStamp)
        {
            aDest = ASQLTimeStamp;
        }


        [return: Elrevia.Vcl.Variants.Variant]
        public static object VarSQLTimeStampCreate()
        {
            object result = null;
            Unit.VarSQLTimeStampCreate(ref result, TSQLTimeStamp.Empty());
            return result;
        }


        [return: Elrevia.Vcl.Variants.Variant]
        public static object VarSQLTimeStampCreate(TSQLTimeStamp ASQLTimeStamp)
        {
            object result = null;
            Unit.VarSQLTimeStampCreate(ref result, ASQLTimeStamp);
            return result;
        }


        public static int VarSQLTimeStamp()
        {
            return Unit.VariantTypeId;
        }


        /// <summary>
        /// Pure type test: null gives false, and the registered VariantTypeId plays no part in the
        /// answer.
        /// </summary>
        public static bool VarIsSQLTimeStamp([Elrevia.Vcl.Variants.Variant] object aValue)
        {
            return aValue is TSQLTimeStamp;
        }


        public static TSQLTimeStamp VarToSQLTimeStamp([Elrevia.Vcl.Variants.Variant] object aValue)
        {
            // Any checking of the input happens in the variant conversion.
            return TSQLTimeStamp.op_Implicit(aValue);
        }


        public static string SQLTimeStampToStr(string Format, TSQLTimeStamp DateTime)
        {
            return DateTime.ToString(Format);
        }


        /// <summary>
        /// Unlike StrToSQLTimeStamp, failure is reported through the return value. What TimeStamp
        /// holds after a failed parse is decided by TryParse.
        /// </summary>
        public static bool TryStrToSQLTimeStamp(string S, ref TSQLTimeStamp TimeStamp)
        {
            return TSQLTimeStamp.TryParse(S, ref TimeStamp);
        }


        public static TSQLTimeStamp StrToSQLTimeStamp(string S)
        {
            return TSQLTimeStamp.Parse(S);
        }


        public static TSQLTimeStamp DateTimeToSQLTimeStamp(TDateTime DateTime)
        {
            // The cast uses a conversion declared for these types, so the range and rounding rules
            // live there, as does the reverse cast below.
            return (TSQLTimeStamp)DateTime;
        }


        public static TDateTime SQLTimeStampToDateTime(TSQLTimeStamp DateTime)
        {
            return (TDateTime)DateTime;
        }


        public static int SQLDayOfWeek(TSQLTimeStamp DateTime)
        {
            return DateTime.DayOfWeek();
        }


        public static void CheckSqlTimeStamp(TSQLTimeStamp ASQLTimeStamp)
        {
            ASQLTimeStamp.Validate();
        }


        public static TSQLTimeStamp NullSQLTimeStamp()
        {
            return TSQLTimeStamp.Empty();
        }


        public static void RegisterVariantType()
        {
            Unit.VariantTypeId = Elrevia.Vcl.Variants.Unit.RegisterCustomVariantType(typeof(TSQLTimeStamp));
        }


        static Unit()
        {
            Unit.Signs = new int[] { 1, -1 };
            Unit.MonthOffsets = new int[] { -12, 12 };
            Unit.HourOffsets = new int[] { -24, 24 };
            Unit.MinuteOffsets = new int[] { -60, 60 };
            Unit.SecondOffsets = new int[] { -60, 60 };
            // Each call asks the runtime to run the named unit's static constructor before
            // registration, including the variants unit whose RegisterCustomVariantType is used
            // below.
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Variants.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.DBConsts.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.DateUtils.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Math.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.TypInfo.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Types.Unit).TypeHandle);
            // Registration runs last, after the tables and the units above. Calling
            // VarSQLTimeStamp triggers this constructor first, so an outside caller receives the
            // registered id.
            Unit.RegisterVariantType();
        }
    }
}
