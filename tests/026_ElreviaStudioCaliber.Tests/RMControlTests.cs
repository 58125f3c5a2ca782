/*
 * Tests the Caliber tool window end to end, with the test class itself as the control's host so
 * every status line it reports lands in statusLines. The test gets the window from RMControl,
 * hosts its control in a shown form, and logs in by filling its text boxes and clicking its
 * button.
 */
using System.Collections;
using System.IO;
using System.Windows.Forms;
using CaliberRMAddin.Control;
using Elrevia.Studio.Caliber;
using Elrevia.Studio.Interop;
using Xunit;

public class RMControlTests : IRMControlHost
{
	/// <summary>
	/// Filled in call order, so index 0 is the first status the control reported and the last entry
	/// is the latest.
	/// </summary>
	private readonly ArrayList statusLines = new ArrayList();
	public void SetStatusLine(string text) { statusLines.Add(text); }

	[Fact]
	public void WindowClassMakesTheToolWindowAndReportsToItsHost()
	{
		// Removing any earlier log first means the File.Exists check below shows that making the
		// window wrote the log.
		File.Delete(Path.Combine(TestServer.LogDirectory, "caliber_ide_int.log"));
		IRMControl rm = new RMControl();
		rm.SetHost(this);
		IInteropWindow window = rm.GetRMControl();

		VSRequirementTreeControl tool = Assert.IsType<VSRequirementTreeControl>(window.Control);
		Assert.True(File.Exists(Path.Combine(TestServer.LogDirectory, "caliber_ide_int.log")));
		Form form = new Form();
		form.Controls.Add(tool);
		form.Show();
		// Pending window messages are handled before the child controls are looked up and read.
		Application.DoEvents();
		Assert.Equal("Server:", tool.Controls.Find("lblHost", true)[0].Text);
		Assert.False(tool.ShowCommentingSchemeButton);

		tool.Controls.Find("cboHost", true)[0].Text = TestServer.Host;
		tool.Controls.Find("txtUser", true)[0].Text = "bob";
		tool.Controls.Find("txtPassword", true)[0].Text = "builder";
		((Button)tool.Controls.Find("cmdLogin", true)[0]).PerformClick();
		// When PerformClick returns, the login has run: the session is active and the host has
		// received both the connecting text and the closing Ready.
		Assert.True(tool.SessionIsActive);
		Assert.Equal("Connecting to " + TestServer.Host + "...", statusLines[0]);
		Assert.Equal("Ready", statusLines[statusLines.Count - 1]);
		form.Close();
	}
}
