/*
 * Declares a blob field typed ftMemo that transliterates by default and widens character
 * validation for Far East locales. It also supplies a factory parented on BlobFieldFactory.oi.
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
    public partial class TMemoField: TBlobField
    {
        public TMemoField( Component AOwner):base( AOwner ) {
            SetDataType(TFieldType.ftMemo);
            // Assigned through the re-declared property, which forwards to the base setter.
            Transliterate = true;
        }
        /// <summary>
        /// When the base rejects a character and SysLocale.FarEast is set, any character above code
        /// 255 is accepted. Other locales keep only the characters the base allows.
        /// </summary>
        public override bool IsValidChar( char InputChar) {
            bool _result;
            _result = base.IsValidChar( InputChar );
            if (! _result &&
                SysUtils.Unit.SysLocale.FarEast)
                _result = (int)InputChar > 255 ;
            return _result;
        }
        [Browsable(true),DefaultValue((short)(-1))]
        public bool Transliterate { get { return base.Transliterate; } set { base.Transliterate = value; } }
static TMemoField() {
  RuntimeHelpers.RunClassConstructor(typeof(Unit) .TypeHandle);
}
[CLSCompliantAttribute(false)]
[ComVisibleAttribute(false)]
public partial class MemoFieldFactory: TBlobField.BlobFieldFactory {
public MemoFieldFactory() {
  FInstanceTypeHandle = typeof(TMemoField) .TypeHandle;
  FClassParent =  TBlobField.BlobFieldFactory.oi;
}
           public static MemoFieldFactory FInstance;
           static MemoFieldFactory() {
            FInstance = new MemoFieldFactory();
  RuntimeHelpers.RunClassConstructor(typeof(TMemoField) .TypeHandle);
}
/// <summary>
/// Each call builds a new memo field owned by AOwner.
/// </summary>
public override object CreateField(Component AOwner)
   { return new TMemoField(AOwner); }
        }
    }
}
