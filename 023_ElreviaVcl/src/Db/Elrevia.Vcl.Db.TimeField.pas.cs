/*
 * Narrows the date-time field to the ftTime type with a reported data size of 4 bytes, and
 * supplies a factory parented on DateTimeFieldFactory.FInstance.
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
    public partial class TTimeField: TDateTimeField
    {
        /// <summary>
        /// The inherited GetDefaultWidth turns this into (4 &lt;&lt; 1) + 2 = 10.
        /// </summary>
        protected internal override Int32 GetDataSize() {
            Int32 _result;
            _result = 4;
            return _result;
        }
        /// <summary>
        /// Replacing ftDateTime makes GetText default to LongTimeFormat and makes SetAsString parse
        /// with StrToTime.
        /// </summary>
        public TTimeField( Component AOwner):base( AOwner ) {
            SetDataType(TFieldType.ftTime);
        }
static TTimeField() {
  RuntimeHelpers.RunClassConstructor(typeof(Unit) .TypeHandle);
}
[CLSCompliantAttribute(false)]
[ComVisibleAttribute(false)]
public partial class TimeFieldFactory: TDateTimeField.DateTimeFieldFactory {
public TimeFieldFactory() {
  FInstanceTypeHandle = typeof(TTimeField) .TypeHandle;
  FClassParent =  TDateTimeField.DateTimeFieldFactory.FInstance;
}
           public static TimeFieldFactory FInstance;
           static TimeFieldFactory() {
            FInstance = new TimeFieldFactory();
  RuntimeHelpers.RunClassConstructor(typeof(TTimeField) .TypeHandle);
}
/// <summary>
/// Returns a new time field owned by AOwner.
/// </summary>
public override object CreateField(Component AOwner)
   { return new TTimeField(AOwner); }
        }
    }
}
