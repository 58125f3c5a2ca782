/*
 * Represents an SQL timestamp as seven separate fields, Year through Fractions. It converts to and
 * from System.DateTime, the library's TDateTime, raw bytes, strings and variant objects, and to
 * the numeric primitives through IConvertible. The numeric conversions all go through ToDateTime
 * and its OLE Automation date, which first maps an empty (all-zero) stamp to MinValue. Addition
 * and subtraction combine the two stamps field by field and then pass the raw result to the
 * Normalize family. Normalize carries out-of-range fields into larger ones using the Unit offset
 * and sign tables, at index 0 when adding and index 1 when subtracting. Comparison and equality
 * test the fields one at a time, from Year down to Fractions.
 */
using System;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.SqlTimSt
{
    /// <summary>
    /// Sequential layout with Pack=1 puts the fields back to back with no padding: a 2-byte Year,
    /// six 2-byte fields and a 4-byte Fractions. That is 16 bytes, the size ToBytes allocates, with
    /// the offsets 0 to 12 that FromBytes and ToBytes use.
    /// </summary>
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    public struct TSQLTimeStamp : System.IComparable, System.IConvertible {
      /// <summary>
      /// Year is signed, unlike the other fields. Casting a negative short to uint gives a value
      /// above 65535, so a negative year makes DaysInMonth, IsValid and Validate throw "Range Check
      /// Error".
      /// </summary>
      public short Year;
      public ushort Month;
      public ushort Day;
      public ushort Hour;
      public ushort Minute;
      public ushort Second;
      /// <summary>
      /// Read as milliseconds by every conversion to and from DateTime and TDateTime, and MaxValue
      /// sets it to 999. + and - combine it without carrying into Second.
      /// </summary>
      public uint Fractions;
      /// <summary>
      /// Loops until Month is in 1..12. Each pass first steps Year by a Unit.Signs entry, then the
      /// increment part moves Month by a Unit.MonthOffsets entry, both picked by index 0 for adding
      /// and 1 for subtracting. The checked casts throw OverflowException if a step leaves the
      /// short or ushort range.
      /// </summary>
      private static void NormalizeMonth(ref TSQLTimeStamp AValue, bool ASubtracting){
        for (; ((int)AValue.Month) < 1 || ((int)AValue.Month) > 12; AValue.Month = checked((ushort)(AValue.Month + Unit.MonthOffsets[(ASubtracting ? 1 : 0)])))
        {
          AValue.Year = checked((short)(AValue.Year + unchecked((short)Unit.Signs[(ASubtracting ? 1 : 0)])));
        }
      }
      /// <summary>
      /// Carries Day into Month until Day lies in 1..DaysInMonth; because Day is unsigned, the
      /// lower test only catches 0. The day count used in a pass belongs to the month held before
      /// the body steps Month by Unit.Signs. Subtracting adds that count to Day and adding removes
      /// it. NormalizeMonth then wraps Month and Year, so the next DaysInMonth call sees a month in
      /// 1..12.
      /// </summary>
      private static void NormalizeDay(ref TSQLTimeStamp AValue, bool ASubtracting){
        int LDays;
        for (LDays = TSQLTimeStamp.DaysInMonth(AValue); (AValue.Day < (ushort)1) || (AValue.Day > LDays); LDays = TSQLTimeStamp.DaysInMonth(AValue))
        {
          AValue.Month = checked((ushort)((uint)AValue.Month + (uint)unchecked((ushort)Unit.Signs[(ASubtracting ? 1 : 0)])));
          if(ASubtracting)
          {
            AValue.Day = checked((ushort)((uint)AValue.Day + (uint)unchecked((ushort)LDays)));
          }
          else
          {
            AValue.Day = checked((ushort)((uint)AValue.Day - (uint)unchecked((ushort)LDays)));
          }
          TSQLTimeStamp.NormalizeMonth(ref AValue, ASubtracting);
        }
      }
      /// <summary>
      /// The body steps Day by Unit.Signs, and then the increment part moves Hour by
      /// Unit.HourOffsets and calls NormalizeDay. A carried day is therefore folded into Month and
      /// Year within the same pass. The Hour &lt; 0 test can never hold for a ushort, so only Hour
      /// &gt; 23 starts a pass.
      /// </summary>
      private static void NormalizeHour(ref TSQLTimeStamp AValue, bool ASubtracting){
        for (; (AValue.Hour > 23) || (AValue.Hour < (ushort)0); AValue.Hour = checked((ushort)(AValue.Hour + Unit.HourOffsets[(ASubtracting ? 1 : 0)])), TSQLTimeStamp.NormalizeDay(ref AValue, ASubtracting))
        {
          AValue.Day = checked((ushort)((uint)AValue.Day + (uint)unchecked((ushort)Unit.Signs[(ASubtracting ? 1 : 0)])));
        }
      }
      /// <summary>
      /// Uses the same pattern as NormalizeHour, one level down. Minute above 59 steps Hour by
      /// Unit.Signs, moves Minute by Unit.MinuteOffsets and then lets NormalizeHour carry any hour
      /// overflow.
      /// </summary>
      private static void NormalizeMinute(ref TSQLTimeStamp AValue, bool ASubtracting){
        for (; (AValue.Minute > 59) || (AValue.Minute < (ushort)0); AValue.Minute = checked((ushort)(AValue.Minute + Unit.MinuteOffsets[(ASubtracting ? 1 : 0)])), TSQLTimeStamp.NormalizeHour(ref AValue, ASubtracting))
        {
          AValue.Hour = checked((ushort)((uint)AValue.Hour + (uint)unchecked((ushort)Unit.Signs[(ASubtracting ? 1 : 0)])));
        }
      }
      /// <summary>
      /// Head of the carry chain. Second above 59 steps Minute, moves Second by Unit.SecondOffsets,
      /// and calls NormalizeMinute, which can cascade on up to Year.
      /// </summary>
      private static void NormalizeSecond(ref TSQLTimeStamp AValue, bool ASubtracting){
        for (; (AValue.Second > 59) || (AValue.Second < (ushort)0); AValue.Second = checked((ushort)(AValue.Second + Unit.SecondOffsets[(ASubtracting ? 1 : 0)])), TSQLTimeStamp.NormalizeMinute(ref AValue, ASubtracting))
        {
          AValue.Minute = checked((ushort)((uint)AValue.Minute + (uint)unchecked((ushort)Unit.Signs[(ASubtracting ? 1 : 0)])));
        }
      }
      /// <summary>
      /// When subtracting, only NormalizeSecond is called directly; Minute, Hour, Day and Month are
      /// reached only through each loop's increment part, so they are normalized only when a lower
      /// field carried. When adding, every field is normalized, starting with Month so that
      /// NormalizeDay's DaysInMonth call gets a month in range.
      /// </summary>
      private static void Normalize(ref TSQLTimeStamp AValue, bool ASubtracting){
        if (ASubtracting)
        {
          TSQLTimeStamp.NormalizeSecond(ref AValue, ASubtracting);
        }
        else
        {
          TSQLTimeStamp.NormalizeMonth(ref AValue, ASubtracting);
          TSQLTimeStamp.NormalizeDay(ref AValue, ASubtracting);
          TSQLTimeStamp.NormalizeHour(ref AValue, ASubtracting);
          TSQLTimeStamp.NormalizeMinute(ref AValue, ASubtracting);
          TSQLTimeStamp.NormalizeSecond(ref AValue, ASubtracting);
        }
      }
      /// <summary>
      /// TryParse uses this after conversion. Month above 12 gives false; otherwise it checks Day
      /// against DaysInAMonth and the upper limits of Hour, Minute and Second. No lower limit is
      /// tested and Fractions is not checked. A negative Year throws rather than returning false.
      /// </summary>
      private static bool IsValid([In] TSQLTimeStamp AValue){
        bool Result;
        Result = false;
        if (((int)AValue.Month) <= 12)
        {
          ushort LDay;
          short LYear;
          LDay = AValue.Day;
          LYear = AValue.Year;
          if (((uint)LYear) > 65535)
            throw new System.Exception("Range Check Error");
          Result = ((uint)LDay) <= ((uint)global::Elrevia.Vcl.DateUtils.Unit.DaysInAMonth((ushort)LYear,AValue.Month))
                  && ((int)AValue.Hour) <= 23 && ((int)AValue.Minute) <= 59 && ((int)AValue.Second) <= 59;
        }
        return Result;
      }
      /// <summary>
      /// Returns DaysInAMonth for this Year and Month after the same negative-year range check. The
      /// day-normalizing loop calls it before every test.
      /// </summary>
      private static int DaysInMonth([In] TSQLTimeStamp AValue){
        short LYear;
        LYear = AValue.Year;
        if (((uint)LYear) > 65535)
          throw new System.Exception("Range Check Error");
        return global::Elrevia.Vcl.DateUtils.Unit.DaysInAMonth((ushort)LYear,AValue.Month);
      }
      /// <summary>
      /// Builds a stamp whose only nonzero field is Day: new TSQLTimeStamp((short)5) gives Day 5,
      /// with Year, Month and the time all 0. The uint cast turns a negative argument into a value
      /// above 65535, so negatives throw "Range Check Error".
      /// </summary>
      public TSQLTimeStamp([In] short AValue){
        this = default(TSQLTimeStamp);
        if (((uint)AValue) > 65535)
          throw new System.Exception("Range Check Error");
        this.Day = (ushort)AValue;
      }
      /// <summary>
      /// Works like the short overload, but here large values are also rejected: 70000 exceeds
      /// 65535 and throws.
      /// </summary>
      public TSQLTimeStamp([In] int AValue){
        this = default(TSQLTimeStamp);
        if (((uint)AValue) > 65535)
          throw new System.Exception("Range Check Error");
        this.Day = (ushort)AValue;
      }
      /// <summary>
      /// Delegates to the implicit TDateTime conversion, so a decoded year above 32767 throws
      /// there.
      /// </summary>
      public TSQLTimeStamp([In] Elrevia.Delphi.System.TDateTime AValue){
        this = ((TSQLTimeStamp)AValue);
      }
      /// <summary>
      /// Reads the layout written by ToBytes at offsets 0, 2, 4, 6, 8, 10 and 12. BitConverter uses
      /// the machine's byte order, and an array shorter than 16 bytes makes it throw.
      /// </summary>
      public static TSQLTimeStamp FromBytes([In] byte[] AValue){
        TSQLTimeStamp Result;
        Result.Year = global::System.BitConverter.ToInt16(AValue,0);
        Result.Month = global::System.BitConverter.ToUInt16(AValue,2);
        Result.Day = global::System.BitConverter.ToUInt16(AValue,4);
        Result.Hour = global::System.BitConverter.ToUInt16(AValue,6);
        Result.Minute = global::System.BitConverter.ToUInt16(AValue,8);
        Result.Second = global::System.BitConverter.ToUInt16(AValue,10);
        Result.Fractions = global::System.BitConverter.ToUInt32(AValue,12);
        return Result;
      }
      /// <summary>
      /// sizeof needs the unsafe context and gives 16 for this packed layout, so every field
      /// written below fits the array.
      /// </summary>
      public static unsafe byte[] ToBytes([In] TSQLTimeStamp AValue){
        byte[] Result;
        Result = new byte[sizeof(TSQLTimeStamp)];
        BitConverter.GetBytes(AValue.Year).CopyTo(Result,0);
        BitConverter.GetBytes(AValue.Month).CopyTo(Result,2);
        BitConverter.GetBytes(AValue.Day).CopyTo(Result,4);
        BitConverter.GetBytes(AValue.Hour).CopyTo(Result,6);
        BitConverter.GetBytes(AValue.Minute).CopyTo(Result,8);
        BitConverter.GetBytes(AValue.Second).CopyTo(Result,10);
        BitConverter.GetBytes(AValue.Fractions).CopyTo(Result,12);
        return Result;
      }
      /// <summary>
      /// Dispatches on the runtime type. Null gives Empty, a boxed TSQLTimeStamp is unboxed, and an
      /// exact System.DateTime goes through the DateTime conversion. Anything else goes to
      /// op_Implicit(Object), which parses its string form.
      /// </summary>
      public static TSQLTimeStamp FromObject([In] Object AObject){
        TSQLTimeStamp Result;
        if (AObject == null) {
          Result = TSQLTimeStamp.Empty();
        }
        else if (AObject is TSQLTimeStamp) {
          Result = ((TSQLTimeStamp)AObject);
        }
        else if (AObject.GetType() == typeof(System.DateTime)) {
          Result = ((TSQLTimeStamp)((System.DateTime)AObject));
        }
        else {
          Result = TSQLTimeStamp.op_Implicit(AObject);
        }
        return Result;
      }
      /// <summary>
      /// Converts through TDateTime, so an empty stamp is evaluated as TDateTime 0.
      /// </summary>
      public int DayOfWeek(){ return global::Elrevia.Vcl.SysUtils.Unit.DayOfWeek(((Elrevia.Delphi.System.TDateTime)this));
}
      /// <summary>
      /// Throws EConvertError for an invalid stamp and accepts one whose Year through Second sum to
      /// 0, such as Empty. The date half and time half are each checked only when their own fields
      /// sum above 0, so a stamp with zero Year, Month and Day but a valid time passes. A date
      /// needs nonzero Year, Month and Day, Month at most 12, and Day within DaysInAMonth; Day 31
      /// fails in a month for which DaysInAMonth returns 30. Fractions is never checked.
      /// </summary>
      public void Validate(){
        if (checked(this.Year + this.Month + this.Day + this.Hour + this.Minute + this.Second) > 0)
        {
          if (checked(this.Year + this.Month + this.Day) > 0)
          {
            bool LDateValid;
            LDateValid = false;
            if (this.Year != (short)0 && this.Month != (ushort)0 && this.Day != (ushort)0 && this.Month <= (ushort)12)
            {
              ushort LDay;
              short LYear;
              LDay = this.Day;
              LYear = this.Year;
              if (((uint)LYear) > 65535)
                throw new System.Exception("Range Check Error");
              LDateValid = LDay <= global::Elrevia.Vcl.DateUtils.Unit.DaysInAMonth((ushort)LYear,this.Month);
            }
            if (!LDateValid)
            {
              throw new global::Elrevia.Delphi.System.EConvertError(global::Elrevia.Delphi.System.Unit.LoadResString(typeof(global::Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SInvalidSqlTimeStamp"));
            }
          }
          if (checked((uint)this.Hour + (uint)this.Minute + this.Second) > 0)
          {
            if (((int)this.Hour) > 23 || ((int)this.Second) > 59 || ((int)this.Minute) > 59)
            {
              throw new global::Elrevia.Delphi.System.EConvertError(global::Elrevia.Delphi.System.Unit.LoadResString(typeof(global::Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SInvalidSqlTimeStamp"));
            }
          }
        }
      }
      /// <summary>
      /// Year 100, January 1, midnight. ToDateTime substitutes this value for an empty stamp.
      /// </summary>
      public static TSQLTimeStamp MinValue(){
        TSQLTimeStamp Result;
        Result.Year = (short)100;
        Result.Month = (ushort)1;
        Result.Day = (ushort)1;
        Result.Hour = (ushort)0;
        Result.Minute = (ushort)0;
        Result.Second = (ushort)0;
        Result.Fractions = 0;
        return Result;
      }
      /// <summary>
      /// Fractions 999 matches the millisecond reading of Fractions in the conversions.
      /// </summary>
      public static TSQLTimeStamp MaxValue(){
        TSQLTimeStamp Result;
        Result.Year = (short)9999;
        Result.Month = (ushort)12;
        Result.Day = (ushort)31;
        Result.Hour = (ushort)23;
        Result.Minute = (ushort)59;
        Result.Second = (ushort)59;
        Result.Fractions = 999;
        return Result;
      }
      /// <summary>
      /// Forwards with no provider.
      /// </summary>
      public static TSQLTimeStamp Parse([In] String AText){
        return TSQLTimeStamp.Parse(AText, (System.IFormatProvider)null);
}
      /// <summary>
      /// AProvider is not passed on, so TryParse applies TryStrToDateTime's own settings. A failed
      /// parse raises EConvertError with the SCouldNotParseTimeStamp resource string.
      /// </summary>
      public static TSQLTimeStamp Parse([In] String AText, [In] System.IFormatProvider AProvider){
        TSQLTimeStamp Result;
        Result = new TSQLTimeStamp();
        if (!(TSQLTimeStamp.TryParse(AText, ref Result)))
        {
          throw new global::Elrevia.Delphi.System.EConvertError(global::Elrevia.Delphi.System.Unit.LoadResString(typeof(global::Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SCouldNotParseTimeStamp"));
        }
        return Result;
      }
      /// <summary>
      /// Parses through TDateTime, so the result holds at most millisecond precision, and then
      /// rejects it if IsValid fails. On any failure SQLTimeStamp is reset to Empty rather than
      /// left as the caller passed it.
      /// </summary>
      public static bool TryParse([In] String AValue, ref TSQLTimeStamp SQLTimeStamp){
        bool Result;
        Elrevia.Delphi.System.TDateTime LDateTime;
        Result = global::Elrevia.Vcl.SysUtils.Unit.TryStrToDateTime(AValue,out LDateTime);
        if (Result)
        {
          SQLTimeStamp = ((TSQLTimeStamp)LDateTime);
          Result = TSQLTimeStamp.IsValid(SQLTimeStamp);
        }
        if (!Result)
        {
          SQLTimeStamp = TSQLTimeStamp.Empty();
        }
        return Result;
      }
      public override String ToString() { return ToString((System.IFormatProvider)null); }
      /// <summary>
      /// An empty Format falls back to ToString(IFormatProvider) with no provider. Otherwise
      /// DateTimeToString formats the TDateTime conversion, which turns an empty stamp into
      /// TDateTime 0.
      /// </summary>
      public String ToString([In] String Format){
        String Result;
        Result = new String(Convert.ToChar(0), 0);
        if (((int)global::Elrevia.Delphi.System.Unit.CompareStr(Format,"")) == 0)
        { Result = this.ToString((System.IFormatProvider)null); }
        else { global::Elrevia.Vcl.SysUtils.Unit.DateTimeToString(ref Result,Format, (Elrevia.Delphi.System.TDateTime)this); }
        return Result;
      }
      /// <summary>
      /// Compares fields in order from Year down and returns the first nonzero difference itself,
      /// not just its sign. With equal years, Month 3 against Month 5 gives -2. Only Fractions goes
      /// through CompareTo. The relational operators below therefore test only the sign.
      /// </summary>
      public static int Compare([In] TSQLTimeStamp Left, [In] TSQLTimeStamp Right){
        int Result;
        Result = checked(Left.Year - Right.Year);
        if (Result == 0)
        {
          Result = checked(Left.Month - Right.Month);
          if (Result == 0)
          {
            Result = checked(Left.Day - Right.Day);
            if (Result == 0)
            {
              Result = checked(Left.Hour - Right.Hour);
              if (Result == 0)
              {
                Result = checked(Left.Minute - Right.Minute);
                if (Result == 0)
                {
                  Result = checked(Left.Second - Right.Second);
                  if (Result == 0)
                  {
                    Result = Left.Fractions.CompareTo(Right.Fractions);
                  }
                }
              }
            }
          }
        }
        return Result;
      }
      /// <summary>
      /// Uses the same field-wise test as ==, including Fractions.
      /// </summary>
      public static bool Equals([In] TSQLTimeStamp Left, [In] TSQLTimeStamp Right){
        bool Result;
        Result = Left == Right;
        return Result;
      }
      /// <summary>
      /// Any argument that is not a TSQLTimeStamp, null included, gives false. No conversion is
      /// attempted, unlike in CompareTo.
      /// </summary>
      public override bool Equals([In] Object AValue){
        bool Result;
        if (AValue is TSQLTimeStamp && this == ((TSQLTimeStamp)AValue))
        {
          Result = true;
        }
        else
        {
          Result = false;
        }
        return Result;
      }
      /// <summary>
      /// True only when all seven fields are 0, the value new TSQLTimeStamp() produces.
      /// </summary>
      public bool IsEmpty(){
        bool Result;
        Result = this == TSQLTimeStamp.Empty();
        return Result;
      }
      public static TSQLTimeStamp Empty(){
        TSQLTimeStamp Result;
        Result = new TSQLTimeStamp();
        return Result;
      }
      /// <summary>
      /// Truncates the TDateTime form of the stamp. An empty stamp converts to TDateTime 0 first.
      /// </summary>
      [System.Runtime.CompilerServices.SpecialName]
      public static long op_Trunc([In] TSQLTimeStamp Value){
        long Result;
        Result = Elrevia.Delphi.System.TDateTime.op_Trunc(((Elrevia.Delphi.System.TDateTime)Value));
        return Result;
      }
      /// <summary>
      /// Adds the fields one by one and range-checks each sum against its field type before
      /// Normalize carries overflow upward. Year must stay in -32768..32767: 30000 plus 5000 gives
      /// 35000, and 35000 + 32768 = 67768 exceeds 65535, so "Range Check Error" is thrown.
      /// Fractions is added with a checked uint sum and never carried.
      /// </summary>
      public static TSQLTimeStamp operator + ([In] TSQLTimeStamp Left, [In] TSQLTimeStamp Right){
        TSQLTimeStamp Result;
        int LYear;
        LYear = checked(Left.Year + Right.Year);
        if (((uint)(LYear + 32768)) > 65535) throw new System.Exception("Range Check Error");
        Result.Year = (short)LYear;
        uint LMonth;
        LMonth = checked((uint)Left.Month + (uint)Right.Month);
        if (LMonth > 65535)
          throw new System.Exception("Range Check Error");
        Result.Month = (ushort)LMonth;
        uint LDay;
        LDay = checked((uint)Left.Day + (uint)Right.Day);
        if (LDay > 65535)
          throw new System.Exception("Range Check Error");
        Result.Day = (ushort)LDay;
        uint LHour;
        LHour = checked((uint)Left.Hour + (uint)Right.Hour);
        if (LHour > 65535)
          throw new System.Exception("Range Check Error");
        Result.Hour = (ushort)LHour;
        uint LMinute;
        LMinute = checked((uint)Left.Minute + (uint)Right.Minute);
        if (LMinute > 65535)
          throw new System.Exception("Range Check Error");
        Result.Minute = (ushort)LMinute;
        uint LSecond;
        LSecond = checked((uint)Left.Second + (uint)Right.Second);
        if (LSecond > 65535)
          throw new System.Exception("Range Check Error");
        Result.Second = (ushort)LSecond;
        Result.Fractions = checked(Left.Fractions + Right.Fractions);
        TSQLTimeStamp.Normalize(ref Result, false);
        return Result;
      }
      /// <summary>
      /// Subtracts the fields one by one. For every field except Year, the int difference is cast
      /// to uint, so a negative result such as Day 3 minus Day 5 (-2) becomes huge and throws
      /// "Range Check Error". A smaller Fractions on the left throws OverflowException from the
      /// checked subtraction. Year may go negative within the short range.
      /// </summary>
      public static TSQLTimeStamp operator - ([In] TSQLTimeStamp Left, [In] TSQLTimeStamp Right){
        TSQLTimeStamp Result;
        int LYear;
        LYear = checked(Left.Year - Right.Year);
        if (((uint)(LYear + 32768)) > 65535) throw new System.Exception("Range Check Error");
        Result.Year = (short)LYear;
        int LMonth;
        LMonth = checked(Left.Month - Right.Month);
        if (((uint)LMonth) > 65535)
          throw new System.Exception("Range Check Error");
        Result.Month = (ushort)LMonth;
        int LDay;
        LDay = checked(Left.Day - Right.Day);
        if (((uint)LDay) > 65535)
          throw new System.Exception("Range Check Error");
        Result.Day = (ushort)LDay;
        int LHour;
        LHour = checked(Left.Hour - Right.Hour);
        if (((uint)LHour) > 65535)
          throw new System.Exception("Range Check Error");
        Result.Hour = (ushort)LHour;
        int LMinute;
        LMinute = checked(Left.Minute - Right.Minute);
        if (((uint)LMinute) > 65535)
          throw new System.Exception("Range Check Error");
        Result.Minute = (ushort)LMinute;
        int LSecond;
        LSecond = checked(Left.Second - Right.Second);
        if (((uint)LSecond) > 65535)
          throw new System.Exception("Range Check Error");
        Result.Second = (ushort)LSecond;
        Result.Fractions = checked(Left.Fractions - Right.Fractions);
        TSQLTimeStamp.Normalize(ref Result, true);
        return Result;
      }
      /// <summary>
      /// True only when all seven fields match.
      /// </summary>
      public static bool operator == ([In] TSQLTimeStamp Left, [In] TSQLTimeStamp Right){
        bool Result;
        Result = false;
        if (Left.Year == Right.Year && Left.Month == Right.Month && Left.Day == Right.Day && Left.Hour == Right.Hour && Left.Minute == Right.Minute && Left.Second == Right.Second && Left.Fractions == Right.Fractions)
        {
          Result = true;
        }
        return Result;
      }
      public static bool operator != ([In] TSQLTimeStamp Left, [In] TSQLTimeStamp Right){ return !(Left==(Right)); }

      /// <summary>
      /// This and the other relational operators test only the sign of Compare's result, since
      /// Compare can return any difference.
      /// </summary>
      public static bool operator < ([In] TSQLTimeStamp Left, [In] TSQLTimeStamp Right){
        bool Result;
        Result = TSQLTimeStamp.Compare(Left,Right) < 0;
        return Result;
      }

      public static bool operator <= ([In] TSQLTimeStamp Left, [In] TSQLTimeStamp Right){
        bool Result;
        Result = TSQLTimeStamp.Compare(Left,Right) <= 0;
        return Result;
      }

      public static bool operator > ([In] TSQLTimeStamp Left, [In] TSQLTimeStamp Right){
        bool Result;
        Result = TSQLTimeStamp.Compare(Left,Right) > 0;
        return Result;
      }
      public static bool operator >= ([In] TSQLTimeStamp Left, [In] TSQLTimeStamp Right){
        bool Result;
        Result = TSQLTimeStamp.Compare(Left,Right) >= 0;
        return Result;
      }
      /// <summary>
      /// Decodes the number as a TDateTime, unlike the int constructor, which stores the number in
      /// Day.
      /// </summary>
      public static implicit operator TSQLTimeStamp([In] int AValue){
        TSQLTimeStamp Result;
        Result = ((TSQLTimeStamp)((Elrevia.Delphi.System.TDateTime)AValue));
        return Result;
      }
      public static implicit operator TSQLTimeStamp([In] long AValue){
        TSQLTimeStamp Result;
        Result = ((TSQLTimeStamp)((Elrevia.Delphi.System.TDateTime)AValue));
        return Result;
      }
      /// <summary>
      /// Copies each DateTime component, with Millisecond (0..999) becoming Fractions, so ticks
      /// below a millisecond are dropped.
      /// </summary>
      public static implicit operator TSQLTimeStamp([In] System.DateTime AValue){
        TSQLTimeStamp Result;
        int LYear;
        LYear = AValue.Year;
        if (((uint)(LYear + 32768)) > 65535) throw new System.Exception("Range Check Error");
        Result.Year = (short)LYear;
        int LMonth;
        LMonth = AValue.Month;
        if (((uint)LMonth) > 65535)
          throw new System.Exception("Range Check Error");
        Result.Month = (ushort)LMonth;
        int LDay;
        LDay = AValue.Day;
        if (((uint)LDay) > 65535)
          throw new System.Exception("Range Check Error");
        Result.Day = (ushort)LDay;
        int LHour;
        LHour = AValue.Hour;
        if (((uint)LHour) > 65535)
          throw new System.Exception("Range Check Error");
        Result.Hour = (ushort)LHour;
        int LMinute;
        LMinute = AValue.Minute;
        if (((uint)LMinute) > 65535)
          throw new System.Exception("Range Check Error");
        Result.Minute = (ushort)LMinute;
        int LSecond;
        LSecond = AValue.Second;
        if (((uint)LSecond) > 65535)
          throw new System.Exception("Range Check Error");
        Result.Second = (ushort)LSecond;
        int LMillisecond;
        LMillisecond = AValue.Millisecond;
        if (LMillisecond < 0)
          throw new System.Exception("Range Check Error");
        Result.Fractions = (uint)LMillisecond;
        return Result;
      }
      /// <summary>
      /// DecodeDateTime writes Month, Day, Hour, Minute and Second straight into Result. The ushort
      /// year must be at most 32767 to fit the short field, because LYear + 32768 exceeds 65535
      /// above that.
      /// </summary>
      public static implicit operator TSQLTimeStamp([In] Elrevia.Delphi.System.TDateTime AValue){
        TSQLTimeStamp Result;
        ushort LYear;
        ushort LMillisecond;
        Result = new TSQLTimeStamp();
        Elrevia.Delphi.System.TDateTime.DecodeDateTime(AValue,out LYear,out Result.Month,out Result.Day,out Result.Hour,out Result.Minute,out Result.Second,out LMillisecond);
        if (((uint)(LYear + 32768)) > 65535) throw new System.Exception("Range Check Error");
        Result.Year = (short)LYear;
        Result.Fractions = LMillisecond;
        return Result;
      }
      /// <summary>
      /// Unboxes a TSQLTimeStamp. Anything else is turned into a string by VariantHelper and given
      /// to TryParse, and a failed parse throws InvalidCastException rather than EConvertError.
      /// </summary>
      public static TSQLTimeStamp op_Implicit([In] [global::Elrevia.Vcl.Variants.Variant] Object AValue){
        TSQLTimeStamp Result;
        Object LValue;
        LValue = AValue;
        Result = new TSQLTimeStamp();
        if (LValue is TSQLTimeStamp)
        {
          Result = ((TSQLTimeStamp)LValue);
        }
        else if (!(TSQLTimeStamp.TryParse(Elrevia.Vcl.Variants.VariantHelper.op_Implicit(AValue),ref Result)))
        {
          throw new System.InvalidCastException();
        }
        return Result;
      }
      /// <summary>
      /// Passes Fractions as milliseconds, and the int cast turns values above int.MaxValue
      /// negative so they throw "Range Check Error". The DateTime constructor throws
      /// ArgumentOutOfRangeException for fields it rejects, including year 0 in Empty; ToDateTime
      /// handles that case separately.
      /// </summary>
      public static implicit operator global::System.DateTime([In] TSQLTimeStamp AValue){
        global::System.DateTime Result;
        int LFractions;
        LFractions = (int)AValue.Fractions;
        if(LFractions < 0) throw new System.Exception("Range Check Error");
        Result = new global::System.DateTime(AValue.Year,AValue.Month,AValue.Day,AValue.Hour,AValue.Minute,AValue.Second,LFractions);
        return Result;
      }
      /// <summary>
      /// Maps Empty to TDateTime 0. Any other stamp is built from its fields with Fractions as
      /// milliseconds.
      /// </summary>
      public static implicit operator Elrevia.Delphi.System.TDateTime([In] TSQLTimeStamp AValue){
        Elrevia.Delphi.System.TDateTime Result;
        if (AValue.IsEmpty()) { Result = (Elrevia.Delphi.System.TDateTime)0;}
        else{
          int LFractions;
          LFractions = (int)AValue.Fractions;
          if(LFractions < 0) throw new System.Exception("Range Check Error");
          Result = new Elrevia.Delphi.System.TDateTime(AValue.Year,AValue.Month,AValue.Day,AValue.Hour,AValue.Minute,AValue.Second,LFractions);
        }
        return Result;
      }
      /// <summary>
      /// Truncates as op_Trunc does, then checks that the long fits in int: after adding 2^31 it
      /// must be at most 2^32 - 1.
      /// </summary>
      public static explicit operator int([In] TSQLTimeStamp AValue){
        int Result;
        long LValue;
        LValue = op_Trunc(AValue);
        if (((ulong)(LValue + 2147483648L)) > 4294967295UL) throw new System.Exception("Range Check Error");
        Result = ((int)LValue);
        return Result;
      }
      public static explicit operator long([In] TSQLTimeStamp AValue){
        long Result;
        Result = op_Trunc(AValue);
        return Result;
      }
      /// <summary>
      /// Anything that is not a TSQLTimeStamp goes through FromObject, so null compares as Empty
      /// and other values are parsed from their string form.
      /// </summary>
      public int CompareTo([In] Object Right) {
        int Result;
        TSQLTimeStamp Source;
        if(Right is TSQLTimeStamp) Source = ((TSQLTimeStamp)Right);
        else Source = TSQLTimeStamp.FromObject(Right);
        Result = TSQLTimeStamp.Compare(this, Source);
        return Result;
      }
      /// <summary>
      /// Reports Object, since the stamp matches no primitive type code.
      /// </summary>
      public System.TypeCode GetTypeCode(){ return System.TypeCode.Object;
}
      public bool ToBoolean([In] System.IFormatProvider AProvider){
        bool Result;
        Result = !(Elrevia.Vcl.Math.Unit.IsZero(this.ToDouble(AProvider),0.0));
        return Result;
      }
      /// <summary>
      /// Rounds the OLE Automation date. The ulong cast turns negative values into huge ones, so
      /// anything outside 0..255 throws "Range Check Error".
      /// </summary>
      public byte ToByte([In] global::System.IFormatProvider AProvider){
        byte Result;
        long LValue;
        LValue = Elrevia.Delphi.System.Unit.Round(ToDouble(AProvider));
        if (((ulong)LValue) > 255) throw new System.Exception("Range Check Error");
        Result = ((byte)LValue);
        return Result;
      }
      /// <summary>
      /// Returns the first character of ToString(AProvider).
      /// </summary>
      public char ToChar([In] global::System.IFormatProvider AProvider){
        char Result;
        Result = ToString(AProvider)[0];
        return Result;
      }
      /// <summary>
      /// DateTime cannot hold an empty stamp, so Empty becomes MinValue: MinValue's OLE Automation
      /// date, computed through the non-empty branch, is read back with FromOADate. Other stamps
      /// use the DateTime constructor with Fractions as milliseconds.
      /// </summary>
      public System.DateTime ToDateTime([In] global::System.IFormatProvider AProvider){
        System.DateTime Result;
        if (this.IsEmpty())
        {
          Result = System.DateTime.FromOADate(TSQLTimeStamp.MinValue().ToDouble(AProvider));
        }
        else
        {
          int LFractions;
          LFractions = (int)this.Fractions;
          if(LFractions < 0) throw new System.Exception("Range Check Error");
          Result = new System.DateTime(this.Year,this.Month,this.Day,this.Hour,this.Minute,this.Second,LFractions);
        }
        return Result;
      }
      /// <summary>
      /// Returns the OLE Automation date of ToDateTime as a decimal.
      /// </summary>
      public System.Decimal ToDecimal([In] global::System.IFormatProvider AProvider){
        System.Decimal Result;
        Result = new System.Decimal(((global::System.DateTime)this.ToDateTime(AProvider)).ToOADate());
        return Result;
      }
      /// <summary>
      /// Returns the OLE Automation date of ToDateTime, which the rounding integer conversions and
      /// ToBoolean, ToSingle and ToType build on.
      /// </summary>
      public double ToDouble([In] global::System.IFormatProvider AProvider){
        double Result;
        Result = Convert.ToDouble(((global::System.DateTime)this.ToDateTime(AProvider)).ToOADate());
        return Result;
      }
      /// <summary>
      /// The rounded date must lie in -32768..32767. Adding 32768 and casting to ulong folds both
      /// bounds into a single test.
      /// </summary>
      public short ToInt16([In] global::System.IFormatProvider AProvider){
        short Result;
        long LValue;
        LValue = Elrevia.Delphi.System.Unit.Round(ToDouble(AProvider));
        if (((ulong)(LValue + 32768L)) > 65535) throw new System.Exception("Range Check Error");
        Result = ((short)LValue);
        return Result;
      }
      /// <summary>
      /// Uses the same folded range test as ToInt16, with 2^31 as the offset.
      /// </summary>
      public int ToInt32([In] IFormatProvider AProvider){
        int Result;
        long LValue;
        LValue = Elrevia.Delphi.System.Unit.Round(ToDouble(AProvider));
        if (((ulong)(LValue + 2147483648L)) > 4294967295UL) throw new System.Exception("Range Check Error");
        Result = ((int)LValue);
        return Result;
      }
      public long ToInt64([In] System.IFormatProvider AProvider){
        long Result;
        Result = Elrevia.Delphi.System.Unit.Round(ToDouble(AProvider));
        return Result;
      }
      /// <summary>
      /// Uses the folded test again: the rounded date plus 128 must be at most 255.
      /// </summary>
      public SByte ToSByte([In] global::System.IFormatProvider AProvider){
        SByte Result;
        long LValue;
        LValue = Elrevia.Delphi.System.Unit.Round(ToDouble(AProvider));
        if (((ulong)(LValue + 128L)) > 255) throw new System.Exception("Range Check Error");
        Result = ((SByte)LValue);
        return Result;
      }
      /// <summary>
      /// Narrows the double to float and throws OverflowException for an infinite or NaN result.
      /// </summary>
      public float ToSingle([In] System.IFormatProvider AProvider){
        float Result;
        Result = ((float)ToDouble(AProvider));
        if (float.IsInfinity(Result) || float.IsNaN(Result))  throw new System.OverflowException();
        return Result;
      }
      /// <summary>
      /// When any time field or Fractions is nonzero, the TDateTime form goes to DateTimeToStr.
      /// When all are 0, Empty included, the DateTime from ToDateTime formats itself, so Empty
      /// prints as MinValue.
      /// </summary>
      public String ToString([In] IFormatProvider AProvider){
        String Result;
        if (checked((uint)Hour + (uint)Minute + Second + Fractions) > 0)
        {
          Result = Elrevia.Vcl.SysUtils.Unit.DateTimeToStr((Elrevia.Delphi.System.TDateTime)this,AProvider);
        } else { Result = this.ToDateTime(AProvider).ToString(AProvider); }
        return Result;
      }
      /// <summary>
      /// Maps the target type's TypeCode to the matching To method. TypeCode.Empty yields null.
      /// TypeCode.Object returns this boxed stamp when AType can hold it and otherwise throws, and
      /// codes with no case, such as DBNull, throw InvalidCastException.
      /// </summary>
      public object ToType([In] System.Type AType, [In] System.IFormatProvider AProvider){
        Object Result;
        Result = this;
        switch (System.Type.GetTypeCode(AType))
        {
          case System.TypeCode.Boolean:
            Result = this.ToBoolean(AProvider);
            break;
          case System.TypeCode.Byte:
            Result = this.ToByte(AProvider);
            break;
          case System.TypeCode.Char:
            Result = this.ToChar(AProvider);
            break;
          case System.TypeCode.DateTime:
            Result = this.ToDateTime(AProvider);
            break;
          case System.TypeCode.Decimal:
            Result = this.ToDecimal(AProvider);
            break;
          case System.TypeCode.Double:
            Result = this.ToDouble(AProvider);
            break;
          case System.TypeCode.Empty: {
              Result = null;
              break;
            }
          case System.TypeCode.Int16:
            Result = this.ToInt16(AProvider);
            break;
          case System.TypeCode.Int32:
            Result = this.ToInt32(AProvider);
            break;
          case System.TypeCode.Int64:
            Result = this.ToInt64(AProvider);
            break;
          case System.TypeCode.SByte:
            Result = this.ToSByte(AProvider);
            break;
          case System.TypeCode.Single:
            Result = this.ToSingle(AProvider);
            break;
          case System.TypeCode.String:
            Result = (Object)((String)this.ToString(AProvider));
            break;
          case System.TypeCode.UInt16:
            Result = this.ToUInt16(AProvider);
            break;
          case System.TypeCode.UInt32:
            Result = this.ToUInt32(AProvider);
            break;
          case System.TypeCode.UInt64:
            Result = this.ToUInt64(AProvider);
            break;
          case System.TypeCode.Object: {
              if(!AType.IsInstanceOfType(this)) throw new InvalidCastException();
              break;
            }
          default: {
              throw new System.InvalidCastException();
            }
        }
        return Result;
      }
      /// <summary>
      /// The ulong cast rejects negatives and values above 65535 in one comparison.
      /// </summary>
      public ushort ToUInt16([In] global::System.IFormatProvider AProvider){
        ushort Result;
        long LValue;
        LValue = Elrevia.Delphi.System.Unit.Round(ToDouble(AProvider));
        if (((ulong)LValue) > 65535) throw new System.Exception("Range Check Error");
        Result = ((ushort)LValue);
        return Result;
      }
      /// <summary>
      /// Uses the same single ulong comparison, with 4294967295 as the limit.
      /// </summary>
      public uint ToUInt32([In] global::System.IFormatProvider AProvider){
        uint Result;
        long LValue;
        LValue = Elrevia.Delphi.System.Unit.Round(ToDouble(AProvider));
        if (((ulong)LValue) > 4294967295UL) throw new System.Exception("Range Check Error");
        Result = ((uint)LValue);
        return Result;
      }
      /// <summary>
      /// Hands the DateTime from ToDateTime directly to Convert.ToUInt64, instead of rounding the
      /// OLE Automation date as the other integer conversions do.
      /// </summary>
      public ulong ToUInt64([In] global::System.IFormatProvider AProvider){
        ulong Result;
        Result = Convert.ToUInt64(this.ToDateTime(AProvider));
        return Result;
      }
  }
}
