/*
 * Tests the client data set's design-time registration inside the IDE started by `TIde.Start`. The
 * static constructor starts that IDE and runs both `Register` routines once before any test. Every
 * test therefore sees the same palette entries, actions and editors. Each test builds a data
 * module with client data sets through `Table`, wraps it in a `TFormDesigner` and asks that
 * designer for editors. Modal dialogs are driven and closed from `Application.OnModalBegin`, which
 * is cleared again in a finally block.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBClient;
using Elrevia.Vcl.Design.DesignEditors;
using Elrevia.Vcl.Design.FldLinks;
using Elrevia.Vcl.Design.StandIn;
using Xunit;
using Forms = Elrevia.Vcl.Forms;
using M = Elrevia.Vcl.Messages.Unit;

/// <summary>The client data set's design half (024's MyBaseReg and CDSEdit) loaded into the stand-in IDE after 043.</summary>
public class DesignTests
{
    static DesignTests()
    {
        // Forces that unit's class constructor to run before the IDE starts.
        RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.MidasLib.Unit).TypeHandle);
        TIde.Start();
        Elrevia.Vcl.Design.DbRtlReg.Unit.Register();
        Elrevia.Vcl.Design.MyBaseReg.Unit.Register();
    }

    static TClientDataSet Table(TDataModule module, string name, params object[][] rows)
    {
        var ds = new TClientDataSet(module);
        // The name is set so designers and dialogs can list the data set by it.
        TComponentHelper.SetName(ds, name);
        ds.FieldDefs.Add("ID", TFieldType.ftInteger, 0, true);
        ds.FieldDefs.Add("NAME", TFieldType.ftString, 20);
        ds.CreateDataSet();
        // Each row's values follow the definition order, ID then NAME.
        foreach (object[] row in rows) ds.AppendRecord(row);
        return ds;
    }

    static List<string> Values(TPropertyEditor editor)
    {
        var list = new List<string>();
        // GetValues hands every value to the callback, which collects them in order.
        editor.GetValues(s => list.Add(s));
        return list;
    }

    static List<string> Verbs(TComponentEditor editor)
    {
        var list = new List<string>();
        // A verb's position in this list is the index ExecuteVerb expects.
        for (int i = 0; i < editor.GetVerbCount(); i++) list.Add(editor.GetVerb(i));
        return list;
    }

    [Fact]
    public void RegisterRecordsTheComponentsActionsAndTheClientDataSetsEditors()
    {
        Assert.Contains(TIde.Palette[Elrevia.Vcl.Design.DsnDBCst.Unit.srDAccess], c => c.InstanceType == typeof(TClientDataSet));
        // The three actions are registered under the "Dataset" category in this order.
        Assert.Equal(new[] { "TClientDataSetApply", "TClientDataSetRevert", "TClientDataSetUndo" }, TIde.Actions["Dataset"].ConvertAll(c => c.InstanceType.Name));
        var module = new TDataModule(null);
        TClientDataSet goods = Table(module, "Goods");
        var designer = new TFormDesigner(module);
        Assert.Equal("TClientDataSetEditor", designer.GetComponentEditor(goods).GetType().Name);
        Assert.Equal("TProviderNameProperty", designer.GetPropertyEditor("ProviderName", goods).GetType().Name);
    }

    [Fact]
    public void EditorVerbsAssignAnotherDataSetsDataAndClearIt()
    {
        var module = new TDataModule(null);
        TClientDataSet goods = Table(module, "Goods", new object[] { 1, "Tea" }, new object[] { 2, "Cocoa" });
        TClientDataSet copy = Table(module, "Copy");
        var designer = new TFormDesigner(module);
        TComponentEditor editor = designer.GetComponentEditor(copy);
        List<string> verbs = Verbs(editor);
        // The editor offers eight verbs in this order. The two used below are found by their text,
        // not by fixed indexes.
        Assert.Equal(new[] { Elrevia.Vcl.Design.DsnDBCst.Unit.SDatasetDesigner, Elrevia.Vcl.Design.DsnDBCst.Unit.SFetchParams,
            Elrevia.Vcl.Design.DsnDBCst.Unit.SClientDSAssignData, Elrevia.Vcl.Design.DsnDBCst.Unit.SLoadFromFile,
            Elrevia.Vcl.Design.DsnDBCst.Unit.SSaveToXmlFile, Elrevia.Vcl.Design.DsnDBCst.Unit.SSaveToXmlUTF8File,
            Elrevia.Vcl.Design.DsnDBCst.Unit.SSaveToFile, Elrevia.Vcl.Design.DsnDBCst.Unit.SClientDSClearData }, verbs);
        var offered = new List<string>();
        Forms.Unit.Application.OnModalBegin = form =>
        {
            var dialog = (Elrevia.Vcl.Design.CDSEdit.TClientDataForm)form;
            for (int i = 0; i < dialog.DataSetList.Items.Count; i++) offered.Add(dialog.DataSetList.Items.get_Strings(i));
            // Sending the dialog key with 13, the Enter key, closes the dialog through its OK
            // button.
            dialog.OkBtn.Perform(M.CM_DIALOGKEY, 13, 0);
        };
        try { editor.ExecuteVerb(verbs.IndexOf(Elrevia.Vcl.Design.DsnDBCst.Unit.SClientDSAssignData)); }
        finally { Forms.Unit.Application.OnModalBegin = null; }
        // Only Goods is offered: the data set being edited is left out of the list.
        Assert.Equal(new[] { "Goods" }, offered);
        // Goods' two rows were copied in, and the first holds "Tea".
        Assert.Equal(2, copy.RecordCount);
        copy.First();
        Assert.Equal("Tea", copy.FieldByName("NAME").AsString);
        editor.ExecuteVerb(verbs.IndexOf(Elrevia.Vcl.Design.DsnDBCst.Unit.SClientDSClearData));
        Assert.False(copy.Active);
        // After the assign and clear verbs, the designer has been marked modified at least twice.
        Assert.True(designer.ModifiedCount >= 2);
    }

    [Fact]
    public void IndexNameEditorListsTheIndexDefinitions()
    {
        var module = new TDataModule(null);
        TClientDataSet goods = Table(module, "Goods");
        // AddIndex adds a definition named "ByName" on NAME, and the property editor lists it as a
        // choice.
        goods.AddIndex("ByName", "NAME", 0, "", "", 0);
        var designer = new TFormDesigner(module);
        TPropertyEditor editor = designer.GetPropertyEditor("IndexName", goods);
        Assert.Contains("ByName", Values(editor));
        editor.SetValue("ByName");
        Assert.Equal("ByName", goods.IndexName);
    }

    [Fact]
    public void MasterFieldsAreLinkedInTheFieldLinkDesigner()
    {
        var module = new TDataModule(null);
        TClientDataSet orders = Table(module, "Orders", new object[] { 1, "Ada" });
        TClientDataSet items = Table(module, "Items");
        var source = new TDataSource(module) { DataSet = orders };
        items.MasterSource = source;
        var designer = new TFormDesigner(module);
        TPropertyEditor editor = designer.GetPropertyEditor("MasterFields", items);
        Assert.Equal("TCDSFieldLinkProperty", editor.GetType().Name);
        Forms.Unit.Application.OnModalBegin = form =>
        {
            var dialog = (TLinkFields)form;
            dialog.DetailList.ItemIndex = dialog.DetailList.Items.IndexOf("ID");
            dialog.MasterList.ItemIndex = dialog.MasterList.Items.IndexOf("ID");
            // The detail list is clicked after both lists have a selection, before Add builds the
            // "ID -> ID" binding.
            dialog.BindingListClick(dialog.DetailList);
            dialog.AddButtonClick(dialog.AddButton);
            Assert.Equal("ID -> ID", dialog.BindList.Items.get_Strings(0));
            dialog.Button1.Perform(M.CM_DIALOGKEY, 13, 0);
        };
        try { editor.Edit(); }
        finally { Forms.Unit.Application.OnModalBegin = null; }
        // Closing the link dialog sets MasterFields to the master side and IndexFieldNames to the
        // detail side, both "ID".
        Assert.Equal("ID", items.MasterFields);
        Assert.Equal("ID", items.IndexFieldNames);
    }
}
