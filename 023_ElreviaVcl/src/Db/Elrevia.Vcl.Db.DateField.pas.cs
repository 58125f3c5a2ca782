/*
 * Narrows the date-time field to the ftDate type with a reported data size of 4 bytes, and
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
    public partial class TDateField: TDateTimeField
    {
        /// <summary>
        /// The inherited GetDefaultWidth doubles this size and adds 2, so a date field defaults to
        /// a width of 10.
        /// </summary>
        protected internal override Int32 GetDataSize() {
            Int32 _result;
            _result = 4;
            return _result;
        }
        /// <summary>
        /// The base constructor sets ftDateTime first and this call replaces it. That switches
        /// GetText to ShortDateFormat and SetAsString to StrToDate.
        /// </summary>
        public TDateField( Component AOwner):base( AOwner ) {
            SetDataType(TFieldType.ftDate);
        }
static TDateField() {
  RuntimeHelpers.RunClassConstructor(typeof(Unit) .TypeHandle);
}
[ComVisibleAttribute(false)]
[CLSCompliantAttribute(false)]
public partial class DateFieldFactory: TDateTimeField.DateTimeFieldFactory {
public DateFieldFactory() {
  FInstanceTypeHandle = typeof(TDateField) .TypeHandle;
  FClassParent =  TDateTimeField.DateTimeFieldFactory.FInstance;
}
           public static DateFieldFactory FInstance;
           static DateFieldFactory() {
            FInstance = new DateFieldFactory();
  RuntimeHelpers.RunClassConstructor(typeof(TDateField) .TypeHandle);
}
public override object CreateField(Component AOwner)
   { return new TDateField(AOwner); }
        }
    }
}
