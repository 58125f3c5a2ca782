/*
 * Stores a currency value as an 8-byte scaled integer in the record buffer and converts it to and
 * from BCD, float, integer, string and variant forms. The getters shown read through GetValue,
 * which loads those 8 bytes into a Currency. The setters shown write through SetAsCurrency, which
 * checks the optional MinValue/MaxValue range and writes the 8 bytes back. GetText picks either a
 * format string or a built-in float format, depending on whether the text is for display or
 * editing. Precision is clamped to 0..32 and may change only while the dataset is inactive; the
 * nested factory rejects sizes above 32.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.DBConsts;
using Elrevia.Vcl.FMTBcd;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Variants;
using Unit = Elrevia.Vcl.Db.Unit;

namespace Elrevia.Vcl.Db {
  public partial class TBCDField : TNumericField {
    /// <summary>
    /// Notifies only when the flag actually flips, so assigning the same value again does nothing.
    /// </summary>
    internal void SetCurrency(bool Value) {
      if (this.FCurrency != Value) {
        this.FCurrency = Value;
        this.PropertyChanged(false);
      }
    }

    /// <summary>
    /// Both bound setters recompute FHasRange, so the next SetAsCurrency uses the new limits.
    /// </summary>
    internal void SetMaxValue(
      Currency Value) {
      this.FMaxValue = Value;
      this.UpdateCheckRange();
    }

    internal void SetMinValue(
      Currency Value) {
      this.FMinValue = Value;
      this.UpdateCheckRange();
    }

    /// <summary>
    /// CheckInactive runs before anything changes, so setting Precision on an open dataset fails
    /// with the old value intact.
    /// </summary>
    internal void SetPrecision(int Value) {
      if (this.DataSet != null) {
        this.DataSet.CheckInactive();
      }
      // Out-of-range values are clamped, not rejected: -5 becomes 0 and 40 becomes 32.
      if (Value < 0) {
        Value = 0;
      }
      if (Value > 32) {
        Value = 32;
      }
      if (this.FPrecision != Value) {
        this.FPrecision = Value;
        this.PropertyChanged(false);
      }
    }

    /// <summary>
    /// Checking is on when either bound is non-zero. With both at 0, nothing is rejected. Setting
    /// only MaxValue to 100 leaves MinValue at 0, so -1 and 150 are both refused.
    /// </summary>
    internal void UpdateCheckRange() {
      this.FHasRange = this.FMinValue != (Currency)0 || this.FMaxValue != (Currency)0;
    }

    protected internal override void CopyData(
      IntPtr Source,
      IntPtr Dest) {
      // Copies exactly the 8 bytes of the scaled-integer form.
      Marshal.WriteInt64(
        Dest,
        Marshal.ReadInt64(Source));
    }

    protected internal override TBcd GetAsBCD() {
      TBcd result = default;
      Currency D = default;
      // A null field yields an empty BCD rather than a BCD zero.
      if (!this.GetValue(ref D)) {
        result = TBcd.Empty();
        result.CloneDigits();
      }
      else {
        result = (TBcd)D;
        result.CloneDigits();
      }
      return result;
    }

    protected internal override Currency GetAsCurrency() {
      Currency result = default;
      // Null reads as 0 here, whereas GetAsString gives "" and GetAsVariant gives Null.
      if (!this.GetValue(ref result)) {
        result = (Currency)0;
      }
      return result;
    }

    protected internal override double GetAsFloat() {
      double result;
      result = (double)GetAsCurrency();
      return result;
    }

    protected internal override int GetAsInteger() {
      int result;
      // The value is rounded rather than truncated, so 2.7 gives 3.
      result = (int)Currency.op_Round(this.GetAsCurrency());
      return result;
    }

    protected internal override string GetAsString() {
      Currency TheValue = default;
      if (this.GetValue(ref TheValue)) {
        return SysUtils.Unit.CurrToStr(TheValue);
      }
      else {
        return "";
      }
    }

    [return: Elrevia.Vcl.Variants.Variant]
    protected internal override object GetAsVariant() {
      object result;
      Currency Buffer = default;
      if (this.GetValue(ref Buffer)) {
        result = VariantHelper.op_Implicit(Buffer);
      }
      else {
        result = Elrevia.Vcl.Variants.Unit.Null();
      }
      return result;
    }

    protected internal override int GetDataSize() {
      int result;
      result = 34;
      return result;
    }

    protected internal override int GetDefaultWidth() {
      int result;
      // The width is Precision plus one, so Precision 10 gives 11; Precision 0 falls back to the
      // inherited width.
      if (this.FPrecision > 0) {
        result = checked(this.FPrecision + 1);
      }
      else {
        result = base.GetDefaultWidth();
      }
      return result;
    }

    protected internal override void GetText(
          ref string Text,
          bool DisplayText) {
      try {
        Currency Buffer = default;
        if (this.GetValue(ref Buffer)) {
          // Display text, or edit text when EditFormat is empty, uses DisplayFormat; otherwise
          // EditFormat is used.
          var U = DisplayText || Elrevia.Delphi.System.Unit.CompareString(this.EditFormat, "") == 0 ? this.DisplayFormat : this.EditFormat;
          // With no format string, currency fields use the currency format for display and fixed
          // format for editing, both with CurrencyDecimals digits. Other fields use the general
          // format.
          if (Elrevia.Delphi.System.Unit.CompareString(U, "") == 0) {
            TFloatFormat Format;
            int Decimals;
            if (this.FCurrency) {
              if (DisplayText) {
                Format = TFloatFormat.ffCurrency;
              }
              else {
                Format = TFloatFormat.ffFixed;
              }
              Decimals = SysUtils.Unit.CurrencyDecimals;
            }
            else {
              Format = TFloatFormat.ffGeneral;
              Decimals = 0;
            }
            Text = SysUtils.Unit.CurrToStrF(Buffer, Format, Decimals);
          }
          else {
            Text = SysUtils.Unit.FormatCurr(U, Buffer);
          }
        }
        else {
          Text = "";
        }
      }
      catch (Exception) {
        // Any exception while formatting is caught and the overflow message becomes the text, so
        // GetText does not propagate it.
        Text = Elrevia.Delphi.System.Unit.ResStringConst(
          typeof(Elrevia.Vcl.DBConsts.Unit),
          "Elrevia.Vcl.DBConsts:SBcdOverflow");
      }
    }

    /// <summary>
    /// Reads through an 8-byte unmanaged buffer that is freed in finally. Value is left untouched
    /// when GetData reports no data, which is why callers initialize it first.
    /// </summary>
    protected internal bool GetValue(ref Currency Value) {
      bool result;
      var Buffer = Marshal.AllocHGlobal(8);
      try {
        result = this.GetData(Buffer, false);
        if (result) {
          // The stored int64 is the OLE Automation currency form, the value times 10000, so 123400
          // reads back as 12.34.
          Value = Currency.FromOACurrency(
              Marshal.ReadInt64(Buffer));
        }
      }
      finally {
        Marshal.FreeHGlobal(Buffer);
      }
      return result;
    }

    protected internal override void SetAsBCD(TBcd Value) {
      this.SetAsCurrency((Currency)Value);
    }

    protected internal override void SetAsCurrency(
      Currency Value) {
      // RangeError is called before the buffer is written. For example, with Min 0 and Max 100,
      // 150 triggers it.
      if (this.FHasRange && (Value < this.FMinValue || Value > this.FMaxValue)) {
        this.RangeError((double)Value, (double)this.FMinValue, (double)this.FMaxValue);
      }
      var Buffer = Marshal.AllocHGlobal(8);
      try {
        // Writes the scaled form, so 12.34 is stored as 123400.
        Marshal.WriteInt64(Buffer, Value.ToOACurrency());
        this.SetData(Buffer, false);
      }
      finally {
        Marshal.FreeHGlobal(Buffer);
      }
    }

    protected internal override void SetAsFloat(double Value) {
      // The float, integer and BCD setters all go through SetAsCurrency and so share its range
      // check.
      this.SetAsCurrency((Currency)Value);
    }

    protected internal override void SetAsInteger(int Value) {
      this.SetAsCurrency((Currency)Value);
    }

    protected internal override void SetAsString(string Value) {
      // An empty string clears the field to null instead of being parsed.
      if (Elrevia.Delphi.System.Unit.CompareString(Value, "") == 0) {
        this.Clear();
        return;
      }
      Currency TheValue;
      // Text that TryStrToCurr cannot parse raises SInvalidFloatValue with the text and the
      // field's display name.
      if (!SysUtils.Unit.TryStrToCurr(Value, out TheValue)) {
        Unit.DatabaseErrorFmt(
          Elrevia.Delphi.System.Unit.ResStringConst(
            typeof(Elrevia.Vcl.DBConsts.Unit),
            "Elrevia.Vcl.DBConsts:SInvalidFloatValue"),
          new object[]{ Value, this.DisplayName }
          , null);
      }
      this.SetAsCurrency(TheValue);
    }

    protected internal override void SetVarValue(
          [Elrevia.Vcl.Variants.Variant] object Value) {
      this.SetAsCurrency(VariantHelper.op_Implicit(Value));
    }

    public override bool IsValidChar(char InputChar) {
      bool result = base.IsValidChar(InputChar);
      if (!result) {
        // Adds the current DecimalSeparator to whatever the inherited check allows.
        result = Elrevia.Delphi.System.Unit.CompareString(
          Elrevia.Delphi.System.Unit.CharToString(InputChar),
          SysUtils.Unit.DecimalSeparator) == 0;
      }
      return result;
    }

    [System.ComponentModel.Browsable(false)]
    public Currency Value {
      get {
        return this.GetAsCurrency();
      }
      set {
        this.SetAsCurrency(value);
      }
    }

    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue(false)]
    public bool currency {
      get {
        return this.FCurrency;
      }
      set {
        this.SetCurrency(value);
      }
    }

    [System.ComponentModel.Browsable(true)]
    public Currency MaxValue {
      get {
        return this.FMaxValue;
      }
      set {
        this.SetMaxValue(value);
      }
    }

    [System.ComponentModel.Browsable(true)]
    public Currency MinValue {
      get {
        return this.FMinValue;
      }
      set {
        this.SetMinValue(value);
      }
    }

    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue(((int)0))]
    public int Precision {
      get {
        return this.FPrecision;
      }
      set {
        this.SetPrecision(value);
      }
    }

    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue(((int)4))]
    public new int Size {
      get {
        return base.Size;
      }
      set {
        base.Size = value;
      }
    }

    static TBCDField() {
      // Forces the Db unit's class constructor to run before this class is used.
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
    }

    [System.CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class BcdFieldFactory : TNumericField.NumericFieldFactory {
      public BcdFieldFactory() {
        this.FInstanceTypeHandle = typeof(TBCDField).TypeHandle;
        // Links to the numeric factory, matching the TNumericField base class.
        this.FClassParent = TNumericField.NumericFieldFactory.Instance;
      }

      public static BcdFieldFactory Instance;
      static BcdFieldFactory() {
        // Instance is assigned before TBCDField's class constructor is forced to run.
        Instance = new TBCDField.BcdFieldFactory();
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBCDField).TypeHandle);
      }

      protected internal override void CheckTypeSize(int Value) {
        // Sizes above 32 are rejected, the same limit that SetPrecision clamps to.
        if (Value > 32) {
          Unit.DatabaseError(
            Elrevia.Delphi.System.Unit.ResStringConst(
              typeof(Elrevia.Vcl.DBConsts.Unit),
              "Elrevia.Vcl.DBConsts:SInvalidFieldSize")
            , null);
        }
      }

      public override object CreateField(Component AOwner) {
        return new TBCDField(AOwner);
      }
    }
  }
}
