/*
 * Pairs each outer class here with a nested metaclass object that stands for the class itself. The
 * metaclass's static constructor creates one shared instance of it. Each instance records the
 * outer type's handle in FInstanceTypeHandle and takes FClassParent from the metaclass of the
 * outer class's base. Instances of the outer class are made through overrides that pass their
 * arguments unchanged to the outer constructor with the same parameter list, so code holding only
 * the metaclass can create sprigs, property editors, component editors or a dataset designer. The
 * only decision logic is MetaTDatabaseSprig.PaletteOverTo, which judges a proposed parent sprig.
 */
namespace Elrevia.Vcl.Design.BdeRtlReg {

using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBTables;
using Elrevia.Vcl.Design.DesignIntf;
using Elrevia.Vcl.Design.FldLinks;
using Elrevia.Vcl.Design.TreeIntf;

public partial class TTableFieldLinkProperty : TFieldLinkProperty {
	[ComVisible(false)]
	[CLSCompliant(false)]
	public partial class MetaTTableFieldLinkProperty : TFieldLinkProperty.__nc8c93008ff64d880f0d706cc {
		/// <summary>
		/// Runs once, before the metaclass is first used. It builds and stores the shared instance
		/// first and only then forces the outer class's type initializer, so any code in that
		/// initializer that reads the stored field already finds it set.
		/// </summary>
		static MetaTTableFieldLinkProperty () {
			cg = new TTableFieldLinkProperty.MetaTTableFieldLinkProperty();
			// RunClassConstructor does nothing if the outer initializer has already run. If that
			// initializer throws, the error surfaces as a TypeInitializationException and this
			// metaclass type cannot be used afterwards.
			RuntimeHelpers.RunClassConstructor(typeof(TTableFieldLinkProperty).TypeHandle);
		}
		/// <summary>
		/// FInstanceTypeHandle ties the shared object to the exact outer type it builds.
		/// FClassParent is read from TFieldLinkProperty's metaclass type, matching the C# base
		/// class of TTableFieldLinkProperty.
		/// </summary>
		public MetaTTableFieldLinkProperty () { FInstanceTypeHandle = typeof(TTableFieldLinkProperty).TypeHandle; FClassParent = TFieldLinkProperty.__nc8c93008ff64d880f0d706cc.__nb235c1e93c71e7796b98d39c; }
		/// <summary>
		/// Passes the designer and property count through as given, with no checks, so null or
		/// out-of-range values reach the TTableFieldLinkProperty constructor unchanged.
		/// </summary>
		public override Object __n44d8890f883820620ec58307 ([In] IDesigner ADesigner, Int32 APropCount)
		{ return new TTableFieldLinkProperty(ADesigner, APropCount); }
	}
}
public partial class TSessionSprig : TComponentSprig {
	[ComVisible(false)]
	[CLSCompliant(false)]
	public partial class MetaTSessionSprig : TComponentSprig.__n579396ff7e954fc65d7949df {
		/// <summary>
		/// Uses the same order as the other metaclasses: store the instance, then force
		/// TSessionSprig's initializer.
		/// </summary>
		static MetaTSessionSprig () {
			ch = new TSessionSprig.MetaTSessionSprig();
			RuntimeHelpers.RunClassConstructor(typeof(TSessionSprig).TypeHandle);
		}
		/// <summary>
		/// The parent link comes from TComponentSprig's metaclass type because TSessionSprig
		/// derives from TComponentSprig.
		/// </summary>
		public MetaTSessionSprig () { FInstanceTypeHandle = typeof(TSessionSprig).TypeHandle; FClassParent = TComponentSprig.__n579396ff7e954fc65d7949df.__nb235c1e93c71e7796b98d39c; }
		/// <summary>
		/// There are three overloads: item only, item with an owning sprig, and none. Each passes
		/// its arguments straight to the TSessionSprig constructor with the same parameters.
		/// </summary>
		public override Object __n44d8890f883820620ec58307 (MarshalByRefObject AItem)
		{ return new TSessionSprig(AItem); }
		public override Object __n44d8890f883820620ec58307 (MarshalByRefObject AItem, TSprig AOwner)
		{ return new TSessionSprig(AItem, AOwner); }
		public override Object __n44d8890f883820620ec58307 ()
		{ return new TSessionSprig(); }
	}
}
public partial class TDefaultSessionSprig : TTransientSprig {
	[ComVisible(false)]
	[CLSCompliant(false)]
	public partial class MetaTDefaultSessionSprig : TTransientSprig.__n7a66bf00b8dca44ee4260efa {
		/// <summary>
		/// TDefaultSessionSprig derives from TTransientSprig, so this metaclass extends
		/// TTransientSprig's metaclass type rather than TComponentSprig's.
		/// </summary>
		static MetaTDefaultSessionSprig () {
			ci = new TDefaultSessionSprig.MetaTDefaultSessionSprig();
			RuntimeHelpers.RunClassConstructor(typeof(TDefaultSessionSprig).TypeHandle);
		}
		public MetaTDefaultSessionSprig () { FInstanceTypeHandle = typeof(TDefaultSessionSprig).TypeHandle; FClassParent = TTransientSprig.__n7a66bf00b8dca44ee4260efa.__nb235c1e93c71e7796b98d39c; }
		/// <summary>
		/// Only the item-only and parameterless forms are overridden here; the component sprig
		/// metaclasses also have a form that takes an owning sprig.
		/// </summary>
		public override Object __n44d8890f883820620ec58307 (MarshalByRefObject AItem)
		{ return new TDefaultSessionSprig(AItem); }
		public override Object __n44d8890f883820620ec58307 ()
		{ return new TDefaultSessionSprig(); }
	}
}
public partial class TImpliedSessionSprig : TTransientSprig {
	[ComVisible(false)]
	[CLSCompliant(false)]
	public partial class MetaTImpliedSessionSprig : TTransientSprig.__n7a66bf00b8dca44ee4260efa {
		/// <summary>
		/// Same setup as the other transient sprig metaclasses: store the shared instance, then run
		/// TImpliedSessionSprig's type initializer.
		/// </summary>
		static MetaTImpliedSessionSprig () {
			cj = new TImpliedSessionSprig.MetaTImpliedSessionSprig();
			RuntimeHelpers.RunClassConstructor(typeof(TImpliedSessionSprig).TypeHandle);
		}
		/// <summary>
		/// The parent link comes from TTransientSprig's metaclass type, the same source
		/// TDefaultSessionSprig uses.
		/// </summary>
		public MetaTImpliedSessionSprig () { FInstanceTypeHandle = typeof(TImpliedSessionSprig).TypeHandle; FClassParent = TTransientSprig.__n7a66bf00b8dca44ee4260efa.__nb235c1e93c71e7796b98d39c; }
		public override Object __n44d8890f883820620ec58307 (MarshalByRefObject AItem)
		{ return new TImpliedSessionSprig(AItem); }
		public override Object __n44d8890f883820620ec58307 ()
		{ return new TImpliedSessionSprig(); }
	}
}
public partial class TDatabaseSprig : TComponentSprig {
	[ComVisible(false)]
	[CLSCompliant(false)]
	public partial class MetaTDatabaseSprig : TComponentSprig.__n579396ff7e954fc65d7949df {
		/// <summary>
		/// Stores the shared instance before running TDatabaseSprig's initializer, like every
		/// metaclass here.
		/// </summary>
		static MetaTDatabaseSprig () {
			ck = new TDatabaseSprig.MetaTDatabaseSprig();
			RuntimeHelpers.RunClassConstructor(typeof(TDatabaseSprig).TypeHandle);
		}
		public MetaTDatabaseSprig () { FInstanceTypeHandle = typeof(TDatabaseSprig).TypeHandle; FClassParent = TComponentSprig.__n579396ff7e954fc65d7949df.__nb235c1e93c71e7796b98d39c; }
		/// <summary>
		/// Decides from the parent sprig alone; AClass is never read. The result is true in three
		/// cases: a TSessionSprig whose TSession item's SessionName, passed with "" to
		/// __n5c13c701d68c16d38d30a747, gives a nonzero result; a TImpliedSessionSprig; or a
		/// TDefaultSessionSprig. Any other parent, including null, gives false. Because ||
		/// short-circuits, SessionName is read only after the is test has matched TSessionSprig.
		/// For example, a TSessionSprig parent whose call returns 0 gives false, while a
		/// TImpliedSessionSprig parent gives true with no name check.
		/// </summary>
		public override Boolean PaletteOverTo (TSprig AParent, [TAliasType(typeof(TClass))] __na21253d601aa31a4612b438b AClass)
		{ return (AParent is TSessionSprig && Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747((AParent.Item as TSession).get_SessionName(), "") != 0)
			|| AParent is TImpliedSessionSprig || AParent is TDefaultSessionSprig; }
		/// <summary>
		/// The item-only, item-with-owner and parameterless overloads map one for one onto the
		/// TDatabaseSprig constructors.
		/// </summary>
		public override Object __n44d8890f883820620ec58307 (MarshalByRefObject AItem)
		{ return new TDatabaseSprig(AItem); }
		public override Object __n44d8890f883820620ec58307 (MarshalByRefObject AItem, TSprig AOwner)
		{ return new TDatabaseSprig(AItem, AOwner); }
		public override Object __n44d8890f883820620ec58307 ()
		{ return new TDatabaseSprig(); }
	}
}
public partial class TImpliedDatabaseSprig : TTransientSprig {
	[ComVisible(false)]
	[CLSCompliant(false)]
	public partial class MetaTImpliedDatabaseSprig : TTransientSprig.__n7a66bf00b8dca44ee4260efa {
		/// <summary>
		/// The implied database sprig derives from TTransientSprig, so its metaclass hangs off
		/// TTransientSprig's metaclass type.
		/// </summary>
		static MetaTImpliedDatabaseSprig () {
			cl = new TImpliedDatabaseSprig.MetaTImpliedDatabaseSprig();
			RuntimeHelpers.RunClassConstructor(typeof(TImpliedDatabaseSprig).TypeHandle);
		}
		public MetaTImpliedDatabaseSprig () { FInstanceTypeHandle = typeof(TImpliedDatabaseSprig).TypeHandle; FClassParent = TTransientSprig.__n7a66bf00b8dca44ee4260efa.__nb235c1e93c71e7796b98d39c; }
		/// <summary>
		/// Only the item-only and parameterless factories exist, as with the other transient
		/// sprigs.
		/// </summary>
		public override Object __n44d8890f883820620ec58307 (MarshalByRefObject AItem)
		{ return new TImpliedDatabaseSprig(AItem); }
		public override Object __n44d8890f883820620ec58307 ()
		{ return new TImpliedDatabaseSprig(); }
	}
}
public partial class TBatchMoveSprig : TComponentSprig {
	[ComVisible(false)]
	[CLSCompliant(false)]
	public partial class MetaTBatchMoveSprig : TComponentSprig.__n579396ff7e954fc65d7949df {
		/// <summary>
		/// Builds the shared TBatchMoveSprig metaclass and then forces the outer type's
		/// initializer.
		/// </summary>
		static MetaTBatchMoveSprig () {
			cm = new TBatchMoveSprig.MetaTBatchMoveSprig();
			RuntimeHelpers.RunClassConstructor(typeof(TBatchMoveSprig).TypeHandle);
		}
		/// <summary>
		/// The parent link is read from TComponentSprig's metaclass type, the base of
		/// TBatchMoveSprig.
		/// </summary>
		public MetaTBatchMoveSprig () { FInstanceTypeHandle = typeof(TBatchMoveSprig).TypeHandle; FClassParent = TComponentSprig.__n579396ff7e954fc65d7949df.__nb235c1e93c71e7796b98d39c; }
		public override Object __n44d8890f883820620ec58307 (MarshalByRefObject AItem)
		{ return new TBatchMoveSprig(AItem); }
		/// <summary>
		/// AOwner is passed through untouched to the two-argument TBatchMoveSprig constructor.
		/// </summary>
		public override Object __n44d8890f883820620ec58307 (MarshalByRefObject AItem, TSprig AOwner)
		{ return new TBatchMoveSprig(AItem, AOwner); }
		public override Object __n44d8890f883820620ec58307 ()
		{ return new TBatchMoveSprig(); }
	}
}
public partial class TUpdateSQLSprig : TComponentSprig {
	[ComVisible(false)]
	[CLSCompliant(false)]
	public partial class MetaTUpdateSQLSprig : TComponentSprig.__n579396ff7e954fc65d7949df {
		/// <summary>
		/// Same order here: store the instance first, then run TUpdateSQLSprig's initializer.
		/// </summary>
		static MetaTUpdateSQLSprig () {
			cn = new TUpdateSQLSprig.MetaTUpdateSQLSprig();
			RuntimeHelpers.RunClassConstructor(typeof(TUpdateSQLSprig).TypeHandle);
		}
		/// <summary>
		/// TUpdateSQLSprig derives from TComponentSprig, so the parent link is taken from that
		/// metaclass type.
		/// </summary>
		public MetaTUpdateSQLSprig () { FInstanceTypeHandle = typeof(TUpdateSQLSprig).TypeHandle; FClassParent = TComponentSprig.__n579396ff7e954fc65d7949df.__nb235c1e93c71e7796b98d39c; }
		public override Object __n44d8890f883820620ec58307 (MarshalByRefObject AItem)
		{ return new TUpdateSQLSprig(AItem); }
		/// <summary>
		/// Forwards item and owner unchanged; the item-only and parameterless forms follow.
		/// </summary>
		public override Object __n44d8890f883820620ec58307 (MarshalByRefObject AItem, TSprig AOwner)
		{ return new TUpdateSQLSprig(AItem, AOwner); }
		public override Object __n44d8890f883820620ec58307 ()
		{ return new TUpdateSQLSprig(); }
	}
}
internal partial class TAliasNameProperty : FldProp.TDBStringProperty {
	[ComVisible(false)]
	[CLSCompliant(false)]
	protected internal partial class MetaTAliasNameProperty : FldProp.TDBStringProperty.__na871c5002a6046fdd953b105 {
		/// <summary>
		/// The name property editor metaclasses from here on share one shape: a shared instance,
		/// the outer initializer run after it, and a factory taking a designer and property count.
		/// </summary>
		static MetaTAliasNameProperty () {
			co = new TAliasNameProperty.MetaTAliasNameProperty();
			RuntimeHelpers.RunClassConstructor(typeof(TAliasNameProperty).TypeHandle);
		}
		/// <summary>
		/// FClassParent is read from FldProp.TDBStringProperty's metaclass type, the common base of
		/// the alias, driver, session, database, table and procedure name editors.
		/// </summary>
		public MetaTAliasNameProperty () { FInstanceTypeHandle = typeof(TAliasNameProperty).TypeHandle; FClassParent = FldProp.TDBStringProperty.__na871c5002a6046fdd953b105.__nb235c1e93c71e7796b98d39c; }
		/// <summary>
		/// APropCount is forwarded untouched; zero or negative counts are not filtered here.
		/// </summary>
		public override Object __n44d8890f883820620ec58307 ([In] IDesigner ADesigner, Int32 APropCount)
		{ return new TAliasNameProperty(ADesigner, APropCount); }
	}
}
internal partial class TDriverNameProperty : FldProp.TDBStringProperty {
	[ComVisible(false)]
	[CLSCompliant(false)]
	protected internal partial class MetaTDriverNameProperty : FldProp.TDBStringProperty.__na871c5002a6046fdd953b105 {
		/// <summary>
		/// Stores the TDriverNameProperty metaclass before forcing that class's type initializer.
		/// </summary>
		static MetaTDriverNameProperty () {
			cp = new TDriverNameProperty.MetaTDriverNameProperty();
			RuntimeHelpers.RunClassConstructor(typeof(TDriverNameProperty).TypeHandle);
		}
		public MetaTDriverNameProperty () { FInstanceTypeHandle = typeof(TDriverNameProperty).TypeHandle; FClassParent = FldProp.TDBStringProperty.__na871c5002a6046fdd953b105.__nb235c1e93c71e7796b98d39c; }
		/// <summary>
		/// Builds a TDriverNameProperty from the designer and property count exactly as given.
		/// </summary>
		public override Object __n44d8890f883820620ec58307 ([In] IDesigner ADesigner, Int32 APropCount)
		{ return new TDriverNameProperty(ADesigner, APropCount); }
	}
}
internal partial class TSessionNameProperty : FldProp.TDBStringProperty {
	[ComVisible(false)]
	[CLSCompliant(false)]
	protected internal partial class MetaTSessionNameProperty : FldProp.TDBStringProperty.__na871c5002a6046fdd953b105 {
		/// <summary>
		/// Same setup for TSessionNameProperty: instance stored first, outer initializer second.
		/// </summary>
		static MetaTSessionNameProperty () {
			cq = new TSessionNameProperty.MetaTSessionNameProperty();
			RuntimeHelpers.RunClassConstructor(typeof(TSessionNameProperty).TypeHandle);
		}
		public MetaTSessionNameProperty () { FInstanceTypeHandle = typeof(TSessionNameProperty).TypeHandle; FClassParent = FldProp.TDBStringProperty.__na871c5002a6046fdd953b105.__nb235c1e93c71e7796b98d39c; }
		/// <summary>
		/// Designer and count go straight to the TSessionNameProperty constructor.
		/// </summary>
		public override Object __n44d8890f883820620ec58307 ([In] IDesigner ADesigner, Int32 APropCount)
		{ return new TSessionNameProperty(ADesigner, APropCount); }
	}
}
internal partial class TDatabaseNameProperty : FldProp.TDBStringProperty {
	[ComVisible(false)]
	[CLSCompliant(false)]
	protected internal partial class MetaTDatabaseNameProperty : FldProp.TDBStringProperty.__na871c5002a6046fdd953b105 {
		/// <summary>
		/// Stores the TDatabaseNameProperty metaclass before running the outer type's initializer.
		/// </summary>
		static MetaTDatabaseNameProperty () {
			cr = new TDatabaseNameProperty.MetaTDatabaseNameProperty();
			RuntimeHelpers.RunClassConstructor(typeof(TDatabaseNameProperty).TypeHandle);
		}
		public MetaTDatabaseNameProperty () { FInstanceTypeHandle = typeof(TDatabaseNameProperty).TypeHandle; FClassParent = FldProp.TDBStringProperty.__na871c5002a6046fdd953b105.__nb235c1e93c71e7796b98d39c; }
		/// <summary>
		/// No argument checks; the TDatabaseNameProperty constructor receives the values as passed.
		/// </summary>
		public override Object __n44d8890f883820620ec58307 ([In] IDesigner ADesigner, Int32 APropCount)
		{ return new TDatabaseNameProperty(ADesigner, APropCount); }
	}
}
internal partial class TTableNameProperty : FldProp.TDBStringProperty {
	[ComVisible(false)]
	[CLSCompliant(false)]
	protected internal partial class MetaTTableNameProperty : FldProp.TDBStringProperty.__na871c5002a6046fdd953b105 {
		/// <summary>
		/// Stores the shared instance, then forces TTableNameProperty's initializer.
		/// </summary>
		static MetaTTableNameProperty () {
			cs = new TTableNameProperty.MetaTTableNameProperty();
			RuntimeHelpers.RunClassConstructor(typeof(TTableNameProperty).TypeHandle);
		}
		public MetaTTableNameProperty () { FInstanceTypeHandle = typeof(TTableNameProperty).TypeHandle; FClassParent = FldProp.TDBStringProperty.__na871c5002a6046fdd953b105.__nb235c1e93c71e7796b98d39c; }
		/// <summary>
		/// Forwards to the two-argument TTableNameProperty constructor.
		/// </summary>
		public override Object __n44d8890f883820620ec58307 ([In] IDesigner ADesigner, Int32 APropCount)
		{ return new TTableNameProperty(ADesigner, APropCount); }
	}
}
internal partial class TProcedureNameProperty : FldProp.TDBStringProperty {
	[ComVisible(false)]
	[CLSCompliant(false)]
	protected internal partial class MetaTProcedureNameProperty : FldProp.TDBStringProperty.__na871c5002a6046fdd953b105 {
		/// <summary>
		/// Same two-step setup for TProcedureNameProperty.
		/// </summary>
		static MetaTProcedureNameProperty () {
			ct = new TProcedureNameProperty.MetaTProcedureNameProperty();
			RuntimeHelpers.RunClassConstructor(typeof(TProcedureNameProperty).TypeHandle);
		}
		public MetaTProcedureNameProperty () { FInstanceTypeHandle = typeof(TProcedureNameProperty).TypeHandle; FClassParent = FldProp.TDBStringProperty.__na871c5002a6046fdd953b105.__nb235c1e93c71e7796b98d39c; }
		/// <summary>
		/// Creates a TProcedureNameProperty from the designer and property count, unchanged.
		/// </summary>
		public override Object __n44d8890f883820620ec58307 ([In] IDesigner ADesigner, Int32 APropCount)
		{ return new TProcedureNameProperty(ADesigner, APropCount); }
	}
}
internal partial class TQueryParamsProperty : ColnEdit.TCollectionProperty {
	[ComVisible(false)]
	[CLSCompliant(false)]
	protected internal partial class MetaTQueryParamsProperty : ColnEdit.TCollectionProperty.__n352c07fc216ea53c0f43e29b {
		/// <summary>
		/// TQueryParamsProperty and TStoredProcParamsProperty derive from
		/// ColnEdit.TCollectionProperty, so their metaclasses extend that editor's metaclass type
		/// and link to it.
		/// </summary>
		static MetaTQueryParamsProperty () {
			cu = new TQueryParamsProperty.MetaTQueryParamsProperty();
			RuntimeHelpers.RunClassConstructor(typeof(TQueryParamsProperty).TypeHandle);
		}
		public MetaTQueryParamsProperty () { FInstanceTypeHandle = typeof(TQueryParamsProperty).TypeHandle; FClassParent = ColnEdit.TCollectionProperty.__n352c07fc216ea53c0f43e29b.__nb235c1e93c71e7796b98d39c; }
		/// <summary>
		/// Creates the query parameters editor with the designer and count passed in.
		/// </summary>
		public override Object __n44d8890f883820620ec58307 ([In] IDesigner ADesigner, Int32 APropCount)
		{ return new TQueryParamsProperty(ADesigner, APropCount); }
	}
}
internal partial class TStoredProcParamsProperty : ColnEdit.TCollectionProperty {
	[ComVisible(false)]
	[CLSCompliant(false)]
	protected internal partial class MetaTStoredProcParamsProperty : ColnEdit.TCollectionProperty.__n352c07fc216ea53c0f43e29b {
		/// <summary>
		/// Instance first, then TStoredProcParamsProperty's initializer, matching the query
		/// parameters metaclass.
		/// </summary>
		static MetaTStoredProcParamsProperty () {
			cv = new TStoredProcParamsProperty.MetaTStoredProcParamsProperty();
			RuntimeHelpers.RunClassConstructor(typeof(TStoredProcParamsProperty).TypeHandle);
		}
		public MetaTStoredProcParamsProperty () { FInstanceTypeHandle = typeof(TStoredProcParamsProperty).TypeHandle; FClassParent = ColnEdit.TCollectionProperty.__n352c07fc216ea53c0f43e29b.__nb235c1e93c71e7796b98d39c; }
		/// <summary>
		/// Forwards unchanged to the TStoredProcParamsProperty constructor.
		/// </summary>
		public override Object __n44d8890f883820620ec58307 ([In] IDesigner ADesigner, Int32 APropCount)
		{ return new TStoredProcParamsProperty(ADesigner, APropCount); }
	}
}
internal partial class TIndexFilesProperty : DesignEditors.TPropertyEditor {
	[ComVisible(false)]
	[CLSCompliant(false)]
	protected internal partial class MetaTIndexFilesProperty : DesignEditors.TPropertyEditor.__n669fd21aba9707c2e809415d {
		/// <summary>
		/// TIndexFilesProperty derives straight from DesignEditors.TPropertyEditor, so this
		/// metaclass sits one level below the generic property editor metaclass.
		/// </summary>
		static MetaTIndexFilesProperty () {
			cw = new TIndexFilesProperty.MetaTIndexFilesProperty();
			RuntimeHelpers.RunClassConstructor(typeof(TIndexFilesProperty).TypeHandle);
		}
		/// <summary>
		/// The parent link is read from DesignEditors.TPropertyEditor's metaclass type.
		/// </summary>
		public MetaTIndexFilesProperty () { FInstanceTypeHandle = typeof(TIndexFilesProperty).TypeHandle; FClassParent = DesignEditors.TPropertyEditor.__n669fd21aba9707c2e809415d.__nb235c1e93c71e7796b98d39c; }
		public override Object __n44d8890f883820620ec58307 ([In] IDesigner ADesigner, Int32 APropCount)
		{ return new TIndexFilesProperty(ADesigner, APropCount); }
	}
}
internal partial class TDBDataSetEditor : FldProp.TDataSetEditor {
	[ComVisible(false)]
	[CLSCompliant(false)]
	protected internal partial class MetaTDBDataSetEditor : FldProp.TDataSetEditor.DataSetEditorFactory {
		/// <summary>
		/// MetaTTableEditor, MetaTQueryEditor and MetaTStoredProcEditor copy the value stored here
		/// into FClassParent. Their parent links therefore depend on this static constructor having
		/// run before their instance constructors.
		/// </summary>
		static MetaTDBDataSetEditor () {
			cx = new TDBDataSetEditor.MetaTDBDataSetEditor();
			RuntimeHelpers.RunClassConstructor(typeof(TDBDataSetEditor).TypeHandle);
		}
		/// <summary>
		/// Unlike most metaclasses here, the parent link is DataSetEditorFactory.ClassValue, taken
		/// from the factory type this metaclass extends.
		/// </summary>
		public MetaTDBDataSetEditor () { FInstanceTypeHandle = typeof(TDBDataSetEditor).TypeHandle; FClassParent = FldProp.TDataSetEditor.DataSetEditorFactory.ClassValue; }
		/// <summary>
		/// The dataset editor factories take a component and a designer and pass both to the outer
		/// constructor as given.
		/// </summary>
		public override Object __n44d8890f883820620ec58307 (Component AComponent, IDesigner ADesigner)
		{ return new TDBDataSetEditor(AComponent, ADesigner); }
	}
}
internal partial class TBDEDesigner : DSDesign.TDSDesigner {
	[ComVisible(false)]
	[CLSCompliant(false)]
	protected internal partial class MetaTBDEDesigner : DSDesign.TDSDesigner.DSDesignerRegistration {
		/// <summary>
		/// Stores the TBDEDesigner metaclass, then forces TBDEDesigner's type initializer.
		/// </summary>
		static MetaTBDEDesigner () {
			cy = new TBDEDesigner.MetaTBDEDesigner();
			RuntimeHelpers.RunClassConstructor(typeof(TBDEDesigner).TypeHandle);
		}
		/// <summary>
		/// The parent link comes from DSDesignerRegistration.ClassValue, the registration type this
		/// metaclass extends.
		/// </summary>
		public MetaTBDEDesigner () { FInstanceTypeHandle = typeof(TBDEDesigner).TypeHandle; FClassParent = DSDesign.TDSDesigner.DSDesignerRegistration.ClassValue; }
		/// <summary>
		/// The only factory in this file named CreateInstance; it builds the designer from the
		/// dataset alone.
		/// </summary>
		public override Object CreateInstance (TDataSet DataSet)
		{ return new TBDEDesigner(DataSet); }
	}
}
internal partial class TTableEditor : TDBDataSetEditor {
	[ComVisible(false)]
	[CLSCompliant(false)]
	protected internal partial class MetaTTableEditor : TDBDataSetEditor.MetaTDBDataSetEditor {
		/// <summary>
		/// Same setup for TTableEditor, whose metaclass extends MetaTDBDataSetEditor instead of a
		/// base-library factory type.
		/// </summary>
		static MetaTTableEditor () {
			cz = new TTableEditor.MetaTTableEditor();
			RuntimeHelpers.RunClassConstructor(typeof(TTableEditor).TypeHandle);
		}
		/// <summary>
		/// The parent is the value MetaTDBDataSetEditor's static constructor placed in cx, because
		/// TTableEditor derives from TDBDataSetEditor.
		/// </summary>
		public MetaTTableEditor () { FInstanceTypeHandle = typeof(TTableEditor).TypeHandle; FClassParent = TDBDataSetEditor.MetaTDBDataSetEditor.cx; }
		/// <summary>
		/// Passes component and designer unchanged to the TTableEditor constructor.
		/// </summary>
		public override Object __n44d8890f883820620ec58307 (Component AComponent, IDesigner ADesigner)
		{ return new TTableEditor(AComponent, ADesigner); }
	}
}
internal partial class TDatabaseEditor : DesignEditors.TComponentEditor {
	[ComVisible(false)]
	[CLSCompliant(false)]
	protected internal partial class MetaTDatabaseEditor : DesignEditors.TComponentEditor.__nfce92e2b12d353066a465689 {
		/// <summary>
		/// Stores the TDatabaseEditor metaclass, then runs the outer initializer.
		/// </summary>
		static MetaTDatabaseEditor () {
			da = new TDatabaseEditor.MetaTDatabaseEditor();
			RuntimeHelpers.RunClassConstructor(typeof(TDatabaseEditor).TypeHandle);
		}
		/// <summary>
		/// TDatabaseEditor derives from DesignEditors.TComponentEditor, so the parent link is read
		/// from that editor's metaclass type.
		/// </summary>
		public MetaTDatabaseEditor () { FInstanceTypeHandle = typeof(TDatabaseEditor).TypeHandle; FClassParent = DesignEditors.TComponentEditor.__nfce92e2b12d353066a465689.__nb235c1e93c71e7796b98d39c; }
		/// <summary>
		/// Builds a TDatabaseEditor for the given component and designer.
		/// </summary>
		public override Object __n44d8890f883820620ec58307 (Component AComponent, IDesigner ADesigner)
		{ return new TDatabaseEditor(AComponent, ADesigner); }
	}
}
internal partial class TBatchMoveEditor : DesignEditors.TDefaultEditor {
	[ComVisible(false)]
	[CLSCompliant(false)]
	protected internal partial class MetaTBatchMoveEditor : DesignEditors.TDefaultEditor.__nf1fa68e3a089feab30addd2b {
		/// <summary>
		/// Same two steps for TBatchMoveEditor: store the instance, then force its initializer.
		/// </summary>
		static MetaTBatchMoveEditor () {
			db = new TBatchMoveEditor.MetaTBatchMoveEditor();
			RuntimeHelpers.RunClassConstructor(typeof(TBatchMoveEditor).TypeHandle);
		}
		/// <summary>
		/// The parent link is read from DesignEditors.TDefaultEditor's metaclass type, the base of
		/// TBatchMoveEditor.
		/// </summary>
		public MetaTBatchMoveEditor () { FInstanceTypeHandle = typeof(TBatchMoveEditor).TypeHandle; FClassParent = DesignEditors.TDefaultEditor.__nf1fa68e3a089feab30addd2b.__nb235c1e93c71e7796b98d39c; }
		/// <summary>
		/// Forwards component and designer as given.
		/// </summary>
		public override Object __n44d8890f883820620ec58307 (Component AComponent, IDesigner ADesigner)
		{ return new TBatchMoveEditor(AComponent, ADesigner); }
	}
}
internal partial class TQueryEditor : TDBDataSetEditor {
	[ComVisible(false)]
	[CLSCompliant(false)]
	protected internal partial class MetaTQueryEditor : TDBDataSetEditor.MetaTDBDataSetEditor {
		/// <summary>
		/// TQueryEditor's metaclass also extends MetaTDBDataSetEditor.
		/// </summary>
		static MetaTQueryEditor () {
			dc = new TQueryEditor.MetaTQueryEditor();
			RuntimeHelpers.RunClassConstructor(typeof(TQueryEditor).TypeHandle);
		}
		/// <summary>
		/// Like the table editor, the parent is the value held in MetaTDBDataSetEditor's cx.
		/// </summary>
		public MetaTQueryEditor () { FInstanceTypeHandle = typeof(TQueryEditor).TypeHandle; FClassParent = TDBDataSetEditor.MetaTDBDataSetEditor.cx; }
		public override Object __n44d8890f883820620ec58307 (Component AComponent, IDesigner ADesigner)
		{ return new TQueryEditor(AComponent, ADesigner); }
	}
}
internal partial class TStoredProcEditor : TDBDataSetEditor {
	[ComVisible(false)]
	[CLSCompliant(false)]
	protected internal partial class MetaTStoredProcEditor : TDBDataSetEditor.MetaTDBDataSetEditor {
		/// <summary>
		/// Stores the TStoredProcEditor metaclass, then runs the outer type's initializer.
		/// </summary>
		static MetaTStoredProcEditor () {
			dd = new TStoredProcEditor.MetaTStoredProcEditor();
			RuntimeHelpers.RunClassConstructor(typeof(TStoredProcEditor).TypeHandle);
		}
		/// <summary>
		/// Shares the MetaTDBDataSetEditor parent link with the table and query editors.
		/// </summary>
		public MetaTStoredProcEditor () { FInstanceTypeHandle = typeof(TStoredProcEditor).TypeHandle; FClassParent = TDBDataSetEditor.MetaTDBDataSetEditor.cx; }
		public override Object __n44d8890f883820620ec58307 (Component AComponent, IDesigner ADesigner)
		{ return new TStoredProcEditor(AComponent, ADesigner); }
	}
}
internal partial class TUpdateSQLEditor : DesignEditors.TComponentEditor {
	[ComVisible(false)]
	[CLSCompliant(false)]
	protected internal partial class MetaTUpdateSQLEditor : DesignEditors.TComponentEditor.__nfce92e2b12d353066a465689 {
		/// <summary>
		/// Same setup for TUpdateSQLEditor, which derives from DesignEditors.TComponentEditor.
		/// </summary>
		static MetaTUpdateSQLEditor () {
			de = new TUpdateSQLEditor.MetaTUpdateSQLEditor();
			RuntimeHelpers.RunClassConstructor(typeof(TUpdateSQLEditor).TypeHandle);
		}
		/// <summary>
		/// The parent link is read from TComponentEditor's metaclass type, the same source
		/// TDatabaseEditor uses.
		/// </summary>
		public MetaTUpdateSQLEditor () { FInstanceTypeHandle = typeof(TUpdateSQLEditor).TypeHandle; FClassParent = DesignEditors.TComponentEditor.__nfce92e2b12d353066a465689.__nb235c1e93c71e7796b98d39c; }
		/// <summary>
		/// Creates the editor from the component and designer without any checks.
		/// </summary>
		public override Object __n44d8890f883820620ec58307 (Component AComponent, IDesigner ADesigner)
		{ return new TUpdateSQLEditor(AComponent, ADesigner); }
	}
}
}
