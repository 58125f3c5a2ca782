using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using CaliberRMAddin.Control;
using CaliberRMAddin.Util;

/// <summary>
/// The IDE's part for the tests: a form holding the tool window, the status line it writes to,
/// the open documents it is given, and a timer that answers the dialogs it opens.
/// </summary>
public class ToolWindow : IDisposable
{
	public readonly ArrayList Status = new ArrayList();
	public readonly ArrayList OpenDocuments = new ArrayList();
	public readonly Form Form = new Form();
	public readonly VSRequirementTreeControl Tool;
	/// <summary>Called with each modal dialog that opens; by default it is closed.</summary>
	public Action<Form> AnswerDialog = delegate(Form f) { f.Close(); };
	private readonly Timer timer = new Timer();

	public ToolWindow()
	{
		Logger.Initialize(TestServer.LogDirectory);
		// Made as the add-in's window class makes it.
		Tool = new VSRequirementTreeControl();
		Tool.InitializeControl(null, delegate { }, delegate(ICustomTypeDescriptor d) { }, delegate(string s) { Status.Add(s); },
			delegate { return new ArrayList(); }, delegate { return new ArrayList(); }, delegate { return OpenDocuments; });
		Tool.Dock = DockStyle.Fill;
		Form.SetBounds(0, 0, 400, 600);
		Form.Controls.Add(Tool);
		Form.Show();
		Application.DoEvents();
		timer.Interval = 200;
		timer.Tick += delegate {
			foreach (Form f in new ArrayList(Application.OpenForms))
				if (f.Modal) AnswerDialog(f);
		};
		timer.Start();
	}

	public static Control Find(Control parent, string name) { return parent.Controls.Find(name, true)[0]; }
	public Control this[string name] { get { return Find(Tool, name); } }
	public Menu Menu(string button) { return ((ToolBar)this["tbMain"]).Buttons[button].DropDownMenu; }
	public TreeView Tree { get { return (TreeView)Find(this["requirementTree"], "treeView"); } }

	public void Login(string user, string password)
	{
		this["cboHost"].Text = TestServer.Host;
		this["txtUser"].Text = user;
		this["txtPassword"].Text = password;
		((Button)this["cmdLogin"]).PerformClick();
	}

	public static string Texts(Menu menu)
	{
		ArrayList texts = new ArrayList();
		foreach (MenuItem item in menu.MenuItems)
			texts.Add((item.Checked ? "*" : "") + item.Text + (item.MenuItems.Count > 0 ? "[" + Texts(item) + "]" : ""));
		return string.Join(", ", (string[])texts.ToArray(typeof(string)));
	}

	public static string Shape(TreeNodeCollection nodes)
	{
		ArrayList parts = new ArrayList();
		foreach (TreeNode node in nodes)
			parts.Add(node.Text + (node.Nodes.Count > 0 ? "[" + Shape(node.Nodes) + "]" : ""));
		return string.Join(", ", (string[])parts.ToArray(typeof(string)));
	}

	public void Dispose()
	{
		timer.Stop();
		Tool.DisconnectCaliberServer();
		Form.Close();
	}
}
