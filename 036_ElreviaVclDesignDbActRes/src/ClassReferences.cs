// The class references of the package's editors, named as its Register names them: each creates its editor for the
// IDE, and its one instance is the static field beside it.
using System.ComponentModel;
using Elrevia.Vcl.Design.DesignEditors;
using Elrevia.Vcl.Design.DesignIntf;

namespace Elrevia.Vcl.Design.DbCtrlsReg
{
    internal partial class TDBGridColumnsProperty
    {
        public class b : TClassProperty.ClassPropertyClassRef
        {
            public static b g = new b();
            public b() { FInstanceTypeHandle = typeof(TDBGridColumnsProperty).TypeHandle; FClassParent = TClassProperty.ClassPropertyClassRef.ClassValue; }
        }
    }

    internal partial class TColumnDataFieldProperty
    {
        public class c : FldProp.TDBStringProperty.DBStringPropertyFactory
        {
            public static c h = new c();
            public c() { FInstanceTypeHandle = typeof(TColumnDataFieldProperty).TypeHandle; FClassParent = FldProp.TDBStringProperty.DBStringPropertyFactory.ClassValue; }
        }
    }

    internal partial class TDBImageEditor
    {
        public class d : TDefaultEditor.DefaultEditorClassRef
        {
            public static d i = new d();
            public d() { FInstanceTypeHandle = typeof(TDBImageEditor).TypeHandle; FClassParent = TDefaultEditor.DefaultEditorClassRef.ClassValue; }
        }
    }

    internal partial class TDBGridEditor
    {
        public class e : TComponentEditor.ComponentEditorClassRef
        {
            public static e j = new e();
            public e() { FInstanceTypeHandle = typeof(TDBGridEditor).TypeHandle; FClassParent = TComponentEditor.ComponentEditorClassRef.ClassValue; }
        }
    }
}
