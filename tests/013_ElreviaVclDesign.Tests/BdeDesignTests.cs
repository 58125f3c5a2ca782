/*
 * Exercises the BDE design-time editors against a real SQLITE alias of the default session. The
 * static constructor starts TIde and registers the package once. Each instance builds its own
 * alias, data module, open TDatabase and TFormDesigner, with every name derived from an
 * eight-character id, so instances never share a file or a name. Dialog tests call Modal before
 * running a verb, so the callback drives the editor's form once it goes modal, and every message
 * dialog is captured and answered with OK. Dispose clears both hooks and then removes the
 * database, alias and file; parallel runs are off because the session and the hooks are reached
 * through static members.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.DBTables;
using Elrevia.Vcl.Design.DbEdit;
using Elrevia.Vcl.Design.DesignEditors;
using Elrevia.Vcl.Design.DesignIntf;
using Elrevia.Vcl.Design.StandIn;
using Elrevia.Vcl.Design.Updsqled;
using Elrevia.Vcl.Forms;
using Xunit;
using Dialogs = Elrevia.Vcl.Dialogs;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The BDE design package (013) loaded into the stand-in IDE and worked on a data module whose components use a database behind an alias of 016's default session.</summary>
public class BdeDesignTests : IDisposable
{
    /// <summary>
    /// The first eight hex digits of a fresh GUID. The file, alias, database name and module name
    /// all embed it, so what one test leaves behind cannot collide with the next.
    /// </summary>
    readonly string id = Guid.NewGuid().ToString("N").Substring(0, 8);
    readonly string path, alias, name;
    /// <summary>
    /// Owner of every component the tests create, so the designer built on it can offer them, as
    /// the UpdateObject test shows.
    /// </summary>
    readonly TDataModule module = new TDataModule(null);
    readonly TDatabase database;
    readonly TFormDesigner designer;
    /// <summary>
    /// The text of each message dialog raised while this instance lives, filled by the OnMessageDlg
    /// hook set in the constructor.
    /// </summary>
    readonly List<string> messages = new List<string>();

    /// <summary>
    /// Runs once before the first instance, so the IDE is started and the package's palette entries
    /// and editors are registered a single time for all tests.
    /// </summary>
    static BdeDesignTests()
    {
        TIde.Start();
        Elrevia.Vcl.Design.BdeRtlReg.Unit.Register();
    }

    public BdeDesignTests()
    {
        // A database file in the temp folder. The alias points its DATABASE NAME at this file, and
        // the database editor test expects this same parameter line back.
        path = Path.Combine(Path.GetTempPath(), "bdedesign-" + id + ".db");
        alias = "A" + id;
        name = "DB" + id;
        var aliasParams = new TStringList();
        aliasParams.Add("DATABASE NAME=" + path);
        // The alias is added to the shared default session, which is why Dispose must delete it.
        // The alias and name editors read it from there.
        Elrevia.Vcl.DBTables.Unit.Session.AddAlias(alias, "SQLITE", aliasParams);
        TComponentHelper.SetName(module, "BdeModule" + id);
        database = Named(new TDatabase(module), "Database1");
        // DatabaseName is the name the tables, queries and procs use to reach this connection.
        // LoginPrompt is cleared here, and the database editor test expects its dialog to set it
        // back to true.
        database.DatabaseName = name;
        database.AliasName = alias;
        database.LoginPrompt = false;
        database.Open();
        // Creates two tables, then one stored procedure as rows of SYS_PROCEDURES and
        // SYS_PROCEDURE_PARAMS. The StoredProcName editor is later expected to list ITEM_COUNT.
        foreach (string sql in new[] {
            "CREATE TABLE ITEMS (ID INTEGER PRIMARY KEY, NAME VARCHAR(20) NOT NULL, PRICE DOUBLE)",
            "CREATE TABLE CUSTOMERS (CUST_NO INTEGER, CITY VARCHAR(30))",
            "INSERT INTO SYS_PROCEDURES VALUES ('ITEM_COUNT', 'SELECT COUNT(*) FROM ITEMS')",
            "INSERT INTO SYS_PROCEDURE_PARAMS VALUES ('ITEM_COUNT', 'N', 1, 'OUT', 'INTEGER')" })
            database.Execute(sql, null, false, IntPtr.Zero);
        // Created after Database1 is named and opened, so the module it designs already holds the
        // database. ModifiedCount counts the modifications asserted in each test.
        designer = new TFormDesigner(module);
        // Every message is recorded and answered mrOk, so editors that warn or confirm do not wait
        // for input.
        Dialogs.Unit.OnMessageDlg = (msg, type, buttons) => { messages.Add(msg); return Dialogs.Unit.mrOk; };
    }

    public void Dispose()
    {
        // Clears both static hooks before anything else, so a later test never runs this
        // instance's callbacks. The database is closed before its alias is removed and its file
        // deleted.
        Elrevia.Vcl.Forms.Unit.Application.OnModalBegin = null;
        Dialogs.Unit.OnMessageDlg = null;
        database.Close();
        Elrevia.Vcl.DBTables.Unit.Session.DeleteAlias(alias);
        File.Delete(path);
    }

    /// <summary>
    /// Sets the component's name and returns the same object, so creating, naming and assigning fit
    /// in one expression.
    /// </summary>
    static T Named<T>(T component, string componentName) where T : Component { TComponentHelper.SetName(component, componentName); return component; }

    /// <summary>
    /// Collects what a property editor offers in its drop-down. It hands GetValues a callback that
    /// appends each string in the order given.
    /// </summary>
    static List<string> Values(TPropertyEditor editor)
    {
        var list = new List<string>();
        editor.GetValues(s => list.Add(s));
        return list;
    }

    /// <summary>
    /// Copies a TStrings into an array, so Assert.Equal can compare it as a sequence.
    /// </summary>
    static string[] Items(TStrings strings)
    {
        var result = new string[strings.Count];
        for (int i = 0; i < result.Length; i++) result[i] = strings.get_Strings(i);
        return result;
    }

    /// <summary>
    /// Sets the callback for whichever form next goes modal. The cast assumes that form is a T, so
    /// set it just before the verb that opens the form. It stays in place until the next Modal call
    /// or Dispose.
    /// </summary>
    static void Modal<T>(Action<T> user) where T : TForm => Elrevia.Vcl.Forms.Unit.Application.OnModalBegin = form => user((T)form);

    /// <summary>
    /// Sends CM_DIALOGKEY to the button, with Enter (13) by default; the tests pass 27 (Escape) to
    /// cancel forms.
    /// </summary>
    static void Press(Elrevia.Vcl.StdCtrls.TButton button, int key = 13) => button.Perform(Elrevia.Vcl.Messages.Unit.CM_DIALOGKEY, key, 0);

    [Fact]
    public void RegisterPutsTheComponentsOnThePaletteAndTheEditorsInTheInspector()
    {
        // The BDE page's classes are compared in registration order, so reordering the
        // registrations breaks this assertion.
        Assert.Equal(new[] { "TTable", "TQuery", "TDatabase", "TSession", "TBatchMove" },
            TIde.Palette[Elrevia.Vcl.Design.DsnDBCst.Unit.srBDE].ConvertAll(c => c.InstanceType.Name));
        Assert.Equal("TDatabaseEditor", designer.GetComponentEditor(database).GetType().Name);
        Assert.Equal("TTableEditor", designer.GetComponentEditor(new TTable(null)).GetType().Name);
        Assert.Equal("TQueryEditor", designer.GetComponentEditor(new TQuery(null)).GetType().Name);
        Assert.Equal("TAliasNameProperty", designer.GetPropertyEditor("AliasName", database).GetType().Name);
        Assert.Equal("TValueListProperty", designer.GetPropertyEditor("Params", database).GetType().Name);
    }

    [Fact]
    public void NameEditorsListWhatTheSessionAndTheDatabaseHold()
    {
        // The table and the stored proc reach the open connection by its DatabaseName, so their
        // name editors can query it.
        var table = Named(new TTable(module), "Table1");
        table.DatabaseName = name;
        var proc = Named(new TStoredProc(module), "Proc1");
        proc.DatabaseName = name;
        Assert.Contains(alias, Values(designer.GetPropertyEditor("AliasName", database)));
        Assert.Contains("SQLITE", Values(designer.GetPropertyEditor("DriverName", database)));
        Assert.Contains(Elrevia.Vcl.DBTables.Unit.Session.get_SessionName(), Values(designer.GetPropertyEditor("SessionName", database)));
        Assert.Contains(name, Values(designer.GetPropertyEditor("DatabaseName", table)));
        // Names are upper-cased and sorted ordinally before comparing, so the check does not
        // depend on the case or order the driver returns them in.
        Assert.Equal(new[] { "CUSTOMERS", "ITEMS" }, Values(designer.GetPropertyEditor("TableName", table)).ConvertAll(s => s.ToUpperInvariant()).ToArray().OrderedCopy());
        Assert.Equal(new[] { "ITEM_COUNT" }, Values(designer.GetPropertyEditor("StoredProcName", proc)));
    }

    [Fact]
    public void DatabaseEditorDisconnectsAndStoresTheAliasItsParametersAndTheLoginPrompt()
    {
        TComponentEditor editor = designer.GetComponentEditor(database);
        // Inside the dialog, Defaults fills the parameter memo from the alias, which is where the
        // DATABASE NAME line comes from. OK then applies the form.
        Modal<TDBEditForm>(form =>
        {
            Assert.Equal(name, form.DatabaseName.Text);
            Assert.Equal(alias, form.AliasName.Text);
            form.AliasNameDropDown(null);
            Assert.Contains(alias, Items(form.AliasName.Items));
            form.DefaultsButtonClick(null);
            Assert.Contains("DATABASE NAME=" + path, Items(form.DatabaseParams.Lines));
            form.LoginPrompt.Checked = true;
            form.OkButtonClick(null);
        });
        // Verb 0 opens TDBEditForm. Afterwards exactly one message has been raised, the database
        // is disconnected, the new settings are stored, and one modification is reported.
        editor.ExecuteVerb(0);
        Assert.Single(messages);
        Assert.False(database.Connected);
        Assert.True(database.LoginPrompt);
        Assert.Equal(path, database.Params.get_Values("DATABASE NAME"));
        Assert.Equal(1, designer.ModifiedCount);
    }

    [Fact]
    public void DatabaseEditorRefusesTheNameOfAnotherDatabase()
    {
        // The edited database is closed and a second one is opened as OTHER+id, so that name is
        // taken in the session when the dialog tries to reuse it.
        database.Close();
        var other = Named(new TDatabase(module), "Database2");
        other.DatabaseName = "OTHER" + id;
        other.AliasName = alias;
        other.LoginPrompt = false;
        other.Open();
        Exception refused = null;
        Modal<TDBEditForm>(form =>
        {
            form.DatabaseName.Text = "OTHER" + id;
            // The exception from OK is captured rather than let out of the modal callback, and
            // Escape then cancels the form. The assertions run after the dialog closes.
            refused = Record.Exception(() => form.OkButtonClick(null));
            Press(form.CancelButton, 27);
        });
        designer.GetComponentEditor(database).ExecuteVerb(0);
        Assert.Contains("SDuplicateDatabaseName", refused.Message);
        Assert.Equal(name, database.DatabaseName);
        other.Close();
        // Nothing was stored, so the designer saw no modification.
        Assert.Equal(0, designer.ModifiedCount);
    }

    [Fact]
    public void UpdateSQLEditorGeneratesTheStatementsFromTheTableOfTheQuery()
    {
        var query = Named(new TQuery(module), "Query1");
        query.DatabaseName = name;
        query.SQL.Text = "select ID, NAME, PRICE from ITEMS";
        var update = Named(new TUpdateSQL(module), "Update1");
        // The update object is attached to a query over ITEMS, and the editor takes its table name
        // from the query's SQL.
        query.UpdateObject = update;
        Modal<TUpdateSQLEditForm>(form =>
        {
            Assert.Equal("ITEMS", form.UpdateTableName.Text);
            // Get Table Fields lists ID, NAME and PRICE, and Primary Key then selects only ID.
            // Clearing index 0 of the update list drops ID from SET and VALUES, which gives the
            // three statements expected below.
            form.GetTableFieldsButtonClick(null);
            Assert.Equal(new[] { "ID", "NAME", "PRICE" }, Items(form.KeyFieldList.Items));
            form.PrimaryKeyButtonClick(null);
            Assert.Equal(1, form.KeyFieldList.SelCount);
            form.UpdateFieldList.set_Selected(0, false);
            form.GenerateButtonClick(null);
            Press(form.OkButton);
        });
        designer.GetComponentEditor(update).ExecuteVerb(0);
        // Lines are joined with '|', so the line breaks and the two-space indents are checked
        // exactly.
        Assert.Equal("update ITEMS|set|  NAME = :NAME,|  PRICE = :PRICE|where|  ID = :OLD_ID", string.Join("|", Items(update.ModifySQL)));
        Assert.Equal("insert into ITEMS|  (NAME, PRICE)|values|  (:NAME, :PRICE)", string.Join("|", Items(update.InsertSQL)));
        Assert.Equal("delete from ITEMS|where|  ID = :OLD_ID", string.Join("|", Items(update.DeleteSQL)));
        Assert.Equal(1, designer.ModifiedCount);
    }

    [Fact]
    public void UpdateSQLEditorReadsTheSelectionsBackFromTheModifyStatement()
    {
        var query = Named(new TQuery(module), "Query2");
        query.DatabaseName = name;
        query.SQL.Text = "select * from CUSTOMERS";
        var update = Named(new TUpdateSQL(module), "Update2");
        query.UpdateObject = update;
        // From this hand-written ModifySQL, the editor preselects CITY as an updated field and
        // CUST_NO as the key.
        update.ModifySQL.Text = "update CUSTOMERS set CITY = :CITY where CUST_NO = :OLD_CUST_NO";
        Modal<TUpdateSQLEditForm>(form =>
        {
            Assert.Equal(new[] { "CUST_NO" }, Selected(form.KeyFieldList));
            Assert.Equal(new[] { "CITY" }, Selected(form.UpdateFieldList));
            // With no key field selected, Generate raises EDatabaseError. The form is then
            // cancelled, so no modification is counted.
            form.KeyFieldList.set_Selected(0, false);
            Assert.Throws<Elrevia.Vcl.Db.EDatabaseError>(() => form.GenerateButtonClick(null));
            Press(form.CancelButton, 27);
        });
        designer.GetComponentEditor(update).ExecuteVerb(0);
        Assert.Equal(0, designer.ModifiedCount);
    }

    [Fact]
    public void TableEditorRenamesTheTableThroughTheRenameDialog()
    {
        var table = Named(new TTable(module), "Table2");
        table.DatabaseName = name;
        table.TableName = "CUSTOMERS";
        TComponentEditor editor = designer.GetComponentEditor(table);
        // The table editor offers five verbs, and verb 3 opens the rename dialog with the current
        // table name filled in.
        Assert.Equal(5, editor.GetVerbCount());
        Modal<Elrevia.Vcl.Design.TblRename.TTableRenameForm>(form =>
        {
            Assert.Equal("CUSTOMERS", form.NewName.Text);
            form.NewName.Text = "CLIENTS";
            Press(form.OkButton);
        });
        // After OK, both TableName and the database's table list show CLIENTS in place of
        // CUSTOMERS, and one modification is counted.
        editor.ExecuteVerb(3);
        Assert.Equal("CLIENTS", table.TableName);
        Assert.Equal(new[] { "CLIENTS", "ITEMS" }, Values(designer.GetPropertyEditor("TableName", table)).ConvertAll(s => s.ToUpperInvariant()).ToArray().OrderedCopy());
        Assert.Equal(1, designer.ModifiedCount);
    }

    [Fact]
    public void QueryBuilderVerbLeavesTheQueryAsItIsWhenTheBuilderIsNotThere()
    {
        var query = Named(new TQuery(module), "Query3");
        query.DatabaseName = name;
        query.SQL.Text = "select * from ITEMS";
        TComponentEditor editor = designer.GetComponentEditor(query);
        // The last verb is SQL Builder. Running it attempts a load of the builder, which fails,
        // and the SQL text is left as it was; Trim ignores the trailing line break of the text.
        Assert.Equal("SQL Builder...", editor.GetVerb(editor.GetVerbCount() - 1));
        editor.ExecuteVerb(editor.GetVerbCount() - 1);
        Assert.True(Elrevia.Vcl.Design.GqeDelph.Unit.GQELoadAttempted());
        Assert.False(Elrevia.Vcl.Design.GqeDelph.Unit.GQELoaded());
        Assert.Equal("select * from ITEMS", query.SQL.Text.Trim());
    }

    [Fact]
    public void UpdateObjectPropertyRefusesAComponentThatIsNone()
    {
        var query = Named(new TQuery(module), "Query4");
        var update = Named(new TUpdateSQL(module), "Update4");
        // The editor offers only Update4 from the module, not Database1 or Query4. Naming the
        // database raises EDesignPropertyError, while Update4 is accepted and assigned.
        TPropertyEditor editor = designer.GetPropertyEditor("UpdateObject", query);
        Assert.Equal(new[] { "Update4" }, Values(editor));
        Assert.Throws<EDesignPropertyError>(() => editor.SetValue("Database1"));
        editor.SetValue("Update4");
        Assert.Same(update, query.UpdateObject);
    }

    [Fact]
    public void IndexNameTheTableRefusesReachesTheDesignerAsTheEnginesError()
    {
        // The table is opened first, so the unknown index name reaches the engine, and
        // EDBEngineError is the type the property editor lets through.
        var table = Named(new TTable(module), "Table3");
        table.DatabaseName = name;
        table.TableName = "ITEMS";
        table.Open();
        Assert.Throws<EDBEngineError>(() => designer.GetPropertyEditor("IndexName", table).SetValue("NO_SUCH_INDEX"));
    }

    /// <summary>
    /// Returns the texts of the selected items in list order, or an empty array when none is
    /// selected.
    /// </summary>
    static string[] Selected(Elrevia.Vcl.StdCtrls.TListBox list)
    {
        var result = new List<string>();
        for (int i = 0; i < list.Items.Count; i++) if (list.get_Selected(i)) result.Add(list.Items.get_Strings(i));
        return result.ToArray();
    }
}

/// <summary>
/// Sorts a copy ordinally and leaves the caller's array as it is. It is used to compare name lists
/// whose order the driver decides.
/// </summary>
static class ArrayOrder
{
    public static string[] OrderedCopy(this string[] values) { var copy = (string[])values.Clone(); Array.Sort(copy, StringComparer.Ordinal); return copy; }
}
