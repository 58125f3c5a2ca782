/*
 * Declares an integer field that differs from its base only in the ftAutoInc data type, plus a
 * factory that builds it. Loading the factory runs the field's class constructor, which in turn
 * runs the class constructor of Unit.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Variants;
using Elrevia.Vcl.DBConsts;
namespace Elrevia.Vcl.Db
{
    public partial class TAutoIncField: TIntegerField
    {
        public TAutoIncField( Component AOwner):base( AOwner ) {
            SetDataType(TFieldType.ftAutoInc);
        }
static TAutoIncField() {
  RuntimeHelpers.RunClassConstructor(typeof(Unit) .TypeHandle);
}
[ComVisibleAttribute(false)]
[CLSCompliantAttribute(false)]
public partial class AutoIncFieldFactory: TIntegerField.IntegerFieldFactory {
/// <summary>
/// Records the produced type and links the parent factory through IntegerFieldFactory.ok.
/// </summary>
public AutoIncFieldFactory() {
  FInstanceTypeHandle = typeof(TAutoIncField) .TypeHandle;
  FClassParent =  TIntegerField.IntegerFieldFactory.ok;
}
           public static AutoIncFieldFactory FInstance;
           static AutoIncFieldFactory() {
            FInstance = new AutoIncFieldFactory();
  RuntimeHelpers.RunClassConstructor(typeof(TAutoIncField) .TypeHandle);
}
/// <summary>
/// Each call returns a new field owned by AOwner.
/// </summary>
public override object CreateField(Component AOwner)
   { return new TAutoIncField(AOwner); }
        }
    }
}
