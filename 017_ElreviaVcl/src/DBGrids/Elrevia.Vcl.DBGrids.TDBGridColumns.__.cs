/*
 * Keeps the ordered collection of grid columns that belongs to one grid. State reports
 * csCustomized only when the first column is marked as stored. Setting the State to csDefault
 * empties the collection, and any other value rebuilds the columns from the dataset's fields.
 * Columns can be saved to and loaded from streams or files by wrapping them in a TColumnsWrapper
 * component.
 */
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using ms = System;
using ms_ca = System.Runtime.CompilerServices;

namespace Elrevia.Vcl
{
	namespace DBGrids {
		public partial class TDBGridColumns : Elrevia.Vcl.Classes.TCollection {
			static TDBGridColumns() {
				ms_ca.RuntimeHelpers.RunClassConstructor(typeof(DBGrids.Unit).TypeHandle);
			}
			[System.CLSCompliantAttribute(false), System.Runtime.InteropServices.ComVisibleAttribute(false)] public new partial class bc : Elrevia.Vcl.Classes.TCollection.CollectionFactory {
				static bc() {
					ku = new bc();
					ms_ca.RuntimeHelpers.RunClassConstructor(typeof(TDBGridColumns).TypeHandle);
				}
				public bc() {
					FInstanceTypeHandle = typeof(TDBGridColumns).TypeHandle;
					FClassParent = Elrevia.Vcl.Classes.TCollection.CollectionFactory.__nb235c1e93c71e7796b98d39c;
				}
				/// <summary>
				/// Builds a collection owned by the given grid whose items are created from the
				/// given column class.
				/// </summary>
				public virtual object JJ(Elrevia.Vcl.DBGrids.TCustomDBGrid Grid, [TAliasType(typeof(Elrevia.Vcl.DBGrids.TColumnClass))] Elrevia.Vcl.DBGrids.TColumn.az ColumnClass) {
					return new Elrevia.Vcl.DBGrids.TDBGridColumns(Grid, ColumnClass);
				}
			}
			internal Elrevia.Vcl.DBGrids.TColumn GetColumn(int Index) {
				return base.get_Items(Index) as Elrevia.Vcl.DBGrids.TColumn;
			}
			/// <summary>
			/// Adds a column and marks it as not stored.
			/// </summary>
			internal Elrevia.Vcl.DBGrids.TColumn InternalAdd() {
				Elrevia.Vcl.DBGrids.TColumn Column = Add();
				Column.IsStored = false;
				return Column;
			}
			/// <summary>
			/// The indexer's setter goes through here and copies settings into the existing item
			/// with Assign; it never swaps in the passed object.
			/// </summary>
			internal void SetColumn(int Index, Elrevia.Vcl.DBGrids.TColumn Value) {
				this[Index].Assign(Value);
			}
			/// <summary>
			/// Does nothing when the state does not change. Switching to csDefault clears every
			/// column, and any other target rebuilds them from the dataset.
			/// </summary>
			internal void SetState(Elrevia.Vcl.DBGrids.TDBGridColumnsState NewState) {
				if (NewState != State) {
					if (NewState == Elrevia.Vcl.DBGrids.TDBGridColumnsState.csDefault) {
						Clear();
					} else {
						RebuildColumns();
					}
				}
			}
			internal Elrevia.Vcl.DBGrids.TDBGridColumnsState GetState() {
				// Only the first column is checked: an empty collection, or a first column with
				// IsStored false, counts as csDefault.
				return ( ( ( base.Count > 0 ) ? ( this[0] ) : ( null ) ) != null && (this[0].IsStored) ) ? (Elrevia.Vcl.DBGrids.TDBGridColumnsState.csCustomized) : (Elrevia.Vcl.DBGrids.TDBGridColumnsState.csDefault);
			}
			/// <summary>
			/// Adds one column per field, in order, named by the field's FullName.
			/// </summary>
			private static void AddFields([ms.Runtime.InteropServices.InAttribute()] Elrevia.Vcl.DBGrids.TDBGridColumns Columns, Elrevia.Vcl.Db.TFields Fields, int Depth) {
				++ Depth;
				{
					int First = 0;
					int Last = ( ( Fields.Count ) - 1 ) ;
					int Start = First;
					if ( Last >= Start )
					for (int Index = Start; Index <= Last; Index ++) {
						Columns.Add().FieldName = Fields[Index].FullName;
						Elrevia.Vcl.Db.TFieldType DataType = Fields[Index].DataType;
						// ADT and array fields are followed straight away by columns for their
						// child fields. For fields A, B (an ADT with two children) and C, the
						// order is A, B, B's two children, C.
						if (DataType == Elrevia.Vcl.Db.TFieldType.ftADT || DataType == Elrevia.Vcl.Db.TFieldType.ftArray) {
							AddFields(Columns, ( ( Elrevia.Vcl.Db.TObjectField ) Fields[Index] ).Fields, Depth);
						}
					}
				}
			}
			/// <summary>
			/// Reports the grid as owner, so persistence and name paths resolve through it.
			/// </summary>
			protected internal override ms.MarshalByRefObject GetOwner() {
				return ij;
			}
			public TDBGridColumns(Elrevia.Vcl.DBGrids.TCustomDBGrid Grid, [TAliasType(typeof(Elrevia.Vcl.DBGrids.TColumnClass))] Elrevia.Vcl.DBGrids.TColumn.az ColumnClass) : base(ColumnClass) {
				ij = Grid;
			}
			public Elrevia.Vcl.DBGrids.TColumn Add() {
				return base.Add() as Elrevia.Vcl.DBGrids.TColumn;
			}
			public void LoadFromFile([ms.Runtime.InteropServices.InAttribute()] string Filename) {
				// Opens the file read-only and frees the stream in finally even if loading fails.
				Elrevia.Vcl.Classes.TFileStream Stream = new Elrevia.Vcl.Classes.TFileStream(Filename, ( ushort ) ( Elrevia.Delphi.System.TFileMode.fmOpenRead ) );
				try {
					LoadFromStream(Stream);
				} finally {
					Stream.Free();
				}
			}
			public void LoadFromStream(Elrevia.Vcl.Classes.TStream S) {
				// Reads into a fresh column collection made by the grid, not into this one. Assign
				// then copies the result over, and both temporaries are freed in finally.
				Elrevia.Vcl.DBGrids.TColumnsWrapper Wrapper = new Elrevia.Vcl.DBGrids.TColumnsWrapper(null);
				try {
					Wrapper.Columns = Grid.CreateColumns();
					S.ReadComponent(Wrapper);
					Assign(Wrapper.Columns);
				} finally {
					Wrapper.Columns.Free();
					Wrapper.Free();
				}
			}
			public void RestoreDefaults() {
				// BeginUpdate/EndUpdate batch the per-column resets into one update, and finally
				// keeps them paired if a reset throws.
				BeginUpdate();
				try {
					{
						int First = 0;
						int Last = ( ( base.Count ) - 1 ) ;
						int Start = First;
						if ( Last >= Start )
						for (int Index = Start; Index <= Last; Index ++) {
							this[Index].RestoreDefaults();
						}
					}
				} finally {
					EndUpdate();
				}
			}
			public void RebuildColumns() {
				// With no grid, data source or dataset the collection is only cleared. Otherwise
				// clearing and refilling happen inside BeginLayout/EndLayout.
				if (Grid != null && Grid.DataSource != null && Grid.DataSource.DataSet != null) {
					Grid.BeginLayout();
					try {
						Clear();
						AddFields(this, Grid.DataSource.DataSet.Fields, 0);
					} finally {
						Grid.EndLayout();
					}
				} else {
					Clear();
				}
			}
			public void SaveToFile([ms.Runtime.InteropServices.InAttribute()] string Filename) {
				// fmCreate creates or overwrites the file before the columns are written.
				Elrevia.Vcl.Classes.TStream Stream = new Elrevia.Vcl.Classes.TFileStream(Filename, ( ushort ) ( Elrevia.Delphi.System.TFileMode.fmCreate ) );
				try {
					SaveToStream(Stream);
				} finally {
					Stream.Free();
				}
			}
			public void SaveToStream(Elrevia.Vcl.Classes.TStream S) {
				Elrevia.Vcl.DBGrids.TColumnsWrapper Wrapper = new Elrevia.Vcl.DBGrids.TColumnsWrapper(null);
				try {
					// The wrapper points at this collection directly, and only the wrapper is
					// freed afterwards.
					Wrapper.Columns = this;
					S.WriteComponent(Wrapper);
				} finally {
					Wrapper.Free();
				}
			}
			[System.ComponentModel.BrowsableAttribute(false)] public Elrevia.Vcl.DBGrids.TDBGridColumnsState State {
				get {
					return GetState();
				}
				set {
					this.SetState(value);
				}
			}
			[System.ComponentModel.BrowsableAttribute(false)] public Elrevia.Vcl.DBGrids.TCustomDBGrid Grid {
				get {
					return ij;
				}
			}
			[ms_ca.IndexerNameAttribute("Items")][System.ComponentModel.BrowsableAttribute(false)] public Elrevia.Vcl.DBGrids.TColumn this[int Index] {
				get {
					return this.GetColumn(Index);
				}
				set {
					this.SetColumn(Index, value);
				}
			}
		}
	}
}
