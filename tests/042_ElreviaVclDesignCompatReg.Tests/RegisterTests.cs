/*
 * Starts the IDE registries, runs the compatibility Register, and checks by class name and in
 * order which classes it placed on its two palette pages, looked up by their unit-qualified keys.
 */
using System.Linq;
using Elrevia.Vcl.Design.StandIn;
using Xunit;

/// <summary>The compatibility registration (042): the BDE and local-connection classes on their palette pages.</summary>
public class RegisterTests
{
    [Fact]
    public void BdeAndConnectionClassesGoOnTheirPages()
    {
        TIde.Start();
        Elrevia.Vcl.Design.CompatReg.Unit.Register();
        Assert.Equal(new[] { "TStoredProc", "TUpdateSQL", "TNestedTable" },
            TIde.Palette["Elrevia.Vcl.Design.DsnDBCst:srBDE"].Select(c => c.InstanceType.Name));
        Assert.Equal(new[] { "TLocalConnection", "TConnectionBroker" },
            TIde.Palette["Elrevia.Vcl.Design.DsnDBCst:srMidas"].Select(c => c.InstanceType.Name));
    }
}
