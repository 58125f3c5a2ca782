using System.ComponentModel;
using Elrevia.Vcl.Db;

namespace Elrevia.Vcl.ADONETDb
{
  public partial class TADONETIntegerField
  {
    /// <summary>An integer field until its definition gives another whole-number type, with that type's limits.</summary>
    public TADONETIntegerField(Component AOwner) : base(AOwner)
    {
      SetFieldType(TFieldType.ftInteger);
    }
  }

  public partial class TADONETFloatField
  {
    /// <summary>A float field of 15 digits (the published default) until its definition gives a currency or BCD type.</summary>
    public TADONETFloatField(Component AOwner) : base(AOwner)
    {
      base.SetDataType(TFieldType.ftFloat);
      precisionDigits = 15;
    }
  }
}
