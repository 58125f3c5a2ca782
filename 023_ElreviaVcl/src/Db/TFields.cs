/*
 * Class reference for TFields, with no parent reference set. The static constructor creates the
 * shared Instance and then forces TFields' static constructor, so the target type is initialized
 * once the reference is first used. CreateInstance builds a TFields for the given TDataSet.
 */
using System;
using Elrevia.Vcl.Contnrs;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.SysUtils;
using Elrevia.Delphi.System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Elrevia.Vcl.Variants;

namespace Elrevia.Vcl.Db
{
    public partial class TFields : System.IDisposable
    {
        #region Nested type: FieldsFactory
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class FieldsFactory : Elrevia.Delphi.System.ClassReference
        {
            public static FieldsFactory Instance;
            public FieldsFactory()
            {
                FInstanceTypeHandle = typeof(Elrevia.Vcl.Db.TFields).TypeHandle;
            }
            // Function Init(ADataSet: TDataSet): TFields;
            static FieldsFactory()
            {
                Instance = new Elrevia.Vcl.Db.TFields.FieldsFactory();
                RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.TFields).TypeHandle);
            }
            /// <summary>
            /// Virtual, so a derived reference can return a subclass of TFields.
            /// </summary>
            public virtual object CreateInstance(Elrevia.Vcl.Db.TDataSet ADataSet)
            { return new Elrevia.Vcl.Db.TFields(ADataSet); }
        }
        #endregion

    }
}
