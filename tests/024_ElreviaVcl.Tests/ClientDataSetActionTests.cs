/*
 * Tests the client data set actions and the reconcile dialog. `Client` builds a source data set
 * with two goods and serves it through a named provider to a second client data set. `Form` shows
 * a form with a focused data-aware edit bound to that client, so the actions act on the client.
 * The dialog is driven from `Application.OnModalBegin`, and each test clears that hook in a
 * finally block so later tests do not inherit it.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.DBClient;
using Elrevia.Vcl.DBClientActns;
using Elrevia.Vcl.DBCtrls;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Provider;
using Elrevia.Vcl.recerror;
using Xunit;
using M = Elrevia.Vcl.Messages.Unit;
using W = Elrevia.Vcl.Windows.Unit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The client dataset actions on a form's focused data control, and the reconcile dialog the apply action shows.</summary>
public class ClientDataSetActionTests
{
    /// <summary>
    /// Forces that unit's class constructor to run before any test in this class.
    /// </summary>
    static ClientDataSetActionTests() => RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.MidasLib.Unit).TypeHandle);

    /// <summary>
    /// A Component subclass that gives each test its own owner for the components it creates.
    /// </summary>
    class Owner : Component { }

    /// <summary>A change made on both sides: the source's pear renamed (and merged), the client's quantity set.</summary>
    static void Conflict(TClientDataSet client, TClientDataSet source)
    {
        source.Edit();
        source.FieldByName("NAME").AsString = "pears";
        source.Post();
        // The rename is merged on the source, so the client still holds the old "pear". Applying
        // the client's edit then meets a changed NAME.
        source.MergeChangeLog();
        client.Edit();
        client.FieldByName("QTY").AsInteger = 11;
        client.Post();
    }

    /// <summary>A client dataset served by a provider over a table of goods held by another client dataset.</summary>
    static TClientDataSet Client(Component owner, out TClientDataSet source)
    {
        source = new TClientDataSet(owner);
        source.FieldDefs.Add("ID", TFieldType.ftInteger, 0, true);
        source.FieldDefs.Add("NAME", TFieldType.ftString, 20);
        source.FieldDefs.Add("QTY", TFieldType.ftInteger);
        source.CreateDataSet();
        source.AppendRecord(new object[] { 1, "pear", 10 });
        source.AppendRecord(new object[] { 2, "apple", 20 });
        // Merging makes the two rows base data rather than pending inserts, so the client opens
        // with an empty change log.
        source.MergeChangeLog();
        // ResolveToDataSet writes applied updates through the source data set.
        var provider = new TDataSetProvider(owner) { DataSet = source, ResolveToDataSet = true };
        // The client finds its provider by this name among components of the same owner.
        TComponentHelper.SetName(provider, "GoodsProvider");
        var client = new TClientDataSet(owner) { ProviderName = "GoodsProvider" };
        client.Open();
        return client;
    }

    static TDBEdit Form(TClientDataSet client)
    {
        var form = new TForm(null, 0, 0);
        var name = new TDBEdit(form) { Parent = form, DataSource = new TDataSource(form) { DataSet = client }, DataField = "NAME" };
        form.Show();
        name.SetFocus();
        return name;
    }

    [Fact]
    public void UndoAndRevertActionsFollowTheChangeLog()
    {
        TClientDataSet client = Client(new Owner(), out _);
        TDBEdit name = Form(client);
        var undo = new TClientDataSetUndo(name.Owner);
        var revert = new TClientDataSetRevert(name.Owner);
        // Update recomputes Enabled. With nothing in the change log, both actions stay off.
        undo.Update();
        revert.Update();
        Assert.False(undo.Enabled);
        Assert.False(revert.Enabled);

        client.Edit();
        client.FieldByName("QTY").AsInteger = 11;
        client.Post();
        client.Edit();
        client.FieldByName("QTY").AsInteger = 12;
        client.Post();
        undo.Update();
        revert.Update();
        Assert.True(undo.Enabled);
        Assert.True(revert.Enabled);
        // Undo drops only the last change (12 back to 11). Revert restores the original 10 and
        // empties the log.
        undo.Execute();
        Assert.Equal(11, client.FieldByName("QTY").AsInteger);
        revert.Execute();
        Assert.Equal(10, client.FieldByName("QTY").AsInteger);
        Assert.Equal(0, client.ChangeCount);
        revert.Update();
        Assert.False(revert.Enabled);
    }

    [Fact]
    public void AReconcileErrorIsShownInTheDialogAndAnswered()
    {
        TClientDataSet client = Client(new Owner(), out TClientDataSet source);
        TDBEdit name = Form(client);
        Conflict(client, source);

        // MaxErrors -1 sets no error limit, and DisplayErrorDlg makes the apply action show the
        // reconcile dialog.
        var apply = new TClientDataSetApply(name.Owner) { DisplayErrorDlg = true, MaxErrors = -1 };
        TReconcileErrorForm shown = null;
        string header = null;
        Elrevia.Vcl.Forms.Unit.Application.OnModalBegin = s =>
        {
            shown = (TReconcileErrorForm)s;
            header = shown.UpdateType.Caption + "|" + shown.UpdateData.get_Cells(1, 0);
            shown.ActionGroup.ItemIndex = shown.ActionGroup.Items.IndexOf(Elrevia.Vcl.DBConsts.Unit.SCancel);
            // Mouse messages pack x in the low 16 bits and y in the high 16 bits. A 75×25 button
            // gives 37 | (12 << 16), its center.
            int at = (shown.OKBtn.Width / 2) | ((shown.OKBtn.Height / 2) << 16);
            // wParam 1 marks the left button as down. The down then up pair makes a click.
            shown.OKBtn.Perform(M.WM_LBUTTONDOWN, 1, at);
            shown.OKBtn.Perform(M.WM_LBUTTONUP, 0, at);
        };
        try { apply.Execute(); }
        finally { Elrevia.Vcl.Forms.Unit.Application.OnModalBegin = null; }
        Assert.NotNull(shown);
        Assert.Equal(Elrevia.Vcl.DBConsts.Unit.SModified + "|" + Elrevia.Vcl.DBConsts.Unit.SModified + Elrevia.Vcl.DBConsts.Unit.SValue, header);
        // Choosing Cancel discards the client's change, so the log is empty and QTY is back to 10.
        Assert.Equal(0, client.ChangeCount);
        Assert.Equal(10, client.FieldByName("QTY").AsInteger);
    }

    /// <summary>
    /// With the source's key flagged the dialog's grid holds a row per field (name, new value, conflict, original),
    /// opening on the conflicting fields, the changed-only box narrows it to the fields changed here, only the new
    /// value takes typing, and a typed value is the correction.
    /// </summary>
    [Fact]
    public void TheDialogsGridShowsTheFieldsAndATypedNewValueIsTheCorrection()
    {
        TClientDataSet client = Client(new Owner(), out TClientDataSet source);
        source.FieldByName("ID").ProviderFlags |= TProviderFlags.pfInKey;
        TDBEdit name = Form(client);
        Conflict(client, source);

        var apply = new TClientDataSetApply(name.Owner) { DisplayErrorDlg = true, MaxErrors = -1 };
        string conflicts = null, changed = null;
        bool conflictEditable = true;
        Elrevia.Vcl.Forms.Unit.Application.OnModalBegin = s =>
        {
            var dialog = (TReconcileErrorForm)s;
            var grid = dialog.UpdateData;
            // Reads rows from 1, skipping the header row. Each row's four columns are joined by
            // spaces, and rows are joined by semicolons.
            string Rows()
            {
                string rows = "";
                for (int row = 1; row < grid.RowCount; row++)
                    rows += (rows == "" ? "" : ";") + grid.get_Cells(0, row) + " " + grid.get_Cells(1, row) + " " + grid.get_Cells(2, row) + " " + grid.get_Cells(3, row);
                return rows;
            }
            conflicts = Rows();
            // Unticking the conflicts-only box before ticking changed-only switches the grid to
            // the fields changed on the client.
            dialog.ConflictsOnly.Checked = false;
            dialog.ChangedOnly.Checked = true;
            changed = Rows();
            grid.SetFocus();
            grid.Col = 2;
            // Moving to column 2, the conflict column, turns grid editing off. Back in column 1,
            // the new-value column, typing is taken.
            conflictEditable = (grid.Options & Elrevia.Vcl.Grids.TGridOptions.goEditing) != 0;
            grid.Col = 1;
            // The characters go to whichever window has focus after moving to column 1, so "12"
            // becomes the new QTY value.
            foreach (char ch in "12") W.SendMessage(W.GetFocus(), (uint)M.WM_CHAR, ch, 0);
            dialog.ActionGroup.ItemIndex = dialog.ActionGroup.Items.IndexOf(Elrevia.Vcl.DBConsts.Unit.SCorrect);
            int at = (dialog.OKBtn.Width / 2) | ((dialog.OKBtn.Height / 2) << 16);
            dialog.OKBtn.Perform(M.WM_LBUTTONDOWN, 1, at);
            dialog.OKBtn.Perform(M.WM_LBUTTONUP, 0, at);
        };
        try { apply.Execute(); }
        finally { Elrevia.Vcl.Forms.Unit.Application.OnModalBegin = null; }
        string unchanged = Elrevia.Vcl.DBConsts.Unit.SUnchanged;
        // At first only NAME shows: no new value, "pears" as the conflicting value and "pear" as
        // the original.
        Assert.Equal($"NAME {unchanged} pears pear", conflicts);
        Assert.Equal($"QTY 11 {unchanged} 10", changed);
        Assert.False(conflictEditable);
        // Correct applies the typed 12. The row then shows the source's "pears", and one change is
        // left in the log.
        Assert.Equal(12, client.FieldByName("QTY").AsInteger);
        Assert.Equal("pears", client.FieldByName("NAME").AsString);
        Assert.Equal(1, client.ChangeCount);
    }
}
