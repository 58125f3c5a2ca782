using System;
using System.Data;
using Elrevia.Vcl.ADONETDb;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.DBCtrls;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Forms;
using Xunit;
using M = Elrevia.Vcl.Messages.Unit;
using W = Elrevia.Vcl.Windows.Unit;

/// <summary>A form of data controls on one data source over an ADO.NET connector, worked through keys and clicks.</summary>
public class DataControlTests
{
    internal static TADONETConnector Employees()
    {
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
        foreach (char ch in text) control.Perform(M.WM_CHAR, ch, 0);
    }

    internal static void Key(TWinControl control, ushort key)
    {
        control.Perform(M.WM_KEYDOWN, key, 0);
        control.Perform(M.WM_KEYUP, key, 0);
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

        id.SetFocus();
        name.SetFocus();
        Type(name, "Bruno");
        Assert.Equal(TDataSetState.dsEdit, data.State);
        id.SetFocus();
        data.Post();
        Assert.Equal("Bruno", data.FieldByName("NAME").AsString);
    }
}
