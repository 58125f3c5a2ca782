/*
 * Base for numeric fields. It holds the display and edit format strings, right-aligns values by
 * default, and reports out-of-range values as a formatted database error. The format setters
 * notify only when the text actually changes. The nested factory is the parent that the BCD-field
 * factory links to.
 */
using System;
using System.ComponentModel;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.SysUtils;
using Unit = Elrevia.Vcl.Db.Unit;

namespace Elrevia.Vcl.Db {
  public partial class TNumericField : TField {
    protected internal void RangeError(
      [Extended] double Value,
      [Extended] double Min,
      [Extended] double Max) {
      // The message arguments are, in order, the rejected value, the field's display name, the
      // minimum and the maximum.
      Unit.DatabaseErrorFmt(
        Elrevia.Delphi.System.Unit.ResStringConst(
          typeof(Elrevia.Vcl.DBConsts.Unit),
          "Elrevia.Vcl.DBConsts:SFieldRangeError"),
        new object[]{ Value, this.DisplayName, Min, Max }
        , null);
    }

    protected internal void SetDisplayFormat(
      string Value) {
      // CompareString equality skips the notification when the same format is assigned again.
      if (Elrevia.Delphi.System.Unit.CompareString(this.FDisplayFormat, Value) != 0) {
        this.FDisplayFormat = Value;
        this.PropertyChanged(false);
      }
    }

    protected internal void SetEditFormat(string Value) {
      if (Elrevia.Delphi.System.Unit.CompareString(this.FEditFormat, Value) != 0) {
        this.FEditFormat = Value;
        this.PropertyChanged(false);
      }
    }

    public TNumericField(Component AOwner)
      : base(AOwner) {
      // New numeric fields start right-justified, which is the default that the Alignment property
      // declares.
      this.Alignment = TAlignment.taRightJustify;
    }

    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue(((TAlignment)1))]
    public new TAlignment Alignment {
      get {
        return base.Alignment;
      }
      set {
        base.Alignment = value;
      }
    }

    [System.ComponentModel.Browsable(true)]
    public string DisplayFormat {
      get {
        return this.FDisplayFormat;
      }
      set {
        this.SetDisplayFormat(value);
      }
    }

    [System.ComponentModel.Browsable(true)]
    public string EditFormat {
      get {
        return this.FEditFormat;
      }
      set {
        this.SetEditFormat(value);
      }
    }

    static TNumericField() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
    }

    [System.CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class NumericFieldFactory : TField.FieldClass {
      public NumericFieldFactory() {
        this.FInstanceTypeHandle = typeof(TNumericField).TypeHandle;
        this.FClassParent = TField.FieldClass.Instance;
      }

      public static NumericFieldFactory Instance;
      static NumericFieldFactory() {
        // Instance is assigned before the TNumericField class constructor is forced to run.
        Instance = new TNumericField.NumericFieldFactory();
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TNumericField).TypeHandle);
      }

      public override object CreateField(Component AOwner) {
        return new TNumericField(AOwner);
      }
    }
  }
}
