/*
 * Registers the DataSnap design-time unit into a freshly started IDE, then checks what the
 * registration left behind: the palette entry, the class group, and the property editors a form
 * designer hands out for a connection and a connection broker. Each test starts the IDE and
 * registers again before building its own data module, so neither test depends on the other's
 * state.
 */
using System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Design.DesignEditors;
using Elrevia.Vcl.Design.StandIn;
using Elrevia.Vcl.MConnect;
using Xunit;

/// <summary>The DataSnap registration (045) and its computer-name editor, which needs the shell's browser.</summary>
public class RegisterTests
{
    [Fact]
    public void RegisterRecordsTheConnectionAndItsEditorsAndTheComputerNameBrowserIsRefusedWithoutAShell()
    {
        TIde.Start();
        Elrevia.Vcl.Design.DataSnapReg.Unit.Register();
        Assert.Contains(TIde.Palette[Elrevia.Vcl.Design.DsnDBCst.Unit.srMidas], c => c.InstanceType == typeof(TDCOMConnection));
        Assert.Equal(typeof(Elrevia.Vcl.Controls.TControl), Elrevia.Vcl.Classes.Unit.ClassGroups[typeof(TDCOMConnection)]);
        var module = new TDataModule(null);
        var connection = new TDCOMConnection(module);
        TPropertyEditor editor = new TFormDesigner(module).GetPropertyEditor("ComputerName", connection);
        Assert.Equal("TComputerNameProperty", editor.GetType().Name);
        // Edit must throw when no shell browser is present; ThrowsAny accepts any exception type,
        // so only the message is pinned down.
        Exception e = Assert.ThrowsAny<Exception>(() => editor.Edit());
        Assert.Equal(Elrevia.Vcl.Design.DsnDBCst.Unit.SComputerNameDialogNotSupported, e.Message);
    }

    /// <summary>A connection broker's Connection is edited by the unique-connection editor: the dispatch connections, never the broker itself.</summary>
    [Fact]
    public void TheBrokersConnectionOffersTheDispatchConnectionsAlone()
    {
        TIde.Start();
        Elrevia.Vcl.Design.DataSnapReg.Unit.Register();
        var module = new TDataModule(null);
        var connection = new TDCOMConnection(module);
        // Both components are named because the editor's values are component names, and the
        // broker's own name must not appear among them.
        TComponentHelper.SetName(connection, "Goods");
        var broker = new Elrevia.Vcl.DBClient.TConnectionBroker(module);
        TComponentHelper.SetName(broker, "Broker");
        TPropertyEditor editor = new TFormDesigner(module).GetPropertyEditor("Connection", broker);
        Assert.Equal("TUniqueProperty", editor.GetType().Name);
        string values = "";
        // GetValues calls back once per candidate; since each name gets a trailing ';', a single
        // candidate yields exactly "Goods;".
        editor.GetValues(name => values += name + ";");
        Assert.Equal("Goods;", values);
        editor.SetValue("Goods");
        Assert.Same(connection, broker.Connection);
    }
}
