/*
 * Tests data controls on a form against an ADO.NET connector over an in-memory DataTable. A
 * TDataSource links each control to its dataset. Tests drive the controls with window messages and
 * keyboard events and then check both the control and the field. Typed text reaches the dataset
 * while a control edits. It is written to the field when focus leaves or the record is posted, and
 * a failed post keeps the record in its state. Helpers build the employee, department and phone
 * datasets and send characters, keys and clicks.
 */
using System;
using System.Data;
using Elrevia.Vcl.ADONETDb;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.DBClient;
using Elrevia.Vcl.DBCtrls;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.DBGrids;
using Elrevia.Vcl.StdCtrls;
using Xunit;
using M = Elrevia.Vcl.Messages.Unit;
using W = Elrevia.Vcl.Windows.Unit;

/// <summary>A form of data controls on one data source over an ADO.NET connector, worked through keys and clicks.</summary>
public class DataControlTests
{
    internal static TADONETConnector Employees()
    {
        // NAME disallows nulls, so the connector treats it as required. AcceptChanges makes the
        // three rows the unchanged starting point, and IndexFieldNames orders them by ID.
        var t = new DataTable("EMPS");
        t.Columns.Add("ID", typeof(int));
        t.Columns.Add("NAME", typeof(string)).AllowDBNull = false;
        t.Columns.Add("ACTIVE", typeof(bool));
        t.Columns.Add("DEPT_ID", typeof(int));
        t.Rows.Add(10, "Ada", true, 1);
        t.Rows.Add(11, "Brian", false, 2);
        t.Rows.Add(12, "Chen", true, 1);
        t.AcceptChanges();
        var c = new TADONETConnector(null) { DataTable = t, IndexFieldNames = "ID" };
        c.Open();
        return c;
    }

    internal static void Type(TWinControl control, string text)
    {
        // Perform delivers each character straight to the given control, whether or not it has the
        // focus.
        foreach (char ch in text) control.Perform(M.WM_CHAR, ch, 0);
    }

    [Fact]
    public void EditShowsTheRecordAndWhatIsTypedIsPostedToTheField()
    {
        TADONETConnector data = Employees();
        var source = new TDataSource(null) { DataSet = data };
        var form = new TForm(null, 0, 0);
        var name = new TDBEdit(form) { Parent = form, DataSource = source, DataField = "NAME" };
        var id = new TDBEdit(form) { Parent = form, DataSource = source, DataField = "ID", Top = 30 };
        form.Show();
        Assert.Equal("Ada", name.Text);
        data.Next();
        Assert.Equal("Brian", name.Text);
        Assert.Equal("11", id.Text);

        // Focus moves away and back so that the name edit gains focus afresh before typing.
        id.SetFocus();
        name.SetFocus();
        Type(name, "Bruno");
        Assert.Equal(TDataSetState.dsEdit, data.State);
        // Leaving the name edit writes its text into the field, and the Post then stores "Bruno".
        id.SetFocus();
        data.Post();
        Assert.Equal("Bruno", data.FieldByName("NAME").AsString);
    }

    /// <summary>Keys to the control that has the focus, as the keyboard sends them.</summary>
    internal static void TypeToFocus(string text)
    {
        // Each character goes as WM_CHAR to whichever window has the focus.
        foreach (char ch in text) W.SendMessage(W.GetFocus(), (uint)M.WM_CHAR, ch, 0);
    }

    /// <summary>A key pressed and released on the keyboard.</summary>
    internal static void KeyToFocus(ushort key)
    {
        // A flag of 0 presses the key and KEYEVENTF_KEYUP (2) releases it.
        W.keybd_event((byte)key, 0, 0, UIntPtr.Zero);
        W.keybd_event((byte)key, 0, 2, UIntPtr.Zero);
    }

    /// <summary>A click in the middle of a control.</summary>
    internal static void Click(TControl control)
    {
        // The click position packs x into the low word and y into the high word: a 75 by 25
        // control gives 37 | (12 << 16) = 786469.
        int at = (control.Width / 2) | ((control.Height / 2) << 16);
        // wParam 1 marks the left button as down for the press, and 0 marks it up for the release.
        control.Perform(M.WM_LBUTTONDOWN, 1, at);
        control.Perform(M.WM_LBUTTONUP, 0, at);
    }

    [Fact]
    public void NavigatorButtonsMoveInsertDeleteCancelAndPost()
    {
        TADONETConnector data = Employees();
        var source = new TDataSource(null) { DataSet = data };
        var form = new TForm(null, 0, 0);
        var nav = new TDBNavigator(form) { Parent = form, DataSource = source, ConfirmDelete = false };
        var name = new TDBEdit(form) { Parent = form, DataSource = source, DataField = "NAME", Top = 40 };
        form.Show();
        // The navigator's child controls are indexed by TNavigateBtn, so the cast picks that
        // button.
        TControl Button(TNavigateBtn b) => nav.get_Controls((int)b);

        // On the first record Prior is disabled, and on the last Next is disabled.
        Assert.False(Button(TNavigateBtn.nbPrior).Enabled);
        Click(Button(TNavigateBtn.nbLast));
        Assert.Equal("Chen", name.Text);
        Assert.False(Button(TNavigateBtn.nbNext).Enabled);
        Click(Button(TNavigateBtn.nbPrior));
        Assert.Equal("Brian", name.Text);

        Click(Button(TNavigateBtn.nbInsert));
        Assert.Equal(TDataSetState.dsInsert, data.State);
        Assert.True(Button(TNavigateBtn.nbPost).Enabled);
        // Cancel drops the new record, so the count stays 3.
        Click(Button(TNavigateBtn.nbCancel));
        Assert.Equal(3, data.RecordCount);

        Click(Button(TNavigateBtn.nbInsert));
        data.FieldByName("ID").AsInteger = 13;
        name.SetFocus();
        Type(name, "Dora");
        // The Post click writes the edit's typed text before posting, so the new record is found
        // by that name.
        Click(Button(TNavigateBtn.nbPost));
        Assert.Equal(4, data.RecordCount);
        Assert.True(data.Locate("NAME", "Dora", 0));

        // ConfirmDelete is false, so Delete removes the current record without asking.
        Click(Button(TNavigateBtn.nbDelete));
        Assert.Equal(3, data.RecordCount);
        Assert.False(data.Locate("NAME", "Dora", 0));
    }

    [Fact]
    public void CheckBoxFollowsTheFieldAndSpaceTogglesIt()
    {
        TADONETConnector data = Employees();
        var source = new TDataSource(null) { DataSet = data };
        var form = new TForm(null, 0, 0);
        var active = new TDBCheckBox(form) { Parent = form, DataSource = source, DataField = "ACTIVE" };
        form.Show();
        Assert.True(active.Checked);
        data.Next();
        Assert.False(active.Checked);
        active.SetFocus();
        // The second employee is inactive, and a space key press checks the box and puts the
        // record in edit.
        KeyToFocus(' ');
        Assert.True(active.Checked);
        data.Post();
        Assert.True(data.FieldByName("ACTIVE").AsBoolean);
    }

    [Fact]
    public void RequiredFieldLeftEmptyIsRefused()
    {
        TADONETConnector data = Employees();
        var source = new TDataSource(null) { DataSet = data };
        var form = new TForm(null, 0, 0);
        var name = new TDBEdit(form) { Parent = form, DataSource = source, DataField = "NAME" };
        form.Show();
        data.Insert();
        data.FieldByName("ID").AsInteger = 20;
        // NAME is left empty, so Post fails and the record stays in insert, ready to be completed.
        Assert.ThrowsAny<EDatabaseError>(() => data.Post());
        Assert.Equal(TDataSetState.dsInsert, data.State);
        name.SetFocus();
        TypeToFocus("Eve");
        data.Post();
        Assert.Equal("Eve", data.FieldByName("NAME").AsString);
    }

    /// <summary>An edit over a phone field whose edit mask keeps its literals, the form shown.</summary>
    internal static TDBEdit PhoneEdit(out TADONETConnector data)
    {
        var t = new DataTable("PARCELS");
        t.Columns.Add("ID", typeof(int));
        t.Columns.Add("PHONE", typeof(string));
        t.Rows.Add(1, null);
        t.AcceptChanges();
        data = new TADONETConnector(null) { DataTable = t };
        data.Open();
        // In this mask, 0 takes a digit, the 1 keeps the dash literal in the field's value, and _
        // shows a blank.
        data.FieldByName("PHONE").EditMask = "000-0000;1;_";
        var form = new TForm(null, 0, 0);
        var phone = new TDBEdit(form) { Parent = form, DataSource = new TDataSource(null) { DataSet = data }, DataField = "PHONE" };
        form.Show();
        phone.SetFocus();
        return phone;
    }

    [Fact]
    public void MaskedEditTakesTypedCharactersOnlyWhereTheyFitTheMask()
    {
        TDBEdit phone = PhoneEdit(out TADONETConnector data);
        // The 'a' is refused because a 0 position takes only a digit, and the dash is filled in:
        // "123-4567".
        Type(phone, "12a34567");
        Assert.Equal("123-4567", phone.Text);
        data.Post();
        Assert.Equal("123-4567", data.FieldByName("PHONE").AsString);
    }

    [Fact]
    public void MaskedTextWithABlankOrAWrongCharacterIsRefused()
    {
        TDBEdit phone = PhoneEdit(out TADONETConnector data);
        // Three digits leave four blanks, so Post fails the mask check.
        Type(phone, "123");
        Assert.Throws<Elrevia.Vcl.Mask.EDBEditError>(() => data.Post());
        phone.EditText = "12a-4567";
        Assert.Throws<Elrevia.Vcl.Mask.EDBEditError>(() => data.Post());
        // Neither text passed the mask, so PHONE is still null.
        Assert.True(data.FieldByName("PHONE").IsNull);
    }

    internal static TADONETConnector Departments()
    {
        var t = new DataTable("DEPTS");
        t.Columns.Add("ID", typeof(int));
        t.Columns.Add("NAME", typeof(string));
        t.Rows.Add(1, "Sales");
        t.Rows.Add(2, "Research");
        t.AcceptChanges();
        var c = new TADONETConnector(null) { DataTable = t, IndexFieldNames = "ID" };
        c.Open();
        return c;
    }

    [Fact]
    public void LookupComboBoxShowsTheListFieldAndAKeyChoosesTheNextOne()
    {
        TADONETConnector data = Employees();
        var source = new TDataSource(null) { DataSet = data };
        var depts = new TDataSource(null) { DataSet = Departments() };
        var form = new TForm(null, 0, 0);
        var dept = new TDBLookupComboBox(form) { Parent = form, DataSource = source, DataField = "DEPT_ID", ListSource = depts, KeyField = "ID", ListField = "NAME" };
        form.Show();
        // DEPT_ID 1 is shown as the NAME of department 1, and the second employee's 2 as Research.
        Assert.Equal("Sales", dept.Text);
        data.Next();
        Assert.Equal("Research", dept.Text);
        data.Prior();
        dept.SetFocus();
        // Down selects the next department in the list, which writes ID 2 into DEPT_ID.
        KeyToFocus(W.VK_DOWN);
        Assert.Equal("Research", dept.Text);
        data.Post();
        Assert.Equal(2, data.FieldByName("DEPT_ID").AsInteger);
    }

    [Fact]
    public void GridFollowsTheDatasetAndItsEditorEditsACell()
    {
        TADONETConnector data = Employees();
        var source = new TDataSource(null) { DataSet = data };
        var form = new TForm(null, 0, 0) { Width = 400, Height = 300 };
        var grid = new TDBGrid(form) { Parent = form, DataSource = source, Width = 380, Height = 200 };
        form.Show();
        Assert.Equal(4, grid.get_Columns().Count);
        Assert.Equal("NAME", grid.get_Columns()[1].Field.FieldName);
        // ColCount is one more than the four columns for the indicator column, and RowCount is the
        // three records plus the title row.
        Assert.Equal(5, grid.ColCount);
        Assert.Equal(4, grid.RowCount);

        grid.SetFocus();
        // Down in the grid moves the dataset to the second record.
        KeyToFocus(W.VK_DOWN);
        Assert.Equal("Brian", data.FieldByName("NAME").AsString);
        grid.SelectedIndex = 1;
        // Typing into the NAME cell opens the in-place editor with the typed text, and Return
        // writes it to the field.
        TypeToFocus("Bo");
        Assert.True(grid.EditorMode);
        Assert.Equal("Bo", grid.InplaceEditor.Text);
        KeyToFocus(W.VK_RETURN);
        data.Post();
        Assert.Equal("Bo", data.FieldByName("NAME").AsString);

        data.Append();
        data.FieldByName("ID").AsInteger = 14;
        data.FieldByName("NAME").AsString = "Fay";
        data.Post();
        // The appended record adds a grid row: 4 data rows plus the title row.
        Assert.Equal(5, grid.RowCount);
    }

    [Fact]
    public void GridFollowsItsColumnsAndPaints()
    {
        TADONETConnector data = Employees();
        var form = new TForm(null, 0, 0) { Width = 400, Height = 300 };
        var grid = new TDBGrid(form) { Parent = form, DataSource = new TDataSource(null) { DataSet = data }, Width = 380, Height = 200 };
        form.Show();
        grid.get_Columns().Clear();
        grid.get_Columns().Add().FieldName = "NAME";
        Assert.Equal(1, grid.get_Columns().Count);
        // With one column, the grid has that column plus the indicator column.
        Assert.Equal(2, grid.ColCount);
        form.PaintToBitmap().Dispose();
        // Freeing the only column returns the grid to a column for each of the four fields:
        // ColCount 5.
        grid.get_Columns()[0].Free();
        Assert.Equal(5, grid.ColCount);
    }

    [Fact]
    public void GridSelectsAndDeletesRowsPastThe127th()
    {
        var t = new DataTable("NUMBERS");
        t.Columns.Add("ID", typeof(int));
        for (int i = 1; i <= 300; i++) t.Rows.Add(i);
        var data = new TADONETConnector(null) { DataTable = t };
        data.Open();
        var form = new TForm(null, 0, 0);
        var grid = new TDBGrid(form) { Parent = form, DataSource = new TDataSource(null) { DataSet = data } };
        // Every row is marked as selected while walking the dataset.
        for (data.First(); !data.Eof; data.Next()) grid.SelectedRows.CurrentRowSelected = true;
        Assert.Equal(300, grid.SelectedRows.Count);
        // From the last record, moving back 100 lands on record 200, past the 127th, which is
        // still selected.
        data.MoveBy(-100);
        Assert.True(grid.SelectedRows.CurrentRowSelected);
        // Deleting the selection removes all 300 records.
        grid.SelectedRows.Delete();
        Assert.Equal(0, data.RecordCount);
    }
}

public class OtherDataControlTests
{
    [Fact]
    public void TextMemoListComboAndRadioGroupShowTheFieldAndWriteWhatIsChosen()
    {
        TADONETConnector data = DataControlTests.Employees();
        var source = new TDataSource(null) { DataSet = data };
        var form = new TForm(null, 0, 0);
        var text = new TDBText(form) { Parent = form, DataSource = source, DataField = "NAME" };
        var memo = new TDBMemo(form) { Parent = form, DataSource = source, DataField = "NAME", Top = 20 };
        var list = new TDBListBox(form) { Parent = form, Top = 120 };
        list.Items.Add("Ada"); list.Items.Add("Brian"); list.Items.Add("Cleo");
        list.DataSource = source; list.DataField = "NAME";
        var combo = new TDBComboBox(form) { Parent = form, Top = 220 };
        combo.Items.Add("Ada"); combo.Items.Add("Brian"); combo.Items.Add("Cleo");
        combo.DataSource = source; combo.DataField = "NAME";
        var radio = new TDBRadioGroup(form) { Parent = form, Top = 250, Height = 80 };
        radio.Items.Add("Ada"); radio.Items.Add("Brian"); radio.Items.Add("Cleo");
        radio.DataSource = source; radio.DataField = "NAME";
        form.Show();
        Assert.Equal("Ada", text.Caption);
        Assert.Equal("Ada", memo.Text);
        Assert.Equal(0, list.ItemIndex);
        Assert.Equal("Ada", combo.Text);
        // Each list-type control shows the first employee's name by selecting its matching item,
        // at index 0.
        Assert.Equal(0, radio.ItemIndex);

        // A choice is written to the field when the control is left.
        list.SetFocus();
        // Down selects the next item in the list; focus moving to the combo writes it into the
        // field.
        DataControlTests.KeyToFocus(W.VK_DOWN);
        combo.SetFocus();
        Assert.Equal("Brian", data.FieldByName("NAME").AsString);
        DataControlTests.KeyToFocus(W.VK_DOWN);
        radio.SetFocus();
        Assert.Equal("Cleo", data.FieldByName("NAME").AsString);
        // Clicking the radio group's second button chooses the second name, and leaving for the
        // memo writes it before Post.
        DataControlTests.Click(radio.get_Buttons(1));
        memo.SetFocus();
        data.Post();
        Assert.Equal("Brian", text.Caption);
        Assert.Equal("Brian", memo.Text);
    }

    [Fact]
    public void ImageOnAGraphicFieldStoresAndShowsEachRecordsPicture()
    {
        // The static constructor of MidasLib's Unit is run before the client dataset is created.
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.MidasLib.Unit).TypeHandle);
        var pets = new TClientDataSet(null);
        pets.FieldDefs.Add("NAME", TFieldType.ftString, 20);
        pets.FieldDefs.Add("PHOTO", TFieldType.ftGraphic);
        pets.CreateDataSet();
        // Only NAME is given, so each PHOTO starts null and the image shows no graphic.
        pets.AppendRecord(new object[] { "Rex" });
        pets.AppendRecord(new object[] { "Tom" });
        pets.First();
        var source = new TDataSource(null) { DataSet = pets };
        var form = new TForm(null, 0, 0);
        var image = new TDBImage(form) { Parent = form, DataSource = source, DataField = "PHOTO" };
        var name = new TDBEdit(form) { Parent = form, DataSource = source, DataField = "NAME", Top = 120 };
        form.Show();
        Assert.Null(image.Picture.Graphic);

        pets.Edit();
        // The 3 by 2 bitmap is assigned while the record is in edit, so the Post stores it in the
        // first record.
        image.Picture.Assign(new Elrevia.Vcl.Graphics.TBitmap { Width = 3, Height = 2 });
        pets.Post();
        pets.Next();
        Assert.Null(image.Picture.Graphic);
        name.SetFocus();
        DataControlTests.Type(name, "Tim");
        // Leaving the name edit writes "Tim" before the Post.
        image.SetFocus();
        pets.Post();
        Assert.Equal("Tim", pets.FieldByName("NAME").AsString);
        pets.First();
        // Back on the first record, the image loads its stored picture with its size.
        Assert.Equal(3, image.Picture.Width);
        Assert.Equal(2, image.Picture.Height);
    }

    [Fact]
    public void MemoTypesWhereItsCaretIsAndHomeAndEndGoWithinTheLine()
    {
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.MidasLib.Unit).TypeHandle);
        var members = new TClientDataSet(null);
        members.FieldDefs.Add("LIKES", TFieldType.ftMemo);
        members.CreateDataSet();
        members.AppendRecord(new object[] { "Likes maps" });
        var form = new TForm(null, 0, 0);
        var memo = new TDBMemo(form) { Parent = form, DataSource = new TDataSource(null) { DataSet = members }, DataField = "LIKES" };
        form.Show();
        memo.SetFocus();
        // Keys run: End, "!", a return and "shelf B" add a second line; Home and ">" start it;
        // Ctrl+Home and "<" start the text; End and "?" end line one; Ctrl+End and "." end the
        // text.
        DataControlTests.KeyToFocus(W.VK_END);
        DataControlTests.TypeToFocus("!\rshelf B");
        DataControlTests.KeyToFocus(W.VK_HOME);
        DataControlTests.TypeToFocus(">");
        // Control is held down around the key press and released after it.
        void CtrlKey(ushort key) { W.keybd_event((byte)W.VK_CONTROL, 0, 0, UIntPtr.Zero); DataControlTests.KeyToFocus(key); W.keybd_event((byte)W.VK_CONTROL, 0, 2, UIntPtr.Zero); }
        CtrlKey(W.VK_HOME);
        DataControlTests.TypeToFocus("<");
        DataControlTests.KeyToFocus(W.VK_END);
        DataControlTests.TypeToFocus("?");
        CtrlKey(W.VK_END);
        DataControlTests.TypeToFocus(".");
        members.Post();
        // The typed return is stored as a CR LF line break.
        Assert.Equal("<Likes maps!?\r\n>shelf B.", members.FieldByName("LIKES").AsString);
    }

    [Fact]
    public void ControlGridPaintsEachPanelWithItsOwnRecord()
    {
        var t = new DataTable("MEMBERS");
        t.Columns.Add("NAME", typeof(string));
        foreach (string name in new[] { "Pavel", "Quinn", "Rosa" }) t.Rows.Add(name);
        var data = new TADONETConnector(null) { DataTable = t };
        data.Open();
        var form = new TForm(null, 0, 0) { Width = 300, Height = 300 };
        var grid = new Elrevia.Vcl.DBCGrids.TDBCtrlGrid(form) { Parent = form, DataSource = new TDataSource(null) { DataSet = data } };
        // The edit sits on the control grid's first panel, and the grid paints it once for each
        // record's panel.
        new TDBEdit(form) { Parent = (TWinControl)grid.get_Controls(0), DataSource = grid.DataSource, DataField = "NAME", Left = 10, Top = 10 };
        form.Show();
        using (System.Drawing.Bitmap picture = form.PaintToBitmap())
        {
            string Panel(int i)
            {
                var sb = new System.Text.StringBuilder();
                // The area from 10 to 130 across and 10 to 30 down within panel i covers where the
                // edit is drawn, and panel i starts PanelHeight times i below the grid's top.
                for (int y = 10; y < 31; y++) for (int x = 10; x < 131; x++) sb.Append(picture.GetPixel(grid.Left + x, grid.Top + grid.PanelHeight * i + y).ToArgb());
                return sb.ToString();
            }
            // Three distinct pixel strings show that each panel drew a different record.
            Assert.Equal(3, new System.Collections.Generic.HashSet<string> { Panel(0), Panel(1), Panel(2) }.Count);
        }
    }
}
