/*
 * Registers the data design core and then the ADO.NET connector. It then checks that the connector
 * appears on the data access palette page and that a form designer gives it the base component
 * editor, which has no verbs.
 */
using Elrevia.Vcl.ADONETDb;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Design.DesignEditors;
using Elrevia.Vcl.Design.StandIn;
using Xunit;

/// <summary>The ADO.NET connector's registration (028) as the IDE loads it after the data design core.</summary>
public class RegisterTests
{
    [Fact]
    public void ConnectorGoesOnTheDataAccessPageWithThePlainComponentEditor()
    {
        TIde.Start();
        Elrevia.Vcl.Design.DbRtlReg.Unit.Register();
        Elrevia.Vcl.Design.AdoNetReg.Unit.Register();
        Assert.Contains(TIde.Palette[Elrevia.Vcl.Design.DsnDBCst.Unit.srDAccess], c => c.InstanceType == typeof(TADONETConnector));
        var module = new TDataModule(null);
        var connector = new TADONETConnector(module);
        TComponentEditor editor = new TFormDesigner(module).GetComponentEditor(connector);
        // Assert.Equal on the type is an exact match, so an editor subclass would fail here,
        // unlike an IsType check.
        Assert.Equal(typeof(TComponentEditor), editor.GetType());
        Assert.Equal(0, editor.GetVerbCount());
    }
}
