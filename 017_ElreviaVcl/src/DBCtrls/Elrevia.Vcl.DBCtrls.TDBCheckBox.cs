/*
 * A check box bound to one dataset field through a TFieldDataLink shows that field as checked,
 * unchecked or grayed, and writes the user's changes back to it. When the record changes, the link
 * calls DataChange, which sets State from GetFieldState. When the record is saved, the link calls
 * UpdateData, which writes State back as a Boolean, as a cleared value, or as the first entry of
 * the matching value list. Toggle and KeyPress put the dataset into edit mode before the shown
 * state changes, and CMExit pushes any pending edit when focus leaves. When the control is painted
 * as a copy, a secondary TPaintControl button gets the field's state and paints into the given DC;
 * most remaining members only forward published properties and events to the base check box.
 */
namespace Elrevia.Vcl.DBCtrls {
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Runtime;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using Elrevia.Delphi;
  using Elrevia.Delphi.System;
  using Elrevia.Vcl;
  using Elrevia.Vcl.Classes;
  using Elrevia.Vcl.Controls;
  using Elrevia.Vcl.Db;
  using Elrevia.Vcl.Graphics;
  using Elrevia.Vcl.Menus;
  using Elrevia.Vcl.Messages;
  using Elrevia.Vcl.StdCtrls;
  
  public partial class TDBCheckBox : TCustomCheckBox, IDataControl {
    
    /// <summary>
    /// The connection to the data source and field. The constructor creates it and Destroy frees it
    /// and sets it to null, which is why Notification, ExecuteAction and UpdateAction check it for
    /// null first.
    /// </summary>
    internal TFieldDataLink dataLink;
    
    /// <summary>
    /// Texts that count as checked for a non-Boolean field. GetFieldState compares them with the
    /// field's text, ignoring case, and UpdateData writes back only the first entry. The default
    /// comes from a resource string in the constructor.
    /// </summary>
    internal string valueCheck;
    
    /// <summary>
    /// Texts that count as unchecked for a non-Boolean field. It works the same way as valueCheck,
    /// but GetFieldState tests it second.
    /// </summary>
    internal string valueUncheck;
    
    /// <summary>
    /// A secondary "BUTTON" window used only by WMPaint for copy painting. WndProc destroys its
    /// handle whenever this control is created, moved or resized, or has its caption or font
    /// changed.
    /// </summary>
    internal TPaintControl paintControl;
    
    /// <summary>
    /// Handler set as the link's OnDataChange. SetValueCheck and SetValueUncheck also call it
    /// directly, so the shown state is worked out again at once when a value list changes.
    /// </summary>
    internal void DataChange(object /* TObject */ Sender) {
      this.State = GetFieldState();
    }
    
    internal string GetDataField() {
      return dataLink.FieldName;
    }
    
    internal TDataSource GetDataSource() {
      return dataLink.DataSource;
    }
    
    internal TField GetField() {
      return dataLink.Field;
    }
    
    /// <summary>
    /// Works out the shown state from the field alone. With no field bound the result is unchecked,
    /// and a null value gives grayed. A Boolean field maps straight to checked or unchecked. Any
    /// other type compares its display text first with valueCheck and then with valueUncheck. So a
    /// text found in both lists shows as checked, and a text found in neither shows as grayed.
    /// </summary>
    internal Elrevia.Vcl.StdCtrls.TCheckBoxState GetFieldState() {
      Elrevia.Vcl.StdCtrls.TCheckBoxState result;
      if ((dataLink.Field != null)) {
        if (dataLink.Field.IsNull) {
          result = TCheckBoxState.cbGrayed;
        }
        else {
          if ((dataLink.Field.DataType == TFieldType.ftBoolean)) {
            if (dataLink.Field.AsBoolean) {
              result = TCheckBoxState.cbChecked;
            }
            else {
              result = TCheckBoxState.cbUnchecked;
            }
          }
          else {
            // Grayed is the fallback, so text that matches neither list shows the indeterminate
            // state and is not forced to unchecked.
            result = TCheckBoxState.cbGrayed;
            string text = dataLink.Field.Text;
            if (ValueMatch(valueCheck, text)) {
              result = TCheckBoxState.cbChecked;
            }
            else {
              if (ValueMatch(valueUncheck, text)) {
                result = TCheckBoxState.cbUnchecked;
              }
            }
          }
        }
      }
      else {
        result = TCheckBoxState.cbUnchecked;
      }
      return result;
    }
    
    internal bool GetReadOnly() {
      return dataLink.ReadOnly;
    }
    
    internal void SetDataField([In()] string Value) {
      dataLink.FieldName = Value;
    }
    
    internal void SetDataSource(TDataSource Value) {
      // The new source is skipped only when the link's source is fixed and the component is still
      // loading from a stream. In every other case it is assigned.
      if ((!dataLink.DataSourceFixed || (0 == (Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this) & TComponentState.csLoading)))) {
        dataLink.DataSource = Value;
      }
      // FreeNotification registers this control, so Notification is called when the source
      // component is removed and can clear the reference.
      if ((Value != null)) {
        Value.FreeNotification(this);
      }
    }
    
    internal void SetReadOnly(bool Value) {
      dataLink.ReadOnly = Value;
    }
    
    internal void SetValueCheck([In()] string Value) {
      valueCheck = Value;
      // Recomputing right away lets a change of the list show up without waiting for the next
      // record change.
      DataChange(this);
    }
    
    internal void SetValueUncheck([In()] string Value) {
      valueUncheck = Value;
      DataChange(this);
    }
    
    /// <summary>
    /// Handler set as the link's OnUpdateData, run when the link saves the control's value into the
    /// field. Grayed clears the field to null, and a Boolean field takes Checked. Any other field
    /// takes the first entry of valueCheck or valueUncheck. So a list holding several accepted
    /// texts always stores its first one, even when a different entry was read in.
    /// </summary>
    internal void UpdateData(object /* TObject */ Sender) {
      if ((this.State == TCheckBoxState.cbGrayed)) {
        dataLink.Field.Clear();
      }
      else {
        if ((dataLink.Field.DataType == TFieldType.ftBoolean)) {
          dataLink.Field.AsBoolean = this.Checked;
        }
        else {
          string values;
          if (this.Checked) {
            values = valueCheck;
          }
          else {
            values = valueUncheck;
          }
          // Positions start at 1, the same as in ValueMatch's loop, so this call takes the first
          // entry of the list.
          int pos = 1;
          dataLink.Field.Text = Elrevia.Vcl.Db.Unit.ExtractFieldName(values, ref pos);
        }
      }
    }
    
    /// <summary>
    /// Reports whether Value equals any entry of ValueList, ignoring case through CompareText. A
    /// null or empty list never enters the loop and returns false.
    /// </summary>
    internal bool ValueMatch([In()] string ValueList, [In()] string Value) {
      bool result = false;
      int pos = 1;
      // The loop stops only on a match or when pos passes the list length. It therefore relies on
      // each ExtractFieldName call moving pos forward past the entry it returns.
      while ((pos <= (ValueList == null ? 0 : ValueList.Length))) {
        if ((Elrevia.Vcl.SysUtils.Unit.CompareText(Elrevia.Vcl.Db.Unit.ExtractFieldName(ValueList, ref pos), Value) == 0)) {
          result = true;
          break;
        }
      }
      return result;
    }
    
    /// <summary>
    /// Handles WM_PAINT. With csPaintCopy set, the control does not paint itself. It sends
    /// BM_SETCHECK to paintControl with the state's integer value, then has paintControl paint into
    /// the DC passed in the message. In every other case the base check box paints as usual.
    /// </summary>
    [MessageMethod(TMessages.WmPaint)]
    public virtual void WMPaint(ref TWMPaint Message) {
      // When painting a copy, the state is read from the field at paint time, not from this
      // control's own State.
      if ((TControlState.csPaintCopy == (this.ControlState & TControlState.csPaintCopy))) {
        Elrevia.Vcl.Windows.Unit.SendMessage(paintControl.Handle, Elrevia.Vcl.Windows.Unit.BM_SETCHECK, ((int)GetFieldState()), 0);
        Elrevia.Vcl.Windows.Unit.SendMessage(paintControl.Handle, TMessages.WmPaint, ((int)(Message.DC)), 0);
      }
      else {
        base.WMPaint(ref Message);
      }
    }
    
    /// <summary>
    /// Runs when focus leaves the control. UpdateRecord pushes any pending change into the field,
    /// which can reach UpdateData.
    /// </summary>
    [MessageMethod(TMessages.CmExit)]
    public virtual void CMExit(ref TWMNoParams Message) {
      try {
        dataLink.UpdateRecord();
      }
      catch {
        // If saving fails, focus returns to the control and the exception is raised again, so
        // base.CMExit is not reached and the user stays on the value that was rejected.
        this.SetFocus();
        throw ;
      }
      base.CMExit(ref Message);
    }
    
    /// <summary>
    /// Gives access to the link. The IDataControl version below forwards to this method.
    /// </summary>
    protected internal TDataLink GetDataLink() {
      return dataLink;
    }
    
    TDataLink IDataControl.GetDataLink() {
      return this.GetDataLink();
    }
    
    /// <summary>
    /// The check state flips only when the link's Edit returns true. After the flip, Modified marks
    /// the value as changed so it is saved later. If Edit returns false, a click leaves the box
    /// unchanged.
    /// </summary>
    protected internal override void Toggle() {
      if (dataLink.Edit()) {
        base.Toggle();
        dataLink.Modified();
      }
    }
    
    /// <summary>
    /// The base handler runs first. Backspace and space call Edit on the link, and Escape calls
    /// Reset on the link. Any other key only gets the base handling.
    /// </summary>
    protected internal override void KeyPress(ref char Key) {
      base.KeyPress(ref Key);
      char key = Key;
      switch (key) {
        case '\b':
        {
          dataLink.Edit();
          return;
        }

        case '\u001B':
        {
          dataLink.Reset();
          return;
        }
        
        case ' ':
        {
          dataLink.Edit();
          return;
        }
      }
    }
    
    /// <summary>
    /// When the component being removed is the current DataSource, the property is set to null so
    /// the link does not keep the removed source. The null check on dataLink matters because
    /// Destroy sets it to null before base.Destroy runs.
    /// </summary>
    protected internal override void Notification(System.ComponentModel.Component AComponent, TOperation Operation) {
      base.Notification(AComponent, Operation);
      if (((Operation == TOperation.opRemove) 
                  && ((object)(dataLink) != null))) {
        if (object.Equals(AComponent, this.DataSource)) {
          this.DataSource = null;
        }
      }
    }
    
    /// <summary>
    /// Each of these messages destroys paintControl's handle before the base handling, so later
    /// copy painting does not reuse a window made for an old size, caption or font.
    /// </summary>
    protected internal override void WndProc(ref TMessage Message) {
      if (((Message.Msg == TMessages.WmCreate) 
                  || ((Message.Msg == TMessages.WmWindowposchanged) 
                  || ((Message.Msg == TMessages.CmTextchanged) 
                  || (Message.Msg == TMessages.CmFontchanged))))) {
        paintControl.DestroyHandle();
      }
      base.WndProc(ref Message);
    }
    
    /// <summary>
    /// csReplicatable lets this control be painted as copies, which leads to the csPaintCopy path
    /// in WMPaint. The link is created and its two handlers are hooked up here, so DataChange and
    /// UpdateData are not called before this point.
    /// </summary>
    public TDBCheckBox(System.ComponentModel.Component /* TComponent */ AOwner) : 
            base(AOwner) {
      ControlStyle = (ControlStyle | TControlStyle.csReplicatable);
      State = TCheckBoxState.cbUnchecked;
      // The default true and false lists are loaded from resource strings.
      valueCheck = Elrevia.Delphi.System.Unit.LoadResStr(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:STextTrue");
      valueUncheck = Elrevia.Delphi.System.Unit.LoadResStr(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:STextFalse");
      dataLink = new TFieldDataLink();
      dataLink.Control = this;
      dataLink.set_OnDataChange(DataChange);
      dataLink.set_OnUpdateData(UpdateData);
      paintControl = new TPaintControl(this, "BUTTON");
      paintControl.Ctl3DButton = true;
    }
    
    /// <summary>
    /// Disposed_ makes a second call do nothing. paintControl and the link are freed before
    /// base.Destroy, and dataLink is set to null so null-checking members called during base
    /// teardown skip it.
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
    
    /// <summary>
    /// The base action handling is tried first. The link is asked only if the base did not handle
    /// the action, and the result is true when either one handled it.
    /// </summary>
    public override bool ExecuteAction(TBasicAction /* TBasicAction */ Action) {
      if (!(base.ExecuteAction(Action) 
                  || ((dataLink != null) 
                  && dataLink.ExecuteAction(Action)))) {
        return false;
      }
      return true;
    }
    
    /// <summary>
    /// Uses the same order as ExecuteAction: the base first, then the link when the link exists.
    /// </summary>
    public override bool UpdateAction(TBasicAction /* TBasicAction */ Action) {
      if (!(base.UpdateAction(Action) 
                  || ((dataLink != null) 
                  && dataLink.UpdateAction(Action)))) {
        return false;
      }
      return true;
    }
    
    /// <summary>
    /// Right-to-left alignment is decided by a helper that is given this control and its bound
    /// field.
    /// </summary>
    public override bool UseRightToLeftAlignment() {
      return Unit.DBUseRightToLeftAlignment(this, Field);
    }
    
    /// <summary>
    /// The Checked accessor and its setter forward to the base. UpdateData reads Checked to choose
    /// which value to write.
    /// </summary>
    public bool get_Checked() {
      return base.Checked;
    }
    
    public void set_Checked(bool Value) {
      base.Checked = Value;
    }
    
    public bool stored_Checked() {
      return base.stored_Checked();
    }
    
    /// <summary>
    /// This is the link's current field, null when no field is bound. GetFieldState treats that
    /// case as unchecked.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public TField Field {
      get {
        return GetField();
      }
    }
    
    /// <summary>
    /// State is hidden from the property browser. DataChange sets it from the field, and UpdateData
    /// reads it back.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public TCheckBoxState State {
      get {
        return base.State;
      }
      set {
        base.State = value;
      }
    }
    
    [System.ComponentModel.Browsable(true)]
    public TBasicAction Action {
      get {
        return base.Action;
      }
      set {
        base.Action = value;
      }
    }
    
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue(TLeftRight.taRightJustify)]
    public TLeftRight Alignment {
      get {
        return base.Alignment;
      }
      set {
        base.Alignment = value;
      }
    }
    
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue(false)]
    public bool AllowGrayed {
      get {
        return base.AllowGrayed;
      }
      set {
        base.AllowGrayed = value;
      }
    }
    
    /// <summary>
    /// Like the other get, set and stored triples, these forward to the base control. The stored
    /// method passes on the base's decision about whether the value is streamed.
    /// </summary>
    public TAnchors get_Anchors() {
      return base.Anchors;
    }
    
    public void set_Anchors(TAnchors Value) {
      base.Anchors = Value;
    }
    
    public bool stored_Anchors() {
      return base.stored_Anchors();
    }
    
    public TBiDiMode get_BiDiMode() {
      return base.BiDiMode;
    }
    
    public void set_BiDiMode(TBiDiMode Value) {
      base.BiDiMode = Value;
    }
    
    public bool stored_BiDiMode() {
      return base.stored_BiDiMode();
    }
    
    [return: TCaption()]
    public string get_Caption() {
      return base.Caption;
    }
    
    public void set_Caption([In()] [TCaption()] string Value) {
      base.Caption = Value;
    }
    
    public bool stored_Caption() {
      return base.stored_Caption();
    }
    
    public TColor get_Color() {
      return base.Color;
    }
    
    public void set_Color(TColor Value) {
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
      set {
        base.Constraints = value;
      }
    }
    
    public bool get_Ctl3D() {
      return base.Ctl3D;
    }
    
    public void set_Ctl3D(bool Value) {
      base.Ctl3D = Value;
    }
    
    public bool stored_Ctl3D() {
      return base.stored_Ctl3D();
    }
    
    /// <summary>
    /// The field name is kept in the link, not in this control.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    public string DataField {
      get {
        return GetDataField();
      }
      set {
        SetDataField(value);
      }
    }
    
    /// <summary>
    /// Setting this goes through SetDataSource, which both assigns the source (unless it is fixed
    /// during loading) and registers for its removal.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    public TDataSource DataSource {
      get {
        return GetDataSource();
      }
      set {
        SetDataSource(value);
      }
    }
    
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue(TCursor.crDrag)]
    public TCursor DragCursor {
      get {
        return base.DragCursor;
      }
      set {
        base.DragCursor = value;
      }
    }
    
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue(TDragKind.dkDrag)]
    public TDragKind DragKind {
      get {
        return base.DragKind;
      }
      set {
        base.DragKind = value;
      }
    }
    
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue(TDragMode.dmManual)]
    public TDragMode DragMode {
      get {
        return base.DragMode;
      }
      set {
        base.DragMode = value;
      }
    }
    
    public bool get_Enabled() {
      return base.Enabled;
    }
    
    public void set_Enabled(bool Value) {
      base.Enabled = Value;
    }
    
    public bool stored_Enabled() {
      return base.stored_Enabled();
    }
    
    public Elrevia.Vcl.Graphics.TFont get_Font() {
      return base.Font;
    }
    
    public void set_Font(Elrevia.Vcl.Graphics.TFont Value) {
      base.Font = Value;
    }
    
    public bool stored_Font() {
      return base.stored_Font();
    }
    
    /// <summary>
    /// The Parent properties default to true, so these values follow the parent control unless they
    /// are set here.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue(true)]
    public bool ParentBiDiMode {
      get {
        return base.ParentBiDiMode;
      }
      set {
        base.ParentBiDiMode = value;
      }
    }
    
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue(true)]
    public bool ParentColor {
      get {
        return base.ParentColor;
      }
      set {
        base.ParentColor = value;
      }
    }
    
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue(true)]
    public bool ParentCtl3D {
      get {
        return base.ParentCtl3D;
      }
      set {
        base.ParentCtl3D = value;
      }
    }
    
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue(true)]
    public bool ParentFont {
      get {
        return base.ParentFont;
      }
      set {
        base.ParentFont = value;
      }
    }
    
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue(true)]
    public bool ParentShowHint {
      get {
        return base.ParentShowHint;
      }
      set {
        base.ParentShowHint = value;
      }
    }
    
    [System.ComponentModel.Browsable(true)]
    public TPopupMenu PopupMenu {
      get {
        return base.PopupMenu;
      }
      set {
        base.PopupMenu = value;
      }
    }
    
    /// <summary>
    /// The read-only flag is kept on the link, not in this control.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue(false)]
    public bool ReadOnly {
      get {
        return GetReadOnly();
      }
      set {
        SetReadOnly(value);
      }
    }
    
    public bool get_ShowHint() {
      return base.ShowHint;
    }
    
    public void set_ShowHint(bool Value) {
      base.ShowHint = Value;
    }
    
    public bool stored_ShowHint() {
      return base.stored_ShowHint();
    }
    
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue(-1)]
    public Elrevia.Vcl.Controls.TTabOrder TabOrder {
      get {
        return base.TabOrder;
      }
      set {
        base.TabOrder = value;
      }
    }
    
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue(true)]
    public bool TabStop {
      get {
        return base.TabStop;
      }
      set {
        base.TabStop = value;
      }
    }
    
    /// <summary>
    /// Reading returns the stored list directly. Writing goes through SetValueCheck, so the shown
    /// state is recomputed straight away.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    public string ValueChecked {
      get {
        return valueCheck;
      }
      set {
        SetValueCheck(value);
      }
    }
    
    /// <summary>
    /// Works like ValueChecked. This list is tested only after the checked list fails to match.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    public string ValueUnchecked {
      get {
        return valueUncheck;
      }
      set {
        SetValueUncheck(value);
      }
    }
    
    public bool get_Visible() {
      return base.Visible;
    }
    
    public void set_Visible(bool Value) {
      base.Visible = Value;
    }
    
    public bool stored_Visible() {
      return base.stored_Visible();
    }
    
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue(false)]
    public bool WordWrap {
      get {
        return base.WordWrap;
      }
      set {
        base.WordWrap = value;
      }
    }
    
    /// <summary>
    /// The event accessors forward to the base. MethodImplOptions.Synchronized makes each of them
    /// lock on this instance while it runs.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public TNotifyEvent get_OnClick() {
      return base.OnClick;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnClick(TNotifyEvent Value) {
      base.OnClick = Value;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public bool stored_OnClick() {
      return base.stored_OnClick();
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public Elrevia.Vcl.Controls.TContextPopupEvent get_OnContextPopup() {
      return base.OnContextPopup;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnContextPopup(Elrevia.Vcl.Controls.TContextPopupEvent Value) {
      base.OnContextPopup = Value;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public Elrevia.Vcl.Controls.TDragDropEvent get_OnDragDrop() {
      return base.OnDragDrop;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnDragDrop(Elrevia.Vcl.Controls.TDragDropEvent Value) {
      base.OnDragDrop = Value;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public Elrevia.Vcl.Controls.TDragOverEvent get_OnDragOver() {
      return base.OnDragOver;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnDragOver(Elrevia.Vcl.Controls.TDragOverEvent Value) {
      base.OnDragOver = Value;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public Elrevia.Vcl.Controls.TEndDragEvent get_OnEndDock() {
      return base.OnEndDock;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnEndDock(Elrevia.Vcl.Controls.TEndDragEvent Value) {
      base.OnEndDock = Value;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public Elrevia.Vcl.Controls.TEndDragEvent get_OnEndDrag() {
      return base.OnEndDrag;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnEndDrag(Elrevia.Vcl.Controls.TEndDragEvent Value) {
      base.OnEndDrag = Value;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public TNotifyEvent get_OnEnter() {
      return base.OnEnter;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnEnter(TNotifyEvent Value) {
      base.OnEnter = Value;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public TNotifyEvent get_OnExit() {
      return base.OnExit;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnExit(TNotifyEvent Value) {
      base.OnExit = Value;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public Elrevia.Vcl.Controls.TKeyEvent get_OnKeyDown() {
      return base.OnKeyDown;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnKeyDown(Elrevia.Vcl.Controls.TKeyEvent Value) {
      base.OnKeyDown = Value;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public Elrevia.Vcl.Controls.TKeyPressEvent get_OnKeyPress() {
      return base.OnKeyPress;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnKeyPress(Elrevia.Vcl.Controls.TKeyPressEvent Value) {
      base.OnKeyPress = Value;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public Elrevia.Vcl.Controls.TKeyEvent get_OnKeyUp() {
      return base.OnKeyUp;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnKeyUp(Elrevia.Vcl.Controls.TKeyEvent Value) {
      base.OnKeyUp = Value;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public Elrevia.Vcl.Controls.TMouseEvent get_OnMouseDown() {
      return base.OnMouseDown;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnMouseDown(Elrevia.Vcl.Controls.TMouseEvent Value) {
      base.OnMouseDown = Value;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public Elrevia.Vcl.Controls.TMouseMoveEvent get_OnMouseMove() {
      return base.OnMouseMove;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnMouseMove(Elrevia.Vcl.Controls.TMouseMoveEvent Value) {
      base.OnMouseMove = Value;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public Elrevia.Vcl.Controls.TMouseEvent get_OnMouseUp() {
      return base.OnMouseUp;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnMouseUp(Elrevia.Vcl.Controls.TMouseEvent Value) {
      base.OnMouseUp = Value;
    }
    
    /// <summary>
    /// The docking and dragging event accessors below forward to the base in the same way as the
    /// events above.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public Elrevia.Vcl.Controls.TStartDockEvent get_OnStartDock() {
      return base.OnStartDock;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnStartDock(Elrevia.Vcl.Controls.TStartDockEvent Value) {
      base.OnStartDock = Value;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public Elrevia.Vcl.Controls.TStartDragEvent get_OnStartDrag() {
      return base.OnStartDrag;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnStartDrag(Elrevia.Vcl.Controls.TStartDragEvent Value) {
      base.OnStartDrag = Value;
    }
  }
}
