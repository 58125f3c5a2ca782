// The class references that the package's registration names: the editors' singletons, declared beside the
// class-reference halves that BdeRtlReg.cs holds, and those of the BDE components, which 016 declares for a few
// classes only (a class reference made here stands for exactly its class, where the runtime's lookup would give the
// nearest ancestor's).
global using ClassReference = Elrevia.Delphi.System.ClassReference;
global using __na21253d601aa31a4612b438b = Elrevia.Delphi.System.ClassReference;
global using TClass = Elrevia.Delphi.System.ClassReference;
using System;
using Elrevia.Vcl.Design.DesignIntf;

namespace Elrevia.Vcl.Design.BdeRtlReg
{
    /// <summary>The class reference of one component class.</summary>
    internal class TComponentClassOf : ClassReference
    {
        /// <summary>
        /// Records the runtime handle of AClass as the reference's instance type; no parent
        /// reference is set here, unlike the nested class references further down, which also fill
        /// FClassParent.
        /// </summary>
        internal TComponentClassOf(Type AClass) { FInstanceTypeHandle = AClass.TypeHandle; }
        /// <summary>
        /// Maps each given type, in order, to a new reference: no types give an empty array, and a
        /// null entry throws on reading its TypeHandle. Each call makes new objects, so two calls
        /// for the same type return distinct references.
        /// </summary>
        internal static ClassReference[] Of(params Type[] AClasses) => Array.ConvertAll(AClasses, c => (ClassReference)new TComponentClassOf(c));
    }

    public partial class TTableFieldLinkProperty { public partial class MetaTTableFieldLinkProperty { public static MetaTTableFieldLinkProperty cg; } }
    public partial class TSessionSprig { public partial class MetaTSessionSprig { public static MetaTSessionSprig ch; } }
    public partial class TDefaultSessionSprig { public partial class MetaTDefaultSessionSprig { public static MetaTDefaultSessionSprig ci; } }
    public partial class TImpliedSessionSprig { public partial class MetaTImpliedSessionSprig { public static MetaTImpliedSessionSprig cj; } }
    public partial class TDatabaseSprig { public partial class MetaTDatabaseSprig { public static MetaTDatabaseSprig ck; } }
    public partial class TImpliedDatabaseSprig { public partial class MetaTImpliedDatabaseSprig { public static MetaTImpliedDatabaseSprig cl; } }
    public partial class TBatchMoveSprig { public partial class MetaTBatchMoveSprig { public static MetaTBatchMoveSprig cm; } }
    public partial class TUpdateSQLSprig { public partial class MetaTUpdateSQLSprig { public static MetaTUpdateSQLSprig cn; } }
    internal partial class TAliasNameProperty { protected internal partial class MetaTAliasNameProperty { public static MetaTAliasNameProperty co; } }
    internal partial class TDriverNameProperty { protected internal partial class MetaTDriverNameProperty { public static MetaTDriverNameProperty cp; } }
    internal partial class TSessionNameProperty { protected internal partial class MetaTSessionNameProperty { public static MetaTSessionNameProperty cq; } }
    internal partial class TDatabaseNameProperty { protected internal partial class MetaTDatabaseNameProperty { public static MetaTDatabaseNameProperty cr; } }
    internal partial class TTableNameProperty { protected internal partial class MetaTTableNameProperty { public static MetaTTableNameProperty cs; } }
    internal partial class TProcedureNameProperty { protected internal partial class MetaTProcedureNameProperty { public static MetaTProcedureNameProperty ct; } }
    internal partial class TQueryParamsProperty { protected internal partial class MetaTQueryParamsProperty { public static MetaTQueryParamsProperty cu; } }
    internal partial class TStoredProcParamsProperty { protected internal partial class MetaTStoredProcParamsProperty { public static MetaTStoredProcParamsProperty cv; } }
    internal partial class TIndexFilesProperty { protected internal partial class MetaTIndexFilesProperty { public static MetaTIndexFilesProperty cw; } }
    internal partial class TDBDataSetEditor { protected internal partial class MetaTDBDataSetEditor { public static MetaTDBDataSetEditor cx; } }
    internal partial class TBDEDesigner { protected internal partial class MetaTBDEDesigner { public static MetaTBDEDesigner cy; } }
    internal partial class TTableEditor { protected internal partial class MetaTTableEditor { public static MetaTTableEditor cz; } }
    internal partial class TDatabaseEditor { protected internal partial class MetaTDatabaseEditor { public static MetaTDatabaseEditor da; } }
    internal partial class TBatchMoveEditor { protected internal partial class MetaTBatchMoveEditor { public static MetaTBatchMoveEditor db; } }
    internal partial class TQueryEditor { protected internal partial class MetaTQueryEditor { public static MetaTQueryEditor dc; } }
    internal partial class TStoredProcEditor { protected internal partial class MetaTStoredProcEditor { public static MetaTStoredProcEditor dd; } }
    internal partial class TUpdateSQLEditor { protected internal partial class MetaTUpdateSQLEditor { public static MetaTUpdateSQLEditor de; } }
}

namespace Elrevia.Vcl.Design.DbEdit
{
    public partial class TDBEditForm { public partial class MetaTDBEditForm { public static MetaTDBEditForm cf; } }
}

namespace Elrevia.Vcl.Design.CnColEdt
{
    public partial class TConstraintEditor
    {
        /// <summary>
        /// Passes the owner straight to the base constructor; nothing of its own is set up.
        /// </summary>
        public TConstraintEditor(System.ComponentModel.Component AOwner) : base(AOwner) { }

        /// <summary>
        /// The class reference of the constraint editor, of the reference type that
        /// TCheckConstraintsProperty.GetEditorClass returns.
        /// </summary>
        public class ConstraintEditorClassRef : __n9fbb0441a8cfade813169120
        {
            /// <summary>
            /// One shared instance, made when the class is first used; the new modifier makes
            /// ClassValue named on this class resolve to it rather than to any same-named inherited
            /// member.
            /// </summary>
            public static new ConstraintEditorClassRef ClassValue = new ConstraintEditorClassRef();
            /// <summary>
            /// Sets the instance type to TConstraintEditor and chains FClassParent to the value
            /// held in __nb235c1e93c71e7796b98d39c of the base reference type, so a walk up the
            /// parents continues from there.
            /// </summary>
            public ConstraintEditorClassRef() { FInstanceTypeHandle = typeof(TConstraintEditor).TypeHandle; FClassParent = __n9fbb0441a8cfade813169120.__nb235c1e93c71e7796b98d39c; }
        }
    }

    /// <summary>A data set's check constraints, edited in the constraint editor.</summary>
    public partial class TCheckConstraintsProperty
    {
        /// <summary>
        /// Hands the designer and property count to the base property editor unchanged.
        /// </summary>
        public TCheckConstraintsProperty(IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount) { }

        /// <summary>
        /// Returns the same shared reference on every call, so this property's dialog is a
        /// TConstraintEditor; using another editor means returning another reference here.
        /// </summary>
        public override TConstraintEditor.__n9fbb0441a8cfade813169120 GetEditorClass() => TConstraintEditor.ConstraintEditorClassRef.ClassValue;

        /// <summary>
        /// The class reference of this property editor, built the same way as the constraint
        /// editor's.
        /// </summary>
        public class CheckConstraintsPropertyClassRef : __n352c07fc216ea53c0f43e29b
        {
            /// <summary>
            /// One shared instance, made on first use of the class; it is a plain static field, not
            /// readonly, so any code with access can replace it.
            /// </summary>
            public static CheckConstraintsPropertyClassRef ClassValue = new CheckConstraintsPropertyClassRef();
            /// <summary>
            /// Names TCheckConstraintsProperty as the instance type and chains the parent to the
            /// same-named static member of its own base reference type, as the constraint editor's
            /// reference does.
            /// </summary>
            public CheckConstraintsPropertyClassRef() { FInstanceTypeHandle = typeof(TCheckConstraintsProperty).TypeHandle; FClassParent = __n352c07fc216ea53c0f43e29b.__nb235c1e93c71e7796b98d39c; }
        }
    }
}

namespace Elrevia.Vcl.Design.DrTable
{
    public partial class TQueryDescription
    {
        /// <summary>
        /// Passes the owner to the base constructor without further setup.
        /// </summary>
        public TQueryDescription(System.ComponentModel.Component AOwner) : base(AOwner) { }
    }
}

namespace Elrevia.Vcl.Design.DRIntf
{
    /// <summary>An identifier of the data dictionary: six bytes, all zero for none.</summary>
    public struct TID
    {
        /// <summary>
        /// Null in a default TID, since a struct's fields start at their defaults; only
        /// __Initialize__ fills it. Copying a TID copies the array reference, so the copies share
        /// the same bytes.
        /// </summary>
        public byte[] Reserved;
        /// <summary>
        /// Allocates a fresh six-byte array; calling it again drops the bytes held so far, while
        /// any copy made earlier keeps the old array.
        /// </summary>
        public void __Initialize__() => Reserved = new byte[6];
    }

    /// <summary>Marks an identifier that names an attribute set of the dictionary.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class TAttrIDAttribute : Attribute { }
}
