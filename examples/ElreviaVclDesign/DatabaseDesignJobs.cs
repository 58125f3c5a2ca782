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
		public static int Run(string[] args)
		{
			TIde.Start();
			Dialogs.Unit.OnMessageDlg = (msg, type, buttons) => { Console.WriteLine("  message: " + msg); return Dialogs.Unit.mrOk; };
			switch (args[0])
			{
				case "ib": return Interbase(args[1]);
				default: Console.WriteLine("jobs: ib <database file>"); return 2;
			}
		}

		static T Named<T>(T component, string name) where T : Component { TComponentHelper.SetName(component, name); return component; }

		static void Modal<T>(Action<T> user) where T : TForm => Forms.Unit.Application.OnModalBegin = form => user((T)form);

		static void Press(StdCtrls.TButton button) => button.Perform(Messages.Unit.CM_DIALOGKEY, 13, 0);

		static string Values(TPropertyEditor editor)
		{
			var values = new List<string>();
			editor.GetValues(s => values.Add(s));
			return string.Join(", ", values);
		}

		static string Lines(TStrings lines) => lines.Text.Replace("\r\n", "\n").TrimEnd('\n').Replace("\n", " | ");

		static void Verbs(TComponentEditor editor, Component component)
		{
			var verbs = new List<string>();
			for (int i = 0; i < editor.GetVerbCount(); i++) verbs.Add(editor.GetVerb(i));
			Console.WriteLine("  " + TComponentHelper.get_Name(component) + ": " + editor.GetType().Name + " verbs: " + string.Join(", ", verbs));
		}

		static void Palette()
		{
			foreach (var page in TIde.Palette) Console.WriteLine("  palette " + page.Key + ": " + string.Join(", ", page.Value.ConvertAll(c => c.InstanceType.Name)));
			Console.WriteLine("  property editors " + DesignIntf.Unit.PropertyEditors.Count + ", component editors " + DesignIntf.Unit.ComponentEditors.Count);
		}

		/// <summary>Creates the database file with two tables, a generator and a procedure, then works 035's editors on it.</summary>
		static int Interbase(string file)
		{
			Console.WriteLine("Register 035 (Interbase design)");
			Elrevia.Vcl.Design.IBDBReg.Unit.Register();
			Palette();

			if (File.Exists(file)) File.Delete(file);
			var module = Named(new TDataModule(null), "IBModule");
			var database = Named(new IBDatabase.TIBDatabase(module), "Database1");
			database.DatabaseName = file;
			database.Params.Text = "USER 'SYSDBA' PASSWORD 'masterkey' DEFAULT CHARACTER SET NONE";
			database.CreateDatabase();
			database.Close();
			database.Params.Text = "user_name=SYSDBA\npassword=masterkey";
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
				var q = new IBSQL.TIBSQL(null) { Database = database, Transaction = transaction, ParamCheck = false };
				q.SQL.Text = sql;
				q.ExecQuery();
				q.Free();
			}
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
			Modal<IBGeneratorEditor.TfrmGeneratorEditor>(form =>
			{
				form.cbxGenerators.Text = "GEN_ITEMS";
				form.cbxFields.Text = "ID";
				form.edtIncrement.Text = "ten";
				Press(form.btnOk);
			});
			generator.Edit();
			Console.WriteLine("  DataSet1.GeneratorField := " + generator.GetValue() + " (the increment 'ten' refused, 1 kept)");
			Console.WriteLine("Database editor");
			editor = designer.GetComponentEditor(database);
			Verbs(editor, database);
			Modal<IBDatabaseEdit.TIBDatabaseEditForm>(form =>
			{
				Console.WriteLine("  dialog: " + form.DatabaseName.Text + ", user " + form.UserName.Text);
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
	}
}
