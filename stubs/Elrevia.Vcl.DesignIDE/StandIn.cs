// Stand-in for the IDE itself (a host), for whoever plays it: a designer over one form or data module holding real
// components (names, creation, selection, links to other modules, change notices to the design windows), and the
// object inspector's lookups of the property and component editors that the packages registered.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Design.DesignEditors;
using Elrevia.Vcl.Design.DesignIntf;

namespace Elrevia.Vcl.Design.StandIn
{
    /// <summary>The IDE's side of package loading: the hooks a package's Register calls through, and what they recorded.</summary>
    public static class TIde
    {
        public static readonly Dictionary<string, List<ClassReference>> Palette = new Dictionary<string, List<ClassReference>>();
        public static readonly List<ClassReference> NoIcons = new List<ClassReference>();
        /// <summary>The action classes by category, with the module that holds their defaults.</summary>
        public static readonly Dictionary<string, List<ClassReference>> Actions = new Dictionary<string, List<ClassReference>>();
        public static readonly Dictionary<string, ClassReference> ActionResources = new Dictionary<string, ClassReference>();

        public static void Start()
        {
            Classes.Unit.RegisterComponentsProc = (page, classes) =>
            {
                if (!Palette.TryGetValue(page, out List<ClassReference> list)) Palette[page] = list = new List<ClassReference>();
                list.AddRange(classes);
            };
            Classes.Unit.RegisterNoIconProc = classes => NoIcons.AddRange(classes);
            ActnList.Unit.RegisterActionsProc = (category, classes, resource) =>
            {
                if (!Actions.TryGetValue(category, out List<ClassReference> list)) Actions[category] = list = new List<ClassReference>();
                list.AddRange(classes);
                ActionResources[category] = resource;
            };
        }
    }

    public class TFormDesigner : IDesigner
    {
        readonly Component root;
        readonly List<Component> linked = new List<Component>();
        TDesignerSelections selections = new TDesignerSelections();

        /// <summary>How many times the designer was told of a change.</summary>
        public int ModifiedCount;

        /// <summary>Puts the root and all it owns in design state and becomes the root's designer.</summary>
        public TFormDesigner(Component ARoot)
        {
            root = ARoot;
            TComponentHelper.SetDesigning(root, true, true);
            TComponentHelper.GetSiteObject(root).Designer = this;
        }

        public void Activate() { }
        public Component GetRoot() => root;

        public void Modified()
        {
            ModifiedCount++;
            foreach (IDesignNotification n in DesignIntf.Unit.DesignNotifications.ToArray()) n.ItemsModified(this);
        }

        public void Notification(MarshalByRefObject AnObject, TOperation Operation)
        {
            if (Operation == TOperation.opRemove)
                foreach (IDesignNotification n in DesignIntf.Unit.DesignNotifications.ToArray()) n.ItemDeleted(this, AnObject);
        }

        /// <summary>A component of the root by name, or of a linked module as "Module.Name".</summary>
        public Component GetComponent(string Name)
        {
            if (string.IsNullOrEmpty(Name)) return null;
            if (string.Equals(Name, TComponentHelper.get_Name(root), StringComparison.OrdinalIgnoreCase)) return root;
            int dot = Name.IndexOf('.');
            if (dot < 0) return TComponentHelper.FindComponent(root, Name);
            foreach (Component module in linked)
                if (string.Equals(TComponentHelper.get_Name(module), Name.Substring(0, dot), StringComparison.OrdinalIgnoreCase))
                    return TComponentHelper.FindComponent(module, Name.Substring(dot + 1));
            return null;
        }

        public string GetComponentName(Component Component)
        {
            Component owner = TComponentHelper.get_Owner(Component);
            string name = TComponentHelper.get_Name(Component);
            return owner == null || owner == root || Component == root ? name : TComponentHelper.get_Name(owner) + "." + name;
        }

        /// <summary>The names of the components of the given class on the root and on the linked modules.</summary>
        public void GetComponentNames(TypInfo.TTypeData TypeData, TGetStrProc Proc)
        {
            foreach (Component module in new[] { root }.Concat(linked))
                for (int i = 0; i < TComponentHelper.get_ComponentCount(module); i++)
                {
                    Component c = TComponentHelper.get_Components(module, i);
                    if (TypeData.TypeInfo.IsInstanceOfType(c) && !string.IsNullOrEmpty(TComponentHelper.get_Name(c))) Proc(GetComponentName(c));
                }
        }

        /// <summary>Creates a component of the class on the root, names it uniquely, sets its parent and bounds where it has them.</summary>
        public Component CreateComponent(ClassReference ComponentClass, Component Parent, int Left, int Top, int Width, int Height)
        {
            Component c = (Component)Activator.CreateInstance(ComponentClass.InstanceType, root);
            TComponentHelper.SetName(c, UniqueName(ComponentClass.InstanceType.Name));
            if (Parent != null) SetProp(c, "Parent", Parent);
            SetProp(c, "Left", Left);
            SetProp(c, "Top", Top);
            if (Width > 1) SetProp(c, "Width", Width);
            if (Height > 1) SetProp(c, "Height", Height);
            Modified();
            return c;
        }

        static void SetProp(Component c, string name, object value)
        {
            PropertyInfo p = c.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            if (p != null && p.CanWrite && p.PropertyType.IsInstanceOfType(value)) p.SetValue(c, value, null);
        }

        public bool IsComponentLinkable(Component Component) => Component == root || linked.Contains(Component);
        public void MakeComponentLinkable(Component Component) { if (!IsComponentLinkable(Component)) linked.Add(Component); }

        public void SetSelections(IDesignerSelections List)
        {
            selections = new TDesignerSelections();
            for (int i = 0; i < (List?.GetCount() ?? 0); i++) selections.Add(List.Get(i));
            foreach (IDesignNotification n in DesignIntf.Unit.DesignNotifications.ToArray()) n.SelectionChanged(this, selections);
        }

        /// <summary>The base name (a leading T dropped) with the first number that no component of the root has.</summary>
        public string UniqueName(string BaseName)
        {
            string name = BaseName.Length > 1 && (BaseName[0] == 'T' || BaseName[0] == 't') ? BaseName.Substring(1) : BaseName;
            for (int i = 1; ; i++)
                if (TComponentHelper.FindComponent(root, name + i) == null) return name + i;
        }

        /// <summary>The object inspector: the editor for a property of the selected components, created as the IDE does.</summary>
        public TPropertyEditor GetPropertyEditor(string PropertyName, params MarshalByRefObject[] Components)
        {
            Type componentType = Components[0].GetType();
            PropertyInfo prop = componentType.GetProperty(PropertyName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (prop == null) return null;
            TBasePropertyEditor.TPropertyEditorClass editorClass = FindPropertyEditorClass(prop.PropertyType, componentType, prop.Name);
            var editor = editorClass != null ? (TPropertyEditor)editorClass.__n44d8890f883820620ec58307(this, Components.Length)
                : prop.PropertyType == typeof(string) ? new TStringProperty(this, Components.Length)
                : prop.PropertyType == typeof(int) ? new TIntegerProperty(this, Components.Length)
                : typeof(Component).IsAssignableFrom(prop.PropertyType) ? new TComponentProperty(this, Components.Length)
                : typeof(TCollection).IsAssignableFrom(prop.PropertyType) ? new ColnEdit.TCollectionProperty(this, Components.Length)
                : prop.PropertyType.IsClass ? new TClassProperty(this, Components.Length)
                : new TPropertyEditor(this, Components.Length);
            for (int i = 0; i < Components.Length; i++)
                editor.SetPropEntry(i, Components[i], Components[i].GetType().GetProperty(prop.Name, BindingFlags.Public | BindingFlags.Instance));
            return editor;
        }

        /// <summary>
        /// The registered editor for a property: of its type (a class type takes its descendants too), of the
        /// component's class or an ancestor (any class when none is given), of its name (any name when empty).
        /// A named property beats an unnamed one, a nearer class a farther one, a later registration an earlier one.
        /// </summary>
        public static TBasePropertyEditor.TPropertyEditorClass FindPropertyEditorClass(Type PropertyType, Type ComponentType, string PropertyName)
        {
            TBasePropertyEditor.TPropertyEditorClass best = null;
            int bestScore = -1;
            foreach (DesignIntf.Unit.TPropertyEditorEntry e in DesignIntf.Unit.PropertyEditors)
            {
                bool typeMatch = e.PropertyType == PropertyType || (PropertyType.IsClass && e.PropertyType.IsAssignableFrom(PropertyType));
                if (!typeMatch) continue;
                if (e.ComponentClass != null && !e.ComponentClass.InstanceType.IsAssignableFrom(ComponentType)) continue;
                if (e.PropertyName != "" && !string.Equals(e.PropertyName, PropertyName, StringComparison.OrdinalIgnoreCase)) continue;
                int score = (e.PropertyName != "" ? 10000 : 0) + (e.ComponentClass == null ? 0 : Depth(e.ComponentClass.InstanceType));
                if (score >= bestScore) { best = e.EditorClass; bestScore = score; }
            }
            return best;
        }

        static int Depth(Type t) { int d = 0; for (; t != null; t = t.BaseType) d++; return d; }

        /// <summary>The editor registered for the component's class or its nearest ancestor; TDefaultEditor when none is.</summary>
        public TComponentEditor GetComponentEditor(Component Component)
        {
            TBaseComponentEditor.TComponentEditorClass best = null;
            int bestDepth = -1;
            foreach (DesignIntf.Unit.TComponentEditorEntry e in DesignIntf.Unit.ComponentEditors)
            {
                if (!e.ComponentClass.InstanceType.IsInstanceOfType(Component)) continue;
                int d = Depth(e.ComponentClass.InstanceType);
                if (d >= bestDepth) { best = e.EditorClass; bestDepth = d; }
            }
            return (TComponentEditor)(best ?? TDefaultEditor.__nf1fa68e3a089feab30addd2b.__nb235c1e93c71e7796b98d39c).__n44d8890f883820620ec58307(Component, this);
        }
    }
}
