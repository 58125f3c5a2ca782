/*
 * Connects data-aware VCL controls to the screen, to a dataset field, and to a helper window.
 * TVCLScreenApplication maps the global screen cursor and application title onto the IDBScreen and
 * IDBApplication interfaces. TFieldDataLink binds one control to one named field: active, layout
 * and disabled-state events re-resolve the field, which re-derives the editing state and fires
 * data-change notifications; the modified flag decides whether UpdateData pushes the control's
 * value back. TPaintControl lazily builds a window from its owner's create parameters, subclasses
 * it, and routes its messages either to the owner or to the window's previous procedure.
 */
namespace Elrevia.Vcl.DBCtrls
{
    using Elrevia.Delphi;
    using Elrevia.Delphi.System;
    using Elrevia.Vcl;
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.Db;
    using System;
    using System.ComponentModel;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    internal partial class TVCLScreenApplication : IDBScreen, IDBApplication
    {
        /// <summary>
        /// Reads the global screen cursor and folds it into the four-value enumeration; any cursor
        /// other than the three recognised ones comes back as dcrOther.
        /// </summary>
        public TDBScreenCursor GetCursor()
        {
            Elrevia.Vcl.Controls.TCursor Cursor = Elrevia.Vcl.Forms.Unit.Screen.Cursor;
            if (Cursor == Elrevia.Vcl.Controls.__nf189d959fba1ec635ecdb4572ce56869.crSQLWait)
            {
                return TDBScreenCursor.dcrSQLWait;
            }
            if (Cursor == Elrevia.Vcl.Controls.__nf189d959fba1ec635ecdb4572ce56869.crHourGlass)
            {
                return TDBScreenCursor.dcrHourGlass;
            }
            if (Cursor == Elrevia.Vcl.Controls.__nf189d959fba1ec635ecdb4572ce56869.crDefault)
            {
                return TDBScreenCursor.dcrDefault;
            }
            return TDBScreenCursor.dcrOther;
        }

        public void SetCursor(TDBScreenCursor Cursor)
        {
            // Only the three concrete values are applied; dcrOther, or any other value, leaves the
            // screen cursor untouched, so a GetCursor/SetCursor round trip of an unrecognised
            // cursor keeps it unchanged.
            switch (Cursor)
            {
                case TDBScreenCursor.dcrDefault:
                    Elrevia.Vcl.Forms.Unit.Screen.Cursor = Elrevia.Vcl.Controls.__nf189d959fba1ec635ecdb4572ce56869.crDefault;
                    return;
                
                case TDBScreenCursor.dcrHourGlass:
                    Elrevia.Vcl.Forms.Unit.Screen.Cursor = Elrevia.Vcl.Controls.__nf189d959fba1ec635ecdb4572ce56869.crHourGlass;
                    return;
                
                case TDBScreenCursor.dcrSQLWait:
                    Elrevia.Vcl.Forms.Unit.Screen.Cursor = Elrevia.Vcl.Controls.__nf189d959fba1ec635ecdb4572ce56869.crSQLWait;
                    return;
                
                default:
                    return;
            }
        }

        public string GetTitle()
        {
            return Elrevia.Vcl.Forms.Unit.Application.Title;
        }

        /// <summary>
        /// Runs the application's pending message handling so the UI can repaint during long
        /// database work.
        /// </summary>
        public void ProcessMessages()
        {
            Elrevia.Vcl.Forms.Unit.Application.ProcessMessages();
        }

        public void SetTitle([In] string Value)
        {
            Elrevia.Vcl.Forms.Unit.Application.Title = Value;
        }
        
        public void Free()
        {
            TObjectHelper.Free(this);
        }
        
        [return: TAliasType(typeof(TClass))]
        public __na21253d601aa31a4612b438b ClassType()
        {
            return TObjectHelper.ClassType(this);
        }

        public static string ClassName(ac Self)
        {
            return TObjectHelper.ClassName((__na21253d601aa31a4612b438b) Self);
        }

        public static bool ClassNameIs(ac Self, [In] string Name)
        {
            return TObjectHelper.ClassNameIs((__na21253d601aa31a4612b438b) Self, Name);
        }

        [return: TAliasType(typeof(TClass))]
        public static __na21253d601aa31a4612b438b ClassParent(ac Self)
        {
            return TObjectHelper.ClassParent((__na21253d601aa31a4612b438b) Self);
        }

        public static Type ClassInfo(ac Self)
        {
            return TObjectHelper.ClassInfo((__na21253d601aa31a4612b438b) Self);
        }

        public static bool InheritsFrom(ac Self, __na21253d601aa31a4612b438b AClass)
        {
            return TObjectHelper.InheritsFrom((__na21253d601aa31a4612b438b) Self, AClass);
        }

        public static System.Reflection.MemberInfo MethodAddress(ac Self, [In] string AName)
        {
            return TObjectHelper.MethodAddress((__na21253d601aa31a4612b438b) Self, AName);
        }

        public static string MethodName(ac Self, System.Reflection.MemberInfo ACode)
        {
            return TObjectHelper.MethodName((__na21253d601aa31a4612b438b) Self, ACode);
        }
        
        public object FieldAddress([In] string AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }
        
        public void Dispatch(ref object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }

        /// <summary>
        /// Forces the unit's class constructor to run before this type is first used, so unit-level
        /// initialisation is in place.
        /// </summary>
        static TVCLScreenApplication()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
#region Constructors

        public TVCLScreenApplication()
        {
        }
#endregion Constructors
    }

    /// <summary>
    /// Ties one control to one field of the linked data source's dataset and raises single-handler
    /// notifications when the field, its data or the editing state changes.
    /// </summary>
    public class TFieldDataLink : TDataLink
    {
        /// <summary>
        /// Window constants used by UpdateRightToLeft to read the current extended style and to ask
        /// the control to rebuild its window.
        /// </summary>
        private const int GWL_EXSTYLE = -20;
        private const int WS_EX_RTLREADING = 0x1000;
        private const uint CM_RECREATEWND = 0xB033;

        internal TField FField = null;
        internal string FFieldName = "";
        internal System.ComponentModel.Component FControl = null;
        internal bool FEditing = false;
        /// <summary>
        /// Set by Modified() and cleared on every editing switch, record change and UpdateData, so
        /// only edits made since the last refresh are written back.
        /// </summary>
        internal bool FModified = false;
        internal TNotifyEvent FOnDataChange = null;
        internal TNotifyEvent FOnEditingChange = null;
        internal TNotifyEvent FOnUpdateData = null;
        internal TNotifyEvent FOnActiveChange = null;

        internal bool GetCanModify()
        {
            // The conditional applies to the whole OR chain: a read-only link, a missing field or
            // a field that rejects changes all yield false.
            return base.ReadOnly || ((this.Field == null) || !this.Field.CanModify) ? false : true;
        }

        /// <summary>
        /// Fires OnEditingChange only on an actual transition; a repeated value does nothing and
        /// keeps any pending modification.
        /// </summary>
        internal void SetEditing(bool e)
        {
            if (this.FEditing != e)
            {
                this.FEditing = e;
                this.FModified = false;
                if (this.FOnEditingChange != null)
                {
                    this.FOnEditingChange(this);
                }
            }
        }
    
        /// <summary>
        /// Runs on a change of field object only: re-derives editing, fires OnDataChange through
        /// RecordChanged(null) with the modified flag cleared, then re-checks right-to-left layout.
        /// </summary>
        internal void SetField(TField e)
        {
            if (!Equals(this.FField, e))
            {
                this.FField = e;
                this.EditingChanged();
                this.RecordChanged(null);
                this.UpdateRightToLeft();
            }
        }
    
        /// <summary>
        /// A nonzero result from the string helper for the old and new name counts as a change and
        /// re-resolves the field.
        /// </summary>
        internal void SetFieldName([In] string e)
        {
            if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(this.FFieldName, e) != 0)
            {
                this.FFieldName = e;
                this.UpdateField();
            }
        }
    
        /// <summary>
        /// Re-resolves the field from the name while the link is active and the helper result
        /// against an empty string is nonzero; otherwise the link is detached through
        /// SetField(null).
        /// </summary>
        internal void UpdateField()
        {
            if (base.Active && Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(this.FFieldName, "") != 0)
            {
                // Clearing the field first makes SetField see a change even when the lookup
                // returns the same field object, so notifications always fire after a re-resolve.
                this.FField = null;
                if (this.FControl != null)
                {
                    // With a control attached the lookup goes through GetFieldProperty with that
                    // control; without one it uses FieldByName on the dataset directly.
                    this.SetField(Elrevia.Vcl.Db.Unit.GetFieldProperty(base.DataSource.DataSet, this.FControl, this.FFieldName));
                    return;
                }
                this.SetField(base.DataSource.DataSet.FieldByName(this.FFieldName));
            }
            else
            {
                this.SetField(null);
            }
        }

        /// <summary>
        /// Only window controls in right-to-left mode are checked; the window is recreated when its
        /// reading-order style and the wanted right alignment disagree, e.g. style bit set but
        /// RightAlign false.
        /// </summary>
        internal void UpdateRightToLeft()
        {
            if ((this.FControl != null) && this.FControl is Elrevia.Vcl.Controls.TWinControl)
            {
                Elrevia.Vcl.Controls.TWinControl WinControl = (Elrevia.Vcl.Controls.TWinControl) this.FControl;
                if (WinControl.IsRightToLeft())
                {
                    bool Reverse = (Elrevia.Vcl.Windows.Unit.GetWindowLong(WinControl.Handle, GWL_EXSTYLE) & WS_EX_RTLREADING) == WS_EX_RTLREADING;
                    bool RightAlign = Unit.DBUseRightToLeftAlignment(this.FControl as Elrevia.Vcl.Controls.TControl, this.Field);
                    if ((Reverse && !RightAlign) || (!Reverse && RightAlign))
                    {
                        WinControl.Perform(CM_RECREATEWND, 0, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Field is re-resolved before OnActiveChange runs, so the handler already sees the new
        /// Field.
        /// </summary>
        protected internal override void ActiveChanged()
        {
            this.UpdateField();
            if (this.FOnActiveChange != null)
            {
                this.FOnActiveChange(this);
            }
        }

        /// <summary>
        /// The base class handles the event first; for the disabled-state change Info must be a
        /// boxed bool or the cast throws.
        /// </summary>
        protected internal override void DataEvent(TDataEvent Event, object Info)
        {
            base.DataEvent(Event, Info);
            if (Event == TDataEvent.deDisabledStateChange)
            {
                if ((bool) Info)
                {
                    this.UpdateField();
                }
                else
                {
                    // Dropping the field directly skips SetField, so no editing or data-change
                    // notifications fire while controls are disabled.
                    this.FField = null;
                }
            }
        }

        /// <summary>
        /// Editing holds only when the dataset link is in edit mode and CanModify is true;
        /// SetEditing decides whether this is a change.
        /// </summary>
        protected internal override void EditingChanged()
        {
            this.SetEditing(!base.Editing || !this.CanModify ? false : true);
        }
    
        /// <summary>
        /// Focus moves only for a non-null field matching the bound one, and only if the control is
        /// a window control that can take focus.
        /// </summary>
        protected internal override void FocusControl([In] TField Field)
        {
            if (((Field != null) && Equals(Field, this.FField)) && (this.FControl is Elrevia.Vcl.Controls.TWinControl) && (this.FControl as Elrevia.Vcl.Controls.TWinControl).CanFocus())
            {
                (this.FControl as Elrevia.Vcl.Controls.TWinControl).SetFocus();
            }
        }
    
        protected internal override void LayoutChanged()
        {
            this.UpdateField();
        }
    
        /// <summary>
        /// A null field means the whole record changed; any other field is handled only if it is
        /// the bound one, and the handler runs before the modified flag is cleared.
        /// </summary>
        protected internal override void RecordChanged(TField Field)
        {
            if ((Field == null) || Equals(Field, this.FField))
            {
                if (this.FOnDataChange != null)
                {
                    this.FOnDataChange(this);
                }
                this.FModified = false;
            }
        }

        /// <summary>
        /// Nothing happens unless Modified() was called since the last refresh; the flag is then
        /// cleared even when no field or handler is present, so the value is not pushed twice.
        /// </summary>
        protected internal override void UpdateData()
        {
            if (this.FModified)
            {
                if ((this.Field != null) && (this.FOnUpdateData != null))
                {
                    this.FOnUpdateData(this);
                }
                this.FModified = false;
            }
        }

        public TFieldDataLink()
        {
            // Marks the link as serving a visual control.
            base.VisualControl = true;
        }

        /// <summary>
        /// Asks the dataset to enter edit mode only when the field can be modified, then reports
        /// the editing flag as it stands after that call.
        /// </summary>
        public bool Edit()
        {
            if (this.CanModify)
            {
                base.Edit();
            }
            return this.FEditing;
        }

        public void Modified()
        {
            this.FModified = true;
        }
    
        /// <summary>
        /// Refreshes the control from the current record and discards any unsaved modification
        /// mark, both through RecordChanged(null).
        /// </summary>
        public void Reset()
        {
            this.RecordChanged(null);
        }

        [Browsable(false)]
        public bool CanModify
        {
            get { return this.GetCanModify(); }
        }
        
        [Browsable(false)]
        public System.ComponentModel.Component Control
        {
            get { return this.FControl; }
            set { this.FControl = value; }
        }
        
        [Browsable(false)]
        public bool Editing
        {
            get { return this.FEditing; }
        }
        
        [Browsable(false)]
        public TField Field
        {
            get { return this.FField; }
        }
        
        [Browsable(false)]
        public string FieldName
        {
            get { return this.FFieldName; }
            
            [param: In]
            set { this.SetFieldName(value); }
        }

        /// <summary>
        /// Each event below keeps a single handler: add replaces the stored one, and remove clears
        /// it only when the given delegate is that same object. Accessors lock on the instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnDataChange()
        {
            return this.FOnDataChange;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnDataChange(TNotifyEvent Value)
        {
            this.FOnDataChange = Value;
        }

        [Browsable(false)]
        public event TNotifyEvent OnDataChange
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.set_OnDataChange(value); }
            
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if ((object) this.get_OnDataChange() == (object) value)
                {
                    this.set_OnDataChange(null);
                }
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnEditingChange()
        {
            return this.FOnEditingChange;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnEditingChange(TNotifyEvent Value)
        {
            this.FOnEditingChange = Value;
        }

        [Browsable(false)]
        public event TNotifyEvent OnEditingChange
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.set_OnEditingChange(value); }
            
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if ((object) this.get_OnEditingChange() == (object) value)
                {
                    this.set_OnEditingChange(null);
                }
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnUpdateData()
        {
            return this.FOnUpdateData;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnUpdateData(TNotifyEvent Value)
        {
            this.FOnUpdateData = Value;
        }

        [Browsable(false)]
        public event TNotifyEvent OnUpdateData
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.set_OnUpdateData(value); }
            
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if ((object) this.get_OnUpdateData() == (object) value)
                {
                    this.set_OnUpdateData(null);
                }
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnActiveChange()
        {
            return this.FOnActiveChange;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnActiveChange(TNotifyEvent Value)
        {
            this.FOnActiveChange = Value;
        }

        [Browsable(false)]
        public event TNotifyEvent OnActiveChange
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.set_OnActiveChange(value); }
            
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if ((object) this.get_OnActiveChange() == (object) value)
                {
                    this.set_OnActiveChange(null);
                }
            }
        }
        
        /// <summary>
        /// Ensures the unit's class constructor has run before the data link type is used.
        /// </summary>
        static TFieldDataLink()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }

    public partial class TPaintControl : IDisposable
    {
        private const uint WS_HSCROLL = 0x00100000;
        private const uint WS_VSCROLL = 0x00200000;
        private const uint WM_SETFONT = 0x0030;

        /// <summary>
        /// The owner supplies create parameters, caption and font, and receives forwarded messages;
        /// the wrapper holds the handle and the object instance used as window procedure.
        /// </summary>
        internal Elrevia.Vcl.Controls.TWinControl FOwner;
        internal string FClassName;
        internal Elrevia.Vcl.Controls.THwndWrapper FWrapper;
        internal IntPtr FDefWindowProc;
        internal bool FCtl3DButton;
        protected internal bool Disposed_;

        /// <summary>
        /// Builds the window on first access or after DestroyHandle, and returns the cached handle
        /// otherwise.
        /// </summary>
        [return: Elrevia.Vcl.Windows.HWND]
        internal uint GetHandle()
        {
            if (this.FWrapper == null)
            {
                this.FWrapper = new Elrevia.Vcl.Controls.THwndWrapper();
            }
            if (((uint) this.FWrapper.Handle) == 0)
            {
                // An object instance wrapping WndProc is created before the window so it can be
                // installed as the new window procedure right after creation.
                this.FWrapper.FObjInstance = Elrevia.Vcl.WinUtils.Unit.MakeObjectInstance(new Elrevia.Vcl.WinUtils.TWndMethod(this.WndProc));
                Elrevia.Vcl.Controls.TCreateParams Params = default(Elrevia.Vcl.Controls.TCreateParams);
                ((this.FOwner as Elrevia.Vcl.Controls.IWinControl)).CreateParams(ref Params);
                // Scroll-bar styles from the owner's parameters are removed before the window is
                // created.
                Params.Style = Params.Style & ~(WS_HSCROLL | WS_VSCROLL);
                this.FWrapper.Handle = Elrevia.Vcl.Windows.Unit.CreateWindowEx(Params.ExStyle, this.FClassName, this.FOwner.GetText(), Params.Style | 0x10000000, Params.X, Params.Y, Params.Width, Params.Height, Elrevia.Vcl.Forms.Unit.Application.Handle, 0, Elrevia.Vcl.WinUtils.Unit.HInstance(), IntPtr.Zero);
                // The window's previous procedure is saved here so WndProc can hand unrouted
                // messages to it through CallWindowProc.
                this.FDefWindowProc = (IntPtr) Elrevia.Vcl.Windows.Unit.GetWindowLong(this.FWrapper.Handle, -4);
                Elrevia.Vcl.Windows.Unit.SetWindowLong(this.FWrapper.Handle, -4, this.FWrapper.FObjInstance);
                Elrevia.Vcl.Windows.Unit.SendMessage(this.FWrapper.Handle, WM_SETFONT, (int) (this.FOwner as Elrevia.Vcl.Controls.IControl).GetFont().Handle, 1);
            }
            return this.FWrapper.Handle;
        }
    
        /// <summary>
        /// Destroys the current window so the next Handle access builds a new one; the flag is
        /// stored afterwards.
        /// </summary>
        internal void SetCtl3DButton(bool b)
        {
            this.DestroyHandle();
            this.FCtl3DButton = b;
        }

        internal void WndProc(ref Elrevia.Vcl.Messages.TMessage b)
        {
            // Messages in this numeric range go to the owner's Perform; every other message goes
            // to the saved previous window procedure.
            if ((b.Msg >= 48434) && (b.Msg <= 48440))
            {
                b.Result = this.FOwner.Perform(((uint) b.Msg), b.WParam, b.LParam);
            }
            else
            {
                b.Result = Elrevia.Vcl.Windows.Unit.CallWindowProc(this.FDefWindowProc, this.FWrapper.Handle, ((uint) b.Msg), b.WParam, b.LParam);
            }
        }

        public TPaintControl(Elrevia.Vcl.Controls.TWinControl AOwner, [In] string ClassName)
        {
            this.FOwner = AOwner;
            this.FClassName = ClassName;
        }
        
        /// <summary>
        /// Idempotent: the handle is released once and later calls do nothing.
        /// </summary>
        public virtual void Dispose()
        {
            if (!this.Disposed_)
            {
                this.DestroyHandle();
                this.Disposed_ = true;
            }
        }

        /// <summary>
        /// Destroys the window when one exists, resets the handle to zero so GetHandle rebuilds it,
        /// and frees the object instance; the wrapper itself is kept for reuse.
        /// </summary>
        public void DestroyHandle()
        {
            if (this.FWrapper != null)
            {
                if (((uint) this.FWrapper.Handle) != 0)
                {
                    Elrevia.Vcl.Windows.Unit.DestroyWindow(this.FWrapper.Handle);
                }
                this.FWrapper.Handle = 0;
                if (this.FWrapper.FObjInstance != null)
                {
                    Elrevia.Vcl.WinUtils.Unit.FreeObjectInstance(this.FWrapper.FObjInstance);
                }
                this.FWrapper.FObjInstance = null;
            }
        }

        [Browsable(false)]
        public bool Ctl3DButton
        {
            get { return this.FCtl3DButton; }
            set { this.SetCtl3DButton(value); }
        }
        
        [Browsable(false)]
        public uint Handle
        {
            
            [return: Elrevia.Vcl.Windows.HWND]
            get { return this.GetHandle(); }
        }
        
        public void Free()
        {
            TObjectHelper.Free(this);
        }
        
        [return: TAliasType(typeof(TClass))]
        public __na21253d601aa31a4612b438b ClassType()
        {
            return TObjectHelper.ClassType(this);
        }

        public static string ClassName(ae Self)
        {
            return TObjectHelper.ClassName((__na21253d601aa31a4612b438b) Self);
        }

        public static bool ClassNameIs(ae Self, [In] string Name)
        {
            return TObjectHelper.ClassNameIs((__na21253d601aa31a4612b438b) Self, Name);
        }

        [return: TAliasType(typeof(TClass))]
        public static __na21253d601aa31a4612b438b ClassParent(ae Self)
        {
            return TObjectHelper.ClassParent((__na21253d601aa31a4612b438b) Self);
        }

        public static Type ClassInfo(ae Self)
        {
            return TObjectHelper.ClassInfo((__na21253d601aa31a4612b438b) Self);
        }

        public static bool InheritsFrom(ae Self, __na21253d601aa31a4612b438b AClass)
        {
            return TObjectHelper.InheritsFrom((__na21253d601aa31a4612b438b) Self, AClass);
        }

        public static System.Reflection.MemberInfo MethodAddress(ae Self, [In] string AName)
        {
            return TObjectHelper.MethodAddress((__na21253d601aa31a4612b438b) Self, AName);
        }

        public static string MethodName(ae Self, System.Reflection.MemberInfo ACode)
        {
            return TObjectHelper.MethodName((__na21253d601aa31a4612b438b) Self, ACode);
        }
        
        public object FieldAddress([In] string AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }
        
        public void Dispatch(ref object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }

        static TPaintControl()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }
}
