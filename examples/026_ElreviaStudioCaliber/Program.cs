// Does the IDE's part for the requirements add-in: registers the installed SDK and the IDE's
// folder, hosts the add-in's tool window (created through RMControl and its interop window) in a
// form, and drives it as a user would: log in, pick from the project/baseline and filter menus,
// drop requirement comments into a document, check them, update them and set the options.
// Usage: mono CaliberRMAddinExample.exe [server.xml] [user] [password]
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using CaliberRM.RequirementTreeControl;
using CaliberRMAddin.Control;
using CaliberRMAddin.Util;
using Elrevia.Studio.Caliber;
using Elrevia.Studio.Interop;
using Starbase.CaliberRM.Interop;

/// <summary>
/// Acts as the tool window's host: the add-in reports its status through `SetStatusLine`, and
/// `Main` prints the stored text after each login.
/// </summary>
class Program : IRMControlHost
{
	/// <summary>
	/// Holds only the latest status text; each call replaces it.
	/// </summary>
	string status = "";
	public void SetStatusLine(string text) { status = text; }

	/// <summary>
	/// Searches every descendant control by name and returns the first match; an empty result makes
	/// the `[0]` index throw.
	/// </summary>
	static Control Find(Control parent, string name) { return parent.Controls.Find(name, true)[0]; }

	/// <summary>
	/// Prints the tree depth-first, indenting two more spaces for each level.
	/// </summary>
	static void PrintTree(TreeNodeCollection nodes, string indent)
	{
		foreach (TreeNode node in nodes) { Console.WriteLine(indent + node.Text); PrintTree(node.Nodes, indent + "  "); }
	}

	static void Main(string[] args)
	{
		string dataFile = Path.GetFullPath(args.Length > 0 ? args[0] : "server.xml");
		string userName = args.Length > 1 ? args[1] : "alice", password = args.Length > 2 ? args[2] : "secret";
		// The server data file reaches the add-in through the environment variable named by
		// `DATA_FILE_VARIABLE`, and is set before any control is created.
		Environment.SetEnvironmentVariable(CaliberServer.DATA_FILE_VARIABLE, dataFile);
		// Only the key's existence is registered for the SDK; the IDE key's `RootDir` points at a
		// folder under the temp path.
		Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Elrevia\CaliberRM SDK\5.1").Close();
		using (RegistryKey ide = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Elrevia\BDS\2.0"))
			ide.SetValue("RootDir", Path.Combine(Path.GetTempPath(), "caliberrm-example"));

		Program host = new Program();
		IRMControl rm = new RMControl();
		// The host is set before `GetRMControl`, so the window created next can report to it.
		rm.SetHost(host);
		IInteropWindow window = rm.GetRMControl();
		Form form = new Form();
		form.Text = "Requirements";
		form.SetBounds(0, 0, 420, 640);
		window.Control.Dock = DockStyle.Fill;
		form.Controls.Add(window.Control);
		form.Show();
		// Lets the form handle its pending messages, so the hosted control is shown before it is
		// driven.
		Application.DoEvents();
		VSRequirementTreeControl tool = (VSRequirementTreeControl)window.Control;

		// A message box the add-in shows is closed as soon as it opens.
		Timer closer = new Timer();
		closer.Interval = 300;
		// Timer ticks run on the UI thread while messages are pumped, including inside a modal
		// loop. `OpenForms` is copied first because closing a form changes that collection.
		closer.Tick += delegate {
			foreach (Form f in new ArrayList(Application.OpenForms))
				if (f != form && f.Modal) f.Close();
		};
		closer.Start();

		Console.WriteLine("== log in as " + userName + " with a wrong password");
		Find(tool, "cboHost").Text = "localhost";
		Find(tool, "txtUser").Text = userName;
		// Appending "x" makes the password wrong, so the first attempt fails.
		Find(tool, "txtPassword").Text = password + "x";
		((Button)Find(tool, "cmdLogin")).PerformClick();
		Console.WriteLine("status line: " + host.status + "  (session active: " + tool.SessionIsActive + ")");

		Console.WriteLine("== log in as " + userName);
		Find(tool, "txtPassword").Text = password;
		((Button)Find(tool, "cmdLogin")).PerformClick();
		Console.WriteLine("status line: " + host.status + "  (session active: " + tool.SessionIsActive + ")");

		ToolBar toolbar = (ToolBar)Find(tool, "tbMain");
		Console.WriteLine("== projects and baselines (* = shown)");
		// The project/baseline drop-down nests baselines under projects; the checked baseline is
		// the one shown.
		foreach (MenuItem project in toolbar.Buttons["cmdProjectBaseline"].DropDownMenu.MenuItems)
			foreach (MenuItem baseline in project.MenuItems)
				Console.WriteLine((baseline.Checked ? "* " : "  ") + project.Text + " / " + baseline.Text);

		// The tree view sits inside the `requirementTree` control, so it is searched for there.
		TreeView tree = (TreeView)Find(Find(tool, "requirementTree"), "treeView");
		Console.WriteLine("== requirement tree");
		PrintTree(tree.Nodes, "  ");
		// Picks the second project's first baseline, then prints the tree again.
		toolbar.Buttons["cmdProjectBaseline"].DropDownMenu.MenuItems[1].MenuItems[0].PerformClick();
		Console.WriteLine("== requirement tree of Web Shop / Current Baseline");
		PrintTree(tree.Nodes, "  ");
		Menu filters = toolbar.Buttons["cmdFilter"].DropDownMenu;
		// The third filter submenu is searched for the item named "Approved", which is clicked.
		foreach (MenuItem item in filters.MenuItems[2].MenuItems)
			if (item.Text == "Approved") item.PerformClick();
		Console.WriteLine("== filtered on status Approved");
		PrintTree(tree.Nodes, "  ");
		filters.MenuItems[0].PerformClick();

		Console.WriteLine("== options pages");
		CommentContentProperties content = new CommentContentProperties();
		CommentFormatProperties format = new CommentFormatProperties();
		Form options = new Form();
		options.Controls.Add(content);
		options.Show();
		// The options page is hosted on a temporary form, and `OnAfterCreated` loads its current
		// settings before any changes.
		content.OnAfterCreated(null);
		((Button)Find(content, "cmdClearAll")).PerformClick();
		CheckedListBox contentList = (CheckedListBox)Find(content, "lstContentOptions");
		foreach (int index in new int[] { 2, 3, 4, 5, 8, 9, 11, 13 })
			contentList.SetItemChecked(index, true);
		content.OnOK();
		Console.WriteLine("comment content saved as " + AppSettings.GetSetting(AppSettings.APPSETTING_COMMENTCONTENTOPTIONS) + ": " + string.Join(", ", new ArrayList(contentList.CheckedItems).ToArray()));
		options.Controls.Remove(content);
		options.Controls.Add(format);
		format.OnAfterCreated(null);
		ComboBox schemes = (ComboBox)Find(format, "cboCommentScheme");
		Console.WriteLine("commenting scheme was \"" + schemes.Text + "\"");
		// Selects the scheme whose display text equals `APPSETTING_CSSTYLESCHEMENAME`.
		schemes.SelectedIndex = schemes.FindStringExact(AppSettings.APPSETTING_CSSTYLESCHEMENAME);
		format.OnOK();
		Console.WriteLine("commenting scheme saved as \"" + AppSettings.GetCurrentCommentingScheme().Name + "\"");
		options.Close();

		Session session = tool.CaliberSession;
		// The first project's first baseline is taken as the one the tool window shows.
		Baseline shownBaseline = (Baseline)((Project)session.Projects[0]).Baselines[0];
		RequirementTree reqTree = shownBaseline.RequirementTree;
		// Tree node IDs 2 and 4 map to object IDs, which are fetched from the session.
		Requirement login = (Requirement)session.get(reqTree.Root.findRequirementNode(2).AssociatedObjectID);
		Requirement cart = (Requirement)session.get(reqTree.Root.findRequirementNode(4).AssociatedObjectID);
		Requirement oldLogin = (Requirement)session.get(new RequirementIDFactoryClass().Create1(2, 1, 0, shownBaseline.IDNumber));
		// Prints the same requirement's comment in each commenting scheme.
		foreach (CommentingScheme scheme in AppSettings.GetAllCommentingSchemes())
			Console.WriteLine("== comment on " + login.Name + " in scheme \"" + scheme.Name + "\"" + CaliberRMAddinUtil.BuildCommentTextFromRequirement(scheme, login, session, session.CaliberServer));

		CommentingScheme current = AppSettings.GetCurrentCommentingScheme();
		// The editor keeps its text with "\n" line ends, and so converts the text it is given.
		string text = "class Shop\n{" + CaliberRMAddinUtil.BuildCommentTextFromRequirement(current, oldLogin, session, session.CaliberServer)
			+ "\tvoid Login() { }\n" + CaliberRMAddinUtil.BuildCommentTextFromRequirement(current, cart, session, session.CaliberServer) + "\tvoid Pay() { }\n}\n";
		// Normalises line ends to "\n", matching the form the editor keeps.
		text = text.Replace("\r\n", "\n");
		// The third delegate applies each replacement the add-in makes to `text`, so the updates
		// are visible when `text` is read again.
		GenericIDEDocument doc = new GenericIDEDocument(null, "Shop.cs", text, delegate { }, delegate { },
			delegate(object o, string oldText, string newText) { text = text.Replace(oldText, newText.Replace("\r\n", "\n")); });
		// Finds the requirement comments in the document, with their line numbers.
		ArrayList keys = CaliberRMAddinUtil.GetSynchKeysFromDocument(doc);
		Console.WriteLine("== requirement comments in Shop.cs");
		foreach (SynchKey key in keys)
			Console.WriteLine("line " + key.LineNumber + ": requirement " + key.RequirementIDNumber + " version "
				+ CaliberRMAddinUtil.FormatRequirementVersion(key.RequirementMajorVersion, key.RequirementMinorVersion)
				+ (key.IsOutOfDate(session, new Hashtable()) ? " is out of date" : " is up to date"));

		CommentUpdateForm update = new CommentUpdateForm(keys, session);
		// The update dialog reports status through the host's `SetStatusLine`.
		update.ParentSetStatusBarText = new SetStatusBarTextDelegate(host.SetStatusLine);
		update.Show();
		Application.DoEvents();
		ListView rows = (ListView)Find(update, "lstSynchKeys");
		Console.WriteLine("== update dialog");
		foreach (ListViewItem row in rows.Items)
		{
			// Prints sub-items 0, 1, 2 and 5 of each row, and checks every row so that all
			// comments are updated.
			Console.WriteLine("  " + string.Join(" | ", new string[] { row.SubItems[0].Text, row.SubItems[1].Text, row.SubItems[2].Text, row.SubItems[5].Text }));
			row.Checked = true;
		}
		CommentDiffForm diff = new CommentDiffForm(keys);
		diff.Show();
		Application.DoEvents();
		Console.WriteLine("== diff dialog");
		foreach (ListViewItem row in ((ListView)Find(diff, "lstChanges")).Items)
			Console.WriteLine("  " + string.Join(" | ", new string[] { row.SubItems[0].Text, row.SubItems[1].Text, row.SubItems[2].Text, row.SubItems[3].Text, row.SubItems[4].Text }));
		diff.Close();
		((Button)Find(update, "cmdUpdate")).PerformClick();
		update.Close();
		Console.WriteLine("== after the update, Shop.cs holds");
		// A new document over the updated text; it needs no delegates because it is only read.
		foreach (SynchKey key in CaliberRMAddinUtil.GetSynchKeysFromDocument(new GenericIDEDocument(null, "Shop.cs", text, null, null, null)))
			Console.WriteLine("line " + key.LineNumber + ": requirement " + key.RequirementIDNumber + " version "
				+ CaliberRMAddinUtil.FormatRequirementVersion(key.RequirementMajorVersion, key.RequirementMinorVersion)
				+ (key.IsOutOfDate(session, new Hashtable()) ? " is out of date" : " is up to date"));

		form.Close();
	}
}
