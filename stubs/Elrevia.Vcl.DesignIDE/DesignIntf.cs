// Stand-in for the IDE's design API, unit DesignIntf: the designer and selection interfaces, the base property
// and component editors with their class references, and the registries (property editors, component editors,
// property categories, drag targets) that the IDE keeps for the design-time packages. The host's side (a designer
// over a form or data module, the object inspector's lookups) is in StandIn.cs.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;

namespace Elrevia.Vcl.Design.DesignIntf
{
    public enum TPropertyAttribute
    {
        paValueList, paSubProperties, paDialog, paMultiSelect, paAutoUpdate, paSortList, paReadOnly, paRevertable,
        paFullWidthName, paVolatileSubProperties, paVCL, paNotNestable, paDisplayReadOnly, paCustomDropDown, paValueEditable
    }

    /// <summary>A set of TPropertyAttribute: each member is the bit 1 shl its ordinal.</summary>
    [Flags]
    public enum TPropertyAttributes
    {
        paValueList = 1 << TPropertyAttribute.paValueList, paSubProperties = 1 << TPropertyAttribute.paSubProperties,
        paDialog = 1 << TPropertyAttribute.paDialog, paMultiSelect = 1 << TPropertyAttribute.paMultiSelect,
        paAutoUpdate = 1 << TPropertyAttribute.paAutoUpdate, paSortList = 1 << TPropertyAttribute.paSortList,
        paReadOnly = 1 << TPropertyAttribute.paReadOnly, paRevertable = 1 << TPropertyAttribute.paRevertable,
        paFullWidthName = 1 << TPropertyAttribute.paFullWidthName, paVolatileSubProperties = 1 << TPropertyAttribute.paVolatileSubProperties,
        paVCL = 1 << TPropertyAttribute.paVCL, paNotNestable = 1 << TPropertyAttribute.paNotNestable,
        paDisplayReadOnly = 1 << TPropertyAttribute.paDisplayReadOnly, paCustomDropDown = 1 << TPropertyAttribute.paCustomDropDown,
        paValueEditable = 1 << TPropertyAttribute.paValueEditable
    }

    public enum TEditAction { eaUndo, eaRedo, eaCut, eaCopy, eaPaste, eaDelete, eaSelectAll, eaPrint, eaBringToFront, eaSendToBack, eaAlignToGrid }

    [Flags]
    public enum TEditState
    {
        esCanUndo = 1, esCanRedo = 2, esCanCut = 4, esCanCopy = 8, esCanPaste = 16, esCanDelete = 32, esCanZOrder = 64,
        esCanAlignGrid = 128, esCanEditOle = 256, esCanTabOrder = 512, esCanCreationOrder = 1024, esCanPrint = 2048, esCanSelectAll = 4096
    }

    /// <summary>The components selected in a designer.</summary>
    public interface IDesignerSelections
    {
        int Add(MarshalByRefObject Item);
        MarshalByRefObject Get(int Index);
        int GetCount();
    }

    public class TDesignerSelections : IDesignerSelections
    {
        readonly List<MarshalByRefObject> items = new List<MarshalByRefObject>();

        public int Add(MarshalByRefObject Item) { items.Add(Item); return items.Count - 1; }
        public MarshalByRefObject Get(int Index) => items[Index];
        public int GetCount() => items.Count;
    }

    /// <summary>The designer of one form or data module (its root), as the IDE hands it to the editors.</summary>
    public interface IDesigner60 : IDesignerNotify
    {
        void Activate();
        Component GetRoot();
        Component GetComponent(string Name);
        string GetComponentName(Component Component);
        void GetComponentNames(TypInfo.TTypeData TypeData, TGetStrProc Proc);
        Component CreateComponent(ClassReference ComponentClass, Component Parent, int Left, int Top, int Width, int Height);
        bool IsComponentLinkable(Component Component);
        void MakeComponentLinkable(Component Component);
        void SetSelections(IDesignerSelections List);
        string UniqueName(string BaseName);
    }

    public interface IDesigner : IDesigner60 { }

    /// <summary>Told by the IDE of what happens in any designer (the design windows listen).</summary>
    public interface IDesignNotification
    {
        void ItemDeleted(IDesigner ADesigner, MarshalByRefObject AItem);
        void ItemsModified(IDesigner ADesigner);
        void SelectionChanged(IDesigner ADesigner, IDesignerSelections ASelection);
    }

    public class EDesignPropertyError : Exception { public EDesignPropertyError(string Msg) : base(Msg) { } }

    public abstract class TBasePropertyEditor
    {
        /// <summary>The class reference of a property editor: creates the editor for a designer and a count of components.</summary>
        public class TPropertyEditorClass : ClassReference
        {
            public TPropertyEditorClass() { FInstanceTypeHandle = typeof(TBasePropertyEditor).TypeHandle; }
            public virtual object __n44d8890f883820620ec58307(IDesigner ADesigner, int APropCount) =>
                Activator.CreateInstance(InstanceType, ADesigner, APropCount);
        }
    }

    public abstract class TBaseComponentEditor
    {
        protected TBaseComponentEditor(Component AComponent, IDesigner ADesigner) { }

        /// <summary>The class reference of a component editor: creates the editor for a component in a designer.</summary>
        public class TComponentEditorClass : ClassReference
        {
            public TComponentEditorClass() { FInstanceTypeHandle = typeof(TBaseComponentEditor).TypeHandle; }
            public virtual object __n44d8890f883820620ec58307(Component AComponent, IDesigner ADesigner) =>
                Activator.CreateInstance(InstanceType, AComponent, ADesigner);
        }
    }

    public class Unit
    {
        [TResourceKeyString] public const string sDatabaseCategoryName = "Elrevia.Vcl.Design.DesignIntf:sDatabaseCategoryName";
        [TResourceKeyString] public const string sLocalizableCategoryName = "Elrevia.Vcl.Design.DesignIntf:sLocalizableCategoryName";

        public class TPropertyEditorEntry
        {
            public Type PropertyType;
            public ClassReference ComponentClass;
            public string PropertyName;
            public TBasePropertyEditor.TPropertyEditorClass EditorClass;
        }

        public class TComponentEditorEntry
        {
            public ClassReference ComponentClass;
            public TBaseComponentEditor.TComponentEditorClass EditorClass;
        }

        /// <summary>A category's filter: properties of a class (any class when null) by name pattern, or of a type.</summary>
        public class TPropertyCategoryEntry
        {
            public string Category;
            public ClassReference ComponentClass;
            public string PropertyName;
            public Type PropertyType;
        }

        public static readonly List<TPropertyEditorEntry> PropertyEditors = new List<TPropertyEditorEntry>();
        public static readonly List<TComponentEditorEntry> ComponentEditors = new List<TComponentEditorEntry>();
        public static readonly List<TPropertyCategoryEntry> PropertyCategories = new List<TPropertyCategoryEntry>();
        public static readonly Dictionary<string, ClassReference> DragTargets = new Dictionary<string, ClassReference>(StringComparer.OrdinalIgnoreCase);
        public static readonly List<IDesignNotification> DesignNotifications = new List<IDesignNotification>();

        public static void RegisterPropertyEditor(Type PropertyType, ClassReference ComponentClass, string PropertyName,
            TBasePropertyEditor.TPropertyEditorClass EditorClass) =>
            PropertyEditors.Add(new TPropertyEditorEntry { PropertyType = PropertyType, ComponentClass = ComponentClass, PropertyName = PropertyName ?? "", EditorClass = EditorClass });

        public static void RegisterComponentEditor(ClassReference ComponentClass, TBaseComponentEditor.TComponentEditorClass ComponentEditor) =>
            ComponentEditors.Add(new TComponentEditorEntry { ComponentClass = ComponentClass, EditorClass = ComponentEditor });

        public static void RegisterPropertyInCategory(string CategoryName, ClassReference ComponentClass, string PropertyName) =>
            PropertyCategories.Add(new TPropertyCategoryEntry { Category = CategoryName, ComponentClass = ComponentClass, PropertyName = PropertyName });

        public static void RegisterPropertiesInCategory(string CategoryName, ClassReference ComponentClass, params string[] Filters)
        {
            foreach (string filter in Filters) RegisterPropertyInCategory(CategoryName, ComponentClass, filter);
        }

        /// <summary>Each filter is a property-name pattern or a property type.</summary>
        public static void RegisterPropertiesInCategory(string CategoryName, params object[] Filters)
        {
            foreach (object filter in Filters)
                PropertyCategories.Add(new TPropertyCategoryEntry { Category = CategoryName, PropertyName = filter as string, PropertyType = filter as Type });
        }

        public static void RegisterDragTarget(string SourceName, ClassReference TargetClass) => DragTargets[SourceName] = TargetClass;

        public static void RegisterDesignNotification(IDesignNotification DesignNotification) => DesignNotifications.Add(DesignNotification);
        public static void UnregisterDesignNotification(IDesignNotification DesignNotification) => DesignNotifications.Remove(DesignNotification);
    }
}

namespace Elrevia.Vcl.Design.DesignIntf
{
    /// <summary>Takes what is dragged from an editor window and dropped on the designer's form.</summary>
    public abstract class TDragTarget
    {
        readonly IDesigner designer;
        protected TDragTarget(IDesigner ADesigner) { designer = ADesigner; }
        public IDesigner Designer => designer;
        public abstract bool DragOver(object Target, object Source, int X, int Y, Elrevia.Vcl.Controls.TDragState State);
        public abstract void DragDrop(object Target, object Source, int X, int Y);

        public class DragTargetClassRef : ClassReference
        {
            public static DragTargetClassRef ClassValue = new DragTargetClassRef();
            public DragTargetClassRef() { FInstanceTypeHandle = typeof(TDragTarget).TypeHandle; }
            public virtual object CreateInstance(IDesigner ADesigner) => Activator.CreateInstance(InstanceType, ADesigner);
        }
    }
}
