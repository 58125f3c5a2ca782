/*
 * Checks the data-control design registration against an in-process IDE. A static constructor
 * starts the IDE and runs the two Register calls once for the whole class. Each test then builds a
 * fresh form holding an opened ADO.NET connector over a two-column table, plus a data source on
 * that connector. The tests read the palette and action tables the registration filled, ask the
 * form designer for property and component editors on data controls, and drive those editors
 * directly. Parallel runs are off because the registries and Screen's form list are reached
 * through static members.
 */
using System.Collections.Generic;
using System.Data;
using Elrevia.Vcl.ADONETDb;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBCtrls;
using Elrevia.Vcl.DBGrids;
using Elrevia.Vcl.Design.DbColnEd;
using Elrevia.Vcl.Design.DesignEditors;
using Elrevia.Vcl.Design.StandIn;
using Elrevia.Vcl.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The data controls' registration (036) in the stand-in IDE: its editors worked on a form with a grid.</summary>
public class DataControlsDesignTests
{
    /// <summary>
    /// Runs once before any test in the class, starting the IDE before either registration, so
    /// every test sees the same palette, action and editor tables.
    /// </summary>
    static DataControlsDesignTests()
    {
        TIde.Start();
        Elrevia.Vcl.Design.DbRtlReg.Unit.Register();
        Elrevia.Vcl.Design.DbCtrlsReg.Unit.Register();
    }

    /// <summary>
    /// Builds the fixture: a GOODS table with ID and NAME and one row, wrapped by connector Goods
    /// and exposed through GoodsSource, all owned by and named under Form1. The connector is
    /// opened, so the editors below read field lists from the live table.
    /// </summary>
    static (TForm, TFormDesigner, TDataSource) Form()
    {
        var t = new DataTable("GOODS");
        t.Columns.Add("ID", typeof(int));
        t.Columns.Add("NAME", typeof(string));
        t.Rows.Add(1, "Tea");
        var form = new TForm(null, 0, 0);
        TComponentHelper.SetName(form, "Form1");
        var goods = new TADONETConnector(form) { DataTable = t };
        TComponentHelper.SetName(goods, "Goods");
        goods.Open();
        var source = new TDataSource(form) { DataSet = goods };
        TComponentHelper.SetName(source, "GoodsSource");
        return (form, new TFormDesigner(form), source);
    }

    [Fact]
    public void RegisterRecordsTheDataControlsTheDataSetActionsAndTheirEditors()
    {
        // The exact counts pin the registration: adding or removing a data control or a dataset
        // action changes 14 or 10 and fails this test.
        List<Elrevia.Delphi.System.ClassReference> controls = TIde.Palette[Elrevia.Vcl.Design.DsnDBCst.Unit.srDControls];
        Assert.Equal(14, controls.Count);
        Assert.Contains(controls, c => c.InstanceType == typeof(TDBGrid));
        Assert.Equal(10, TIde.Actions[Elrevia.Vcl.Design.DbCtrlsReg.Unit.sDataset].Count);
        Assert.Equal("TStandardDatasetActions", TIde.ActionResources[Elrevia.Vcl.Design.DbCtrlsReg.Unit.sDataset].InstanceType.Name);
    }

    [Fact]
    public void DataFieldOfAnEditListsTheFieldsOfItsDataSource()
    {
        var (form, designer, source) = Form();
        var edit = new TDBEdit(form) { Parent = form, DataSource = source };
        // The DataField editor of an edit linked to GoodsSource lists the dataset's field names in
        // column order, ID then NAME, and SetValue writes the chosen name back into the control.
        TPropertyEditor editor = designer.GetPropertyEditor("DataField", edit);
        Assert.Equal("TDataFieldAggProperty", editor.GetType().Name);
        var values = new List<string>();
        editor.GetValues(values.Add);
        Assert.Equal(new[] { "ID", "NAME" }, values);
        editor.SetValue("NAME");
        Assert.Equal("NAME", edit.DataField);
    }

    [Fact]
    public void GridEditorsVerbOpensTheColumnsEditorWhereAddAllFieldsMakesTheColumnsPersistent()
    {
        var (form, designer, source) = Form();
        var grid = new TDBGrid(form) { Parent = form, DataSource = source };
        TComponentHelper.SetName(grid, "DBGrid1");
        // A grid's component editor offers one verb. Executing it opens the columns editor as a
        // form on Screen, so the loop finds it by scanning Screen's forms for one whose Component
        // is this grid.
        TComponentEditor editor = designer.GetComponentEditor(grid);
        Assert.Equal(1, editor.GetVerbCount());
        Assert.Equal(Elrevia.Vcl.Design.DsnDBCst.Unit.SDBGridColEditor, editor.GetVerb(0));
        editor.ExecuteVerb(0);
        TDBGridColumnsEditor columnsEditor = null;
        for (int i = 0; i < Elrevia.Vcl.Forms.Unit.Screen.FormCount; i++) if (Elrevia.Vcl.Forms.Unit.Screen.get_Forms(i) is TDBGridColumnsEditor e && e.Component == grid) columnsEditor = e;
        Assert.NotNull(columnsEditor);
        // Before adding, the grid's columns are in default state. AddAllFieldsClick switches them
        // to customized with one column per field, 2 here with NAME at index 1, and the editor's
        // list view shows both.
        Assert.Equal(TDBGridColumnsState.csDefault, grid.get_Columns().State);
        columnsEditor.AddAllFieldsClick(null);
        Assert.Equal(TDBGridColumnsState.csCustomized, grid.get_Columns().State);
        Assert.Equal(2, grid.get_Columns().Count);
        Assert.Equal("NAME", grid.get_Columns()[1].FieldName);
        Assert.Equal(2, columnsEditor.ListView1.Items.Count);
    }
}
