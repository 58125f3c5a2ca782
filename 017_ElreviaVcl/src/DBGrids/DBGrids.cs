/*
 * Connects a data set to a TCustomDBGrid by passing each data-link notification (activation,
 * layout, scrolling, editing, record and data set changes) on to the grid, and keeps a map from
 * grid column positions to indexes in the data set's FieldList. AddMapping appends columns one at
 * a time and grows the map as needed, while GetFields and GetMappedIndex turn out-of-range
 * positions or unmapped columns into null or -1. FModified is set through Modified and cleared
 * after record and data set changes. It decides whether UpdateData writes edits back to the data
 * set and whether Reset refreshes the record or cancels the data set.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Elrevia.Vcl.DBGrids
{
	public class TGridDataLink : Elrevia.Vcl.Db.TDataLink
	{
		internal TCustomDBGrid FGrid;
		internal int FFieldCount;
		/// <summary>
		/// Only the first FFieldCount entries are used, and capacity can exceed that count; an
		/// entry of -1 marks a column with no resolved field.
		/// </summary>
		internal int[] FFieldMap;
		internal bool FModified;
		internal bool FInUpdateData;
		/// <summary>
		/// When true, AddMapping looks names up with FindField, so a missing field is stored as -1
		/// rather than looked up through FieldByName.
		/// </summary>
		internal bool FSparseMap;
		
		internal bool GetDefaultFields()
		{
			int lastIndex;
			int index;
			bool result;
			result = true;
			if (DataSet != null)
				result = DataSet.DefaultFields;
			// In sparse mode the result turns false as soon as any mapped column is -1, so default
			// fields hold only when every column resolved.
			if (result && SparseMap)
			{
				int first = 0;
				lastIndex = FFieldCount - 1;
				index = first;
				if (lastIndex >= index)
				{
					// Raising the bound by one lets the loop test positions up to FFieldCount - 1;
					// with FFieldCount 3 it checks indexes 0, 1 and 2.
					lastIndex ++;
					do 
					{
						if (FFieldMap[index] < 0)
						{
							result = false;
							break;
						}
						index ++;
					}
					while (index != lastIndex);
				}
			}
			return result;
		}
		
		internal Elrevia.Vcl.Db.TField GetFields(int Index)
		{
			if ((0 <= Index && Index < FFieldCount) && FFieldMap[Index] >= 0)
				return DataSet.FieldList[FFieldMap[Index]];
			else
				return null;
		}
		
		protected internal override void ActiveChanged()
		{
			// A unidirectional data set raises a database error here, before the grid is told
			// about the change.
			if (Active && DataSource != null
				 && DataSource.DataSet != null
				 && DataSource.DataSet.IsUniDirectional)
				Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.ResStringRecord(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SDataSetUnidirectional"), null);
			FGrid.LinkActive(Active);
			FModified = false;
		}
		
		protected internal virtual bool IsAggRow(int Value)
		{
			return false;
		}
		
		protected internal override void LayoutChanged()
		{
			bool oldValue;

			// The flag is saved and then restored in finally, so the grid's layout code sees the
			// change as coming from the data set, and the old value returns even if that code
			// throws.
			oldValue = FGrid.FLayoutFromDataset;
			FGrid.FLayoutFromDataset = true;
			try
			{
				FGrid.LayoutChanged();
			}
			finally
			{
				FGrid.FLayoutFromDataset = oldValue;
			}
			base.LayoutChanged();
		}
		
		protected internal override void UpdateData()
		{
			FInUpdateData = true;
			try
			{
				if (FModified)
					FGrid.UpdateData();
				// This line is skipped if the grid's UpdateData throws, so FModified stays true
				// and the edit remains pending.
				FModified = false;
			}
			finally
			{
				FInUpdateData = false;
			}
		}
		
		protected internal void BuildAggMap()
		{
		}
		
		protected internal override void DataSetChanged()
		{
			FGrid.DataChanged();
			FModified = false;
		}
		
		protected internal override void DataSetScrolled(int Distance)
		{
			FGrid.Scroll(Distance);
		}
		
		protected internal override void FocusControl(Elrevia.Vcl.Db.TField Field)
		{
			if (Field != null)
			{
				FGrid.SelectedField = Field;
				// Assigning SelectedField may not select that field, so focus is taken and the
				// editor shown only when the selection really matches.
				if (Object.Equals(FGrid.SelectedField, Field) && FGrid.AcquireFocus())
					FGrid.ShowEditor();
			}
		}
		
		protected internal override void EditingChanged()
		{
			FGrid.EditingChanged();
		}
		
		protected internal int GetMappedIndex(int ColIndex)
		{
			if ((0 <= ColIndex && ColIndex < FFieldCount))
				return FFieldMap[ColIndex];
			else
				return -1;
		}
		
		protected internal override void RecordChanged(Elrevia.Vcl.Db.TField Field)
		{
			FGrid.RecordChanged(Field);
			FModified = false;
		}
		
		protected internal override int MoveBy(int Distance)
		{
			return base.MoveBy(Distance);
		}
		
		public TGridDataLink(TCustomDBGrid AGrid) : base()
		{
			FGrid = AGrid;
			VisualControl = true;
		}
		
		public override void Dispose()
		{
			if (!Disposed_)
			{
				ClearMapping();
				base.Dispose();
				Disposed_ = true;
			}
		}
		
		public bool AddMapping(string FieldName)
		{
			int newCapacity;
			Elrevia.Vcl.Db.TField field;
			bool result;
			result = true;
			// At most 268435455 columns can be mapped; one more raises a grid error.
			if (FFieldCount >= 268435455)
				Unit.RaiseGridError(Elrevia.Delphi.System.Unit.ResStringRecord(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:STooManyColumns"));
			if (SparseMap)
				field = DataSet.FindField(FieldName);
			else
				field = DataSet.FieldByName(FieldName);
			// Full map: 0 capacity becomes 8, otherwise capacity doubles (8, 16, 32), capped at
			// the column limit, and the old entries are copied over.
			if (FFieldCount == (((FFieldMap != null
				) ? FFieldMap.Length : 0)))
			{
				newCapacity = (FFieldMap != null) ? FFieldMap.Length : 0;
				if (newCapacity == 0)
					newCapacity = 8;
				else
					newCapacity += newCapacity;
				if (newCapacity < FFieldCount)
					newCapacity = FFieldCount + 1;
				if (newCapacity > 268435455)
					newCapacity = 268435455;
				int[] newMap;
				int[] oldMap = FFieldMap;
				int length = newCapacity;
				if (newCapacity < 0)
				{
					length = 0;
					newCapacity = 0;
				}
				
				newMap = new int[length];
				
				if (newCapacity > 0 && oldMap != null)
				{
					int count;
					if ((count = oldMap.Length) > newCapacity)
						count = newCapacity;
					if (count > 0)
						Array.Copy(oldMap, newMap, count);
				}
				
				FFieldMap = newMap;
			}
			if (field != null)
			{
				FFieldMap[FFieldCount] = DataSet.FieldList.IndexOfObject(field);
				// Registers the grid for free notification on the field, so the grid is notified
				// when the field is freed.
				field.FreeNotification(FGrid);
			}
			else
				FFieldMap[FFieldCount] = -1;
			FFieldCount ++;
			return result;
		}
		
		public void ClearMapping()
		{
			FFieldMap = null;
			FFieldCount = 0;
		}
		
		public void Modified()
		{
			FModified = true;
		}
		
		public void Reset()
		{
			// With pending edits, RecordChanged(null) refreshes the grid and clears FModified;
			// otherwise the data set's changes are cancelled.
			if (FModified)
				RecordChanged(null);
			else
				DataSet.Cancel();
		}
		
		[Browsable(false)]
		public bool DefaultFields
		{
			get
			{
				return GetDefaultFields();
			}
		}
		
		[Browsable(false)]
		public int FieldCount
		{
			get
			{
				return FFieldCount;
			}
		}
		
		[Browsable(false)]
		public bool SparseMap
		{
			get
			{
				return FSparseMap;
			}
			set
			{
				FSparseMap = value;
			}
		}
		
		[IndexerName("Fields")]
		[Browsable(false)]
		public Elrevia.Vcl.Db.TField this[int I]
		{
			get
			{
				return GetFields(I);
			}
		}
		
		[Browsable(false)]
		public TCustomDBGrid Grid
		{
			get
			{
				return FGrid;
			}
		}
		
		static TGridDataLink()
		{
			// Runs the Unit class constructor before this type is first used.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}
	
	public class TColumnClass : Elrevia.Delphi.System.TAliasTypeBase
	{
		public TColumnClass() : base()
		{
		}
		
		public System.Type GetOriginalType()
		{
			return typeof(TColumn.az);
		}
	}
}
