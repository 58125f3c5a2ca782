/*
 * Specialises the float field to the ftCurrency type and sets its currency flag on construction,
 * so TFloatField.GetText formats values with currency or fixed rules. It also supplies a factory
 * parented on FloatFieldFactory.FInstance.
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
    public partial class TCurrencyField: TFloatField
    {
        public TCurrencyField( Component AOwner):base( AOwner ) {
            SetDataType(TFieldType.ftCurrency);
            // Assigned directly rather than through SetCurrency, so no PropertyChanged call is
            // made during construction.
            FCurrency = true;
        }
        /// <summary>
        /// Re-declares the inherited currency property with its own DefaultValue attribute; both
        /// get and set forward to the base.
        /// </summary>
        [Browsable(true),DefaultValue((short)(-1))]
        public bool currency { get { return base.currency; } set { base.currency = value; } }
static TCurrencyField() {
  RuntimeHelpers.RunClassConstructor(typeof(Unit) .TypeHandle);
}
[ComVisibleAttribute(false)]
[CLSCompliantAttribute(false)]
public partial class CurrencyFieldFactory: TFloatField.FloatFieldFactory {
public CurrencyFieldFactory() {
  FInstanceTypeHandle = typeof(TCurrencyField) .TypeHandle;
  FClassParent =  TFloatField.FloatFieldFactory.FInstance;
}
           public static CurrencyFieldFactory FInstance;
           static CurrencyFieldFactory() {
            FInstance = new CurrencyFieldFactory();
  RuntimeHelpers.RunClassConstructor(typeof(TCurrencyField) .TypeHandle);
}
public override object CreateField(Component AOwner)
   { return new TCurrencyField(AOwner); }
        }
    }
}
