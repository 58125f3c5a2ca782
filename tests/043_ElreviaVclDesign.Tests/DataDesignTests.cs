/*
 * Tests the data design core on data modules. A static constructor forces the MidasLib unit's
 * initialisation, starts the IDE and registers the database design unit, once for all tests.
 * Helpers build a named module, ADO.NET connectors over a three-column table, data sources, and
 * lists of names. Each test makes its own module and a TFormDesigner on it, then asks for property
 * and component editors. Modal dialogs and message boxes are answered by hooks on
 * Application.OnModalBegin and Dialogs.OnMessageDlg, which tests reset in finally so the hooks
 * don't reach later tests.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Elrevia.Vcl.ADONETDb;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Design.DesignEditors;
using Elrevia.Vcl.Design.DesignIntf;
using TDragTarget = Elrevia.Vcl.Design.DesignIntf.TDragTarget;
using Elrevia.Vcl.Design.DSDefine;
using Elrevia.Vcl.Design.DSDesign;
using Elrevia.Vcl.Design.StandIn;
using Xunit;
using Forms = Elrevia.Vcl.Forms;
using Dialogs = Elrevia.Vcl.Dialogs;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The data design core (043) loaded into the stand-in IDE and worked on a data module in a designer.</summary>
public class DataDesignTests
{
    static DataDesignTests()
    {
        // Forces the MidasLib unit's static initialisation before the IDE starts.
        // RunClassConstructor runs it only if it has not already run.
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.MidasLib.Unit).TypeHandle);
        TIde.Start();
        Elrevia.Vcl.Design.DbRtlReg.Unit.Register();
    }

    internal static TDataModule Module(string name)
    {
        var module = new TDataModule(null);
        TComponentHelper.SetName(module, name);
        return module;
    }

    /// <summary>
    /// Column 1ST starts with a digit, and the fields editor turns it into a component name with
    /// Field inserted, OrdersField1ST. NAME gets MaxLength 20. The connector is not opened here.
    /// </summary>
    internal static TADONETConnector Connector(TDataModule module, string name)
    {
        var t = new DataTable(name);
        t.Columns.Add("ID", typeof(int));
        t.Columns.Add("NAME", typeof(string)).MaxLength = 20;
        t.Columns.Add("1ST", typeof(double));
        t.Rows.Add(1, "Ada", 2.5);
        var c = new TADONETConnector(module) { DataTable = t };
        TComponentHelper.SetName(c, name);
        return c;
    }

    internal static TDataSource Source(TDataModule module, string name, TDataSet dataSet)
    {
        var s = new TDataSource(module) { DataSet = dataSet };
        TComponentHelper.SetName(s, name);
        return s;
    }

    /// <summary>
    /// Collects the strings an editor offers, in the order GetValues reports them.
    /// </summary>
    internal static List<string> Values(TPropertyEditor editor)
    {
        var list = new List<string>();
        editor.GetValues(s => list.Add(s));
        return list;
    }

    /// <summary>
    /// Reads the component names of the dataset's fields, not their field names, in field order.
    /// </summary>
    internal static List<string> FieldNames(TDataSet ds)
    {
        var list = new List<string>();
        for (int i = 0; i < ds.Fields.Count; i++) list.Add(TComponentHelper.get_Name(ds.Fields[i]));
        return list;
    }

    /// <summary>
    /// A dataset's component editor has one verb. Edit opens the fields editor, which is reached
    /// through the dataset's Designer, so that Designer must then be a TDSDesigner.
    /// </summary>
    static TFieldsEditor OpenFieldsEditor(TFormDesigner designer, TDataSet dataSet)
    {
        TComponentEditor editor = designer.GetComponentEditor(dataSet);
        Assert.Equal(1, editor.GetVerbCount());
        editor.Edit();
        return ((TDSDesigner)dataSet.Designer).FieldsEditor;
    }

    [Fact]
    public void RegisterRecordsThePaletteTheFieldClassesTheEditorsAndTheCategories()
    {
        Assert.Contains(TIde.Palette[Elrevia.Vcl.Design.DsnDBCst.Unit.srDAccess], c => c.InstanceType == typeof(TDataSource));
        Assert.Contains(TIde.NoIcons, c => c.InstanceType == typeof(TField));
        // Editor choice goes by the component's class: an unowned connector still gets
        // TDataSetEditor from a designer on another module.
        Assert.IsType<Elrevia.Vcl.Design.FldProp.TDataSetEditor>(new TFormDesigner(Module("M0")).GetComponentEditor(new TADONETConnector(null)));
        Assert.Contains(Elrevia.Vcl.Design.DesignIntf.Unit.PropertyCategories, e => e.Category == Elrevia.Vcl.Design.DesignIntf.Unit.sDatabaseCategoryName && e.PropertyName == "Index*");
    }

    [Fact]
    public void DataSetPropertyListsTheDataSetsOfTheModuleSetsOneAndRefusesAnUnknownName()
    {
        TDataModule module = Module("M1");
        TADONETConnector orders = Connector(module, "Orders");
        Connector(module, "Customers");
        TDataSource source = Source(module, "OrdersSource", null);
        var designer = new TFormDesigner(module);
        TPropertyEditor editor = designer.GetPropertyEditor("DataSet", source);
        Assert.Equal("TDataSetProperty", editor.GetType().Name);
        // The DataSet editor lists the module's datasets in creation order. A valid choice sets
        // the source and marks the designer modified once. An unknown name throws
        // EDesignPropertyError and leaves the old dataset in place.
        Assert.Equal(new[] { "Orders", "Customers" }, Values(editor));
        editor.SetValue("Orders");
        Assert.Same(orders, source.DataSet);
        Assert.Equal(1, designer.ModifiedCount);
        Assert.Throws<EDesignPropertyError>(() => editor.SetValue("Nothing"));
        Assert.Same(orders, source.DataSet);
    }

    [Fact]
    public void MasterSourceLeavesOutTheDataSourcesThatWouldMakeACircle()
    {
        TDataModule module = Module("M2");
        TADONETConnector orders = Connector(module, "Orders"), items = Connector(module, "Items");
        Source(module, "OrdersSource", orders);
        Source(module, "ItemsSource", items);
        var designer = new TFormDesigner(module);
        // Traced: for Items, ItemsSource points back at Items itself and is left out, leaving
        // OrdersSource. For Orders, OrdersSource is left out the same way, leaving ItemsSource.
        Assert.Equal(new[] { "OrdersSource" }, Values(designer.GetPropertyEditor("MasterSource", items)));
        Assert.Equal(new[] { "ItemsSource" }, Values(designer.GetPropertyEditor("MasterSource", orders)));
    }

    [Fact]
    public void FieldsEditorAddsEachFieldDefinitionOnceUnderAValidUniqueName()
    {
        TDataModule module = Module("M3");
        TADONETConnector orders = Connector(module, "Orders");
        var designer = new TFormDesigner(module);
        TFieldsEditor editor = OpenFieldsEditor(designer, orders);
        // The hook answers the Add Fields dialog. All three definitions start selected, index 1
        // (NAME) is deselected, and Enter sent as CM_DIALOGKEY to the OK button closes it.
        Forms.Unit.Application.OnModalBegin = form =>
        {
            var dialog = (Elrevia.Vcl.Design.DSAdd.TAddFields)form;
            Assert.Equal(3, dialog.FieldsList.SelCount);
            dialog.FieldsList.set_Selected(1, false);
            dialog.OkBtn.Perform(Elrevia.Vcl.Messages.Unit.CM_DIALOGKEY, 13, 0);
        };
        try { editor.DoAddFields(false); }
        finally { Forms.Unit.Application.OnModalBegin = null; }
        // Names are the dataset name plus the field name, with Field inserted before 1ST.
        // DoAddFields(true) then runs without the hook and adds only the missing NAME. A further
        // call adds nothing, so each definition appears once.
        Assert.Equal(new[] { "OrdersID", "OrdersField1ST" }, FieldNames(orders));
        editor.DoAddFields(true);
        Assert.Equal(new[] { "OrdersID", "OrdersField1ST", "OrdersNAME" }, FieldNames(orders));
        // New fields are owned by the module, not by the dataset.
        Assert.Same(module, TComponentHelper.get_Owner(orders.Fields[0]));
        editor.DoAddFields(true);
        Assert.Equal(3, orders.Fields.Count);
        Assert.Equal(3, editor.FieldListBox.Items.Count);
    }

    [Fact]
    public void NewFieldDialogMakesACalculatedFieldAndRefusesOneWithoutAName()
    {
        TDataModule module = Module("M4");
        TADONETConnector orders = Connector(module, "Orders");
        TFieldsEditor editor = OpenFieldsEditor(new TFormDesigner(module), orders);
        var messages = new List<string>();
        // Every message box is recorded and answered OK. The modal hook fills the New Field dialog
        // with the current name, type Float and FieldKind index 1, then presses Enter.
        Dialogs.Unit.OnMessageDlg = (msg, type, buttons) => { messages.Add(msg); return Dialogs.Unit.mrOk; };
        string name = "";
        Forms.Unit.Application.OnModalBegin = form =>
        {
            var dialog = (TDefineField)form;
            Assert.Contains("String", ToArray(dialog.FieldTypeList.Items));
            dialog.FieldNameEdit.Text = name;
            dialog.FieldTypeList.Text = "Float";
            dialog.FieldKind.ItemIndex = 1;
            dialog.OkBtn.Perform(Elrevia.Vcl.Messages.Unit.CM_DIALOGKEY, 13, 0);
        };
        try
        {
            // With an empty name the dialog shows SDSMustBeSpecified and DoNewField returns null.
            // With Total it returns a TFloatField named OrdersTotal on the dataset, and FieldKind
            // index 1 gives fkCalculated.
            Assert.Null(editor.DoNewField());
            Assert.Contains(Elrevia.Vcl.Design.DsnDBCst.Unit.SDSMustBeSpecified, messages);
            name = "Total";
            TField total = editor.DoNewField();
            Assert.Equal("OrdersTotal", TComponentHelper.get_Name(total));
            Assert.Equal(TFieldKind.fkCalculated, total.FieldKind);
            Assert.IsType<TFloatField>(total);
            Assert.Same(orders, total.DataSet);
        }
        finally
        {
            Forms.Unit.Application.OnModalBegin = null;
            Dialogs.Unit.OnMessageDlg = null;
        }
    }

    [Fact]
    public void ClearAllConfirmedWithTheAggregateListFocusedDeletesEveryField()
    {
        TDataModule module = Module("M8");
        TADONETConnector orders = Connector(module, "Orders");
        TFieldsEditor editor = OpenFieldsEditor(new TFormDesigner(module), orders);
        editor.DoAddFields(true);
        // An aggregate field appears in AggListBox, not FieldListBox. Focusing that list makes it
        // the editor's active control before Clear All runs.
        var total = new TAggregateField(module) { FieldName = "Total" };
        TComponentHelper.SetName(total, "OrdersTotal");
        total.DataSet = orders;
        Assert.Equal(1, editor.AggListBox.Items.Count);
        editor.AggListBox.SetFocus();
        Assert.Same(editor.AggListBox, editor.ActiveControl);
        Dialogs.Unit.OnMessageDlg = (msg, type, buttons) => Dialogs.Unit.mrOk;
        // Clear All confirmed with OK deletes every regular field and empties FieldListBox even
        // while the aggregate list has focus. The aggregate field keeps its dataset.
        try { editor.ClearAllClick(editor); }
        finally { Dialogs.Unit.OnMessageDlg = null; }
        Assert.Equal(0, orders.Fields.Count);
        Assert.Equal(0, editor.FieldListBox.Items.Count);
        Assert.Same(orders, total.DataSet);
    }

    [Fact]
    public void LookupPropertiesListTheFieldsOfTheirDataSets()
    {
        TDataModule module = Module("M5");
        TADONETConnector orders = Connector(module, "Orders"), customers = Connector(module, "Customers");
        var designer = new TFormDesigner(module);
        OpenFieldsEditor(designer, orders).DoAddFields(true);
        TField name = orders.FieldByName("NAME");
        // KeyFields lists the fields of the field's own dataset. LookupKeyFields is empty until
        // LookupDataSet is set, and then LookupResultField lists the lookup dataset's fields.
        // Ordinal sorting puts 1ST first, since digits precede letters.
        Assert.Equal(new[] { "1ST", "ID", "NAME" }, Sorted(Values(designer.GetPropertyEditor("KeyFields", name))));
        Assert.Empty(Values(designer.GetPropertyEditor("LookupKeyFields", name)));
        name.LookupDataSet = customers;
        Assert.Equal(new[] { "1ST", "ID", "NAME" }, Sorted(Values(designer.GetPropertyEditor("LookupResultField", name))));
    }

    /// <summary>
    /// Copies a TStrings into an array so xunit's Contains can search it.
    /// </summary>
    static string[] ToArray(TStrings strings)
    {
        var result = new string[strings.Count];
        for (int i = 0; i < result.Length; i++) result[i] = strings.get_Strings(i);
        return result;
    }

    [Fact]
    public void FieldsDroppedOnAFormBecomeDataControlsOnOneDataSource()
    {
        TDataModule module = Module("M6");
        var orders = new Elrevia.Vcl.DBClient.TClientDataSet(module);
        TComponentHelper.SetName(orders, "Orders");
        // A client dataset with a boolean column as well, so the drop below makes both edits and a
        // check box.
        orders.FieldDefs.Add("ID", TFieldType.ftInteger);
        orders.FieldDefs.Add("NAME", TFieldType.ftString, 20);
        orders.FieldDefs.Add("1ST", TFieldType.ftFloat);
        orders.FieldDefs.Add("PAID", TFieldType.ftBoolean);
        orders.CreateDataSet();
        var moduleDesigner = new TFormDesigner(module);
        TFieldsEditor editor = OpenFieldsEditor(moduleDesigner, orders);
        editor.DoAddFields(true);
        var form = new Elrevia.Vcl.Forms.TForm(null, 0, 0);
        TComponentHelper.SetName(form, "Form6");
        var formDesigner = new TFormDesigner(form);
        var answers = new List<string>();
        // Every question is answered Yes and recorded. Exactly one is asked, and afterwards the
        // form designer can link to the module.
        Dialogs.Unit.OnMessageDlg = (msg, type, buttons) => { answers.Add(msg); return Dialogs.Unit.mrYes; };
        try
        {
            // Selects every field except the first, ID, then starts a drag from the list and drops
            // it at 8,40 through the TDragFields target made for the form's designer.
            for (int i = 0; i < editor.FieldListBox.Items.Count; i++) editor.FieldListBox.set_Selected(i, i > 0);
            Elrevia.Vcl.Controls.TDragObject drag = null;
            editor.FieldListBoxStartDrag(editor.FieldListBox, ref drag);
            var target = (TDragTarget)((TDragTarget.DragTargetClassRef)Elrevia.Vcl.Design.DesignIntf.Unit.DragTargets["TDragFields"]).CreateInstance(formDesigner);
            target.DragDrop(form, drag, 8, 40);
        }
        finally { Dialogs.Unit.OnMessageDlg = null; }
        Assert.Single(answers);
        Assert.True(formDesigner.IsComponentLinkable(module));
        var edits = new List<Elrevia.Vcl.DBCtrls.TDBEdit>();
        var labels = new List<Elrevia.Vcl.StdCtrls.TLabel>();
        var checks = new List<Elrevia.Vcl.DBCtrls.TDBCheckBox>();
        for (int i = 0; i < TComponentHelper.get_ComponentCount(form); i++)
        {
            var c = TComponentHelper.get_Components(form, i);
            if (c is Elrevia.Vcl.DBCtrls.TDBEdit e) edits.Add(e);
            if (c is Elrevia.Vcl.StdCtrls.TLabel l) labels.Add(l);
            if (c is Elrevia.Vcl.DBCtrls.TDBCheckBox b) checks.Add(b);
        }
        // Text and number fields become TDBEdit controls, each with a label captioned by its field
        // name and focused on its edit. The boolean becomes a TDBCheckBox captioned PAID. All
        // three controls share one data source on orders, and the second edit is placed below the
        // first.
        Assert.Equal(new[] { "NAME", "1ST" }, edits.ConvertAll(e => e.DataField));
        Assert.Equal(new[] { "", "" }, edits.ConvertAll(e => e.Text));
        Assert.Equal(new[] { "NAME", "1ST" }, labels.ConvertAll(l => l.Caption));
        Assert.Equal(new object[] { edits[0], edits[1] }, labels.ConvertAll(l => (object)l.FocusControl));
        Assert.Equal("PAID", Assert.Single(checks).DataField);
        Assert.Equal("PAID", checks[0].Caption);
        Assert.Same(edits[0].DataSource, edits[1].DataSource);
        Assert.Same(edits[0].DataSource, checks[0].DataSource);
        Assert.Same(orders, edits[0].DataSource.DataSet);
        Assert.True(edits[1].Top > edits[0].Top + edits[0].Height);
    }

    static List<string> Sorted(List<string> list) { list.Sort(StringComparer.Ordinal); return list; }

    [Fact]
    public void CollectionPropertiesOpenTheCollectionEditorOnTheirCollection()
    {
        TDataModule module = Module("M7");
        var products = new Elrevia.Vcl.DBClient.TClientDataSet(module);
        TComponentHelper.SetName(products, "Products");
        products.FieldDefs.Add("ID", TFieldType.ftInteger);
        products.FieldDefs.Add("NAME", TFieldType.ftString, 20);
        products.IndexDefs.Add("BY_NAME", "NAME", default(TIndexOptions));
        var designer = new TFormDesigner(module);
        // For each collection property, Edit opens a collection editor among Application's
        // components. The loop finds the one bound to this collection, whose list view shows one
        // row per item: 2 field defs, then 1 index def.
        foreach (var (name, defs) in new (string, TCollection)[] { ("FieldDefs", products.FieldDefs), ("IndexDefs", products.IndexDefs) })
        {
            designer.GetPropertyEditor(name, products).Edit();
            Elrevia.Vcl.Design.ColnEdit.TCollectionEditor editor = null;
            for (int i = 0; i < TComponentHelper.get_ComponentCount(Forms.Unit.Application); i++)
                if (TComponentHelper.get_Components(Forms.Unit.Application, i) is Elrevia.Vcl.Design.ColnEdit.TCollectionEditor e && e.Collection == defs) editor = e;
            Assert.NotNull(editor);
            Assert.Equal(defs.Count, editor.ListView1.Items.Count);
        }
    }
}
