// Example for 017, the data-aware controls: a form with a grid, edits, a check box, a lookup combo box and a
// navigator on the employees of an XML data file (through 015's ADO.NET connector), the dataset actions, and the
// login dialog that the data units ask for. Each line of the jobs file is one thing a user does; the program plays
// the screen (keys and clicks go in as window messages) and prints what the controls then show.
using System;
using System.Data;
using System.IO;
using System.Runtime.CompilerServices;
using Elrevia.Vcl.ADONETDb;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.DBActns;
using Elrevia.Vcl.DBCtrls;
using Elrevia.Vcl.DBGrids;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Forms;
using M = Elrevia.Vcl.Messages.Unit;
using W = Elrevia.Vcl.Windows.Unit;

static class Program
{
    /// <summary>
    /// The employees connector is kept in a field because the show and field jobs read and write
    /// the current record through it.
    /// </summary>
    static TADONETConnector emps;
    static TForm form;
    static TDBGrid grid;
    static TDBEdit name, salary;
    static TDBCheckBox active;
    static TDBLookupComboBox dept;
    static TDBNavigator nav;
    static TDataSetAction[] actions;

    static int Main(string[] args)
    {
        if (args.Length < 2) { Console.Error.WriteLine("usage: Elrevia.Vcl.DBCtrls.Example <company.xml> <jobs.txt>"); return 2; }
        // The program's units start as the application would start them.
        RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.DBCtrls.Unit).TypeHandle);
        RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.DBLogDlg.Unit).TypeHandle);
        var data = new DataSet();
        data.ReadXml(args[0]);
        // Both tables are picked from the XML data by name: EMPS feeds the grid, edits, check box
        // and navigator, and DEPTS feeds only the lookup list.
        emps = Open(data.Tables["EMPS"]);
        TADONETConnector depts = Open(data.Tables["DEPTS"]);
        var source = new TDataSource(null) { DataSet = emps };
        var deptSource = new TDataSource(null) { DataSet = depts };

        form = new TForm(null, 0, 0) { Caption = "Employees", Width = 480, Height = 330 };
        nav = new TDBNavigator(form) { Parent = form, DataSource = source, Left = 8, Top = 8, Width = 240, Height = 25, ConfirmDelete = false };
        grid = new TDBGrid(form) { Parent = form, DataSource = source, Left = 8, Top = 40, Width = 460, Height = 150 };
        name = new TDBEdit(form) { Parent = form, DataSource = source, DataField = "NAME", Left = 8, Top = 200 };
        salary = new TDBEdit(form) { Parent = form, DataSource = source, DataField = "SALARY", Left = 140, Top = 200 };
        active = new TDBCheckBox(form) { Parent = form, DataSource = source, DataField = "ACTIVE", Caption = "Active", Left = 8, Top = 230 };
        // The combo box stores the employee's DEPT_ID, matches it against ID in the departments,
        // and shows that department's NAME.
        dept = new TDBLookupComboBox(form) { Parent = form, DataSource = source, DataField = "DEPT_ID", ListSource = deptSource, KeyField = "ID", ListField = "NAME", Left = 140, Top = 230 };
        // The array's order is the order in which the actions job prints them.
        actions = new TDataSetAction[] { new TDataSetFirst(form), new TDataSetPrior(form), new TDataSetNext(form), new TDataSetLast(form),
            new TDataSetInsert(form), new TDataSetDelete(form), new TDataSetEdit(form), new TDataSetPost(form), new TDataSetCancel(form) };
        // The form is shown before any job runs, since focus, typed keys and clicks go to its
        // controls.
        form.Show();

        foreach (string line in File.ReadAllLines(args[1]))
        {
            // The trimmed line splits at its first space only: "type Ann Lee" gives job "type" and
            // rest "Ann Lee". An empty line yields one empty word and is skipped.
            string[] w = line.Trim().Split(new[] { ' ' }, 2);
            if (w[0].Length == 0 || w[0].StartsWith("#")) continue;
            string rest = w.Length > 1 ? w[1] : "";
            Console.WriteLine("> " + line.Trim());
            // A failing job is reported as refused and the next line still runs. With
            // EXAMPLE_TRACE set, the whole exception is printed too.
            try { Run(w[0], rest); }
            catch (Exception e) { Console.WriteLine("  refused: " + e.Message); if (Environment.GetEnvironmentVariable("EXAMPLE_TRACE") != null) Console.WriteLine(e); }
        }
        return 0;
    }

    static TADONETConnector Open(DataTable table)
    {
        // Both tables are opened with ID as their index field, the field that the lookup's
        // KeyField also names.
        var c = new TADONETConnector(null) { DataTable = table, IndexFieldNames = "ID" };
        c.Open();
        return c;
    }

    /// <summary>
    /// Any other name throws, which Main reports as refused. The cast gives the conditional chain
    /// one common type.
    /// </summary>
    static TWinControl Control(string which) =>
        which == "name" ? name : which == "salary" ? salary : which == "active" ? (TWinControl)active : which == "dept" ? dept : which == "grid" ? grid : throw new ArgumentException("no control " + which);

    /// <summary>
    /// Each character goes as WM_CHAR to whichever window has focus, so a focus job must come
    /// first.
    /// </summary>
    static void Keys(string text) { foreach (char ch in text) W.SendMessage(W.GetFocus(), (uint)M.WM_CHAR, ch, 0); }
    /// <summary>
    /// The key goes through keybd_event, down and then up (flag 2), rather than straight to a
    /// window as typed characters do.
    /// </summary>
    static void Key(ushort key) { W.keybd_event((byte)key, 0, 0, UIntPtr.Zero); W.keybd_event((byte)key, 0, 2, UIntPtr.Zero); }

    static void Run(string job, string rest)
    {
        switch (job)
        {
            case "show":
                // The grid's row count is printed less one.
                Console.WriteLine($"  record {emps.RecNo} of {emps.RecordCount} ({emps.State}): id {emps.FieldByName("ID").AsString}, name '{name.Text}', salary '{salary.Text}', active {active.Checked}, dept '{dept.Text}'; grid row {grid.Row} of {grid.RowCount - 1}, column {grid.SelectedField?.FieldName}" + (grid.EditorMode ? $", editing '{grid.InplaceEditor.Text}'" : ""));
                break;
            case "click": // a navigator button: first, prior, next, last, insert, delete, edit, post, cancel, refresh
                // The name is prefixed with "nb" and parsed ignoring case, so "click next" finds
                // nbNext. An unknown name throws.
                var button = (TNavigateBtn)Enum.Parse(typeof(TNavigateBtn), "nb" + rest, true);
                // The navigator's child control is looked up at the index given by the button's
                // enum value.
                TControl b = nav.get_Controls((int)button);
                if (!b.Enabled) { Console.WriteLine("  the " + rest + " button is disabled"); break; }
                // The click point packs x into the low 16 bits and y into the high 16 bits. A 24
                // by 25 button gives 12 | (12 << 16) = 786444.
                int at = (b.Width / 2) | ((b.Height / 2) << 16);
                // A wParam of 1 marks the left button as held while it goes down.
                b.Perform(M.WM_LBUTTONDOWN, 1, at);
                b.Perform(M.WM_LBUTTONUP, 0, at);
                break;
            case "focus": Control(rest).SetFocus(); break;
            case "field": // a value the program sets itself: field name and integer
                string[] f = rest.Split(' ');
                // The value is written straight into the dataset field, bypassing the controls. A
                // missing second word or a non-integer makes this throw.
                emps.FieldByName(f[0]).AsInteger = int.Parse(f[1]);
                break;
            case "type": Keys(rest); break;
            // The key name is looked up by reflection, so "key return" reads VK_RETURN. An unknown
            // name leaves GetField null and the job fails.
            case "key": Key((ushort)typeof(W).GetField("VK_" + rest.ToUpper()).GetValue(null)); break;
            case "column": grid.SetFocus(); grid.SelectedIndex = int.Parse(rest); break;
            case "actions":
                // Each action is updated first so that Enabled reflects the dataset's current
                // state.
                foreach (TDataSetAction a in actions) a.Update();
                // Substring(8) drops the "TDataSet" prefix, so TDataSetFirst prints as "First+" or
                // "First-".
                Console.WriteLine("  enabled: " + string.Join(" ", Array.ConvertAll(actions, a => a.GetType().Name.Substring(8) + (a.Enabled ? "+" : "-"))));
                break;
            case "action":
                // Only an exact type-name match executes. An unknown name runs nothing and raises
                // no error.
                foreach (TDataSetAction a in actions) if (a.GetType().Name == "TDataSet" + rest) a.Execute();
                break;
            case "login": // database user password: the dialog is asked for through 023's handler; the user types the password and presses Enter
                string[] p = rest.Split(' ');
                // The handler answers the dialog when it goes modal: it types the third word as
                // the password, then presses Enter.
                Elrevia.Vcl.Forms.Unit.Application.OnModalBegin = s => { Keys(p[2]); Key(W.VK_RETURN); };
                string user = p[1], password = null;
                // The password starts as null, and the dialog's values come back through the ref
                // arguments.
                bool ok = Elrevia.Vcl.Db.Unit.LoginDialogExProc(p[0], ref user, ref password, false);
                // The handler is cleared so that no later modal window gets the same keys.
                Elrevia.Vcl.Forms.Unit.Application.OnModalBegin = null;
                Console.WriteLine(ok ? $"  logged in as {user} with password {password}" : "  login cancelled");
                break;
            case "paint":
                using (var bitmap = form.PaintToBitmap()) bitmap.Save(rest, System.Drawing.Imaging.ImageFormat.Png);
                Console.WriteLine("  painted to " + rest);
                break;
            default: throw new ArgumentException("unknown job " + job);
        }
    }
}
