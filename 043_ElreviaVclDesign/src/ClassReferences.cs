/*
 * Two global aliases, ClassReference and ClassRef, name the same ClassReference type for every
 * file of the package. Each editor class below gets a nested factory class that derives from the
 * factory of the editor's base class, so the factories form the same tree as the editors. A
 * factory's constructor stores the editor's type handle in FInstanceTypeHandle and points
 * FClassParent at the base factory's static instance. C# runs a class's static initializer before
 * its field is first read, so a child's constructor always finds its parent's instance already
 * built.
 */
global using ClassReference = Elrevia.Delphi.System.ClassReference;
// The class references of the package's editors, which its registrations and the packages built on it name:
// each creates its editor for the IDE; its static field is its one instance.
global using ClassRef = Elrevia.Delphi.System.ClassReference;
using System.ComponentModel;
using Elrevia.Vcl.Design.DesignEditors;
using Elrevia.Vcl.Design.DesignIntf;

namespace Elrevia.Vcl.Design.FldProp
{
    public partial class TDBStringProperty
    {
        /// <summary>
        /// This factory heads the database string editors. The data field, aggregate field, index
        /// name, index field names and lookup source and destination factories derive from it
        /// directly, and the list field, lookup field and lookup index factories derive from it
        /// through the data field factory.
        /// </summary>
        public class __na871c5002a6046fdd953b105 : TStringProperty.__n6641fd3fad43f804001c9f63
        {
            /// <summary>
            /// This field is built once, when the class is first touched, and the constructors of
            /// the factories derived from it read it for their FClassParent.
            /// </summary>
            public static __na871c5002a6046fdd953b105 __nb235c1e93c71e7796b98d39c = new __na871c5002a6046fdd953b105();
            /// <summary>
            /// The base constructor runs first and writes TStringProperty's handle and parent. The
            /// two assignments here replace them, so the object ends with TDBStringProperty's type
            /// handle and TStringProperty's factory instance as its parent. Every factory below
            /// follows the same pattern.
            /// </summary>
            public __na871c5002a6046fdd953b105() { FInstanceTypeHandle = typeof(TDBStringProperty).TypeHandle; FClassParent = TStringProperty.__n6641fd3fad43f804001c9f63.__nb235c1e93c71e7796b98d39c; }
        }
    }
}

namespace Elrevia.Vcl.Design.FldProp
{
    public partial class TDataFieldProperty
    {
        /// <summary>
        /// Unlike the factories around it, this one keeps its instance in ClassValue rather than in
        /// the static field the others use. The list field and lookup field factories link to it
        /// through ClassValue.
        /// </summary>
        public class DataFieldPropertyFactory : TDBStringProperty.__na871c5002a6046fdd953b105
        {
            public static DataFieldPropertyFactory ClassValue = new DataFieldPropertyFactory();
            public DataFieldPropertyFactory() { FInstanceTypeHandle = typeof(TDataFieldProperty).TypeHandle; FClassParent = TDBStringProperty.__na871c5002a6046fdd953b105.__nb235c1e93c71e7796b98d39c; }
        }
    }
}

namespace Elrevia.Vcl.Design.FldProp
{
    public partial class TDataFieldAggProperty
    {
        public class __n6287c43fca1da2754632d599 : TDBStringProperty.__na871c5002a6046fdd953b105
        {
            public static __n6287c43fca1da2754632d599 __nb235c1e93c71e7796b98d39c = new __n6287c43fca1da2754632d599();
            public __n6287c43fca1da2754632d599() { FInstanceTypeHandle = typeof(TDataFieldAggProperty).TypeHandle; FClassParent = TDBStringProperty.__na871c5002a6046fdd953b105.__nb235c1e93c71e7796b98d39c; }
        }
    }
}

namespace Elrevia.Vcl.Design.FldProp
{
    public partial class TListFieldProperty
    {
        public class __ne337c8afff9249cc9035c32b : TDataFieldProperty.DataFieldPropertyFactory
        {
            public static __ne337c8afff9249cc9035c32b __nb235c1e93c71e7796b98d39c = new __ne337c8afff9249cc9035c32b();
            /// <summary>
            /// FClassParent is read from DataFieldPropertyFactory.ClassValue, the named factory's
            /// own field, and not from the field that the TDBStringProperty factory declares.
            /// </summary>
            public __ne337c8afff9249cc9035c32b() { FInstanceTypeHandle = typeof(TListFieldProperty).TypeHandle; FClassParent = TDataFieldProperty.DataFieldPropertyFactory.ClassValue; }
        }
    }
}

namespace Elrevia.Vcl.Design.FldProp
{
    public partial class TIndexNameProperty
    {
        public class __n19d08590bd0a9dd8f247098f : TDBStringProperty.__na871c5002a6046fdd953b105
        {
            public static __n19d08590bd0a9dd8f247098f __nb235c1e93c71e7796b98d39c = new __n19d08590bd0a9dd8f247098f();
            public __n19d08590bd0a9dd8f247098f() { FInstanceTypeHandle = typeof(TIndexNameProperty).TypeHandle; FClassParent = TDBStringProperty.__na871c5002a6046fdd953b105.__nb235c1e93c71e7796b98d39c; }
        }
    }
}

namespace Elrevia.Vcl.Design.FldProp
{
    public partial class TIndexFieldNamesProperty
    {
        public class __n73d84f20d76440dedcf08f3a : TDBStringProperty.__na871c5002a6046fdd953b105
        {
            public static __n73d84f20d76440dedcf08f3a __nb235c1e93c71e7796b98d39c = new __n73d84f20d76440dedcf08f3a();
            public __n73d84f20d76440dedcf08f3a() { FInstanceTypeHandle = typeof(TIndexFieldNamesProperty).TypeHandle; FClassParent = TDBStringProperty.__na871c5002a6046fdd953b105.__nb235c1e93c71e7796b98d39c; }
        }
    }
}

namespace Elrevia.Vcl.Design.DbRtlReg
{
    internal partial class TDataSetProperty
    {
        /// <summary>
        /// The dataset, nested dataset and data source factories derive from TComponentProperty's
        /// factory rather than from the string factory, so they form a separate branch of the tree.
        /// </summary>
        public class DataSetPropertyFactory : TComponentProperty.__ncc4651bb5b82fe1977a8be62
        {
            public static DataSetPropertyFactory ClassValue = new DataSetPropertyFactory();
            public DataSetPropertyFactory() { FInstanceTypeHandle = typeof(TDataSetProperty).TypeHandle; FClassParent = TComponentProperty.__ncc4651bb5b82fe1977a8be62.__nb235c1e93c71e7796b98d39c; }
        }
    }
}

namespace Elrevia.Vcl.Design.DbRtlReg
{
    internal partial class TNestedDataSetProperty
    {
        public class NestedDataSetPropertyFactory : TComponentProperty.__ncc4651bb5b82fe1977a8be62
        {
            public static NestedDataSetPropertyFactory ClassValue = new NestedDataSetPropertyFactory();
            public NestedDataSetPropertyFactory() { FInstanceTypeHandle = typeof(TNestedDataSetProperty).TypeHandle; FClassParent = TComponentProperty.__ncc4651bb5b82fe1977a8be62.__nb235c1e93c71e7796b98d39c; }
        }
    }
}

namespace Elrevia.Vcl.Design.DbRtlReg
{
    internal partial class TDataSourceProperty
    {
        public class DataSourcePropertyFactory : TComponentProperty.__ncc4651bb5b82fe1977a8be62
        {
            public static DataSourcePropertyFactory ClassValue = new DataSourcePropertyFactory();
            public DataSourcePropertyFactory() { FInstanceTypeHandle = typeof(TDataSourceProperty).TypeHandle; FClassParent = TComponentProperty.__ncc4651bb5b82fe1977a8be62.__nb235c1e93c71e7796b98d39c; }
        }
    }
}

namespace Elrevia.Vcl.Design.DbRtlReg
{
    internal partial class TLookupSourceProperty
    {
        /// <summary>
        /// FldProp resolves through the enclosing Elrevia.Vcl.Design namespace. This lets the
        /// lookup source and destination factories in DbRtlReg derive from TDBStringProperty's
        /// factory without a using directive.
        /// </summary>
        public class LookupSourcePropertyFactory : FldProp.TDBStringProperty.__na871c5002a6046fdd953b105
        {
            public static LookupSourcePropertyFactory ClassValue = new LookupSourcePropertyFactory();
            public LookupSourcePropertyFactory() { FInstanceTypeHandle = typeof(TLookupSourceProperty).TypeHandle; FClassParent = FldProp.TDBStringProperty.__na871c5002a6046fdd953b105.__nb235c1e93c71e7796b98d39c; }
        }
    }
}

namespace Elrevia.Vcl.Design.DbRtlReg
{
    internal partial class TLookupDestProperty
    {
        public class LookupDestPropertyFactory : FldProp.TDBStringProperty.__na871c5002a6046fdd953b105
        {
            public static LookupDestPropertyFactory ClassValue = new LookupDestPropertyFactory();
            public LookupDestPropertyFactory() { FInstanceTypeHandle = typeof(TLookupDestProperty).TypeHandle; FClassParent = FldProp.TDBStringProperty.__na871c5002a6046fdd953b105.__nb235c1e93c71e7796b98d39c; }
        }
    }
}

namespace Elrevia.Vcl.Design.DbRtlReg
{
    internal partial class TLookupFieldProperty
    {
        public class LookupFieldPropertyFactory : FldProp.TDataFieldProperty.DataFieldPropertyFactory
        {
            public static LookupFieldPropertyFactory ClassValue = new LookupFieldPropertyFactory();
            public LookupFieldPropertyFactory() { FInstanceTypeHandle = typeof(TLookupFieldProperty).TypeHandle; FClassParent = FldProp.TDataFieldProperty.DataFieldPropertyFactory.ClassValue; }
        }
    }
}

namespace Elrevia.Vcl.Design.DbRtlReg
{
    internal partial class TLookupIndexProperty
    {
        public class LookupIndexPropertyFactory : TLookupFieldProperty.LookupFieldPropertyFactory
        {
            public static LookupIndexPropertyFactory ClassValue = new LookupIndexPropertyFactory();
            /// <summary>
            /// This is the longest chain in the file. This instance's parent is
            /// LookupFieldPropertyFactory.ClassValue, then DataFieldPropertyFactory.ClassValue,
            /// then the TDBStringProperty factory, then the TStringProperty factory: four links up.
            /// </summary>
            public LookupIndexPropertyFactory() { FInstanceTypeHandle = typeof(TLookupIndexProperty).TypeHandle; FClassParent = TLookupFieldProperty.LookupFieldPropertyFactory.ClassValue; }
        }
    }
}

namespace Elrevia.Vcl.Design.FldLinks
{
    public abstract partial class TFieldLinkProperty
    {
        /// <summary>
        /// TFieldLinkProperty is abstract, but its factory is an ordinary class with a public
        /// constructor, and it records the abstract type's handle like the others.
        /// </summary>
        public class __nc8c93008ff64d880f0d706cc : TStringProperty.__n6641fd3fad43f804001c9f63
        {
            public static __nc8c93008ff64d880f0d706cc __nb235c1e93c71e7796b98d39c = new __nc8c93008ff64d880f0d706cc();
            public __nc8c93008ff64d880f0d706cc() { FInstanceTypeHandle = typeof(TFieldLinkProperty).TypeHandle; FClassParent = TStringProperty.__n6641fd3fad43f804001c9f63.__nb235c1e93c71e7796b98d39c; }
        }
    }
}

namespace Elrevia.Vcl.Design.FldProp
{
    public partial class TDataSetEditor
    {
        /// <summary>
        /// This is a component editor rather than a property editor, so its factory hangs under
        /// TComponentEditor's factory, a root of its own.
        /// </summary>
        public class DataSetEditorFactory : TComponentEditor.__nfce92e2b12d353066a465689
        {
            public static DataSetEditorFactory ClassValue = new DataSetEditorFactory();
            public DataSetEditorFactory() { FInstanceTypeHandle = typeof(TDataSetEditor).TypeHandle; FClassParent = TComponentEditor.__nfce92e2b12d353066a465689.__nb235c1e93c71e7796b98d39c; }
        }
    }
}

namespace Elrevia.Vcl.Design.DSDesign
{
    public partial class TDSDesigner
    {
        public partial class DSDesignerRegistration { public static DSDesignerRegistration ClassValue; }
    }

    public partial class TFieldsEditor
    {
        internal TDSDesigner.DSDesignerRegistration ap;
        public partial class FieldsEditorRegistration { public static FieldsEditorRegistration ClassValue; }
    }

    partial class TFieldsTarget
    {
        protected internal partial class FieldsTargetRegistration { public static FieldsTargetRegistration ClassValue; }
    }

    partial class TDragFields
    {
        protected internal partial class DragFieldsRegistration { public static DragFieldsRegistration ClassValue; }
    }
}

namespace Elrevia.Vcl.Design.DrpCtrls
{
    partial class TControlEntry
    {
        internal Elrevia.Vcl.Db.TField.FieldClass a;
        /// <summary>The field class whose fields the entry's control shows.</summary>
        public Elrevia.Vcl.Db.TField.FieldClass FieldClass => a;
        protected internal partial class ControlEntryRegistration { public static ControlEntryRegistration ClassValue; }
    }
}

namespace Elrevia.Vcl.Design.DSAdd
{
    public partial class TAddFields
    {
        public partial class AddFieldsRegistration { public static AddFieldsRegistration ClassValue; }
    }
}

namespace Elrevia.Vcl.Design.DbColnEd
{
    public partial class TDBGridColumnsEditor
    {
        /// <summary>
        /// This is the only factory here whose static field is declared with new and that overrides
        /// CreateInstance.
        /// </summary>
        public class __n0b375f306d9446b32a122e9f : ColnEdit.TCollectionEditor.__n9fbb0441a8cfade813169120
        {
            /// <summary>
            /// The new modifier hides the field of the same name that TCollectionEditor's factory
            /// declares, so this class's own instance is the one found under that name here.
            /// </summary>
            public static new __n0b375f306d9446b32a122e9f __nb235c1e93c71e7796b98d39c = new __n0b375f306d9446b32a122e9f();
            public __n0b375f306d9446b32a122e9f() { FInstanceTypeHandle = typeof(TDBGridColumnsEditor).TypeHandle; FClassParent = ColnEdit.TCollectionEditor.__n9fbb0441a8cfade813169120.__nb235c1e93c71e7796b98d39c; }
            /// <summary>
            /// Each call returns a fresh TDBGridColumnsEditor owned by AOwner, so every request
            /// gets a separate editor while the factory itself stays a single object.
            /// </summary>
            public override object CreateInstance(Component AOwner) => new TDBGridColumnsEditor(AOwner);
        }
    }
}
