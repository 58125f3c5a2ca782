/*
 * Drives the requirement tool window through the ToolWindow harness against the test server. It
 * covers a refused login, the project and baseline menu and the last pick being remembered, the
 * filter menu and the filtered tree, the property grid and the out-of-date alert, and the screen
 * shown when the SDK registry key is missing. The constructor clears the last project and the
 * saved filter, and tests that need another start write those settings before building the window.
 * Disposing the window stops its dialog timer, disconnects and closes the form.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using CaliberRM.RequirementTreeControl;
using CaliberRMAddin.Util;
using Microsoft.Win32;
using Starbase.CaliberRM.Interop;
using Xunit;

public class ToolWindowTests
{
	private readonly IntegrationResources res = new IntegrationResources();

	public ToolWindowTests()
	{
		Logger.Initialize(TestServer.LogDirectory);
		AppSettings.SaveSetting(AppSettings.APPSETTING_LASTPROJECT, "");
		AppSettings.SaveCurrentFilterSettings(new FilterSettings());
	}

	[Fact]
	public void WrongPasswordIsRefusedWithTheCodesOwnMessage()
	{
		using (ToolWindow window = new ToolWindow())
		{
			window.Login("alice", "wrong");
			// The message is built from the same resource strings the control joins with two
			// spaces. It is checked both against the literal English text and against the last
			// status line.
			string message = string.Format(res["ERROR_PROBLEMCONNNECTING"], TestServer.Host) + ".  " + res["ERROR_INVALIDUNAMEPASS"];
			Assert.Equal("There was a problem connecting to the server " + TestServer.Host + ".  The user name or password is not valid.", message);
			Assert.Equal(message, window.Status[window.Status.Count - 1]);
			Assert.False(window.Tool.SessionIsActive);
			// After a failed login the login panel stays visible and no session is active.
			Assert.True(window["pnlLoginPanel"].Visible);
		}
	}

	[Fact]
	public void LoginListsProjectsAndBaselinesAndReopensTheLastOnePicked()
	{
		using (ToolWindow window = new ToolWindow())
		{
			window.Login("alice", "secret");
			Assert.True(window.Tool.SessionIsActive);
			Assert.True(window["pnlMainPanel"].Visible);
			// A star marks the checked item. With no saved project, the first project and its
			// current baseline are opened.
			Assert.Equal("Billing[*Current Baseline], Web Shop[Current Baseline, Release 1]", ToolWindow.Texts(window.Menu("cmdProjectBaseline")));
			Assert.Equal("Billing[Functional Requirements[Send invoices]]", ToolWindow.Shape(window.Tree.Nodes));

			// Picking the second baseline of the second project reloads the tree and stores the
			// baseline's name.
			window.Menu("cmdProjectBaseline").MenuItems[1].MenuItems[1].PerformClick();
			Assert.StartsWith("Web Shop[Business Requirements", ToolWindow.Shape(window.Tree.Nodes));
			Assert.Equal("Release 1", AppSettings.GetSetting(AppSettings.APPSETTING_LASTBASELINE));

			window.Tool.DisconnectCaliberServer();
			Assert.False(window.Tool.SessionIsActive);
			// Logging in again reopens the last pick. The server list holds the single host once,
			// ending in a newline, even after two logins.
			window.Login("alice", "secret");
			Assert.Equal("Billing[Current Baseline], Web Shop[Current Baseline, *Release 1]", ToolWindow.Texts(window.Menu("cmdProjectBaseline")));
			Assert.StartsWith("Web Shop[", ToolWindow.Shape(window.Tree.Nodes));
			Assert.Equal(TestServer.Host + "\n", AppSettings.GetSetting(AppSettings.APPSETTING_CALIBERSERVERLIST));
		}
	}

	[Fact]
	public void FilterMenuOffersTheServersListsAndFiltersTheTree()
	{
		AppSettings.SaveSetting(AppSettings.APPSETTING_LASTPROJECT, "Web Shop");
		AppSettings.SaveSetting(AppSettings.APPSETTING_LASTBASELINE, "Current Baseline");
		using (ToolWindow window = new ToolWindow())
		{
			window.Login("alice", "secret");
			Menu filters = window.Menu("cmdFilter");
			// Each filter submenu starts with No Filter and lists the values the server offers;
			// stars mark the filters in effect.
			Assert.Equal("*No Filter, Owner[*No Filter, alice, bob, carol], Status[*No Filter, Submitted, Approved, Implemented, Rejected], "
				+ "Priority[*No Filter, Low, Medium, High], Responsibility[*No Filter, Group[Developers, Testers], User[alice, bob, carol]]", ToolWindow.Texts(filters));

			// Picking the fourth status entry makes the tree flat and stores the chosen status in
			// the filter settings.
			filters.MenuItems[2].MenuItems[3].PerformClick();
			Assert.True(((RequirementTreeControl)window["requirementTree"]).TreeIsFlat);
			Assert.Equal("Web Shop[Filtered requirements, Shopping cart]", ToolWindow.Shape(window.Tree.Nodes));
			Assert.Equal("Implemented", AppSettings.GetCurrentFilterSettings().StatusFilter);

			// Adding the second responsibility group leaves no requirement listed beside the
			// filtered node.
			window.Menu("cmdFilter").MenuItems[4].MenuItems[1].MenuItems[1].PerformClick();
			Assert.Equal("Web Shop[Filtered requirements]", ToolWindow.Shape(window.Tree.Nodes));
			Assert.Equal("Testers", AppSettings.GetCurrentFilterSettings().ResponsibleGroupFilter);

			// No Filter at the top clears every filter and restores the hierarchical tree.
			window.Menu("cmdFilter").MenuItems[0].PerformClick();
			Assert.False(((RequirementTreeControl)window["requirementTree"]).TreeIsFlat);
			Assert.False(AppSettings.GetCurrentFilterSettings().HasFilter);
		}
	}

	[Fact]
	public void SelectedRequirementFillsThePropertyGridAndStaleOpenDocumentsRaiseTheAlert()
	{
		AppSettings.SaveSetting(AppSettings.APPSETTING_LASTPROJECT, "Web Shop");
		AppSettings.SaveSetting(AppSettings.APPSETTING_LASTBASELINE, "Current Baseline");
		Session session = TestServer.Login();
		string comment = CaliberRMAddinUtil.BuildCommentTextFromRequirement(AppSettings.GetCurrentCommentingScheme(), TestServer.Get(session, 2, 1, 1), session, session.CaliberServer);
		using (ToolWindow window = new ToolWindow())
		{
			// The open document carries a comment for requirement 2 at 1.1, made before the window
			// logs in. The login check finds it stale and switches the toolbar tooltip to the
			// alert.
			window.OpenDocuments.Add(new GenericIDEDocument(null, "Login.cs", "class Login {" + comment + "}", delegate { }, null, null));
			window.Login("alice", "secret");
			ToolBar toolbar = (ToolBar)window["tbMain"];
			Assert.Equal(res["TOOLTIP_FOUNDOUTOFDATECOMMENTSALERT"], toolbar.Buttons["cmdUpdateComments"].ToolTipText);

			// The path goes project, then its second child, then that child's first requirement.
			window.Tree.SelectedNode = window.Tree.Nodes[0].Nodes[1].Nodes[0];
			Assert.Equal(" Customer login - Requirement", window["txtPropTitle"].Text);
			// The grid's selected object is a custom type descriptor, so values are read by
			// property name and not through typed members.
			System.ComponentModel.PropertyDescriptorCollection rows = ((System.ComponentModel.ICustomTypeDescriptor)((PropertyGrid)window["propRequirementProperties"]).SelectedObject).GetProperties();
			Assert.Equal(new object[] { "1.2", "alice", "Approved", "3", "True" },
				new object[] { rows["Version"].GetValue(null), rows["Owner"].GetValue(null), rows["Status"].GetValue(null), rows["Effort"].GetValue(null), rows["Reviewed"].GetValue(null) });
		}
	}

	[Fact]
	public void WithoutTheSdkInstalledTheLoginIsNotOffered()
	{
		// With false passed, DeleteSubKeyTree does not throw when the key is already gone. The
		// finally block recreates the key empty, so later tests see the SDK as installed.
		Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\Elrevia\CaliberRM SDK", false);
		try
		{
			using (ToolWindow window = new ToolWindow())
			{
				Assert.Equal(res["ERROR_MISSINGSDKMESSAGE"], window["lblMissingSDKMessage"].Text);
				Assert.False(window["pnlLoginControls"].Visible);
			}
		}
		finally
		{
			Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Elrevia\CaliberRM SDK\5.1").Close();
		}
	}
}
