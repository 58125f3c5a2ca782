// Stand-in for the component library's Controls unit, with no window system behind it: controls keep their
// state (bounds, parent and children, text, colour, font, focus, enabled and visible), messages go through
// Perform and WndProc to the handlers marked with MessageMethod (else to DefaultHandler), keys and mouse come as
// the WM_ messages that a window would get, and a windowed control's handle is an entry of the window table in
// WindowsScreen.cs. Painting goes to a TCanvas drawing on the System.Drawing bitmap of the top control.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.WinUtils;
using W = Elrevia.Vcl.Windows.Unit;
using M = Elrevia.Vcl.Messages.Unit;

namespace Elrevia.Vcl.Controls
{
    public enum TAlign : byte { alNone, alTop, alBottom, alLeft, alRight, alClient, alCustom }
    [Flags] public enum TAnchors : byte { akLeft = 1, akTop = 2, akRight = 4, akBottom = 8 }
    public enum TBevelCut : byte { bvNone, bvLowered, bvRaised, bvSpace }
    [Flags] public enum TBevelEdges : byte { beLeft = 1, beTop = 2, beRight = 4, beBottom = 8 }
    public enum TBevelKind : byte { bkNone, bkTile, bkSoft, bkFlat }
    public enum TDragMode : byte { dmManual, dmAutomatic }
    public enum TDragKind : byte { dkDrag, dkDock }
    public enum TDragState : byte { dsDragEnter, dsDragLeave, dsDragMove }
    public enum TMouseButton : byte { mbLeft, mbRight, mbMiddle }
    public enum TImeMode : byte { imDisable, imClose, imOpen, imDontCare, imSAlpha, imAlpha, imHira, imSKata, imKata, imChinese, imSHanguel, imHanguel }
    public enum TCursor : short { crDefault = 0, crNone = -1, crArrow = -2, crCross = -3, crIBeam = -4, crSizeNESW = -6, crSizeNS = -7, crSizeNWSE = -8, crSizeWE = -9, crUpArrow = -10, crHourGlass = -11, crDrag = -12, crNoDrop = -13, crHSplit = -14, crVSplit = -15, crMultiDrag = -16, crSQLWait = -17, crNo = -18, crAppStart = -19, crHelp = -20, crHandPoint = -21, crSizeAll = -22 }
    /// <summary>The cursors the data controls name.</summary>
    public static class __nf189d959fba1ec635ecdb4572ce56869
    {
        public const TCursor crDefault = TCursor.crDefault, crHourGlass = TCursor.crHourGlass, crSQLWait = TCursor.crSQLWait;
    }
    public enum TTabOrder : short { }
    public enum TBevelWidth : int { }

    [Flags]
    public enum TControlState : int
    {
        csLButtonDown = 1, csClicked = 2, csCreating = 64, csPaintCopy = 128
    }

    [Flags]
    public enum TControlStyle : int
    {
        csAcceptsControls = 1, csCaptureMouse = 2, csClickEvents = 8, csFramed = 16,
        csSetCaption = 32, csOpaque = 64, csDoubleClicks = 128, csFixedHeight = 512,
        csNoDesignVisible = 1024, csReplicatable = 2048, csNoStdEvents = 4096, csNeedsBorderPaint = 131072
    }

    /// <summary>Marks a string that names an input method editor.</summary>
    [AttributeUsage(AttributeTargets.All)] public class TImeNameAttribute : Attribute { }
    /// <summary>Marks a string that is a control's caption.</summary>
    [AttributeUsage(AttributeTargets.All)] public class TCaptionAttribute : Attribute { }

    public delegate void TMouseEvent(object Sender, TMouseButton Button, TShiftState Shift, int X, int Y);
    public delegate void TMouseMoveEvent(object Sender, TShiftState Shift, int X, int Y);
    public delegate void TKeyEvent(object Sender, ref ushort Key, TShiftState Shift);
    public delegate void TKeyPressEvent(object Sender, ref char Key);
    public delegate void TDragOverEvent(object Sender, object Source, int X, int Y, TDragState State, ref bool Accept);
    public delegate void TDragDropEvent(object Sender, object Source, int X, int Y);
    public delegate void TStartDragEvent(object Sender, ref TDragObject DragObject);
    public delegate void TEndDragEvent(object Sender, object Target, int X, int Y);
    public delegate void TStartDockEvent(object Sender, ref TDragDockObject DragObject);
    public delegate void TContextPopupEvent(object Sender, TPoint MousePos, ref bool Handled);

    public partial class TDragObject { }
    public class TDragDockObject : TDragObject { }

    public struct TCreateParams
    {
        public string Caption;
        public uint Style, ExStyle;
        public int X, Y, Width, Height;
        public Windows.TWndClassInfo WindowClass;
    }

    /// <summary>The protected members that code outside a control calls through its interface.</summary>
    public interface IControl
    {
        TFont GetFont();
        string GetText();
        TPopupMenu GetPopupMenu();
    }

    public interface IWinControl
    {
        void CreateParams(ref TCreateParams Params);
    }

    /// <summary>A window that belongs to no control (a paint copy): its handle and the procedure that gets its messages.</summary>
    public class THwndWrapper
    {
        public uint Handle;
        public TFNWndProc FObjInstance;
    }

    public class TSizeConstraints : MarshalByRefObject, IPersistentHooks
    {
        /// <summary>
        /// Plain fields in this stub: a new limit raises no OnChange, and SetBounds does not keep
        /// the control within the limits. In the component library a change to a limit fires
        /// OnChange, and the control's size is held between MinWidth and MaxWidth and between
        /// MinHeight and MaxHeight.
        /// </summary>
        public int MaxHeight, MaxWidth, MinHeight, MinWidth;
        public TNotifyEvent OnChange;
        readonly TControl FControl;
        public TSizeConstraints(TControl Control) { FControl = Control; }
        public virtual void Assign(MarshalByRefObject Source)
        {
            if (Source is TSizeConstraints s) { MaxHeight = s.MaxHeight; MaxWidth = s.MaxWidth; MinHeight = s.MinHeight; MinWidth = s.MinWidth; }
            else TPersistentHelper.Assign(this, Source);
        }
        void IPersistentHooks.AssignTo(MarshalByRefObject Dest) => TPersistentHelper.AssignTo(this, Dest);
        void IPersistentHooks.DefineProperties(TFiler Filer) { }
        MarshalByRefObject IPersistentHooks.GetOwner() => FControl;
    }

    /// <summary>The action a control takes its caption, enabling, visibility and click from.</summary>
    public class TControlActionLink : TBasicActionLink
    {
        protected internal TControl FClient;
        public TControlActionLink(object AClient) : base(AClient) { FClient = AClient as TControl; }
    }

    /// <summary>Base of every visual control.</summary>
    public partial class TControl : Component, IDisposable, IComponentDesignHooks, IPersistentHooks, IControl
    {
        protected internal bool Disposed_;
        internal TWinControl FParent;
        internal int FLeft, FTop, FWidth, FHeight;
        internal bool FVisible = true, FEnabled = true, FParentFont = true, FParentColor = true, FParentShowHint = true,
            FShowHint, FParentBiDiMode = true, FIsControl, FMouseCapture, FAutoSize;
        internal string FText = "", FHint = "";
        internal TColor FColor = TColor.clWindow;
        internal TFont FFont;
        internal TControlStyle FControlStyle = TControlStyle.csCaptureMouse | TControlStyle.csClickEvents | TControlStyle.csSetCaption | TControlStyle.csDoubleClicks;
        internal TControlState FControlState;
        internal TAlign FAlign;
        internal TAnchors FAnchors = TAnchors.akLeft | TAnchors.akTop;
        internal TPopupMenu FPopupMenu;
        internal TCursor FCursor, FDragCursor = TCursor.crDrag;
        internal TSizeConstraints FConstraints;
        internal TDragMode FDragMode;
        internal TDragKind FDragKind;
        internal TBiDiMode FBiDiMode;
        internal TControlActionLink FActionLink;
        internal object FHelpContext;
        public TWndMethod WindowProc;

        public TNotifyEvent OnClick, OnDblClick, OnResize;
        public TMouseEvent OnMouseDown, OnMouseUp;
        public TMouseMoveEvent OnMouseMove;
        public TDragOverEvent OnDragOver;
        public TDragDropEvent OnDragDrop;
        public TStartDragEvent OnStartDrag;
        public TEndDragEvent OnEndDrag, OnEndDock;
        public TStartDockEvent OnStartDock;
        public TContextPopupEvent OnContextPopup;

        public TControl(Component AOwner)
        {
            TComponentHelper.Create(this, AOwner);
            WindowProc = WndProc;
            FFont = new TFont();
            FFont.OnChange = FontChanged;
            FConstraints = new TSizeConstraints(this);
        }

        // Component behaviour, as the data components have it.
        public string Name { get => TComponentHelper.get_Name(this); set => TComponentHelper.SetName(this, value); }
        public Component Owner => TComponentHelper.get_Owner(this);
        public object Tag { get => TComponentHelper.GetTag(this); set => TComponentHelper.SetTag(this, value); }
        public TComponentState ComponentState => TComponentHelper.get_ComponentState(this);
        public Component get_Components(int Index) => TComponentHelper.GetSiteObject(this).Components[Index];
        public Component FindComponent(string AName) => TComponentHelper.FindComponent(this, AName);
        public void FreeNotification(Component AComponent) => TComponentHelper.FreeNotification(this, AComponent);
        public void RemoveFreeNotification(Component AComponent) => TComponentHelper.RemoveFreeNotification(this, AComponent);
        public void InsertComponent(Component AComponent) => TComponentHelper.InsertComponent(this, AComponent);
        public void RemoveComponent(Component AComponent) => TComponentHelper.RemoveComponent(this, AComponent);
        public void Free() => TObjectHelper.Free(this);
        public ClassReference ClassType() => TObjectHelper.ClassType(this);
        public string ClassName() => GetType().Name;
        public virtual void Assign(MarshalByRefObject Source) => TPersistentHelper.Assign(this, Source);
        protected internal virtual void AssignTo(MarshalByRefObject Dest) => TPersistentHelper.AssignTo(this, Dest);
        protected internal virtual void DefineProperties(TFiler Filer) => TComponentHelper.DefineProperties(this, Filer);
        protected internal virtual MarshalByRefObject GetOwner() => Owner;
        public virtual string GetNamePath() => Name;
        protected internal virtual void Loaded() => TComponentHelper.Loaded(this);
        protected internal virtual void ReadState(TReader Reader) => TComponentHelper.ReadState(this, Reader);
        protected internal virtual void WriteState(TWriter Writer) => TComponentHelper.WriteState(this, Writer);
        protected internal virtual void SetName(string NewName) => TComponentHelper.SetName(this, NewName);
        protected internal virtual void ValidateRename(Component AComponent, string CurName, string NewName) => TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
        protected internal virtual void ValidateContainer(Component AComponent) => TComponentHelper.ValidateContainer(this, AComponent);
        protected internal virtual void ValidateInsert(Component AComponent) { }
        protected internal virtual void Updating() => TComponentHelper.Updating(this);
        protected internal virtual void Updated() => TComponentHelper.Updated(this);
        protected internal virtual void PaletteCreated() { }
        protected internal virtual Component GetChildOwner() => null;
        protected internal virtual Component GetChildParent() => this;
        /// <summary>
        /// Windowed controls keep this empty body too; the component library's TWinControl
        /// overrides GetChildren to hand Proc each child control owned by Root, which is how child
        /// controls get written when a form is streamed out.
        /// </summary>
        public virtual void GetChildren(TGetChildProc Proc, Component Root) { }
        protected internal virtual void SetChildOrder(Component Child, int Order) { }
        public virtual bool HasParent() => true;
        public virtual Component GetParentComponent() => FParent;
        protected internal virtual void SetParentComponent(Component Value) { if (Value is TWinControl p) Parent = p; }
        public virtual bool ExecuteAction(TBasicAction Action) => TComponentHelper.ExecuteAction(this, Action);
        public virtual bool UpdateAction(TBasicAction Action) => TComponentHelper.UpdateAction(this, Action);

        /// <summary>Removes an owned or watched component that is freed; the popup menu is dropped.</summary>
        protected internal virtual void Notification(Component AComponent, TOperation Operation)
        {
            TComponentHelper.Notification(this, AComponent, Operation);
            // Only the popup menu is let go here; the component library also sets Action to nil
            // when the action being freed is the control's own.
            if (Operation == TOperation.opRemove && AComponent == FPopupMenu) FPopupMenu = null;
        }

        void IComponentDesignHooks.Loaded() => Loaded();
        void IComponentDesignHooks.Notification(Component AComponent, TOperation Operation) => Notification(AComponent, Operation);
        Component IComponentDesignHooks.GetChildOwner() => GetChildOwner();
        Component IComponentDesignHooks.GetChildParent() => GetChildParent();
        void IComponentDesignHooks.GetChildren(TGetChildProc Proc, Component Root) => GetChildren(Proc, Root);
        void IComponentDesignHooks.PaletteCreated() => PaletteCreated();
        void IComponentDesignHooks.ReadState(TReader Reader) => ReadState(Reader);
        void IComponentDesignHooks.SetChildOrder(Component Child, int Order) => SetChildOrder(Child, Order);
        void IComponentDesignHooks.SetName(string NewName) => SetName(NewName);
        void IComponentDesignHooks.Updated() => Updated();
        void IComponentDesignHooks.Updating() => Updating();
        void IComponentDesignHooks.ValidateContainer(Component AComponent) => ValidateContainer(AComponent);
        void IComponentDesignHooks.ValidateInsert(Component AComponent) => ValidateInsert(AComponent);
        void IComponentDesignHooks.ValidateRename(Component AComponent, string CurName, string NewName) => ValidateRename(AComponent, CurName, NewName);
        void IComponentDesignHooks.WriteState(TWriter Writer) => WriteState(Writer);
        void IPersistentHooks.AssignTo(MarshalByRefObject Dest) => AssignTo(Dest);
        void IPersistentHooks.DefineProperties(TFiler Filer) => DefineProperties(Filer);
        MarshalByRefObject IPersistentHooks.GetOwner() => GetOwner();
        TFont IControl.GetFont() => Font;
        string IControl.GetText() => GetText();
        TPopupMenu IControl.GetPopupMenu() => GetPopupMenu();

        /// <summary>Runs once: leaves the parent, frees the owned components.</summary>
        public virtual void Destroy()
        {
            if (Disposed_) return;
            Disposed_ = true;
            TComponentHelper.Destroying(this);
            if (CaptureState.Control == this) CaptureState.Control = null;
            FParent?.RemoveControl(this);
            FActionLink = null;
            base.Dispose();
        }
        void IDisposable.Dispose() => Destroy();
        public new void Dispose() => Destroy();

        // Messages.
        public int Perform(uint Msg, int WParam, int LParam)
        {
            var message = new TMessage(Msg, WParam, LParam);
            WindowProc(ref message);
            return message.Result;
        }

        /// <summary>Sends a message that names an object (in WParam, with LParam 1, or in LParam): the object is in the window table for the call only.</summary>
        internal int PerformWith(uint Msg, object Value, bool InWParam)
        {
            int key = W.KeepObject(Value);
            try { return InWParam ? Perform(Msg, key, 1) : Perform(Msg, 0, key); }
            finally { W.DropObject(key); }
        }

        /// <summary>Mouse messages set the capture and the clicked state as the window system would, then the message is dispatched.</summary>
        protected internal virtual void WndProc(ref TMessage Message)
        {
            // Only the designer's share is done here; the component library's WndProc also starts
            // an automatic drag on a left button press when DragMode is dmAutomatic.
            if ((ComponentState & TComponentState.csDesigning) != 0 && Message.Msg >= M.WM_MOUSEMOVE && Message.Msg <= M.WM_MBUTTONUP)
            {
                Forms.IDesignerHook designer = Forms.Unit.GetParentForm(this)?.Designer;
                if (designer != null && designer.IsDesignMsg(this, ref Message)) return;
            }
            object boxed = Message;
            Dispatch(ref boxed);
        }

        static readonly Dictionary<(Type, uint), MethodInfo> handlers = new Dictionary<(Type, uint), MethodInfo>();

        /// <summary>The handler of the message's number in the most derived class that declares one, else DefaultHandler.</summary>
        public void Dispatch(ref object Message)
        {
            TMessage message = M.UnwrapMessage(Message);
            MethodInfo handler = FindHandler(GetType(), message.Msg);
            if (handler == null) { DefaultHandler(ref Message); return; }
            Type parameter = handler.GetParameters()[0].ParameterType.GetElementType();
            object argument = parameter.IsInstanceOfType(message) ? message : Activator.CreateInstance(parameter, message);
            object[] args = { argument };
            try { handler.Invoke(this, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        static MethodInfo FindHandler(Type type, uint msg)
        {
            lock (handlers)
            {
                if (handlers.TryGetValue((type, msg), out MethodInfo found)) return found;
                for (Type t = type; t != null && found == null; t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var attribute = m.GetCustomAttribute<MessageMethodAttribute>(true);
                        if (attribute != null && (uint)attribute.Message == msg && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsByRef)
                        { found = m; break; }
                    }
                handlers[(type, msg)] = found;
                return found;
            }
        }

        /// <summary>
        /// Empty in TControl here; in the component library TControl's DefaultHandler answers
        /// WM_GETTEXT, WM_GETTEXTLENGTH and WM_SETTEXT from the control's text, and TWinControl's
        /// hands the message to the window's own procedure.
        /// </summary>
        public virtual void DefaultHandler(ref object Message) { }
        /// <summary>What the inherited call of a message handler does: the message goes to DefaultHandler.</summary>
        protected internal void CallDefault(TMessage Message) { object boxed = Message; DefaultHandler(ref boxed); }

        public TPopupMenu PopupMenu { get => FPopupMenu; set { FPopupMenu = value; value?.FreeNotification(this); } }
        protected internal virtual TPopupMenu GetPopupMenu() => FPopupMenu;

        // Bounds.
        public int Left { get => FLeft; set => SetBounds(value, FTop, FWidth, FHeight); }
        public int Top { get => FTop; set => SetBounds(FLeft, value, FWidth, FHeight); }
        public int Width { get => FWidth; set => SetBounds(FLeft, FTop, value, FHeight); }
        public int Height { get => FHeight; set => SetBounds(FLeft, FTop, FWidth, value); }
        public TRect BoundsRect { get => new TRect(FLeft, FTop, FLeft + FWidth, FTop + FHeight); set => SetBounds(value.Left, value.Top, value.Right - value.Left, value.Bottom - value.Top); }

        /// <summary>
        /// Takes the size as given: the component library first passes it through CheckNewSize,
        /// which holds it to Constraints and lets OnCanResize change or refuse it.
        /// </summary>
        public virtual void SetBounds(int ALeft, int ATop, int AWidth, int AHeight)
        {
            if (ALeft == FLeft && ATop == FTop && AWidth == FWidth && AHeight == FHeight) return;
            bool resized = AWidth != FWidth || AHeight != FHeight;
            FLeft = ALeft; FTop = ATop; FWidth = AWidth; FHeight = AHeight;
            if (resized) Perform(M.WM_SIZE, 0, (AWidth & 0xFFFF) | (AHeight << 16));
            FParent?.Realign();
            Invalidate();
        }

        public virtual TRect GetClientRect() => new TRect(0, 0, FWidth, FHeight);
        public TRect ClientRect => GetClientRect();
        public int ClientWidth { get => ClientRect.Right; set => SetBounds(FLeft, FTop, FWidth - ClientRect.Right + value, FHeight); }
        public int ClientHeight { get => ClientRect.Bottom; set => SetBounds(FLeft, FTop, FWidth, FHeight - ClientRect.Bottom + value); }

        /// <summary>Where the client area's origin is on the screen: the top control sits at the screen's origin.</summary>
        public virtual TPoint ClientOrigin
        {
            get
            {
                if (FParent == null) return new TPoint(FLeft, FTop);
                TPoint p = FParent.ClientOrigin;
                return new TPoint(p.X + FLeft, p.Y + FTop);
            }
        }
        public TPoint ClientToScreen(TPoint Point) { TPoint o = ClientOrigin; return new TPoint(Point.X + o.X, Point.Y + o.Y); }
        public TPoint ScreenToClient(TPoint Point) { TPoint o = ClientOrigin; return new TPoint(Point.X - o.X, Point.Y - o.Y); }

        public TAlign Align { get => FAlign; set { FAlign = value; FParent?.Realign(); } }
        /// <summary>
        /// Stored only: AlignControls here moves no child by its anchors, while in the component
        /// library a child anchored to the right or bottom keeps its distance to that edge when the
        /// parent is resized.
        /// </summary>
        public TAnchors Anchors { get => FAnchors; set => FAnchors = value; }
        public bool stored_Anchors() => FAnchors != (TAnchors.akLeft | TAnchors.akTop);
        public TSizeConstraints Constraints { get => FConstraints; set => FConstraints.Assign(value); }
        public virtual bool AutoSize { get => FAutoSize; set => SetAutoSize(value); }
        /// <summary>
        /// Only the flag changes here; in the component library turning AutoSize on also calls
        /// AdjustSize, so the control is resized to fit its content.
        /// </summary>
        protected internal virtual void SetAutoSize(bool Value) { FAutoSize = Value; }

        // Parent.
        public TWinControl Parent { get => FParent; set => SetParent(value); }
        protected internal virtual void SetParent(TWinControl AParent)
        {
            if (FParent == AParent) return;
            if (AParent == this) throw new EInvalidOperation("A control cannot be its own parent");
            FParent?.RemoveControl(this);
            AParent?.InsertControl(this);
        }

        // State.
        public TControlStyle ControlStyle { get => FControlStyle; set => FControlStyle = value; }
        public TControlState ControlState { get => FControlState; set => FControlState = value; }
        public bool Visible { get => FVisible; set => SetVisible(value); }
        public bool stored_Visible() => !FVisible;
        protected internal virtual void SetVisible(bool Value)
        {
            if (FVisible == Value) return;
            FVisible = Value;
            Perform(M.CM_VISIBLECHANGED, Value ? 1 : 0, 0);
            FParent?.Realign();
        }
        public virtual bool Enabled { get => GetEnabled(); set => SetEnabled(value); }
        protected internal virtual bool GetEnabled() => FEnabled;
        protected internal virtual void SetEnabled(bool Value)
        {
            if (FEnabled == Value) return;
            FEnabled = Value;
            Perform(M.CM_ENABLEDCHANGED, 0, 0);
        }
        public bool stored_Enabled() => !FEnabled;
        public virtual bool Showing => FVisible && (FParent == null || FParent.Showing);
        public void Show() => Visible = true;
        public void Hide() => Visible = false;

        [Browsable(false)] public string Caption { get => GetText(); set => SetText(value); }
        public string Text { get => GetText(); set => SetText(value); }
        public bool stored_Caption() => FActionLink == null;
        public bool stored_OnClick() => FActionLink == null;
        protected internal virtual string GetText() => FText;
        protected internal virtual void SetText(string Value)
        {
            Value = Value ?? "";
            if (Value == GetText()) return;
            FText = Value;
            Perform(M.CM_TEXTCHANGED, 0, 0);
        }

        public TColor Color { get => FColor; set { if (FColor != value) { FColor = value; FParentColor = false; Perform(M.CM_COLORCHANGED, 0, 0); } } }
        public bool stored_Color() => !FParentColor;
        public bool ParentColor { get => FParentColor; set { FParentColor = value; if (value && FParent != null) { FColor = FParent.Color; Perform(M.CM_COLORCHANGED, 0, 0); } } }
        public TFont Font { get => FFont; set => FFont.Assign(value); }
        public bool stored_Font() => !FParentFont;
        public bool ParentFont { get => FParentFont; set { FParentFont = value; if (value && FParent != null) FFont.Assign(FParent.Font); } }
        void FontChanged(object Sender)
        {
            if ((FControlState & TControlState.csCreating) == 0) FParentFont = false;
            Perform(M.CM_FONTCHANGED, 0, 0);
        }
        public string Hint { get => FHint; set => FHint = value ?? ""; }
        public bool ShowHint { get => FShowHint; set { FShowHint = value; FParentShowHint = false; } }
        public bool stored_ShowHint() => !FParentShowHint;
        /// <summary>
        /// Stored only; in the component library setting ParentShowHint to true makes the control
        /// take its parent's ShowHint at once.
        /// </summary>
        public bool ParentShowHint { get => FParentShowHint; set => FParentShowHint = value; }
        public TCursor Cursor { get => FCursor; set => FCursor = value; }
        public TCursor DragCursor { get => FDragCursor; set => FDragCursor = value; }
        public TDragMode DragMode { get => FDragMode; set => FDragMode = value; }
        public TDragKind DragKind { get => FDragKind; set => FDragKind = value; }
        /// <summary>
        /// Does nothing in this stub: the call neither begins a drag nor raises OnStartDrag. The
        /// component library starts a drag operation, either at once or after the mouse has moved
        /// Threshold pixels.
        /// </summary>
        public void BeginDrag(bool Immediate, int Threshold = -1) { }
        public bool IsControl { get => FIsControl; set => FIsControl = value; }
        public object HelpContext { get => FHelpContext; set => FHelpContext = value; }

        public TBiDiMode BiDiMode { get => FBiDiMode; set { if (FBiDiMode != value) { FBiDiMode = value; FParentBiDiMode = false; Perform(M.CM_BIDIMODECHANGED, 0, 0); } } }
        public bool stored_BiDiMode() => !FParentBiDiMode;
        /// <summary>
        /// Stored only; the component library makes the control take its parent's BiDiMode when
        /// this is set to true.
        /// </summary>
        public bool ParentBiDiMode { get => FParentBiDiMode; set => FParentBiDiMode = value; }
        public bool IsRightToLeft() => SysUtils.Unit.SysLocale.MiddleEast && FBiDiMode != TBiDiMode.bdLeftToRight;
        public virtual bool UseRightToLeftAlignment() => SysUtils.Unit.SysLocale.MiddleEast && FBiDiMode == TBiDiMode.bdRightToLeft;
        public bool UseRightToLeftReading() => SysUtils.Unit.SysLocale.MiddleEast && FBiDiMode != TBiDiMode.bdLeftToRight;
        public bool UseRightToLeftScrollBar() => SysUtils.Unit.SysLocale.MiddleEast && (FBiDiMode == TBiDiMode.bdRightToLeft || FBiDiMode == TBiDiMode.bdRightToLeftNoAlign);

        public bool MouseCapture
        {
            get => CaptureState.Control == this;
            set { if (value) CaptureState.Control = this; else if (CaptureState.Control == this) CaptureState.Control = null; }
        }

        // Action.
        public TBasicAction Action
        {
            get => FActionLink?.Action;
            set
            {
                if (value == null) { FActionLink = null; return; }
                FActionLink = FActionLink ?? new TControlActionLink(this);
                FActionLink.Action = value;
                // CheckDefaults comes from the control's own loading state here; the component
                // library takes it from the action's ComponentState instead.
                ActionChange(value, (ComponentState & TComponentState.csLoading) != 0);
            }
        }
        protected internal virtual void ActionChange(object Sender, bool CheckDefaults)
        {
            if (Sender is ActnList.TCustomAction a)
            {
                // A caption equal to the control's Name counts as set here; when checking
                // defaults, the component library replaces that caption with the action's as well.
                if (!CheckDefaults || Caption == "") Caption = a.Caption;
                if (!CheckDefaults || Enabled) Enabled = a.Enabled;
                if (!CheckDefaults || Hint == "") Hint = a.Hint;
                if (!CheckDefaults || Visible) Visible = a.Visible;
            }
        }

        // Painting: a control paints when asked (PaintTo); Invalidate marks nothing.
        public virtual void Invalidate() { }
        /// <summary>
        /// Does nothing here, so Repaint and Refresh draw nothing; in the component library Update
        /// at once paints whatever part of the control is marked invalid.
        /// </summary>
        public virtual void Update() { }
        public virtual void Repaint() { Invalidate(); Update(); }
        public void Refresh() => Repaint();
        protected internal virtual uint GetPalette() => 0;
        public void BringToFront() => FParent?.SetZOrder(this, true);

        // Mouse.
        protected internal virtual void Click()
        {
            if (OnClick != null) OnClick(this);
            else if (FActionLink != null && (ComponentState & TComponentState.csDesigning) == 0) FActionLink.Execute(this);
        }
        protected internal virtual void DblClick() => OnDblClick?.Invoke(this);
        protected internal virtual void MouseDown(TMouseButton Button, TShiftState Shift, int X, int Y) => OnMouseDown?.Invoke(this, Button, Shift, X, Y);
        protected internal virtual void MouseUp(TMouseButton Button, TShiftState Shift, int X, int Y) => OnMouseUp?.Invoke(this, Button, Shift, X, Y);
        protected internal virtual void MouseMove(TShiftState Shift, int X, int Y) => OnMouseMove?.Invoke(this, Shift, X, Y);
        protected internal virtual void Resize() => OnResize?.Invoke(this);
        protected internal virtual void Changed() => Perform(M.CM_CHANGED, 0, 0);

        void DoMouseDown(TWMMouse Message, TMouseButton Button, TShiftState Shift)
        {
            if ((FControlStyle & TControlStyle.csNoStdEvents) == 0)
                MouseDown(Button, Forms.Unit.KeysToShiftState((ushort)Message.Keys) | Shift, Message.XPos, Message.YPos);
        }
        void DoMouseUp(TWMMouse Message, TMouseButton Button)
        {
            if ((FControlStyle & TControlStyle.csNoStdEvents) == 0)
                MouseUp(Button, Forms.Unit.KeysToShiftState((ushort)Message.Keys), Message.XPos, Message.YPos);
        }

        [MessageMethod((int)M.WM_LBUTTONDOWN)]
        public virtual void WMLButtonDown(ref TWMMouse Message)
        {
            SendCancelMode(this);
            CallDefault(Message.OriginalMessage);
            if ((FControlStyle & TControlStyle.csCaptureMouse) != 0) MouseCapture = true;
            if ((FControlStyle & TControlStyle.csClickEvents) != 0) FControlState |= TControlState.csClicked;
            FControlState |= TControlState.csLButtonDown;
            DoMouseDown(Message, TMouseButton.mbLeft, 0);
        }
        [MessageMethod((int)M.WM_LBUTTONDBLCLK)]
        public virtual void WMLButtonDblClk(ref TWMMouse Message)
        {
            SendCancelMode(this);
            CallDefault(Message.OriginalMessage);
            if ((FControlStyle & TControlStyle.csCaptureMouse) != 0) MouseCapture = true;
            if ((FControlStyle & TControlStyle.csClickEvents) != 0) DblClick();
            DoMouseDown(Message, TMouseButton.mbLeft, TShiftState.ssDouble);
        }
        [MessageMethod((int)M.WM_LBUTTONUP)]
        public virtual void WMLButtonUp(ref TWMMouse Message)
        {
            CallDefault(Message.OriginalMessage);
            if ((FControlStyle & TControlStyle.csCaptureMouse) != 0) MouseCapture = false;
            FControlState &= ~TControlState.csLButtonDown;
            if ((FControlState & TControlState.csClicked) != 0)
            {
                FControlState &= ~TControlState.csClicked;
                if (Types.Unit.PtInRect(ClientRect, W.SmallPointToPoint(Message.Pos))) Click();
            }
            DoMouseUp(Message, TMouseButton.mbLeft);
        }
        [MessageMethod((int)M.WM_RBUTTONDOWN)]
        public virtual void WMRButtonDown(ref TWMMouse Message) { CallDefault(Message.OriginalMessage); DoMouseDown(Message, TMouseButton.mbRight, 0); }
        [MessageMethod((int)M.WM_RBUTTONUP)]
        public virtual void WMRButtonUp(ref TWMMouse Message) { CallDefault(Message.OriginalMessage); DoMouseUp(Message, TMouseButton.mbRight); }
        [MessageMethod((int)M.WM_MOUSEMOVE)]
        public virtual void WMMouseMove(ref TWMMouse Message)
        {
            if ((FControlStyle & TControlStyle.csNoStdEvents) == 0)
                MouseMove(Forms.Unit.KeysToShiftState((ushort)Message.Keys), Message.XPos, Message.YPos);
        }
        [MessageMethod((int)M.WM_CANCELMODE)]
        public virtual void WMCancelMode(ref TWMNoParams Message) => MouseCapture = false;
        [MessageMethod((int)M.CM_MOUSEENTER)]
        public virtual void CMMouseEnter(ref TMessage Message) => FParent?.PerformWith(M.CM_MOUSEENTER, this, false);
        [MessageMethod((int)M.CM_MOUSELEAVE)]
        public virtual void CMMouseLeave(ref TMessage Message) => FParent?.PerformWith(M.CM_MOUSELEAVE, this, false);
        [MessageMethod((int)M.CM_ENABLEDCHANGED)]
        public virtual void CMEnabledChanged(ref TMessage Message) => Invalidate();
        [MessageMethod((int)M.CM_VISIBLECHANGED)]
        public virtual void CMVisibleChanged(ref TMessage Message) => Invalidate();
        [MessageMethod((int)M.CM_FONTCHANGED)]
        public virtual void CMFontChanged(ref TMessage Message) => Invalidate();
        [MessageMethod((int)M.CM_COLORCHANGED)]
        public virtual void CMColorChanged(ref TMessage Message) => Invalidate();
        [MessageMethod((int)M.CM_TEXTCHANGED)]
        public virtual void CMTextChanged(ref TMessage Message) => Invalidate();
        [MessageMethod((int)M.CM_PARENTFONTCHANGED)]
        public virtual void CMParentFontChanged(ref TCMParentFontChanged Message)
        {
            if (FParentFont && FParent != null) { FFont.Assign(FParent.Font); FParentFont = true; }
        }
        [MessageMethod((int)M.CM_PARENTCOLORCHANGED)]
        public virtual void CMParentColorChanged(ref TMessage Message)
        {
            if (FParentColor && FParent != null) { FColor = FParent.Color; Perform(M.CM_COLORCHANGED, 0, 0); }
        }
        [MessageMethod((int)M.CM_BIDIMODECHANGED)]
        public virtual void CMBiDiModeChanged(ref TMessage Message) => Invalidate();
        [MessageMethod((int)M.CM_DESIGNHITTEST)]
        public virtual void CMDesignHitTest(ref TWMMouse Message) => Message.Result = 0;
        [MessageMethod((int)M.WM_WINDOWPOSCHANGING)]
        public virtual void WMWindowPosChanging(ref TWMWindowPosMsg Message) { }

        /// <summary>Tells the focused control's form that the mouse went elsewhere.</summary>
        public void SendCancelMode(TControl Sender)
        {
            TControl control = this;
            while (control != null)
            {
                // Stops at the nearest form; the component library keeps walking up the parents,
                // so each form that contains the control is told, including a form parented inside
                // another.
                if (control is Forms.TCustomForm form) { form.SendCancelMode(Sender); return; }
                control = control.FParent;
            }
        }

        /// <summary>Asks the control to draw its client area onto the given device context; it and the controls in it paint as copies (csPaintCopy).</summary>
        public void PaintTo(uint DC, int X, int Y)
        {
            SetPaintCopy(this, true);
            try { PaintTo(W.CanvasOf(DC), X, Y); }
            finally { SetPaintCopy(this, false); }
        }
        static void SetPaintCopy(TControl Control, bool On)
        {
            Control.FControlState = On ? Control.FControlState | TControlState.csPaintCopy : Control.FControlState & ~TControlState.csPaintCopy;
            if (Control is TWinControl w) foreach (TControl c in w.FControls) SetPaintCopy(c, On);
        }
        internal virtual void PaintTo(System.Drawing.Graphics G, int X, int Y)
        {
            var state = G.Save();
            try
            {
                G.TranslateTransform(X, Y);
                uint dc = W.CreateDeviceContext(G, 0, 0, FWidth, FHeight);
                try { Perform(M.WM_PAINT, (int)dc, 0); }
                finally { W.DeleteDC(dc); }
            }
            finally { G.Restore(state); }
        }

    }

    public partial class TControl
    {
        /// <summary>The class reference of the control classes (the class group forms are read in).</summary>
        public class __n4ca8c4fc9c8d6b046098b255 : TComponentClassRef
        {
            public static __n4ca8c4fc9c8d6b046098b255 __nb235c1e93c71e7796b98d39c = new __n4ca8c4fc9c8d6b046098b255();
            public __n4ca8c4fc9c8d6b046098b255() { FInstanceTypeHandle = typeof(TControl).TypeHandle; }
        }
    }

    public class EInvalidOperation : Exception { public EInvalidOperation(string Msg) : base(Msg) { } }


    /// <summary>A control with no window: it paints on its parent's canvas.</summary>
    public class TGraphicControl : TControl
    {
        internal TCanvas FCanvas;
        public TGraphicControl(Component AOwner) : base(AOwner) { FCanvas = new TControlCanvas { Control = this }; }
        public TCanvas Canvas => FCanvas;
        protected internal virtual void Paint() { }
        [MessageMethod((int)M.WM_PAINT)]
        public virtual void WMPaint(ref TWMPaint Message)
        {
            if (Message.DC == 0) return;
            FCanvas.Lock();
            try
            {
                FCanvas.Handle = Message.DC;
                try { Paint(); } finally { FCanvas.Handle = 0; }
            }
            finally { FCanvas.Unlock(); }
        }
        public override void Destroy() { if (Disposed_) return; base.Destroy(); }
    }

    /// <summary>A canvas that draws on a control: with no handle given, it takes the control's device context.</summary>
    public class TControlCanvas : TCanvas
    {
        TControl FControl;
        uint FDeviceContext;
        public TControl Control { get => FControl; set { FreeHandle(); FControl = value; } }
        public void FreeHandle()
        {
            if (FDeviceContext != 0) { Handle = 0; W.DeleteDC(FDeviceContext); FDeviceContext = 0; }
        }
        public void UpdateTextFlags() { TextFlags = FControl != null && FControl.UseRightToLeftReading() ? 0x2000 : 0; }
        protected internal override void CreateHandle()
        {
            if (FControl == null) { base.CreateHandle(); return; }
            // UpdateTextFlags is not called when the handle is made, as it is in the component
            // library, so TextFlags keep whatever they held.
            FDeviceContext = W.ControlDC(FControl);
            Handle = FDeviceContext;
        }
    }

    public class TImageList : ImgList.TCustomImageList
    {
        public TImageList(Component AOwner) : base(AOwner) { }
        public class __n6a3de0c6b26c381257b02469 : TComponentClassRef
        {
            public static readonly __n6a3de0c6b26c381257b02469 __nb235c1e93c71e7796b98d39c = new __n6a3de0c6b26c381257b02469();
            public __n6a3de0c6b26c381257b02469() { FInstanceTypeHandle = typeof(TImageList).TypeHandle; }
        }
    }

    /// <summary>The class reference of a component class: Create makes a component of the class it stands for.</summary>
    public class TComponentClassRef : ClassReference
    {
        public Component Create(Component AOwner) => (Component)Activator.CreateInstance(InstanceType, AOwner);
    }

    public partial class Unit
    {
        public static bool NewStyleControls = true;
        public const int CM_CHILDKEY = M.CM_CHILDKEY, CM_COLORCHANGED = M.CM_COLORCHANGED;

        public static void ChangeBiDiModeAlignment(ref TAlignment Alignment)
        {
            if (Alignment == TAlignment.taLeftJustify) Alignment = TAlignment.taRightJustify;
            else if (Alignment == TAlignment.taRightJustify) Alignment = TAlignment.taLeftJustify;
        }
        public static TWinControl FindControl(uint Handle) => W.ObjectOf((int)Handle) as TWinControl;
        /// <summary>
        /// Does nothing here; the component library sets the input method editor of the window hWnd
        /// to the state that Mode asks for.
        /// </summary>
        public static void SetImeMode(uint hWnd, TImeMode Mode) { }
        /// <summary>
        /// Does nothing here; the component library loads and activates the keyboard layout called
        /// Name.
        /// </summary>
        public static void SetImeName(string Name) { }
    }

    /// <summary>The control under capture, kept for the application.</summary>
    internal static class CaptureState
    {
        public static TControl Control;
    }
}

namespace Elrevia.Vcl.Controls
{
    /// <summary>
    /// A control with a window: its handle is an entry of the window table, made when first asked for; it holds
    /// child controls, takes the focus and gets the keys.
    /// </summary>
    public partial class TWinControl : TControl, IWinControl
    {
        internal readonly List<TControl> FControls = new List<TControl>();
        internal readonly List<TWinControl> FTabList = new List<TWinControl>();
        internal uint FHandle;
        internal bool FTabStop, FCtl3D = true, FParentCtl3D = true, FDoubleBuffered;
        internal int FAlignLevel;
        internal TBevelCut FBevelInner = TBevelCut.bvRaised, FBevelOuter = TBevelCut.bvLowered;
        internal TBevelEdges FBevelEdges = TBevelEdges.beLeft | TBevelEdges.beTop | TBevelEdges.beRight | TBevelEdges.beBottom;
        internal TBevelKind FBevelKind;
        internal int FBevelWidth = 1, FBorderWidth;
        internal TImeMode FImeMode = TImeMode.imDontCare;
        internal string FImeName = "";
        internal TBrush FBrush;
        public TNotifyEvent OnEnter, OnExit;
        public TKeyEvent OnKeyDown, OnKeyUp;
        public TKeyPressEvent OnKeyPress;

        public TWinControl(Component AOwner) : base(AOwner)
        {
            FBrush = new TBrush();
            FBrush.Color = FColor;
        }

        public override void Destroy()
        {
            if (Disposed_) return;
            TComponentHelper.Destroying(this);
            // Frees only children that have no owner and are not already being destroyed; the
            // others are only taken out below. The component library's TWinControl destroys every
            // child control when it is destroyed, owned or not.
            foreach (TControl c in FControls.ToArray()) if ((c.ComponentState & TComponentState.csDestroying) == 0 && c.Owner == null) c.Free();
            foreach (TControl c in FControls.ToArray()) RemoveControl(c);
            DestroyHandle();
            base.Destroy();
        }

        // Window handle.
        public uint Handle { get { HandleNeeded(); return FHandle; } }
        public bool HandleAllocated() => FHandle != 0;
        public void HandleNeeded() { if (FHandle == 0) { FParent?.HandleNeeded(); CreateHandle(); } }
        /// <summary>Makes the window, then the windows of the visible children, as showing a window does.</summary>
        protected internal virtual void CreateHandle()
        {
            if (FHandle != 0) return;
            CreateWnd();
            foreach (TControl c in FControls.ToArray()) if (c is TWinControl w && w.FVisible) w.HandleNeeded();
        }
        protected internal virtual void CreateParams(ref TCreateParams Params)
        {
            Params.Caption = FText;
            Params.Style = 0x40000000 | 0x02000000;
            Params.X = FLeft; Params.Y = FTop; Params.Width = FWidth; Params.Height = FHeight;
        }
        void IWinControl.CreateParams(ref TCreateParams Params) => CreateParams(ref Params);
        protected internal virtual void CreateWnd()
        {
            var Params = new TCreateParams();
            CreateParams(ref Params);
            CreateWindowHandle(Params);
        }
        protected internal virtual void CreateWindowHandle(TCreateParams Params) { FHandle = W.RegisterWindow(this); }
        protected internal virtual void DestroyWnd() { if (FHandle != 0) { W.UnregisterWindow(FHandle); FHandle = 0; } }
        public void DestroyHandle()
        {
            if (FHandle == 0) return;
            foreach (TControl c in FControls) (c as TWinControl)?.DestroyHandle();
            DestroyWnd();
        }
        /// <summary>Makes the window anew, as after a change of its creation parameters.</summary>
        protected internal void RecreateWnd() { if (FHandle != 0) Perform(M.CM_RECREATEWND, 0, 0); }
        [MessageMethod((int)M.CM_RECREATEWND)]
        public virtual void CMRecreateWnd(ref TMessage Message)
        {
            // Focus is not given back: in the component library a control that had the focus takes
            // it again once its new window exists.
            if (FHandle == 0) return;
            DestroyHandle();
            HandleNeeded();
        }

        /// <summary>The class reference of a windowed control class.</summary>
        public class TWinControlClass : TControl.__n4ca8c4fc9c8d6b046098b255 { }
        /// <summary>TWinControl's own class reference.</summary>
        public class __n5ba6374a88a2a02f3be7817a : TWinControlClass
        {
            public static __n5ba6374a88a2a02f3be7817a __nb235c1e93c71e7796b98d39c = new __n5ba6374a88a2a02f3be7817a();
            public __n5ba6374a88a2a02f3be7817a() { FInstanceTypeHandle = typeof(TWinControl).TypeHandle; FClassParent = TControl.__n4ca8c4fc9c8d6b046098b255.__nb235c1e93c71e7796b98d39c; }
        }
        /// <summary>The class of the window a floated control is put in.</summary>
        public TWinControlClass FloatingDockSiteClass;
        /// <summary>Floats the control: it is put in a new window of FloatingDockSiteClass at the screen rectangle given.</summary>
        public void ManualFloat(TRect ScreenPos)
        {
            // FloatingDockSiteClass gets no default in this stub, whereas the component library's
            // constructor sets it to its dock form class. The library also docks the control into
            // the host; here the new host simply becomes the parent.
            var host = (TWinControl)FloatingDockSiteClass.Create(this);
            host.BoundsRect = ScreenPos;
            Parent = host;
            host.Visible = true;
        }

        // Children.
        public int ControlCount => FControls.Count;
        public TControl get_Controls(int Index) => FControls[Index];
        public void InsertControl(TControl AControl)
        {
            AControl.ValidateContainer(this);
            PerformWith(M.CM_CONTROLLISTCHANGING, AControl, true);
            ControlListChange(true, AControl);
            FControls.Add(AControl);
            AControl.FParent = this;
            if (AControl is TWinControl w && !FTabList.Contains(w)) FTabList.Add(w);
            if (AControl.FParentFont) { AControl.FFont.Assign(FFont); AControl.FParentFont = true; }
            if (AControl.FParentColor) AControl.FColor = FColor;
            PerformWith(M.CM_CONTROLCHANGE, AControl, true);
            if (FHandle != 0 && AControl is TWinControl child && child.FVisible) child.HandleNeeded();
            Realign();
        }
        public void RemoveControl(TControl AControl)
        {
            if (!FControls.Contains(AControl)) return;
            Forms.Unit.GetParentForm(this)?.ControlRemoved(AControl);
            // Removal sends no CM_CONTROLCHANGE here. The component library sends it with LParam 0
            // (false) when a control leaves, so in this stub a handler of that message sees only
            // insertions.
            ControlListChange(false, AControl);
            FControls.Remove(AControl);
            if (AControl is TWinControl w) { FTabList.Remove(w); w.DestroyHandle(); }
            AControl.FParent = null;
            Realign();
        }
        protected internal virtual void ControlListChange(bool Inserting, TControl Child) { }
        internal void SetZOrder(TControl Control, bool TopMost)
        {
            FControls.Remove(Control);
            if (TopMost) FControls.Add(Control); else FControls.Insert(0, Control);
        }
        public bool ContainsControl(TControl Control)
        {
            for (TControl c = Control; c != null; c = c.FParent) if (c == this) return true;
            return false;
        }

        // Alignment of the children: top, bottom, left and right take their edge, client takes what is left.
        public void Realign() { if (FAlignLevel == 0) AlignControls(null, ClientRect); }
        protected internal virtual void AlignControls(TControl AControl, TRect Rect)
        {
            FAlignLevel++;
            try
            {
                // Within each alignment, children go in list order. The component library first
                // sorts them by position (top-aligned ones by Top, left-aligned ones by Left, and
                // so on), and it also lays out alCustom children, which this loop leaves where
                // they are.
                foreach (TAlign align in new[] { TAlign.alTop, TAlign.alBottom, TAlign.alLeft, TAlign.alRight, TAlign.alClient })
                    foreach (TControl c in FControls.ToArray())
                    {
                        if (c.FAlign != align || !c.FVisible) continue;
                        int w = Rect.Right - Rect.Left, h = Rect.Bottom - Rect.Top;
                        switch (align)
                        {
                            case TAlign.alTop: c.SetBounds(Rect.Left, Rect.Top, w, c.FHeight); Rect.Top += c.FHeight; break;
                            case TAlign.alBottom: c.SetBounds(Rect.Left, Rect.Bottom - c.FHeight, w, c.FHeight); Rect.Bottom -= c.FHeight; break;
                            case TAlign.alLeft: c.SetBounds(Rect.Left, Rect.Top, c.FWidth, h); Rect.Left += c.FWidth; break;
                            case TAlign.alRight: c.SetBounds(Rect.Right - c.FWidth, Rect.Top, c.FWidth, h); Rect.Right -= c.FWidth; break;
                            default: c.SetBounds(Rect.Left, Rect.Top, w, h); break;
                        }
                    }
            }
            finally { FAlignLevel--; }
        }

        // Appearance.
        public TBrush Brush => FBrush;
        [MessageMethod((int)M.CM_COLORCHANGED)]
        public override void CMColorChanged(ref TMessage Message)
        {
            FBrush.Color = FColor;
            NotifyControls(M.CM_PARENTCOLORCHANGED);
            Invalidate();
        }
        [MessageMethod((int)M.CM_FONTCHANGED)]
        public override void CMFontChanged(ref TMessage Message)
        {
            NotifyControls(M.CM_PARENTFONTCHANGED);
            Invalidate();
        }
        [MessageMethod((int)M.CM_ENABLEDCHANGED)]
        public override void CMEnabledChanged(ref TMessage Message)
        {
            if (!Enabled && Focused()) Forms.Unit.GetParentForm(this)?.SelectNextFrom(this);
            Invalidate();
        }
        [MessageMethod((int)M.CM_CTL3DCHANGED)]
        public virtual void CMCtl3DChanged(ref TMessage Message) { NotifyControls(M.CM_PARENTCTL3DCHANGED); }
        [MessageMethod((int)M.CM_PARENTCTL3DCHANGED)]
        public virtual void CMParentCtl3DChanged(ref TMessage Message) { if (FParentCtl3D && FParent != null) { FCtl3D = FParent.FCtl3D; FParentCtl3D = true; } }
        public bool Ctl3D { get => FCtl3D; set { if (FCtl3D != value) { FCtl3D = value; FParentCtl3D = false; Perform(M.CM_CTL3DCHANGED, 0, 0); } } }
        public bool stored_Ctl3D() => !FParentCtl3D;
        public bool ParentCtl3D { get => FParentCtl3D; set => FParentCtl3D = value; }
        public bool DoubleBuffered { get => FDoubleBuffered; set => FDoubleBuffered = value; }
        public TBevelCut BevelInner { get => FBevelInner; set => FBevelInner = value; }
        public TBevelCut BevelOuter { get => FBevelOuter; set => FBevelOuter = value; }
        public TBevelEdges BevelEdges { get => FBevelEdges; set => FBevelEdges = value; }
        public TBevelKind BevelKind { get => FBevelKind; set => FBevelKind = value; }
        public TBevelWidth BevelWidth { get => (TBevelWidth)FBevelWidth; set => FBevelWidth = (int)value; }
        public int BorderWidth { get => FBorderWidth; set { FBorderWidth = value; Realign(); } }
        public TImeMode ImeMode { get => FImeMode; set => FImeMode = value; }
        public string ImeName { get => FImeName; set => FImeName = value ?? ""; }
        public void NotifyControls(uint Msg)
        {
            foreach (TControl c in FControls.ToArray()) c.Perform(Msg, 0, 0);
        }
        public void Broadcast(ref TMessage Message)
        {
            foreach (TControl c in FControls.ToArray())
            {
                c.WindowProc(ref Message);
                if (Message.Result != 0) return;
            }
        }

        // Focus and tab order.
        public bool TabStop { get => FTabStop; set { FTabStop = value; Perform(M.CM_TABSTOPCHANGED, 0, 0); } }
        public TTabOrder TabOrder
        {
            get => (TTabOrder)(FParent?.FTabList.IndexOf(this) ?? -1);
            set
            {
                if (FParent == null) return;
                List<TWinControl> list = FParent.FTabList;
                list.Remove(this);
                int i = (short)value;
                list.Insert(i < 0 || i > list.Count ? list.Count : i, this);
            }
        }
        public virtual void GetTabOrderList(TList List)
        {
            foreach (TWinControl c in FTabList)
            {
                List.Add(c);
                c.GetTabOrderList(List);
            }
        }
        protected internal void FixupTabList() { }
        public bool Focused() => FHandle != 0 && W.GetFocus() == FHandle;
        /// <summary>Whether the control and its parents up to its form are visible and enabled (the form itself may be hidden yet).</summary>
        public virtual bool CanFocus()
        {
            // A control outside any form has all its parents checked here and can give true; the
            // component library's CanFocus gives false for a control with no parent form.
            Forms.TCustomForm form = Forms.Unit.GetParentForm(this);
            for (TControl c = this; c != null && c != form; c = c.FParent)
                if (!c.FVisible || !c.Enabled) return false;
            return true;
        }
        public virtual void SetFocus()
        {
            Forms.TCustomForm form = Forms.Unit.GetParentForm(this);
            // With no form, the window is focused here when CanFocus allows; the component library
            // raises an EInvalidOperation for a control that has neither a parent form nor a
            // parent window.
            if (form != null) form.FocusControl(this);
            else if (CanFocus()) W.SetFocus(Handle);
        }
        public TWinControl FindNextControl(TWinControl CurControl, bool GoForward, bool CheckTabStop, bool CheckParent)
        {
            var list = new TList();
            GetTabOrderList(list);
            int count = list.Count;
            if (count == 0) return null;
            int start = CurControl == null ? (GoForward ? count - 1 : 0) : list.IndexOf(CurControl);
            if (start < 0) start = GoForward ? count - 1 : 0;
            int i = start;
            do
            {
                i = GoForward ? (i + 1) % count : (i - 1 + count) % count;
                var c = (TWinControl)list.get_Items(i);
                // CurControl itself is skipped. The component library's search may wrap round to
                // CurControl and return it when no other control qualifies, so on a form whose
                // only focusable control is focused, Tab finds that control there but gives null
                // here.
                if (c != CurControl && c.CanFocus() && (!CheckTabStop || c.TabStop) && (!CheckParent || c.FParent == this)) return c;
            } while (i != start);
            return null;
        }
        public void SelectNext(TWinControl CurControl, bool GoForward, bool CheckTabStop)
        {
            TWinControl next = FindNextControl(CurControl, GoForward, CheckTabStop, !CheckTabStop);
            next?.SetFocus();
        }
        protected internal virtual void DoEnter() => OnEnter?.Invoke(this);
        protected internal virtual void DoExit() => OnExit?.Invoke(this);
        [MessageMethod((int)M.CM_ENTER)]
        public virtual void CMEnter(ref TWMNoParams Message) => DoEnter();
        [MessageMethod((int)M.CM_EXIT)]
        public virtual void CMExit(ref TWMNoParams Message) => DoExit();
        [MessageMethod((int)M.WM_SETFOCUS)]
        public virtual void WMSetFocus(ref TWMSetFocus Message)
        {
            Forms.TCustomForm form = Forms.Unit.GetParentForm(this);
            if (form != null && !form.SetFocusedControl(this)) return;
            CallDefault(Message.OriginalMessage);
        }
        [MessageMethod((int)M.WM_KILLFOCUS)]
        public virtual void WMKillFocus(ref TWMKillFocus Message) { }
        [MessageMethod((int)M.CM_DIALOGKEY)]
        public virtual void CMDialogKey(ref TWMKey Message) { TMessage m = Message.OriginalMessage; Broadcast(ref m); }
        [MessageMethod((int)M.CM_CHILDKEY)]
        public virtual void CMChildKey(ref TCMChildKey Message) { }
        [MessageMethod((int)M.WM_IME_STARTCOMPOSITION)]
        public virtual void WMIMEStartComp(ref TMessage Message) { }
        [MessageMethod((int)M.WM_SETCURSOR)]
        public virtual void WMSetCursor(ref TWMSetCursor Message) { }
        [MessageMethod((int)M.WM_ERASEBKGND)]
        public virtual void WMEraseBkgnd(ref TWMEraseBkgnd Message)
        {
            if (Message.DC == 0) return;
            W.CanvasOf(Message.DC).FillRectangle(new System.Drawing.SolidBrush(Graphics.Unit.ToColor(FColor)), 0, 0, FWidth, FHeight);
            Message.Result = 1;
        }
        [MessageMethod((int)M.WM_SIZE)]
        public virtual void WMSize(ref TWMSize Message) { Realign(); Resize(); }
        [MessageMethod((int)M.WM_GETDLGCODE)]
        public virtual void WMGetDlgCode(ref TWMNoParams Message) => CallDefault(Message.OriginalMessage);

        /// <summary>A click on a window that can take the focus gives it the focus, as the window system does.</summary>
        protected internal override void WndProc(ref TMessage Message)
        {
            if ((Message.Msg == M.WM_LBUTTONDOWN || Message.Msg == M.WM_LBUTTONDBLCLK) && (ComponentState & TComponentState.csDesigning) == 0
                && !(this is Forms.TCustomForm) && CanFocus() && !Focused() && FTabStop)
                SetFocus();
            base.WndProc(ref Message);
        }

        // Keys.
        protected internal virtual void KeyDown(ref ushort Key, TShiftState Shift) => OnKeyDown?.Invoke(this, ref Key, Shift);
        protected internal virtual void KeyUp(ref ushort Key, TShiftState Shift) => OnKeyUp?.Invoke(this, ref Key, Shift);
        protected internal virtual void KeyPress(ref char Key) => OnKeyPress?.Invoke(this, ref Key);
        public TKeyEvent get_OnKeyDown() => OnKeyDown;
        bool DoKeyDown(TWMKey Message)
        {
            Forms.TCustomForm form = Forms.Unit.GetParentForm(this);
            TShiftState shift = Forms.Unit.KeyDataToShiftState(Message.KeyData);
            ushort key = Message.CharCode;
            if (form != null && form != this && form.KeyPreview) { form.KeyDown(ref key, shift); Message.CharCode = key; if (key == 0) return true; }
            if ((FControlStyle & TControlStyle.csNoStdEvents) == 0) { KeyDown(ref key, shift); Message.CharCode = key; }
            return key == 0;
        }
        bool DoKeyPress(TWMKey Message)
        {
            Forms.TCustomForm form = Forms.Unit.GetParentForm(this);
            char ch = (char)Message.CharCode;
            if (form != null && form != this && form.KeyPreview) { form.KeyPress(ref ch); Message.CharCode = ch; if (ch == 0) return true; }
            if ((FControlStyle & TControlStyle.csNoStdEvents) == 0) { KeyPress(ref ch); Message.CharCode = ch; }
            return ch == 0;
        }
        /// <summary>Tab, Enter and Escape go to the form as dialog keys unless the control asks for them.</summary>
        [MessageMethod((int)M.WM_KEYDOWN)]
        public virtual void WMKeyDown(ref TWMKey Message)
        {
            if (DoKeyDown(Message)) { Message.Result = 1; return; }
            ushort key = Message.CharCode;
            if (key == 9 || key == 13 || key == 27 || (key >= 33 && key <= 40))
            {
                int code = Perform(M.WM_GETDLGCODE, 0, 0);
                bool wanted = key == 9 ? (code & (W.DLGC_WANTTAB | W.DLGC_WANTALLKEYS)) != 0
                    : key >= 33 ? (code & (W.DLGC_WANTARROWS | W.DLGC_WANTALLKEYS)) != 0 : (code & W.DLGC_WANTALLKEYS) != 0;
                if (!wanted)
                {
                    Forms.TCustomForm form = Forms.Unit.GetParentForm(this);
                    if (form != null && form.Perform(M.CM_DIALOGKEY, key, Message.KeyData) != 0) { Message.Result = 1; return; }
                }
            }
            CallDefault(Message.OriginalMessage);
        }
        [MessageMethod((int)M.WM_KEYUP)]
        public virtual void WMKeyUp(ref TWMKey Message)
        {
            ushort key = Message.CharCode;
            // No form's KeyPreview is consulted for a key release here. In the component library a
            // form with KeyPreview sees KeyUp before the control, just as this stub lets it see
            // key downs and key presses.
            if ((FControlStyle & TControlStyle.csNoStdEvents) == 0) { KeyUp(ref key, Forms.Unit.KeyDataToShiftState(Message.KeyData)); Message.CharCode = key; }
            if (key != 0) CallDefault(Message.OriginalMessage);
        }
        [MessageMethod((int)M.WM_CHAR)]
        public virtual void WMChar(ref TWMKey Message)
        {
            if (!DoKeyPress(Message)) CallDefault(Message.OriginalMessage);
        }

        // Painting.
        [MessageMethod((int)M.WM_PAINT)]
        public virtual void WMPaint(ref TWMPaint Message) => PaintHandler(ref Message);
        public void PaintHandler(ref TWMPaint Message)
        {
            uint dc = Message.DC;
            var ps = new Windows.tagPAINTSTRUCT();
            if (dc == 0) dc = W.BeginPaint(Handle, out ps);
            try
            {
                PaintWindow(dc);
                PaintControls(dc, null);
            }
            finally { if (Message.DC == 0) W.EndPaint(Handle, ref ps); }
        }
        /// <summary>The window's own look: its background, then what the window class draws (DefaultHandler).</summary>
        protected internal virtual void PaintWindow(uint DC)
        {
            var message = new TMessage(M.WM_PAINT, (int)DC, 0);
            object boxed = message;
            DefaultHandler(ref boxed);
        }
        /// <summary>Paints the children in z-order: each on the same surface, moved to its place.</summary>
        public void PaintControls(uint DC, TControl First)
        {
            System.Drawing.Graphics g = W.CanvasOf(DC);
            var origin = W.OriginOf(DC);
            // Every child is painted here, windowed ones included, starting from the first. The
            // component library's PaintControls draws only the non-windowed children, starting at
            // First, since each windowed child paints its own window.
            foreach (TControl c in FControls.ToArray())
            {
                if (!c.Visible && (ComponentState & TComponentState.csDesigning) == 0) continue;
                var state = g.Save();
                try
                {
                    g.SetClip(new System.Drawing.Rectangle(c.FLeft, c.FTop, c.FWidth, c.FHeight), System.Drawing.Drawing2D.CombineMode.Intersect);
                    c.PaintTo(g, c.FLeft, c.FTop);
                }
                finally { g.Restore(state); }
            }
        }
        internal override void PaintTo(System.Drawing.Graphics G, int X, int Y)
        {
            var state = G.Save();
            try
            {
                G.TranslateTransform(X, Y);
                G.SetClip(new System.Drawing.Rectangle(0, 0, FWidth, FHeight), System.Drawing.Drawing2D.CombineMode.Intersect);
                uint dc = W.CreateDeviceContext(G, 0, 0, FWidth, FHeight);
                try
                {
                    Perform(M.WM_ERASEBKGND, (int)dc, (int)dc);
                    Perform(M.WM_PAINT, (int)dc, 0);
                }
                finally { W.DeleteDC(dc); }
            }
            finally { G.Restore(state); }
        }
        /// <summary>The painted control as a bitmap, children included.</summary>
        public System.Drawing.Bitmap PaintToBitmap()
        {
            var bitmap = new System.Drawing.Bitmap(global::System.Math.Max(1, FWidth), global::System.Math.Max(1, FHeight));
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap)) PaintTo(g, 0, 0);
            return bitmap;
        }
        public override void Invalidate() { }
        /// <summary>Adds the right-to-left extended styles that the control's bidirectional mode asks for.</summary>
        protected internal void AddBiDiModeExStyle(ref uint ExStyle)
        {
            if (UseRightToLeftReading()) ExStyle |= 0x2000;
            if (UseRightToLeftScrollBar()) ExStyle |= 0x4000;
            if (UseRightToLeftAlignment()) ExStyle |= 0x1000;
        }
    }

    /// <summary>A windowed control that paints itself on its canvas.</summary>
    public class TCustomControl : TWinControl
    {
        internal TCanvas FCanvas;
        public TCustomControl(Component AOwner) : base(AOwner) { FCanvas = new TControlCanvas { Control = this }; }
        public TCanvas Canvas => FCanvas;
        protected internal virtual void Paint() { }
        protected internal override void PaintWindow(uint DC)
        {
            FCanvas.Lock();
            try
            {
                FCanvas.Handle = DC;
                // Paint is called without UpdateTextFlags first; the component library calls it so
                // that the canvas reads right to left when the control does.
                try { Paint(); } finally { FCanvas.Handle = 0; }
            }
            finally { FCanvas.Unlock(); }
        }
        public override void Destroy()
        {
            if (Disposed_) return;
            base.Destroy();
            (FCanvas as TControlCanvas)?.FreeHandle();
        }
    }

}

