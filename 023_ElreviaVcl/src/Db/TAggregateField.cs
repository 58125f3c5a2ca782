/*
 * Holds an aggregate's settings (expression, grouping level, index name, activity and display
 * formatting) and turns the dataset's computed aggregate value into text. Setters that affect
 * computation store the new value and call Reset, which asks the owning dataset to recompute the
 * aggregate between its designer's BeginDesign and EndDesign; if Reset throws, the setter rolls
 * its field back and rethrows. Display-only setters call PropertyChanged(false) instead. The value
 * itself is not cached: GetAsString, GetAsVariant and GetText read DataSet.GetAggregateValue(this)
 * on each call.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Contnrs;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Variants;

namespace Elrevia.Vcl.Db
{
  public partial class TAggregateField : TField
  {
    /// <summary>
    /// Changed only through SetActive, which clears it when Reset fails.
    /// </summary>
    private bool FActive;
    private bool FCurrency;
    private string FDisplayName;
    private string FDisplayFormat;
    private int FGroupingLevel;
    private object FHandle;
    /// <summary>
    /// Kept within 2..15 by SetPrecision and set to 15 by the constructor.
    /// </summary>
    private int FPrecision;
    /// <summary>
    /// Selects the formatting branch in GetText; its setter calls neither Reset nor
    /// PropertyChanged.
    /// </summary>
    private TFieldType FResultType;
    private string FExpression;
    private string FIndexName;

    internal virtual void SetHandle(object Value)  { this.FHandle = Value; }
    internal void SetActive(bool Value)
    {
      // Equal values return early, so reassigning the current state triggers no recompute.
      if (Value != this.FActive)
      {
        this.FActive = Value;
        try
        {
          Reset();
        }
        catch (System.Exception e)
        {
          // RuntimeWrappedException is unwrapped so the static field receives the thrown object
          // itself, even when it is not a System.Exception; the bare throw then rethrows e with
          // its stack trace intact.
          object exceptionObject = e is RuntimeWrappedException ? ((RuntimeWrappedException)e).WrappedException : e;
          Elrevia.Delphi.System.Unit.__n27183e02080b4dd4d85181a9 = exceptionObject;
          // The flag is forced to false rather than restored: a failed activation leaves the field
          // inactive, and a failed switch from true to false also ends false.
          this.FActive = false;
          throw;
        }
      }
    }
    internal virtual object GetHandle()  { return this.FHandle; }
    /// <summary>
    /// Changes GroupingLevel; the old level is restored if Reset
    /// fails, then the exception is rethrown.
    /// </summary>
    internal void SetGroupingLevel(int Value)
    {
      if (Value != this.FGroupingLevel)
      {
        int oldValue = this.FGroupingLevel;
        try
        {
          // The new level is already in place while Reset runs, so ResetAggField sees it; oldValue
          // lets the catch undo the change.
          this.FGroupingLevel = Value;
          Reset();
        }
        catch (System.Exception e)
        {
          object exceptionObject = e is RuntimeWrappedException ? ((RuntimeWrappedException)e).WrappedException : e;
          Elrevia.Delphi.System.Unit.__n27183e02080b4dd4d85181a9 = exceptionObject;
          this.FGroupingLevel = oldValue;
          throw;
        }
      }
    }
    /// <summary>
    /// Changes IndexName; a failed Reset puts the previous name back
    /// before rethrowing.
    /// </summary>
    internal void SetIndexName(string Value)
    {
      string oldValue = null;
      // Nothing happens unless __n5c13c701d68c16d38d30a747 returns nonzero for the new and current
      // names.
      if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(Value, this.FIndexName) != 0)
      {
        try
        {
          // Read as the first statement in the try, so oldValue is set before anything there can
          // throw.
          oldValue = this.FIndexName;
          this.FIndexName = Value;
          Reset();
        }
        catch (System.Exception e)
        {
          object exceptionObject = e is RuntimeWrappedException ? ((RuntimeWrappedException)e).WrappedException : e;
          Elrevia.Delphi.System.Unit.__n27183e02080b4dd4d85181a9 = exceptionObject;
          this.FIndexName = oldValue;
          throw;
        }
      }
    }
    /// <summary>
    /// Changes Expression; a failed Reset restores the previous
    /// expression before rethrowing.
    /// </summary>
    internal void SetExpression(string Value)
    {
      string oldValue = null;
      if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(Value, this.FExpression) != 0)
      {
        try
        {
          oldValue = this.FExpression;
          this.FExpression = Value;
          Reset();
        }
        catch (System.Exception e)
        {
          object exceptionObject = e is RuntimeWrappedException ? ((RuntimeWrappedException)e).WrappedException : e;
          Elrevia.Delphi.System.Unit.__n27183e02080b4dd4d85181a9 = exceptionObject;
          this.FExpression = oldValue;
          throw;
        }
      }
    }
    internal void SetPrecision(int Value)
    {
      // Clamped before the comparison: setting 20 stores 15, setting 0 stores 2, and setting 99
      // while Precision is already 15 changes nothing and raises no PropertyChanged.
      if (Value < 2) Value = 2;
      if (Value > 15) Value = 15;
      if (this.FPrecision != Value)
      {
        this.FPrecision = Value;
        PropertyChanged(false);
      }
    }
    internal void SetCurrency(bool Value)
    {
      if (this.FCurrency != Value)
      {
        this.FCurrency = Value;
        PropertyChanged(false);
      }
    }
    // Function GetAsString: String
    protected internal override string GetAsString()
    { return Elrevia.Vcl.Variants.Unit.VarToStr(DataSet.GetAggregateValue(this)); }
    // Function GetAsVariant: OleVariant
    [return: Elrevia.Vcl.Variants.Variant()]
    protected internal override object GetAsVariant()
    { return DataSet.GetAggregateValue(this); }
    // Procedure GetText
    protected internal override void GetText(ref string Text, bool DisplayText)
    {
      // Text starts empty, so a null aggregate value yields an empty string; format stays null
      // unless a branch below picks one.
      string format = null;
      Text = "";
      object aggregateValue = DataSet.GetAggregateValue(this);
      if (!Elrevia.Vcl.Variants.Unit.VarIsNull(aggregateValue))
      {
        Elrevia.Vcl.SysUtils.TFloatFormat floatFormat;
        int digits;
        Elrevia.Delphi.System.TDateTime dateTime;
        // The outer branch uses FResultType, while the date/time branch below switches on DataType
        // instead.
        Elrevia.Vcl.Db.TFieldType resultType = FResultType;
        switch (resultType)
        {
          case Elrevia.Vcl.Db.TFieldType.ftFloat:
          case Elrevia.Vcl.Db.TFieldType.ftCurrency:
            {
              // When DisplayText is false, format stays null rather than taking DisplayFormat.
              if (DisplayText)
              {
                format = DisplayFormat;
              }
              // With no format (the check against "" returns 0), currency values use ffCurrency
              // for display and ffFixed for editing with CurrencyDecimals digits, other floats use
              // ffGeneral with 0 digits, and Precision is passed in both cases.
              if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(format, "") == 0)
              {
                if (currency)
                {
                  if (DisplayText)
                  {
                    floatFormat = Elrevia.Vcl.SysUtils.TFloatFormat.ffCurrency;
                  }
                  else
                  {
                    floatFormat = Elrevia.Vcl.SysUtils.TFloatFormat.ffFixed;
                  }
                  digits = Elrevia.Vcl.SysUtils.Unit.CurrencyDecimals;
                }
                else
                {
                  floatFormat = Elrevia.Vcl.SysUtils.TFloatFormat.ffGeneral;
                  digits = 0;
                }
                Text = Elrevia.Vcl.SysUtils.Unit.FloatToStrF(Elrevia.Vcl.Variants.VariantHelper.op_Implicit(aggregateValue), floatFormat, Precision, digits);
              }
              else
              {
                // A format string goes to FormatFloat, which bypasses Precision and the currency
                // flag.
                Text = Elrevia.Vcl.SysUtils.Unit.FormatFloat(format, Elrevia.Vcl.Variants.VariantHelper.op_Implicit(aggregateValue));
              }
            }
            break;
          case Elrevia.Vcl.Db.TFieldType.ftDate:
          case Elrevia.Vcl.Db.TFieldType.ftTime:
          case Elrevia.Vcl.Db.TFieldType.ftDateTime:
            {
              // Unlike the float branch, this tests the backing FDisplayFormat and only then reads
              // DisplayFormat.
              if (DisplayText && Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(FDisplayFormat, "") != 0)
              {
                format = DisplayFormat;
              }
              else
              {
                // Without a display format the default comes from DataType: dates use
                // ShortDateFormat, times LongTimeFormat, and date-times ShortDateFormat only when
                // the time part is 0, as for a midnight value; any other case leaves format null
                // for DateTimeToString.
                switch (DataType)
                {
                  case Elrevia.Vcl.Db.TFieldType.ftDate:
                    format = Elrevia.Vcl.SysUtils.Unit.ShortDateFormat;
                    break;
                  case Elrevia.Vcl.Db.TFieldType.ftTime:
                    format = Elrevia.Vcl.SysUtils.Unit.LongTimeFormat;
                    break;
                  case Elrevia.Vcl.Db.TFieldType.ftDateTime:
                    {
                      dateTime = Elrevia.Vcl.Variants.VariantHelper.op_Implicit(aggregateValue);
                      if (dateTime.Time() == 0)
                      {
                        format = Elrevia.Vcl.SysUtils.Unit.ShortDateFormat;
                      }
                    }
                    break;
                }
              }
              Elrevia.Vcl.SysUtils.Unit.DateTimeToString(ref Text, format, Elrevia.Vcl.Variants.VariantHelper.op_Implicit(aggregateValue));
            }
            break;
          default:
            {
              // Any other FResultType falls back to VarToStr.
              Text = Elrevia.Vcl.Variants.Unit.VarToStr(aggregateValue);
            }
            break;
        }
      }
    }
    /// <summary>
    /// Does nothing when there is no DataSet or the component is loading. Otherwise, when
    /// DataSet.fy is non-null, ResetAggField runs inside BeginDesign/EndDesign, and the finally
    /// pairs EndDesign even on failure so the exception reaches the calling setter's rollback. The
    /// else pairs with the inner if, so CheckInactive is called only when DataSet exists, loading
    /// is over and fy is null.
    /// </summary>
    protected internal void Reset()
    { if ((DataSet != null && ((int)Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this) & (int)(Elrevia.Vcl.Classes.TComponentState.csLoading)) == 0)) if (DataSet.fy != null)
      {
        DataSet.Designer.BeginDesign();
        try
        {
          DataSet.ResetAggField(this);
        }
        finally
        {
          DataSet.Designer.EndDesign();
        }
      }
      else DataSet.CheckInactive(); }
    /// <summary>
    /// Only a difference stores the value and raises PropertyChanged(false); no Reset is needed
    /// because GetText reads DisplayFormat on each call.
    /// </summary>
    protected internal void SetDisplayFormat([In]string Value)
    {
      if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(FDisplayFormat, Value) != 0)
      {
        FDisplayFormat = Value;
        PropertyChanged(false);
      }
    }
    /// <summary>
    /// Starts with DataType ftUnknown, ee set to fkAggregate and Precision 15, matching the
    /// DefaultValue(15) on Precision.
    /// </summary>
    public TAggregateField(System.ComponentModel.Component AOwner) : base(AOwner)
    {
      SetDataType(Elrevia.Vcl.Db.TFieldType.ftUnknown);
      eg = false;
      ee = Elrevia.Vcl.Db.TFieldKind.fkAggregate;
      FPrecision = 15;
    }
    #region Nested type: AggregateFieldFactory
    [ComVisibleAttribute(false)]
    [CLSCompliant(false)]
    public class AggregateFieldFactory : Elrevia.Vcl.Db.TField.FieldClass
    {
      public static AggregateFieldFactory Instance;
      public AggregateFieldFactory()
      {
        this.FInstanceTypeHandle = typeof(Elrevia.Vcl.Db.TAggregateField).TypeHandle;
        this.FClassParent = TField.FieldClass.Instance;
      }
      // Function Init(_: TComponent): TAggregateField;
      static AggregateFieldFactory()
      {
        Instance = new Elrevia.Vcl.Db.TAggregateField.AggregateFieldFactory();
        RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.TAggregateField).TypeHandle);
      }
      public override object CreateField(System.ComponentModel.Component AOwner)
      { return new Elrevia.Vcl.Db.TAggregateField(AOwner); }
    }
    #endregion

    [Browsable(true)]
    [DefaultValue((short)0)]
    public bool Active
    {
      get { return this.FActive;}
      set { SetActive(value);}
    }
    [Browsable(true)]
    [DefaultValue((short)0)]
    public bool currency
    {
      get { return this.FCurrency;}
      set { SetCurrency(value);}
    }
    /// <summary>
    /// A plain field: setting DisplayName neither resets the aggregate nor raises PropertyChanged.
    /// </summary>
    [Browsable(true)]
    public string DisplayName
    {
      get { return this.FDisplayName;}
      set { this.FDisplayName = value;}
    }
    [Browsable(true)]
    public string DisplayFormat
    {
      get { return this.FDisplayFormat;}
      [param: In]
      set { SetDisplayFormat(value);}
    }
    [Browsable(true)]
    public string Expression
    {
      get { return this.FExpression;}
      set { SetExpression(value);}
    }
    /// <summary>
    /// FieldKind and Visible re-declare the base members with their own Browsable and DefaultValue
    /// attributes; get and set pass straight through to base.
    /// </summary>
    [Browsable(true)]
    [DefaultValue((short)4)]
    public TFieldKind FieldKind
    {
      get { return base.FieldKind;}
      set { base.FieldKind = value;}
    }
    [Browsable(true)]
    [DefaultValue(0)]
    public int GroupingLevel
    {
      get { return this.FGroupingLevel;}
      set { SetGroupingLevel(value);}
    }
    [Browsable(true)]
    public string IndexName
    {
      get { return this.FIndexName;}
      set { SetIndexName(value);}
    }
    [Browsable(true)]
    [DefaultValue(15)]
    public int Precision
    {
      get { return this.FPrecision;}
      set { SetPrecision(value);}
    }
    [Browsable(true)]
    [DefaultValue((short)0)]
    public bool Visible
    {
      get { return base.Visible;}
      set { base.Visible = value;}
    }
    /// <summary>
    /// Goes through the virtual GetHandle/SetHandle, so a subclass can change how the handle is
    /// stored.
    /// </summary>
    [Browsable(false)]
    public object Handle
    {
      get { return GetHandle();}
      set { SetHandle(value);}
    }
    [Browsable(false)]
    public TFieldType ResultType
    {
      get { return this.FResultType;}
      set { this.FResultType = value;}
    }
    // Initialization section
    static TAggregateField()
    { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
  }
}
