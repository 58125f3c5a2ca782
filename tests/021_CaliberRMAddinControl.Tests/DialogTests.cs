/*
 * Checks the comment update dialog and the comment diff dialog. Keys builds an in-memory editor
 * document with a generated requirement comment above each method and returns the synch keys found
 * in it. The tests open a dialog on those keys and read its list view. The constructor stores one
 * content option before any comment is built, so every generated comment has the same fields. The
 * text field holds the document, and the update dialog rewrites it through the document's replace
 * callback.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using CaliberRMAddin.Control;
using CaliberRMAddin.Util;
using Starbase.CaliberRM.Interop;
using Xunit;

public class DialogTests
{
	private readonly Session session = TestServer.Login();
	private readonly IntegrationResources res = new IntegrationResources();
	/// <summary>
	/// Shared by Keys and the update test: the replace callback edits this string in place, so a
	/// test can read the rewritten document afterwards.
	/// </summary>
	private string text;

	public DialogTests()
	{
		Logger.Initialize(TestServer.LogDirectory);
		AppSettings.SaveSetting(AppSettings.APPSETTING_COMMENTCONTENTOPTIONS, Convert.ToString(AppSettings.OPTION_OWNER));
	}

	/// <summary>An editor document holding a comment on each requirement version given, kept with "\n" line ends.</summary>
	private ArrayList Keys(params int[] idMajorMinor)
	{
		text = "class Shop\n{\n";
		// The arguments come in triples of id, major and minor version. The loop index also names
		// the method, so the second triple produces M3.
		for (int i = 0; i < idMajorMinor.Length; i += 3)
			text += CaliberRMAddinUtil.BuildCommentTextFromRequirement(AppSettings.GetCurrentCommentingScheme(), TestServer.Get(session, idMajorMinor[i], idMajorMinor[i + 1], idMajorMinor[i + 2]), session, session.CaliberServer).Replace("\r\n", "\n") + "\tvoid M" + i + "() { }\n";
		text += "}\n";
		// New text is set to "\n" line ends before the replacement, so the stored text keeps one
		// kind of line end for later searches.
		return CaliberRMAddinUtil.GetSynchKeysFromDocument(new GenericIDEDocument(null, "Shop.cs", text, delegate { }, delegate { },
			delegate(object o, string oldText, string newText) { text = text.Replace(oldText, newText.Replace("\r\n", "\n")); }));
	}

	private static string Row(ListViewItem item)
	{
		ArrayList cells = new ArrayList();
		foreach (ListViewItem.ListViewSubItem cell in item.SubItems) cells.Add(cell.Text);
		// Cells are joined with " | " so that a whole row can be compared as one string.
		return string.Join(" | ", (string[])cells.ToArray(typeof(string)));
	}

	[Fact]
	public void UpdateDialogListsOnlyStaleCommentsAndRewritesTheCheckedOnes()
	{
		// Requirement 4 at 2.0 is current and requirement 2 at 1.0 is out of date, so the list
		// holds a single row, for requirement 2.
		CommentUpdateForm form = new CommentUpdateForm(Keys(4, 2, 0, 2, 1, 0), session);
		ArrayList status = new ArrayList();
		form.ParentSetStatusBarText = delegate(string s) { status.Add(s); };
		form.Show();
		Application.DoEvents();
		ListView list = (ListView)ToolWindow.Find(form, "lstSynchKeys");
		Button update = (Button)ToolWindow.Find(form, "cmdUpdate");
		Assert.Equal(1, list.Items.Count);
		Assert.Equal("Customer login - FR2 | 1.0 | 1.2 | Current Baseline | Web Shop | Shop.cs, line 16", Row(list.Items[0]));
		// Update stays disabled until at least one row is checked.
		Assert.False(update.Enabled);

		list.Items[0].Checked = true;
		Assert.True(update.Enabled);
		update.PerformClick();
		form.Close();

		ArrayList keys = CaliberRMAddinUtil.GetSynchKeysFromDocument(new GenericIDEDocument(null, "Shop.cs", text, null, null, null));
		// After the update, the second key is still requirement 2, now at minor version 2, and the
		// method that followed its comment is still in the text.
		Assert.Equal(new int[] { 4, 2 }, new int[] { ((SynchKey)keys[0]).RequirementIDNumber, ((SynchKey)keys[1]).RequirementIDNumber });
		Assert.Equal(2, ((SynchKey)keys[1]).RequirementMinorVersion);
		Assert.Contains("\tvoid M3() { }", text);
		// Once nothing is stale, the list shows the not-found message in place of rows, and the
		// status line ends at ready.
		Assert.Equal(res["LABEL_NOOUTOFDATECOMMENTSFOUND"], list.Items[0].Text);
		Assert.Equal(res["STATUS_READY"], status[status.Count - 1]);
	}

	[Fact]
	public void UpdateDialogSaysWhenNothingIsStale()
	{
		CommentUpdateForm form = new CommentUpdateForm(Keys(4, 2, 0), session);
		form.ParentSetStatusBarText = delegate { };
		form.Show();
		Application.DoEvents();
		ListView list = (ListView)ToolWindow.Find(form, "lstSynchKeys");
		Assert.Equal(1, list.Items.Count);
		Assert.Equal("No out-of-date comments were found.", list.Items[0].Text);
		// The message row is not a choice, so the list shows no checkboxes.
		Assert.False(list.CheckBoxes);
		form.Close();
	}

	[Fact]
	public void DiffDialogListsTheChangesMadeAfterTheCommentsVersion()
	{
		ArrayList keys = Keys(2, 1, 1, 2, 1, 0);
		// Both versions of requirement 2 are stale. The expected rows fit one status change for
		// the 1.1 key, plus the status and name changes for the older 1.0 key.
		foreach (SynchKey key in keys) Assert.True(key.IsOutOfDate(session, new Hashtable()));
		CommentDiffForm form = new CommentDiffForm(keys);
		form.Show();
		Application.DoEvents();
		ListView list = (ListView)ToolWindow.Find(form, "lstChanges");
		ArrayList rows = new ArrayList();
		foreach (ListViewItem item in list.Items) rows.Add(Row(item));
		Assert.Equal(new object[] {
			"Customer login | Status | Submitted | Approved | 2024-03-15 00:00",
			"Customer login | Status | Submitted | Approved | 2024-03-15 00:00",
			"Customer login | Name | Login | Customer login | 2024-02-01 00:00" }, rows.ToArray());
		form.Close();
	}
}
