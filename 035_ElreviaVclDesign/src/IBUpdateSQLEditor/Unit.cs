/*
 * Editing entry points for update-SQL statements and helpers used by the update-SQL editor form.
 * EditIBUpdateSQL edits an existing update-SQL component in place. EditIBDataSet builds a
 * temporary query and update-SQL pair from a dataset. It runs the same form in nested mode and
 * copies the four statements back only when the edit succeeds. The pick-list helpers move
 * selections between a multi-select list box and a TStrings list. OpenDataSet lists a dataset's
 * field names. The two parser helpers pull table and field names out of SQL text.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Elrevia.Vcl;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Dialogs;
using Elrevia.Vcl.StdCtrls;
using Elrevia.Vcl.IBXConst;
using Elrevia.Vcl.ExtCtrls;
using Elrevia.Vcl.ComCtrls;
using Elrevia.Vcl.IB;
using Elrevia.Vcl.IBDatabase;
using Elrevia.Vcl.IBSQL;
using Elrevia.Vcl.IBUpdateSQL;
using Elrevia.Vcl.IBCustomDataSet;
using Elrevia.Vcl.IBTable;
using Elrevia.Vcl.IBQuery;
using Elrevia.Vcl.TypInfo;
using Elrevia.Vcl.Design.LibHelp;

/* Delphi System Unit */
using Elrevia.Delphi.System;
/* Delphi Windows Unit */
using Elrevia.Vcl.Windows;
/* Delphi SysUtils Unit */
using Elrevia.Vcl.SysUtils;
/* Delphi DBCtrls Unit */
using Elrevia.Vcl.DBCtrls;
/* Delphi Buttons Unit */
using Elrevia.Vcl.Buttons;

namespace Elrevia.Vcl.Design.IBUpdateSQLEditor
{
	public class Unit
	{
		static Unit()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Forms.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ExtCtrls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.StdCtrls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Controls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ComCtrls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Menus.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IB.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBDatabase.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBUpdateSQL.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBCustomDataSet.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBTable.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBQuery.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBXConst.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Dialogs.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.TypInfo.Unit).TypeHandle);
			InitializeUnit();
		}

		/// <summary>
		/// Edits an existing update-SQL component directly; FNested is false because no
		/// table has been picked yet.
		/// </summary>
		public static bool EditIBUpdateSQL(TIBUpdateSQL AUpdateSQL)
		{
			// The result is whatever the form's Edit returns; the form is freed afterwards either
			// way.
			bool Result = default;
			TIBUpdateSQLEditForm UpdateSQLEditForm = new TIBUpdateSQLEditForm(Elrevia.Vcl.Forms.Unit.Application);
			try
			{
				UpdateSQLEditForm.FNested = false;
				UpdateSQLEditForm.FUpdateSQL = AUpdateSQL;
				Result = UpdateSQLEditForm.Edit();
			}
			finally
			{
				UpdateSQLEditForm.Free();
			}
			return Result;
		}

		public static bool EditIBDataSet(TIBDataSet ADataSet)
		{
			bool Result = default;
			// Both temporaries are created with the dataset as owner but are freed explicitly in
			// the outer finally block.
			TIBUpdateSQL UpdateSQL = new TIBUpdateSQL(ADataSet);
			TIBQuery SelectSQL = new TIBQuery(ADataSet);
			TIBUpdateSQLEditForm UpdateSQLEditForm = null;
			try
			{
				// The name is the prefix plus the dataset's name, so a dataset called DS1 gives
				// IBXInternalDS1.
				SelectSQL.Name = "IBXInternal" + ADataSet.Name;
				SelectSQL.Database = ADataSet.Database;
				SelectSQL.Transaction = ADataSet.Transaction;
				SelectSQL.SQL.Assign(ADataSet.SelectSQL);
				// Linking the update object lets the form reach the select statement, connection
				// and transaction through the query.
				SelectSQL.UpdateObject = UpdateSQL;
				// The form edits copies of the dataset's statements, so the dataset itself is
				// untouched until the edit succeeds.
				UpdateSQL.ModifySQL.Assign(ADataSet.ModifySQL);
				UpdateSQL.InsertSQL.Assign(ADataSet.InsertSQL);
				UpdateSQL.DeleteSQL.Assign(ADataSet.DeleteSQL);
				UpdateSQL.RefreshSQL.Assign(ADataSet.RefreshSQL);
				UpdateSQLEditForm = new TIBUpdateSQLEditForm(Elrevia.Vcl.Forms.Unit.Application);
				try
				{
					// Nested mode marks that the form is working on these temporary copies rather
					// than a real update-SQL component.
					UpdateSQLEditForm.FNested = true;
					UpdateSQLEditForm.FUpdateSQL = UpdateSQL;
					Result = UpdateSQLEditForm.Edit();
				}
				finally
				{
					UpdateSQLEditForm.Free();
				}
				if (Result)
				{
					// The dataset is closed before its statements are replaced. A cancelled edit
					// leaves it open with its old statements.
					ADataSet.Close();
					ADataSet.RefreshSQL.Assign(UpdateSQL.RefreshSQL);
					ADataSet.InsertSQL.Assign(UpdateSQL.InsertSQL);
					ADataSet.ModifySQL.Assign(UpdateSQL.ModifySQL);
					ADataSet.DeleteSQL.Assign(UpdateSQL.DeleteSQL);
				}
			}
			finally
			{
				// Runs whether or not editing succeeded or threw, so the temporaries never outlast
				// the call.
				UpdateSQL.Free();
				SelectSQL.Free();
			}
			return Result;
		}

		/// <summary>
		/// Rebuilds Strings from the selected items, in list-box order; with nothing selected
		/// Strings ends up empty.
		/// </summary>
		internal static void PickListToStrings(TListBox ListBox, TStrings Strings)
		{
			int I = 0;
			Strings.Clear();
			for (I = 0; I <= ListBox.Items.Count - 1; I++)
			{
				if (ListBox.get_Selected(I))
					Strings.Add(ListBox.Items.get_Strings(I));
			}
		}

		/// <summary>
		/// Selects each list item found in Strings, deselects the rest and returns how many were
		/// selected. Example: items A, B, C with Strings holding B and X gives only B selected and
		/// a result of 1.
		/// </summary>
		internal static int StringsToPickList(TListBox ListBox, TStrings Strings)
		{
			int Result = 0;
			int I = 0;
			ListBox.Items.BeginUpdate();
			Result = 0;
			try
			{
				for (I = 0; I <= ListBox.Items.Count - 1; I++)
				{
					if (Strings.IndexOf(ListBox.Items.get_Strings(I)) > -1)
					{
						ListBox.set_Selected(I, true);
						Result++;
					}
					else
						ListBox.set_Selected(I, false);
				}
				// Resets the focus and scroll position to the top, but only when there is an item
				// to point at.
				if (ListBox.Items.Count > 0)
				{
					ListBox.ItemIndex = 0;
					ListBox.TopIndex = 0;
				}
			}
			finally
			{
				// EndUpdate is in finally, so a failure in the loop does not leave the list box
				// stuck in update mode.
				ListBox.Items.EndUpdate();
			}
			return Result;
		}

		/// <summary>
		/// Selects every item and scrolls to the top; an empty list only gets BeginUpdate and
		/// EndUpdate.
		/// </summary>
		internal static void PickListSelectAll(TListBox ListBox)
		{
			int I = 0;
			ListBox.Items.BeginUpdate();
			try
			{
				for (I = 0; I <= ListBox.Items.Count - 1; I++)
					ListBox.set_Selected(I, true);
				if (ListBox.Items.Count > 0)
				{
					ListBox.ItemIndex = 0;
					ListBox.TopIndex = 0;
				}
			}
			finally
			{
				ListBox.Items.EndUpdate();
			}
		}

		/// <summary>
		/// Fills Strings with the names of the dataset's field definitions. Internal calculated
		/// fields are included only when CalcFields is true.
		/// </summary>
		internal static void OpenDataSet(TDataSet ADataSet, string ADatasetName, TStrings Strings, [DefaultParameterValue(true)] bool CalcFields)
		{
			int I = 0;
			try
			{
				ADataSet.FieldDefs.Update();
				Strings.BeginUpdate();
				try
				{
					Strings.Clear();
					for (I = 0; I <= ADataSet.FieldDefs.Count - 1; I++)
					{
						// An item is kept if it is not an internal calculated field, or if
						// CalcFields asks for them too.
						if (!ADataSet.FieldDefs.get_Items(I).InternalCalcField | CalcFields)
							Strings.Add(ADataSet.FieldDefs.get_Items(I).Name);
					}
				}
				finally
				{
					Strings.EndUpdate();
				}
			}
			catch (Exception)
			{
				// Errors are swallowed. A message names the dataset only when ADatasetName is
				// non-empty, so an empty name makes failures silent. Strings may keep any names
				// added before the error.
				if (!string.IsNullOrEmpty(ADatasetName))
					Elrevia.Vcl.Dialogs.Unit.MessageDlg(Elrevia.Vcl.SysUtils.Unit.Format(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.IBXConst.Unit), "Elrevia.Vcl.IBXConst:SSQLDataSetOpen"), new object[] {ADatasetName}), TMsgDlgType.mtError, TMsgDlgButtons.mbOK, 
						0);
			}
		}

		/// <summary>
		/// Parses the SQL once and lets the parser add the names of the tables the select reads
		/// from into Strings.
		/// </summary>
		internal static void GetSQLTableName([In] string SQL, TStrings Strings)
		{
			TSQLParser InternalSQLParser = new TSQLParser(SQL);
			try
			{
				InternalSQLParser.GetSelectTableNames(Strings);
			}
			finally
			{
				InternalSQLParser.Free();
			}
		}

		/// <summary>
		/// TableName is filled through ref. A null list skips its pass. ResetIndex before each pass
		/// makes each parse start from the beginning of the SQL.
		/// </summary>
		internal static void GetSQLTableFields([In] string SQL, ref string TableName, TStrings UpdateFields, TStrings WhereFields)
		{
			TSQLParser InternalSQLParser = new TSQLParser(SQL);
			try
			{
				InternalSQLParser.GetUpdateTableName(ref TableName);
				if (UpdateFields != null)
				{
					InternalSQLParser.ResetIndex();
					InternalSQLParser.GetUpdateFields(UpdateFields);
				}
				if (WhereFields != null)
				{
					InternalSQLParser.ResetIndex();
					InternalSQLParser.GetWhereFields(WhereFields);
				}
			}
			finally
			{
				InternalSQLParser.Free();
			}
		}

		public static void InitializeUnit()
		{
		}
	}
}
