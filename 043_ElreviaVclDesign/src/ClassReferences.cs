global using ClassReference = Elrevia.Delphi.System.ClassReference;
// The class references of the package's editors, which its registrations and the packages built on it name:
// each creates its editor for the IDE; ClassValue is its one instance.
global using ClassRef = Elrevia.Delphi.System.ClassReference;
using System.ComponentModel;
using Elrevia.Vcl.Design.DesignEditors;
using Elrevia.Vcl.Design.DesignIntf;

namespace Elrevia.Vcl.Design.FldProp
{
    public partial class TDBStringProperty
    {
        public class DBStringPropertyFactory : TStringProperty.StringPropertyClassRef
        {
            public static DBStringPropertyFactory ClassValue = new DBStringPropertyFactory();
            public DBStringPropertyFactory() { FInstanceTypeHandle = typeof(TDBStringProperty).TypeHandle; FClassParent = TStringProperty.StringPropertyClassRef.ClassValue; }
        }
    }
}

namespace Elrevia.Vcl.Design.FldProp
{
    public partial class TDataFieldProperty
    {
        public class DataFieldPropertyFactory : TDBStringProperty.DBStringPropertyFactory
        {
            public static DataFieldPropertyFactory ClassValue = new DataFieldPropertyFactory();
            public DataFieldPropertyFactory() { FInstanceTypeHandle = typeof(TDataFieldProperty).TypeHandle; FClassParent = TDBStringProperty.DBStringPropertyFactory.ClassValue; }
        }
    }
}

namespace Elrevia.Vcl.Design.FldProp
{
    public partial class TDataFieldAggProperty
    {
        public class DataFieldAggPropertyFactory : TDBStringProperty.DBStringPropertyFactory
        {
            public static DataFieldAggPropertyFactory ClassValue = new DataFieldAggPropertyFactory();
            public DataFieldAggPropertyFactory() { FInstanceTypeHandle = typeof(TDataFieldAggProperty).TypeHandle; FClassParent = TDBStringProperty.DBStringPropertyFactory.ClassValue; }
        }
    }
}

namespace Elrevia.Vcl.Design.FldProp
{
    public partial class TListFieldProperty
    {
        public class ListFieldPropertyFactory : TDataFieldProperty.DataFieldPropertyFactory
        {
            public static ListFieldPropertyFactory ClassValue = new ListFieldPropertyFactory();
            public ListFieldPropertyFactory() { FInstanceTypeHandle = typeof(TListFieldProperty).TypeHandle; FClassParent = TDataFieldProperty.DataFieldPropertyFactory.ClassValue; }
        }
    }
}

namespace Elrevia.Vcl.Design.FldProp
{
    public partial class TIndexNameProperty
    {
        public class IndexNamePropertyFactory : TDBStringProperty.DBStringPropertyFactory
        {
            public static IndexNamePropertyFactory ClassValue = new IndexNamePropertyFactory();
            public IndexNamePropertyFactory() { FInstanceTypeHandle = typeof(TIndexNameProperty).TypeHandle; FClassParent = TDBStringProperty.DBStringPropertyFactory.ClassValue; }
        }
    }
}

namespace Elrevia.Vcl.Design.FldProp
{
    public partial class TIndexFieldNamesProperty
    {
        public class IndexFieldNamesPropertyFactory : TDBStringProperty.DBStringPropertyFactory
        {
            public static IndexFieldNamesPropertyFactory ClassValue = new IndexFieldNamesPropertyFactory();
            public IndexFieldNamesPropertyFactory() { FInstanceTypeHandle = typeof(TIndexFieldNamesProperty).TypeHandle; FClassParent = TDBStringProperty.DBStringPropertyFactory.ClassValue; }
        }
    }
}

namespace Elrevia.Vcl.Design.DbRtlReg
{
    internal partial class TDataSetProperty
    {
        public class DataSetPropertyFactory : TComponentProperty.ComponentPropertyClassRef
        {
            public static DataSetPropertyFactory ClassValue = new DataSetPropertyFactory();
            public DataSetPropertyFactory() { FInstanceTypeHandle = typeof(TDataSetProperty).TypeHandle; FClassParent = TComponentProperty.ComponentPropertyClassRef.ClassValue; }
        }
    }
}

namespace Elrevia.Vcl.Design.DbRtlReg
{
    internal partial class TNestedDataSetProperty
    {
        public class NestedDataSetPropertyFactory : TComponentProperty.ComponentPropertyClassRef
        {
            public static NestedDataSetPropertyFactory ClassValue = new NestedDataSetPropertyFactory();
            public NestedDataSetPropertyFactory() { FInstanceTypeHandle = typeof(TNestedDataSetProperty).TypeHandle; FClassParent = TComponentProperty.ComponentPropertyClassRef.ClassValue; }
        }
    }
}

namespace Elrevia.Vcl.Design.DbRtlReg
{
    internal partial class TDataSourceProperty
    {
        public class DataSourcePropertyFactory : TComponentProperty.ComponentPropertyClassRef
        {
            public static DataSourcePropertyFactory ClassValue = new DataSourcePropertyFactory();
            public DataSourcePropertyFactory() { FInstanceTypeHandle = typeof(TDataSourceProperty).TypeHandle; FClassParent = TComponentProperty.ComponentPropertyClassRef.ClassValue; }
        }
    }
}

namespace Elrevia.Vcl.Design.DbRtlReg
{
    internal partial class TLookupSourceProperty
    {
        public class LookupSourcePropertyFactory : FldProp.TDBStringProperty.DBStringPropertyFactory
        {
            public static LookupSourcePropertyFactory ClassValue = new LookupSourcePropertyFactory();
            public LookupSourcePropertyFactory() { FInstanceTypeHandle = typeof(TLookupSourceProperty).TypeHandle; FClassParent = FldProp.TDBStringProperty.DBStringPropertyFactory.ClassValue; }
        }
    }
}

namespace Elrevia.Vcl.Design.DbRtlReg
{
    internal partial class TLookupDestProperty
    {
        public class LookupDestPropertyFactory : FldProp.TDBStringProperty.DBStringPropertyFactory
        {
            public static LookupDestPropertyFactory ClassValue = new LookupDestPropertyFactory();
            public LookupDestPropertyFactory() { FInstanceTypeHandle = typeof(TLookupDestProperty).TypeHandle; FClassParent = FldProp.TDBStringProperty.DBStringPropertyFactory.ClassValue; }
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
            public LookupIndexPropertyFactory() { FInstanceTypeHandle = typeof(TLookupIndexProperty).TypeHandle; FClassParent = TLookupFieldProperty.LookupFieldPropertyFactory.ClassValue; }
        }
    }
}

namespace Elrevia.Vcl.Design.FldLinks
{
    public abstract partial class TFieldLinkProperty
    {
        public class FieldLinkPropertyFactory : TStringProperty.StringPropertyClassRef
        {
            public static FieldLinkPropertyFactory ClassValue = new FieldLinkPropertyFactory();
            public FieldLinkPropertyFactory() { FInstanceTypeHandle = typeof(TFieldLinkProperty).TypeHandle; FClassParent = TStringProperty.StringPropertyClassRef.ClassValue; }
        }
    }
}

namespace Elrevia.Vcl.Design.FldProp
{
    public partial class TDataSetEditor
    {
        public class DataSetEditorFactory : TComponentEditor.ComponentEditorClassRef
        {
            public static new DataSetEditorFactory ClassValue = new DataSetEditorFactory();
            public DataSetEditorFactory() { FInstanceTypeHandle = typeof(TDataSetEditor).TypeHandle; FClassParent = TComponentEditor.ComponentEditorClassRef.ClassValue; }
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
        public class DBGridColumnsEditorRegistration : ColnEdit.TCollectionEditor.CollectionEditorClassRef
        {
            public static new DBGridColumnsEditorRegistration ClassValue = new DBGridColumnsEditorRegistration();
            public DBGridColumnsEditorRegistration() { FInstanceTypeHandle = typeof(TDBGridColumnsEditor).TypeHandle; FClassParent = ColnEdit.TCollectionEditor.CollectionEditorClassRef.ClassValue; }
            public override object CreateInstance(Component AOwner) => new TDBGridColumnsEditor(AOwner);
        }
    }
}
