// Stand-in for the component library's Forms unit: forms that read their layout from the text form file shipped
// beside their class (an embedded resource named after the class, read through TReader), the active control and
// focus, modal showing with no one at the screen (Application.OnModalBegin plays the user; with none, the form
// is cancelled), the application and the screen objects.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Types;
using W = Elrevia.Vcl.Windows.Unit;
using M = Elrevia.Vcl.Messages.Unit;

namespace Elrevia.Vcl.Forms
{
    public enum TBorderStyle : byte { bsNone, bsSingle, bsSizeable, bsDialog, bsToolWindow, bsSizeToolWin }
    public enum TFormBorderStyle : byte { bsNone, bsSingle, bsSizeable, bsDialog, bsToolWindow, bsSizeToolWin }
    [Flags] public enum TBorderIcons : byte { biSystemMenu = 1, biMinimize = 2, biMaximize = 4, biHelp = 8 }
    public enum TPosition : byte { poDesigned, poDefault, poDefaultPosOnly, poDefaultSizeOnly, poScreenCenter, poDesktopCenter, poMainFormCenter, poOwnerFormCenter }
    public enum TFormStyle : byte { fsNormal, fsMDIChild, fsMDIForm, fsStayOnTop }
    public enum TCloseAction : byte { caNone, caHide, caFree, caMinimize }
    /// <summary>How a form is made: 0 reads no form file (CreateNew).</summary>
    public enum __n5282dcb73b7e25acd120ba7d : byte { at }
    public delegate void TCloseEvent(object Sender, ref TCloseAction Action);
    public delegate void TCloseQueryEvent(object Sender, ref bool CanClose);

    /// <summary>What a form's designer does: it sees the form's messages first and names its components.</summary>
    public interface IDesignerHook : IDesignerNotify
    {
        TCustomForm GetCustomForm();
        void SetCustomForm(TCustomForm Value);
        bool GetIsControl();
        void SetIsControl(bool Value);
        bool IsDesignMsg(TControl Sender, ref TMessage Message);
        void PaintGrid();
        void PaintMenu();
        void ValidateRename(Component AComponent, string CurName, string NewName);
        string UniqueName(string BaseName);
        Component GetRoot();
    }

    public class TControlScrollBar : MarshalByRefObject
    {
        public int Position, Range, Increment = 8;
        public int ScrollPos => Position;
        public bool Visible = true;
    }

    public class TScrollingWinControl : TWinControl
    {
        public TControlScrollBar HorzScrollBar = new TControlScrollBar(), VertScrollBar = new TControlScrollBar();
        public bool AutoScroll;
        public TScrollingWinControl(Component AOwner) : base(AOwner) { }
    }

    public partial class TScrollBox : TScrollingWinControl
    {
        public TBorderStyle BorderStyle = TBorderStyle.bsSingle;
        public TScrollBox(Component AOwner) : base(AOwner) { FTabStop = false; FControlStyle |= TControlStyle.csAcceptsControls; }
    }

    /// <summary>A form: a top window that holds the active control and ends a modal show with its ModalResult.</summary>
    public class TCustomForm : TScrollingWinControl
    {
        internal TWinControl FActiveControl, FFocusedControl;
        internal int FModalResult;
        internal bool FKeyPreview, FShowing;
        internal IDesignerHook FDesigner;
        internal TCanvas FCanvas;
        public TFormBorderStyle BorderStyle = TFormBorderStyle.bsSizeable;
        public TBorderIcons BorderIcons = TBorderIcons.biSystemMenu | TBorderIcons.biMinimize | TBorderIcons.biMaximize;
        public TPosition Position;
        public TFormStyle FormStyle;
        public int PixelsPerInch = 96, TextHeight = 13;
        public bool Scaled = true;
        public TNotifyEvent OnShow, OnHide, OnCreate, OnDestroy, OnActivate, OnPaint;
        public TCloseEvent OnClose;
        public TCloseQueryEvent OnCloseQuery;

        /// <summary>Makes the form and reads its form file; a class with no form file of its own is an error, as a missing resource is.</summary>
        public TCustomForm(Component AOwner) : this(AOwner, 0, 0)
        {
            FControlState |= TControlState.csCreating;
            try
            {
                if (!InitInheritedComponent(this, typeof(TForm)) && GetType() != typeof(TForm) && GetType() != typeof(TCustomForm))
                    throw new EResNotFound(SysUtils.Unit.Format("Resource {0} not found", new object[] { GetType().Name }));
            }
            finally { FControlState &= ~TControlState.csCreating; }
            OnCreate?.Invoke(this);
        }

        /// <summary>Makes the form without reading a form file.</summary>
        public TCustomForm(Component AOwner, int Dummy, __n5282dcb73b7e25acd120ba7d Kind) : base(AOwner)
        {
            FVisible = false;
            FColor = TColor.clBtnFace;
            FControlStyle |= TControlStyle.csAcceptsControls;
            FWidth = 320; FHeight = 240;
            FCanvas = new TControlCanvas { Control = this };
            Unit.Screen.AddForm(this);
        }

        /// <summary>Reads the form files of the class and its ancestors down to RootAncestor, the oldest first.</summary>
        public static bool InitInheritedComponent(Component Instance, Type RootAncestor)
        {
            var chain = new List<Type>();
            for (Type t = Instance.GetType(); t != null && t != RootAncestor && t != typeof(TCustomForm); t = t.BaseType) chain.Insert(0, t);
            bool found = false;
            foreach (Type t in chain)
            {
                Stream resource = FindFormResource(t);
                if (resource == null) continue;
                using (resource)
                {
                    var text = new StreamReader(resource).ReadToEnd();
                    byte[] binary = Elrevia.Vcl.DfmConvert.TConvert.TextToBinary(text, t.Name);
                    var stream = new TMemoryStream();
                    stream.WriteBuffer(binary, binary.Length);
                    stream.Position = 0;
                    var reader = new TReader(stream, 4096);
                    reader.ReadRootComponent(Instance);
                }
                found = true;
            }
            return found;
        }
        static Stream FindFormResource(Type t)
        {
            foreach (string name in t.Assembly.GetManifestResourceNames())
                if (name == t.Name + ".dfm" || name.EndsWith("." + t.Name + ".dfm") || name == t.Name + ".nfm" || name.EndsWith("." + t.Name + ".nfm"))
                    return t.Assembly.GetManifestResourceStream(name);
            return null;
        }

        public override void Destroy()
        {
            if (Disposed_) return;
            OnDestroy?.Invoke(this);
            Unit.Screen.RemoveForm(this);
            base.Destroy();
        }

        public TCanvas Canvas => FCanvas;
        public IDesignerHook Designer { get => FDesigner; set => FDesigner = value; }
        public bool KeyPreview { get => FKeyPreview; set => FKeyPreview = value; }
        public int ModalResult { get => FModalResult; set => FModalResult = value; }
        public bool Active => Unit.Screen.ActiveForm == this;

        /// <summary>The control that has (or gets, when the form is shown) the focus.</summary>
        public TWinControl ActiveControl
        {
            get => FActiveControl;
            set
            {
                if (FActiveControl == value) return;
                if (value != null && (value == this || Unit.GetParentForm(value) != this || (ComponentState & TComponentState.csLoading) == 0 && !value.CanFocus())) throw new EInvalidOperation("Cannot focus a disabled or invisible window");
                if (FShowing && value != null) FocusControl(value); else FActiveControl = value;
            }
        }
        public void FocusControl(TWinControl Control)
        {
            if (!FShowing) { FActiveControl = Control; return; }
            if (Control.CanFocus()) W.SetFocus(Control.Handle);
        }
        /// <summary>
        /// The focus moves: each control that had it and does not hold the new one gets CM_EXIT, from the inside out (an
        /// exception there keeps the focus where it was); then each control that now holds it and did not before gets
        /// CM_ENTER, from the outside in.
        /// </summary>
        public virtual bool SetFocusedControl(TWinControl Control)
        {
            if (FFocusedControl == Control) return true;
            TWinControl old = FFocusedControl;
            for (TWinControl c = old; c != null && c != this && !c.ContainsControl(Control); c = c.FParent)
            {
                try { c.Perform(M.CM_EXIT, 0, 0); }
                catch { W.SetFocus(old.Handle); throw; }
            }
            FFocusedControl = Control;
            if (Control != this) FActiveControl = Control;
            var entered = new List<TWinControl>();
            for (TWinControl c = Control; c != null && c != this && (old == null || !c.ContainsControl(old)); c = c.FParent) entered.Insert(0, c);
            foreach (TWinControl c in entered) c.Perform(M.CM_ENTER, 0, 0);
            return true;
        }
        internal void ControlRemoved(TControl Control)
        {
            if (Control is TWinControl w && (w.ContainsControl(FActiveControl) || w == FActiveControl)) FActiveControl = null;
            if (Control is TWinControl f && (f.ContainsControl(FFocusedControl) || f == FFocusedControl)) FFocusedControl = null;
        }
        internal void SelectNextFrom(TWinControl Control) => SelectNext(Control, true, true);
        public void SendCancelMode(TControl Sender)
        {
            if (FActiveControl != null && FActiveControl != Sender) FActiveControl.PerformWith(M.CM_CANCELMODE, Sender, false);
        }

        /// <summary>Enter clicks the default button, Escape the cancel button; Tab moves the focus.</summary>
        [MessageMethod((int)M.CM_DIALOGKEY)]
        public override void CMDialogKey(ref TWMKey Message)
        {
            ushort key = Message.CharCode;
            if (key == W.VK_TAB)
            {
                SelectNext(FActiveControl, (Forms.Unit.KeyDataToShiftState(Message.KeyData) & TShiftState.ssShift) == 0, true);
                Message.Result = 1;
                return;
            }
            TMessage m = Message.OriginalMessage;
            Broadcast(ref m);
        }

        // Showing.
        protected internal override void SetVisible(bool Value)
        {
            base.SetVisible(Value);
            if (Value && !FShowing)
            {
                FShowing = true;
                HandleNeeded();
                Unit.Screen.FActiveForm = this;
                OnShow?.Invoke(this);
                TWinControl first = FActiveControl ?? FindNextControl(null, true, true, false);
                if (first != null && first.CanFocus()) W.SetFocus(first.Handle);
                OnActivate?.Invoke(this);
            }
            else if (!Value && FShowing)
            {
                FShowing = false;
                OnHide?.Invoke(this);
                if (FFocusedControl != null && W.GetFocus() == FFocusedControl.FHandle) W.SetFocus(0);
                FFocusedControl = null;
                if (Unit.Screen.FActiveForm == this) Unit.Screen.FActiveForm = null;
            }
        }
        public override bool Showing => FShowing;
        /// <summary>
        /// Shows the form and waits for its ModalResult, as the message loop would: Application.OnModalBegin plays the
        /// user at the screen (posted messages are delivered after it); when no one sets a result, the form is cancelled.
        /// </summary>
        public virtual int ShowModal()
        {
            FModalResult = 0;
            TCustomForm previousForm = Unit.Screen.FActiveForm;
            uint previousFocus = W.GetFocus();
            Show();
            try
            {
                Unit.Application.OnModalBegin?.Invoke(this);
                W.ProcessPostedMessages();
                if (FModalResult == 0) FModalResult = 2;
                if (!CloseQuery()) FModalResult = 0;
            }
            finally
            {
                Hide();
                // The form that was active before gets the focus back, as when the modal window closes.
                if (previousForm != null && previousForm.FShowing) Unit.Screen.FActiveForm = previousForm;
                if (previousFocus != 0 && W.ObjectOf((int)previousFocus) != null) W.SetFocus(previousFocus);
            }
            return FModalResult;
        }
        public virtual bool CloseQuery()
        {
            bool canClose = true;
            OnCloseQuery?.Invoke(this, ref canClose);
            return canClose;
        }
        public void Close()
        {
            if (!CloseQuery()) return;
            var action = TCloseAction.caHide;
            OnClose?.Invoke(this, ref action);
            if (FModalResult == 0) FModalResult = 2;
            if (action != TCloseAction.caNone) Hide();
        }
        public void Release() => Free();
        protected internal override void PaintWindow(uint DC) { FCanvas.Handle = DC; try { OnPaint?.Invoke(this); } finally { FCanvas.Handle = 0; } }
        public new void Show() { Visible = true; }
        public new void Hide() { Visible = false; }
    }

    public partial class TForm : TCustomForm
    {
        public TForm(Component AOwner) : base(AOwner) { }
        public TForm(Component AOwner, int Dummy, __n5282dcb73b7e25acd120ba7d Kind) : base(AOwner, Dummy, Kind) { }

        /// <summary>The class reference of a form class: its two constructors made virtual.</summary>
        public class __n5b1e0a34e8ae09a62a0eb5a3 : TComponentClassRef
        {
            public static __n5b1e0a34e8ae09a62a0eb5a3 __nb235c1e93c71e7796b98d39c = new __n5b1e0a34e8ae09a62a0eb5a3();
            public __n5b1e0a34e8ae09a62a0eb5a3() { FInstanceTypeHandle = typeof(TForm).TypeHandle; }
            public virtual object __n44d8890f883820620ec58307(Component AOwner) => new TForm(AOwner);
            public virtual object __n031d950c2947446590b0e203(Component AOwner, int Dummy, __n5282dcb73b7e25acd120ba7d Kind) => new TForm(AOwner, Dummy, Kind);
        }
    }

    public partial class TCustomDockForm : TCustomForm
    {
        public TCustomDockForm(Component AOwner) : base(AOwner, 0, 0) { }
        public class TCustomDockFormClass : TWinControl.TWinControlClass
        {
            public static readonly TCustomDockFormClass Instance = new TCustomDockFormClass();
            public TCustomDockFormClass() { FInstanceTypeHandle = typeof(TCustomDockForm).TypeHandle; }
        }
    }

    public class EResNotFound : Exception { public EResNotFound(string Msg) : base(Msg) { } }

    /// <summary>The application: an owner of forms, its title and the modal hook.</summary>
    public partial class TApplication : Component
    {
        public string Title = "";
        public TNotifyEvent OnModalBegin;
        public TApplication() { TComponentHelper.Create(this, null); }
        public uint Handle => 0;
        public void ProcessMessages() => W.ProcessPostedMessages();
        /// <summary>The focused control, the active form, then each of the form's controls is offered the action.</summary>
        public bool ExecuteAction(TBasicAction Action) => Offer(Action, (c, a) => c.ExecuteAction(a));
        /// <summary>As ExecuteAction; an action that no one handles is disabled unless it has its own handler.</summary>
        public bool UpdateAction(TBasicAction Action)
        {
            bool result = Offer(Action, (c, a) => c.UpdateAction(a));
            if (!result && Action is ActnList.TCustomAction custom && custom.Enabled && custom.DisableIfNoHandler) custom.Enabled = Action.OnExecute != null;
            return result;
        }
        static bool Offer(TBasicAction Action, Func<TControl, TBasicAction, bool> f)
        {
            TCustomForm form = Unit.Screen.ActiveForm;
            TWinControl focused = Unit.Screen.ActiveControl;
            if (focused != null && f(focused, Action)) return true;
            if (form == null) return false;
            if (f(form, Action)) return true;
            return OfferChildren(form, Action, f);
        }
        static bool OfferChildren(TWinControl Parent, TBasicAction Action, Func<TControl, TBasicAction, bool> f)
        {
            foreach (TControl c in Parent.FControls.ToArray())
            {
                if (!c.Visible) continue;
                if (f(c, Action)) return true;
                if (c is TWinControl w && OfferChildren(w, Action, f)) return true;
            }
            return false;
        }
    }

    /// <summary>The screen: the forms, the active form and control, the cursor.</summary>
    public class TScreen : Component
    {
        internal readonly List<TCustomForm> FForms = new List<TCustomForm>();
        internal TCustomForm FActiveForm;
        public TCursor Cursor;
        public string DefaultIme = "";
        public uint DefaultKbLayout;
        public int Width = 1024, Height = 768;
        public TScreen() { TComponentHelper.Create(this, null); }
        internal void AddForm(TCustomForm Form) { lock (FForms) FForms.Add(Form); }
        internal void RemoveForm(TCustomForm Form) { lock (FForms) FForms.Remove(Form); if (FActiveForm == Form) FActiveForm = null; }
        public int FormCount => FForms.Count;
        public TCustomForm get_Forms(int Index) => FForms[Index];
        public TCustomForm ActiveForm => FActiveForm;
        public TWinControl ActiveControl => FActiveForm?.FFocusedControl;
    }

    public partial class Unit
    {
        public static TApplication Application = new TApplication();
        public static TScreen Screen = new TScreen();

        public static TCustomForm GetParentForm(TControl Control, bool TopForm = true)
        {
            while (Control != null && Control.Parent != null) Control = Control.Parent;
            return Control as TCustomForm;
        }
        public static TCustomForm ValidParentForm(TControl Control, bool TopForm = true) =>
            GetParentForm(Control, TopForm) ?? throw new EInvalidOperation(SysUtils.Unit.Format("Control '{0}' has no parent window", new object[] { Control?.Name }));
        /// <summary>The shift state of a key message's data: bit 29 for Alt; Shift and Ctrl come with the key state.</summary>
        public static TShiftState KeyDataToShiftState(int KeyData)
        {
            TShiftState result = 0;
            if (W.GetKeyState(W.VK_SHIFT) < 0) result |= TShiftState.ssShift;
            if (W.GetKeyState(W.VK_CONTROL) < 0) result |= TShiftState.ssCtrl;
            if ((KeyData & 0x20000000) != 0) result |= TShiftState.ssAlt;
            return result;
        }
        /// <summary>The shift state of a mouse message's key flags (MK_SHIFT 4, MK_CONTROL 8, buttons 1, 2, 16).</summary>
        public static TShiftState KeysToShiftState(ushort Keys)
        {
            TShiftState result = 0;
            if ((Keys & 4) != 0) result |= TShiftState.ssShift;
            if ((Keys & 8) != 0) result |= TShiftState.ssCtrl;
            if ((Keys & 1) != 0) result |= TShiftState.ssLeft;
            if ((Keys & 2) != 0) result |= TShiftState.ssRight;
            if ((Keys & 16) != 0) result |= TShiftState.ssMiddle;
            return result;
        }
        /// <summary>The shift state of the keys held down on the keyboard.</summary>
        public static TShiftState KeyboardStateToShiftState()
        {
            TShiftState result = 0;
            if (W.GetKeyState(W.VK_SHIFT) < 0) result |= TShiftState.ssShift;
            if (W.GetKeyState(W.VK_CONTROL) < 0) result |= TShiftState.ssCtrl;
            if (W.GetKeyState(W.VK_MENU) < 0) result |= TShiftState.ssAlt;
            return result;
        }
    }
}
