/*
 * Defines the dataset helper types: a designer that closes and later reopens a dataset around
 * design-time changes, lazily built and locked name lists of a dataset's fields, a collection of
 * check constraints, and a parameter collection. TParams reads its items from a versioned binary
 * stream, gets and sets values by one name or by a ';'-separated list of names, and rewrites SQL
 * so that each ':name' becomes '?' while it optionally creates a parameter for each name.
 * TFlatList keeps its string list locked except while Update rebuilds it, so only the subclass's
 * UpdateList can fill it. Each type's static constructor first runs Unit's class constructor.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Variants;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.RTLConsts;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.TypInfo;
using Elrevia.Vcl.Contnrs;
using Elrevia.Vcl.DBConsts;


namespace Elrevia.Vcl.Db {
#region Generated Types

#region Forward Types

	public partial class TDataSetDesigner : IDisposable {
		/// <summary>
		/// Records whether the dataset was open when BeginDesign ran, so that EndDesign reopens
		/// only a dataset it closed itself.
		/// </summary>
		internal bool WasActive;
		protected internal bool Disposed_;
		
#region Construction and Destruction
		/// <summary>
		/// Stores the dataset that the DataSet property returns and sets a member on that dataset
		/// to this designer; Dispose clears that member again.
		/// </summary>
		public TDataSetDesigner(TDataSet DataSet) {
			a = DataSet;
			a.fy = this;
		}
		
		/// <summary>
		/// The Disposed_ guard makes a second call do nothing, so the dataset member is cleared
		/// only once.
		/// </summary>
		public virtual void Dispose() {
			if (!Disposed_)
			{
				a.fy = null;
				Disposed_ = true;
			}
		}
#endregion
		/// <summary>
		/// Must be paired with EndDesign, because DisableControls here is balanced only by the
		/// EnableControls calls there; an open dataset is set inactive and its cursor is closed.
		/// </summary>
		public void BeginDesign() {
			a.DisableControls();
			WasActive = a.Active;
			if (WasActive)
			{
				a.SetState(TDataSetState.dsInactive);
				a.CloseCursor();
			}
		}
		
		public virtual void DataEvent(TDataEvent Event, object Info) {
		}
		
		/// <summary>
		/// Reopens the cursor and returns to browse state only if BeginDesign closed it, then
		/// resets WasActive and re-enables controls.
		/// </summary>
		public void EndDesign() {
			if (WasActive)
			{
				try
				{
					a.OpenCursor(false);
					a.SetState(TDataSetState.dsBrowse);
				}
				catch (System.Exception ex)
				{
					// A non-Exception object thrown from another language arrives wrapped, so the
					// inner object is unwrapped and stored in a static before cleanup.
					object E = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
					Elrevia.Delphi.System.Unit.__n27183e02080b4dd4d85181a9 = E;
					a.EnableControls();
					a.SetState(TDataSetState.dsInactive);
					a.CloseCursor();
					// Controls were already re-enabled and the dataset left inactive and closed,
					// so the rethrow skips the normal EnableControls below and the count stays
					// balanced.
					throw;
				}
			}
			WasActive = false;
			a.EnableControls();
		}
		
		[Browsable(false)]
		public TDataSet DataSet {
			get { return a; }
		}
		
		/// <summary>
		/// These members forward TObject-style class queries to TObjectHelper, with the static ones
		/// casting the class reference they receive.
		/// </summary>
		public void Free() { TObjectHelper.Free(this); }
		[return: TAliasType(typeof(TClass))]
		public ClassReference ClassType() { return TObjectHelper.ClassType(this); }
		public static string ClassName(DataSetDesignerFactory Self) { return TObjectHelper.ClassName((ClassReference)Self); }
		public static bool ClassNameIs(DataSetDesignerFactory Self, [In] string Name) { return TObjectHelper.ClassNameIs((ClassReference)Self, Name); }
		[return: TAliasType(typeof(TClass))]
		public static ClassReference ClassParent(DataSetDesignerFactory Self) { return TObjectHelper.ClassParent((ClassReference)Self); }
		public static System.Type ClassInfo(DataSetDesignerFactory Self) { return TObjectHelper.ClassInfo((ClassReference)Self); }
		public static bool InheritsFrom(DataSetDesignerFactory Self, ClassReference AClass) { return TObjectHelper.InheritsFrom((ClassReference)Self, AClass); }
		public static System.Reflection.MemberInfo MethodAddress(DataSetDesignerFactory Self, [In] string AName) { return TObjectHelper.MethodAddress((ClassReference)Self, AName); }
		public static string MethodName(DataSetDesignerFactory Self, System.Reflection.MemberInfo ACode) { return TObjectHelper.MethodName((ClassReference)Self, ACode); }
		public object FieldAddress([In] string AName) { return TObjectHelper.FieldAddress(this, AName); }
		public void Dispatch(ref object Message) { TObjectHelper.Dispatch(this, ref Message); }
		static TDataSetDesigner() { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
	}
	
	public partial class TLookupList : TObjectList {
		
#region Methods
		/// <summary>
		/// Each key/value pair is wrapped in a new TLookupListEntry; whether the list frees entries
		/// depends on the AOwnsObjects flag given to the constructor.
		/// </summary>
		public void Add([In, Variant] object AKey, [In, Variant] object AValue) {
			TLookupListEntry pair = new TLookupListEntry(AKey, AValue);
			Add(pair);
		}
#endregion
		static TLookupList() { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
		public TLookupList() : base() {}
		public TLookupList(bool AOwnsObjects) : base(AOwnsObjects) {}
	}
	
	public partial class TLookupListEntry {
		/// <summary>
		/// Hold the key and value exactly as given to the constructor; the Key and Value properties
		/// read and write these fields directly.
		/// </summary>
		internal object KeyStore;
		internal object ValueStore;
		
#region Properties
		[Browsable(false)]
		public object Key {
			[return: Variant]
			get { return KeyStore; }
			[param: Variant]
			set { KeyStore = value;}
		}
		
		[Browsable(false)]
		public object Value {
			[return: Variant]
			get { return ValueStore; }
			[param: Variant]
			set { ValueStore = value;}
		}
		
#endregion
#region Construction and Destruction
		public TLookupListEntry([In, Variant] object AKey, [In, Variant] object AValue) {
			KeyStore = AKey;
			ValueStore = AValue;
		}
		
#endregion
		public void Free() { TObjectHelper.Free(this); }
		[return: TAliasType(typeof(TClass))]
		public ClassReference ClassType() { return TObjectHelper.ClassType(this); }
		public static string ClassName(LookupEntryMetaType Self) { return TObjectHelper.ClassName((ClassReference)Self); }
		public static bool ClassNameIs(LookupEntryMetaType Self, [In] string Name) { return TObjectHelper.ClassNameIs((ClassReference)Self, Name); }
		[return: TAliasType(typeof(TClass))]
		public static ClassReference ClassParent(LookupEntryMetaType Self) { return TObjectHelper.ClassParent((ClassReference)Self); }
		public static System.Type ClassInfo(LookupEntryMetaType Self) { return TObjectHelper.ClassInfo((ClassReference)Self); }
		public static bool InheritsFrom(LookupEntryMetaType Self, ClassReference AClass) { return TObjectHelper.InheritsFrom((ClassReference)Self, AClass); }
		public static System.Reflection.MemberInfo MethodAddress(LookupEntryMetaType Self, [In] string AName) { return TObjectHelper.MethodAddress((ClassReference)Self, AName); }
		public static string MethodName(LookupEntryMetaType Self, System.Reflection.MemberInfo ACode) { return TObjectHelper.MethodName((ClassReference)Self, ACode); }
		public object FieldAddress([In] string AName) { return TObjectHelper.FieldAddress(this, AName); }
		public void Dispatch(ref object Message) { TObjectHelper.Dispatch(this, ref Message); }
		static TLookupListEntry() { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
	}

#endregion
#region Forward Classes

	/// <summary>
	/// Alias descriptor whose GetOriginalType reports the nested TDataSet.DataSetClass type.
	/// </summary>
	public class TDataSetClass : TAliasTypeBase {
		public TDataSetClass() : base() {}
		public System.Type GetOriginalType() { return typeof(TDataSet.DataSetClass); }
	}

#endregion
#region Classes

#region TFlatList
	
	public abstract partial class TFlatList : TStringList {
		/// <summary>
		/// True at all times except inside Update; ListChanging raises a database error for any
		/// change made while it is set.
		/// </summary>
		internal bool LockedFlag;
		internal bool UpdatedFlag;
		
#region Methods
		protected internal abstract void UpdateList();
		/// <summary>
		/// Wired to OnChanging by the constructor, so Add, Clear or Delete from outside Update
		/// fails with a read-only-property error.
		/// </summary>
		protected internal void ListChanging(object Sender) {
			if (Locked)
				Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SReadOnlyProperty"), DataSet);
		}
		
		/// <summary>
		/// Builds the list first if needed, then looks the name up with IndexOf; a missing name
		/// raises a field-not-found error when MustExist is set, otherwise null is returned.
		/// </summary>
		protected internal object FindItem([In] string Name, bool MustExist) {
			if (!Updated)
				Update();
			int i = IndexOf(Name);
			if (i > -1)
				return GetObject(i);
			else
			{
				if (MustExist)
					Unit.DatabaseErrorFmt(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(DBConsts.Unit), "Elrevia.Vcl.DBConsts:SFieldNotFound"), new object[] {Name}, DataSet);
				return null;
			}
		}
		
		/// <summary>
		/// If UpdateList throws, UpdatedFlag stays false and the list is relocked, so the next
		/// access retries the rebuild.
		/// </summary>
		public void Update() {
			if (!Updated)
			{
				// Unlocking is needed before Clear, because Clear and the adds in UpdateList fire
				// OnChanging.
				Locked = false;
				BeginUpdate();
				try
				{
					Clear();
					UpdateList();
					UpdatedFlag = true;
				}
				finally
				{
					EndUpdate();
					Locked = true;
				}
			}
		}
		
#endregion
		/// <summary>
		/// Reading Count triggers the lazy build, so a fresh list never reports zero merely because
		/// it was not filled yet.
		/// </summary>
		protected internal override int GetCount() {
			if (!Updated)
				Update();
			return base.GetCount();
		}
		
		protected internal virtual bool GetUpdated() { return UpdatedFlag; }
		
		[Browsable(false)]
		public TDataSet DataSet {
			get { return a; }
		}
		
#region Properties
		protected internal bool Updated {
			get { return GetUpdated(); }
			set { UpdatedFlag = value;}
		}
		
		protected internal bool Locked {
			get { return LockedFlag; }
			set { LockedFlag = value;}
		}
		
#endregion
#region Construction and Destruction
		public TFlatList(TDataSet ADataSet) : base() {
			a = ADataSet;
			// The handler is set before the list is locked, so any outside change after
			// construction is rejected.
			base.OnChanging = new TNotifyEvent(ListChanging);
			LockedFlag = true;
		}

#endregion
		static TFlatList() { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
	}

#endregion
#region TFieldList
	
	public partial class TFieldList : TFlatList {
		internal TField GetFieldAt([In] int Index) {
			if (!Updated)
				Update();
			return get_Objects(Index) as TField;
		}
		
		/// <summary>
		/// Rebuilds the list from the dataset's fields, with each item's text set to the field's
		/// FullName.
		/// </summary>
		protected internal override void UpdateList() { AddFieldsTo(this, DataSet.fj);}
		
		/// <summary>
		/// Walks depth-first: each nested field is added right after its parent, so for an object
		/// field P with children A and B the order is P, A, B.
		/// </summary>
		private static void AddFieldsTo([In] TFieldList FieldList, [In] TFields Fields) {
			int count = ((TList)Fields.ho).Count;
			for (int i = 0; i < count; i++)
			{
				TField o = Fields[i];
				FieldList.AddObject(o.FullName, o);
				TFieldType e = o.DataType;
				// Field types from ftADT up to, but not including, ftReference are cast to
				// TObjectField and their child fields are added recursively.
				if (e >= TFieldType.ftADT && e < TFieldType.ftReference)
					AddFieldsTo(FieldList, (o as TObjectField).b);
			}
		}
		
		/// <summary>
		/// FieldByName raises when the name is absent; Find returns null instead.
		/// </summary>
		public TField FieldByName([In] string Name) { return (TField)FindItem(Name, true);}
		public TField Find([In] string Name) { return (TField)FindItem(Name, false);}
		
		[Browsable(false)]
		public TField get_Fields(int Index) => GetFieldAt(Index);

		public TField this[int Index] {
			get { return GetFieldAt(Index); }
		}
		
		static TFieldList() { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
		public TFieldList(TDataSet ADataSet) : base(ADataSet) {}
	}

#endregion
#region TCheckConstraints
	
	public partial class TCheckConstraints : TCollection {
		internal MarshalByRefObject OwnerRef;
		/// <summary>
		/// The as-cast yields null for an item that is not a TCheckConstraint rather than throwing.
		/// </summary>
		internal TCheckConstraint GetCheckConstraint([In] int Index) { return GetItem(Index) as TCheckConstraint;}
		internal void SetCheckConstraint([In] int Index, TCheckConstraint Value) { SetItem(Index, Value);}
		
#region Methods
		protected internal override MarshalByRefObject GetOwner() { return OwnerRef; }
		
		public TCheckConstraint Add() { return base.Add() as TCheckConstraint;}
		
#endregion
		[Browsable(false)]
		public new TCheckConstraint get_Items(int Index) => GetCheckConstraint(Index);
		public void set_Items(int Index, TCheckConstraint Value) => SetCheckConstraint(Index, Value);

		public TCheckConstraint this[int Index] {
			get { return GetCheckConstraint(Index); }
			set { SetCheckConstraint(Index, value); }
		}
		
		static TCheckConstraints() { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
		/// <summary>
		/// Items are created from the TCheckConstraint class reference, and the given owner is what
		/// GetOwner returns.
		/// </summary>
		public TCheckConstraints(MarshalByRefObject Owner) : base(TCheckConstraint.CheckConstraintFactory.CheckConstraintClassRef) { OwnerRef = Owner;}
	}

#endregion
#region TCheckConstraint
	
	public partial class TCheckConstraint : TCollectionItem {
		internal string ImportedConstraintValue;
		internal string CustomConstraintValue;
		internal string ErrorMessageValue;
		internal bool FromDictionaryFlag;
		
#region Methods
		internal void SetImportedConstraint([In] string Value) {
			// The value is stored and Changed(true) is called only when the comparison helper
			// returns nonzero, so assigning an equal value raises no change notification.
			if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(ImportedConstraint, Value) != 0)
			{
				ImportedConstraintValue = Value;
				Changed(true);
			}
		}
		
		internal void SetCustomConstraint([In] string Value) {
			if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(CustomConstraint, Value) != 0)
			{
				CustomConstraintValue = Value;
				Changed(true);
			}
		}
		
		internal void SetErrorMessage([In] string Value) {
			if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(ErrorMessage, Value) != 0)
			{
				ErrorMessageValue = Value;
				Changed(true);
			}
		}
		
		/// <summary>
		/// Falls back from ImportedConstraint to CustomConstraint to the base display name, each
		/// time the comparison with an empty string reports equal.
		/// </summary>
		protected internal override string GetDisplayName() {
			string s;
			s = ImportedConstraint;
			if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(s, "") == 0)
				s = CustomConstraint;
			if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(s, "") == 0)
				s = base.GetDisplayName();
			return s;
		}
		
		/// <summary>
		/// Copying through the properties runs the setters, so each value that differs fires
		/// Changed(true).
		/// </summary>
		public override void Assign(MarshalByRefObject Source) {
			if (Source is TCheckConstraint)
			{
				ImportedConstraint = (Source as TCheckConstraint).ImportedConstraint;
				CustomConstraint = (Source as TCheckConstraint).CustomConstraint;
				ErrorMessage = (Source as TCheckConstraint).ErrorMessage;
			}
			else
				base.Assign(Source);
		}
		
#endregion
#region Properties
		[Browsable(true)]
		public string CustomConstraint {
			get { return CustomConstraintValue; }
			[param: In]
			set { SetCustomConstraint(value);}
		}
		
		[Browsable(true)]
		public string ErrorMessage {
			get { return ErrorMessageValue; }
			[param: In]
			set { SetErrorMessage(value);}
		}
		
		[Browsable(true)]
		public bool FromDictionary {
			get { return FromDictionaryFlag; }
			set { FromDictionaryFlag = value;}
		}
		
		[Browsable(true)]
		public string ImportedConstraint {
			get { return ImportedConstraintValue; }
			[param: In]
			set { SetImportedConstraint(value);}
		}
		
#endregion
#region Construction and Destruction
		static TCheckConstraint() { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
		public TCheckConstraint(TCollection Collection) : base(Collection) {}
#endregion
	}

#endregion
#region TParams
	
	public partial class TParams : TCollection {
		/// <summary>
		/// Passed to VarArrayCreate as the element type of the array GetParamValue builds.
		/// </summary>
		private const int VarVariant = 12;
		internal MarshalByRefObject DataSetOwner;
		[return: Variant]
		internal object GetParamValue([In] string ParamNames) {
			TObjectList li;
			object ot;
			if (Elrevia.Delphi.System.Unit.Pos(";", ParamNames) != 0)
			{
				// Created with false so that freeing the list does not free the parameters it
				// refers to.
				li = new TObjectList(false);
				try
				{
					GetParamList(li, ParamNames);
					ot = Variants.Unit.VarArrayCreate(new int[] {0, li.Count - 1}, VarVariant);
					int count = li.Count;
					for (int e = 0; e < count; e++)
						Variants.VariantHelper.set_Items(ot, new int[] {e}, ((TParam)li[e]).Value);
				}
				finally
				{
					li.Free();
				}
			}
			else
				ot = ParamByName(ParamNames).Value;
			return ot;
		}
		
		/// <summary>
		/// The stream starts with a 2-byte version; version 2 uses 4-byte count and length fields,
		/// and lower versions use a 2-byte count, 1-byte name length and 2-byte data length.
		/// </summary>
		internal void ReadParamData(TStream S) {
			Clear();
			TParam p;
			byte[] buf = null;
			int i;
			int k;
			int count;
			// Counters are zeroed before each read because the narrower reads of older versions
			// fill only part of the four-byte int.
			ushort sig = 0;
			S.ReadBuffer(ref sig, 2);
			// Versions above 2 raise an invalid-version error; the existing collection was already
			// cleared above.
			if (sig > 2)
				Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(DBConsts.Unit), "Elrevia.Vcl.DBConsts:SInvalidVersion"), null);
			count = 0;
			if (sig == 2)
				S.ReadBuffer(ref count, 4);
			else
				S.ReadBuffer(ref count, 2);
			for (i = 0; i < count; i++)
			{
				p = base.Add() as TParam;
				k = 0;
				if (sig == 2)
					S.ReadBuffer(ref k, 4);
				else
					S.ReadBuffer(ref k, 1);
				buf = ResizeBuffer(buf, k);
				S.ReadBuffer(buf, k);
				p.Name = Elrevia.Delphi.System.Unit.StringOf(buf);
				buf = ResizeBuffer(buf, 1);
				S.ReadBuffer(buf, 1);
				// The kind and type bytes go straight into the backing fields rather than through
				// the ParamType and DataType properties.
				p.paramKind = (TParamType)(buf[0]);
				buf = ResizeBuffer(buf, 1);
				S.ReadBuffer(buf, 1);
				p.fieldType = (TFieldType)(buf[0]);
				// Parameters of type ftUnknown carry no data block, so their length field is not
				// read.
				if (p.DataType != TFieldType.ftUnknown)
				{
					k = 0;
					if (sig == 2)
						S.ReadBuffer(ref k, 4);
					else
						S.ReadBuffer(ref k, 2);
					buf = ResizeBuffer(buf, k);
					S.ReadBuffer(buf, k);
					// The listed blob-like types are passed with an explicit length through
					// SetBlobData; every other type takes the raw bytes through SetData.
					switch (p.DataType)
					{
					case TFieldType.ftBlob:
					case TFieldType.ftGraphic:
					case TFieldType.ftFmtMemo:
					case TFieldType.ftParadoxOle:
					case TFieldType.ftDBaseOle:
					case TFieldType.ftTypedBinary:
					case TFieldType.ftOraBlob:
					case TFieldType.ftOraClob:
						p.SetBlobData(buf, k);
						break;
					default:
						p.SetData(buf);
						break;
					}
				}
				// buf is resized to 1 byte here, because a zero data length would have left buf
				// empty.
				buf = ResizeBuffer(buf, 1);
				S.ReadBuffer(buf, 1);
				// A nonzero flag byte sets the value to Null; the following byte gives the bound
				// flag.
				if (buf[0] != 0)
					p.variantValue = Variants.Unit.Null();
				S.ReadBuffer(buf, 1);
				p.isBound = buf[0] != 0;
			}
		}
		
		/// <summary>
		/// Returns a new array of the requested size holding the old prefix; for example length 1
		/// from a 5-byte buffer keeps byte 0, and a negative length gives an empty array.
		/// </summary>
		private static byte[] ResizeBuffer(byte[] buffer, int length) {
			byte[] result = new byte[length < 0 ? 0 : length];
			if (length > 0 && buffer != null)
			{
				int copied = System.Math.Min(buffer.Length, length);
				if (copied > 0)
					System.Array.Copy(buffer, result, copied);
			}
			return result;
		}
		
		/// <summary>
		/// With ';' in the names, Value must be an array indexed 0..n-1 in the same order as the
		/// names; element e goes to the e-th listed parameter.
		/// </summary>
		internal void SetParamValue([In] string ParamNames, [In, Variant] object Value) {
			if (Elrevia.Delphi.System.Unit.Pos(";", ParamNames) != 0)
			{
				TObjectList li = new TObjectList(false);
				try
				{
					GetParamList(li, ParamNames);
					int count = li.Count;
					for (int e = 0; e < count; e++)
					{
						TParam p = li[e] as TParam;
						p.Value = Variants.VariantHelper.get_Items(Value, new int[] {e});
					}
				}
				finally
				{
					li.Free();
				}
			}
			else
				ParamByName(ParamNames).Value = Value;
		}
		
		/// <summary>
		/// Indexed access returns the item's resolved parameter, not necessarily the item stored at
		/// that index.
		/// </summary>
		internal TParam GetParam([In] int Index) {
			TParam c = base.get_Items(Index) as TParam;
			c = c.ResolveParam();
			return c;
		}
		
		internal void SetParam([In] int Index, TParam Value) { SetItem(Index, Value);}
		
		/// <summary>
		/// Copying to another TParams is done by that collection's Assign reading from this one.
		/// </summary>
		protected internal override void AssignTo(MarshalByRefObject Dest) {
			if (Dest is TParams)
				(Dest as TParams).Assign(this);
			else
				base.AssignTo(Dest);
		}
		
		protected internal override void DefineProperties(TFiler Filer) {
			base.DefineProperties(Filer);
			// Only a reader is registered for "Data", so this binary form is loaded but never
			// written.
			Filer.DefineBinaryProperty("Data", new TStreamProc(ReadParamData), null, false);
		}
		
		protected internal TDataSet GetDataSet() {
			if (DataSetOwner is TDataSet)
				return DataSetOwner as TDataSet;
			else
				return null;
		}
		
		protected internal override MarshalByRefObject GetOwner() { return DataSetOwner; }
		
		/// <summary>
		/// Clears every cached resolved parameter before the base update, so later indexed reads
		/// resolve again.
		/// </summary>
		protected internal override void Update(TCollectionItem Item) {
			int count = Count;
			for (int j = 0; j < count; j++)
				this[j].ResolvedParam = null;
			base.Update(Item);
		}
		
		/// <summary>
		/// Matches by name, case-insensitively through FindParam; names absent from this collection
		/// are skipped.
		/// </summary>
		public void AssignValues(TParams Value) {
			int count = Value.Count;
			for (int j = 0; j < count; j++)
			{
				TParam k = FindParam(Value[j].Name);
				if (k != null)
					k.Assign(Value[j]);
			}
		}
		
		public TParams() : base(TParam.ParamFactory.ParamClassRef) {}
		
		/// <summary>
		/// Adding and removing both work by setting the parameter's Collection property.
		/// </summary>
		public void AddParam(TParam Value) { Value.Collection = this; }
		
		public void RemoveParam(TParam Value) { Value.Collection = null; }
		
		public TParam CreateParam(TFieldType FldType, [In] string ParamName, TParamType ParamType) {
			TParam b = base.Add() as TParam;
			b.ParamType = ParamType;
			b.Name = ParamName;
			b.DataType = FldType;
			return b;
		}
		
		/// <summary>
		/// ExtractFieldName advances the 1-based position i past each name, so "A;B" yields A then
		/// B; every name must exist or ParamByName raises.
		/// </summary>
		public void GetParamList(TObjectList List, [In] string ParamNames) {
			int i = 1;
			while (i <= (ParamNames?.Length?? 0))
				List.Add(ParamByName(Unit.ExtractFieldName(ParamNames, ref i)));
		}
		
		/// <summary>
		/// Equal only when the counts match and each pair at the same index compares equal.
		/// </summary>
		public bool IsEqual(TParams Value) {
			bool b = Count == Value.Count;
			if (b)
			{
				int count = Count;
				for (int i = 0; i < count; i++)
				{
					b = this[i].IsEqual(Value[i]);
					if (!b)
						break;
				}
			}
			return b;
		}
		
		/// <summary>
		/// Quote characters toggle InQuote, so colons inside quotes stay as they are; with DoCreate
		/// the collection is cleared first and a parameter is added for each name found.
		/// </summary>
		public string ParseSQL(string SQL, bool DoCreate) {
			bool caseSensitiveParams = true;
			int i;
			string Name = "";
			char cr;
			StringBuilder pStatement = new StringBuilder(SQL);
			int currData;
			string pSQL = SQL;
			if (DoCreate)
				Clear();
			currData = SQL?.Length?? 0;
			if (currData != 0)
			{
				i = 1;
				int paramStart;
				bool InQuote = false;
				bool QuotedParamName = false;
				do
				{
					cr = pStatement[i - 1];
					// A colon starts a parameter only outside quotes and only if a non-colon
					// character follows it.
					if ((cr == ':') && !InQuote && (i <= currData - 1) && (pStatement[i] != ':'))
					{
						paramStart = i;
						while ((cr != '\x0') && (i < currData) && (InQuote || !Unit.IsSeparatorChar(cr)))
						{
							i++;
							cr = pStatement[i - 1];
							if (Unit.IsQuoteChar(cr))
							{
								InQuote ^= caseSensitiveParams;
								if (i == (paramStart + 1))
									QuotedParamName = true;
							}
						}
						// At the end of the text the last character belongs to the name, so i
						// moves one past it; for "x=:ab" with letters as non-separators, i becomes
						// 6 and the name is "ab".
						if ((i == currData) && !Unit.IsSeparatorChar(cr))
							i++;
						// When a quote follows the colon directly, ExtractParamName strips the
						// surrounding quotes from the name.
						if (QuotedParamName)
						{
							Name = ExtractParamName(pStatement, paramStart + 1, i);
							QuotedParamName = false;
						}
						else
							Name = pStatement.ToString(paramStart, i - paramStart - 1);
						if (DoCreate)
							(base.Add() as TParam).Name = Name;
						// Replaces the colon and name with '?'; in "a=:p1 b", if space is a
						// separator, ":p1" becomes "?" giving "a=? b" and currData drops from 7 to
						// 5.
						pStatement.Remove(paramStart - 1, i - paramStart);
						pStatement.Insert(paramStart - 1, '?');
						currData = currData - (i - paramStart - 1);
						i = paramStart + 1;
					}
					else if ((cr == ':') && !InQuote && (i <= currData - 1) && (pStatement[i] == ':'))
					{
						// A doubled colon is collapsed into one literal colon, and the i++ below
						// steps past the remaining colon so it is not read as a parameter.
						pStatement.Remove(i - 1, 1);
						currData = currData - 1;
					}
					else if (Unit.IsQuoteChar(cr))
						InQuote ^= caseSensitiveParams;
					i++;
				}
				while (!((cr == '\x0') || (i > currData)));
				pSQL = pStatement.ToString();
			}
			return pSQL;
		}
		
		/// <summary>
		/// Raises a parameter-not-found error naming the value, tagged with the owning dataset when
		/// the owner is one.
		/// </summary>
		public TParam ParamByName([In] string Value) {
			TParam r = FindParam(Value);
			if (r == null)
				Unit.DatabaseErrorFmt(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(DBConsts.Unit), "Elrevia.Vcl.DBConsts:SParameterNotFound"), new object[] {Value}, GetDataSet());
			return r;
		}
		
		/// <summary>
		/// Linear case-insensitive search over the raw items without resolving them; the first
		/// match wins, and null is returned when nothing matches.
		/// </summary>
		public TParam FindParam([In] string Value) {
			int count = Count;
			for (int j = 0; j < count; j++)
			{
				TParam p = base.get_Items(j) as TParam;
				if (SysUtils.Unit.SameText(p.Name, Value))
					return p;
			}
			return null;
		}
		
		[Browsable(false)]
		public new TParam get_Items(int Index) => GetParam(Index);
		public void set_Items(int Index, TParam Value) => SetParam(Index, Value);

		public TParam this[int Index] {
			get { return GetParam(Index); }
			set { SetParam(Index, value); }
		}
		
		[SpecialName]
		[return: Variant]
		public object get_ParamValues([In] string ParamName) { return GetParamValue(ParamName); }
		[SpecialName]
		public void set_ParamValues([In] string ParamName, [In, Variant] object Value) { SetParamValue(ParamName, Value); }
		static TParams() { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
		/// <summary>
		/// FirstChar is the 1-based position after the colon; when that character is a quote it is
		/// skipped, and a trailing quote is dropped below.
		/// </summary>
		private static string ExtractParamName([In] StringBuilder SQL, [In] int FirstChar, [In] int LastChar) {
			string r;
			if (Unit.IsQuoteChar(SQL[FirstChar - 1]))
				r = SQL.ToString(FirstChar, LastChar - FirstChar - 1);
			else
				r = SQL.ToString(FirstChar - 1, LastChar - FirstChar);
			if (Unit.IsQuoteChar(r[r.Length - 1]))
				r = r.Substring(0, r.Length - 1);
			return r;
		}
	}

#endregion

#endregion

#endregion

}
