/*
 * Binds a rich-text edit control to one field of a dataset through a TFieldDataLink, whose
 * data-change, editing-change and update-data callbacks are wired in the constructor to
 * DataChange, EditingChange and UpdateData. Blob fields are loaded into Lines by LoadMemo, either
 * automatically or on demand through the Enter key or a double-click; until then they show a
 * "(label)" placeholder, while other fields are shown as plain text. FMemoLoaded is the shared
 * state that decides whether keystrokes start editing, whether changes count as modifications and
 * whether the control may be written to. Actions that alter content call BeginEditing to put the
 * link into edit mode first, and leaving the control writes the content back through UpdateRecord.
 * Most remaining members republish inherited properties and events unchanged.
 */
namespace Elrevia.Vcl.DBCtrls
{
    using Elrevia.Delphi;
    using Elrevia.Delphi.System;
    using Elrevia.Vcl;
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.Controls;
    using Elrevia.Vcl.ComCtrls;
    using Elrevia.Vcl.Db;
    using Elrevia.Vcl.Forms;
    using Elrevia.Vcl.StdCtrls;
    using Elrevia.Vcl.Graphics;
    using Elrevia.Vcl.Menus;
    using Elrevia.Vcl.Messages;
    using Elrevia.Vcl.SysUtils;
    using Elrevia.Vcl.Windows;
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public partial class TDBRichEdit : TCustomRichEdit, IDataControl
    {
        /// <summary>
        /// Bit of ComponentState tested by DataChange and Loaded; when it is set, an unbound
        /// control shows its own Name, and Loaded refreshes the display.
        /// </summary>
        private const int DesigningState = 16;
        /// <summary>
        /// Bit masks tested against the TShiftState value in KeyDown: ShiftKeyState gates key 45,
        /// and CtrlKeyState gates keys 86 and 88.
        /// </summary>
        private const int ShiftKeyState = 1;
        private const int CtrlKeyState = 4;

        /// <summary>
        /// Link to the data source and field. It is created in the constructor and freed and set to
        /// null in Destroy, which is why Notification, ExecuteAction and UpdateAction check it for
        /// null.
        /// </summary>
        internal TFieldDataLink FDataLink;

        /// <summary>
        /// When true (the constructor's default), DataChange loads blob contents right away; when
        /// false, a blob shows only the "(label)" placeholder until LoadMemo is called.
        /// </summary>
        internal bool FAutoDisplay;

        /// <summary>
        /// Set by CMEnter and cleared by CMExit through SetFocused; DataChange uses it to choose
        /// between the field's Text and DisplayText for non-blob fields.
        /// </summary>
        internal bool FFocused;

        /// <summary>
        /// True once the control holds the field's real content rather than a placeholder. It gates
        /// editing in KeyDown, KeyPress and EditingChange, keeps Change from calling Modified, and
        /// stops LoadMemo from reloading.
        /// </summary>
        internal bool FMemoLoaded;

        /// <summary>
        /// Blob content captured by BeginEditing just before FDataLink.Edit() and emptied again in
        /// its finally block; DataChange compares it with the field so that a notification during
        /// that call can leave the loaded lines in place.
        /// </summary>
        internal string FDataSave;

        /// <summary>
        /// Puts the data link into edit mode if it isn't there already. For a blob field, the
        /// current AsString is kept in FDataSave for the length of Edit(), so a DataChange that
        /// runs meanwhile can skip reloading unchanged content. The finally block empties FDataSave
        /// whether or not Edit() throws.
        /// </summary>
        internal void BeginEditing()
        {
            if (!FDataLink.Editing)
            {
                try
                {
                    if ((Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(FDataLink.Field) as TField.FieldClass).IsBlob())
                        FDataSave = FDataLink.Field.AsString;
                    FDataLink.Edit();
                }
                finally
                {
                    FDataSave = "";
                }
            }
        }

        /// <summary>
        /// Handler for the link's data-change notification; it fills the control from the field.
        /// There are three cases: no field, a blob field and any other field, and each sets
        /// FMemoLoaded to match what is shown.
        /// </summary>
        internal void DataChange(System.Object f)
        {
            if (FDataLink.Field != null)
            {
                if ((Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(FDataLink.Field) as TField.FieldClass).IsBlob())
                {
                    // Blob content is (re)loaded only if AutoDisplay is on, or if the record is
                    // being edited and the content was already loaded; otherwise the placeholder
                    // is shown.
                    if (FAutoDisplay || (FDataLink.Editing && FMemoLoaded))
                    {
                        // Early return while BeginEditing holds FDataSave. When the first
                        // comparison, against "", is nonzero and the second, against the field's
                        // current AsString, is zero, the loaded lines are kept instead of being
                        // replaced by LoadMemo.
                        if (((Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(FDataSave, "") != 0)
                                    && (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(FDataSave
                                                    , FDataLink.Field.AsString) == 0)))
                        {
                            return;
                        }
                        // LoadMemo does nothing while FMemoLoaded is true, so the flag is cleared
                        // first to force the reload.
                        FMemoLoaded = false;
                        LoadMemo();
                    }
                    else
                    {
                        // Placeholder built from the field's display label: a label of Notes gives
                        // the text (Notes). Leaving FMemoLoaded false keeps the control read-only
                        // and lets Enter or a double-click load the real content.
                        base.Text = SysUtils.Unit.Format("(%s)", new System.Object[]{
                                    FDataLink.Field.get_DisplayLabel()});
                        FMemoLoaded = false;
                    }
                }
                else
                {
                    // While the control is focused on a modifiable field, the editable Text form
                    // is shown; otherwise DisplayText is shown. SetFocused calls Reset on focus
                    // changes so this choice is made again.
                    if ((FFocused && FDataLink.CanModify))
                    {
                        base.Text = FDataLink.Field.Text;
                    }
                    else
                    {
                        base.Text = FDataLink.Field.DisplayText;
                    }
                    // Non-blob text counts as loaded at once, so keystrokes can start editing
                    // immediately.
                    FMemoLoaded = true;
                }
            }
            else
            {
                // No field is bound: at design time the control shows its Name, and at run time it
                // is emptied.
                if (((int)TComponentHelper.get_ComponentState(this) & DesigningState) != 0)
                {
                    base.Text = base.Name;
                }
                else
                {
                    base.Text = "";
                }
                FMemoLoaded = false;
            }
            // The repaint is requested only when a window handle already exists, so DataChange can
            // run before the handle is created, for example from Loaded.
            if (base.HandleAllocated())
            {
                Windows.Unit.RedrawWindow(base.Handle, System.IntPtr.Zero, 0, 1029);
            }
        }

        /// <summary>
        /// Makes the inner control writable only while the link is editing and real content is
        /// loaded. For example, a dataset in edit mode that shows only the (label) placeholder
        /// stays read-only. Called by the link and at the end of LoadMemo.
        /// </summary>
        internal void EditingChange(System.Object f)
        {
            base.ReadOnly = !(FDataLink.Editing && FMemoLoaded);
        }

        internal string GetDataField()
        {
            return FDataLink.FieldName;
        }

        internal TDataSource GetDataSource()
        {
            return FDataLink.DataSource;
        }

        internal TField GetField()
        {
            return FDataLink.Field;
        }

        /// <summary>
        /// Reads the link's ReadOnly flag, which is separate from the control's own base.ReadOnly
        /// that EditingChange maintains.
        /// </summary>
        internal bool GetReadOnly()
        {
            return FDataLink.ReadOnly;
        }

        internal void SetDataField([In] string f)
        {
            FDataLink.FieldName = f;
        }

        /// <summary>
        /// FreeNotification registers this control so that Notification runs when the data source
        /// is removed and clears DataSource there.
        /// </summary>
        internal void SetDataSource(TDataSource f)
        {
            FDataLink.DataSource = f;
            if (f != null)
            {
                f.FreeNotification(this);
            }
        }

        internal void SetReadOnly(bool f)
        {
            FDataLink.ReadOnly = f;
        }

        /// <summary>
        /// Turning AutoDisplay on loads the blob immediately; turning it off leaves the current
        /// display until the next DataChange.
        /// </summary>
        internal void SetAutoDisplay(bool f)
        {
            if (FAutoDisplay != f)
            {
                FAutoDisplay = f;
                if (f)
                {
                    LoadMemo();
                }
            }
        }

        /// <summary>
        /// Records focus changes. For non-blob or unbound fields, the link is reset so DataChange
        /// can switch between Text and DisplayText; blob fields are not reset on focus changes.
        /// </summary>
        internal void SetFocused(bool f)
        {
            if (FFocused != f)
            {
                FFocused = f;
                if (((FDataLink.Field == null)
                            || !(Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(FDataLink.Field) as TField.FieldClass).IsBlob()))
                {
                    FDataLink.Reset();
                }
            }
        }

        /// <summary>
        /// Handler for the link's update-data request, which writes the control back to the field:
        /// blob fields take the whole Lines object through Assign, and other fields take the plain
        /// Text.
        /// </summary>
        internal void UpdateData(System.Object f)
        {
            if ((Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(FDataLink.Field) as TField.FieldClass).IsBlob())
            {
                FDataLink.Field.Assign(base.Lines);
            }
            else
            {
                FDataLink.Field.AsString = base.Text;
            }
        }

        /// <summary>
        /// Starts editing before the default handling runs, so the dataset is already in edit mode
        /// when the content changes. Message goes through an object local because DefaultHandler
        /// takes a ref object, and the result is cast back afterwards.
        /// </summary>
        [MessageMethod(768)]
        public virtual void WMCut(ref TMessage Message)
        {
            BeginEditing();

            object __tempObj87 = Message;
            DefaultHandler(ref __tempObj87);
            Message = __tempObj87 as TMessage;
        }

        /// <summary>
        /// Same sequence as WMCut: BeginEditing first, then default handling of the message.
        /// </summary>
        [MessageMethod(770)]
        public virtual void WMPaste(ref TMessage Message)
        {
            BeginEditing();

            object __tempObj88 = Message;
            DefaultHandler(ref __tempObj88);
            Message = __tempObj88 as TMessage;
        }

        /// <summary>
        /// Marks the control focused before the base entry handling runs. With SysLocale.FarEast
        /// set and a modifiable link, base.ReadOnly is cleared here even if EditingChange left it
        /// set.
        /// </summary>
        [MessageMethod(45082)]
        public virtual new void CMEnter(ref TWMNoParams Message)
        {
            SetFocused(true);
            base.CMEnter(ref Message);
            if ((SysUtils.Unit.SysLocale.FarEast && FDataLink.CanModify))
            {
                base.ReadOnly = false;
            }
        }

        /// <summary>
        /// Writes pending changes through UpdateRecord before focus leaves. If that throws, the
        /// exception object is stored in __n27183e02080b4dd4d85181a9; it is unwrapped from
        /// RuntimeWrappedException when a non-Exception value was thrown. Focus is then put back on
        /// this control and the exception is rethrown, so SetFocused(false) and base.CMExit are
        /// skipped and the control stays focused.
        /// </summary>
        [MessageMethod(45083)]
        public virtual new void CMExit(ref TWMNoParams Message)
        {
            try
            {
                FDataLink.UpdateRecord();
            }
            catch (System.Exception e)
            {
                object current = (e is RuntimeWrappedException) ? ((RuntimeWrappedException) e).WrappedException : e;
                Elrevia.Delphi.System.Unit.__n27183e02080b4dd4d85181a9 = current;
                SetFocus();
                throw;
            }
            SetFocused(false);
            base.CMExit(ref Message);
        }

        /// <summary>
        /// A double-click on a placeholder loads the blob instead of reaching the base handler;
        /// once content is loaded, double-clicks go to the base handler.
        /// </summary>
        [MessageMethod(515)]
        public virtual new void WMLButtonDblClk(ref TWMMouse Message)
        {
            if (!FMemoLoaded)
            {
                LoadMemo();
            }
            else
            {
                base.WMLButtonDblClk(ref Message);
            }
        }

        /// <summary>
        /// Returns the link; the explicit IDataControl implementation below goes through this
        /// method.
        /// </summary>
        protected internal TDataLink GetDataLink()
        {
            return FDataLink;
        }

        TDataLink IDataControl.GetDataLink()
        {
            return this.GetDataLink();
        }

        /// <summary>
        /// A change that arrives while FMemoLoaded is false is not reported to the link as a
        /// modification; it only marks the content as loaded. Later changes call Modified, so the
        /// record is flagged as changed.
        /// </summary>
        protected internal override void Change()
        {
            if (FMemoLoaded)
            {
                FDataLink.Modified();
            }
            FMemoLoaded = true;
            base.Change();
        }

        /// <summary>
        /// After the base handling, and only when content is loaded, these key codes put the link
        /// into edit mode: 46 and 8 with any shift state, 45 only with the ShiftKeyState bit, and
        /// 86 and 88 only with the CtrlKeyState bit. For example, Key 88 with a Shift value of 4
        /// gives 4 &amp; 4 = 4, so editing begins; with a Shift value of 1 it does not.
        /// </summary>
        protected internal override void KeyDown(ref ushort Key, TShiftState Shift)
        {
            base.KeyDown(ref Key, Shift);
            if (FMemoLoaded)
            {
                if (((((Key == 46) || (Key == 8)) || (((Key == 45)
                                    && (((int)Shift & ShiftKeyState) != 0)))
                                || (((Key == 86) || (Key == 88))
                                    && (((int)Shift & CtrlKeyState) != 0)))))
                {
                    BeginEditing();
                }
            }
        }

        /// <summary>
        /// Filters typed characters. When content is loaded, characters the field rejects are
        /// dropped and the rest decide whether editing starts; when only a placeholder is shown,
        /// every key is discarded.
        /// </summary>
        protected internal override void KeyPress(ref char Key)
        {
            base.KeyPress(ref Key);
            if (FMemoLoaded)
            {
                if ((((Key >= 32)
                            && (FDataLink.Field != null))
                            && !FDataLink.Field.IsValidChar(Key)))
                {
                    Windows.Unit.MessageBeep(0);
                    Key = '\u0000';
                }
                // The listed control codes start editing, 27 resets the link instead, and other
                // characters start editing only when they are 32 or higher.
                switch (Key)
                {
                    case ((char)8):
                    case ((char)9):
                    case ((char)10):
                    case ((char)13):
                    case ((char)22):
                    case ((char)24):
                    {
                        BeginEditing();
                        break;
                    }

                    case ((char)27):
                    {
                        FDataLink.Reset();
                        break;
                    }

                    default:
                    {
                        if ((Key >= 32))
                        {
                            BeginEditing();
                        }
                        break;
                    }

                }
            }
            else
            {
                // 13 loads the blob on demand; the key is then zeroed in every case, so nothing is
                // typed into the placeholder.
                if (Key == 13)
                {
                    LoadMemo();
                }
                Key = '\u0000';
            }
        }

        /// <summary>
        /// At design time the display is refreshed once loading has finished, so the designer shows
        /// the control's Name or the field content.
        /// </summary>
        protected internal override void Loaded()
        {
            base.Loaded();
            if (((int)TComponentHelper.get_ComponentState(this) & DesigningState) != 0)
            {
                DataChange(this);
            }
        }

        /// <summary>
        /// Clears DataSource when the component it refers to is removed. FDataLink is checked first
        /// because Destroy sets it to null and the DataSource getter reads through it.
        /// </summary>
        protected internal override void Notification(System.ComponentModel.Component AComponent, TOperation Operation)
        {
            base.Notification(AComponent, Operation);
            if ((((Operation == TOperation.opRemove)
                            && (FDataLink != null))
                            && object.Equals(AComponent, DataSource)))
            {
                DataSource = null;
            }
        }

        /// <summary>
        /// Starts read-only with AutoDisplay on, creates the link with this control as its Control
        /// and hooks the link's three callbacks. The control stays read-only until EditingChange
        /// allows writing.
        /// </summary>
        public TDBRichEdit(System.ComponentModel.Component AOwner) : 
                base(AOwner)
        {
            base.ReadOnly = true;
            FAutoDisplay = true;
            FDataLink = new TFieldDataLink();
            FDataLink.Control = this;
            FDataLink.set_OnDataChange(new Elrevia.Vcl.Classes.TNotifyEvent(DataChange));
            FDataLink.set_OnEditingChange(new Elrevia.Vcl.Classes.TNotifyEvent(EditingChange));
            FDataLink.set_OnUpdateData(new Elrevia.Vcl.Classes.TNotifyEvent(UpdateData));
        }

        /// <summary>
        /// Disposed_ makes repeated calls do nothing. The link is freed and set to null before
        /// base.Destroy; this goes through an object local because FreeAndNil takes a ref object.
        /// </summary>
        public override void Destroy()
        {
            if (!Disposed_)
            {
                object __tempObj1 = FDataLink;
                SysUtils.Unit.FreeAndNil(ref __tempObj1);
                FDataLink = __tempObj1 as TFieldDataLink;
                base.Destroy();
                Disposed_ = true;
            }
        }

        /// <summary>
        /// The base class handles the action first; the link is asked only if the base declines and
        /// the link still exists.
        /// </summary>
        public override bool ExecuteAction(TBasicAction Action)
        {
            return (base.ExecuteAction(Action)
                        || ((FDataLink != null)
                        && FDataLink.ExecuteAction(Action)));
        }

        /// <summary>
        /// Loads a blob field's content into Lines when it isn't loaded already; it does nothing
        /// for non-blob or unbound fields.
        /// </summary>
        public virtual void LoadMemo()
        {
            if ((!FMemoLoaded
                        && (FDataLink.Field != null)))
            {
                if ((Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(FDataLink.Field) as TField.FieldClass).IsBlob())
                {
                    try
                    {
                        base.Lines.Assign(FDataLink.Field);
                        FMemoLoaded = true;
                    }
                    catch (EOutOfResources e)
                    {
                        // If loading fails with EOutOfResources, the error message is shown in
                        // parentheses instead. FMemoLoaded stays false, so the control stays
                        // read-only and a later Enter or double-click tries the load again. The
                        // exception is held in __n27183e02080b4dd4d85181a9 only while the message
                        // is formatted.
                        Elrevia.Delphi.System.Unit.__n27183e02080b4dd4d85181a9 = e;
                        base.Lines.Text = SysUtils.Unit.Format("(%s)", new System.Object[]{
                                    e.Message});
                        Elrevia.Delphi.System.Unit.__n27183e02080b4dd4d85181a9 = null;
                    }
                    // Runs after either outcome, so base.ReadOnly matches the new FMemoLoaded.
                    EditingChange(this);
                }
            }
        }

        /// <summary>
        /// Same order as ExecuteAction: the base first, then the link if it exists.
        /// </summary>
        public override bool UpdateAction(TBasicAction Action)
        {
            return (base.UpdateAction(Action)
                        || ((FDataLink != null)
                        && FDataLink.UpdateAction(Action)));
        }

        /// <summary>
        /// Right-to-left alignment is decided by DBUseRightToLeftAlignment from this control and
        /// its bound field, which can be null.
        /// </summary>
        public override bool UseRightToLeftAlignment()
        {
            return Unit.DBUseRightToLeftAlignment(this, Field);
        }

        /// <summary>
        /// Hidden from the designer's property list; gives read-only access to the link's current
        /// field.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public TField Field
        {
            get
            {
                return GetField();
            }
        }

        /// <summary>
        /// From here on, most properties republish the inherited ones unchanged; the DefaultValue
        /// attributes tell the designer which value counts as the default.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue((short)0)]
        public TAlign Align
        {
            get
            {
                return base.Align;
            }
            set
            {
                base.Align = value;
            }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue((short)0)]
        public TAlignment Alignment
        {
            get
            {
                return base.Alignment;
            }
            set
            {
                base.Alignment = value;
            }
        }

        /// <summary>
        /// Each get_/set_/stored_ triple forwards to the inherited member, and stored_ leaves the
        /// decision to the base class.
        /// </summary>
        public TAnchors get_Anchors()
        {
            return base.Anchors;
        }

        public void set_Anchors(TAnchors Value)
        {
            base.Anchors = Value;
        }

        public bool stored_Anchors()
        {
            return base.stored_Anchors();
        }

        /// <summary>
        /// Writing goes through SetAutoDisplay, so enabling it loads the blob at once.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue((short)(-1))]
        public bool AutoDisplay
        {
            get
            {
                return FAutoDisplay;
            }
            set
            {
                SetAutoDisplay(value);
            }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue((short)15)]
        public TBevelEdges BevelEdges
        {
            get
            {
                return base.BevelEdges;
            }
            [param: In]
            set
            {
                base.BevelEdges = value;
            }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue((short)2)]
        public TBevelCut BevelInner
        {
            get
            {
                return base.BevelInner;
            }
            [param: In]
            set
            {
                base.BevelInner = value;
            }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue((short)1)]
        public TBevelCut BevelOuter
        {
            get
            {
                return base.BevelOuter;
            }
            [param: In]
            set
            {
                base.BevelOuter = value;
            }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue((short)0)]
        public TBevelKind BevelKind
        {
            get
            {
                return base.BevelKind;
            }
            [param: In]
            set
            {
                base.BevelKind = value;
            }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(1)]
        public TBevelWidth BevelWidth
        {
            get
            {
                return base.BevelWidth;
            }
            [param: In]
            set
            {
                base.BevelWidth = value;
            }
        }

        public TBiDiMode get_BiDiMode()
        {
            return base.BiDiMode;
        }

        public void set_BiDiMode(TBiDiMode Value)
        {
            base.BiDiMode = Value;
        }

        public bool stored_BiDiMode()
        {
            return base.stored_BiDiMode();
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue((short)1)]
        public TBorderStyle BorderStyle
        {
            get
            {
                return base.BorderStyle;
            }
            set
            {
                base.BorderStyle = value;
            }
        }

        public TColor get_Color()
        {
            return base.Color;
        }

        public void set_Color(TColor Value)
        {
            base.Color = Value;
        }

        public bool stored_Color()
        {
            return base.stored_Color();
        }

        [System.ComponentModel.Browsable(true)]
        public TSizeConstraints Constraints
        {
            get
            {
                return base.Constraints;
            }
            [param: In]
            set
            {
                base.Constraints = value;
            }
        }

        public bool get_Ctl3D()
        {
            return base.Ctl3D;
        }

        public void set_Ctl3D(bool Value)
        {
            base.Ctl3D = Value;
        }

        public bool stored_Ctl3D()
        {
            return base.stored_Ctl3D();
        }

        /// <summary>
        /// Stored on the link as its FieldName.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public string DataField
        {
            get
            {
                return GetDataField();
            }
            [param: In]
            set
            {
                SetDataField(value);
            }
        }

        /// <summary>
        /// Writing goes through SetDataSource, so the new source is registered for removal
        /// notifications.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public TDataSource DataSource
        {
            get
            {
                return GetDataSource();
            }
            set
            {
                SetDataSource(value);
            }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue((short)(-12))]
        public TCursor DragCursor
        {
            get
            {
                return base.DragCursor;
            }
            set
            {
                base.DragCursor = value;
            }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue((short)0)]
        public TDragKind DragKind
        {
            get
            {
                return base.DragKind;
            }
            set
            {
                base.DragKind = value;
            }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue((short)0)]
        public TDragMode DragMode
        {
            get
            {
                return base.DragMode;
            }
            set
            {
                base.DragMode = value;
            }
        }

        public bool get_Enabled()
        {
            return base.Enabled;
        }

        public void set_Enabled(bool Value)
        {
            base.Enabled = Value;
        }

        public bool stored_Enabled()
        {
            return base.stored_Enabled();
        }

        public TFont get_Font()
        {
            return base.Font;
        }

        public void set_Font(TFont Value)
        {
            base.Font = Value;
        }

        public bool stored_Font()
        {
            return base.stored_Font();
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue((short)(-1))]
        public bool HideSelection
        {
            get
            {
                return base.HideSelection;
            }
            set
            {
                base.HideSelection = value;
            }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue((short)(-1))]
        public bool HideScrollBars
        {
            get
            {
                return base.HideScrollBars;
            }
            set
            {
                base.HideScrollBars = value;
            }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue((short)3)]
        public TImeMode ImeMode
        {
            get
            {
                return base.ImeMode;
            }
            set
            {
                base.ImeMode = value;
            }
        }

        [Elrevia.Vcl.Controls.TImeName()]
        [System.ComponentModel.Browsable(true)]
        public string ImeName
        {
            [return: Elrevia.Vcl.Controls.TImeName()]
            get
            {
                return base.ImeName;
            }
            [param: Elrevia.Vcl.Controls.TImeName()]
            set
            {
                base.ImeName = value;
            }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(0)]
        public int MaxLength
        {
            get
            {
                return base.MaxLength;
            }
            set
            {
                base.MaxLength = value;
            }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue((short)(-1))]
        public bool ParentBiDiMode
        {
            get
            {
                return base.ParentBiDiMode;
            }
            set
            {
                base.ParentBiDiMode = value;
            }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue((short)0)]
        public bool ParentColor
        {
            get
            {
                return base.ParentColor;
            }
            set
            {
                base.ParentColor = value;
            }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue((short)(-1))]
        public bool ParentCtl3D
        {
            get
            {
                return base.ParentCtl3D;
            }
            set
            {
                base.ParentCtl3D = value;
            }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue((short)(-1))]
        public bool ParentFont
        {
            get
            {
                return base.ParentFont;
            }
            set
            {
                base.ParentFont = value;
            }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue((short)(-1))]
        public bool ParentShowHint
        {
            get
            {
                return base.ParentShowHint;
            }
            set
            {
                base.ParentShowHint = value;
            }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue((short)0)]
        public bool PlainText
        {
            get
            {
                return base.PlainText;
            }
            set
            {
                base.PlainText = value;
            }
        }

        [System.ComponentModel.Browsable(true)]
        public TPopupMenu PopupMenu
        {
            get
            {
                return base.PopupMenu;
            }
            set
            {
                base.PopupMenu = value;
            }
        }

        /// <summary>
        /// Unlike the inherited ReadOnly, this property reads and writes the data link's ReadOnly
        /// flag; the control's own read-only state is managed by EditingChange and CMEnter.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue((short)0)]
        public bool ReadOnly
        {
            get
            {
                return GetReadOnly();
            }
            set
            {
                SetReadOnly(value);
            }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue((short)0)]
        public TScrollStyle ScrollBars
        {
            get
            {
                return base.ScrollBars;
            }
            set
            {
                base.ScrollBars = value;
            }
        }

        public bool get_ShowHint()
        {
            return base.ShowHint;
        }

        public void set_ShowHint(bool Value)
        {
            base.ShowHint = Value;
        }

        public bool stored_ShowHint()
        {
            return base.stored_ShowHint();
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue((short)(-1))]
        public TTabOrder TabOrder
        {
            get
            {
                return base.TabOrder;
            }
            set
            {
                base.TabOrder = value;
            }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue((short)(-1))]
        public bool TabStop
        {
            get
            {
                return base.TabStop;
            }
            set
            {
                base.TabStop = value;
            }
        }

        public bool get_Visible()
        {
            return base.Visible;
        }

        public void set_Visible(bool Value)
        {
            base.Visible = Value;
        }

        public bool stored_Visible()
        {
            return base.stored_Visible();
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue((short)(-1))]
        public bool WantReturns
        {
            get
            {
                return base.WantReturns;
            }
            set
            {
                base.WantReturns = value;
            }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue((short)0)]
        public bool WantTabs
        {
            get
            {
                return base.WantTabs;
            }
            set
            {
                base.WantTabs = value;
            }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue((short)(-1))]
        public bool WordWrap
        {
            get
            {
                return base.WordWrap;
            }
            set
            {
                base.WordWrap = value;
            }
        }

        /// <summary>
        /// MethodImplOptions.Synchronized makes each of these event accessors hold a lock on this
        /// instance for the duration of the call; apart from that, they forward to the inherited
        /// event.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnChange()
        {
            return base.OnChange;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnChange(TNotifyEvent Value)
        {
            base.OnChange = Value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnClick()
        {
            return base.OnClick;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnClick(TNotifyEvent Value)
        {
            base.OnClick = Value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool stored_OnClick()
        {
            return base.stored_OnClick();
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TContextPopupEvent get_OnContextPopup()
        {
            return base.OnContextPopup;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnContextPopup(TContextPopupEvent Value)
        {
            base.OnContextPopup = Value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnDblClick()
        {
            return base.OnDblClick;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnDblClick(TNotifyEvent Value)
        {
            base.OnDblClick = Value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TDragDropEvent get_OnDragDrop()
        {
            return base.OnDragDrop;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnDragDrop(TDragDropEvent Value)
        {
            base.OnDragDrop = Value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TDragOverEvent get_OnDragOver()
        {
            return base.OnDragOver;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnDragOver(TDragOverEvent Value)
        {
            base.OnDragOver = Value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TEndDragEvent get_OnEndDock()
        {
            return base.OnEndDock;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnEndDock(TEndDragEvent Value)
        {
            base.OnEndDock = Value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TEndDragEvent get_OnEndDrag()
        {
            return base.OnEndDrag;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnEndDrag(TEndDragEvent Value)
        {
            base.OnEndDrag = Value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnEnter()
        {
            return base.OnEnter;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnEnter(TNotifyEvent Value)
        {
            base.OnEnter = Value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnExit()
        {
            return base.OnExit;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnExit(TNotifyEvent Value)
        {
            base.OnExit = Value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TKeyEvent get_OnKeyDown()
        {
            return base.OnKeyDown;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnKeyDown(TKeyEvent Value)
        {
            base.OnKeyDown = Value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TKeyPressEvent get_OnKeyPress()
        {
            return base.OnKeyPress;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnKeyPress(TKeyPressEvent Value)
        {
            base.OnKeyPress = Value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TKeyEvent get_OnKeyUp()
        {
            return base.OnKeyUp;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnKeyUp(TKeyEvent Value)
        {
            base.OnKeyUp = Value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TMouseEvent get_OnMouseDown()
        {
            return base.OnMouseDown;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnMouseDown(TMouseEvent Value)
        {
            base.OnMouseDown = Value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TMouseMoveEvent get_OnMouseMove()
        {
            return base.OnMouseMove;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnMouseMove(TMouseMoveEvent Value)
        {
            base.OnMouseMove = Value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TMouseEvent get_OnMouseUp()
        {
            return base.OnMouseUp;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnMouseUp(TMouseEvent Value)
        {
            base.OnMouseUp = Value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TRichEditResizeEvent get_OnResizeRequest()
        {
            return base.OnResizeRequest;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnResizeRequest(TRichEditResizeEvent Value)
        {
            base.OnResizeRequest = Value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnSelectionChange()
        {
            return base.OnSelectionChange;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnSelectionChange(TNotifyEvent Value)
        {
            base.OnSelectionChange = Value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TRichEditProtectChange get_OnProtectChange()
        {
            return base.OnProtectChange;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnProtectChange(TRichEditProtectChange Value)
        {
            base.OnProtectChange = Value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TRichEditSaveClipboard get_OnSaveClipboard()
        {
            return base.OnSaveClipboard;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnSaveClipboard(TRichEditSaveClipboard Value)
        {
            base.OnSaveClipboard = Value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TStartDockEvent get_OnStartDock()
        {
            return base.OnStartDock;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnStartDock(TStartDockEvent Value)
        {
            base.OnStartDock = Value;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TStartDragEvent get_OnStartDrag()
        {
            return base.OnStartDrag;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnStartDrag(TStartDragEvent Value)
        {
            base.OnStartDrag = Value;
        }

        /// <summary>
        /// Forces the Unit type's static initializer to run before TDBRichEdit is first used.
        /// </summary>
        static TDBRichEdit()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }
}
