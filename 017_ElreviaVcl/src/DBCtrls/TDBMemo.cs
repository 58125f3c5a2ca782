/*
 * Shows one dataset field in a multi-line editor and writes edits back to it through a field data
 * link. The constructor wires the link's data, editing and update events to DataChange,
 * EditingChange and UpdateData, so values come in through DataChange and go out through
 * UpdateData. Key, cut, paste and undo handlers put the dataset into edit mode before the text
 * changes. For blob fields, memoLoaded records whether the editor holds the real field contents;
 * until it does, the editor shows a caption and swallows typing, and Enter or a double-click loads
 * the value. When painted as a copy, the field value is drawn through a separate helper window.
 */
using System;
using System.ComponentModel;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.StdCtrls;
using Elrevia.Vcl.Windows;

namespace Elrevia.Vcl.DBCtrls
{
  public partial class TDBMemo : TCustomMemo, IDataControl
	{
		private const int WM_CREATE = 0x0001;
		private const int WM_SETTEXT = 0x000C;
		private const int WM_PAINT = 0x000F;
		private const int WM_ERASEBKGND = 0x0014;
		private const int WM_WINDOWPOSCHANGED = 0x0047;
		private const int WM_LBUTTONDBLCLK = 0x0203;
		private const int WM_CUT = 0x0300;
		private const int WM_PASTE = 0x0302;
		private const int WM_UNDO = 0x0304;
		private const int CM_FONTCHANGED = 0xB00E;
		private const int CM_ENTER = 0xB01A;
		private const int CM_EXIT = 0xB01B;
		private const int RDW_INVALIDATE = 0x0001;
		private const int RDW_ERASE = 0x0004;
		private const int RDW_FRAME = 0x0400;
		private const int VK_INSERT = 0x2D;
		private const int VK_DELETE = 0x2E;

		/// <summary>
		/// Link to the bound field; created in the constructor and set to null in Destroy, after
		/// which the null checks in Notification, ExecuteAction and UpdateAction treat it as gone.
		/// </summary>
		internal TFieldDataLink dataLink;
		/// <summary>
		/// When true, blob contents are loaded as soon as data changes; when false, a blob shows
		/// only its caption until loaded on demand.
		/// </summary>
		internal Boolean autoDisplay;
		/// <summary>
		/// Mirrors focus as set by CMEnter and CMExit; DataChange uses it to pick between the
		/// field's edit text and its display text.
		/// </summary>
		internal Boolean focused;
		/// <summary>
		/// True once the editor holds real field contents; gates editing, Modified reporting and
		/// key handling.
		/// </summary>
		internal Boolean memoLoaded;
		/// <summary>
		/// Helper window used only by WMPaint to draw the field value when the control is painted
		/// as a copy.
		/// </summary>
		internal TPaintControl paintControl;
		
		/// <summary>
		/// The nested ifs pair their else branches inside-out: a blob that may be loaded; a blob
		/// shown as its caption; a non-blob field; no field at all. With autoDisplay false and the
		/// dataset not editing, a blob field labelled Notes shows the text (Notes).
		/// </summary>
		internal void DataChange(Object sender) {
			if (((Object) dataLink.Field) != null) if (((Elrevia.Vcl.Db.TField.FieldClass)Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(dataLink.Field)).IsBlob()) if (autoDisplay || dataLink.Editing && memoLoaded) {
				// LoadMemo does nothing while memoLoaded is true, so it is cleared first to force
				// a reload of the new value.
				memoLoaded = false;
				LoadMemo();
			}
			else {
				String format = "(%s)";
				Object[] args = new Object[1];
				args[0] = dataLink.Field.get_DisplayLabel();
				base.Text = SysUtils.Unit.Format(format, args);
				memoLoaded = false;
				// Reapplies the read-only state, which becomes true here because memoLoaded is now
				// false.
				EditingChange((Object) this);
			}
			else {
				// While focused and editable, the raw edit text is shown; otherwise the formatted
				// display text is shown.
				if (focused && dataLink.CanModify) base.Text = dataLink.Field.Text;
				else base.Text = dataLink.Field.DisplayText;
				memoLoaded = true;
			}
			else {
				// At design time the control shows its own name in place of field data.
				if (((Int32) TComponentHelper.get_ComponentState(this) & (Int32) TComponentState.csDesigning) != 0) base.Text = base.Name;
				else base.Text = "";
				memoLoaded = false;
			}
			// Forces the frame and background to repaint after the text is replaced.
			if (base.HandleAllocated()) Windows.Unit.RedrawWindow(base.Handle, IntPtr.Zero, 0, RDW_FRAME | RDW_INVALIDATE | RDW_ERASE);
		}
		/// <summary>
		/// Lets the user type only while the dataset is editing and the memo holds real contents;
		/// the control's own read-only flag is kept here, apart from the published ReadOnly
		/// property.
		/// </summary>
		internal void EditingChange(Object sender) {
			Boolean readOnly;
			if (dataLink.Editing && memoLoaded) readOnly = false;
			else readOnly = true;
			base.ReadOnly = readOnly;
		}
		internal String GetFieldName() {
			String result = default(String);
			result = this.dataLink.FieldName;
			return result;
		}
		internal TDataSource GetDataSource() {
			TDataSource result = default(TDataSource);
			result = this.dataLink.DataSource;
			return result;
		}
		internal TField GetField() {
			TField result = default(TField);
			result = this.dataLink.Field;
			return result;
		}
		internal Boolean GetReadOnly() {
			Boolean result = default(Boolean);
			result = this.dataLink.ReadOnly;
			return result;
		}
		/// <summary>
		/// Accessors for the published properties, reading from and writing to the data link.
		/// </summary>
		internal void SetFieldName(String value) => dataLink.FieldName = value;
		internal void SetDataSource(TDataSource value) {
			// The assignment is skipped only when the link's data source is fixed and the
			// component is still loading.
			if (!dataLink.DataSourceFixed || ((Int32) TComponentHelper.get_ComponentState(this) & (Int32) TComponentState.csLoading) == 0) this.dataLink.DataSource = value;
			// Registers for removal notice so Notification can clear the reference when the source
			// is removed.
			if (value != null) value.FreeNotification(this);
		}
		internal void SetReadOnly(Boolean value) => dataLink.ReadOnly = value;
		/// <summary>
		/// Switching auto-display on loads the blob at once; switching it off leaves whatever is
		/// already shown.
		/// </summary>
		internal void SetAutoDisplay(Boolean value) {
			if (autoDisplay != value) {
				this.autoDisplay = value;
				if (value) LoadMemo();
			}
		}
		/// <summary>
		/// For non-blob fields, or with no field, calls Reset on the link; DataChange's non-blob
		/// branch picks its text by focus, so what is shown depends on the new focus state. Blob
		/// contents are left as they are.
		/// </summary>
		internal void SetFocused(Boolean value) {
			if (focused != value) {
				this.focused = value;
				if (((Object) dataLink.Field) == null || !((Elrevia.Vcl.Db.TField.FieldClass)Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(dataLink.Field)).IsBlob()) dataLink.Reset();
			}
		}
		/// <summary>
		/// Called through the link when the record is posted; copies the editor text into the field
		/// as a string.
		/// </summary>
		internal void UpdateData(Object sender) => dataLink.Field.AsString = base.Text;
		[MessageMethod(WM_CUT)]
		public virtual void WMCut(ref TMessage Message) {
			dataLink.Edit();
			TDBMemo self = this;
			object message = (object)Message;
			self.DefaultHandler(ref message);
			Message = message as TMessage;
		}
		[MessageMethod(WM_PASTE)]
		public virtual void WMPaste(ref TMessage Message) {
			dataLink.Edit();
			TDBMemo self = this;
			object message = (object)Message;
			self.DefaultHandler(ref message);
			Message = message as TMessage;
		}
		[MessageMethod(WM_UNDO)]
		public virtual void WMUndo(ref TMessage Message) {
			dataLink.Edit();
			TDBMemo self = this;
			object message = (object)Message;
			self.DefaultHandler(ref message);
			Message = message as TMessage;
		}
		[MessageMethod(CM_ENTER)]
		public virtual void CMEnter(ref TWMNoParams Message) {
			SetFocused(true);
			base.CMEnter(ref Message);
			// In a Far East locale the editor is made writable on entry whenever the link can
			// modify, even before a blob is loaded.
			if (SysUtils.Unit.SysLocale.FarEast && dataLink.CanModify) base.ReadOnly = false;
		}
		[MessageMethod(CM_EXIT)]
		public virtual void CMExit(ref TWMNoParams Message) {
			// If writing the record fails, focus is taken back and the error is rethrown, so
			// SetFocused(false) and the base exit handling are skipped and the user stays in the
			// control.
			try {
				dataLink.UpdateRecord();
			}
			catch (Exception) {
				SetFocus();
				throw;
			}
			SetFocused(false);
			base.CMExit(ref Message);
		}
		[MessageMethod(WM_LBUTTONDBLCLK)]
		public virtual void WMLButtonDblClk(ref TWMMouse Message) {
			// The first double-click on an unloaded memo loads it and is not passed on; later
			// double-clicks get default handling.
			if (!memoLoaded) LoadMemo();
			else base.WMLButtonDblClk(ref Message);
		}
		[MessageMethod(WM_PAINT)]
		public virtual void WMPaint(ref TWMPaint Message) {
			string text = default(String);
			// Normal painting goes to the base control; only copy painting, flagged by
			// csPaintCopy, draws the field value itself.
			if ((((Int32) ControlState) & ((Int32) TControlState.csPaintCopy)) == 0) base.WMPaint(ref Message);
			else {
				// The else branches pair inside-out: auto-displayed blob text with line breaks
				// normalised to CRLF; a blob shown as its (label) caption; a non-blob field shown
				// as its display text. With no field, text keeps its default.
				if (((Object) dataLink.Field) != null) if (((Elrevia.Vcl.Db.TField.FieldClass)Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(dataLink.Field)).IsBlob()) if (autoDisplay) text = SysUtils.Unit.AdjustLineBreaks(dataLink.Field.AsString, TTextLineBreakStyle.tlbsCRLF);
				else {
					String format = "(%s)";
					Object[] args = new Object[1];
					args[0] = dataLink.Field.get_DisplayLabel();
					text = SysUtils.Unit.Format(format, args);
				}
				else text = dataLink.Field.DisplayText;
				// Gives the helper window the text, then has it erase and paint onto the device
				// context carried by the message.
				Messages.Unit.SendTextMessage(paintControl.Handle, WM_SETTEXT, 0, text);
				Windows.Unit.SendMessage(paintControl.Handle, WM_ERASEBKGND, (Int32) Message.DC, 0);
				Windows.Unit.SendMessage(paintControl.Handle, WM_PAINT, (Int32) Message.DC, 0);
			}
		}
		protected internal TDataLink GetDataLink() => dataLink;
		TDataLink IDataControl.GetDataLink() {
			return this.GetDataLink();
		}
		/// <summary>
		/// Only a change made while the memo is loaded is reported to the link as a modification;
		/// the first change while it is not loaded just marks it loaded.
		/// </summary>
		protected internal override void Change() {
			if (memoLoaded) dataLink.Modified();
			memoLoaded = true;
			base.Change();
		}
		/// <summary>
		/// After base handling, Delete and Shift+Insert on a loaded memo call Edit on the link
		/// before the text changes.
		/// </summary>
		protected internal override void KeyDown(ref UInt16 Key, TShiftState Shift) {
			base.KeyDown(ref Key, Shift);
			if (memoLoaded) if (Key == VK_DELETE || (Key == VK_INSERT && (((Int32)Shift & ((Int32) TShiftState.ssShift))) != 0)) dataLink.Edit();
		}
		protected internal override void KeyPress(ref Char Key) {
			base.KeyPress(ref Key);
			if (memoLoaded) {
				// A printable character the field rejects beeps and is turned into '\0', which
				// then falls through to the default branch without calling Edit.
				if (Key >= ' ' && ((Object) dataLink.Field) != null && !dataLink.Field.IsValidChar(Key)) {
					Windows.Unit.MessageBeep(0);
					Key = '\0';
				}
				switch (Key) {
					case '\b':
					case '\t':
					case '\n':
					case '\r':
					case '\x16':
					case '\x18':
					{
						dataLink.Edit();
						break;
					}
					// Escape resets the link, dropping pending edits to the field.
					case '\x1B':
					{
						dataLink.Reset();
						break;
					}
					default:
					{
						if (Key >= ' ') dataLink.Edit();
						break;
					}
				}
			}
			else {
				// Until the memo is loaded, every key is swallowed; Enter loads the contents
				// first.
				if (Key == '\r') LoadMemo();
				Key = '\0';
			}
		}
		protected internal override void Loaded() {
			base.Loaded();
			// Fills the control at design time once loading is done, so the designer shows the
			// component name or field data.
			if (((Int32) TComponentHelper.get_ComponentState(this) & (Int32) TComponentState.csDesigning) != 0) DataChange(this);
		}
		protected internal override void Notification(Component AComponent, TOperation Operation) {
			base.Notification(AComponent, Operation);
			// Clearing goes through the DataSource property, so the link drops its reference to
			// the removed source.
			if (Operation == TOperation.opRemove && ((Object) dataLink) != null && (AComponent == (Object) DataSource)) DataSource = null;
		}
		protected internal override void WndProc(ref TMessage Message) {
			// The helper window is destroyed when this control's window is created, moved or
			// resized, or when its font changes, so it is not kept across those changes.
			if (Message.Msg == WM_CREATE || Message.Msg == WM_WINDOWPOSCHANGED || Message.Msg == CM_FONTCHANGED) paintControl.DestroyHandle();
			base.WndProc(ref Message);
		}
		public TDBMemo(Component AOwner) : base(AOwner) {
			// Starts read-only; EditingChange makes it writable only once editing can happen.
			base.ReadOnly = true;
			base.ControlStyle |= TControlStyle.csReplicatable;
			autoDisplay = true;
			dataLink = new TFieldDataLink();
			dataLink.Control = this;
			dataLink.set_OnDataChange(new TNotifyEvent(DataChange));
			dataLink.set_OnEditingChange(new TNotifyEvent(EditingChange));
			dataLink.set_OnUpdateData(new TNotifyEvent(UpdateData));
			// The helper is created with the EDIT window class and is used for copy painting.
			paintControl = new TPaintControl(this, "EDIT");
		}
	
		/// <summary>
		/// Disposed_ makes a second call do nothing; the helper and link are freed before base
		/// destruction.
		/// </summary>
		public override void Destroy() {
			if (!Disposed_) {
				paintControl.Free();
				dataLink.Free();
				dataLink = null;
				base.Destroy();
				Disposed_ = true;
			}
		}
		public override Boolean ExecuteAction(TBasicAction Action) {
			// Returns true when either the base control or the data link handles the action.
			if (!base.ExecuteAction(Action) && ((Object) dataLink == null || !dataLink.ExecuteAction(Action))) return false;
			return true;
		}
		/// <summary>
		/// Loads only when not yet loaded and the field is a blob. If reading fails with
		/// EInvalidOperation, the error message is shown as (message) and memoLoaded stays false.
		/// The read-only state is reapplied in both cases.
		/// </summary>
		public virtual void LoadMemo() {
			if (!memoLoaded && ((Object) dataLink.Field) != null && ((Elrevia.Vcl.Db.TField.FieldClass)Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(dataLink.Field)).IsBlob()) {
				try {
					base.Lines.Text = dataLink.Field.AsString;
					memoLoaded = true;
				}
				catch (EInvalidOperation error) {
					TStrings lines = base.Lines;
					String format = "(%s)";
					Object[] args = new Object[1];
					args[0] = error.Message;
					lines.Text = SysUtils.Unit.Format(format, args);
				}
				EditingChange((Object) this);
			}
		}
		public override Boolean UpdateAction(TBasicAction Action) {
			if (!base.UpdateAction(Action) && ((Object) dataLink == null || !dataLink.UpdateAction(Action))) return false;
			return true;
		}
		/// <summary>
		/// Right-to-left alignment is decided from both this control and its bound field.
		/// </summary>
		public override Boolean UseRightToLeftAlignment() => Unit.DBUseRightToLeftAlignment(this, Field);
		[Browsable(false)]
		public TField Field => GetField();
		[Browsable(true), DefaultValue((short) TAlign.alNone)]
		public new TAlign Align {
			get {
				return base.Align;
			}
			set {
				base.Align = value;
			}
		}
		[Browsable(true), DefaultValue((short) TAlignment.taLeftJustify)]
		public new TAlignment Alignment {
			get {
				return base.Alignment;
			}
			set {
				base.Alignment = value;
			}
		}
		/// <summary>
		/// These get, set and stored accessor groups forward directly to the base control; each
		/// stored method returns the base's choice.
		/// </summary>
		public TAnchors get_Anchors() {
			return base.Anchors;
		}
		public void set_Anchors(TAnchors Value) {
			base.Anchors = Value;
		}
		public Boolean stored_Anchors() {
			return base.stored_Anchors();
		}
		[Browsable(true), DefaultValue((short) (-1))]
		public Boolean AutoDisplay {
			get {
				return autoDisplay;
			}
			set {
				SetAutoDisplay(value);
			}
		}
		[Browsable(true), DefaultValue((short) 15)]
		public new TBevelEdges BevelEdges {
			get {
				return base.BevelEdges;
			}
			set {
				base.BevelEdges = value;
			}
		}
		[Browsable(true), DefaultValue((short) TBevelCut.bvRaised)]
		public new TBevelCut BevelInner {
			get {
				return base.BevelInner;
			}
			set {
				base.BevelInner = value;
			}
		}
		[Browsable(true), DefaultValue((short) TBevelCut.bvLowered)]
		public new TBevelCut BevelOuter {
			get {
				return base.BevelOuter;
			}
			set {
				base.BevelOuter = value;
			}
		}
		[Browsable(true), DefaultValue((short) TBevelKind.bkNone)]
		public new TBevelKind BevelKind {
			get {
				return base.BevelKind;
			}
			set {
				base.BevelKind = value;
			}
		}
		[Browsable(true), DefaultValue(1)]
		public new TBevelWidth BevelWidth {
			get {
				return base.BevelWidth;
			}
			set {
				base.BevelWidth = value;
			}
		}
		public TBiDiMode get_BiDiMode() {
			return base.BiDiMode;
		}
		public void set_BiDiMode(TBiDiMode Value) {
			base.BiDiMode = Value;
		}
		public Boolean stored_BiDiMode() {
			return base.stored_BiDiMode();
		}
		[Browsable(true), DefaultValue((short) Forms.TBorderStyle.bsSingle)]
		public new Forms.TBorderStyle BorderStyle {
			get {
				return base.BorderStyle;
			}
			set {
				base.BorderStyle = value;
			}
		}
		public TColor get_Color() {
			return base.Color;
		}
		public void set_Color(TColor Value) {
			base.Color = Value;
		}
		public Boolean stored_Color() {
			return base.stored_Color();
		}
		[Browsable(true)]
		public new TSizeConstraints Constraints {
			get {
				return base.Constraints;
			}
			set {
				base.Constraints = value;
			}
		}
		public Boolean get_Ctl3D() {
			return base.Ctl3D;
		}
		public void set_Ctl3D(Boolean Value) {
			base.Ctl3D = Value;
		}
		public Boolean stored_Ctl3D() {
			return base.stored_Ctl3D();
		}
		[Browsable(true)]
		public String DataField {
			get {
				return GetFieldName();
			}
			set {
				SetFieldName(value);
			}
		}
		[Browsable(true)]
		public TDataSource DataSource {
			get {
				return GetDataSource();
			}
			set {
				SetDataSource(value);
			}
		}
		[Browsable(true), DefaultValue((short) (-12))]
		public new TCursor DragCursor {
			get {
				return base.DragCursor;
			}
			set {
				base.DragCursor = value;
			}
		}
		[Browsable(true), DefaultValue((short) TDragKind.dkDrag)]
		public new TDragKind DragKind {
			get {
				return base.DragKind;
			}
			set {
				base.DragKind = value;
			}
		}
		[Browsable(true), DefaultValue((short) TDragMode.dmManual)]
		public new TDragMode DragMode {
			get {
				return base.DragMode;
			}
			set {
				base.DragMode = value;
			}
		}
		public Boolean get_Enabled() {
			return base.Enabled;
		}
		public void set_Enabled(Boolean Value) {
			base.Enabled = Value;
		}
		public Boolean stored_Enabled() {
			return base.stored_Enabled();
		}
		public TFont get_Font() {
			return base.Font;
		}
		public void set_Font(TFont Value) {
			base.Font = Value;
		}
		public Boolean stored_Font() {
			return base.stored_Font();
		}
		[Browsable(true), DefaultValue((short) (-1))]
		public new Boolean HideSelection {
			get {
				return base.HideSelection;
			}
			set {
				base.HideSelection = value;
			}
		}
		[Browsable(true), DefaultValue((short) TImeMode.imDontCare)]
		public new TImeMode ImeMode {
			get {
				return base.ImeMode;
			}
			set {
				base.ImeMode = value;
			}
		}
		[Browsable(true), TImeName]
		public new String ImeName {
			[return: TImeName] get { return base.ImeName; }
			[param: TImeName] set { base.ImeName = value; }
		}
		[Browsable(true), DefaultValue(0)]
		public new Int32 MaxLength {
			get {
				return base.MaxLength;
			}
			set {
				base.MaxLength = value;
			}
		}
		[Browsable(true), DefaultValue((short) (-1))]
		public new Boolean ParentBiDiMode {
			get {
				return base.ParentBiDiMode;
			}
			set {
				base.ParentBiDiMode = value;
			}
		}
		[Browsable(true), DefaultValue((short) 0)]
		public new Boolean ParentColor {
			get {
				return base.ParentColor;
			}
			set {
				base.ParentColor = value;
			}
		}
		[Browsable(true), DefaultValue((short) (-1))]
		public new Boolean ParentCtl3D {
			get {
				return base.ParentCtl3D;
			}
			set {
				base.ParentCtl3D = value;
			}
		}
		[Browsable(true), DefaultValue((short) (-1))]
		public new Boolean ParentFont {
			get {
				return base.ParentFont;
			}
			set {
				base.ParentFont = value;
			}
		}
		[Browsable(true), DefaultValue((short) (-1))]
		public new Boolean ParentShowHint {
			get {
				return base.ParentShowHint;
			}
			set {
				base.ParentShowHint = value;
			}
		}
		[Browsable(true)]
		public new TPopupMenu PopupMenu {
			get {
				return base.PopupMenu;
			}
			set {
				base.PopupMenu = value;
			}
		}
		[Browsable(true), DefaultValue((short) 0)]
		public new Boolean ReadOnly {
			get {
				return GetReadOnly();
			}
			set {
				SetReadOnly(value);
			}
		}
		[Browsable(true), DefaultValue((short) TScrollStyle.ssNone)]
		public new TScrollStyle ScrollBars {
			get {
				return base.ScrollBars;
			}
			set {
				base.ScrollBars = value;
			}
		}
		public Boolean get_ShowHint() {
			return base.ShowHint;
		}
		public void set_ShowHint(Boolean Value) {
			base.ShowHint = Value;
		}
		public Boolean stored_ShowHint() {
			return base.stored_ShowHint();
		}
		[Browsable(true), DefaultValue((short) (-1))]
		public new TTabOrder TabOrder {
			get {
				return base.TabOrder;
			}
			set {
				base.TabOrder = value;
			}
		}
		[Browsable(true), DefaultValue((short) (-1))]
		public new Boolean TabStop {
			get {
				return base.TabStop;
			}
			set {
				base.TabStop = value;
			}
		}
		public Boolean get_Visible() {
			return base.Visible;
		}
		public void set_Visible(Boolean Value) {
			base.Visible = Value;
		}
		public Boolean stored_Visible() {
			return base.stored_Visible();
		}
		[Browsable(true), DefaultValue((short) (-1))]
		public new Boolean WantReturns {
			get {
				return base.WantReturns;
			}
			set {
				base.WantReturns = value;
			}
		}
		[Browsable(true), DefaultValue((short) 0)]
		public new Boolean WantTabs {
			get {
				return base.WantTabs;
			}
			set {
				base.WantTabs = value;
			}
		}
		[Browsable(true), DefaultValue((short) (-1))]
		public new Boolean WordWrap {
			get {
				return base.WordWrap;
			}
			set {
				base.WordWrap = value;
			}
		}
		public TNotifyEvent get_OnChange() {
			return base.OnChange;
		}
		public void set_OnChange(TNotifyEvent Value) {
			base.OnChange = Value;
		}
		public TNotifyEvent get_OnClick() {
			return base.OnClick;
		}
		public void set_OnClick(TNotifyEvent Value) {
			base.OnClick = Value;
		}
		public Boolean stored_OnClick() {
			return base.stored_OnClick();
		}
		public TContextPopupEvent get_OnContextPopup() {
			return base.OnContextPopup;
		}
		public void set_OnContextPopup(TContextPopupEvent Value) {
			base.OnContextPopup = Value;
		}
		public TNotifyEvent get_OnDblClick() {
			return base.OnDblClick;
		}
		public void set_OnDblClick(TNotifyEvent Value) {
			base.OnDblClick = Value;
		}
		public TDragDropEvent get_OnDragDrop() {
			return base.OnDragDrop;
		}
		public void set_OnDragDrop(TDragDropEvent Value) {
			base.OnDragDrop = Value;
		}
		public TDragOverEvent get_OnDragOver() {
			return base.OnDragOver;
		}
		public void set_OnDragOver(TDragOverEvent Value) {
			base.OnDragOver = Value;
		}
		public TEndDragEvent get_OnEndDock() {
			return base.OnEndDock;
		}
		public void set_OnEndDock(TEndDragEvent Value) {
			base.OnEndDock = Value;
		}
		public TEndDragEvent get_OnEndDrag() {
			return base.OnEndDrag;
		}
		public void set_OnEndDrag(TEndDragEvent Value) {
			base.OnEndDrag = Value;
		}
		public TNotifyEvent get_OnEnter() {
			return base.OnEnter;
		}
		public void set_OnEnter(TNotifyEvent Value) {
			base.OnEnter = Value;
		}
		public TNotifyEvent get_OnExit() {
			return base.OnExit;
		}
		public void set_OnExit(TNotifyEvent Value) {
			base.OnExit = Value;
		}
		public TKeyEvent get_OnKeyDown() {
			return base.OnKeyDown;
		}
		public void set_OnKeyDown(TKeyEvent Value) {
			base.OnKeyDown = Value;
		}
		public TKeyPressEvent get_OnKeyPress() {
			return base.OnKeyPress;
		}
		public void set_OnKeyPress(TKeyPressEvent Value) {
			base.OnKeyPress = Value;
		}
		public TKeyEvent get_OnKeyUp() {
			return base.OnKeyUp;
		}
		public void set_OnKeyUp(TKeyEvent Value) {
			base.OnKeyUp = Value;
		}
		public TMouseEvent get_OnMouseDown() {
			return base.OnMouseDown;
		}
		public void set_OnMouseDown(TMouseEvent Value) {
			base.OnMouseDown = Value;
		}
		public TMouseMoveEvent get_OnMouseMove() {
			return base.OnMouseMove;
		}
		public void set_OnMouseMove(TMouseMoveEvent Value) {
			base.OnMouseMove = Value;
		}
		public TMouseEvent get_OnMouseUp() {
			return base.OnMouseUp;
		}
		public void set_OnMouseUp(TMouseEvent Value) {
			base.OnMouseUp = Value;
		}
		public TStartDockEvent get_OnStartDock() {
			return base.OnStartDock;
		}
		public void set_OnStartDock(TStartDockEvent Value) {
			base.OnStartDock = Value;
		}
		public TStartDragEvent get_OnStartDrag() {
			return base.OnStartDrag;
		}
		public void set_OnStartDrag(TStartDragEvent Value) {
			base.OnStartDrag = Value;
		}
	}
}
