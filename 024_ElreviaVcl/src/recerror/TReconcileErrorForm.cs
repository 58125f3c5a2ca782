/*
 * Dialog for a single reconcile error on a dataset. FormCreate does nothing unless FDataSet is
 * set; otherwise it collects one TFieldData per data field, lays out grid columns to suit the
 * update kind and whether any field has a conflicting current value, fills in the error text and
 * action choices, and then shows the field rows. Text typed into the new-value column is kept in
 * FDataFields as EditValue and reaches the fields only when SetFieldValues writes it to NewValue.
 * FDataSet, FError and FUpdateKind must be assigned before FormCreate runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Elrevia.Vcl;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.StdCtrls;
using Elrevia.Vcl.Grids;
using Elrevia.Vcl.ExtCtrls;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.DBConsts;
using Elrevia.Vcl.SysUtils; using SysUtils = Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Variants;
using Elrevia.Vcl.DBClient;

namespace Elrevia.Vcl.recerror
{
	public partial class TReconcileErrorForm : Elrevia.Vcl.Forms.TForm
	{
		public Elrevia.Vcl.StdCtrls.TLabel UpdateType;
		public Elrevia.Vcl.Grids.TStringGrid UpdateData;
		public Elrevia.Vcl.ExtCtrls.TRadioGroup ActionGroup;
		public Elrevia.Vcl.StdCtrls.TButton CancelBtn;
		public Elrevia.Vcl.StdCtrls.TButton OKBtn;
		public Elrevia.Vcl.StdCtrls.TCheckBox ConflictsOnly;
		public Elrevia.Vcl.ExtCtrls.TImage IconImage;
		public Elrevia.Vcl.StdCtrls.TMemo ErrorMsg;
		public Elrevia.Vcl.StdCtrls.TCheckBox ChangedOnly;
        internal Elrevia.Vcl.Db.TDataSet FDataSet;
        internal Elrevia.Vcl.DBClient.EReconcileError FError;
        internal Elrevia.Vcl.Db.TUpdateKind FUpdateKind;
        internal Elrevia.Vcl.Classes.TList FDataFields;
        /// <summary>
        /// Grid column indices for the current, new and old values. A value of 0 means that column
        /// is absent, because column 0 holds field names, which is why every use tests for a value
        /// above 0.
        /// </summary>
        internal System.Int32 FCurColIdx;
        internal System.Int32 FNewColIdx;
        internal System.Int32 FOldColIdx;
		
		public void FormCreate(System.Object Sender)
		{
			if(this.FDataSet != null)
			{
				this.FDataFields = new Elrevia.Vcl.Classes.TList();
				this.InitDataFields();
				string Caption = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SCaption");
				this.Caption = SysUtils.Unit.Format(Caption, new System.Object[]{this.FDataSet.Name});
				this.UpdateType.Caption = Unit.UpdateKindStr[(int)FUpdateKind];
				this.ErrorMsg.Text = FError.Message;
				if(!string.IsNullOrEmpty(this.FError.Context))
					this.ErrorMsg.Lines.Add(this.FError.Context);
				// The conflicts filter is available only when a conflict column exists, and it
				// starts checked whenever it is available.
				this.ConflictsOnly.Enabled = this.FCurColIdx > 0;
				this.ConflictsOnly.Checked = this.ConflictsOnly.Enabled;
				this.ChangedOnly.Enabled = this.FNewColIdx > 0;
				this.InitReconcileActions();
				// Row height is the text height of a sample with tall and descending letters, plus
				// 7 pixels.
				this.UpdateData.DefaultRowHeight = this.UpdateData.Canvas.TextHeight("SWgjp") + 7;
				this.DisplayFieldValues(this);
				// The current cell starts in the first value column: editable only when that is the new value.
				System.Boolean CanSelect = true;
				this.UpdateDataSelectCell(this.UpdateData, this.UpdateData.Col, this.UpdateData.Row, ref CanSelect);
			}
		}
		
		/// <summary>
		/// Fills a row per field, as ConflictsOnly and ChangedOnly say: only the fields with a current value, or
		/// with a new value. Each row's new value cell holds the field's index into FDataFields.
		/// </summary>
		public void DisplayFieldValues(System.Object Sender)
		{
			TFieldData D = default(TFieldData);
			System.Int32 Row = 1;
			System.Int32 LastIndex = this.FDataFields.Count - 1;
			// While filling, rows exist for every field plus the header; afterwards RowCount
			// shrinks to the rows actually used. For example, 5 fields with 2 filtered out give 6
			// rows during the loop and 4 after it.
			this.UpdateData.RowCount = this.FDataFields.Count + 1;
			for (System.Int32 I = 0; I <= LastIndex; I++)
			{
				D = (TFieldData)this.FDataFields.get_Items(I);
				// The filters test the field's live CurValue and NewValue, not the stored text.
				if((this.ConflictsOnly.Checked && Elrevia.Vcl.Variants.Unit.VarIsClear(D.Field.CurValue))
					|| (this.ChangedOnly.Checked && Elrevia.Vcl.Variants.Unit.VarIsClear(D.Field.NewValue)))
					continue;
				this.UpdateData.set_Cells(0, Row, D.Field.DisplayName);
				if(this.FNewColIdx > 0)
				{
					this.UpdateData.set_Cells(this.FNewColIdx, Row, D.Edited ? D.EditValue : D.NewValue);
					// The field's index is stored on its new-value cell, so an edit can be mapped
					// back to FDataFields after filtering has shifted the rows.
					this.UpdateData.set_Objects(this.FNewColIdx, Row, (System.Object)I);
				}
				if(this.FCurColIdx > 0)
					this.UpdateData.set_Cells(this.FCurColIdx, Row, D.CurValue);
				if(this.FOldColIdx > 0)
					this.UpdateData.set_Cells(this.FOldColIdx, Row, D.OldValue);
				Row++;
			}
			this.UpdateData.RowCount = Row;
		}
		
		/// <summary>Only the new value column takes typing.</summary>
		public void UpdateDataSelectCell(System.Object Sender, System.Int32 ACol, System.Int32 ARow, ref System.Boolean CanSelect)
		{
			if(ACol == this.FNewColIdx)
				this.UpdateData.Options = this.UpdateData.Options | Elrevia.Vcl.Grids.TGridOptions.goEditing;
			else
				this.UpdateData.Options = this.UpdateData.Options & ~Elrevia.Vcl.Grids.TGridOptions.goEditing;
		}
		
		public void FormDestroy(System.Object Sender)
		{
			if(this.FDataFields != null)
			{
				// Same FreeAndNil round trip through an object local as elsewhere, which leaves
				// FDataFields null.
				System.Object List = this.FDataFields;
				Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref List);
				this.FDataFields = List as Elrevia.Vcl.Classes.TList;
			}
		}
		
		public void UpdateDataSetEditText(System.Object Sender, System.Int32 ACol, System.Int32 ARow, System.String Value)
		{
			// The row's stored index locates the field. TFieldData is a struct, so the unboxed
			// copy is changed and then written back with set_Items; without that write the edit
			// would be lost.
			System.Int32 EditIndex = (System.Int32)this.UpdateData.get_Objects(ACol, ARow);
			TFieldData EditData = (TFieldData)this.FDataFields.get_Items(EditIndex);
			EditData.EditValue = Value;
			EditData.Edited = true;
			this.FDataFields.set_Items(EditIndex, EditData);
		}
		
		internal void SetColumnWidths()
		{
			TStringGrid Grid = this.UpdateData;
			// Value columns share the width left beside the name column, less 1 pixel each; for
			// example, client width 400, a name column of 100 and 4 columns give (400-100)/3-1 =
			// 99.
			System.Int32 AWidth = (Grid.ClientWidth - Grid.get_ColWidths(0)) / (Grid.ColCount - 1) - 1;
			System.Int32 LastCol = Grid.ColCount - 1;
			for (System.Int32 I = 1; I <= LastCol; I++)
				Grid.set_ColWidths(I, AWidth);
		}
		
		internal void InitDataFields()
		{
			Elrevia.Vcl.Db.TField F;
			TFieldData D = default(TFieldData);
			System.Boolean HaveConflicts = false;
			System.Int32 LastField = FDataSet.FieldCount - 1;
			for (System.Int32 N = 0; N <= LastField; N++)
			{
				F = this.FDataSet.Fields.get_Fields(N);
				// Only fkData fields get a row.
				if(F.FieldKind == Elrevia.Vcl.Db.TFieldKind.fkData)
				{
					D.Field = this.FDataSet.Fields.get_Fields(N);
					D.Edited = false;
					// A delete leaves NewValue unset and an insert leaves OldValue unset. Because
					// the update kind is fixed for the whole loop, that string stays null in every
					// entry.
					if(FUpdateKind != Elrevia.Vcl.Db.TUpdateKind.ukDelete)
						D.NewValue = Unit.GetFieldValueText(F.NewValue, F.DataType);
					System.Object CurValue = F.CurValue;
					// A single field with a non-clear current value is enough to add the conflict
					// column.
					if(!Elrevia.Vcl.Variants.Unit.VarIsClear(CurValue))
						HaveConflicts = true;
					D.CurValue = Unit.GetFieldValueText(F.CurValue, F.DataType);
					if(FUpdateKind != Elrevia.Vcl.Db.TUpdateKind.ukInsert)
						D.OldValue = Unit.GetFieldValueText(F.OldValue, F.DataType);
					this.FDataFields.Add(D);
				}
			}
			this.InitUpdateData(HaveConflicts);
		}
		
		internal void InitUpdateData(System.Boolean HaveConflicts)
		{
			System.Int32 Index = 1;
			// Four columns are created first so that every header below can be written, since the
			// highest index reached is 3; ColCount is then trimmed to the columns used.
			this.UpdateData.ColCount = 4;
			this.UpdateData.set_Cells(0, 0, Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SFieldName"));
			// For example, a modify with conflicts gives name, new, conflict and original in
			// columns 0 to 3. A delete without conflicts gives only name and original, leaving
			// FNewColIdx at 0.
			if(FUpdateKind != Elrevia.Vcl.Db.TUpdateKind.ukDelete)
			{
				this.FNewColIdx = Index;
				Index++;
				this.UpdateData.set_Cells(this.FNewColIdx, 0, Unit.UpdateKindStr[(int)FUpdateKind] + Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SValue"));
			}
			else
			{
				this.FOldColIdx = Index;
				Index++;
				this.UpdateData.set_Cells(this.FOldColIdx, 0, Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SOriginal"));
			}
			if(HaveConflicts)
			{
				this.FCurColIdx = Index;
				Index++;
				this.UpdateData.set_Cells(this.FCurColIdx, 0, Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SConflict"));
			}
			if(FUpdateKind == Elrevia.Vcl.Db.TUpdateKind.ukModify)
			{
				this.FOldColIdx = Index;
				Index++;
				this.UpdateData.set_Cells(this.FOldColIdx, 0, Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SOriginal"));
			}
			this.UpdateData.ColCount = Index;
		}
		
		internal void InitReconcileActions()
		{
			TReconcileErrorForm.AddAction(this, Elrevia.Vcl.DBClient.TReconcileAction.raSkip);
			TReconcileErrorForm.AddAction(this, Elrevia.Vcl.DBClient.TReconcileAction.raCancel);
			TReconcileErrorForm.AddAction(this, Elrevia.Vcl.DBClient.TReconcileAction.raCorrect);
			// Skip, Cancel and Correct are always offered, while Refresh and Merge appear only
			// when a conflict column exists. Item 0, Skip, is preselected.
			if(this.FCurColIdx > 0)
			{
				TReconcileErrorForm.AddAction(this, Elrevia.Vcl.DBClient.TReconcileAction.raRefresh);
				TReconcileErrorForm.AddAction(this, Elrevia.Vcl.DBClient.TReconcileAction.raMerge);
			}
			this.ActionGroup.ItemIndex = 0;
		}
		
		internal void SetFieldValues(Elrevia.Vcl.Db.TDataSet DataSet)
		{
			TFieldData D = default(TFieldData);
			System.Int32 LastIndex = this.FDataFields.Count - 1;
			for (System.Int32 I = 0; I <= LastIndex; I++)
			{
				D = (TFieldData)this.FDataFields.get_Items(I);
				// Only entries the user edited are written, as text, into the field's NewValue.
				if(D.Edited)
				{
					D.Field.NewValue = D.EditValue;
				}
			}
		}

        public TReconcileErrorForm(System.ComponentModel.Component AOwner)
            : base(AOwner)
        {
        }

        public TReconcileErrorForm(System.ComponentModel.Component AOwner, int Dummy = 0, Elrevia.Vcl.Forms.__n5282dcb73b7e25acd120ba7d Marker = 0)
            : base(AOwner, Dummy, Marker)
        {
        }
		
		private static void AddAction(TReconcileErrorForm Form, Elrevia.Vcl.DBClient.TReconcileAction ReconcileAction)
		{
			// The action value is stored as the item's object, next to its display text from
			// ActionStr.
			Form.ActionGroup.Items.AddObject(Unit.ActionStr[(int)ReconcileAction], (object)ReconcileAction);
		}
	}
	/// <summary>
	/// Per-field snapshot: the value strings come from GetFieldValueText applied to the field's
	/// values, and EditValue holds the typed text once Edited is set.
	/// </summary>
	[StructLayout(LayoutKind.Auto)]
	internal struct TFieldData
	{
		public Elrevia.Vcl.Db.TField Field;
		public System.String NewValue;
		public System.String OldValue;
		public System.String CurValue;
		public System.String EditValue;
		public System.Boolean Edited;
	}
}
