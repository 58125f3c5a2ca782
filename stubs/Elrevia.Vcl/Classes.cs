// Stand-in for the component library's Classes unit (Elrevia.Vcl.Classes): lists, string lists, collections,
// the persistent and component helpers (ownership, naming, free notification), filers and streams.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.SysUtils;

namespace Elrevia.Vcl.Classes
{
    public delegate void TNotifyEvent(object Sender);
    public delegate void TGetChildProc(Component Child);
    public delegate void TReaderProc(TReader Reader);
    public delegate void TWriterProc(TWriter Writer);
    public delegate void TStreamProc(TStream Stream);

    public enum TOperation { opInsert, opRemove }
    public enum TAlignment { taLeftJustify, taRightJustify, taCenter }
    public enum TListNotification { lnAdded, lnExtracted, lnDeleted }

    [Flags]
    public enum TComponentState
    {
        csLoading = 1, csReading = 2, csWriting = 4, csDestroying = 8, csDesigning = 16, csAncestor = 32,
        csUpdating = 64, csFixups = 128, csFreeNotification = 256, csInline = 512, csDesignInstance = 1024
    }

    /// <summary>Marks a string that must be a valid component name.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class TComponentNameAttribute : Attribute { }

    public class EListError : Exception { public EListError(string msg) : base(msg) { } }
    public class EStringListError : Exception { public EStringListError(string msg) : base(msg) { } }
    public class EComponentError : Exception { public EComponentError(string msg) : base(msg) { } }

    public interface IPersistentHooks
    {
        void AssignTo(MarshalByRefObject Dest);
        void DefineProperties(TFiler Filer);
        MarshalByRefObject GetOwner();
    }

    public interface IDesignerNotify
    {
        void Modified();
        void Notification(MarshalByRefObject AnObject, TOperation Operation);
    }

    public interface IStreamPersist
    {
        void LoadFromStream(TStream Stream);
        void SaveToStream(TStream Stream);
    }

    public interface IComponentDesignHooks
    {
        Component GetChildOwner();
        Component GetChildParent();
        void GetChildren(TGetChildProc Proc, Component Root);
        void Loaded();
        void Notification(Component AComponent, TOperation Operation);
        void PaletteCreated();
        void ReadState(TReader Reader);
        void SetChildOrder(Component Child, int Order);
        void SetName(string NewName);
        void Updated();
        void Updating();
        void ValidateContainer(Component AComponent);
        void ValidateInsert(Component AComponent);
        void ValidateRename(Component AComponent, string CurName, string NewName);
        void WriteState(TWriter Writer);
    }

    public partial class Unit
    {
        /// <summary>The host application's handler for exceptions that a component reports; none until a host sets it.</summary>
        public static TNotifyEvent ApplicationHandleException;
    }

    /// <summary>TPersistent's behaviour for any MarshalByRefObject: Assign hands over to the source's AssignTo.</summary>
    public static class TPersistentHelper
    {
        public static void Create(MarshalByRefObject Self) { }

        public static void Assign(MarshalByRefObject Self, MarshalByRefObject Source)
        {
            if (Source is IPersistentHooks hooks) hooks.AssignTo(Self);
            else AssignError(Source, Self);
        }

        public static void AssignTo(MarshalByRefObject Self, MarshalByRefObject Dest) => AssignError(Self, Dest);

        static void AssignError(object Source, object Dest)
        {
            string name = Source == null ? "nil" : Source.GetType().Name;
            throw new EConvertError(SysUtils.Unit.Format(Elrevia.Delphi.System.Unit.LoadResString(typeof(RTLConsts.Unit), RTLConsts.Unit.SAssignError),
                new object[] { name, Dest.GetType().Name }));
        }

        public static void DefineProperties(MarshalByRefObject Self, TFiler Filer) { }
        public static MarshalByRefObject GetOwner(MarshalByRefObject Self) => null;

        public static string GetNamePath(MarshalByRefObject Self)
        {
            string result = Self.GetType().Name;
            if (Self is IPersistentHooks hooks && hooks.GetOwner() is MarshalByRefObject owner)
            {
                string ownerPath = owner is Component c ? TComponentHelper.GetNamePath(c) : GetNamePath(owner);
                if (!string.IsNullOrEmpty(ownerPath)) result = ownerPath + "." + result;
            }
            return result;
        }

        public static IDesignerNotify GetRootDesigner(MarshalByRefObject Self)
        {
            MarshalByRefObject owner = (Self as IPersistentHooks)?.GetOwner();
            return owner == null ? null : owner is Component c ? TComponentHelper.GetRootDesigner(c) : GetRootDesigner(owner);
        }
    }

    /// <summary>What a component holds beside the .NET Component: owner, owned components, name, tag, state.</summary>
    public class TComponentSite
    {
        public Component Owner;
        public List<Component> Components;
        public List<Component> FreeNotifies;
        public string Name = "";
        public object Tag;
        public TComponentState ComponentState;
        public IDesignerNotify Designer;
    }

    /// <summary>TComponent's behaviour for any System.ComponentModel.Component.</summary>
    public static partial class TComponentHelper
    {
        static readonly ConditionalWeakTable<Component, TComponentSite> sites = new ConditionalWeakTable<Component, TComponentSite>();

        public static TComponentSite GetSiteObject(Component Self) => sites.GetValue(Self, c => new TComponentSite());

        static IComponentDesignHooks Hooks(Component c) => c as IComponentDesignHooks;

        public static void Create(Component Self, Component AOwner)
        {
            GetSiteObject(Self);
            Self.Disposed += (s, e) => HandleDisposed(Self, s, e);
            if (AOwner != null) InsertComponent(AOwner, Self);
        }

        /// <summary>Frees the owned components and tells every component that asked for it.</summary>
        public static void HandleDisposed(Component Self, object Sender, EventArgs Args)
        {
            TComponentSite site = GetSiteObject(Self);
            Destroying(Self);
            if (site.FreeNotifies != null)
            {
                while (site.FreeNotifies.Count > 0)
                {
                    Component c = site.FreeNotifies[site.FreeNotifies.Count - 1];
                    site.FreeNotifies.RemoveAt(site.FreeNotifies.Count - 1);
                    GetSiteObject(c).FreeNotifies?.Remove(Self);
                    NotifyHook(c, Self, TOperation.opRemove);
                }
            }
            DestroyComponents(Self);
            if (site.Owner != null) RemoveComponent(site.Owner, Self);
        }

        static void NotifyHook(Component c, Component AComponent, TOperation Operation)
        {
            if (Hooks(c) != null) Hooks(c).Notification(AComponent, Operation);
            else Notification(c, AComponent, Operation);
        }

        public static TComponentState get_ComponentState(Component Self) => GetSiteObject(Self).ComponentState;
        public static Component get_Owner(Component Self) => GetSiteObject(Self).Owner;
        public static string get_Name(Component Self) => GetSiteObject(Self).Name;
        public static string GetName(Component Self) => GetSiteObject(Self).Name;
        public static bool stored_Name(Component Self) => true;
        public static object GetTag(Component Self) => GetSiteObject(Self).Tag;
        public static void SetTag(Component Self, object Value) => GetSiteObject(Self).Tag = Value;

        static bool IsValidIdent(string s)
        {
            if (string.IsNullOrEmpty(s) || !(char.IsLetter(s[0]) || s[0] == '_')) return false;
            foreach (char ch in s) if (!(char.IsLetterOrDigit(ch) || ch == '_')) return false;
            return true;
        }

        public static void SetName(Component Self, string NewName)
        {
            TComponentSite site = GetSiteObject(Self);
            if (string.Equals(site.Name, NewName ?? "", StringComparison.Ordinal)) return;
            if (!string.IsNullOrEmpty(NewName) && !IsValidIdent(NewName))
                throw new EComponentError(SysUtils.Unit.Format(Elrevia.Delphi.System.Unit.LoadResString(typeof(RTLConsts.Unit), RTLConsts.Unit.SInvalidName), new object[] { NewName }));
            Component owner = site.Owner;
            if (owner != null)
            {
                if (Hooks(owner) != null) Hooks(owner).ValidateRename(Self, site.Name, NewName);
                else ValidateRename(owner, Self, site.Name, NewName);
            }
            else ValidateRename(Self, null, site.Name, NewName);
            ChangeName(Self, NewName);
        }

        public static void ChangeName(Component Self, string NewName) => GetSiteObject(Self).Name = NewName ?? "";
        public static void ChangeComponentName(Component Instance, string NewName) => ChangeName(Instance, NewName);

        /// <summary>A name must be unique among the components of one owner, compared without case.</summary>
        public static void ValidateRename(Component Self, Component AComponent, string CurName, string NewName)
        {
            // The check stops here; the component library also passes it on to the owner while the
            // component is designing.
            if (AComponent != null && !string.IsNullOrEmpty(NewName) && !string.Equals(CurName, NewName, StringComparison.OrdinalIgnoreCase)
                && FindComponent(Self, NewName) != null)
                throw new EComponentError(SysUtils.Unit.Format(Elrevia.Delphi.System.Unit.LoadResString(typeof(RTLConsts.Unit), RTLConsts.Unit.SDuplicateName), new object[] { NewName }));
        }

        public static Component FindComponent(Component Self, string AName)
        {
            if (string.IsNullOrEmpty(AName)) return null;
            List<Component> list = GetSiteObject(Self).Components;
            if (list != null)
                foreach (Component c in list)
                    if (string.Equals(get_Name(c), AName, StringComparison.OrdinalIgnoreCase)) return c;
            return null;
        }

        public static void ValidateContainer(Component Self, Component AComponent)
        {
            if (Hooks(AComponent) != null) Hooks(AComponent).ValidateInsert(Self);
        }

        public static void ValidateInsert(Component Self, Component AComponent) { }

        /// <summary>Makes Self the owner of AComponent and tells every owned component of the insertion.</summary>
        public static void InsertComponent(Component Self, Component AComponent)
        {
            // No owner field named after the child is filled in here, unlike the component
            // library's SetReference step during insertion.
            if (Hooks(AComponent) != null) Hooks(AComponent).ValidateContainer(Self);
            TComponentSite child = GetSiteObject(AComponent);
            if (Hooks(Self) != null) Hooks(Self).ValidateRename(AComponent, null, child.Name);
            else ValidateRename(Self, AComponent, null, child.Name);
            TComponentSite site = GetSiteObject(Self);
            (site.Components ?? (site.Components = new List<Component>())).Add(AComponent);
            child.Owner = Self;
            if ((site.ComponentState & TComponentState.csDesigning) != 0) SetDesigning(AComponent, true, true);
            NotifyHook(Self, AComponent, TOperation.opInsert);
        }

        public static void RemoveComponent(Component Self, Component AComponent)
        {
            NotifyHook(Self, AComponent, TOperation.opRemove);
            GetSiteObject(Self).Components?.Remove(AComponent);
            GetSiteObject(AComponent).Owner = null;
        }

        /// <summary>Passes the notice on to every owned component; a removed component leaves the free-notification list.</summary>
        public static void Notification(Component Self, Component AComponent, TOperation Operation)
        {
            TComponentSite site = GetSiteObject(Self);
            if (Operation == TOperation.opRemove && AComponent != null) RemoveFreeNotification(Self, AComponent);
            if (site.Components == null) return;
            for (int i = site.Components.Count - 1; i >= 0; i--)
                if (i < site.Components.Count) NotifyHook(site.Components[i], AComponent, Operation);
        }

        /// <summary>Both components will be told when the other one is freed.</summary>
        public static void FreeNotification(Component Self, Component AComponent)
        {
            // Components with the same owner are paired here too, and only Self gets
            // csFreeNotification; the component library skips the lists when both share a non-nil
            // owner and otherwise marks both components.
            if (AComponent == null || AComponent == Self) return;
            TComponentSite site = GetSiteObject(Self), other = GetSiteObject(AComponent);
            if (site.FreeNotifies == null) site.FreeNotifies = new List<Component>();
            if (!site.FreeNotifies.Contains(AComponent)) site.FreeNotifies.Add(AComponent);
            if (other.FreeNotifies == null) other.FreeNotifies = new List<Component>();
            if (!other.FreeNotifies.Contains(Self)) other.FreeNotifies.Add(Self);
            site.ComponentState |= TComponentState.csFreeNotification;
        }

        public static void RemoveFreeNotification(Component Self, Component AComponent)
        {
            if (AComponent == null) return;
            GetSiteObject(Self).FreeNotifies?.Remove(AComponent);
            GetSiteObject(AComponent).FreeNotifies?.Remove(Self);
        }

        public static void DestroyComponents(Component Self)
        {
            TComponentSite site = GetSiteObject(Self);
            while (site.Components != null && site.Components.Count > 0)
            {
                Component c = site.Components[site.Components.Count - 1];
                RemoveComponent(Self, c);
                // RemoveComponent sends an opRemove notice for each child before freeing it, while
                // the component library's DestroyComponents takes each child off the list without
                // notifying.
                TObjectHelper.Free(c);
            }
        }

        public static void Destroying(Component Self)
        {
            TComponentSite site = GetSiteObject(Self);
            if ((site.ComponentState & TComponentState.csDestroying) != 0) return;
            site.ComponentState |= TComponentState.csDestroying;
            if (site.Components != null)
                foreach (Component c in site.Components.ToArray()) Destroying(c);
        }

        public static void Loaded(Component Self) => GetSiteObject(Self).ComponentState &= ~TComponentState.csLoading;
        public static void Updating(Component Self) => GetSiteObject(Self).ComponentState |= TComponentState.csUpdating;
        public static void Updated(Component Self) => GetSiteObject(Self).ComponentState &= ~TComponentState.csUpdating;

        public static void SetDesigning(Component Self, bool Value, bool SetChildren = true)
        {
            TComponentSite site = GetSiteObject(Self);
            if (Value) site.ComponentState |= TComponentState.csDesigning; else site.ComponentState &= ~TComponentState.csDesigning;
            if (SetChildren && site.Components != null)
                foreach (Component c in site.Components) SetDesigning(c, Value, true);
        }

        public static void SetAncestor(Component Self, bool Value) => SetFlag(Self, TComponentState.csAncestor, Value);
        public static void SetInline(Component Self, bool Value) => SetFlag(Self, TComponentState.csInline, Value);
        public static void SetDesignInstance(Component Self, bool Value) => SetFlag(Self, TComponentState.csDesignInstance, Value);
        static void SetFlag(Component Self, TComponentState flag, bool on)
        {
            TComponentSite site = GetSiteObject(Self);
            if (on) site.ComponentState |= flag; else site.ComponentState &= ~flag;
        }
        /// <summary>
        /// The flag is ignored in this stub, whereas the component library records it in
        /// ComponentStyle.
        /// </summary>
        public static void SetSubComponent(Component Self, bool IsSubComponent) { }

        public static Component GetChildOwner(Component Self) => null;
        public static Component GetChildParent(Component Self) => Self;
        public static void GetChildren(Component Self, TGetChildProc Proc, Component Root) { }
        public static void SetChildOrder(Component Self, Component Child, int Order) { }
        public static Component GetParentComponent(Component Self) => null;
        public static bool HasParent(Component Self) => false;
        public static void SetParentComponent(Component Self, Component Value) { }
        public static void SetComponentParent(Component Instance, Component Parent) { }
        public static MarshalByRefObject GetOwner(Component Self) => get_Owner(Self);
        public static string GetNamePath(Component Self) => get_Name(Self);
        public static IDesignerNotify GetRootDesigner(Component Self)
        {
            TComponentSite site = GetSiteObject(Self);
            return site.Designer ?? (site.Owner == null ? null : GetRootDesigner(site.Owner));
        }
        public static void PaletteCreated(Component Self) { }
        /// <summary>
        /// Nothing is defined here, unlike the component library, which defines the Left and Top
        /// design-position properties for every component.
        /// </summary>
        public static void DefineProperties(Component Self, TFiler Filer) { }
        /// <summary>
        /// Reading and writing state do nothing in this stub; the component library's ReadState and
        /// WriteState pass the component's data through the reader and writer.
        /// </summary>
        public static void ReadState(Component Self, TReader Reader) { }
        public static void WriteState(Component Self, TWriter Writer) { }
        public static void UpdateRegistry(ClassReference Self, bool Register, string ClassID, string ProgID) { }

        public static bool ExecuteAction(Component Self, TBasicAction Action)
        {
            if (!Action.HandlesTarget(Self)) return false;
            Action.ExecuteTarget(Self);
            return true;
        }

        public static bool UpdateAction(Component Self, TBasicAction Action)
        {
            if (!Action.HandlesTarget(Self)) return false;
            Action.UpdateTarget(Self);
            return true;
        }

        public static bool IsImplementorOf(Component Self, object I) => I != null && ReferenceEquals(I, Self);

        public static bool ReferenceInterface(Component Self, object I, TOperation Operation)
        {
            if (!(I is Component c)) return false;
            if (Operation == TOperation.opInsert) FreeNotification(c, Self); else RemoveFreeNotification(c, Self);
            return true;
        }
    }

    /// <summary>An action a component can carry out; what it does comes from the descendant.</summary>
    public partial class TBasicAction : Component
    {
        /// <summary>The class reference of the action classes.</summary>
        public class __nfdebea2152116c89e6d8a893 : ClassReference
        {
            public static __nfdebea2152116c89e6d8a893 __nb235c1e93c71e7796b98d39c = new __nfdebea2152116c89e6d8a893();
            public __nfdebea2152116c89e6d8a893() { FInstanceTypeHandle = typeof(TBasicAction).TypeHandle; FClassParent = TObjectHelper.ClassOf(typeof(Component)); }
        }
        public virtual bool HandlesTarget(object Target) => false;
        public virtual void ExecuteTarget(object Target) { }
        public virtual void UpdateTarget(object Target) { }
    }
}
