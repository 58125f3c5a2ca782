/*
 * Lets the user edit an update object's modify, insert and delete statements as text, or
 * regenerate them from a chosen table and selected key and update fields. Edit copies the three
 * statements into FSQL, fills the table box and field lists from the data set's SQL or table and
 * from any existing modify statement, and shows the form modally. The memo displays one statement
 * at a time, and edits reach FSQL only when the user switches statement or presses OK. Only an OK
 * result writes the copies back to the update object.
 */
using System;
using System.ComponentModel;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBTables;
using Elrevia.Vcl.ExtCtrls;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.StdCtrls;

namespace Elrevia.Vcl.Design.Updsqled
{
	/// <summary>
	/// The update SQL editor of a BDE update object: the table to update (those its data set's SQL reads from), the
	/// key fields and the fields to update (of the data set, or of the table itself), and the modify, insert and
	/// delete statements generated from them and edited as text. Its layout is the text form file
	/// TUpdateSQLEditForm.dfm.
	/// </summary>
	public partial class TUpdateSQLEditForm
	{
		public TComboBox UpdateTableName;
		public TListBox KeyFieldList, UpdateFieldList;
		public TButton GetTableFieldsButton, DefaultButton, PrimaryKeyButton, GenerateButton, OkButton, CancelButton;
		public TCheckBox QuoteFields;
		public TRadioGroup StatementType;
		public TMemo SQLMemo;
		/// <summary>
		/// Reads the update table's fields and indexes. Edit gives it the data set's session and
		/// database, and TempTable sets its table name.
		/// </summary>
		public TTable FTempTable;

		internal TUpdateSQL FUpdateSQL;
		internal TDataSet FDataSet;
		/// <summary>
		/// The statement copies, indexed by TUpdateKind cast to int. FStmtIndex is the one shown in
		/// the memo.
		/// </summary>
		internal TStrings[] FSQL = new TStrings[3];
		internal int FStmtIndex;
		/// <summary>
		/// FDatasetDefaults is true while the lists hold the data set's fields with all of them
		/// selected, and it disables the Default button. FSettingsChanged is set by SettingsChanged
		/// and cleared after generating.
		/// </summary>
		internal bool FSettingsChanged, FDatasetDefaults;

		public TUpdateSQLEditForm(Component AOwner) : base(AOwner) { }

		/// <summary>Edits copies of the three statements; OK writes them back.</summary>
		internal bool Edit()
		{
			FDataSet = FUpdateSQL.DataSet;
			Caption = TComponentHelper.get_Name(TComponentHelper.get_Owner(FUpdateSQL)) + TypInfo.Unit.DotSep + TComponentHelper.get_Name(FUpdateSQL);
			if (FDataSet is TDBDataSet dbDataSet)
			{
				FTempTable.SessionName = dbDataSet.SessionName;
				FTempTable.DatabaseName = dbDataSet.DatabaseName;
			}
			for (TUpdateKind u = TUpdateKind.ukModify; u <= TUpdateKind.ukDelete; u++)
			{
				FSQL[(int)u] = new TStringList();
				FSQL[(int)u].Assign(FUpdateSQL.get_SQL(u));
			}
			FStmtIndex = 0;
			SQLMemo.Lines.Assign(FSQL[0]);
			InitUpdateTableNames();
			InitGenerateOptions();
			if (ShowModal() != Elrevia.Vcl.Controls.Unit.mrOk) return false;
			// Only reached on OK, so a cancelled dialog leaves the update object's statements as
			// they were.
			for (TUpdateKind u = TUpdateKind.ukModify; u <= TUpdateKind.ukDelete; u++) FUpdateSQL.set_SQL(u, FSQL[(int)u]);
			return true;
		}

		/// <summary>Keeps the statement shown before showing the one chosen.</summary>
		public void StatementTypeClick(object Sender)
		{
			// Saving before switching keeps typed edits. Max guards against ItemIndex being -1
			// when no item is selected.
			if (SQLMemo.Modified) FSQL[FStmtIndex].Assign(SQLMemo.Lines);
			FStmtIndex = System.Math.Max(0, StatementType.ItemIndex);
			SQLMemo.Lines.Assign(FSQL[FStmtIndex]);
			// Clearing the flag stops the reloaded text from being saved back as if it were an
			// edit.
			SQLMemo.Modified = false;
		}

		public void OkButtonClick(object Sender)
		{
			// The statement still shown has not reached FSQL unless the user switched away from
			// it, so it is saved here.
			if (SQLMemo.Modified) FSQL[FStmtIndex].Assign(SQLMemo.Lines);
		}

		public void GetTableFieldsButtonClick(object Sender)
		{
			GetTableFieldNames();
			SetDefaultSelections();
			SettingsChanged(Sender);
		}

		public void DefaultButtonClick(object Sender)
		{
			GetDataSetFieldNames();
			// Setting this flag makes SetButtonStates disable the Default button. FSettingsChanged
			// is left untouched.
			FDatasetDefaults = true;
			SetDefaultSelections();
			SetButtonStates();
		}

		public void PrimaryKeyButtonClick(object Sender)
		{
			SelectPrimaryKeyFields();
			SettingsChanged(Sender);
		}

		public void GenerateButtonClick(object Sender)
		{
			GenerateSQL();
			FSettingsChanged = false;
		}

		public void SettingsChanged(object Sender)
		{
			FSettingsChanged = true;
			FDatasetDefaults = false;
			SetButtonStates();
		}

		/// <summary>The tables the data set's SQL reads from, or the table of a table.</summary>
		internal void InitUpdateTableNames()
		{
			UpdateTableName.Items.Clear();
			// For a query, the tables are parsed from its SQL text. For a table, its own name is
			// used, if it has one.
			if (FDataSet is TQuery query) Unit.GetSQLTableNames(query.SQL.Text, UpdateTableName.Items);
			else if (FDataSet is TTable table && table.TableName != "") UpdateTableName.Items.Add(table.TableName);
			if (UpdateTableName.Items.Count > 0) UpdateTableName.ItemIndex = 0;
		}

		/// <summary>The selections the modify statement made, else the data set's fields all selected.</summary>
		internal void InitGenerateOptions()
		{
			string tableName = "";
			var updateFields = new TStringList();
			var keyFields = new TStringList();
			// An existing modify statement supplies the table name and the field selections it
			// used.
			if (FSQL[0].Count > 0) Unit.ParseUpdateSQL(FSQL[0].Text, ref tableName, updateFields, keyFields);
			if (tableName != "")
			{
				if (UpdateTableName.Items.IndexOf(tableName) < 0) UpdateTableName.Items.Add(tableName);
				UpdateTableName.Text = tableName;
			}
			GetDataSetFieldNames();
			FDatasetDefaults = true;
			SetDefaultSelections();
			// A restored key selection means the lists no longer hold the defaults, so the Default
			// button becomes enabled.
			if (keyFields.Count > 0 && Unit.SetSelectedItems(KeyFieldList, keyFields) > 0) FDatasetDefaults = false;
			if (updateFields.Count > 0) Unit.SetSelectedItems(UpdateFieldList, updateFields);
			SetButtonStates();
		}

		internal void GetDataSetFieldNames()
		{
			// Without a data set, the lists keep whatever they held.
			if (FDataSet == null) return;
			Unit.GetDataFieldNames(FDataSet, TComponentHelper.get_Name(FDataSet), KeyFieldList.Items);
			UpdateFieldList.Items.Assign(KeyFieldList.Items);
		}

		internal void GetTableFieldNames()
		{
			Unit.GetDataFieldNames(TempTable(), UpdateTableName.Text, KeyFieldList.Items);
			UpdateFieldList.Items.Assign(KeyFieldList.Items);
			FDatasetDefaults = false;
		}

		internal void SetDefaultSelections()
		{
			Unit.SelectAll(KeyFieldList);
			Unit.SelectAll(UpdateFieldList);
		}

		internal void SetButtonStates()
		{
			// Generating needs a table name and at least one field in each list.
			GetTableFieldsButton.Enabled = UpdateTableName.Text != "";
			PrimaryKeyButton.Enabled = GetTableFieldsButton.Enabled && KeyFieldList.Items.Count > 0;
			GenerateButton.Enabled = GetTableFieldsButton.Enabled && KeyFieldList.Items.Count > 0 && UpdateFieldList.Items.Count > 0;
			DefaultButton.Enabled = FDataSet != null && !FDatasetDefaults;
		}

		/// <summary>Selects the key fields of the table's primary index.</summary>
		internal void SelectPrimaryKeyFields()
		{
			TTable table = TempTable();
			table.IndexDefs.Update();
			// All key fields are cleared first, so a table without a primary index ends with no
			// key selected.
			for (int i = 0; i < KeyFieldList.Items.Count; i++) KeyFieldList.set_Selected(i, false);
			for (int i = 0; i < table.IndexDefs.Count; i++)
			{
				TIndexDef index = table.IndexDefs.get_Items(i);
				if ((index.Options & TIndexOptions.ixPrimary) == 0) continue;
				var fields = new TStringList();
				foreach (string field in index.Fields.Split(';')) fields.Add(field);
				Unit.SetSelectedItems(KeyFieldList, fields);
				// Only the first primary index is used.
				break;
			}
		}

		/// <summary>The table named in the update table box.</summary>
		internal TTable TempTable()
		{
			// The table is closed and renamed only when the box names another table, so repeated
			// calls reuse the open one.
			if (FTempTable.TableName != UpdateTableName.Text)
			{
				FTempTable.Close();
				FTempTable.TableName = UpdateTableName.Text;
			}
			return FTempTable;
		}

		/// <summary>The modify, insert and delete statements of the selected key and update fields; none without them.</summary>
		internal void GenerateSQL()
		{
			// An empty key or update selection raises an error, and all three statements are left
			// unchanged.
			if (KeyFieldList.SelCount == 0 || UpdateFieldList.SelCount == 0)
				throw new EDatabaseError(Elrevia.Delphi.System.Unit.LoadResString(typeof(BDEConst.Unit), BDEConst.Unit.SSQLGenSelect));
			var keyFields = new TStringList();
			var updateFields = new TStringList();
			Unit.GetSelectedItems(KeyFieldList, keyFields);
			Unit.GetSelectedItems(UpdateFieldList, updateFields);
			// With QuoteFields checked, the table, fields and parameter names are all wrapped in
			// double quotes, e.g. :"NAME".
			string quote = QuoteFields.Checked ? "\"" : "", table = UpdateTableName.Text;
			string tableRef = quote + table + quote;
			TStrings modify = FSQL[(int)TUpdateKind.ukModify], insert = FSQL[(int)TUpdateKind.ukInsert], delete = FSQL[(int)TUpdateKind.ukDelete];
			// Example for table T, update fields A and B, key K, unquoted: "update T", "set", "  A
			// = :A,", "  B = :B", "where", "  K = :OLD_K".
			modify.Clear();
			modify.Add("update " + tableRef);
			modify.Add("set");
			for (int i = 0; i < updateFields.Count; i++)
				modify.Add("  " + quote + updateFields.get_Strings(i) + quote + " = :" + quote + updateFields.get_Strings(i) + quote + (i < updateFields.Count - 1 ? "," : ""));
			AddWhereClause(modify, keyFields, quote);
			insert.Clear();
			insert.Add("insert into " + tableRef);
			insert.Add("  (" + string.Join(", ", Quoted(updateFields, quote, "")) + ")");
			insert.Add("values");
			insert.Add("  (" + string.Join(", ", Quoted(updateFields, quote, ":")) + ")");
			delete.Clear();
			delete.Add("delete from " + tableRef);
			AddWhereClause(delete, keyFields, quote);
			SQLMemo.Modified = false;
			// With Modified cleared, the switch saves nothing and reloads the memo with the new
			// text, discarding any unsaved memo edits.
			StatementTypeClick(this);
		}

		static string[] Quoted(TStrings fields, string quote, string prefix)
		{
			var result = new string[fields.Count];
			// The prefix goes before the quote, so with ":" and quoting the result is :"A".
			// Without quoting it is :A.
			for (int i = 0; i < result.Length; i++) result[i] = prefix + quote + fields.get_Strings(i) + quote;
			return result;
		}

		/// <summary>"where" and each key field compared with its value before the change (the OLD_ parameter).</summary>
		static void AddWhereClause(TStrings SQL, TStrings keyFields, string quote)
		{
			SQL.Add("where");
			// OLD_ sits inside the quotes, e.g. :"OLD_K". Every line except the last ends with "
			// and".
			for (int i = 0; i < keyFields.Count; i++)
				SQL.Add("  " + quote + keyFields.get_Strings(i) + quote + " = :" + quote + "OLD_" + keyFields.get_Strings(i) + quote + (i < keyFields.Count - 1 ? " and" : ""));
		}
	}
}
