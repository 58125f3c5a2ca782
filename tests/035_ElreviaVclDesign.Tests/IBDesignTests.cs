/*
 * Loads the Interbase design package into TIde once, then works its editors against a new Firebird
 * file built for each test. That file holds two tables, a generator and a stored procedure. The
 * constructor captures message boxes in messages instead of showing them. Modal installs a hook
 * that runs the test's actions on the form an editor opens, so the hook must be set before the
 * verb or Edit call. Dispose clears both static hooks, closes the database and deletes the file.
 * Test parallelization is disabled, since these hooks are static.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Design.DesignEditors;
using Elrevia.Vcl.Design.DesignIntf;
using Elrevia.Vcl.Design.IBDatabaseEdit;
using Elrevia.Vcl.Design.IBDBReg;
using Elrevia.Vcl.Design.IBGeneratorEditor;
using Elrevia.Vcl.Design.IBTransactionEdit;
using Elrevia.Vcl.Design.IBUpdateSQLEditor;
using Elrevia.Vcl.Design.StandIn;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.IBCustomDataSet;
using Elrevia.Vcl.IBDatabase;
using Elrevia.Vcl.IBQuery;
using Elrevia.Vcl.IBSQL;
using Elrevia.Vcl.IBStoredProc;
using Elrevia.Vcl.IBTable;
using Elrevia.Vcl.IBUpdateSQL;
using Xunit;
using Dialogs = Elrevia.Vcl.Dialogs;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The Interbase design package (035) loaded into the stand-in IDE and worked on a data module whose components use a Firebird database file.</summary>
public class IBDesignTests : IDisposable
{
    /// <summary>
    /// A new name for each test instance, so no test sees another's tables or settings.
    /// </summary>
    readonly string path = Path.Combine(Path.GetTempPath(), "ibdesign-" + Guid.NewGuid().ToString("N") + ".fdb");
    readonly TDataModule module = new TDataModule(null);
    readonly TIBDatabase database;
    readonly TIBTransaction transaction;
    readonly TFormDesigner designer;
    readonly List<string> messages = new List<string>();

    /// <summary>
    /// Runs once for the class, so TIde is started and the palette and editors are registered only
    /// once.
    /// </summary>
    static IBDesignTests()
    {
        TIde.Start();
        Elrevia.Vcl.Design.IBDBReg.Unit.Register();
    }

    public IBDesignTests()
    {
        TComponentHelper.SetName(module, "IBModule");
        database = Named(new TIBDatabase(module), "Database1");
        database.DatabaseName = path;
        // These parameters are used only by CreateDatabase. Afterwards they are replaced by
        // name=value pairs, which the editor tests read back with get_Values.
        database.Params.Text = "USER 'SYSDBA' PASSWORD 'masterkey' DEFAULT CHARACTER SET NONE";
        database.CreateDatabase();
        database.Close();
        database.Params.Text = "user_name=SYSDBA\npassword=masterkey";
        // Turned off so that connecting never opens a login dialog.
        database.LoginPrompt = false;
        transaction = Named(new TIBTransaction(module), "Transaction1");
        transaction.DefaultDatabase = database;
        database.DefaultTransaction = transaction;
        transaction.StartTransaction();
        foreach (string sql in new[] {
            "CREATE TABLE ITEMS (ID INTEGER NOT NULL PRIMARY KEY, NAME VARCHAR(40), PRICE NUMERIC(12,2))",
            "CREATE TABLE CUSTOMERS (CUST_NO INTEGER NOT NULL, CITY VARCHAR(30))",
            "CREATE GENERATOR GEN_ITEMS",
            "CREATE PROCEDURE ITEM_COUNT RETURNS (N INTEGER) AS BEGIN SELECT COUNT(*) FROM ITEMS INTO :N; SUSPEND; END" })
        {
            var q = new TIBSQL(null) { Database = database, Transaction = transaction, ParamCheck = false };
            q.SQL.Text = sql;
            q.ExecQuery();
            q.Free();
        }
        // The schema is committed so the editors' own queries can see the new tables, generator
        // and procedure.
        transaction.Commit();
        designer = new TFormDesigner(module);
        // Each message is recorded and answered OK, so no dialog blocks the test. messages[0] is
        // the first message shown.
        Dialogs.Unit.OnMessageDlg = (msg, type, buttons) => { messages.Add(msg); return Dialogs.Unit.mrOk; };
    }

    public void Dispose()
    {
        // Static hooks are cleared so the next test starts without this one's handlers.
        Elrevia.Vcl.Forms.Unit.Application.OnModalBegin = null;
        Dialogs.Unit.OnMessageDlg = null;
        database.Close();
        File.Delete(path);
    }

    /// <summary>
    /// Names the component and returns it, so creation and naming fit in one expression.
    /// </summary>
    static T Named<T>(T component, string name) where T : Component { TComponentHelper.SetName(component, name); return component; }

    static List<string> Values(TPropertyEditor editor)
    {
        var list = new List<string>();
        editor.GetValues(s => list.Add(s));
        return list;
    }

    /// <summary>
    /// The hook receives the form as it goes modal and casts it to the form type the test expects.
    /// </summary>
    static void Modal<T>(Action<T> user) where T : TForm =>
        Elrevia.Vcl.Forms.Unit.Application.OnModalBegin = form => user((T)form);

    /// <summary>
    /// The default key 13 is Enter, which presses OK. Tests pass 27, Escape, to cancel.
    /// </summary>
    static void Press(Elrevia.Vcl.StdCtrls.TButton button, int key = 13) => button.Perform(Elrevia.Vcl.Messages.Unit.CM_DIALOGKEY, key, 0);

    [Fact]
    public void RegisterPutsTheComponentsOnThePaletteAndTheEditorsInTheInspector()
    {
        Assert.Contains(TIde.Palette["InterBase"], c => c.InstanceType == typeof(TIBTable));
        Assert.Contains(TIde.Palette["InterBase"], c => c.InstanceType == typeof(TIBDatabase));
        Assert.IsType<TIBDatabaseEditor>(designer.GetComponentEditor(database));
        Assert.IsType<TIBTransactionEditor>(designer.GetComponentEditor(transaction));
        Assert.IsType<TIBQueryEditor>(designer.GetComponentEditor(new TIBQuery(null)));
        Assert.IsType<TIBFileNameProperty>(designer.GetPropertyEditor("DatabaseName", database));
        Assert.IsType<TIBTableNameProperty>(designer.GetPropertyEditor("TableName", new TIBTable(null)));
    }

    [Fact]
    public void NameEditorsListTheTablesAndProceduresTheDatabaseHolds()
    {
        var table = Named(new TIBTable(module), "Table1");
        table.Database = database;
        var proc = Named(new TIBStoredProc(module), "Proc1");
        proc.Database = database;
        // Names come in the order CUSTOMERS, ITEMS. A table with no database gives an empty list.
        Assert.Equal(new[] { "CUSTOMERS", "ITEMS" }, Values(designer.GetPropertyEditor("TableName", table)));
        Assert.Equal(new[] { "ITEM_COUNT" }, Values(designer.GetPropertyEditor("StoredProcName", proc)));
        Assert.Empty(Values(designer.GetPropertyEditor("TableName", new TIBTable(null))));
    }

    [Fact]
    public void DatabaseEditorTestsTheConnectionAndWritesTheLogOnIntoTheParameters()
    {
        TComponentEditor editor = designer.GetComponentEditor(database);
        Assert.Equal("Database Editor...", editor.GetVerb(0));
        // The first test connection succeeds. The second fails because the file is missing, and
        // its message names the file. After the values are restored, OK writes the role and
        // password into Params and marks the designer modified once.
        Modal<TIBDatabaseEditForm>(form =>
        {
            Assert.Equal(path, form.DatabaseName.Text);
            Assert.Equal("SYSDBA", form.UserName.Text);
            form.TestClick(null);
            form.Password.Text = "wrong";
            form.DatabaseName.Text = path + ".missing";
            form.TestClick(null);
            form.DatabaseName.Text = path;
            form.Password.Text = "masterkey";
            form.SQLRole.Text = "READER";
            Press(form.OKBtn);
        });
        editor.ExecuteVerb(0);
        Assert.Equal("Successful Connection", messages[0]);
        Assert.Contains(".missing", messages[1]);
        Assert.Equal("READER", database.Params.get_Values("sql_role_name"));
        Assert.Equal("masterkey", database.Params.get_Values("password"));
        Assert.Equal(1, designer.ModifiedCount);
    }

    [Fact]
    public void TransactionEditorSetsTheParametersOfTheChosenIsolation()
    {
        // read_committed with rec_version selects group item 1. Choosing item 0 replaces those
        // lines with concurrency but keeps nowait.
        transaction.Params.Text = "read_committed\nrec_version\nnowait";
        Modal<TIBTransactionEditForm>(form =>
        {
            Assert.Equal(1, form.TransactionGroup.ItemIndex);
            form.TransactionGroup.ItemIndex = 0;
            form.TransactionGroupClick(null);
            Press(form.OKBtn);
        });
        designer.GetComponentEditor(transaction).ExecuteVerb(0);
        // The line breaks are normalized to CRLF before comparing.
        Assert.Equal("concurrency\r\nnowait\r\n", transaction.Params.Text.Replace("\r\n", "\n").Replace("\n", "\r\n"));

        // A set of parameters that matches no group leaves ItemIndex at -1, and cancelling keeps
        // both lines.
        transaction.Params.Text = "nowait\nsomething_else";
        Modal<TIBTransactionEditForm>(form => { Assert.Equal(-1, form.TransactionGroup.ItemIndex); Press(form.CancelBtn, 27); });
        designer.GetComponentEditor(transaction).ExecuteVerb(0);
        Assert.Equal(2, transaction.Params.Count);
    }

    [Fact]
    public void UpdateSQLEditorGeneratesTheStatementsFromTheTableOfTheQuery()
    {
        // The editor takes ITEMS from the query's SQL. With ID as the only key and NAME and PRICE
        // as the updated fields, it produces the four statements asserted below.
        var query = Named(new TIBQuery(module), "Query1");
        query.Database = database;
        query.Transaction = transaction;
        query.SQL.Text = "select ID, NAME, PRICE from ITEMS";
        var update = Named(new TIBUpdateSQL(module), "Update1");
        query.UpdateObject = update;
        Modal<TIBUpdateSQLEditForm>(form =>
        {
            Assert.Equal("ITEMS", form.UpdateTableName.Text);
            form.GetTableFieldsButtonClick(null);
            Assert.Equal(new[] { "ID", "NAME", "PRICE" }, Items(form.KeyFieldList.Items));
            for (int i = 0; i < 3; i++) { form.KeyFieldList.set_Selected(i, i == 0); form.UpdateFieldList.set_Selected(i, i > 0); }
            form.GenerateButtonClick(null);
            Press(form.OkButton);
        });
        designer.GetComponentEditor(update).ExecuteVerb(0);
        Assert.Equal("update ITEMS|set|  NAME = :NAME,|  PRICE = :PRICE|where|  ID = :OLD_ID", string.Join("|", Items(update.ModifySQL)));
        Assert.Equal("insert into ITEMS|  (NAME, PRICE)|values|  (:NAME, :PRICE)", string.Join("|", Items(update.InsertSQL)));
        Assert.Equal("delete from ITEMS|where|  ID = :OLD_ID", string.Join("|", Items(update.DeleteSQL)));
        // The refresh statement selects every field of the table and locates the row by the new
        // ID, not by OLD_ID.
        Assert.Equal("Select |  ID,|  NAME,|  PRICE|from ITEMS |where|  ID = :ID", string.Join("|", Items(update.RefreshSQL)));
        Assert.Empty(messages);
        Assert.Equal(1, designer.ModifiedCount);
    }

    [Fact]
    public void UpdateSQLEditorRefusesToGenerateWithoutKeyFields()
    {
        // With every key field cleared, generating throws an error naming SSQLGenSelect.
        // Cancelling then leaves ModifySQL empty and the designer unmodified.
        var query = Named(new TIBQuery(module), "Query2");
        query.Database = database;
        query.SQL.Text = "select * from CUSTOMERS";
        var update = Named(new TIBUpdateSQL(module), "Update2");
        query.UpdateObject = update;
        Exception refused = null;
        Modal<TIBUpdateSQLEditForm>(form =>
        {
            form.GetTableFieldsButtonClick(null);
            for (int i = 0; i < form.KeyFieldList.Items.Count; i++) form.KeyFieldList.set_Selected(i, false);
            refused = Record.Exception(() => form.GenerateButtonClick(null));
            Press(form.CancelButton, 27);
        });
        designer.GetComponentEditor(update).ExecuteVerb(0);
        Assert.Contains("SSQLGenSelect", refused.Message);
        Assert.Equal(0, update.ModifySQL.Count);
        Assert.Equal(0, designer.ModifiedCount);
    }

    [Fact]
    public void GeneratorEditorOffersTheDatabaseGeneratorsAndSetsTheDataSetsGeneratorField()
    {
        var dataSet = Named(new TIBDataSet(module), "DataSet1");
        dataSet.Database = database;
        dataSet.Transaction = transaction;
        dataSet.SelectSQL.Text = "select ID, NAME from ITEMS";
        TPropertyEditor editor = designer.GetPropertyEditor("GeneratorField", dataSet);
        // An empty entry comes first, to clear the field. While nothing is set, the editor shows
        // "(none)".
        Assert.Equal(new[] { "", "GEN_ITEMS" }, Values(editor));
        Assert.Equal("(none)", editor.GetValue());
        Modal<TfrmGeneratorEditor>(form =>
        {
            Assert.Equal(new[] { "GEN_ITEMS" }, Items(form.cbxGenerators.Items));
            Assert.Equal(new[] { "ID", "NAME" }, Items(form.cbxFields.Items));
            form.cbxGenerators.Text = "GEN_ITEMS";
            form.cbxFields.Text = "ID";
            // The increment "five" is not a number, so the saved generator field uses an increment
            // of 1.
            form.edtIncrement.Text = "five";
            // Item 1 of the apply-event group corresponds to gamOnPost.
            form.grpApplyEvent.ItemIndex = 1;
            Press(form.btnOk);
        });
        editor.Edit();
        Assert.Equal("GEN_ITEMS -> ID By 1", editor.GetValue());
        Assert.Equal(TIBGeneratorApplyEvent.gamOnPost, dataSet.GeneratorField.ApplyEvent);
    }

    /// <summary>
    /// Copies the strings in order into an array so they can be compared with xUnit's Equal.
    /// </summary>
    static string[] Items(TStrings strings)
    {
        var result = new string[strings.Count];
        for (int i = 0; i < result.Length; i++) result[i] = strings.get_Strings(i);
        return result;
    }
}
