// The class references that the package's registration names: those of its editors written beside their classes'
// class-reference halves, and those of the Interbase components and fields, which 020 does not declare (a class
// reference made here stands for exactly its class, where the runtime's lookup would give the nearest ancestor's).
global using ClassReference = Elrevia.Delphi.System.ClassReference;
using System;
using System.ComponentModel;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Design.DesignIntf;

namespace Elrevia.Vcl.Design.IBDBReg
{
    /// <summary>The class reference of one component class.</summary>
    internal class TComponentClassOf : ClassReference
    {
        /// <summary>
        /// Stores the runtime type handle of the exact type given. Any Type is accepted, and a null
        /// one throws NullReferenceException at the TypeHandle access.
        /// </summary>
        internal TComponentClassOf(Type AClass) { FInstanceTypeHandle = AClass.TypeHandle; }
        /// <summary>
        /// Makes one new reference per type, in the order given, and an empty call gives an empty
        /// array. The cast makes ConvertAll return a real ClassReference[]. Without it the result
        /// would be a TComponentClassOf[] seen through array covariance, and storing any other
        /// ClassReference into it would throw ArrayTypeMismatchException.
        /// </summary>
        internal static ClassReference[] Of(params Type[] AClasses) => Array.ConvertAll(AClasses, c => (ClassReference)new TComponentClassOf(c));
    }

    /// <summary>The class reference of one field class.</summary>
    internal class TFieldClassOf : TField.FieldClass
    {
        /// <summary>
        /// Derives from TField.FieldClass so the reference fits wherever a field class reference is
        /// asked for, while holding the handle of exactly the class passed in.
        /// </summary>
        internal TFieldClassOf(Type AClass) { FInstanceTypeHandle = AClass.TypeHandle; }
    }

    /// <summary>The class reference of a property editor written without one.</summary>
    internal class TPropertyEditorClassOf : TBasePropertyEditor.TPropertyEditorClass
    {
        /// <summary>
        /// Builds the Create fields of the eight property editors below. Each field is static
        /// readonly and set once, when its editor type is initialized, to a reference for that
        /// editor's own type.
        /// </summary>
        internal TPropertyEditorClassOf(Type AClass) { FInstanceTypeHandle = AClass.TypeHandle; }
    }

    /// <summary>The class reference of a component editor written without one.</summary>
    internal class TComponentEditorClassOf : TBaseComponentEditor.TComponentEditorClass
    {
        /// <summary>
        /// Builds the Create fields of the four component editors below: the data set, update SQL,
        /// connection broker and database INI editors. Each field holds a reference made once for
        /// exactly its own class.
        /// </summary>
        internal TComponentEditorClassOf(Type AClass) { FInstanceTypeHandle = AClass.TypeHandle; }
    }

    public partial class TIBDSDesigner { public partial class TIBDSDesignerClass { public static TIBDSDesignerClass cu; } }
    public partial class TIBFileNameProperty { public partial class TIBFileNamePropertyClass { public static TIBFileNamePropertyClass cv; } }
    public partial class TIBNameProperty { public partial class TIBNamePropertyClass { public static TIBNamePropertyClass cw; } }
    public partial class TIBStoredProcNameProperty { public partial class TIBStoredProcNamePropertyClass { public static TIBStoredProcNamePropertyClass cx; } }
    public partial class TIBTableNameProperty { public partial class TIBTableNamePropertyClass { public static TIBTableNamePropertyClass cy; } }
    public partial class TDBStringProperty { public partial class TDBStringPropertyClass { public static TDBStringPropertyClass cz; } }
    public partial class TIBIndexFieldNamesProperty { public partial class TIBIndexFieldNamesPropertyClass { public static TIBIndexFieldNamesPropertyClass da; } }
    public partial class TIBIndexNameProperty { public partial class TIBIndexNamePropertyClass { public static TIBIndexNamePropertyClass db; } }
    public partial class TIBDatabaseEditor { public partial class TIBDatabaseEditorClass { public static TIBDatabaseEditorClass dc; } }
    public partial class TIBTransactionEditor { public partial class TIBTransactionEditorClass { public static TIBTransactionEditorClass dd; } }
    public partial class TIBServiceEditor { public partial class TIBServiceEditorClass { public static TIBServiceEditorClass de; } }
    public partial class TIBSecurityEditor { public partial class TIBSecurityEditorClass { public static TIBSecurityEditorClass df; } }
    public partial class TIBDataSetBaseEditor { public partial class TIBDataSetBaseEditorClass { public static TIBDataSetBaseEditorClass dg; } }
    public partial class TIBQueryEditor { public partial class TIBQueryEditorClass { public static TIBQueryEditorClass dh; } }
    public partial class TIBStoredProcEditor { public partial class TIBStoredProcEditorClass { public static TIBStoredProcEditorClass di; } }

    public partial class TIBStoredProcParamsProperty { public static readonly TBasePropertyEditor.TPropertyEditorClass TIBStoredProcParamsPropertyCreate = new TPropertyEditorClassOf(typeof(TIBStoredProcParamsProperty)); }
    public partial class TIBTableFieldLinkProperty { public static readonly TBasePropertyEditor.TPropertyEditorClass TIBTableFieldLinkPropertyCreate = new TPropertyEditorClassOf(typeof(TIBTableFieldLinkProperty)); }
    public partial class TIBQuerySQLProperty { public static readonly TBasePropertyEditor.TPropertyEditorClass TIBQuerySQLPropertyCreate = new TPropertyEditorClassOf(typeof(TIBQuerySQLProperty)); }
    public partial class TIBDatasetSQLProperty { public static readonly TBasePropertyEditor.TPropertyEditorClass TIBDataSetSQLPropertyCreate = new TPropertyEditorClassOf(typeof(TIBDatasetSQLProperty)); }
    public partial class TIBSQLProperty { public static readonly TBasePropertyEditor.TPropertyEditorClass TIBSQLPropertyCreate = new TPropertyEditorClassOf(typeof(TIBSQLProperty)); }
    public partial class TIBGeneratorFieldProperty { public static readonly TBasePropertyEditor.TPropertyEditorClass TIBGeneratorFieldPropertyCreate = new TPropertyEditorClassOf(typeof(TIBGeneratorFieldProperty)); }
    public partial class TIBRestoreFilesProperty { public static readonly TBasePropertyEditor.TPropertyEditorClass TIBRestoreFilesPropertyCreate = new TPropertyEditorClassOf(typeof(TIBRestoreFilesProperty)); }
    public partial class TIBPageSizeProperty { public static readonly TBasePropertyEditor.TPropertyEditorClass TIBPageSizePropertyCreate = new TPropertyEditorClassOf(typeof(TIBPageSizeProperty)); }
    public partial class TIBDataSetEditor { public static readonly TBaseComponentEditor.TComponentEditorClass TIBDataSetEditorCreate = new TComponentEditorClassOf(typeof(TIBDataSetEditor)); }
    public partial class TIBUpdateSQLEditor { public static readonly TBaseComponentEditor.TComponentEditorClass TIBUpdateSQLEditorCreate = new TComponentEditorClassOf(typeof(TIBUpdateSQLEditor)); }
    public partial class TIBConnectionBrokerEditor { public static readonly TBaseComponentEditor.TComponentEditorClass TIBConnectionBrokerEditorCreate = new TComponentEditorClassOf(typeof(TIBConnectionBrokerEditor)); }
    public partial class TIBDatabaseINIEditor { public static readonly TBaseComponentEditor.TComponentEditorClass TIBDatabaseINIEditorCreate = new TComponentEditorClassOf(typeof(TIBDatabaseINIEditor)); }
}

namespace Elrevia.Vcl.Design.IBSqlEdit
{
    public partial class TPopulateThread { public partial class TPopulateThreadClass { public static TPopulateThreadClass cj; } }
    public partial class TIBSQLEditForm { public partial class TIBSQLEditFormClass { public static TIBSQLEditFormClass ck; } }
}

namespace Elrevia.Vcl.Design.IBUpdateSQLEditor
{
    public partial class TIBUpdateSQLEditForm { public partial class TIBUpdateSQLEditFormClass { public static TIBUpdateSQLEditFormClass cl; } }
    public partial class TSQLParser { public partial class TSQLParserClass { public static TSQLParserClass cm; } }
}

namespace Elrevia.Vcl.Design.IBDatabaseEdit
{
    public partial class TIBDatabaseEditForm { public partial class TIBDatabaseEditFormClass { public static TIBDatabaseEditFormClass cn; } }
}

namespace Elrevia.Vcl.Design.IBTransactionEdit
{
    public partial class TIBTransactionEditForm { public partial class TIBTransactionEditFormClass { public static TIBTransactionEditFormClass co; } }
}

namespace Elrevia.Vcl.Design.IBGeneratorEditor
{
    public partial class TfrmGeneratorEditor { public partial class TfrmGeneratorEditorClass { public static TfrmGeneratorEditorClass cp; } }
}

namespace Elrevia.Vcl.Design.IBServiceEditor
{
    public partial class TfrmIBServiceEditor { public partial class TfrmIBServiceEditorClass { public static TfrmIBServiceEditorClass cq; } }
}

namespace Elrevia.Vcl.Design.IBRestoreEditor
{
    public partial class TfrmIBRestoreEditor { public partial class TfrmIBRestoreEditorClass { public static TfrmIBRestoreEditorClass cr; } }
}

namespace Elrevia.Vcl.Design.IBSecurityEditor
{
    public partial class TfrmIBSecurityEditor { public partial class TfrmIBSecurityEditorClass { public static TfrmIBSecurityEditorClass cs; } }
}

namespace Elrevia.Vcl.Design.IBConnectionBrokerEdit
{
    public partial class TIBConnectionBrokerEditForm { public partial class TIBConnectionBrokerEditFormClass { public static TIBConnectionBrokerEditFormClass ct; } }
}
