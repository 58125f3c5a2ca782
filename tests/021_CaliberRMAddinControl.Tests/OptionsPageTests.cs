/*
 * Tests the comment content and comment format options pages. Each page is placed in a shown form,
 * OnAfterCreated is called on it, then its controls are driven, OnOK or OnCancel is called, and
 * the stored settings are read back. A timer started in the constructor checks the open forms
 * every 200 ms and hands each modal one to answer. This is needed because PerformClick on a button
 * that opens a dialog does not return until that dialog closes. Dispose stops the timer and closes
 * the host form.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using CaliberRMAddin.Control;
using CaliberRMAddin.Util;
using Xunit;

public class OptionsPageTests : IDisposable
{
	private readonly Form dialog = new Form();
	private readonly Timer timer = new Timer();
	/// <summary>
	/// A test sets this before any click that opens a modal dialog. It must close the dialog or set
	/// its DialogResult, or the click never returns.
	/// </summary>
	private Action<Form> answer;

	public OptionsPageTests()
	{
		Logger.Initialize(TestServer.LogDirectory);
		timer.Interval = 200;
		timer.Tick += delegate {
			// The forms are copied first, because answering closes forms and would change
			// OpenForms while it is being enumerated.
			foreach (Form f in new ArrayList(Application.OpenForms))
				if (f.Modal) answer(f);
		};
		timer.Start();
	}

	public void Dispose() { timer.Stop(); dialog.Close(); }

	private T Page<T>(T page) where T : UserControl, EnvDTE.IDTToolsOptionsPage
	{
		dialog.Controls.Add(page);
		dialog.Show();
		// Called only after the page sits in a shown form, so its controls exist when it loads the
		// settings.
		page.OnAfterCreated(null);
		return page;
	}

	[Fact]
	public void ContentPageShowsTheSavedOptionsAndSavesTheCheckedOnes()
	{
		AppSettings.SaveSetting(AppSettings.APPSETTING_COMMENTCONTENTOPTIONS, Convert.ToString(AppSettings.OPTION_OWNER | AppSettings.OPTION_TRACESTO));
		CommentContentProperties page = Page(new CommentContentProperties());
		CheckedListBox list = (CheckedListBox)ToolWindow.Find(page, "lstContentOptions");
		// The boxes checked on load are the ones in the stored mask.
		Assert.Equal("Owner, Traces to", string.Join(", ", new ArrayList(list.CheckedItems).ToArray()));

		((Button)ToolWindow.Find(page, "cmdSelectAll")).PerformClick();
		// Cancelling after Select All must leave the stored value unchanged, so the check sees a
		// fixed string.
		page.OnCancel();
		Assert.Equal("2064", AppSettings.GetSetting(AppSettings.APPSETTING_COMMENTCONTENTOPTIONS));
		page.OnOK();
		// OK writes the mask of every checked option, which here means all of them.
		Assert.Equal("262143", AppSettings.GetSetting(AppSettings.APPSETTING_COMMENTCONTENTOPTIONS));
		((Button)ToolWindow.Find(page, "cmdClearAll")).PerformClick();
		// Only the third entry is checked, and the stored value becomes the serial-number option
		// alone, so that option sits at index 2.
		list.SetItemChecked(2, true);
		page.OnOK();
		Assert.Equal(Convert.ToString(AppSettings.OPTION_SERIALNUMBER), AppSettings.GetSetting(AppSettings.APPSETTING_COMMENTCONTENTOPTIONS));
	}

	[Fact]
	public void FormatPageLoadsTheCurrentSchemeAndSavesAnEditedOneUnnamed()
	{
		CommentingScheme vb = null;
		foreach (CommentingScheme scheme in AppSettings.GetAllCommentingSchemes())
			if (scheme.Name == AppSettings.APPSETTING_VBSTYLESCHEMENAME) vb = scheme;
		AppSettings.SaveCurrentCommentingScheme(vb);
		CommentFormatProperties page = Page(new CommentFormatProperties());
		Assert.Equal(vb.Name, ToolWindow.Find(page, "cboCommentScheme").Text);
		Assert.Equal("'", ToolWindow.Find(page, "txtCommentLinePrefix").Text);
		Assert.Equal("#End Region", ToolWindow.Find(page, "txtEndRegion").Text);
		// The escape list shows each character next to its replacement text.
		Assert.Equal("\" | \"\"", Row(((ListView)ToolWindow.Find(page, "lstEscapeSequences")).Items[0]));
		// Built-in schemes cannot be deleted, so Delete stays disabled for them.
		Assert.False(ToolWindow.Find(page, "cmdDelete").Enabled);

		ToolWindow.Find(page, "txtCommentLinePrefix").Text = "REM ";
		// Editing any scheme field clears the name box, because the edited scheme is no longer the
		// named one.
		Assert.Equal("", ToolWindow.Find(page, "cboCommentScheme").Text);
		// The dirty flag is reset first, so the later check shows that OnOK set it.
		AppSettings.SaveBoolSetting(AppSettings.APPSETTING_OPTIONSDIRTYFLAG, false);
		page.OnOK();
		CommentingScheme saved = AppSettings.GetCurrentCommentingScheme();
		Assert.Equal(new object[] { "", "REM ", "#End Region", "\"\"" }, new object[] { saved.Name, saved.CommentLinePrefix, saved.EndRegionFormatString, saved.RegionTitleEscapeSequences["\""] });
		Assert.True(AppSettings.GetBoolSetting(AppSettings.APPSETTING_OPTIONSDIRTYFLAG));
	}

	[Fact]
	public void FormatPageSavesTheSchemeUnderANewNameAndAddsReplacementRules()
	{
		CommentFormatProperties page = Page(new CommentFormatProperties());
		// Save As opens twice. The empty first reply triggers a message box, and the second reply
		// supplies the name.
		Queue replies = new Queue(new string[] { "", "Pascal" });
		ArrayList messages = new ArrayList();
		answer = delegate(Form f)
		{
			if (f is AddReplacementSequenceDialog)
			{
				((AddReplacementSequenceDialog)f).txtReplace.Text = "}";
				((AddReplacementSequenceDialog)f).txtWith.Text = ")";
				f.DialogResult = DialogResult.OK;
			}
			else if (f is SaveCommentingSchemeDialog)
			{
				((SaveCommentingSchemeDialog)f).txtSchemeName.Text = (string)replies.Dequeue();
				// Setting DialogResult on a modal form closes it and returns that result to the
				// caller.
				f.DialogResult = DialogResult.OK;
			}
			else { messages.Add(f.Text); f.Close(); }
		};
		((CheckBox)ToolWindow.Find(page, "chkUseRegion")).Checked = true;
		((TabControl)ToolWindow.Find(page, "tabCommentingSchemeTabs")).SelectedIndex = 1;
		((Button)ToolWindow.Find(page, "cmdAddReplacementSequence")).PerformClick();
		((Button)ToolWindow.Find(page, "cmdSaveAs")).PerformClick();

		// Exactly one message box, the one for a missing name, appeared before the second reply
		// was used.
		Assert.Equal(new object[] { "Scheme Name Missing" }, messages.ToArray());
		Assert.Equal("Pascal", ToolWindow.Find(page, "cboCommentScheme").Text);
		// A scheme saved under its own name can be deleted, unlike a built-in one.
		Assert.True(ToolWindow.Find(page, "cmdDelete").Enabled);
		CommentingScheme saved = AppSettings.GetCommentingScheme("Pascal");
		Assert.True(saved.UseRegion);
		Assert.Equal(")", saved.RegionTitleEscapeSequences["}"]);
	}

	private static string Row(ListViewItem item)
	{
		return item.SubItems[0].Text + " | " + item.SubItems[1].Text;
	}
}
