// Stand-in for the component library's ActnList unit (and the Classes unit's action link): actions in an action
// list that carry a caption, enabling and checking to their clients; Execute and Update go to OnExecute and
// OnUpdate, else to the focused control and then every control of the active form (each control hands the action
// to its data link, which asks the action whether it handles that target).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;

namespace Elrevia.Vcl.Classes
{
    /// <summary>Joins a client to the action it takes its state from.</summary>
    public class TBasicActionLink : MarshalByRefObject
    {
        protected internal TBasicAction FAction;
        public TNotifyEvent OnChange;
        /// <summary>
        /// The client is ignored in this stub, unlike the component library, whose constructor
        /// hands it to AssignClient.
        /// </summary>
        public TBasicActionLink(object AClient) { }
        public TBasicAction Action { get => FAction; set { FAction?.UnRegisterLink(this); FAction = value; value?.RegisterLink(this); } }
        /// <summary>
        /// AComponent is ignored here, whereas in the component library it becomes the action's
        /// ActionComponent for the length of the call.
        /// </summary>
        public virtual bool Execute(Component AComponent = null) => FAction != null && FAction.Execute();
        public virtual bool Update() => FAction != null && FAction.Update();
        protected internal virtual void Change() => OnChange?.Invoke(this);
    }

    public partial class TBasicAction
    {
        internal readonly List<TBasicActionLink> FClients = new List<TBasicActionLink>();
        public TNotifyEvent OnExecute, OnUpdate;
        internal void RegisterLink(TBasicActionLink Link) { if (!FClients.Contains(Link)) FClients.Add(Link); }
        internal void UnRegisterLink(TBasicActionLink Link) => FClients.Remove(Link);
        protected internal virtual void Change() { foreach (TBasicActionLink l in FClients.ToArray()) l.Change(); }
        public virtual bool Execute()
        {
            if (OnExecute == null) return false;
            OnExecute(this);
            return true;
        }
        public virtual bool Update()
        {
            if (OnUpdate == null) return false;
            OnUpdate(this);
            return true;
        }
    }
}

namespace Elrevia.Vcl.ActnList
{
    public class TContainedAction : TBasicAction, IComponentDesignHooks
    {
        protected internal bool Disposed_;
        internal TCustomActionList FActionList;
        public string Category = "";
        public TContainedAction(Component AOwner) { TComponentHelper.Create(this, AOwner); }
        public string Name { get => TComponentHelper.get_Name(this); set => TComponentHelper.SetName(this, value); }
        public TCustomActionList ActionList { get => FActionList; set { FActionList?.FActions.Remove(this); FActionList = value; value?.FActions.Add(this); } }
        public void FreeNotification(Component AComponent) => TComponentHelper.FreeNotification(this, AComponent);
        protected internal virtual void Notification(Component AComponent, TOperation Operation) => TComponentHelper.Notification(this, AComponent, Operation);
        protected internal virtual void Loaded() => TComponentHelper.Loaded(this);
        public void Free() => TObjectHelper.Free(this);
        public virtual void Destroy() { if (Disposed_) return; ActionList = null; Dispose(); Disposed_ = true; }

        /// <summary>OnExecute, else the action list's handler, else the application (the focused control, then the active form's controls).</summary>
        public override bool Execute()
        {
            // The action list is never asked here, unlike the component library, where the list's
            // OnExecute handler runs before the action's own and can mark the action handled.
            if (base.Execute()) return true;
            return Forms.Unit.Application.ExecuteAction(this);
        }
        public override bool Update()
        {
            // As with Execute, the action list's OnUpdate handler gets no first turn in this stub,
            // unlike the component library.
            if (base.Update()) return true;
            return Forms.Unit.Application.UpdateAction(this);
        }

        void IComponentDesignHooks.Loaded() => Loaded();
        void IComponentDesignHooks.Notification(Component AComponent, TOperation Operation) => Notification(AComponent, Operation);
        Component IComponentDesignHooks.GetChildOwner() => null;
        Component IComponentDesignHooks.GetChildParent() => this;
        void IComponentDesignHooks.GetChildren(TGetChildProc Proc, Component Root) { }
        void IComponentDesignHooks.PaletteCreated() { }
        void IComponentDesignHooks.ReadState(TReader Reader) { }
        void IComponentDesignHooks.SetChildOrder(Component Child, int Order) { }
        void IComponentDesignHooks.SetName(string NewName) => TComponentHelper.SetName(this, NewName);
        void IComponentDesignHooks.Updated() => TComponentHelper.Updated(this);
        void IComponentDesignHooks.Updating() => TComponentHelper.Updating(this);
        void IComponentDesignHooks.ValidateContainer(Component AComponent) { }
        void IComponentDesignHooks.ValidateInsert(Component AComponent) { }
        void IComponentDesignHooks.ValidateRename(Component AComponent, string CurName, string NewName) => TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
        void IComponentDesignHooks.WriteState(TWriter Writer) { }
    }

    public class TCustomAction : TContainedAction
    {
        string FCaption = "", FHint = "";
        bool FEnabled = true, FChecked, FVisible = true;
        int FImageIndex = -1;
        public TShortCut ShortCut;
        public object HelpContext;
        public TCustomAction(Component AOwner) : base(AOwner) { }
        public string Caption { get => FCaption; set { FCaption = value ?? ""; Change(); } }
        public string Hint { get => FHint; set { FHint = value ?? ""; Change(); } }
        /// <summary>
        /// Execute never looks at Enabled in this stub, so a disabled action still runs its
        /// handler; in the component library a disabled action does not execute.
        /// </summary>
        public bool Enabled { get => FEnabled; set { if (FEnabled != value) { FEnabled = value; Change(); } } }
        public bool Checked { get => FChecked; set { if (FChecked != value) { FChecked = value; Change(); } } }
        public bool Visible { get => FVisible; set { if (FVisible != value) { FVisible = value; Change(); } } }
        public int ImageIndex { get => FImageIndex; set { FImageIndex = value; Change(); } }
        public bool DisableIfNoHandler = true;
    }

    public class TAction : TCustomAction
    {
        public TAction(Component AOwner) : base(AOwner) { }
    }

    public class TCustomActionList : Component, IComponentDesignHooks
    {
        internal readonly List<TContainedAction> FActions = new List<TContainedAction>();
        public ImgList.TCustomImageList Images;
        public TCustomActionList(Component AOwner) { TComponentHelper.Create(this, AOwner); }
        /// <summary>Updates every action, as the application does when it is idle.</summary>
        void IComponentDesignHooks.Loaded() => TComponentHelper.Loaded(this);
        void IComponentDesignHooks.Notification(Component AComponent, TOperation Operation)
        {
            TComponentHelper.Notification(this, AComponent, Operation);
            if (Operation == TOperation.opRemove && AComponent is TContainedAction a) FActions.Remove(a);
        }
        Component IComponentDesignHooks.GetChildOwner() => null;
        Component IComponentDesignHooks.GetChildParent() => this;
        void IComponentDesignHooks.GetChildren(TGetChildProc Proc, Component Root) { foreach (TContainedAction a in FActions) Proc(a); }
        void IComponentDesignHooks.PaletteCreated() { }
        void IComponentDesignHooks.ReadState(TReader Reader) { }
        void IComponentDesignHooks.SetChildOrder(Component Child, int Order) { }
        void IComponentDesignHooks.SetName(string NewName) => TComponentHelper.SetName(this, NewName);
        void IComponentDesignHooks.Updated() { }
        void IComponentDesignHooks.Updating() { }
        void IComponentDesignHooks.ValidateContainer(Component AComponent) { }
        void IComponentDesignHooks.ValidateInsert(Component AComponent) { }
        void IComponentDesignHooks.ValidateRename(Component AComponent, string CurName, string NewName) => TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
        void IComponentDesignHooks.WriteState(TWriter Writer) { }
    }

    public class TActionList : TCustomActionList
    {
        public TActionList(Component AOwner) : base(AOwner) { }
    }

    public class TActionLink : TControlActionLink
    {
        public TActionLink(object AClient) : base(AClient) { }
    }

    public partial class Unit { }
}

namespace Elrevia.Vcl.Classes
{
    /// <summary>A key with its shift state, as a menu or action shortcut: the key in the low byte, shift flags above.</summary>
    public enum TShortCut : ushort { }
}
