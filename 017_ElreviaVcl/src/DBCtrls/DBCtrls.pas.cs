/*
 * Binds a radio group to one dataset field through a field data link. The field's text selects the
 * button whose value matches it, and a user's click writes that button's value back through Value.
 * A button's value is its entry in Values when that entry exists and is not empty, otherwise its
 * caption in Items. The link calls DataChange when the record or field changes and UpdateData when
 * the record is saved. While SetValue moves ItemIndex it sets FInSetValue, so any Click raised
 * meanwhile neither re-reads the value nor marks the link modified. Most other members republish
 * base properties and events unchanged.
 */
namespace Elrevia.Vcl.DBCtrls
{
	using System;
	using System.Runtime.CompilerServices;
	
	using Elrevia.Delphi;
	using Elrevia.Delphi.System;
	using Elrevia.Vcl.Classes;
	using Elrevia.Vcl.Controls;
	using Elrevia.Vcl.Db;
	using Elrevia.Vcl.ExtCtrls;
	using Elrevia.Vcl.Graphics;
	using Elrevia.Vcl.Menus;
	using Elrevia.Vcl.Messages;
	using Elrevia.Vcl.StdCtrls;
	using Elrevia.Vcl.SysUtils;
	
	public partial class TDBRadioGroup : TCustomRadioGroup, IDataControl
	{
		/// <summary>
		/// Created in the constructor with Control set to this group and both callbacks wired. It
		/// is freed and set to null in Destroy.
		/// </summary>
		internal TFieldDataLink FDataLink;
		
		/// <summary>
		/// Last string applied through SetValue. Incoming values are compared against it, so a
		/// repeated value does no work and raises no Change.
		/// </summary>
		internal string FValue;
		
		/// <summary>
		/// Stored values matched to Items by index. A missing or empty entry falls back to the
		/// caption at the same index.
		/// </summary>
		internal TStrings FValues;
		
		/// <summary>
		/// True only while SetValue is changing the selection; Click checks it to tell programmatic
		/// changes from user ones.
		/// </summary>
		internal bool FInSetValue;
		
		/// <summary>
		/// Holds at most one handler, which Change invokes after Value really changes.
		/// </summary>
		internal TNotifyEvent FOnChange;
		
		/// <summary>
		/// With no field bound the group is cleared by passing "", which selects no button unless
		/// some button's value is itself empty.
		/// </summary>
		internal void DataChange(System.Object Sender)
		{
			if (FDataLink.Field != null) Value = FDataLink.Field.Text; 
			else Value = "";
		}
		
		/// <summary>
		/// Called by the link while the record is saved; copies Value into the field's text and
		/// does nothing when no field is bound.
		/// </summary>
		internal void UpdateData(System.Object Sender)
		{
			if (FDataLink.Field != null) FDataLink.Field.Text = Value;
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
		
		internal bool GetReadOnly()
		{
			return FDataLink.ReadOnly;
		}
		
		/// <summary>
		/// Example: with Items {Yes, No} and Values {"Y", ""}, index 0 gives "Y", index 1 gives
		/// "No", and index 2 gives "" because it is past both lists.
		/// </summary>
		internal string GetButtonValue(int Index)
		{
			if (Index < FValues.Count && FValues[Index] != "") return FValues[Index]; else if (Index < Items.Count) return Items[Index]; else return "";
		}
		
		internal void SetDataField(string AValue)
		{
			FDataLink.FieldName = AValue;
		}
		
		internal void SetDataSource(TDataSource AValue)
		{
			FDataLink.DataSource = AValue;
			// Registering for free notification lets Notification clear DataSource when that
			// component is removed.
			if (AValue != null) AValue.FreeNotification(this);
		}
		
		internal void SetReadOnly(bool AValue)
		{
			FDataLink.ReadOnly = AValue;
		}
		
		internal void SetValue(string AValue)
		{
			// Equal strings return at once, so neither ItemIndex nor OnChange is touched.
			if (FValue != AValue)
				{
				FInSetValue = true;
				    try
				    {
        // Records whether the checked button has focus, so focus can follow the selection to the
        // new button.
        bool WasFocused = ItemIndex >= 0 && base.get_Buttons(ItemIndex).Focused();
						int I;
						int Index;
						Index = -1;
						// The first matching button wins, so duplicate values resolve to the
						// lowest index; values {"A","B","A"} with "A" give index 0.
						for (I = 0; I <= Items.Count - 1; I++)
						{
							if (AValue == GetButtonValue(I))
								{
								Index = I;
								break;
								}
							
						}
						
        
        // Index stays -1 when nothing matches, leaving no button selected.
        ItemIndex = Index;
        if (WasFocused && ItemIndex >= 0)
            base.get_Buttons(ItemIndex).SetFocus();
				    }
				    finally
				    {
        // Cleared in finally, so an exception while changing the selection cannot leave Click
        // suppressed afterwards.
        FInSetValue = false;
				    }
				// Stored after the selection and even when no button matched, so Value can hold a
				// string that no button represents.
				FValue = AValue;
				Change();
				}
			
		}
		
		internal void SetItems(TStrings AValue)
		{
			// Assign copies the strings into the base list; re-reading the field afterwards keeps
			// the selection in line with the new captions.
			Items.Assign(AValue);
			DataChange(this);
		}
		
		internal void SetValues(TStrings AValue)
		{
			// Re-reading the field is needed because the new values may change which button
			// matches the current text.
			FValues.Assign(AValue);
			DataChange(this);
		}
		
		[MessageMethod(Constants.CM_EXIT)]
		public virtual void CMExit(ref TWMNoParams Message)
		{
			try
			{
				// Pushes the pending choice into the field before focus leaves, so validation
				// errors surface here.
				FDataLink.UpdateRecord();
			}
			catch
			{
				// On failure, focus goes back to the checked button, or to the first one when none
				// is checked. The exception is then rethrown, which skips the base exit handling.
				if (ItemIndex >= 0) (base.get_Controls(ItemIndex) as TRadioButton).SetFocus(); else (base.get_Controls(0) as TRadioButton).SetFocus();
				throw;
			}
			
			base.CMExit(ref Message);
		}
		
		protected internal TDataLink GetDataLink()
		{
			return FDataLink;
		}
		
		/// <summary>
		/// Satisfies IDataControl by returning the same link as the protected accessor.
		/// </summary>
		TDataLink IDataControl.GetDataLink()
		{
			return this.GetDataLink();
		}
		
		protected internal virtual void Change()
		{
			if (FOnChange != null) FOnChange(this);
		}
		
		protected internal override void Click()
		{
			// Setting Value below re-enters SetValue, and FInSetValue then suppresses any nested
			// Click it causes.
			if (!FInSetValue)
				{
				base.Click();
				if (ItemIndex >= 0) Value = GetButtonValue(ItemIndex);
				// Only marks the link modified when it is already editing; entering edit mode is
				// left to CanModify and KeyPress.
				if (FDataLink.Editing) FDataLink.Modified();
				}
			
		}
		
		protected internal override void KeyPress(ref char Key)
		{
			base.KeyPress(ref Key);
			switch (Key)
			{
				// Backspace and space ask the link to put the dataset into edit mode before the
				// choice changes.
				case '\b':  case ' ':
					FDataLink.Edit();
					break;
				case '\u001B': 
					// Escape calls Reset on the link, which discards the group's pending choice.
					FDataLink.Reset();
					break;
			}
		}
		
		protected internal override bool CanModify()
		{
			// The base group's permission to change the selection is the result of putting the
			// link into edit mode, so a change that cannot begin editing is reported as not
			// allowed.
			return FDataLink.Edit();
		}
		
		protected internal override void Notification(System.ComponentModel.Component AComponent, TOperation Operation)
		{
			base.Notification(AComponent, Operation);
			// The FDataLink check matters because Destroy nulls the link before base destruction,
			// and the DataSource getter reads through the link.
			if (Operation == TOperation.opRemove && FDataLink != null && object.Equals(AComponent, DataSource)) DataSource = null;
		}

		protected internal TFieldDataLink DataLink
		{
			get
			{
				return FDataLink;
			}
			
		}

		public TDBRadioGroup(System.ComponentModel.Component AOwner) : 
			base(AOwner)
		{
			FDataLink = new TFieldDataLink();
			FDataLink.Control = this;
			FDataLink.set_OnDataChange(new TNotifyEvent(DataChange));
			FDataLink.set_OnUpdateData(new TNotifyEvent(UpdateData));
			// Values starts empty, so every button's value is its caption until Values is filled.
			FValues = new TStringList();
		}
		
		public override void Destroy()
		{
			// Disposed_ makes a second Destroy call do nothing.
			if (!Disposed_)
				{
    object __o = (object)this.FDataLink;
    // FreeAndNil works on an object reference, so the link is passed through a temporary and the
    // resulting null is copied back into the field.
    SysUtils.Unit.FreeAndNil(ref __o);
    FDataLink = __o as TFieldDataLink;
    object __o1 = (object)this.FValues;
    SysUtils.Unit.FreeAndNil(ref __o1);
    FValues = __o1 as Elrevia.Vcl.Classes.TStrings;
    base.Destroy();
				Disposed_ = true;
				}
			
		}
		
		public override bool ExecuteAction(TBasicAction Action)
		{
			// Actions the base group does not handle are offered to the data link; the result is
			// true if either one handled the action.
			return base.ExecuteAction(Action) || (DataLink != null && DataLink.ExecuteAction(Action));
		}
		
		public override bool UpdateAction(TBasicAction Action)
		{
			// Same fallback for action updates: the base group is asked first, then the data link.
			return base.UpdateAction(Action) || (DataLink != null && DataLink.UpdateAction(Action));
		}
		
		public override bool UseRightToLeftAlignment()
		{
			return base.UseRightToLeftAlignment();
		}
		
		[System.ComponentModel.Browsable(false)]
		public TField Field
		{
			get
			{
				return GetField();
			}
			
		}
										
		/// <summary>
		/// Setting ItemIndex assigns the base index directly rather than going through SetValue.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public int ItemIndex
		{
			get
			{
				return base.ItemIndex;
			}
			
			set
			{
				base.ItemIndex = value;
			}
			
		}
										
		/// <summary>
		/// Reading returns the last applied string, which need not belong to any button; writing
		/// goes through SetValue.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public string Value
		{
			get
			{
				return FValue;
			}
			
			set
			{
				SetValue(value);
			}
			
		}
		
		/// <summary>
		/// Republishes base properties with designer defaults; the getters and setters forward to
		/// the base without extra logic.
		/// </summary>
		[System.ComponentModel.DefaultValue((short)(TAlign.alNone))]
		
		[System.ComponentModel.Browsable(true)]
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
		
		/// <summary>
		/// Each get_, set_ and stored_ group forwards to the base member of the same name; stored_
		/// decides whether the value is streamed.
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
		
		[return: TCaption()]
		public string get_Caption()
		{
			return base.Caption;
		}
		
		public void set_Caption([TCaption()] string Value)
		{
			base.Caption = Value;
		}
		
		public bool stored_Caption()
		{
			return base.stored_Caption();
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
		
		[System.ComponentModel.DefaultValue(1)]
		
		[System.ComponentModel.Browsable(true)]
		public int Columns
		{
			get
			{
				return base.Columns;
			}
			
			set
			{
				base.Columns = value;
			}
			
		}
		
		[System.ComponentModel.Browsable(true)]
		public TSizeConstraints Constraints
		{
			get
			{
				return base.Constraints;
			}
			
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
		/// DataField and DataSource are kept on the link rather than on the control.
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		public string DataField
		{
			get
			{
				return GetDataField();
			}
			
			set
			{
				SetDataField(value);
			}
			
		}
		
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
		
		[System.ComponentModel.DefaultValue((short)(-12))]
		
		[System.ComponentModel.Browsable(true)]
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
		
		[System.ComponentModel.DefaultValue((short)(TDragKind.dkDrag))]
		
		[System.ComponentModel.Browsable(true)]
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
		
		[System.ComponentModel.DefaultValue((short)(TDragMode.dmManual))]
		
		[System.ComponentModel.Browsable(true)]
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
		public TStrings Items
		{
			// The getter returns the base list itself, so editing it in place does not re-read the
			// field the way assigning through the setter does.
			get
			{
				return base.Items;
			}
			
			set
			{
				SetItems(value);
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
		[System.ComponentModel.DefaultValue((short)(-1))]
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
		
		[System.ComponentModel.DefaultValue((short)(-1))]
		
		[System.ComponentModel.Browsable(true)]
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
		/// The flag lives on the link, which is also what CanModify and KeyPress edit through.
		/// </summary>
		[System.ComponentModel.DefaultValue((short)(0))]
		
		[System.ComponentModel.Browsable(true)]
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
		
		[System.ComponentModel.DefaultValue((short)(0))]
		
		[System.ComponentModel.Browsable(true)]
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
		
		[System.ComponentModel.Browsable(true)]
		public TStrings Values
		{
			get
			{
				// As with Items, changing the returned list in place skips the field re-read that
				// the setter performs.
				return FValues;
			}
			
			set
			{
				SetValues(value);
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
		
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
		
		public TNotifyEvent get_OnChange()
		{
			return FOnChange;
		}
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
		
		public void set_OnChange(TNotifyEvent Value)
		{
			FOnChange = Value;
		}
		
		/// <summary>
		/// Only one handler is kept: add replaces any existing handler, and remove clears it only
		/// when given the handler currently held.
		/// </summary>
		public event TNotifyEvent OnChange
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
			
			add
			{
				set_OnChange(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
			
			remove
			{
				if ((object) get_OnChange() == (object) value) set_OnChange(null);
			}
			
		}
		
		/// <summary>
		/// The remaining synchronized accessors forward event handlers to the base properties
		/// unchanged.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
		
		public TNotifyEvent get_OnClick()
		{
			return base.OnClick;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
		
		public void set_OnClick(TNotifyEvent Value)
		{
			base.OnClick = Value;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
		
		public bool stored_OnClick()
		{
			return base.stored_OnClick();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
		
		public TContextPopupEvent get_OnContextPopup()
		{
			return base.OnContextPopup;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
		
		public void set_OnContextPopup(TContextPopupEvent Value)
		{
			base.OnContextPopup = Value;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
		
		public TDragDropEvent get_OnDragDrop()
		{
			return base.OnDragDrop;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
		
		public void set_OnDragDrop(TDragDropEvent Value)
		{
			base.OnDragDrop = Value;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
		
		public TDragOverEvent get_OnDragOver()
		{
			return base.OnDragOver;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
		
		public void set_OnDragOver(TDragOverEvent Value)
		{
			base.OnDragOver = Value;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
		
		public TEndDragEvent get_OnEndDock()
		{
			return base.OnEndDock;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
		
		public void set_OnEndDock(TEndDragEvent Value)
		{
			base.OnEndDock = Value;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
		
		public TEndDragEvent get_OnEndDrag()
		{
			return base.OnEndDrag;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
		
		public void set_OnEndDrag(TEndDragEvent Value)
		{
			base.OnEndDrag = Value;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
		
		public TNotifyEvent get_OnEnter()
		{
			return base.OnEnter;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
		
		public void set_OnEnter(TNotifyEvent Value)
		{
			base.OnEnter = Value;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
		
		public TNotifyEvent get_OnExit()
		{
			return base.OnExit;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
		
		public void set_OnExit(TNotifyEvent Value)
		{
			base.OnExit = Value;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
		
		public TStartDockEvent get_OnStartDock()
		{
			return base.OnStartDock;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
		
		public void set_OnStartDock(TStartDockEvent Value)
		{
			base.OnStartDock = Value;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
		
		public TStartDragEvent get_OnStartDrag()
		{
			return base.OnStartDrag;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
		
		public void set_OnStartDrag(TStartDragEvent Value)
		{
			base.OnStartDrag = Value;
		}
	}
}
