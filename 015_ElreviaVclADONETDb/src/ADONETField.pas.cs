/*
 * Field reads go through GetData, which asks the owning dataset, cast to TCustomADONETConnector,
 * for the value, except while an OnValidate handler runs, when it returns the value held in
 * BufferedValue instead. SetData stores the new value there before passing it to the connector and
 * clears it afterwards, so a ValidateValue call made during that write sees the pending value.
 * GetIsNull, GetAsVariant and Clear build on these two methods.
 */
using Elrevia.Delphi;
using System.Runtime.CompilerServices;

namespace Elrevia.Vcl.ADONETDb
{
  public partial class TADONETField : Elrevia.Vcl.Db.TField
  {
    internal System.Object BufferedValue;
    internal System.Boolean IsValidating;
    
    internal void ValidateValue(System.Object value)
    {
      if (base.get_OnValidate() != null)
      {
        // A value already buffered, as during SetData, is kept rather than replaced by the
        // argument, and the previous buffer is restored in the finally block.
        System.Object previous = this.BufferedValue;
        if (this.BufferedValue == null)
          this.BufferedValue = value;
        this.IsValidating = true;
        try
        {
          base.get_OnValidate()(this);
        }
        finally
        {
          this.IsValidating = false;
          this.BufferedValue = previous;
        }
      }
    }
    
    protected internal override System.Boolean GetIsNull()
    {
      System.Object b = default(System.Object);
      // The fetched value is discarded; only whether data was present matters.
      return !this.GetData(ref b);
    }
    
    [return: Elrevia.Vcl.Variants.Variant]
    protected internal override System.Object GetAsVariant()
    {
      System.Object b = default(System.Object);
      if (this.GetData(ref b))
        return b;
      else
        return Elrevia.Vcl.Variants.Unit.Null();
    }
    
    public override void Clear()
    {
      // Clearing writes a null value through SetData.
      this.SetData(default(System.Object));
    }
    
    public System.Boolean GetData(ref System.Object Value)
    {
      if (base.DataSet == null)
        Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SDataSetMissing"), new System.Object[] {base.DisplayName}, (System.ComponentModel.Component)null);
      if (this.IsValidating)
      {
        Value = this.BufferedValue;
        // Both null and DBNull count as no data, so either gives false.
        return Value != null && !(Value is System.DBNull);
      }
      else
        return (base.DataSet as TCustomADONETConnector).GetFieldData(this, ref Value);
    }
    
    public void SetData(System.Object Value)
    {
      if (base.DataSet == null)
        Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SDataSetMissing"), new System.Object[] {base.DisplayName}, (System.ComponentModel.Component)null);
      this.BufferedValue = Value;
      try
      {
        (base.DataSet as TCustomADONETConnector).SetFieldData(this, Value);
      }
      finally
      {
        // Reset even if the connector throws, so a later ValidateValue does not reuse a stale
        // pending value.
        this.BufferedValue = null;
      }
    }
    
    public TADONETField(System.ComponentModel.Component AOwner) : base(AOwner)
    {
    }
    
    static TADONETField()
    {
      // Forces Unit's static constructor to run before this class is used.
      RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
    }
  }
}
