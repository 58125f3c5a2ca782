/*
 * Shows the display text of one dataset field as a read-only label. A TFieldDataLink owned by the
 * control carries the binding: DataField and DataSource write through to it, and whenever it
 * reports a data change, DataChange copies GetFieldText into Caption, which GetLabelText normally
 * returns. With no field bound, the text falls back to the component's Name or an empty string,
 * depending on a component-state bit. The many re-declared members only forward to the base label
 * so they can carry browsable and default-value attributes. A small static table of flag words
 * sits beside the class.
 */
namespace Elrevia.Vcl.DBCtrls {
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using Elrevia.Delphi;
using System.Runtime.CompilerServices;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl;
using Elrevia.Vcl.Graphics;
using Elrevia.Delphi.System;
using Elrevia.Vcl.StdCtrls;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.VDBConsts;
/// <summary>
/// With Pack=1 and Size=1 and no instance fields, the struct takes one byte and serves only as the
/// holder of the static Flags table.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=1, Size=1)]
internal struct TextFlagTable {
  internal static uint[,] Flags;
  /// <summary>
  /// Runs the class constructor of Unit first, so that type's static state is initialised before
  /// Flags is built.
  /// </summary>
  static TextFlagTable() {
    RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
    // Two rows of three entries; only [0,1] and [1,0] hold 4096, and every other entry is 0, so
    // for example Flags[1,1] reads 0.
    uint[,] table = new uint[2, 3];
    table[0, 0] = 0;
    table[0, 1] = 4096;
    table[0, 2] = 0;
    table[1, 0] = 4096;
    table[1, 1] = 0;
    table[1, 2] = 0;
    Flags = table;
  }
}
public partial class TDBText : Elrevia.Vcl.StdCtrls.TCustomLabel, IDataControl {
  /// <summary>
  /// Created in the constructor and released in Destroy; the field and data-source accessors use it
  /// without a null check, while Notification, ExecuteAction and UpdateAction test it for null
  /// first.
  /// </summary>
  internal Elrevia.Vcl.DBCtrls.TFieldDataLink FDataLink;
  /// <summary>
  /// Attached to the link's OnDataChange in the constructor and also called from Loaded; Sender is
  /// not used, and the new text becomes the Caption.
  /// </summary>
  internal void DataChange(System.Object Sender) {
    this.Caption = GetFieldText();
  }
  internal System.String GetFieldName() {
    return FDataLink.FieldName;
  }
  internal Elrevia.Vcl.Db.TDataSource GetDataSource() {
    return FDataLink.DataSource;
  }
  internal Elrevia.Vcl.Db.TField GetField() {
    return FDataLink.Field;
  }
  /// <summary>
  /// Tries the bound field first and returns its DisplayText; only when no field is bound does it
  /// look at the component state.
  /// </summary>
  internal System.String GetFieldText() {
    if (FDataLink.Field != null) {
      return FDataLink.Field.DisplayText;
    }
    // With no field and bit 16 of the component state set, a control named DBText1 shows
    // "DBText1"; with the bit clear it shows an empty string.
    if ((((System.Int32)(Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this))) & 16) != 0) {
      return this.Name;
    }
    else {
      return "";
    }
  }
  /// <summary>
  /// The link stores the name; Field is then read back from the link, not kept in this control.
  /// </summary>
  internal void SetFieldName([System.Runtime.InteropServices.In()] System.String Value) {
    FDataLink.FieldName = Value;
  }
  internal void SetDataSource(Elrevia.Vcl.Db.TDataSource Value) {
    // The assignment is skipped only when the link's DataSourceFixed is true and bit 1 of the
    // component state is set; for example, a fixed link with bit 1 clear still takes the new
    // source.
    if (!FDataLink.DataSourceFixed || (((System.Int32)(Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this))) & 1) == 0) {
      FDataLink.DataSource = Value;
    }
    // Registers for free notification even when the assignment above was skipped, so Notification
    // is told when this source is removed.
    if (Value != null) {
      Value.FreeNotification(this);
    }
  }
  protected internal Elrevia.Vcl.Db.TDataLink GetDataLink() {
    return FDataLink;
  }
  /// <summary>
  /// Forwards to the protected method, so both routes return the same FDataLink instance.
  /// </summary>
  Elrevia.Vcl.Db.TDataLink Elrevia.Vcl.DBCtrls.IDataControl.GetDataLink() {
    return this.GetDataLink();
  }
  /// <summary>
  /// When bit 128 of ControlState is set, the text is computed fresh from the field; otherwise the
  /// Caption last written by DataChange is returned.
  /// </summary>
  protected internal override System.String GetLabelText() {
    if ((((System.Int32)(this.ControlState)) & 128) != 0) {
      return GetFieldText();
    }
    else {
      return this.Caption;
    }
  }
  /// <summary>
  /// After the base finishes loading, and only when bit 16 of the component state is set, the
  /// caption is refreshed once so it shows the field text or the component name.
  /// </summary>
  protected internal override void Loaded() {
    base.Loaded();
    if ((((System.Int32)(Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this))) & 16) != 0) {
      DataChange(this);
    }
  }
  protected internal override void Notification(System.ComponentModel.Component AComponent, Elrevia.Vcl.Classes.TOperation Operation) {
    base.Notification(AComponent, Operation);
    // Acts only for opRemove of the component that is the current DataSource; clearing goes
    // through the DataSource setter, so SetDataSource's DataSourceFixed rule applies here too.
    if (Operation == Elrevia.Vcl.Classes.TOperation.opRemove && FDataLink != null && ((System.Object.Equals(AComponent, DataSource)))) {
      DataSource = null;
    }
  }
  /// <summary>
  /// Does nothing when the value is unchanged. Turning AutoSize on while the link's source is fixed
  /// calls DatabaseError with the SDataSourceFixed resource string, and base.SetAutoSize is reached
  /// only if that call returns; turning it off always reaches the base.
  /// </summary>
  protected internal override void SetAutoSize(System.Boolean Value) {
    if (AutoSize != Value) {
      if (Value && FDataLink.DataSourceFixed) {
        Elrevia.Vcl.Db.Unit.DatabaseError(((System.String)(Elrevia.Delphi.System.Unit.ResString(typeof(Elrevia.Vcl.VDBConsts.Unit), "Elrevia.Vcl.VDBConsts:SDataSourceFixed"))), null);
      }
      base.SetAutoSize(Value);
    }
  }
  /// <summary>
  /// Sets style and label defaults first, then creates the link, points its Control back at this
  /// label and hooks OnDataChange to DataChange, so data changes start updating the caption once
  /// construction ends.
  /// </summary>
  public TDBText(System.ComponentModel.Component AOwner) : base(AOwner) {
    // Adds csReplicatable to the existing style bits and keeps all others.
    ControlStyle = ControlStyle | (TControlStyle.csReplicatable);
    AutoSize = false;
    // Turned off so field text is drawn as-is, without accelerator-character handling.
    ShowAccelChar = false;
    FDataLink = new Elrevia.Vcl.DBCtrls.TFieldDataLink();
    FDataLink.Control = this;
    FDataLink.set_OnDataChange(new Elrevia.Vcl.Classes.TNotifyEvent(DataChange));
  }
  /// <summary>
  /// Guarded by Disposed_, so a second call does nothing; the link is released before base.Destroy
  /// runs, and the flag is set only after the base finishes.
  /// </summary>
  public override void Destroy() {
    if (!Disposed_) {
      {
        // FreeAndNil takes an object by reference, so the link is copied to an object-typed local
        // and the result is cast back into FDataLink.
        System.Object link = FDataLink;
        Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref link);
        FDataLink = link as Elrevia.Vcl.DBCtrls.TFieldDataLink;
      };
      base.Destroy();
      Disposed_ = true;
    }
  }
  public override System.Boolean ExecuteAction(Elrevia.Vcl.Classes.TBasicAction Action) {
    // True when the base handles the action; only if it does not is the data link asked, and a
    // null link counts as not handled.
    return ((!(base.ExecuteAction(Action))) && (FDataLink == null || (!FDataLink.ExecuteAction(Action)))) ? false : true;
  }
  public override System.Boolean UpdateAction(Elrevia.Vcl.Classes.TBasicAction Action) {
    // Same rule as ExecuteAction: base first, then the link if present.
    return ((!(base.UpdateAction(Action))) && (FDataLink == null || (!FDataLink.UpdateAction(Action)))) ? false : true;
  }
  /// <summary>
  /// Passes the currently bound Field, which is null when no field is resolved, to the shared
  /// helper together with this control.
  /// </summary>
  public override System.Boolean UseRightToLeftAlignment() {
    return Elrevia.Vcl.DBCtrls.Unit.DBUseRightToLeftAlignment(this, Field);
  }
  /// <summary>
  /// Read-only and hidden from the designer; it returns whatever field the link has resolved from
  /// DataField.
  /// </summary>
  [System.ComponentModel.BrowsableAttribute(false)]
  public Elrevia.Vcl.Db.TField Field {
    get {
      return this.GetField();
    }
  }
  /// <summary>
  /// From here on, each re-declared property, and each get_/set_/stored_ group, forwards unchanged
  /// to the base label; the attributes only change how designers and streaming see the member.
  /// </summary>
  [System.ComponentModel.DefaultValueAttribute((System.Int16)(0))]
  [System.ComponentModel.BrowsableAttribute(true)]
  public new Elrevia.Vcl.Controls.TAlign Align {
    get {
      return base.Align;
    }
    set {
      base.Align = value;
    }
  }
  [System.ComponentModel.DefaultValueAttribute((System.Int16)(0))]
  [System.ComponentModel.BrowsableAttribute(true)]
  public new Elrevia.Vcl.Classes.TAlignment Alignment {
    get {
      return base.Alignment;
    }
    set {
      base.Alignment = value;
    }
  }
  /// <summary>
  /// Accessor pairs marked SpecialName stand in for a property; get_ reads and set_ writes
  /// base.Anchors.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName]
  public new Elrevia.Vcl.Controls.TAnchors get_Anchors() {
    return base.Anchors;
  }
  [System.Runtime.CompilerServices.SpecialName]
  public new void set_Anchors(Elrevia.Vcl.Controls.TAnchors Value) {
    base.Anchors = Value;
  }
  /// <summary>
  /// The stored_ methods return the base decision on whether the value is written out.
  /// </summary>
  public new System.Boolean stored_Anchors() {
    return base.stored_Anchors();
  }
  [System.ComponentModel.DefaultValueAttribute((System.Int16)(0))]
  [System.ComponentModel.BrowsableAttribute(true)]
  public new System.Boolean AutoSize {
    get {
      return base.AutoSize;
    }
    set {
      base.AutoSize = value;
    }
  }
  [System.Runtime.CompilerServices.SpecialName]
  public new Elrevia.Vcl.Classes.TBiDiMode get_BiDiMode() {
    return base.BiDiMode;
  }
  [System.Runtime.CompilerServices.SpecialName]
  public new void set_BiDiMode(Elrevia.Vcl.Classes.TBiDiMode Value) {
    base.BiDiMode = Value;
  }
  public new System.Boolean stored_BiDiMode() {
    return base.stored_BiDiMode();
  }
  [System.Runtime.CompilerServices.SpecialName]
  public new Elrevia.Vcl.Graphics.TColor get_Color() {
    return base.Color;
  }
  [System.Runtime.CompilerServices.SpecialName]
  public new void set_Color(Elrevia.Vcl.Graphics.TColor Value) {
    base.Color = Value;
  }
  public new System.Boolean stored_Color() {
    return base.stored_Color();
  }
  [System.ComponentModel.BrowsableAttribute(true)]
  public new Elrevia.Vcl.Controls.TSizeConstraints Constraints {
    get {
      return base.Constraints;
    }
    [param: System.Runtime.InteropServices.In()]
    set {
      base.Constraints = value;
    }
  }
  /// <summary>
  /// Reads and writes go to the link through GetFieldName and SetFieldName, so the field is
  /// resolved by the link, not here.
  /// </summary>
  [System.ComponentModel.BrowsableAttribute(true)]
  public System.String DataField {
    get {
      return this.GetFieldName();
    }
    [param: System.Runtime.InteropServices.In()]
    set {
      this.SetFieldName(value);
    }
  }
  /// <summary>
  /// Writes go through SetDataSource, so the DataSourceFixed check and the free-notification
  /// registration apply to every assignment.
  /// </summary>
  [System.ComponentModel.BrowsableAttribute(true)]
  public Elrevia.Vcl.Db.TDataSource DataSource {
    get {
      return this.GetDataSource();
    }
    set {
      this.SetDataSource(value);
    }
  }
  /// <summary>
  /// The default is given as a 16-bit integer, like the other DefaultValue attributes in this
  /// class.
  /// </summary>
  [System.ComponentModel.DefaultValueAttribute((System.Int16)(-12))]
  [System.ComponentModel.BrowsableAttribute(true)]
  public new Elrevia.Vcl.Controls.TCursor DragCursor {
    get {
      return base.DragCursor;
    }
    set {
      base.DragCursor = value;
    }
  }
  [System.ComponentModel.DefaultValueAttribute((System.Int16)(0))]
  [System.ComponentModel.BrowsableAttribute(true)]
  public new Elrevia.Vcl.Controls.TDragKind DragKind {
    get {
      return base.DragKind;
    }
    set {
      base.DragKind = value;
    }
  }
  [System.ComponentModel.DefaultValueAttribute((System.Int16)(0))]
  [System.ComponentModel.BrowsableAttribute(true)]
  public new Elrevia.Vcl.Controls.TDragMode DragMode {
    get {
      return base.DragMode;
    }
    set {
      base.DragMode = value;
    }
  }
  [System.Runtime.CompilerServices.SpecialName]
  public new System.Boolean get_Enabled() {
    return base.Enabled;
  }
  [System.Runtime.CompilerServices.SpecialName]
  public new void set_Enabled(System.Boolean Value) {
    base.Enabled = Value;
  }
  public new System.Boolean stored_Enabled() {
    return base.stored_Enabled();
  }
  [System.Runtime.CompilerServices.SpecialName]
  public new Elrevia.Vcl.Graphics.TFont get_Font() {
    return base.Font;
  }
  [System.Runtime.CompilerServices.SpecialName]
  public new void set_Font(Elrevia.Vcl.Graphics.TFont Value) {
    base.Font = Value;
  }
  public new System.Boolean stored_Font() {
    return base.stored_Font();
  }
  /// <summary>
  /// The boolean Parent* properties all share the same default attribute value of -1.
  /// </summary>
  [System.ComponentModel.DefaultValueAttribute((System.Int16)(-1))]
  [System.ComponentModel.BrowsableAttribute(true)]
  public new System.Boolean ParentBiDiMode {
    get {
      return base.ParentBiDiMode;
    }
    set {
      base.ParentBiDiMode = value;
    }
  }
  [System.ComponentModel.DefaultValueAttribute((System.Int16)(-1))]
  [System.ComponentModel.BrowsableAttribute(true)]
  public new System.Boolean ParentColor {
    get {
      return base.ParentColor;
    }
    set {
      base.ParentColor = value;
    }
  }
  [System.ComponentModel.DefaultValueAttribute((System.Int16)(-1))]
  [System.ComponentModel.BrowsableAttribute(true)]
  public new System.Boolean ParentFont {
    get {
      return base.ParentFont;
    }
    set {
      base.ParentFont = value;
    }
  }
  [System.ComponentModel.DefaultValueAttribute((System.Int16)(-1))]
  [System.ComponentModel.BrowsableAttribute(true)]
  public new System.Boolean ParentShowHint {
    get {
      return base.ParentShowHint;
    }
    set {
      base.ParentShowHint = value;
    }
  }
  /// <summary>
  /// Carries only the Browsable attribute and no DefaultValue.
  /// </summary>
  [System.ComponentModel.BrowsableAttribute(true)]
  public new Elrevia.Vcl.Menus.TPopupMenu PopupMenu {
    get {
      return base.PopupMenu;
    }
    set {
      base.PopupMenu = value;
    }
  }
  [System.Runtime.CompilerServices.SpecialName]
  public new System.Boolean get_Transparent() {
    return base.Transparent;
  }
  [System.Runtime.CompilerServices.SpecialName]
  public new void set_Transparent(System.Boolean Value) {
    base.Transparent = Value;
  }
  public new System.Boolean stored_Transparent() {
    return base.stored_Transparent();
  }
  [System.Runtime.CompilerServices.SpecialName]
  public new System.Boolean get_ShowHint() {
    return base.ShowHint;
  }
  [System.Runtime.CompilerServices.SpecialName]
  public new void set_ShowHint(System.Boolean Value) {
    base.ShowHint = Value;
  }
  public new System.Boolean stored_ShowHint() {
    return base.stored_ShowHint();
  }
  [System.Runtime.CompilerServices.SpecialName]
  public new System.Boolean get_Visible() {
    return base.Visible;
  }
  [System.Runtime.CompilerServices.SpecialName]
  public new void set_Visible(System.Boolean Value) {
    base.Visible = Value;
  }
  public new System.Boolean stored_Visible() {
    return base.stored_Visible();
  }
  /// <summary>
  /// Plain forwarding to the base WordWrap; line layout is left to the base label.
  /// </summary>
  [System.ComponentModel.DefaultValueAttribute((System.Int16)(0))]
  [System.ComponentModel.BrowsableAttribute(true)]
  public new System.Boolean WordWrap {
    get {
      return base.WordWrap;
    }
    set {
      base.WordWrap = value;
    }
  }
  /// <summary>
  /// Synchronized makes each event accessor lock on the instance while it reads or writes the
  /// handler, so the get_, set_ and stored_ calls for events do not overlap on one control.
  /// </summary>
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public new Elrevia.Vcl.Classes.TNotifyEvent get_OnClick() {
    return base.OnClick;
  }
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public new void set_OnClick(Elrevia.Vcl.Classes.TNotifyEvent Value) {
    base.OnClick = Value;
  }
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public new System.Boolean stored_OnClick() {
    return base.stored_OnClick();
  }
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public new Elrevia.Vcl.Controls.TContextPopupEvent get_OnContextPopup() {
    return base.OnContextPopup;
  }
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public new void set_OnContextPopup(Elrevia.Vcl.Controls.TContextPopupEvent Value) {
    base.OnContextPopup = Value;
  }
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public new Elrevia.Vcl.Classes.TNotifyEvent get_OnDblClick() {
    return base.OnDblClick;
  }
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public new void set_OnDblClick(Elrevia.Vcl.Classes.TNotifyEvent Value) {
    base.OnDblClick = Value;
  }
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public new Elrevia.Vcl.Controls.TDragDropEvent get_OnDragDrop() {
    return base.OnDragDrop;
  }
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public new void set_OnDragDrop(Elrevia.Vcl.Controls.TDragDropEvent Value) {
    base.OnDragDrop = Value;
  }
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public new Elrevia.Vcl.Controls.TDragOverEvent get_OnDragOver() {
    return base.OnDragOver;
  }
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public new void set_OnDragOver(Elrevia.Vcl.Controls.TDragOverEvent Value) {
    base.OnDragOver = Value;
  }
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public new Elrevia.Vcl.Controls.TEndDragEvent get_OnEndDock() {
    return base.OnEndDock;
  }
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public new void set_OnEndDock(Elrevia.Vcl.Controls.TEndDragEvent Value) {
    base.OnEndDock = Value;
  }
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public new Elrevia.Vcl.Controls.TEndDragEvent get_OnEndDrag() {
    return base.OnEndDrag;
  }
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public new void set_OnEndDrag(Elrevia.Vcl.Controls.TEndDragEvent Value) {
    base.OnEndDrag = Value;
  }
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public new Elrevia.Vcl.Controls.TMouseEvent get_OnMouseDown() {
    return base.OnMouseDown;
  }
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public new void set_OnMouseDown(Elrevia.Vcl.Controls.TMouseEvent Value) {
    base.OnMouseDown = Value;
  }
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public new Elrevia.Vcl.Controls.TMouseMoveEvent get_OnMouseMove() {
    return base.OnMouseMove;
  }
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public new void set_OnMouseMove(Elrevia.Vcl.Controls.TMouseMoveEvent Value) {
    base.OnMouseMove = Value;
  }
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public new Elrevia.Vcl.Controls.TMouseEvent get_OnMouseUp() {
    return base.OnMouseUp;
  }
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public new void set_OnMouseUp(Elrevia.Vcl.Controls.TMouseEvent Value) {
    base.OnMouseUp = Value;
  }
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public new Elrevia.Vcl.Controls.TStartDockEvent get_OnStartDock() {
    return base.OnStartDock;
  }
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public new void set_OnStartDock(Elrevia.Vcl.Controls.TStartDockEvent Value) {
    base.OnStartDock = Value;
  }
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public new Elrevia.Vcl.Controls.TStartDragEvent get_OnStartDrag() {
    return base.OnStartDrag;
  }
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public new void set_OnStartDrag(Elrevia.Vcl.Controls.TStartDragEvent Value) {
    base.OnStartDrag = Value;
  }
  /// <summary>
  /// Runs the class constructor of Unit before any static use of TDBText, matching what
  /// TextFlagTable does.
  /// </summary>
  static TDBText() {
    RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
  }
}
}
