/*
 * Tests drive dataset actions and the login dialog through a shown form and the process-wide
 * Application object. The first test binds a TDBEdit on a shown form to an employee dataset. It
 * checks that each action's Update sets Enabled from the dataset's position and state, and that
 * Execute moves or cancels the dataset. The second test hooks Application.OnModalBegin to type
 * into the modal dialog's focused control, then checks what LoginDialogExProc returns.
 */
using System.Runtime.CompilerServices;
using Elrevia.Vcl.ADONETDb;
using Elrevia.Vcl.DBActns;
using Elrevia.Vcl.DBCtrls;
using Elrevia.Vcl.DBLogDlg;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Forms;
using Xunit;
using W = Elrevia.Vcl.Windows.Unit;

// The screen (focus, active form, the modal hook) is one for the process, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The dataset actions on a form's focused data control, and the login dialog that 023's connections ask for.</summary>
public class DialogAndActionTests
{
    [Fact]
    public void DatasetActionsFollowTheStateAndMoveTheDataset()
    {
        TADONETConnector data = DataControlTests.Employees();
        var source = new TDataSource(null) { DataSet = data };
        var form = new TForm(null, 0, 0);
        var name = new TDBEdit(form) { Parent = form, DataSource = source, DataField = "NAME" };
        var first = new TDataSetFirst(form);
        var next = new TDataSetNext(form);
        var post = new TDataSetPost(form);
        var cancel = new TDataSetCancel(form);
        form.Show();
        // Enabled is only meaningful after Update: on the first record First is off and Next is
        // on, and Post is off while the dataset browses.
        foreach (var a in new TDataSetAction[] { first, next, post, cancel }) a.Update();
        Assert.False(first.Enabled);
        Assert.True(next.Enabled);
        Assert.False(post.Enabled);

        next.Execute();
        // Next moves from the first employee to the second, and the bound edit shows that record's
        // NAME.
        Assert.Equal("Brian", name.Text);
        first.Update();
        Assert.True(first.Enabled);

        // Editing puts the dataset out of browse state, so after Update both Post and Cancel turn
        // on.
        data.Edit();
        post.Update();
        cancel.Update();
        Assert.True(post.Enabled);
        Assert.True(cancel.Enabled);
        cancel.Execute();
        Assert.Equal(TDataSetState.dsBrowse, data.State);
    }

    [Fact]
    public void LoginDialogReturnsTheNameAndPasswordTyped()
    {
        // Forces the static constructor of the DBLogDlg Unit type to run before LoginDialogExProc
        // is called, since nothing else in this test touches that type.
        RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.DBLogDlg.Unit).TypeHandle);
        TLoginDialog shown = null;
        Elrevia.Vcl.Forms.Unit.Application.OnModalBegin = s =>
        {
            shown = (TLoginDialog)s;
            // The hook runs once the dialog is modal: it types the password into the focused
            // control and presses Enter, so the user name passed in stays "alice".
            DataControlTests.TypeToFocus("secret");
            DataControlTests.KeyToFocus(W.VK_RETURN);
        };
        try
        {
            string user = "alice", password = null;
            Assert.True(Elrevia.Vcl.Db.Unit.LoginDialogExProc("Shop", ref user, ref password, false));
            Assert.Equal("Shop", shown.DatabaseName.Caption);
            Assert.Equal("alice", user);
            Assert.Equal("secret", password);

            // Escape dismisses the second dialog, so the call returns false.
            Elrevia.Vcl.Forms.Unit.Application.OnModalBegin = s => DataControlTests.KeyToFocus(W.VK_ESCAPE);
            Assert.False(Elrevia.Vcl.Db.Unit.LoginDialogExProc("Shop", ref user, ref password, false));
        }
        finally { Elrevia.Vcl.Forms.Unit.Application.OnModalBegin = null; }
    }
}
