/*
 * Declares a blob field typed ftGraphic and its factory. Apart from the data type, all behaviour
 * comes from TBlobField, and the factory is parented on BlobFieldFactory.oi.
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
    public partial class TGraphicField: TBlobField
    {
        public TGraphicField( Component AOwner):base( AOwner ) {
            SetDataType(TFieldType.ftGraphic);
        }
static TGraphicField() {
  RuntimeHelpers.RunClassConstructor(typeof(Unit) .TypeHandle);
}
[CLSCompliantAttribute(false)]
[ComVisibleAttribute(false)]
public partial class GraphicFieldFactory: TBlobField.BlobFieldFactory {
public GraphicFieldFactory() {
  FInstanceTypeHandle = typeof(TGraphicField) .TypeHandle;
  FClassParent =  TBlobField.BlobFieldFactory.oi;
}
           public static GraphicFieldFactory FInstance;
           /// <summary>
           /// Creates the single instance first and then runs TGraphicField's class constructor,
           /// which also runs the initialisation of Unit.
           /// </summary>
           static GraphicFieldFactory() {
            FInstance = new GraphicFieldFactory();
  RuntimeHelpers.RunClassConstructor(typeof(TGraphicField) .TypeHandle);
}
/// <summary>
/// Returns a new field owned by AOwner on each call.
/// </summary>
public override object CreateField(Component AOwner)
   { return new TGraphicField(AOwner); }
        }
    }
}
