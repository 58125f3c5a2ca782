// Stand-in for what the design-time packages call of the base and visual units: the form's class reference, the
// drag object of a control, a list box's multiple selection, the component registration hooks the IDE sets
// (RegisterComponents, RegisterNoIcon, GroupDescendentsWith), class lookup by name, the TypInfo property kinds and
// accessors, and the small routines (StripHotkey, IsDelimiter, the modal results and cursors under Controls).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.Forms
{
    public partial class TForm
    {
        public class FormClassRef : ClassReference
        {
            public static FormClassRef ClassValue = new FormClassRef();
            public FormClassRef() { FInstanceTypeHandle = typeof(TForm).TypeHandle; }
            public virtual object CreateInstance(Component AOwner) => new TForm(AOwner);
            public virtual object CreateInstance(Component AOwner, int Dummy = 0, __n5282dcb73b7e25acd120ba7d Flags = default) => new TForm(AOwner, Dummy, Flags);
        }
    }
}

namespace Elrevia.Vcl.Controls
{
    /// <summary>What is dragged from a control: the control it started on.</summary>
    public class TDragControlObject : TDragObject
    {
        readonly TControl control;
        public TDragControlObject(TControl AControl) { control = AControl; }
        public TControl Control => control;
        public void Free() { }

        public class DragControlObjectClassRef : ClassReference
        {
            public static DragControlObjectClassRef ClassValue = new DragControlObjectClassRef();
            public DragControlObjectClassRef() { FInstanceTypeHandle = typeof(TDragControlObject).TypeHandle; }
        }
    }
}

namespace Elrevia.Vcl.Classes
{
    public class TComponentClass : TAliasTypeBase { }
}

namespace Elrevia.Vcl.ToolWin
{
    public partial class Unit { }
}

namespace Elrevia.Vcl.Controls
{
    public partial class TControl
    {
        public static bool InheritsFrom(ClassReference Self, ClassReference AClass) => TObjectHelper.InheritsFrom(Self, AClass);
        public static Type ClassInfo(ClassReference Self) => TObjectHelper.ClassInfo(Self);
    }

    public partial class TDragObject
    {
        public void Free() { }
        public static string ClassName(ClassReference Self) => TObjectHelper.ClassName(Self);
    }

    public partial class Unit
    {
        public const int mrNone = Dialogs.Unit.mrNone, mrOk = Dialogs.Unit.mrOk, mrCancel = Dialogs.Unit.mrCancel, mrYes = Dialogs.Unit.mrYes, mrNo = Dialogs.Unit.mrNo;
        public const TCursor crDefault = TCursor.crDefault, crHourGlass = TCursor.crHourGlass;
    }
}

namespace Elrevia.Vcl.StdCtrls
{
    public partial class TCustomListBox
    {
        readonly HashSet<int> selected = new HashSet<int>();
        Graphics.TCanvas canvas;

        /// <summary>With MultiSelect each item keeps its own selection; else the item at ItemIndex is the selected one.</summary>
        public bool get_Selected(int Index) => FMultiSelect ? Index < FItems.Count && selected.Contains(Index) : Index == FItemIndex;
        public void set_Selected(int Index, bool Value)
        {
            if (!FMultiSelect) { if (Value) ItemIndex = Index; else if (Index == FItemIndex) ItemIndex = -1; return; }
            if (Value) selected.Add(Index); else selected.Remove(Index);
        }
        public int SelCount { get { int n = 0; for (int i = 0; i < FItems.Count; i++) if (get_Selected(i)) n++; return n; } }
        public Graphics.TCanvas Canvas => canvas ?? (canvas = new Controls.TControlCanvas { Control = this });
    }
}

namespace Elrevia.Vcl.Forms
{
    public partial class Unit
    {
        /// <summary>Disables every enabled form but the active window's, as a modal window does; returns them for EnableTaskWindows.</summary>
        public static object DisableTaskWindows(uint ActiveWindow)
        {
            var disabled = new List<TCustomForm>();
            for (int i = 0; i < Screen.FormCount; i++)
            {
                TCustomForm form = Screen.get_Forms(i);
                if (form.Enabled && form.Handle != ActiveWindow) { form.Enabled = false; disabled.Add(form); }
            }
            return disabled;
        }

        public static void EnableTaskWindows(object WindowList)
        {
            foreach (TCustomForm form in (List<TCustomForm>)WindowList) form.Enabled = true;
        }
    }

    public partial class TApplication
    {
        /// <summary>No help system is installed: the request is not handled.</summary>
        public bool HelpCommand(int Command, object Data) => false;
    }
}

namespace Elrevia.Vcl.Classes
{
    public enum THelpContext : int { }

    public delegate void TRegisterComponentsProc(string Page, ClassReference[] ComponentClasses);
    public delegate void TRegisterNoIconProc(ClassReference[] ComponentClasses);

    public abstract partial class TStrings
    {
        public void set_Objects(int Index, object AObject) => PutObject(Index, AObject);
        public void Append(string S) => Add(S);
        /// <summary>Moves the string at CurIndex, with its object, to NewIndex.</summary>
        public virtual void Move(int CurIndex, int NewIndex)
        {
            if (CurIndex == NewIndex) return;
            BeginUpdate();
            try
            {
                string s = Get(CurIndex);
                object o = GetObject(CurIndex);
                Delete(CurIndex);
                Insert(NewIndex, s);
                PutObject(NewIndex, o);
            }
            finally { EndUpdate(); }
        }
    }

    public partial class Unit
    {
        /// <summary>Set by the IDE while it loads a package; a package's Register calls through them.</summary>
        public static TRegisterComponentsProc RegisterComponentsProc;
        public static TRegisterNoIconProc RegisterNoIconProc;
        public static readonly Dictionary<Type, Type> ClassGroups = new Dictionary<Type, Type>();

        public static void RegisterComponents(string Page, ClassReference[] ComponentClasses)
        {
            if (RegisterComponentsProc == null) throw new EComponentError(Elrevia.Delphi.System.Unit.LoadResString(typeof(RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SRegisterError"));
            RegisterComponentsProc(Page, ComponentClasses);
        }

        public static void RegisterNoIcon(ClassReference[] ComponentClasses) => RegisterNoIconProc?.Invoke(ComponentClasses);

        /// <summary>Puts the class and its descendants in the group of AClass.</summary>
        public static void GroupDescendentsWith(ClassReference AClass, ClassReference AClassGroup) => ClassGroups[AClass.InstanceType] = AClassGroup.InstanceType;

        /// <summary>The class reference of a registered class (or component class) of that name; null when there is none.</summary>
        public static ClassReference GetClass(string AClassName)
        {
            Type t = GetClassType(AClassName);
            return t == null ? null : TObjectHelper.ClassOf(t);
        }
    }

    /// <summary>Finds classes by name among those that descend from a class.</summary>
    public class TClassFinder
    {
        readonly ClassReference group;
        public TClassFinder(ClassReference AClass, bool AIncludeActiveGroups) { group = AClass; }
        public ClassReference GetClass(string AClassName)
        {
            ClassReference c = Unit.GetClass(AClassName);
            return c != null && group.InstanceType.IsAssignableFrom(c.InstanceType) ? c : null;
        }
        public void Free() { }
    }
}

namespace Elrevia.Vcl.Menus
{
    public partial class Unit
    {
        /// <summary>The caption without its hot-key marks: "&&" stays as one "&", a single "&" goes.</summary>
        public static string StripHotkey(string Text)
        {
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < (Text?.Length ?? 0); i++)
            {
                if (Text[i] == '&') { if (i + 1 < Text.Length && Text[i + 1] == '&') { sb.Append('&'); i++; } continue; }
                sb.Append(Text[i]);
            }
            return sb.ToString();
        }
    }
}

namespace Elrevia.Vcl.SysUtils
{
    public partial class Unit
    {
        /// <summary>Whether the character at the 1-based Index of S is one of Delimiters.</summary>
        public static bool IsDelimiter(string Delimiters, string S, int Index) =>
            Index >= 1 && Index <= (S?.Length ?? 0) && (Delimiters ?? "").IndexOf(S[Index - 1]) >= 0;
    }
}

namespace Elrevia.Vcl.TypInfo
{
    public enum TTypeKind : byte
    {
        tkUnknown, tkInteger, tkChar, tkEnumeration, tkFloat, tkString, tkSet, tkClass, tkMethod, tkWChar, tkLString, tkWString,
        tkVariant, tkArray, tkRecord, tkInterface, tkInt64, tkDynArray
    }

    /// <summary>A class's type data: its class reference.</summary>
    public class TTypeData
    {
        public readonly Type TypeInfo;
        public TTypeData(Type TypeInfo) { this.TypeInfo = TypeInfo; }
        public ClassReference ClassType() => TObjectHelper.ClassOf(TypeInfo);
    }

    public static class TPropInfoHelper
    {
        public static Type PropType(MemberInfo PropInfo) => ((PropertyInfo)PropInfo).PropertyType;
    }

    public partial class Unit
    {
        public const string DotSep = ".";

        /// <summary>
        /// The published property of that name, without case; one marked [Browsable(false)] (public, not published)
        /// only where a class declares its getter again, as one that publishes it does.
        /// </summary>
        public static MemberInfo GetPropInfo(Type TypeInfo, string PropName)
        {
            PropertyInfo p = TypeInfo?.GetProperty(PropName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            return p == null || p.GetCustomAttribute<BrowsableAttribute>(true)?.Browsable != false || TypeInfo.GetMethod("get_" + p.Name, Type.EmptyTypes) != p.GetGetMethod() ? p : null;
        }

        public static TTypeKind KindOf(Type TypeInfo) =>
            TypeInfo == typeof(string) ? TTypeKind.tkWString : TypeInfo == typeof(char) ? TTypeKind.tkWChar
            : TypeInfo.IsEnum ? TTypeKind.tkEnumeration : TypeInfo == typeof(long) ? TTypeKind.tkInt64
            : TypeInfo.IsPrimitive ? (TypeInfo == typeof(double) || TypeInfo == typeof(float) ? TTypeKind.tkFloat : TTypeKind.tkInteger)
            : typeof(Delegate).IsAssignableFrom(TypeInfo) ? TTypeKind.tkMethod : TypeInfo.IsInterface ? TTypeKind.tkInterface
            : TypeInfo.IsArray ? TTypeKind.tkDynArray : TypeInfo.IsValueType ? TTypeKind.tkRecord : TypeInfo == typeof(object) ? TTypeKind.tkVariant
            : TTypeKind.tkClass;

        /// <summary>The object in the property; null when the instance has no such property or the object is not of MinClass.</summary>
        public static object GetObjectProp(object Instance, string PropName, ClassReference MinClass)
        {
            MemberInfo info = GetPropInfo(Instance, PropName);
            return info == null ? null : GetObjectProp(Instance, info, MinClass);
        }

        public static object GetObjectProp(object Instance, MemberInfo PropInfo, ClassReference MinClass)
        {
            object value = ((PropertyInfo)PropInfo).GetValue(Instance, null);
            return MinClass == null || MinClass.InstanceType.IsInstanceOfType(value) ? value : null;
        }

        public static void SetStrProp(object Instance, MemberInfo PropInfo, string Value) => ((PropertyInfo)PropInfo).SetValue(Instance, Value, null);
        public static void SetObjectProp(object Instance, MemberInfo PropInfo, object Value, bool ValidateClass = true)
        {
            if (!ValidateClass || Value == null || TPropInfoHelper.PropType(PropInfo).IsInstanceOfType(Value))
                ((PropertyInfo)PropInfo).SetValue(Instance, Value, null);
        }
    }
}

namespace Elrevia.Vcl.ActnList
{
    public delegate void TRegisterActionsProc(string CategoryName, ClassReference[] AClasses, ClassReference Resource);

    public partial class Unit
    {
        /// <summary>Set by the IDE; a package's Register hands its action classes, and the module of their defaults, through it.</summary>
        public static TRegisterActionsProc RegisterActionsProc;

        public static void RegisterActions(string CategoryName, ClassReference[] AClasses, ClassReference Resource)
        {
            if (RegisterActionsProc == null) throw new Exception(Elrevia.Delphi.System.Unit.LoadResString(typeof(Consts.Unit), "Elrevia.Vcl.Consts:SInvalidActionRegistration"));
            RegisterActionsProc(CategoryName, AClasses, Resource);
        }
    }
}

namespace Elrevia.Vcl.StdActns { public class Unit { } }

namespace Elrevia.Vcl.Consts
{
    public partial class Unit
    {
        [TResourceKeyString] public const string SOpenFileTitle = "Elrevia.Vcl.Consts:SOpenFileTitle";
    }
}

namespace Elrevia.Vcl.Dialogs
{
    [Flags]
    public enum TOpenOptions
    {
        ofReadOnly = 1, ofOverwritePrompt = 2, ofHideReadOnly = 4, ofNoChangeDir = 8, ofShowHelp = 16, ofNoValidate = 32,
        ofAllowMultiSelect = 64, ofExtensionDifferent = 128, ofPathMustExist = 256, ofFileMustExist = 512, ofCreatePrompt = 1024
    }

    public partial class TCommonDialog
    {
        public void Free() => TObjectHelper.Free(this);
    }

    public partial class TOpenDialog
    {
        public TOpenOptions Options = TOpenOptions.ofHideReadOnly;
    }

    public partial class Unit
    {
        /// <summary>Asks for a file name through an open (or save) dialog; true, with the name, when one is chosen.</summary>
        public static bool PromptForFileName(ref string AFileName, string AFilter = "", string ADefaultExt = "", string ATitle = "", string AInitialDir = "", bool SaveDialog = false)
        {
            TOpenDialog dialog = SaveDialog ? new TSaveDialog(null) : new TOpenDialog(null);
            dialog.FileName = AFileName ?? "";
            dialog.Filter = AFilter;
            dialog.DefaultExt = ADefaultExt;
            dialog.Title = ATitle;
            dialog.InitialDir = AInitialDir;
            if (!dialog.Execute()) return false;
            AFileName = dialog.FileName;
            return true;
        }
    }
}
