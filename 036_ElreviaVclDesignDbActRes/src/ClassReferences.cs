// The class references of the package's editors, named as its Register names them: each creates its editor for the
// IDE, and its one instance is the static field beside it.
using System.ComponentModel;
using Elrevia.Vcl.Design.DesignEditors;
using Elrevia.Vcl.Design.DesignIntf;

namespace Elrevia.Vcl.Design.DbCtrlsReg
{
    internal partial class TDBGridColumnsProperty
    {
        /// <summary>
        /// b is the class reference of TDBGridColumnsProperty, derived from the class reference of
        /// TClassProperty so it can stand where that one is expected.
        /// </summary>
        public class b : TClassProperty.ClassPropertyClassRef
        {
            public static b g = new b();
            /// <summary>
            /// The type handle ties this reference to TDBGridColumnsProperty, and FClassParent
            /// points at TClassProperty's reference instance, which links the two in the chain of
            /// parents.
            /// </summary>
            public b() { FInstanceTypeHandle = typeof(TDBGridColumnsProperty).TypeHandle; FClassParent = TClassProperty.ClassPropertyClassRef.ClassValue; }
        }
    }

    internal partial class TColumnDataFieldProperty
    {
        public class c : FldProp.TDBStringProperty.__na871c5002a6046fdd953b105
        {
            public static c h = new c();
            /// <summary>
            /// The same pattern as above: the parent set here is the reference held on
            /// TDBStringProperty's nested reference class.
            /// </summary>
            public c() { FInstanceTypeHandle = typeof(TColumnDataFieldProperty).TypeHandle; FClassParent = FldProp.TDBStringProperty.__na871c5002a6046fdd953b105.__nb235c1e93c71e7796b98d39c; }
        }
    }

    internal partial class TDBImageEditor
    {
        public class d : TDefaultEditor.__nf1fa68e3a089feab30addd2b
        {
            public static d i = new d();
            /// <summary>
            /// The parent is TDefaultEditor's reference, so TDBImageEditor's chain runs through it.
            /// </summary>
            public d() { FInstanceTypeHandle = typeof(TDBImageEditor).TypeHandle; FClassParent = TDefaultEditor.__nf1fa68e3a089feab30addd2b.__nb235c1e93c71e7796b98d39c; }
        }
    }

    internal partial class TDBGridEditor
    {
        public class e : TComponentEditor.__nfce92e2b12d353066a465689
        {
            public static e j = new e();
            /// <summary>
            /// The parent is TComponentEditor's reference.
            /// </summary>
            public e() { FInstanceTypeHandle = typeof(TDBGridEditor).TypeHandle; FClassParent = TComponentEditor.__nfce92e2b12d353066a465689.__nb235c1e93c71e7796b98d39c; }
        }
    }
}
