// Example for 024's run-time half: the client-dataset actions and the reconcile dialog. A client dataset is served by
// a provider over a table of goods (019); a form shows its names in an edit. The program plays the user: it changes
// quantities, lets the undo and revert actions take changes back, then has the apply action send a change that
// another user's edit conflicts with; the reconcile dialog shows it, and the answer given on the command line
// (Skip, Cancel, Correct...) is picked in its action group and confirmed with OK (with Correct, its conflicts-only box
// unchecked and a new quantity typed into its grid first); a corrected or merged change is applied again.
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.DBClient;
using Elrevia.Vcl.DBClientActns;
using Elrevia.Vcl.DBCtrls;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Provider;
using Elrevia.Vcl.recerror;
using M = Elrevia.Vcl.Messages.Unit;
using W = Elrevia.Vcl.Windows.Unit;

static class Program
{
    class Owner : Component { }

    static int Main(string[] args)
    {
        string answer = args.Length > 0 ? args[0] : "Cancel";
        RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.MidasLib.Unit).TypeHandle);
        var owner = new Owner();
        var goods = new TClientDataSet(owner);
        goods.FieldDefs.Add("ID", TFieldType.ftInteger, 0, true);
        goods.FieldDefs.Add("NAME", TFieldType.ftString, 20);
        goods.FieldDefs.Add("QTY", TFieldType.ftInteger);
        goods.CreateDataSet();
        goods.AppendRecord(new object[] { 1, "pear", 10 });
        goods.AppendRecord(new object[] { 2, "apple", 20 });
        goods.MergeChangeLog();
        goods.FieldByName("ID").ProviderFlags |= TProviderFlags.pfInKey;
        var provider = new TDataSetProvider(owner) { DataSet = goods, ResolveToDataSet = true };
        TComponentHelper.SetName(provider, "GoodsProvider");
        var client = new TClientDataSet(owner) { ProviderName = "GoodsProvider" };
        client.Open();

        var form = new TForm(null, 0, 0);
        var name = new TDBEdit(form) { Parent = form, DataSource = new TDataSource(form) { DataSet = client }, DataField = "NAME" };
        form.Show();
        name.SetFocus();
        var undo = new TClientDataSetUndo(form);
        var revert = new TClientDataSetRevert(form);
        var apply = new TClientDataSetApply(form) { DisplayErrorDlg = true, MaxErrors = -1 };
        void Show(string what)
        {
            foreach (Elrevia.Vcl.DBActns.TDataSetAction a in new Elrevia.Vcl.DBActns.TDataSetAction[] { undo, revert, apply }) a.Update();
            Console.WriteLine($"{what}: {client.FieldByName("NAME").AsString} qty {client.FieldByName("QTY").AsInteger}, {client.ChangeCount} change(s); undo {(undo.Enabled ? "on" : "off")}, revert {(revert.Enabled ? "on" : "off")}, apply {(apply.Enabled ? "on" : "off")}");
        }
        void SetQty(int qty) { client.Edit(); client.FieldByName("QTY").AsInteger = qty; client.Post(); }

        Show("opened");
        SetQty(11); SetQty(12);
        Show("qty set twice");
        undo.Execute();
        Show("undo");
        revert.Execute();
        Show("revert");

        // Another user renames the pear on the server; this client's quantity change then conflicts on apply.
        goods.Edit(); goods.FieldByName("NAME").AsString = "pears"; goods.Post(); goods.MergeChangeLog();
        SetQty(15);
        Show("qty set");
        Elrevia.Vcl.Forms.Unit.Application.OnModalBegin = s =>
        {
            var dialog = (TReconcileErrorForm)s;
            Console.WriteLine($"reconcile dialog: '{dialog.Caption}', update {dialog.UpdateType.Caption}, error '{dialog.ErrorMsg.Text.Trim()}'; actions {dialog.ActionGroup.Items.CommaText}");
            var grid = dialog.UpdateData;
            void Rows()
            {
                for (int row = 0; row < grid.RowCount; row++)
                    Console.WriteLine("  " + string.Join(" | ", Enumerable.Range(0, grid.ColCount).Select(col => grid.get_Cells(col, row))));
            }
            Rows();
            if (answer == "Correct")
            {
                // The dialog opens on the conflicting fields: the user unchecks "conflicts only" and types a quantity
                // into the QTY row's new value.
                dialog.ConflictsOnly.Checked = false;
                Console.WriteLine("  conflicts only unchecked:");
                Rows();
                grid.SetFocus();
                grid.Row = Enumerable.Range(1, grid.RowCount - 1).First(row => grid.get_Cells(0, row) == "QTY");
                foreach (char ch in "16") W.SendMessage(W.GetFocus(), (uint)M.WM_CHAR, ch, 0);
                Console.WriteLine("  typed 16 as QTY's new value");
            }
            int i = 0;
            while (i < dialog.ActionGroup.Items.Count && !dialog.ActionGroup.Items.get_Strings(i).EndsWith(answer)) i++;
            dialog.ActionGroup.ItemIndex = i < dialog.ActionGroup.Items.Count ? i : 0;
            Console.WriteLine("  answered " + dialog.ActionGroup.Items.get_Strings(dialog.ActionGroup.ItemIndex) + ", OK clicked");
            int at = (dialog.OKBtn.Width / 2) | ((dialog.OKBtn.Height / 2) << 16);
            dialog.OKBtn.Perform(M.WM_LBUTTONDOWN, 1, at);
            dialog.OKBtn.Perform(M.WM_LBUTTONUP, 0, at);
        };
        apply.Execute();
        Show("applied");
        if (answer == "Correct" || answer == "Merge")
        {
            // The corrected or merged change is still pending: the next apply sends it over the server's record.
            apply.Execute();
            Show("applied again");
        }
        goods.Locate("ID", 1, default(TLocateOptions));
        Console.WriteLine($"server: {goods.FieldByName("NAME").AsString} qty {goods.FieldByName("QTY").AsInteger}");
        return 0;
    }
}
