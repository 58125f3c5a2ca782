/*
 * Publishes TCustomDBGrid members on TDBGrid, almost entirely by forwarding to the base class,
 * with no logic or state of its own. Properties redeclared with new carry Browsable and
 * DefaultValue attributes for component tooling, while other members appear as get_/set_/stored_
 * method sets that read, write or query the base. Grid-specific handlers are offered both as
 * accessor methods and as C# events. Inherited control handlers, such as the mouse, key and drag
 * ones, are offered only as accessor pairs. Every handler accessor and every event add or remove
 * is marked Synchronized, and the static constructor initializes the Unit type before TDBGrid is
 * first used.
 */
namespace Elrevia.Vcl.DBGrids {
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Grids;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Menus;
public partial class TDBGrid : TCustomDBGrid {
	/// <summary>
	/// Browsable(false) keeps this read-only pass-through out of property browsers; it returns the
	/// base Canvas and has no setter.
	/// </summary>
	[Browsable(false)]
	public TCanvas Canvas {
		get {return base.Canvas;}
	}
	/// <summary>
	/// This is also hidden from property browsers and is read-only, handing back whatever the base
	/// SelectedRows returns.
	/// </summary>
	[Browsable(false)]
	public TBookmarkList SelectedRows {
		get {return base.SelectedRows;}
	}
	/// <summary>
	/// Align is redeclared with new only to attach Browsable(true) and a DefaultValue. Code holding
	/// a TCustomDBGrid reference reaches the base Align directly and reads the same value, since
	/// this getter only reads base.
	/// </summary>
	[DefaultValue((short)0), Browsable(true)]
	public new TAlign Align {
		get {return base.Align;}
		set {base.Align = value;}
	}
	/// <summary>
	/// Anchors and the later triples share one pattern: get_ reads the base property, set_ writes
	/// it, and stored_ returns whatever the matching base stored_ method answers.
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
	[Browsable(true), DefaultValue((short)1)]
	public new TBorderStyle BorderStyle {
		get {return base.BorderStyle;}
		set {base.BorderStyle = value;}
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
	public TDBGridColumns get_Columns() {
		return base.Columns;
	}
	public void set_Columns(TDBGridColumns Value) {
		base.Columns = Value;
	}
	/// <summary>
	/// Unlike every other stored_ method here, this one never asks the base and returns false
	/// whatever Columns holds.
	/// </summary>
	public bool stored_Columns() {
		return false;
	}
	/// <summary>
	/// [param: In] marks the setter's value parameter with InAttribute; the setter itself only
	/// assigns base.Constraints.
	/// </summary>
	[Browsable(true)]
	public new TSizeConstraints Constraints {
		get {return base.Constraints;}
		[param: In]
		set {base.Constraints = value;}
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
	[Browsable(true)]
	public new TDataSource DataSource {
		get {return base.DataSource;}
		set {base.DataSource = value;}
	}
	[DefaultValue((short)-1), Browsable(true)]
	public new bool DefaultDrawing {
		get {return base.DefaultDrawing;}
		set {base.DefaultDrawing = value;}
	}
	[DefaultValue((short)-12), Browsable(true)]
	public new TCursor DragCursor {
		get {return base.DragCursor;}
		set {base.DragCursor = value;}
	}
	[DefaultValue((short)0), Browsable(true)]
	public new TDragKind DragKind {
		get {return base.DragKind;}
		set {base.DragKind = value;}
	}
	[DefaultValue((short)0), Browsable(true)]
	public new TDragMode DragMode {
		get {return base.DragMode;}
		set {base.DragMode = value;}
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
	/// <summary>
	/// The default is written as an unchecked int cast because 0xFF00000F is above int.MaxValue as
	/// a hex literal, so it has to wrap to a negative int.
	/// </summary>
	[Browsable(true), DefaultValue(unchecked((int)0xFF00000F))]
	public new TColor FixedColor {
		get {return base.FixedColor;}
		set {base.FixedColor = value;}
	}
	public TFont get_Font() {
		return base.Font;
	}
	public void set_Font(TFont Value) {
		base.Font = Value;
	}
	public bool stored_Font() {
		return base.stored_Font();
	}
	[DefaultValue((short)3), Browsable(true)]
	public new TImeMode ImeMode {
		get {return base.ImeMode;}
		set {base.ImeMode = value;}
	}
	/// <summary>
	/// TImeName is applied to the property, to the getter's return value and to the setter's
	/// parameter, while both accessors only forward to base.ImeName.
	/// </summary>
	[Browsable(true)]
	[TImeName()]
	public new string ImeName {
		[return: TImeName()]
		get {return base.ImeName;}
		[param: TImeName()]
		set {base.ImeName = value;}
	}
	[Browsable(true), DefaultValue((short)3325)]
	public new TDBGridOptions Options {
		get {return base.Options;}
		set {base.Options = value;}
	}
	[DefaultValue((short)-1), Browsable(true)]
	public new bool ParentBiDiMode {
		get {return base.ParentBiDiMode;}
		set {base.ParentBiDiMode = value;}
	}
	[DefaultValue((short)0), Browsable(true)]
	public new bool ParentColor {
		get {return base.ParentColor;}
		set {base.ParentColor = value;}
	}
	[Browsable(true), DefaultValue((short)-1)]
	public new bool ParentCtl3D {
		get {return base.ParentCtl3D;}
		set {base.ParentCtl3D = value;}
	}
	[Browsable(true), DefaultValue((short)-1)]
	public new bool ParentFont {
		get {return base.ParentFont;}
		set {base.ParentFont = value;}
	}
	[DefaultValue((short)-1), Browsable(true)]
	public new bool ParentShowHint {
		get {return base.ParentShowHint;}
		set {base.ParentShowHint = value;}
	}
	[Browsable(true)]
	public new TPopupMenu PopupMenu {
		get {return base.PopupMenu;}
		set {base.PopupMenu = value;}
	}
	[DefaultValue((short)0), Browsable(true)]
	public new bool ReadOnly {
		get {return base.ReadOnly;}
		set {base.ReadOnly = value;}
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
	[DefaultValue((short)-1), Browsable(true)]
	public new TTabOrder TabOrder {
		get {return base.TabOrder;}
		set {base.TabOrder = value;}
	}
	[Browsable(true), DefaultValue((short)-1)]
	public new bool TabStop {
		get {return base.TabStop;}
		set {base.TabStop = value;}
	}
	[Browsable(true)]
	public new TFont TitleFont {
		get {return base.TitleFont;}
		set {base.TitleFont = value;}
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
	/// <summary>
	/// Grid-specific handlers have two ways in: get_/set_ methods that call the base accessor
	/// methods, and an event whose add and remove apply += and -= to the base event. Synchronized
	/// on instance members locks this grid object, so concurrent calls on one grid run one at a
	/// time.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public TDBGridClickEvent get_OnCellClick() {
		return base.get_OnCellClick();
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void set_OnCellClick(TDBGridClickEvent Value) {
		base.set_OnCellClick(Value);
	}
	/// <summary>
	/// This event stores nothing itself; add and remove go through the base event's accessors, so
	/// the base holds any handler attached here.
	/// </summary>
	public event TDBGridClickEvent OnCellClick {
		[MethodImpl(MethodImplOptions.Synchronized)]
		add {base.OnCellClick += value;}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove {base.OnCellClick -= value;}
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public TNotifyEvent get_OnColEnter() {
		return base.get_OnColEnter();
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void set_OnColEnter(TNotifyEvent Value) {
		base.set_OnColEnter(Value);
	}
	/// <summary>
	/// OnColEnter and OnColExit are plain TNotifyEvent handlers, but they still forward through the
	/// base accessor methods, not through base properties.
	/// </summary>
	public event TNotifyEvent OnColEnter {
		[MethodImpl(MethodImplOptions.Synchronized)]
		add {base.OnColEnter += value;}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove {base.OnColEnter -= value;}
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public TNotifyEvent get_OnColExit() {
		return base.get_OnColExit();
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void set_OnColExit(TNotifyEvent Value) {
		base.set_OnColExit(Value);
	}
	public event TNotifyEvent OnColExit {
		[MethodImpl(MethodImplOptions.Synchronized)]
		add {base.OnColExit += value;}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove {base.OnColExit -= value;}
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public TMovedEvent get_OnColumnMoved() {
		return base.get_OnColumnMoved();
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void set_OnColumnMoved(TMovedEvent Value) {
		base.set_OnColumnMoved(Value);
	}
	public event TMovedEvent OnColumnMoved {
		[MethodImpl(MethodImplOptions.Synchronized)]
		add {base.OnColumnMoved += value;}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove {base.OnColumnMoved -= value;}
	}
	/// <summary>
	/// The two draw handlers are separate, each with its own delegate type and base accessors, so
	/// attaching one does not attach the other.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public TDrawDataCellEvent get_OnDrawDataCell() {
		return base.get_OnDrawDataCell();
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void set_OnDrawDataCell(TDrawDataCellEvent Value) {
		base.set_OnDrawDataCell(Value);
	}
	public event TDrawDataCellEvent OnDrawDataCell {
		[MethodImpl(MethodImplOptions.Synchronized)]
		add {base.OnDrawDataCell += value;}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove {base.OnDrawDataCell -= value;}
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public TDrawColumnCellEvent get_OnDrawColumnCell() {
		return base.get_OnDrawColumnCell();
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void set_OnDrawColumnCell(TDrawColumnCellEvent Value) {
		base.set_OnDrawColumnCell(Value);
	}
	public event TDrawColumnCellEvent OnDrawColumnCell {
		[MethodImpl(MethodImplOptions.Synchronized)]
		add {base.OnDrawColumnCell += value;}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove {base.OnDrawColumnCell -= value;}
	}
	/// <summary>
	/// The inherited control handlers from here on have only Synchronized get_/set_ pairs that read
	/// and assign the base property. A set replaces any handler already held there rather than
	/// adding to it.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public TNotifyEvent get_OnDblClick() {
		return base.OnDblClick;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void set_OnDblClick(TNotifyEvent Value) {
		base.OnDblClick = Value;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public TDragDropEvent get_OnDragDrop() {
		return base.OnDragDrop;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void set_OnDragDrop(TDragDropEvent Value) {
		base.OnDragDrop = Value;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public TDragOverEvent get_OnDragOver() {
		return base.OnDragOver;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void set_OnDragOver(TDragOverEvent Value) {
		base.OnDragOver = Value;
	}
	/// <summary>
	/// Like OnCellClick, OnEditButtonClick forwards to the base get_/set_ methods and also has its
	/// own event declaration.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public TNotifyEvent get_OnEditButtonClick() {
		return base.get_OnEditButtonClick();
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void set_OnEditButtonClick(TNotifyEvent Value) {
		base.set_OnEditButtonClick(Value);
	}
	public event TNotifyEvent OnEditButtonClick {
		[MethodImpl(MethodImplOptions.Synchronized)]
		add {base.OnEditButtonClick += value;}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove {base.OnEditButtonClick -= value;}
	}
	/// <summary>
	/// OnEndDock and OnEndDrag share the TEndDragEvent delegate type but forward to separate base
	/// properties.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public TEndDragEvent get_OnEndDock() {
		return base.OnEndDock;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void set_OnEndDock(TEndDragEvent Value) {
		base.OnEndDock = Value;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public TEndDragEvent get_OnEndDrag() {
		return base.OnEndDrag;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void set_OnEndDrag(TEndDragEvent Value) {
		base.OnEndDrag = Value;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public TNotifyEvent get_OnEnter() {
		return base.OnEnter;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void set_OnEnter(TNotifyEvent Value) {
		base.OnEnter = Value;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public TNotifyEvent get_OnExit() {
		return base.OnExit;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void set_OnExit(TNotifyEvent Value) {
		base.OnExit = Value;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public TKeyEvent get_OnKeyDown() {
		return base.OnKeyDown;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void set_OnKeyDown(TKeyEvent Value) {
		base.OnKeyDown = Value;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public TKeyPressEvent get_OnKeyPress() {
		return base.OnKeyPress;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void set_OnKeyPress(TKeyPressEvent Value) {
		base.OnKeyPress = Value;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public TKeyEvent get_OnKeyUp() {
		return base.OnKeyUp;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void set_OnKeyUp(TKeyEvent Value) {
		base.OnKeyUp = Value;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public TMouseEvent get_OnMouseDown() {
		return base.OnMouseDown;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void set_OnMouseDown(TMouseEvent Value) {
		base.OnMouseDown = Value;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public TMouseMoveEvent get_OnMouseMove() {
		return base.OnMouseMove;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void set_OnMouseMove(TMouseMoveEvent Value) {
		base.OnMouseMove = Value;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public TMouseEvent get_OnMouseUp() {
		return base.OnMouseUp;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void set_OnMouseUp(TMouseEvent Value) {
		base.OnMouseUp = Value;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public TStartDockEvent get_OnStartDock() {
		return base.OnStartDock;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void set_OnStartDock(TStartDockEvent Value) {
		base.OnStartDock = Value;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public TStartDragEvent get_OnStartDrag() {
		return base.OnStartDrag;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void set_OnStartDrag(TStartDragEvent Value) {
		base.OnStartDrag = Value;
	}
	/// <summary>
	/// OnTitleClick uses the same delegate type as OnCellClick, but its accessors and event reach
	/// the base title-click members, so the two handlers stay independent.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public TDBGridClickEvent get_OnTitleClick() {
		return base.get_OnTitleClick();
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void set_OnTitleClick(TDBGridClickEvent Value) {
		base.set_OnTitleClick(Value);
	}
	public event TDBGridClickEvent OnTitleClick {
		[MethodImpl(MethodImplOptions.Synchronized)]
		add {base.OnTitleClick += value;}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove {base.OnTitleClick -= value;}
	}
	
	/// <summary>
	/// This runs the Unit class's static constructor before any TDBGrid member is used.
	/// RunClassConstructor does nothing further if that constructor has already run.
	/// </summary>
	static TDBGrid() {
		{RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.DBGrids.Unit).TypeHandle);};
	}
	
	/// <summary>
	/// The body adds nothing, so construction with AOwner is left entirely to the base constructor.
	/// </summary>
	public TDBGrid(System.ComponentModel.Component AOwner) : base ( AOwner ) {
	}
}
}
