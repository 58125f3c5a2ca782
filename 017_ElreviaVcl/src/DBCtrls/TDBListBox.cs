/*
 * A list box whose selection is bound to one field of a dataset through the TFieldDataLink held in
 * db. When the link reports a data change, DataChange selects the item whose text equals the
 * field's text. When the link asks for data, UpdateData writes the selected item's text back to
 * the field. Mouse, click and key input first calls db.Edit() and goes ahead only when it returns
 * true, and leaving the control commits the record. The constructor creates and wires db before
 * anything else uses it, Destroy frees it once, and the remaining members re-expose inherited
 * properties and events unchanged.
 */
using System;
using System.ComponentModel;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.StdCtrls;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBCtrls;
namespace Elrevia.Vcl.DBCtrls
{
using System.Runtime.CompilerServices;
public partial class TDBListBox : TCustomListBox, IDataControl
{
  /// <summary>
  /// The link behind every data-bound member here. The constructor creates it and Destroy sets it
  /// to null through FreeAndNil, so members that can run after destruction (Notification,
  /// ExecuteAction, UpdateAction) test it for null first.
  /// </summary>
  internal TFieldDataLink db;
  
  /// <summary>
  /// Registered as the link's OnDataChange handler. With no bound field the selection is cleared.
  /// Otherwise IndexOf looks up the field's text among the items: with items "Red","Green", the
  /// text "Green" gives ItemIndex 1, while "Blue" is not in the list, gives -1 and leaves nothing
  /// selected.
  /// </summary>
  internal void DataChange(System.Object AObject)
  {
    if (db.Field == null)
      ItemIndex = -1;
    else
      ItemIndex = Items.IndexOf(db.Field.Text);
  }
  
  /// <summary>
  /// Registered as the link's OnUpdateData handler and the reverse of DataChange. A selection at
  /// index 1 of "Red","Green" stores "Green". With no selection (ItemIndex -1) it stores an empty
  /// string, so the field is cleared rather than keeping its old value.
  /// </summary>
  internal void UpdateData(System.Object AObject)
  {
    if (ItemIndex >= 0)
      db.Field.Text = Items.get_Strings(ItemIndex);
    else
      db.Field.Text = "";
  }
  
  internal System.String GetDataField()
  {
    return db.FieldName;
  }
  
  internal Elrevia.Vcl.Db.TDataSource GetDataSource()
  {
    return db.DataSource;
  }
  
  internal Elrevia.Vcl.Db.TField GetField()
  {
    return db.Field;
  }
  
  internal System.Boolean GetReadOnly()
  {
    return db.ReadOnly;
  }
  
  /// <summary>
  /// Forwards to the link, which resolves the named field against the current data source.
  /// </summary>
  internal void SetDataField(System.String Value)
  {
    db.FieldName = Value;
  }
  
  /// <summary>
  /// Setting a source also calls FreeNotification, so this control receives Notification when that
  /// source is removed and can clear the reference instead of keeping a freed object.
  /// </summary>
  internal void SetDataSource(Elrevia.Vcl.Db.TDataSource Value)
  {
    db.DataSource = Value;
    // A null value only detaches the link, and no notification is registered.
    if (Value != null)
      Value.FreeNotification(this);
  }
  
  internal void SetReadOnly(System.Boolean Value)
  {
    db.ReadOnly = Value;
  }
  
  /// <summary>
  /// Replaces the whole list by copying the given strings. It then reruns DataChange, because the
  /// old ItemIndex could now point at a different string or past the end; the selection is matched
  /// against the field again.
  /// </summary>
  internal void SetItems(Elrevia.Vcl.Classes.TStrings Value)
  {
    Items.Assign(Value);
    DataChange(this);
  }
  
  [Elrevia.Delphi.System.MessageMethod(513)]
  public virtual void WMLButtonDown(ref TWMMouse Message)
  {
    // When Edit succeeds, the inherited handler runs and may change the selection. When it fails,
    // the base handler is skipped, so the selection stays put, but the control still takes focus
    // and fires MouseDown with the click's shift keys and position, and mouse events keep working.
    if (db.Edit())
      base.WMLButtonDown(ref Message);
    else
    {
      SetFocus();
      MouseDown(TMouseButton.mbLeft, Elrevia.Vcl.Forms.Unit.KeysToShiftState((ushort) Message.Keys), Message.XPos, Message.YPos);
    }
  }
  
  [Elrevia.Delphi.System.MessageMethod(45083)]
  public virtual void CMExit(ref TWMNoParams Message)
  {
    // Commits pending changes before the inherited exit handling. Any failure while writing the
    // record returns focus here and rethrows, so base.CMExit never runs and the user stays on the
    // control holding the value that was rejected.
    try
    {
      db.UpdateRecord();
    }
    catch
    {
      SetFocus();
      throw;
    }
    base.CMExit(ref Message);
  }
  
  protected internal TDataLink GetDataLink()
  {
    return db;
  }
  
  /// <summary>
  /// Explicit IDataControl member; it hands back the same db link through the protected method.
  /// </summary>
  TDataLink IDataControl.GetDataLink()
  {
    return GetDataLink();
  }
  
  protected internal override void Click()
  {
    // Both the inherited Click (which raises OnClick) and Modified run only when editing is
    // allowed. Modified marks the link as changed, so a later UpdateRecord calls UpdateData and
    // stores the new selection.
    if (db.Edit())
    {
      base.Click();
      db.Modified();
    }
  }
  
  protected internal override void KeyDown(ref System.UInt16 Key, Elrevia.Vcl.Classes.TShiftState Shift)
  {
    // The inherited handler runs first, so OnKeyDown handlers see the key before it may be
    // cancelled.
    base.KeyDown(ref Key, Shift);
    switch (Key)
    {
      case 33:
      case 34:
      case 35:
      case 36:
      case 37:
      case 38:
      case 39:
      case 40:
        // For the listed key codes, a failed Edit sets Key to 0 so the key is dropped and cannot
        // move the selection. Any other code passes through unchanged.
        if (!db.Edit())
          Key = 0;
        break;
    }
  }
  
  protected internal override void KeyPress(ref System.Char Key)
  {
    // Runs after the inherited handler, so OnKeyPress observes the original character.
    base.KeyPress(ref Key);
    switch (Key)
    {
      case (char) 27:
        // Character code 27 calls Reset on the link instead of going through the edit check.
        db.Reset();
        break;
      default:
        // Characters at or above the space, for example 'a', become '\0' when Edit fails. Control
        // characters below the space are left untouched.
        if (Key >= ' ' && !db.Edit())
          Key = '\x0000';
        break;
    }
  }
  
  protected internal override void Notification(System.ComponentModel.Component AComponent, Elrevia.Vcl.Classes.TOperation Operation)
  {
    base.Notification(AComponent, Operation);
    // The db null check guards the DataSource getter, which reads through db and may be reached
    // after Destroy has freed the link. The source is cleared only when the component being
    // removed is the bound data source.
    if ((Operation == TOperation.opRemove) && (db != null) && (AComponent == DataSource))
      DataSource = null;
  }
  
  public TDBListBox(System.ComponentModel.Component AOwner) : base(AOwner)
  {
    // The link is created after the base constructor, then given this control as its owner control
    // and both handlers. Members that read db assume these steps have run.
    db = new TFieldDataLink();
    db.Control = this;
    db.set_OnDataChange(new TNotifyEvent(DataChange));
    db.set_OnUpdateData(new TNotifyEvent(UpdateData));
  }
  
  public override void  Destroy()
  {
    // The Disposed_ flag makes repeated Destroy calls do nothing. The link is freed before the
    // inherited teardown runs.
    if (!Disposed_)
    {
      // FreeAndNil takes an object by reference, so the field goes through a temporary and the
      // result is cast back, which leaves db null afterwards.
      object __tempObj1 = db as object;
      Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref __tempObj1);
      db = __tempObj1 as TFieldDataLink;
      base.Destroy();
      Disposed_ = true;
    }
  }
  
  public override System.Boolean ExecuteAction(Elrevia.Vcl.Classes.TBasicAction Action)
  {
    // Short-circuit order: the inherited control gets the action first, and the link is asked only
    // when the base returns false and the link still exists.
    return (base.ExecuteAction(Action)) || 
    ((db != null) && 
    (db.ExecuteAction(Action)));
  }
  
  public override System.Boolean UpdateAction(Elrevia.Vcl.Classes.TBasicAction Action)
  {
    // Same order as ExecuteAction: base first, then the link if it is still present.
    return (base.UpdateAction(Action)) || 
    ((db != null) && 
    (db.UpdateAction(Action)));
  }
  
  public override System.Boolean UseRightToLeftAlignment()
  {
    // Delegates to a shared helper with the bound field, which may be null when no field is
    // resolved.
    return Unit.DBUseRightToLeftAlignment(this, Field);
  }
  
  /// <summary>
  /// Hidden from the designer; it exposes the field the link has resolved and returns null when
  /// there is none.
  /// </summary>
  [System.ComponentModel.BrowsableAttribute(false)]
  public Elrevia.Vcl.Db.TField Field
  {
    get
    {
      return this.GetField();
    }
  }
  
  /// <summary>
  /// This and the following redeclared properties only forward to the inherited members. Their
  /// attributes control designer visibility and the default value used when streaming.
  /// </summary>
  [DefaultValue((short) 0)]
  [Browsable(true)]
  public new TAlign Align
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
  /// Accessor pairs marked SpecialName, together with their stored_ methods, forward to the base
  /// property and its stored-check without changing behaviour.
  /// </summary>
  [SpecialName]
  public new TAnchors get_Anchors()
  {
    return base.Anchors;
  }
  
  [SpecialName]
  public new void set_Anchors(TAnchors Value)
  {
    base.Anchors = Value;
  }
  
  public new bool stored_Anchors()
  {
    return base.stored_Anchors();
  }
  
  [DefaultValue((short) (-1))]
  [Browsable(true)]
  public new Boolean AutoComplete
  {
    get
    {
      return base.AutoComplete;
    }
    set
    {
      base.AutoComplete = value;
    }
  }
  
  [DefaultValue((short) 15)]
  [Browsable(true)]
  public new TBevelEdges BevelEdges
  {
    get
    {
      return base.BevelEdges;
    }
    set
    {
      base.BevelEdges = value;
    }
  }
  
  [DefaultValue((short) 2)]
  [Browsable(true)]
  public new TBevelCut BevelInner
  {
    get
    {
      return base.BevelInner;
    }
    set
    {
      base.BevelInner = value;
    }
  }
  
  [DefaultValue((short) 1)]
  [Browsable(true)]
  public new TBevelCut BevelOuter
  {
    get
    {
      return base.BevelOuter;
    }
    set
    {
      base.BevelOuter = value;
    }
  }
  
  [DefaultValue((short) 0)]
  [Browsable(true)]
  public new TBevelKind BevelKind
  {
    get
    {
      return base.BevelKind;
    }
    set
    {
      base.BevelKind = value;
    }
  }
  
  [DefaultValue(1)]
  [Browsable(true)]
  public new TBevelWidth BevelWidth
  {
    get
    {
      return base.BevelWidth;
    }
    set
    {
      base.BevelWidth = value;
    }
  }
  
  [SpecialName]
  public new TBiDiMode get_BiDiMode()
  {
    return base.BiDiMode;
  }
  
  [SpecialName]
  public new void set_BiDiMode(TBiDiMode Value)
  {
    base.BiDiMode = Value;
  }
  
  public new bool stored_BiDiMode()
  {
    return base.stored_BiDiMode();
  }
  
  [DefaultValue((short) 1)]
  [Browsable(true)]
  public new TBorderStyle BorderStyle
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
  
  [SpecialName]
  public new TColor get_Color()
  {
    return base.Color;
  }
  
  [SpecialName]
  public new void set_Color(TColor Value)
  {
    base.Color = Value;
  }
  
  public new bool stored_Color()
  {
    return base.stored_Color();
  }
  
  [Browsable(true)]
  public new TSizeConstraints Constraints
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
  
  [SpecialName]
  public new bool get_Ctl3D()
  {
    return base.Ctl3D;
  }
  
  [SpecialName]
  public new void set_Ctl3D(bool Value)
  {
    base.Ctl3D = Value;
  }
  
  public new bool stored_Ctl3D()
  {
    return base.stored_Ctl3D();
  }
  
  /// <summary>
  /// Stored on the link, not on the list box, so a field name set before the data source resolves
  /// once the source is assigned.
  /// </summary>
  [System.ComponentModel.Browsable(true)]
  public System.String DataField
  {
    get
    {
      return this.GetDataField();
    }
    set
    {
      this.SetDataField(value);
    }
  }
  
  /// <summary>
  /// Writes go through SetDataSource, so assigning a source here also registers the free
  /// notification.
  /// </summary>
  [System.ComponentModel.Browsable(true)]
  public Elrevia.Vcl.Db.TDataSource DataSource
  {
    get
    {
      return this.GetDataSource();
    }
    set
    {
      this.SetDataSource(value);
    }
  }
  
  [DefaultValue((short) (-12))]
  [Browsable(true)]
  public new TCursor DragCursor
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
  
  [DefaultValue((short) 0)]
  [Browsable(true)]
  public new TDragKind DragKind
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
  
  [Browsable(true)]
  [DefaultValue((short) 0)]
  public new TDragMode DragMode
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
  
  [SpecialName]
  public new bool get_Enabled()
  {
    return base.Enabled;
  }
  
  [SpecialName]
  public new void set_Enabled(bool Value)
  {
    base.Enabled = Value;
  }
  
  public new bool stored_Enabled()
  {
    return base.stored_Enabled();
  }
  
  [SpecialName]
  public new TFont get_Font()
  {
    return base.Font;
  }
  
  [SpecialName]
  public new void set_Font(TFont Value)
  {
    base.Font = Value;
  }
  
  public new bool stored_Font()
  {
    return base.stored_Font();
  }
  
  [DefaultValue((short) 3)]
  [Browsable(true)]
  public new TImeMode ImeMode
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
  
  [Browsable(true)]
  [TImeName]
  public new System.String ImeName
  {
    [return: TImeName]
    get
    {
      return base.ImeName;
    }
    [param: TImeName]
    set
    {
      base.ImeName = value;
    }
  }
  
  [DefaultValue((short) 0)]
  [Browsable(true)]
  public new Boolean IntegralHeight
  {
    get
    {
      return base.IntegralHeight;
    }
    set
    {
      base.IntegralHeight = value;
    }
  }
  
  [Browsable(true)]
  public new System.Int32 ItemHeight
  {
    get
    {
      return base.ItemHeight;
    }
    set
    {
      base.ItemHeight = value;
    }
  }
  
  /// <summary>
  /// The setter goes through SetItems, which copies the given strings and then re-syncs the
  /// selection with the field. Reading returns the inherited list itself.
  /// </summary>
  [Browsable(true)]
  public new Elrevia.Vcl.Classes.TStrings Items
  {
    get
    {
      return base.Items;
    }
    set
    {
      SetItems(value);
    }
  }
  
  [DefaultValue((short) (-1))]
  [Browsable(true)]
  public new Boolean ParentBiDiMode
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
  
  [DefaultValue((short) 0)]
  [Browsable(true)]
  public new Boolean ParentColor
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
  
  [DefaultValue((short) (-1))]
  [Browsable(true)]
  public new Boolean ParentCtl3D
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
  
  [Browsable(true)]
  [DefaultValue((short) (-1))]
  public new Boolean ParentFont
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
  
  [DefaultValue((short) (-1))]
  [Browsable(true)]
  public new Boolean ParentShowHint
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
  
  [Browsable(true)]
  public new TPopupMenu PopupMenu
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
  /// Kept on the link, not on the list box; the link's read-only state is what governs editing, not
  /// a list box property.
  /// </summary>
  [DefaultValue((short) 0)]
  [Browsable(true)]
  public Boolean ReadOnly
  {
    get
    {
      return this.GetReadOnly();
    }
    set
    {
      this.SetReadOnly(value);
    }
  }
  
  [SpecialName]
  public new bool get_ShowHint()
  {
    return base.ShowHint;
  }
  
  [SpecialName]
  public new void set_ShowHint(bool Value)
  {
    base.ShowHint = Value;
  }
  
  public new bool stored_ShowHint()
  {
    return base.stored_ShowHint();
  }
  
  [DefaultValue((short) 0)]
  [Browsable(true)]
  public new TListBoxStyle Style
  {
    get
    {
      return base.Style;
    }
    set
    {
      base.Style = value;
    }
  }
  
  [DefaultValue((short) (-1))]
  [Browsable(true)]
  public new TTabOrder TabOrder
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
  
  [DefaultValue((short) (-1))]
  [Browsable(true)]
  public new Boolean TabStop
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
  
  [SpecialName]
  public new bool get_Visible()
  {
    return base.Visible;
  }
  
  [SpecialName]
  public new void set_Visible(bool Value)
  {
    base.Visible = Value;
  }
  
  public new bool stored_Visible()
  {
    return base.stored_Visible();
  }
  
  /// <summary>
  /// The event accessors are marked Synchronized, which locks on this instance. The setters also
  /// take lock(this) explicitly; the monitor is re-entrant, so the nested lock on the same object
  /// does not block.
  /// </summary>
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new TNotifyEvent get_OnClick()
  {
    return base.OnClick;
  }
  
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new void set_OnClick(TNotifyEvent Value)
  {
    lock (this)
    {
      base.OnClick = Value;
    }
  }
  
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new bool stored_OnClick()
  {
    return base.stored_OnClick();
  }
  
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new TContextPopupEvent get_OnContextPopup()
  {
    return base.OnContextPopup;
  }
  
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new void set_OnContextPopup(TContextPopupEvent Value)
  {
    lock (this)
    {
      base.OnContextPopup = Value;
    }
  }
  
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new TNotifyEvent get_OnDblClick()
  {
    return base.OnDblClick;
  }
  
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new void set_OnDblClick(TNotifyEvent Value)
  {
    lock (this)
    {
      base.OnDblClick = Value;
    }
  }
  
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new TDragDropEvent get_OnDragDrop()
  {
    return base.OnDragDrop;
  }
  
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new void set_OnDragDrop(TDragDropEvent Value)
  {
    lock (this)
    {
      base.OnDragDrop = Value;
    }
  }
  
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new TDragOverEvent get_OnDragOver()
  {
    return base.OnDragOver;
  }
  
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new void set_OnDragOver(TDragOverEvent Value)
  {
    lock (this)
    {
      base.OnDragOver = Value;
    }
  }
  
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new TDrawItemEvent get_OnDrawItem()
  {
    return base.OnDrawItem;
  }
  
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new void set_OnDrawItem(TDrawItemEvent Value)
  {
    lock (this)
    {
      base.OnDrawItem = Value;
    }
  }
  
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new TEndDragEvent get_OnEndDock()
  {
    return base.OnEndDock;
  }
  
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new void set_OnEndDock(TEndDragEvent Value)
  {
    lock (this)
    {
      base.OnEndDock = Value;
    }
  }
  
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new TEndDragEvent get_OnEndDrag()
  {
    return base.OnEndDrag;
  }
  
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new void set_OnEndDrag(TEndDragEvent Value)
  {
    lock (this)
    {
      base.OnEndDrag = Value;
    }
  }
  
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new TNotifyEvent get_OnEnter()
  {
    return base.OnEnter;
  }
  
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new void set_OnEnter(TNotifyEvent Value)
  {
    lock (this)
    {
      base.OnEnter = Value;
    }
  }
  
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new TNotifyEvent get_OnExit()
  {
    return base.OnExit;
  }
  
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new void set_OnExit(TNotifyEvent Value)
  {
    lock (this)
    {
      base.OnExit = Value;
    }
  }
  
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new TKeyEvent get_OnKeyDown()
  {
    return base.OnKeyDown;
  }
  
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new void set_OnKeyDown(TKeyEvent Value)
  {
    lock (this)
    {
      base.OnKeyDown = Value;
    }
  }
  
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new TKeyPressEvent get_OnKeyPress()
  {
    return base.OnKeyPress;
  }
  
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new void set_OnKeyPress(TKeyPressEvent Value)
  {
    lock (this)
    {
      base.OnKeyPress = Value;
    }
  }
  
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new TKeyEvent get_OnKeyUp()
  {
    return base.OnKeyUp;
  }
  
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new void set_OnKeyUp(TKeyEvent Value)
  {
    lock (this)
    {
      base.OnKeyUp = Value;
    }
  }
  
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new TMeasureItemEvent get_OnMeasureItem()
  {
    return base.OnMeasureItem;
  }
  
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new void set_OnMeasureItem(TMeasureItemEvent Value)
  {
    lock (this)
    {
      base.OnMeasureItem = Value;
    }
  }
  
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new TMouseEvent get_OnMouseDown()
  {
    return base.OnMouseDown;
  }
  
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new void set_OnMouseDown(TMouseEvent Value)
  {
    lock (this)
    {
      base.OnMouseDown = Value;
    }
  }
  
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new TMouseMoveEvent get_OnMouseMove()
  {
    return base.OnMouseMove;
  }
  
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new void set_OnMouseMove(TMouseMoveEvent Value)
  {
    lock (this)
    {
      base.OnMouseMove = Value;
    }
  }
  
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new TMouseEvent get_OnMouseUp()
  {
    return base.OnMouseUp;
  }
  
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new void set_OnMouseUp(TMouseEvent Value)
  {
    lock (this)
    {
      base.OnMouseUp = Value;
    }
  }
  
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new TStartDockEvent get_OnStartDock()
  {
    return base.OnStartDock;
  }
  
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new void set_OnStartDock(TStartDockEvent Value)
  {
    lock (this)
    {
      base.OnStartDock = Value;
    }
  }
  
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new TStartDragEvent get_OnStartDrag()
  {
    return base.OnStartDrag;
  }
  
  [MethodImpl(MethodImplOptions.Synchronized)]
  public new void set_OnStartDrag(TStartDragEvent Value)
  {
    lock (this)
    {
      base.OnStartDrag = Value;
    }
  }
  /// <summary>
  /// Forces the static initializer of the Unit class in this namespace to run before TDBListBox is
  /// first used, so whatever it sets up is in place for instances.
  /// </summary>
  static TDBListBox()
  {
    RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.DBCtrls.Unit).TypeHandle);
  }
}
}
