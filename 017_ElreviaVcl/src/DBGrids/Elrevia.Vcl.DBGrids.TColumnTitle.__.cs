/*
 * Holds the title settings (alignment, color, caption, font) of one grid column and works out each
 * value it reports. The column's FAssignedValues flags decide the source: a flagged value comes
 * from the title's own field, and an unflagged one comes from a default taken from the grid, the
 * column or its data field. Setting the font marks it as assigned through the font's OnChange
 * hook, so code that only re-syncs the font to its default detaches that hook first. The Is…Stored
 * checks tell persistence whether a value needs writing, and the remaining members forward
 * persistent and object behaviour to shared helpers.
 */
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using ms = System;
using ms_ca = System.Runtime.CompilerServices;

namespace Elrevia.Vcl
{
	namespace DBGrids {
		public partial class TColumnTitle : ms.MarshalByRefObject, ms.IDisposable, Elrevia.Vcl.Classes.IPersistentHooks {
			static TColumnTitle() {
				ms_ca.RuntimeHelpers.RunClassConstructor(typeof(DBGrids.Unit).TypeHandle);
			}
			[System.CLSCompliantAttribute(false), System.Runtime.InteropServices.ComVisibleAttribute(false)] public new partial class ay : Elrevia.Delphi.System.ClassReference {
				static ay() {
					kq = new ay();
					ms_ca.RuntimeHelpers.RunClassConstructor(typeof(TColumnTitle).TypeHandle);
				}
				public ay() {
					FInstanceTypeHandle = typeof(TColumnTitle).TypeHandle;
				}
				/// <summary>
				/// Creates a title bound to the given column through the public constructor.
				/// </summary>
				public virtual object JJ(Elrevia.Vcl.DBGrids.TColumn Column) {
					return new Elrevia.Vcl.DBGrids.TColumnTitle(Column);
				}
			}
			/// <summary>
			/// Handler attached to the font's OnChange: any font edit marks the title font as
			/// assigned on the owning column and reports the change with true.
			/// </summary>
			internal void FontChanged(object Sender) {
				ga.FAssignedValues |= ( Elrevia.Vcl.DBGrids.TColumnValues.cvTitleFont ) ;
				ga.Changed(true);
			}
			/// <summary>
			/// The flag chooses the source: with cvTitleAlignment set the stored ge is returned,
			/// otherwise DefaultAlignment, which is taLeftJustify. The color and caption getters
			/// below follow the same rule.
			/// </summary>
			internal Elrevia.Vcl.Classes.TAlignment GetAlignment() {
				return ( ( ga.FAssignedValues & ( Elrevia.Vcl.DBGrids.TColumnValues.cvTitleAlignment ) ) != 0 ) ? ge : DefaultAlignment();
			}
			internal Elrevia.Vcl.Graphics.TColor GetColor() {
				return ( ( ga.FAssignedValues & ( Elrevia.Vcl.DBGrids.TColumnValues.cvTitleColor ) ) != 0 ) ? gd : DefaultColor();
			}
			internal string GetCaption() {
				return ( ( ga.FAssignedValues & ( Elrevia.Vcl.DBGrids.TColumnValues.cvTitleCaption ) ) != 0 ) ? gb : DefaultCaption();
			}
			/// <summary>
			/// Before returning an unassigned font, re-syncs it with the current default. This lets
			/// it follow changes to the grid's TitleFont or the column font.
			/// </summary>
			internal Elrevia.Vcl.Graphics.TFont GetFont() {
				if ((ga.FAssignedValues & ( Elrevia.Vcl.DBGrids.TColumnValues.cvTitleFont ) ) == 0) {
					Elrevia.Vcl.Graphics.TFont DefFont = DefaultFont();
					// Copies only when the handle or color differ. OnChange is detached during the
					// copy so the re-sync does not fire FontChanged and mark the font as assigned.
					if ((gc.Handle != DefFont.Handle) || (gc.Color != DefFont.Color)) {
						Elrevia.Vcl.Classes.TNotifyEvent SaveChange = gc.OnChange;
						gc.OnChange = null;
						gc.Assign(DefaultFont());
						gc.OnChange = SaveChange;
					}
				}
				return gc;
			}
			/// <summary>
			/// Stored only when the value was assigned and also differs from the default. An
			/// assigned taLeftJustify is therefore not written.
			/// </summary>
			internal bool IsAlignmentStored() {
				return ( ( ga.FAssignedValues & ( Elrevia.Vcl.DBGrids.TColumnValues.cvTitleAlignment ) ) != 0 ) && (ge != DefaultAlignment());
			}
			internal bool IsColorStored() {
				return ( ( ga.FAssignedValues & ( Elrevia.Vcl.DBGrids.TColumnValues.cvTitleColor ) ) != 0 ) && (gd != DefaultColor());
			}
			/// <summary>
			/// Unlike the other checks, the font is stored whenever it is flagged, without
			/// comparing it to the default.
			/// </summary>
			internal bool IsFontStored() {
				return (ga.FAssignedValues & ( Elrevia.Vcl.DBGrids.TColumnValues.cvTitleFont ) ) != 0;
			}
			internal bool IsCaptionStored() {
				return ( ( ga.FAssignedValues & ( Elrevia.Vcl.DBGrids.TColumnValues.cvTitleCaption ) ) != 0 ) && (Elrevia.Delphi.System.Unit.StrComp(gb, DefaultCaption()) != 0);
			}
			/// <summary>
			/// Copies into the owned font rather than replacing it. The copy raises OnChange, so
			/// FontChanged flags the font as assigned.
			/// </summary>
			internal void SetFont(Elrevia.Vcl.Graphics.TFont Value) {
				gc.Assign(Value);
			}
			/// <summary>
			/// Forces an unflagged font back to the default without the handle and color test that
			/// GetFont uses. The try/finally restores OnChange even if Assign throws.
			/// </summary>
			protected internal void RefreshDefaultFont() {
				if ((ga.FAssignedValues & ( Elrevia.Vcl.DBGrids.TColumnValues.cvTitleFont ) ) == 0) {
					Elrevia.Vcl.Classes.TNotifyEvent SaveChange = gc.OnChange;
					gc.OnChange = null;
					try {
						gc.Assign(DefaultFont());
					} finally {
						gc.OnChange = SaveChange;
					}
				}
			}
			public TColumnTitle(Elrevia.Vcl.DBGrids.TColumn Column) {
				Elrevia.Vcl.Classes.TPersistentHelper.Create(this);
				ga = Column;
				// The default is copied before OnChange is hooked, so building the title does not
				// mark its font as assigned.
				gc = new Elrevia.Vcl.Graphics.TFont();
				gc.Assign(DefaultFont());
				gc.OnChange = new Elrevia.Vcl.Classes.TNotifyEvent(FontChanged);
			}
			public virtual void Dispose() {
				if (!(Disposed_)) {
					// FreeAndNil takes a ref object, so the font goes through a local variable,
					// and the result is written back to gc. Disposed_ guards against a second
					// release.
					object FontObject = (object)gc as object;
					Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref FontObject);
					gc = FontObject as Elrevia.Vcl.Graphics.TFont;
					Disposed_ = true;
				}
			}
			/// <summary>
			/// Copies from another title only the values flagged on the source's column. Each copy
			/// goes through the property setters, so the target column records them as its own
			/// assignments.
			/// </summary>
			public virtual void Assign(ms.MarshalByRefObject Source) {
				if ((Source as object) is Elrevia.Vcl.DBGrids.TColumnTitle) {
					if ((((Source as object) as Elrevia.Vcl.DBGrids.TColumnTitle).ga.FAssignedValues & ( Elrevia.Vcl.DBGrids.TColumnValues.cvTitleAlignment ) ) != 0) {
						Alignment = ((Source as object) as Elrevia.Vcl.DBGrids.TColumnTitle).Alignment;
					}
					if ((((Source as object) as Elrevia.Vcl.DBGrids.TColumnTitle).ga.FAssignedValues & ( Elrevia.Vcl.DBGrids.TColumnValues.cvTitleColor ) ) != 0) {
						Color = ((Source as object) as Elrevia.Vcl.DBGrids.TColumnTitle).Color;
					}
					if ((((Source as object) as Elrevia.Vcl.DBGrids.TColumnTitle).ga.FAssignedValues & ( Elrevia.Vcl.DBGrids.TColumnValues.cvTitleCaption ) ) != 0) {
						Caption = ((Source as object) as Elrevia.Vcl.DBGrids.TColumnTitle).Caption;
					}
					if ((((Source as object) as Elrevia.Vcl.DBGrids.TColumnTitle).ga.FAssignedValues & ( Elrevia.Vcl.DBGrids.TColumnValues.cvTitleFont ) ) != 0) {
						// The Font setter copies into this title's own font, and the OnChange hook
						// then flags the font here.
						Font = ((Source as object) as Elrevia.Vcl.DBGrids.TColumnTitle).Font;
					}
				} else {
					// Sources of any other type are handed to the shared persistent Assign logic.
					Elrevia.Vcl.Classes.TPersistentHelper.Assign(this, Source);
				}
			}
			public Elrevia.Vcl.Classes.TAlignment DefaultAlignment() {
				return Elrevia.Vcl.Classes.TAlignment.taLeftJustify;
			}
			/// <summary>
			/// Without a grid the column falls back to clBtnFace; otherwise it uses the grid's
			/// FixedColor.
			/// </summary>
			public Elrevia.Vcl.Graphics.TColor DefaultColor() {
				Elrevia.Vcl.DBGrids.TCustomDBGrid Grid = ga.GetGrid();
				return ( Grid != null ) ? ( Grid.FixedColor ) : ( Elrevia.Vcl.Graphics.TColor.clBtnFace );
			}
			/// <summary>
			/// Uses the grid's TitleFont when the column sits in a grid, otherwise the column's own
			/// Font.
			/// </summary>
			public Elrevia.Vcl.Graphics.TFont DefaultFont() {
				Elrevia.Vcl.DBGrids.TCustomDBGrid Grid = ga.GetGrid();
				return ( Grid != null ) ? ( Grid.TitleFont ) : ( ga.Font );
			}
			/// <summary>
			/// Uses the bound field's DisplayName; with no field object it falls back to the
			/// column's FieldName.
			/// </summary>
			public string DefaultCaption() {
				Elrevia.Vcl.Db.TField Field = ga.Field;
				return ( Field != null ) ? ( Field.DisplayName ) : ( ga.FieldName );
			}
			public virtual void RestoreDefaults() {
				// The font flag is read before the bits are cleared, so Changed is later told
				// whether a font had actually been overridden.
				bool FontAssigned = (ga.FAssignedValues & ( Elrevia.Vcl.DBGrids.TColumnValues.cvTitleFont ) ) != 0;
				ga.FAssignedValues &= ~ ( Elrevia.Vcl.DBGrids.TColumnValues.cvTitleAlignment | Elrevia.Vcl.DBGrids.TColumnValues.cvTitleColor | Elrevia.Vcl.DBGrids.TColumnValues.cvTitleCaption | Elrevia.Vcl.DBGrids.TColumnValues.cvTitleFont ) ;
				gb = "";
				// Runs after the cvTitleFont bit is cleared, so RefreshDefaultFont does copy the
				// default font back in.
				RefreshDefaultFont();
				ga.Changed(FontAssigned);
			}
			[System.ComponentModel.BrowsableAttribute(false)] public Elrevia.Vcl.DBGrids.TColumn Column {
				get {
					return ga;
				}
			}
			public Elrevia.Vcl.Classes.TAlignment Alignment {
				get {
					return GetAlignment();
				}
				set {
					SetAlignment(value);
				}
			}
			/// <summary>
			/// This stored_ method and the three like it pass the Is…Stored checks on to
			/// persistence.
			/// </summary>
			public bool stored_Alignment() {
				return IsAlignmentStored();
			}
			public string Caption {
				get {
					return GetCaption();
				}
				set {
					SetCaption(value);
				}
			}
			public bool stored_Caption() {
				return IsCaptionStored();
			}
			public Elrevia.Vcl.Graphics.TColor Color {
				get {
					return GetColor();
				}
				set {
					SetColor(value);
				}
			}
			public bool stored_Color() {
				return IsColorStored();
			}
			public Elrevia.Vcl.Graphics.TFont Font {
				get {
					return GetFont();
				}
				set {
					SetFont(value);
				}
			}
			public bool stored_Font() {
				return IsFontStored();
			}
			protected internal virtual void AssignTo(ms.MarshalByRefObject Dest) {
				Elrevia.Vcl.Classes.TPersistentHelper.AssignTo(this, Dest);
			}
			/// <summary>
			/// These explicit IPersistentHooks members forward to the protected virtual versions,
			/// so overrides in subclasses are reached through the interface too.
			/// </summary>
			void Elrevia.Vcl.Classes.IPersistentHooks.AssignTo(ms.MarshalByRefObject Dest) {
				this.AssignTo(Dest);
			}
			protected internal virtual void DefineProperties(Elrevia.Vcl.Classes.TFiler Filer) {
				Elrevia.Vcl.Classes.TPersistentHelper.DefineProperties(this, Filer);
			}
			void Elrevia.Vcl.Classes.IPersistentHooks.DefineProperties(Elrevia.Vcl.Classes.TFiler Filer) {
				this.DefineProperties(Filer);
			}
			protected internal virtual ms.MarshalByRefObject GetOwner() {
				return Elrevia.Vcl.Classes.TPersistentHelper.GetOwner(this);
			}
			ms.MarshalByRefObject Elrevia.Vcl.Classes.IPersistentHooks.GetOwner() {
				return this.GetOwner();
			}
			public virtual string GetNamePath() {
				return Elrevia.Vcl.Classes.TPersistentHelper.GetNamePath(this);
			}
			public virtual Elrevia.Vcl.Classes.IDesignerNotify GetRootDesigner() {
				return Elrevia.Vcl.Classes.TPersistentHelper.GetRootDesigner(this);
			}
			/// <summary>
			/// This method and the ones below forward object-level queries to TObjectHelper; the
			/// static variants take the class reference as Self.
			/// </summary>
			public void Free() {
				TObjectHelper.Free(this);
			}
			[return: TAliasType(typeof(TClass))] 
			public Elrevia.Delphi.System.ClassReference ClassType() {
				return TObjectHelper.ClassType(this);
			}
			public static string ClassName(TColumnTitle.ay Self) {
				return TObjectHelper.ClassName(Self);
			}
			public static bool ClassNameIs(TColumnTitle.ay Self, [ms.Runtime.InteropServices.InAttribute()] string Name) {
				return TObjectHelper.ClassNameIs(Self, Name);
			}
			[return: TAliasType(typeof(TClass))] 
			public static Elrevia.Delphi.System.ClassReference ClassParent(TColumnTitle.ay Self) {
				return TObjectHelper.ClassParent(Self);
			}
			public static ms.Type ClassInfo(TColumnTitle.ay Self) {
				return TObjectHelper.ClassInfo(Self);
			}
			public static bool InheritsFrom(TColumnTitle.ay Self, TClass AClass) {
				return TObjectHelper.InheritsFrom(Self, (ClassReference)(object)AClass);
			}
			public static ms.Reflection.MemberInfo MethodAddress(TColumnTitle.ay Self, [ms.Runtime.InteropServices.InAttribute()] string AName) {
				return TObjectHelper.MethodAddress(Self, AName);
			}
			public static string MethodName(TColumnTitle.ay Self, ms.Reflection.MemberInfo ACode) {
				return TObjectHelper.MethodName(Self, ACode);
			}
			public object FieldAddress([ms.Runtime.InteropServices.InAttribute()] string AName) {
				return TObjectHelper.FieldAddress(this, AName);
			}
			public void Dispatch(ref object Message) {
				TObjectHelper.Dispatch(this, ref Message);
			}
		}
	}
}
