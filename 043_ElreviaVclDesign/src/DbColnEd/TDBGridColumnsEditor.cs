/*
 * Extends the collection editor with DBGrid-specific commands that fill, reset and reorder
 * columns. The commands work against the grid's data source. GetDataSource locates that data
 * source through the edited component's "DataSource" property via runtime type info.
 * AddAllFieldsClick and AddAllFieldsCmdUpdate use it to read the dataset's fields. Editing is
 * allowed only while the column collection's State is csCustomized. That rule gates CanAdd, the
 * Restore Defaults command and the confirmation prompt. Each command ends by refreshing the list
 * view and calling Designer.Modified.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Elrevia.Delphi;
using Elrevia.Vcl;
using Elrevia.Vcl.ActnList;
using Elrevia.Vcl.ComCtrls;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBGrids;
using Elrevia.Vcl.Design.ColnEdit;
using Elrevia.Vcl.Design.DsnDBCst;
using Elrevia.Vcl.Design.LibHelp;
using Elrevia.Vcl.Dialogs;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.TypInfo;

namespace Elrevia.Vcl.Design.DbColnEd
{
	public partial class TDBGridColumnsEditor : TCollectionEditor
	{
		public TMenuItem AddAllFields1;
		public TMenuItem Restoredefaults1;
		public TAction AddAllFieldsCmd;
		public TAction RestoreDefaultsCmd;
		public TToolButton ToolButton6;
		public TToolButton ToolButton7;
		public TToolButton ToolButton8;
		public TMenuItem SeparatorMenuItem;
		public void AddAllFieldsClick(object Sender)
		{
			// 6 is the branch taken when no question is asked, meaning the collection is empty or
			// not customized. Only customized, non-empty columns trigger the Yes/No/Cancel prompt.
			int InsertFieldsOption = 6;
			if (Collection.Count > 0)
			{
				if (((TDBGridColumns)Collection).State == TDBGridColumnsState.csCustomized)
				{
					InsertFieldsOption = Dialogs.Unit.MessageDlg(Delphi.System.Unit.LoadResString(typeof(DsnDBCst.Unit), DsnDBCst.Unit.SDeleteColumnsQuestion), TMsgDlgType.mtConfirmation, (TMsgDlgButtons)((1 << (int)TMsgDlgBtn.mbYes) | (1 << (int)TMsgDlgBtn.mbNo) | (1 << (int)TMsgDlgBtn.mbCancel)), 0);
				}
			}
			LockState();
			try
			{
				switch (InsertFieldsOption)
				{
					// This return sits inside the try, so the finally block still unlocks,
					// refreshes the list, resets the selection and marks the designer modified.
					// Any other dialog result matches no case and takes the same cleanup path.
					case 2:
						return;
					case 6:
						((TDBGridColumns)Collection).RebuildColumns();
						break;
					// Appends one column per dataset field, named by FullName, without removing
					// the existing columns. Nothing is added without a data source and dataset.
					// BeginUpdate and EndUpdate batch the additions.
					case 7:
						TDataSource DataSource = GetDataSource();
						if (DataSource != null && DataSource.DataSet != null)
						{
							TDataSet DataSet = DataSource.DataSet;
							Collection.BeginUpdate();
							try
							{
								int I = 0;
								int Last = DataSet.FieldList.Count - 1;
								if (Last >= I)
								{
									Last++;
									do
									{
										((TDBGridColumns)Collection).Add().FieldName = DataSet.FieldList.get_Fields(I).FullName;
										I++;
									}
									while (!(I == Last));
								}
							}
							finally
							{
								Collection.EndUpdate();
							}
						}
						break;
				}
			}
			finally
			{
				UnlockState();
				UpdateListbox();
				SetSelection();
				((DesignIntf.IDesigner60)(Designer)).Modified();
			}
		}
		public void RestoreDefaultsClick(object Sender)
		{
			Collection.BeginUpdate();
			try
			{
				int I = 0;
				int Last = Collection.Count - 1;
				if (Last >= I)
				{
					Last++;
					do
					{
						if (ListView1.Items[I].Selected)
						{
							(((TDBGridColumns)Collection)[I]).RestoreDefaults();
						}
						I++;
					}
					while (!(I == Last));
				}
			}
			finally
			{
				Collection.EndUpdate();
				UpdateListbox();
				((DesignIntf.IDesigner60)(Designer)).Modified();
			}
		}
		public void AddAllFieldsCmdUpdate(object Sender)
		{
			TDataSource DataSource = GetDataSource();
			// The && chain short-circuits, so DataSet and FieldCount are read only when the
			// preceding values are non-null.
			AddAllFieldsCmd.Enabled = (((DataSource == null) == false) && ((DataSource.DataSet == null) == false) && (DataSource.DataSet.FieldCount > 0));
		}
		public void RestoreDefaultsCmdUpdate(object Sender)
		{
			RestoreDefaultsCmd.Enabled = (((Collection == null) == false) && ((TDBGridColumns)Collection).State == TDBGridColumnsState.csCustomized);
		}
		/// <summary>
		/// After the base check accepts, every selected column that has a Field must share the
		/// ParentField of the first such column. Columns without a Field are ignored. The drop
		/// target must then either have no Field or share that same parent. If no selected column
		/// has a Field, ParentField stays null, and only targets with no parent field, or no Field
		/// at all, are accepted. If no item is under the point, the base result stands.
		/// </summary>
		public void ListView1DragOver(object Sender, object Source, int X, int Y, TDragState State, ref bool Accept)
		{
			base.ListView1DragOver(Sender, Source, X, Y, State, ref Accept);
			if (Accept)
			{
				TColumn col;
				int Last = ListView1.Items.Count - 1;
				TListItem SelectedItem;
				bool First = true;
				TField ParentField = null;
				int I = 0;
				if (Last >= I)
				{
					Last++;
					do
					{
						if (ListView1.Items[I].Selected)
						{
							col = ((TDBGridColumns)Collection)[I];
							if ((col.Field != null))
							{
								if (First)
								{
									ParentField = col.Field.ParentField;
									First = false;
								}
								else
								{
									// Object.Equals treats two nulls as equal, so top-level fields
									// match each other.
									if (!Object.Equals(col.Field.ParentField, ParentField))
									{
										Accept = false;
										return;
									}
								}
							}
						}
						I++;
					}
					while (!(I == Last));
				}
				SelectedItem = ListView1.GetItemAt(X, Y);
				if ((SelectedItem != null))
				{
					col = ((TDBGridColumns)Collection)[SelectedItem.Index];
					Accept = ((SelectedItem != null) && (((col.Field == null) || Object.Equals(col.Field.ParentField, ParentField))));
				}
			}
		}
		public TDBGridColumnsEditor(System.ComponentModel.Component AOwner)
			: base(AOwner)
		{
		}
		public TDBGridColumnsEditor(System.ComponentModel.Component AOwner, int Dummy, Elrevia.Vcl.Forms.__n5282dcb73b7e25acd120ba7d Flags)
			: base(AOwner, Dummy, Flags)
		{
		}
		/// <summary>
		/// New columns can be added only to a customized collection. The Index argument is not
		/// consulted.
		/// </summary>
		protected internal override bool CanAdd(int Index)
		{
			return ((Collection == null) == false) && ((TDBGridColumns)Collection).State == TDBGridColumnsState.csCustomized;
		}
		/// <summary>
		/// Returns null when there is no component or when its class lacks a class-typed
		/// "DataSource" property. Otherwise it casts the property's value to TDataSource.
		/// </summary>
		public TDataSource GetDataSource()
		{
			System.Reflection.MemberInfo PropInfo;
			TDataSource Result = null;
			if ((Component != null))
			{
				PropInfo = TypInfo.Unit.GetPropInfo(Delphi.System.TObjectHelper.ClassInfo(Delphi.System.Unit.GetClassOf(Component)), "DataSource");
				if ((PropInfo != null) && (TypInfo.Unit.KindOf(TPropInfoHelper.PropType(PropInfo)) == TTypeKind.tkClass))
				{
					Result = (TDataSource)TypInfo.Unit.GetObjectProp(Component, PropInfo, default(ClassReference));
				}
			}
			return Result;
		}
		/// <summary>
		/// Forces Unit's class constructor to run before this editor type is first used.
		/// </summary>
		static TDBGridColumnsEditor()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}
}
