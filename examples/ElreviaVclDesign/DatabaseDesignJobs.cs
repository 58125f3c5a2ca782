/*
 * Exercises two database design packages without the IDE, from a job name and a database file.
 * Each job registers its package, deletes any old file, and builds a data module with a database
 * and a few tables and procedures. It then wraps the module in a form designer and works its
 * property editors and component editors. Dialogs are played by a handler that Modal installs just
 * before the verb or Edit call that opens them. Results and the designer's change count are
 * written to the console.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Design.DesignEditors;
using Elrevia.Vcl.Design.DesignIntf;
using Elrevia.Vcl.Design.StandIn;
using Elrevia.Vcl.Forms;

namespace Elrevia.Vcl.Design.Example
{
	/// <summary>
	/// The BDE (013) and Interbase (035) design packages: the IDE loads the package, opens a data module whose
	/// components use a database file, and works the name editors and the component editors' dialogs as a user would.
	/// </summary>
	public static class DatabaseDesignJobs
	{
		/// <summary>
		/// args[0] picks the job and args[1] is the database file; an unknown job prints the usage
		/// and returns 2.
		/// </summary>
		public static int Run(string[] args)
		{
			switch (args[0])
			{
				case "ib": return Interbase(args[1]);
				case "bde": return Bde(args[1]);
				default: Console.WriteLine("jobs: ib <database file> | bde <database file>"); return 2;
			}
		}

		/// <summary>
		/// Names the component and hands back the same instance, so a component can be created,
		/// named and assigned in one expression.
		/// </summary>
		internal static T Named<T>(T component, string name) where T : Component { TComponentHelper.SetName(component, name); return component; }

		/// <summary>
		/// The handler is assigned, not added, so each call replaces the previous one and must come
		/// right before the call that opens its dialog; a modal form of another type would fail the
		/// cast.
		/// </summary>
		internal static void Modal<T>(Action<T> user) where T : TForm => Forms.Unit.Application.OnModalBegin = form => user((T)form);

		/// <summary>
		/// 13 is the Enter key's virtual-key code, so the button acts as if Enter were pressed with
		/// it focused, as a user closing the dialog would.
		/// </summary>
		internal static void Press(StdCtrls.TButton button) => button.Perform(Messages.Unit.CM_DIALOGKEY, 13, 0);

		internal static string Values(TPropertyEditor editor)
		{
			var values = new List<string>();
			// GetValues calls back once per offered value; the values are kept in that order.
			editor.GetValues(s => values.Add(s));
			return string.Join(", ", values);
		}

		/// <summary>
		/// Normalises line breaks and drops trailing ones before joining, so "a\r\nb\r\n" becomes
		/// "a | b".
		/// </summary>
		static string Lines(TStrings lines) => lines.Text.Replace("\r\n", "\n").TrimEnd('\n').Replace("\n", " | ");

		static void Verbs(TComponentEditor editor, Component component)
		{
			var verbs = new List<string>();
			// Verbs are listed by index; the ExecuteVerb indexes used later refer to this order.
			for (int i = 0; i < editor.GetVerbCount(); i++) verbs.Add(editor.GetVerb(i));
			Console.WriteLine("  " + TComponentHelper.get_Name(component) + ": " + editor.GetType().Name + " verbs: " + string.Join(", ", verbs));
		}

		static void Palette()
		{
			foreach (var page in TIde.Palette) Console.WriteLine("  palette " + page.Key + ": " + string.Join(", ", page.Value.ConvertAll(c => c.InstanceType.Name)));
			// The counts show how many editors the Register call added to the global registries.
			Console.WriteLine("  property editors " + DesignIntf.Unit.PropertyEditors.Count + ", component editors " + DesignIntf.Unit.ComponentEditors.Count);
		}

		/// <summary>Creates the database file with two tables, a generator and a procedure, then works 035's editors on it.</summary>
		static int Interbase(string file)
		{
			Console.WriteLine("Register 035 (Interbase design)");
			Elrevia.Vcl.Design.IBDBReg.Unit.Register();
			Palette();

			// Deleted first so CreateDatabase does not meet an existing file on a second run.
			if (File.Exists(file)) File.Delete(file);
			var module = Named(new TDataModule(null), "IBModule");
			var database = Named(new IBDatabase.TIBDatabase(module), "Database1");
			database.DatabaseName = file;
			// These are creation parameters for CreateDatabase; once the file exists they are
			// replaced by the connection parameters below.
			database.Params.Text = "USER 'SYSDBA' PASSWORD 'masterkey' DEFAULT CHARACTER SET NONE";
			database.CreateDatabase();
			database.Close();
			database.Params.Text = "user_name=SYSDBA\npassword=masterkey";
			// With the login prompt off, the stored user name and password are used when the
			// editors reconnect, and no dialog interrupts the run.
			database.LoginPrompt = false;
			var transaction = Named(new IBDatabase.TIBTransaction(module), "Transaction1");
			transaction.DefaultDatabase = database;
			database.DefaultTransaction = transaction;
			transaction.StartTransaction();
			foreach (string sql in new[] {
				"CREATE TABLE ITEMS (ID INTEGER NOT NULL PRIMARY KEY, NAME VARCHAR(40), PRICE NUMERIC(12,2))",
				"CREATE TABLE CUSTOMERS (CUST_NO INTEGER NOT NULL, CITY VARCHAR(30))",
				"CREATE GENERATOR GEN_ITEMS",
				"CREATE PROCEDURE ITEM_COUNT RETURNS (N INTEGER) AS BEGIN SELECT COUNT(*) FROM ITEMS INTO :N; SUSPEND; END" })
			{
				// ParamCheck is off so the procedure's ":N" is passed to the server as written
				// instead of being taken as a query parameter.
				var q = new IBSQL.TIBSQL(null) { Database = database, Transaction = transaction, ParamCheck = false };
				q.SQL.Text = sql;
				q.ExecQuery();
				q.Free();
			}
			// Committed before the editors run, so the tables, generator and procedure they list
			// are already visible.
			transaction.Commit();
			var designer = new TFormDesigner(module);

			Console.WriteLine("Name editors");
			var table = Named(new IBTable.TIBTable(module), "Table1");
			table.Database = database;
			var proc = Named(new IBStoredProc.TIBStoredProc(module), "Proc1");
			proc.Database = database;
			Console.WriteLine("  Table1.TableName: " + Values(designer.GetPropertyEditor("TableName", table)));
			Console.WriteLine("  Proc1.StoredProcName: " + Values(designer.GetPropertyEditor("StoredProcName", proc)));

			Console.WriteLine("Transaction editor");
			TComponentEditor editor = designer.GetComponentEditor(transaction);
			Verbs(editor, transaction);
			// Picks the first predefined transaction group and calls its click handler, which
			// fills the dialog's parameters; OK then writes them back to Transaction1.
			Modal<IBTransactionEdit.TIBTransactionEditForm>(form =>
			{
				form.TransactionGroup.ItemIndex = 0;
				form.TransactionGroupClick(null);
				Press(form.OKBtn);
			});
			editor.ExecuteVerb(0);
			Console.WriteLine("  Transaction1.Params: " + Lines(transaction.Params));

			Console.WriteLine("Update SQL editor");
			var query = Named(new IBQuery.TIBQuery(module), "Query1");
			query.Database = database;
			query.Transaction = transaction;
			query.SQL.Text = "select ID, NAME, PRICE from ITEMS";
			var update = Named(new IBUpdateSQL.TIBUpdateSQL(module), "Update1");
			query.UpdateObject = update;
			editor = designer.GetComponentEditor(update);
			Verbs(editor, update);
			Modal<IBUpdateSQLEditor.TIBUpdateSQLEditForm>(form =>
			{
				form.GetTableFieldsButtonClick(null);
				// Both lists are walked by KeyFieldList's count; index 0 (ID) becomes the only key
				// field and every other field is marked for update.
				for (int i = 0; i < form.KeyFieldList.Items.Count; i++) { form.KeyFieldList.set_Selected(i, i == 0); form.UpdateFieldList.set_Selected(i, i > 0); }
				form.GenerateButtonClick(null);
				Press(form.OkButton);
			});
			editor.ExecuteVerb(0);
			Console.WriteLine("  ModifySQL: " + Lines(update.ModifySQL));
			Console.WriteLine("  InsertSQL: " + Lines(update.InsertSQL));
			Console.WriteLine("  DeleteSQL: " + Lines(update.DeleteSQL));
			Console.WriteLine("  RefreshSQL: " + Lines(update.RefreshSQL));

			Console.WriteLine("Generator editor");
			var dataSet = Named(new IBCustomDataSet.TIBDataSet(module), "DataSet1");
			dataSet.Database = database;
			dataSet.Transaction = transaction;
			dataSet.SelectSQL.Text = "select ID, NAME from ITEMS";
			TPropertyEditor generator = designer.GetPropertyEditor("GeneratorField", dataSet);
			Console.WriteLine("  DataSet1.GeneratorField: " + generator.GetValue() + ", generators: " + Values(generator));
			// The increment is set to text that is not a number to show what the editor keeps in
			// that case.
			Modal<IBGeneratorEditor.TfrmGeneratorEditor>(form =>
			{
				form.cbxGenerators.Text = "GEN_ITEMS";
				form.cbxFields.Text = "ID";
				form.edtIncrement.Text = "ten";
				Press(form.btnOk);
			});
			generator.Edit();
			Console.WriteLine("  DataSet1.GeneratorField := " + generator.GetValue() + " (the increment 'ten' is no number: 1 kept)");
			Console.WriteLine("Database editor");
			editor = designer.GetComponentEditor(database);
			Verbs(editor, database);
			Modal<IBDatabaseEdit.TIBDatabaseEditForm>(form =>
			{
				Console.WriteLine("  dialog: " + form.DatabaseName.Text + ", user " + form.UserName.Text);
				// Tests the connection with the dialog's current settings before the role is added
				// and the dialog accepted.
				form.TestClick(null);
				form.SQLRole.Text = "READER";
				Press(form.OKBtn);
			});
			editor.ExecuteVerb(0);
			Console.WriteLine("  Database1.Params: " + Lines(database.Params));

			Console.WriteLine("  designer modified " + designer.ModifiedCount + " times");
			database.Close();
			return 0;
		}

		/// <summary>Puts the database file behind an alias of the default session with two tables and a procedure, then works 013's editors on it.</summary>
		static int Bde(string file)
		{
			Console.WriteLine("Register 013 (BDE design)");
			Elrevia.Vcl.Design.BdeRtlReg.Unit.Register();
			Palette();

			if (File.Exists(file)) File.Delete(file);
			var aliasParams = new TStringList();
			aliasParams.Add("DATABASE NAME=" + file);
			// The alias makes the file reachable through the default session, so the designer-time
			// editors can find it by name.
			DBTables.Unit.Session.AddAlias("SHOP", "SQLITE", aliasParams);
			var module = Named(new TDataModule(null), "BdeModule");
			var database = Named(new DBTables.TDatabase(module), "Database1");
			// Components below refer to this database by DatabaseName "ShopDB", not by the alias.
			database.DatabaseName = "ShopDB";
			database.AliasName = "SHOP";
			database.LoginPrompt = false;
			database.Open();
			foreach (string sql in new[] {
				"CREATE TABLE ITEMS (ID INTEGER PRIMARY KEY, NAME VARCHAR(20) NOT NULL, PRICE DOUBLE)",
				"CREATE TABLE CUSTOMERS (CUST_NO INTEGER, CITY VARCHAR(30))",
				"INSERT INTO SYS_PROCEDURES VALUES ('ITEM_COUNT', 'SELECT COUNT(*) FROM ITEMS')",
				"INSERT INTO SYS_PROCEDURE_PARAMS VALUES ('ITEM_COUNT', 'N', 1, 'OUT', 'INTEGER')" })
				database.Execute(sql, null, false, IntPtr.Zero);
			var designer = new TFormDesigner(module);

			Console.WriteLine("Name editors");
			var table = Named(new DBTables.TTable(module), "Table1");
			table.DatabaseName = "ShopDB";
			var proc = Named(new DBTables.TStoredProc(module), "Proc1");
			proc.DatabaseName = "ShopDB";
			Console.WriteLine("  Database1.AliasName: " + Values(designer.GetPropertyEditor("AliasName", database)));
			Console.WriteLine("  Database1.DriverName: " + Values(designer.GetPropertyEditor("DriverName", database)));
			Console.WriteLine("  Database1.SessionName: " + Values(designer.GetPropertyEditor("SessionName", database)));
			Console.WriteLine("  Table1.DatabaseName: " + Values(designer.GetPropertyEditor("DatabaseName", table)));
			Console.WriteLine("  Table1.TableName: " + Values(designer.GetPropertyEditor("TableName", table)));
			Console.WriteLine("  Proc1.StoredProcName: " + Values(designer.GetPropertyEditor("StoredProcName", proc)));

			Console.WriteLine("Update SQL editor");
			var query = Named(new DBTables.TQuery(module), "Query1");
			query.DatabaseName = "ShopDB";
			query.SQL.Text = "select ID, NAME, PRICE from ITEMS";
			var update = Named(new DBTables.TUpdateSQL(module), "Update1");
			query.UpdateObject = update;
			TComponentEditor editor = designer.GetComponentEditor(update);
			Verbs(editor, update);
			Modal<Updsqled.TUpdateSQLEditForm>(form =>
			{
				form.GetTableFieldsButtonClick(null);
				// The primary-key button selects the key field; deselecting index 0 then keeps ID
				// out of the updated fields before the statements are generated.
				form.PrimaryKeyButtonClick(null);
				form.UpdateFieldList.set_Selected(0, false);
				form.GenerateButtonClick(null);
				Press(form.OkButton);
			});
			editor.ExecuteVerb(0);
			Console.WriteLine("  ModifySQL: " + Lines(update.ModifySQL));
			Console.WriteLine("  InsertSQL: " + Lines(update.InsertSQL));
			Console.WriteLine("  DeleteSQL: " + Lines(update.DeleteSQL));

			Console.WriteLine("Query editor");
			editor = designer.GetComponentEditor(query);
			Verbs(editor, query);
			// The last verb opens the query builder; the output shows whether its library loaded
			// and the SQL text afterwards.
			editor.ExecuteVerb(editor.GetVerbCount() - 1);
			Console.WriteLine("  query builder (SQLB.DLL) loaded: " + GqeDelph.Unit.GQELoaded() + "; Query1.SQL: " + Lines(query.SQL));

			Console.WriteLine("Table editor");
			table.TableName = "CUSTOMERS";
			editor = designer.GetComponentEditor(table);
			Verbs(editor, table);
			Modal<TblRename.TTableRenameForm>(form =>
			{
				form.NewName.Text = "CLIENTS";
				Press(form.OkButton);
			});
			// Verb 3 opens the rename dialog for the table named in TableName, so TableName is set
			// to CUSTOMERS first.
			editor.ExecuteVerb(3);
			Console.WriteLine("  renamed: Table1.TableName = " + table.TableName + "; the database's tables: " + Values(designer.GetPropertyEditor("TableName", table)));

			Console.WriteLine("UpdateObject property");
			TPropertyEditor updateObject = designer.GetPropertyEditor("UpdateObject", query);
			// Database1 is not an update object, so the editor raises EDesignPropertyError; only
			// that exception is caught, and others end the job.
			try { updateObject.SetValue("Database1"); }
			catch (EDesignPropertyError e) { Console.WriteLine("  Query1.UpdateObject := Database1 refused: " + e.Message); }

			Console.WriteLine("Database editor");
			editor = designer.GetComponentEditor(database);
			Verbs(editor, database);
			Modal<DbEdit.TDBEditForm>(form =>
			{
				// Calling the drop-down handler fills the alias list, as opening the combo box
				// would, before it is printed.
				form.AliasNameDropDown(null);
				Console.WriteLine("  aliases offered: " + Lines(form.AliasName.Items));
				form.DefaultsButtonClick(null);
				form.KeepConnection.Checked = false;
				// The OK handler is called directly instead of through Press, so it runs without a
				// key message.
				form.OkButtonClick(null);
			});
			editor.ExecuteVerb(0);
			Console.WriteLine("  Database1 connected: " + database.Connected + ", keeps connection: " + database.KeepConnection + ", params: " + Lines(database.Params));
			Console.WriteLine("  designer modified " + designer.ModifiedCount + " times");
			return 0;
		}
	}
}
