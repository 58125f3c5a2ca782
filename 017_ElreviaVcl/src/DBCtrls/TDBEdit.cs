/*
 * A masked edit box bound to one field of a dataset through a TFieldDataLink, which keeps the
 * text, edit mask, alignment, maximum length and read-only state in step with that field. The link
 * calls back into DataChange, EditingChange, UpdateData and ActiveChange. User input such as keys,
 * cut, paste and undo first asks the link to put the dataset into edit mode, and Change marks the
 * link as modified. Leaving the control pushes the text back through UpdateRecord. While the
 * control is unfocused and its text is not left-aligned, WMPaint draws the field text itself;
 * otherwise the native edit paints. Most public members after the message handlers only forward to
 * the base control.
 */
namespace Elrevia.Vcl.DBCtrls {

	public partial class TDBEdit : Elrevia.Vcl.Mask.TCustomMaskEdit, IDataControl {
		
		/// <summary>
		/// Link to the bound field, created in the constructor and freed in Destroy. DataField,
		/// DataSource, Field and ReadOnly all read from it.
		/// </summary>
		internal TFieldDataLink dataLink;
		/// <summary>
		/// Created on the first custom paint in WMPaint and reused afterwards; its Handle is set
		/// only for the length of one paint.
		/// </summary>
		internal Elrevia.Vcl.Controls.TControlCanvas paintCanvas;
		/// <summary>
		/// Alignment last copied from the field. When it is not taLeftJustify and the control is
		/// unfocused, WMPaint draws the text itself instead of the native edit.
		/// </summary>
		internal Elrevia.Vcl.Classes.TAlignment fieldAlignment;
		/// <summary>
		/// Focus state, changed only through SetFocused from CMEnter and CMExit. DataChange and
		/// WMPaint both branch on it.
		/// </summary>
		internal bool focused;
		
		/// <summary>
		/// Runs when the dataset opens or closes. It drops a MaxLength that was copied from the
		/// field, so the next DataChange can take the size of the field now in place.
		/// </summary>
		internal void ActiveChange(object sender) {
			ResetMaxLength();
		}
		
		/// <summary>
		/// Runs whenever the record or the field changes. It copies alignment, mask, size and text
		/// from the field, or clears them when no field is bound.
		/// </summary>
		internal void DataChange(object sender) {
			if (dataLink.Field != null) {
				// When the field's alignment differs from the cached one, the text is cleared and
				// the cache updated. WMPaint reads this cache to choose between native and custom
				// drawing.
				if (fieldAlignment != dataLink.Field.Alignment) {
					EditText = @"";
					fieldAlignment = dataLink.Field.Alignment;
				}
				EditMask = dataLink.Field.EditMask;
				// Bit 16 is csDesigning. At design time MaxLength is left alone, so the stored
				// property is not overwritten by the field size.
				if (((int)Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this) & 16 /* csDesigning */)==0) {
					Elrevia.Vcl.Db.TFieldType dataType = dataLink.Field.DataType;
					// Only string fields carry a character size. MaxLength 0 means no limit, so
					// only an unset limit takes the field's Size; for example, a size-30 string
					// field gives MaxLength 30 while a user value of 20 stays.
					if (dataType==Elrevia.Vcl.Db.TFieldType.ftString || dataType==Elrevia.Vcl.Db.TFieldType.ftWideString)
					if (MaxLength==0) MaxLength = dataLink.Field.Size;
				}
				// A focused control on a modifiable link loads the editable Text form. Otherwise
				// DisplayText is shown, and if the link is editing with an unsaved change,
				// Modified is set again so the control still reports it.
				if (focused && dataLink.CanModify) Text = dataLink.Field.Text;
				else {
					EditText = dataLink.Field.DisplayText;
					if (dataLink.Editing && dataLink.FModified) Modified = true;
				}
			}
			else {
				// With no field, the control falls back to left alignment and no mask. At design
				// time it shows its own Name instead of an empty box.
				fieldAlignment = Elrevia.Vcl.Classes.TAlignment.taLeftJustify;
				EditMask = @"";
				if (((int)Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this) & 16 /* csDesigning */)!=0) EditText = Name;
				else EditText = @"";
			}
		}
		
		internal void EditingChange(object sender) {
			// The native edit is read-only whenever the dataset is not editing. EditCanModify,
			// KeyPress, KeyDown and the clipboard handlers call dataLink.Edit to leave that state.
			base.ReadOnly = (dataLink.Editing==false);
		}
		
		internal string GetDataField() {
			return dataLink.FieldName;
		}
		internal Elrevia.Vcl.Db.TDataSource GetDataSource() {
			return dataLink.DataSource;
		}
		
		internal Elrevia.Vcl.Db.TField GetField() {
			return dataLink.Field;
		}
		/// <summary>
		/// Reports the link's flag, not the native edit's base.ReadOnly, which EditingChange drives
		/// separately.
		/// </summary>
		internal bool GetReadOnly() {
			return dataLink.ReadOnly;
		}
		
		/// <summary>
		/// Returns the left (X) and top (Y) pixel offsets at which WMPaint draws text. Two schemes
		/// apply, depending on NewStyleControls.
		/// </summary>
		internal Elrevia.Vcl.Types.TPoint GetTextMargins() {
			int margin;
			uint dc, savedFont;
			Elrevia.Vcl.Types.TPoint result;
			if (Elrevia.Vcl.Controls.Unit.NewStyleControls) {
				// For new-style controls the margin is the border thickness: 0 without a border, 1
				// for 3D and 2 for a flat border.
				if (BorderStyle==Elrevia.Vcl.Forms.TBorderStyle.bsNone) margin = 0;
				else if (Ctl3D) margin = 1;
				else margin = 2;
				// EM_GETMARGINS returns the left margin in its low word, and the border is added
				// to it. For example, a low word of 3 with a 3D border gives X = 4 and Y = 1.
				result.X = (Elrevia.Vcl.Windows.Unit.SendMessage(Handle , 212 /* EM_GETMARGINS */, 0, 0) & (ushort)65535)+margin;
				result.Y = margin;
			} else {
				if (BorderStyle==Elrevia.Vcl.Forms.TBorderStyle.bsNone) margin = 0;
				else {
					// For old-style controls the margin is a quarter of the smaller of two text
					// heights: the screen DC's default font and this control's font. For example,
					// heights of 16 and 13 give 13 / 4 = 3 by integer division.
					dc = Elrevia.Vcl.Windows.Unit.GetDC(0);
					Elrevia.Vcl.Windows.tagTEXTMETRIC sysMetrics;
					Elrevia.Vcl.Windows.Unit.GetTextMetrics(dc , out sysMetrics);
					savedFont = Elrevia.Vcl.Windows.Unit.SelectObject(dc , Font.Handle );
					Elrevia.Vcl.Windows.tagTEXTMETRIC metrics;
					Elrevia.Vcl.Windows.Unit.GetTextMetrics(dc , out metrics);
					// The previous font is selected back before the screen DC is released, so the
					// DC is returned as it was obtained.
					Elrevia.Vcl.Windows.Unit.SelectObject(dc , savedFont);
					Elrevia.Vcl.Windows.Unit.ReleaseDC(0, dc);
					margin = sysMetrics.tmHeight;
					if (margin>metrics.tmHeight) margin = metrics.tmHeight;
					margin/=4;
				}
				result.X = margin;
				result.Y = margin;
			}
			return result;
		}
		
		/// <summary>
		/// Undoes the size copy made by DataChange. MaxLength is zeroed only when it equals the
		/// field's Size, so a limit of 20 on a size-30 field is kept.
		/// </summary>
		internal void ResetMaxLength() {
			// Needs a positive MaxLength and an assigned data source and dataset. The field is
			// looked up by DataField name rather than taken from the link.
			if (MaxLength>0 && DataSource!=null && DataSource.DataSet!=null) {
				Elrevia.Vcl.Db.TField field = DataSource.DataSet.FindField
				(DataField);
				if (field!=null) {
					Elrevia.Vcl.Db.TFieldType dataType = field.DataType;
					if (dataType==Elrevia.Vcl.Db.TFieldType.ftString || dataType==Elrevia.Vcl.Db.TFieldType.ftWideString)
					if (field.Size==MaxLength) MaxLength = 0;
				}
			}
		}
		
		internal void SetDataField([System.Runtime.InteropServices.In] string value) {
			// The reset runs before the name changes, while the old field can still be found, so a
			// size copied from it is dropped. As in DataChange, it is skipped at design time.
			if (((int)Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this) & 16 /* csDesigning */)==0) ResetMaxLength();
			dataLink.FieldName = value;
		}
		
		internal void SetDataSource(Elrevia.Vcl.Db.TDataSource value) {
			// Bit 1 is csLoading. While loading, a link with a fixed data source ignores the
			// streamed value; outside loading, the assignment always goes through.
			if (dataLink.DataSourceFixed==false || ((int)Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this) & 1 /* csLoading */)==0) dataLink.DataSource = value;
			// Registers this control so Notification is told when the data source is removed, and
			// clears the reference there.
			if (value!=null) value.FreeNotification((System.ComponentModel.Component)this);
		}
		
		/// <summary>
		/// Acts only when the state really changes.
		/// </summary>
		internal void SetFocused(bool value) {
			if (focused!=value) {
				focused = value;
				// Right-aligned or centered unmasked text is custom-painted only while unfocused,
				// so a focus change needs a repaint to switch drawing modes.
				if (fieldAlignment!=Elrevia.Vcl.Classes.TAlignment.taLeftJustify && IsMasked==false) Invalidate();
				// The link is reset so the value can be reloaded for the new focus state, which
				// DataChange uses to choose between Text and DisplayText.
				dataLink.Reset();
			}
		}
		
		internal void SetReadOnly(bool value) {
			// Only the link's flag is set here; base.ReadOnly is not touched.
			dataLink.ReadOnly = value;
		}
		
		/// <summary>
		/// Runs when the link asks the control to write its value. ValidateEdit checks the text
		/// against the mask first, so an invalid entry stops before the field's Text is assigned.
		/// </summary>
		internal void UpdateData(object sender) {
			ValidateEdit();
			dataLink.Field.Text = Text;
		}
		
		[Elrevia.Delphi.System.MessageMethod(768 /* Elrevia.Vcl.Messages.Unit.WM_CUT */)]
		public virtual void WMCut(
			ref Elrevia.Vcl.Messages.TMessage Message	) {
			// Edit mode is requested before the base handler changes the text, so the following
			// Change finds the link already editing.
			dataLink.Edit();
			base.WMCut(
				ref Message
			);
		}
		
		[Elrevia.Delphi.System.MessageMethod(770 /* Elrevia.Vcl.Messages.Unit.WM_PASTE */)]
		public virtual void WMPaste(
			ref Elrevia.Vcl.Messages.TMessage Message	) {
			// As with cut, edit mode is requested before the base handler inserts the clipboard
			// text.
			dataLink.Edit();
			base.WMPaste(
				ref Message
			);
		}
		
		[Elrevia.Delphi.System.MessageMethod(772 /* Elrevia.Vcl.Messages.Unit.WM_UNDO */)]
		public virtual void WMUndo(
			ref Elrevia.Vcl.Messages.TMessage Message	) {
			// Edit mode is requested, then the message goes to DefaultHandler for the native undo.
			// The message is passed as an object reference and read back afterwards.
			dataLink.Edit();
			object message = (object)Message;
			DefaultHandler(ref message);
			Message = message as Elrevia.Vcl.Messages.TMessage;
		}
		
		[Elrevia.Delphi.System.MessageMethod(45082 /* Elrevia.Vcl.Messages.Unit.CM_ENTER */)]
		public virtual void CMEnter(
			ref Elrevia.Vcl.Messages.TWMNoParams Message	) {
			// Focus is set before base handling, so the reload in SetFocused uses the editable
			// Text form.
			SetFocused(true);
			base.CMEnter(
				ref Message
			);
			// On Far East locales, the native edit is made writable on entry whenever the link can
			// modify, without waiting for edit mode.
			if (Elrevia.Vcl.SysUtils.Unit.SysLocale.FarEast && dataLink.CanModify) base.ReadOnly = false;
		}
		
		[Elrevia.Delphi.System.MessageMethod(45083 /* Elrevia.Vcl.Messages.Unit.CM_EXIT */)]
		public virtual void CMExit(
			ref Elrevia.Vcl.Messages.TWMNoParams Message	) {
			try {
				// Writes the pending text to the field. On failure the text is selected, focus is
				// put back and the exception is rethrown, so the exit steps below are skipped and
				// the user stays on the control.
				dataLink.UpdateRecord();
			} catch (System.Exception ex) {
				// A thrown object that is not an Exception arrives wrapped, and it is unwrapped
				// before being stored.
				object E = ex is System.Runtime.CompilerServices.RuntimeWrappedException?((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException:ex;
				Elrevia.Delphi.System.Unit.__n27183e02080b4dd4d85181a9 = E;
				SelectAll();
				SetFocus();
				throw;
			}
			// These run only after a successful update: focus is cleared (which reloads
			// DisplayText), the cursor is checked, and OnExit is raised through DoExit.
			SetFocused(false);
			CheckCursor();
			DoExit();
		}
		
		[Elrevia.Delphi.System.MessageMethod(15 /* Elrevia.Vcl.Messages.Unit.WM_PAINT */)]
		public virtual void WMPaint(
			ref Elrevia.Vcl.Messages.TWMPaint Message	) {
			// Filled only when this method calls BeginPaint itself.
			Elrevia.Vcl.Windows.tagPAINTSTRUCT PaintStruct = new Elrevia.Vcl.Windows.tagPAINTSTRUCT();
			PaintStruct.__Initialize__();
			Elrevia.Vcl.Classes.TAlignment textAlignment = fieldAlignment;
			// The cached alignment is mirrored when right-to-left alignment is in use.
			if (UseRightToLeftAlignment()) Elrevia.Vcl.Controls.Unit.ChangeBiDiModeAlignment(ref textAlignment);
			// Bit 128 of ControlState is csPaintCopy, a replicated copy of the control. The native
			// edit paints when the text is left-aligned or the control is focused, unless a copy
			// is being painted; copies always take the custom path.
			if ((textAlignment==Elrevia.Vcl.Classes.TAlignment.taLeftJustify || focused) && ((int)ControlState & 128 /* csPaintCopy */)==0) {
				if (Elrevia.Vcl.SysUtils.Unit.SysLocale.MiddleEast && HandleAllocated() && IsRightToLeft()) {
					// On Middle East locales, the three bidi extended-style bits are cleared and
					// rebuilt from the current settings.
					uint exStyle = (uint)(Elrevia.Vcl.Windows.Unit.GetWindowLong(Handle, -20 /* GWL_EXSTYLE */) & ~(0x1000 /* WS_EX_RIGHT */ | 0x2000 /* WS_EX_RTLREADING */ | 0x4000 /* WS_EX_LEFTSCROLLBAR */));
					if (UseRightToLeftReading()) exStyle |= 0x2000U;
					if (UseRightToLeftScrollBar()) exStyle |= 0x4000U;
					// The alignment bits are taken from a table indexed by whether right-to-left
					// alignment is used and by textAlignment.
					exStyle |= v.a[UseRightToLeftAlignment()?1:0, (int)textAlignment];
					// SetWindowLong is called only when the computed style differs from the
					// window's current one.
					if (Elrevia.Vcl.Windows.Unit.GetWindowLong(Handle, -20)!=((int)exStyle)) Elrevia.Vcl.Windows.Unit.SetWindowLong(Handle, -20, ((int)exStyle));
				}
				base.WMPaint(
					ref Message
				);
				return ;
			}
			// Created once and kept for later paints.
			if (paintCanvas==null) {
				paintCanvas = new Elrevia.Vcl.Controls.TControlCanvas();
				paintCanvas.Control = (Elrevia.Vcl.Controls.TControl)this;
			}
			// A DC passed in the message is used as is. Otherwise BeginPaint provides one, and the
			// finally block ends the paint under the same Message.DC == 0 test.
			uint DC = Message.DC;
			if (DC==0) DC = Elrevia.Vcl.Windows.Unit.BeginPaint(Handle, out PaintStruct);
			((Elrevia.Vcl.Graphics.TCanvas)paintCanvas).Handle = DC;
			try {
				((Elrevia.Vcl.Graphics.TCanvas)paintCanvas).Font = Font;
				Elrevia.Vcl.Controls.TControlCanvas textCanvas = paintCanvas;
				Elrevia.Vcl.Types.TRect textRect = ClientRect;
				// Without new-style controls, or with a flat look, a single border is drawn by
				// hand and the text rectangle shrinks by one pixel on each side.
				if (Elrevia.Vcl.Controls.Unit.NewStyleControls==false || Ctl3D==false)
				if (BorderStyle==Elrevia.Vcl.Forms.TBorderStyle.bsSingle) {
					((Elrevia.Vcl.Graphics.TCanvas)textCanvas).Brush.Color = Elrevia.Vcl.Graphics.Unit.clWindowFrame;
					((Elrevia.Vcl.Graphics.TCanvas)textCanvas).FrameRect(textRect);
					Elrevia.Vcl.Windows.Unit.InflateRect(ref textRect, -1, -1);
				}
				((Elrevia.Vcl.Graphics.TCanvas)textCanvas).Brush.Color = Color;
				// Disabled controls draw their text in the system gray-text color.
				if (Enabled==false) ((Elrevia.Vcl.Graphics.TCanvas)textCanvas).Font.Color = Elrevia.Vcl.Graphics.Unit.clGrayText;
				string text;
				// For a replicated copy, the field's DisplayText is read directly and CharCase is
				// applied by hand. Otherwise the current EditText is drawn.
				if (((int)ControlState & 128 /* csPaintCopy */)!=0 && dataLink.Field!=null) {
					text = dataLink.Field.DisplayText;
					switch (CharCase) {
					case Elrevia.Vcl.StdCtrls.TEditCharCase.ecUpperCase:
						text = Elrevia.Vcl.SysUtils.Unit.UpperCase(text);
						break;
					case Elrevia.Vcl.StdCtrls.TEditCharCase.ecLowerCase:
						text = Elrevia.Vcl.SysUtils.Unit.LowerCase(text);
						break;
					}
				} else text = EditText;
				// A password character hides each character. For example, five characters with '*'
				// give "*****", and null text gives an empty string.
				if (PasswordChar!=0) text = Elrevia.Delphi.System.Unit.StringOfChar(PasswordChar, text==null?0:text.Length);
				Elrevia.Vcl.Types.TPoint margins = GetTextMargins();
				int X;
				// The X origin depends on alignment. With ClientWidth 100, text width 40 and
				// margin 4, right-aligned text gives 100 - 40 - 4 - 1 = 55 and centered text gives
				// (100 - 40) / 2 = 30.
				switch (textAlignment) {
				case Elrevia.Vcl.Classes.TAlignment.taLeftJustify:
					X = margins.X;
					break;
				case Elrevia.Vcl.Classes.TAlignment.taRightJustify:
					X = ((ClientWidth-((Elrevia.Vcl.Graphics.TCanvas)textCanvas).TextWidth(text))-margins.X)-1;
					break;
				default:
					X = (ClientWidth-((Elrevia.Vcl.Graphics.TCanvas)textCanvas).TextWidth(text))/2;
					break;
				}
				// On Middle East locales the canvas text flags are refreshed before drawing.
				if (Elrevia.Vcl.SysUtils.Unit.SysLocale.MiddleEast) textCanvas.UpdateTextFlags();
				((Elrevia.Vcl.Graphics.TCanvas)textCanvas).TextRect(textRect, X, margins.Y, text);
			} finally {
				((Elrevia.Vcl.Graphics.TCanvas)paintCanvas).Handle = 0;
				// The canvas has already been detached from the DC in any case. EndPaint runs only
				// when this method called BeginPaint.
				if (Message.DC==0) Elrevia.Vcl.Windows.Unit.EndPaint(Handle, ref PaintStruct);
			}
		}
		/// <summary>
		/// Gives access to the link; the IDataControl implementation below returns the same object.
		/// </summary>
		protected internal Elrevia.Vcl.Db.TDataLink GetDataLink() {
			return dataLink;
		}
		Elrevia.Vcl.Db.TDataLink IDataControl.GetDataLink() {
			return this.GetDataLink();
		}
		
		/// <summary>
		/// The link is marked modified before the base raises OnChange.
		/// </summary>
		protected internal override void Change() {
			dataLink.Modified();
			base.Change();
		}
		
		/// <summary>
		/// Text may change only if the link could put the dataset into edit mode.
		/// </summary>
		protected internal override bool EditCanModify() {
			return dataLink.Edit();
		}
		
		protected internal override void KeyDown(
			ref ushort Key, 
			Elrevia.Vcl.Classes.TShiftState Shift) {
			base.KeyDown(
				ref Key, 
				Shift
			);
			// Key 46 is Delete, and 45 with the Shift bit is Shift+Insert. Both change text
			// without a printable KeyPress, so edit mode is requested here.
			if ((int)Key==46 || ((int)(ushort)Key==45 && ((int)Shift & 1)!=0)) dataLink.Edit();
		}
		
		protected internal override void KeyPress(
			ref char Key) {
			base.KeyPress(
				ref Key
			);
			// A printable character the field rejects beeps and becomes #0. That #0 then reaches
			// the default branch below and returns, so no edit mode is requested.
			if ((int)Key>=32 && dataLink.Field!=null && dataLink.Field.IsValidChar(Key)==false) {
				Elrevia.Vcl.Windows.Unit.MessageBeep(0U);
				Key = '\x0000';
			}
			char key = Key;
			switch (key) {
			// Backspace (8), Ctrl+V (0x16) and Ctrl+X (0x18) change text, so they go on to request
			// edit mode.
			case '\x0008':
			case '\x0016':
			case '\x0018':
				break;
			// Escape reloads the field value, selects all the text and swallows the key, which
			// discards unsaved typing.
			case '\x001B':
				dataLink.Reset();
				SelectAll();
				Key = '\x0000';
				return ;
			default:
				// Other control characters return without requesting edit mode.
				if (key<'\x0020') return ;
				break;
			}
			dataLink.Edit();
		}
		
		/// <summary>
		/// After streaming, a MaxLength equal to the field size is dropped. At design time
		/// DataChange runs once, so the field text or Name shows.
		/// </summary>
		protected internal override void Loaded() {
			base.Loaded();
			ResetMaxLength();
			if (((int)Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this) & 16 /* csDesigning */)!=0) DataChange(this);
		}
		
		protected internal override void Notification(
			System.ComponentModel.Component AComponent, 
			Elrevia.Vcl.Classes.TOperation Operation) {
			base.Notification(
				AComponent, 
				Operation
			);
			// When the data source component is removed, the reference is cleared through the
			// DataSource setter. The dataLink test covers calls made after Destroy has freed the
			// link.
			if (Operation==Elrevia.Vcl.Classes.TOperation.opRemove && dataLink!=null && object.Equals((System.Object)AComponent, (System.Object)DataSource)) DataSource = null;
		}
		
		/// <summary>
		/// Reloads the field value into the control and selects all of it.
		/// </summary>
		protected internal override void Reset() {
			dataLink.Reset();
			SelectAll();
		}
		
		public TDBEdit(
			System.ComponentModel.Component AOwner) : 
			base(
				AOwner) {
			// The native edit starts read-only until the link reports editing. csReplicatable
			// allows the csPaintCopy drawing handled in WMPaint.
			base.ReadOnly = true;
			((Elrevia.Vcl.Controls.TControl)this).ControlStyle = ((Elrevia.Vcl.Controls.TControl)this).ControlStyle | Elrevia.Vcl.Controls.TControlStyle.csReplicatable;
			// The link is created and its four callbacks wired to this control's handlers.
			dataLink = new TFieldDataLink();
			dataLink.Control = this;
			dataLink.set_OnDataChange(new Elrevia.Vcl.Classes.TNotifyEvent(DataChange));
			dataLink.set_OnEditingChange(new Elrevia.Vcl.Classes.TNotifyEvent(EditingChange));
			dataLink.set_OnUpdateData(new Elrevia.Vcl.Classes.TNotifyEvent(UpdateData));
			dataLink.set_OnActiveChange(new Elrevia.Vcl.Classes.TNotifyEvent(ActiveChange));
		}
		
		public override void Destroy() {
			// Disposed_ makes a repeated Destroy a no-op. The link and canvas are freed and set to
			// null before the base is destroyed.
			if (Disposed_==false) {
				object link = (object)dataLink;
				Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref link);
				dataLink = link as TFieldDataLink;
				object canvasObject = (object)paintCanvas;
				Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref canvasObject);
				paintCanvas = canvasObject as Elrevia.Vcl.Controls.TControlCanvas;
				base.Destroy();
				Disposed_ = true;
			}
		}
		
		/// <summary>
		/// The base control gets the action first; the link is tried only if the base does not
		/// handle it and the link still exists.
		/// </summary>
		public override bool ExecuteAction(
			Elrevia.Vcl.Classes.TBasicAction Action) {
			return base.ExecuteAction(
				Action
			) || dataLink!=null && dataLink.ExecuteAction(
				Action
			);
		}
		
		/// <summary>
		/// Same order as ExecuteAction: base first, then the link.
		/// </summary>
		public override bool UpdateAction(
			Elrevia.Vcl.Classes.TBasicAction Action) {
			return base.UpdateAction(
				Action
			) || dataLink!=null && dataLink.UpdateAction(
				Action
			);
		}
		/// <summary>
		/// Delegates to Unit.DBUseRightToLeftAlignment with the bound field, which is null when no
		/// field is bound.
		/// </summary>
		public override bool UseRightToLeftAlignment() {
			return Unit.DBUseRightToLeftAlignment(this, Field);
		}
		/// <summary>
		/// Read-only view of the link's field, hidden from the designer.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public Elrevia.Vcl.Db.TField Field {
			get {
				return GetField();
			}
		}
		[System.Runtime.CompilerServices.SpecialName]
		public Elrevia.Vcl.Controls.TAnchors get_Anchors() {
			return base.Anchors;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public void set_Anchors(Elrevia.Vcl.Controls.TAnchors Value) {
			base.Anchors = Value;
		}
		public bool stored_Anchors() {
			return base.stored_Anchors();
		}
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.DefaultValue((short)(-1))]
		public bool AutoSelect {
			get {
				return base.AutoSelect;
			}
			set {
				base.AutoSelect = value;
			}
		}
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.DefaultValue((short)(-1))]
		public bool AutoSize {
			get {
				return base.AutoSize;
			}
			set {
				base.AutoSize = value;
			}
		}
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.DefaultValue((short)15)]
		public Elrevia.Vcl.Controls.TBevelEdges BevelEdges {
			get {
				return base.BevelEdges;
			}
			[param: System.Runtime.InteropServices.In] 
			set {
				base.BevelEdges = value;
			}
		}
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.DefaultValue((short)2)]
		public Elrevia.Vcl.Controls.TBevelCut BevelInner {
			get {
				return base.BevelInner;
			}
			[param: System.Runtime.InteropServices.In] 
			set {
				base.BevelInner = value;
			}
		}
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.DefaultValue((short)1)]
		public Elrevia.Vcl.Controls.TBevelCut BevelOuter {
			get {
				return base.BevelOuter;
			}
			[param: System.Runtime.InteropServices.In] 
			set {
				base.BevelOuter = value;
			}
		}
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.DefaultValue((short)0)]
		public Elrevia.Vcl.Controls.TBevelKind BevelKind {
			get {
				return base.BevelKind;
			}
			[param: System.Runtime.InteropServices.In] 
			set {
				base.BevelKind = value;
			}
		}
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.DefaultValue(1)]
		public Elrevia.Vcl.Controls.TBevelWidth BevelWidth {
			get {
				return base.BevelWidth;
			}
			[param: System.Runtime.InteropServices.In] 
			set {
				base.BevelWidth = value;
			}
		}
		[System.Runtime.CompilerServices.SpecialName]
		public Elrevia.Vcl.Classes.TBiDiMode get_BiDiMode() {
			return base.BiDiMode;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public void set_BiDiMode(Elrevia.Vcl.Classes.TBiDiMode Value) {
			base.BiDiMode = Value;
		}
		public bool stored_BiDiMode() {
			return base.stored_BiDiMode();
		}
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.DefaultValue((short)1)]
		public Elrevia.Vcl.Forms.TBorderStyle BorderStyle {
			get {
				return base.BorderStyle;
			}
			set {
				base.BorderStyle = value;
			}
		}
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.DefaultValue((short)0)]
		public Elrevia.Vcl.StdCtrls.TEditCharCase CharCase {
			get {
				return base.CharCase;
			}
			set {
				base.CharCase = value;
			}
		}
		[System.Runtime.CompilerServices.SpecialName]
		public Elrevia.Vcl.Graphics.TColor get_Color() {
			return base.Color;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public void set_Color(Elrevia.Vcl.Graphics.TColor Value) {
			base.Color = Value;
		}
		public bool stored_Color() {
			return base.stored_Color();
		}
		[System.ComponentModel.Browsable(true)]
		public Elrevia.Vcl.Controls.TSizeConstraints Constraints {
			get {
				return base.Constraints;
			}
			[param: System.Runtime.InteropServices.In] 
			set {
				base.Constraints = value;
			}
		}
		[System.Runtime.CompilerServices.SpecialName]
		public bool get_Ctl3D() {
			return base.Ctl3D;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public void set_Ctl3D(bool Value) {
			base.Ctl3D = Value;
		}
		public bool stored_Ctl3D() {
			return base.stored_Ctl3D();
		}
		/// <summary>
		/// Writes go through SetDataField so the old field's copied size is dropped before
		/// rebinding.
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		public string DataField {
			get {
				return GetDataField();
			}
			[param: System.Runtime.InteropServices.In] 
			set {
				SetDataField(value);
			}
		}
		/// <summary>
		/// Writes go through SetDataSource for the loading check and free notification.
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		public Elrevia.Vcl.Db.TDataSource DataSource {
			get {
				return GetDataSource();
			}
			set {
				SetDataSource(value);
			}
		}
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.DefaultValue((short)(-12))]
		public Elrevia.Vcl.Controls.TCursor DragCursor {
			get {
				return base.DragCursor;
			}
			set {
				base.DragCursor = value;
			}
		}
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.DefaultValue((short)0)]
		public Elrevia.Vcl.Controls.TDragKind DragKind {
			get {
				return base.DragKind;
			}
			set {
				base.DragKind = value;
			}
		}
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.DefaultValue((short)0)]
		public Elrevia.Vcl.Controls.TDragMode DragMode {
			get {
				return base.DragMode;
			}
			set {
				base.DragMode = value;
			}
		}
		[System.Runtime.CompilerServices.SpecialName]
		public bool get_Enabled() {
			return base.Enabled;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public void set_Enabled(bool Value) {
			base.Enabled = Value;
		}
		public bool stored_Enabled() {
			return base.stored_Enabled();
		}
		[System.Runtime.CompilerServices.SpecialName]
		public Elrevia.Vcl.Graphics.TFont get_Font() {
			return base.Font;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public void set_Font(Elrevia.Vcl.Graphics.TFont Value) {
			base.Font = Value;
		}
		public bool stored_Font() {
			return base.stored_Font();
		}
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.DefaultValue((short)3)]
		public Elrevia.Vcl.Controls.TImeMode ImeMode {
			get {
				return base.ImeMode;
			}
			set {
				base.ImeMode = value;
			}
		}
		[System.ComponentModel.Browsable(true)]
		[Elrevia.Vcl.Controls.TImeName()]
		public string ImeName {
			[return: Elrevia.Vcl.Controls.TImeName()]
			get {
				return base.ImeName;
			}
			[param: Elrevia.Vcl.Controls.TImeName()]
			set {
				base.ImeName = value;
			}
		}
		/// <summary>
		/// 0 means no limit. DataChange fills only a 0 value from the field size, and
		/// ResetMaxLength returns it to 0.
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.DefaultValue(0)]
		public int MaxLength {
			get {
				return base.MaxLength;
			}
			set {
				base.MaxLength = value;
			}
		}
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.DefaultValue((short)(-1))]
		public bool ParentBiDiMode {
			get {
				return base.ParentBiDiMode;
			}
			set {
				base.ParentBiDiMode = value;
			}
		}
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.DefaultValue((short)0)]
		public bool ParentColor {
			get {
				return base.ParentColor;
			}
			set {
				base.ParentColor = value;
			}
		}
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.DefaultValue((short)(-1))]
		public bool ParentCtl3D {
			get {
				return base.ParentCtl3D;
			}
			set {
				base.ParentCtl3D = value;
			}
		}
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.DefaultValue((short)(-1))]
		public bool ParentFont {
			get {
				return base.ParentFont;
			}
			set {
				base.ParentFont = value;
			}
		}
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.DefaultValue((short)(-1))]
		public bool ParentShowHint {
			get {
				return base.ParentShowHint;
			}
			set {
				base.ParentShowHint = value;
			}
		}
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.DefaultValue((char)0)]
		public char PasswordChar {
			get {
				return base.PasswordChar;
			}
			set {
				base.PasswordChar = value;
			}
		}
		[System.ComponentModel.Browsable(true)]
		public Elrevia.Vcl.Menus.TPopupMenu PopupMenu {
			get {
				return base.PopupMenu;
			}
			set {
				base.PopupMenu = value;
			}
		}
		/// <summary>
		/// Maps to the link's flag, not to base.ReadOnly.
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.DefaultValue((short)0)]
		public bool ReadOnly {
			get {
				return GetReadOnly();
			}
			set {
				SetReadOnly(value);
			}
		}
		[System.Runtime.CompilerServices.SpecialName]
		public bool get_ShowHint() {
			return base.ShowHint;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public void set_ShowHint(bool Value) {
			base.ShowHint = Value;
		}
		public bool stored_ShowHint() {
			return base.stored_ShowHint();
		}
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.DefaultValue((short)(-1))]
		public Elrevia.Vcl.Controls.TTabOrder TabOrder {
			get {
				return base.TabOrder;
			}
			set {
				base.TabOrder = value;
			}
		}
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.DefaultValue((short)(-1))]
		public bool TabStop {
			get {
				return base.TabStop;
			}
			set {
				base.TabStop = value;
			}
		}
		[System.Runtime.CompilerServices.SpecialName]
		public bool get_Visible() {
			return base.Visible;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public void set_Visible(bool Value) {
			base.Visible = Value;
		}
		public bool stored_Visible() {
			return base.stored_Visible();
		}
		/// <summary>
		/// These event accessors are Synchronized, so each one locks on the control instance while
		/// it reads or writes the handler.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public Elrevia.Vcl.Classes.TNotifyEvent get_OnChange() {
			return base.OnChange;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_OnChange(Elrevia.Vcl.Classes.TNotifyEvent Value) {
			base.OnChange = Value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public Elrevia.Vcl.Classes.TNotifyEvent get_OnClick() {
			return base.OnClick;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_OnClick(Elrevia.Vcl.Classes.TNotifyEvent Value) {
			base.OnClick = Value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public bool stored_OnClick() {
			return base.stored_OnClick();
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public Elrevia.Vcl.Controls.TContextPopupEvent get_OnContextPopup() {
			return base.OnContextPopup;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_OnContextPopup(Elrevia.Vcl.Controls.TContextPopupEvent Value) {
			base.OnContextPopup = Value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public Elrevia.Vcl.Classes.TNotifyEvent get_OnDblClick() {
			return base.OnDblClick;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_OnDblClick(Elrevia.Vcl.Classes.TNotifyEvent Value) {
			base.OnDblClick = Value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public Elrevia.Vcl.Controls.TDragDropEvent get_OnDragDrop() {
			return base.OnDragDrop;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_OnDragDrop(Elrevia.Vcl.Controls.TDragDropEvent Value) {
			base.OnDragDrop = Value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public Elrevia.Vcl.Controls.TDragOverEvent get_OnDragOver() {
			return base.OnDragOver;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_OnDragOver(Elrevia.Vcl.Controls.TDragOverEvent Value) {
			base.OnDragOver = Value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public Elrevia.Vcl.Controls.TEndDragEvent get_OnEndDock() {
			return base.OnEndDock;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_OnEndDock(Elrevia.Vcl.Controls.TEndDragEvent Value) {
			base.OnEndDock = Value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public Elrevia.Vcl.Controls.TEndDragEvent get_OnEndDrag() {
			return base.OnEndDrag;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_OnEndDrag(Elrevia.Vcl.Controls.TEndDragEvent Value) {
			base.OnEndDrag = Value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public Elrevia.Vcl.Classes.TNotifyEvent get_OnEnter() {
			return base.OnEnter;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_OnEnter(Elrevia.Vcl.Classes.TNotifyEvent Value) {
			base.OnEnter = Value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public Elrevia.Vcl.Classes.TNotifyEvent get_OnExit() {
			return base.OnExit;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_OnExit(Elrevia.Vcl.Classes.TNotifyEvent Value) {
			base.OnExit = Value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public Elrevia.Vcl.Controls.TKeyEvent get_OnKeyDown() {
			return base.OnKeyDown;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_OnKeyDown(Elrevia.Vcl.Controls.TKeyEvent Value) {
			base.OnKeyDown = Value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public Elrevia.Vcl.Controls.TKeyPressEvent get_OnKeyPress() {
			return base.OnKeyPress;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_OnKeyPress(Elrevia.Vcl.Controls.TKeyPressEvent Value) {
			base.OnKeyPress = Value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public Elrevia.Vcl.Controls.TKeyEvent get_OnKeyUp() {
			return base.OnKeyUp;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_OnKeyUp(Elrevia.Vcl.Controls.TKeyEvent Value) {
			base.OnKeyUp = Value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public Elrevia.Vcl.Controls.TMouseEvent get_OnMouseDown() {
			return base.OnMouseDown;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_OnMouseDown(Elrevia.Vcl.Controls.TMouseEvent Value) {
			base.OnMouseDown = Value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public Elrevia.Vcl.Controls.TMouseMoveEvent get_OnMouseMove() {
			return base.OnMouseMove;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_OnMouseMove(Elrevia.Vcl.Controls.TMouseMoveEvent Value) {
			base.OnMouseMove = Value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public Elrevia.Vcl.Controls.TMouseEvent get_OnMouseUp() {
			return base.OnMouseUp;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_OnMouseUp(Elrevia.Vcl.Controls.TMouseEvent Value) {
			base.OnMouseUp = Value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public Elrevia.Vcl.Controls.TStartDockEvent get_OnStartDock() {
			return base.OnStartDock;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_OnStartDock(Elrevia.Vcl.Controls.TStartDockEvent Value) {
			base.OnStartDock = Value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public Elrevia.Vcl.Controls.TStartDragEvent get_OnStartDrag() {
			return base.OnStartDrag;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_OnStartDrag(Elrevia.Vcl.Controls.TStartDragEvent Value) {
			base.OnStartDrag = Value;
		}
		/// <summary>
		/// Forces Unit's static constructor to run before TDBEdit is first used, so the helpers
		/// called from Unit, such as DBUseRightToLeftAlignment, have their static state ready.
		/// </summary>
		static TDBEdit() {
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
				typeof(Unit).TypeHandle
			);
		}
	}
}
