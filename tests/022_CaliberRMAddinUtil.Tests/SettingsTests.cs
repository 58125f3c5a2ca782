/*
 * Tests for the add-in's saved settings: commenting schemes written, read back and deleted, a
 * scheme built from unreadable data, and comment content options stored as a bitmask. Each test
 * reads `TestServer.LogDirectory` in its constructor, so `TestServer`'s static constructor has
 * already deleted the add-in's registry tree by then. Settings therefore start from the built-in
 * schemes only. Parallel runs are switched off, so the tests never change the shared registry at
 * the same time.
 */
using System;
using System.Collections;
using CaliberRMAddin.Util;
using Xunit;

public class SettingsTests
{
	/// <summary>
	/// xUnit builds a new instance for every test, so the logger is initialized before each one.
	/// </summary>
	public SettingsTests()
	{
		Logger.Initialize(TestServer.LogDirectory);
	}

	[Fact]
	public void SchemesAreSavedReadBackAndDeletedButBuiltInsStay()
	{
		// With the add-in's registry tree deleted, only the seven built-in schemes are listed.
		Assert.Equal(7, AppSettings.GetAllCommentingSchemes().Length);
		CommentingScheme mine = new CommentingScheme();
		mine.Name = "Mine";
		mine.CommentingStyle = CommentType.BlockCommenting;
		mine.BeginBlockText = "(*";
		mine.EndBlockText = "*)";
		mine.MaximumLineLength = 60;
		mine.UseRegion = true;
		mine.RegionTitleEscapeSequences["\""] = "''";
		AppSettings.SaveCommentingScheme(mine);

		CommentingScheme read = AppSettings.GetCommentingScheme("Mine");
		// Both sides are boxed and compared with Equals, so the literal must be 60u: an int 60
		// would not equal the unsigned MaximumLineLength.
		Assert.Equal(new object[] { CommentType.BlockCommenting, "(*", "*)", 60u, true, "''" },
			new object[] { read.CommentingStyle, read.BeginBlockText, read.EndBlockText, read.MaximumLineLength, read.UseRegion, read.RegionTitleEscapeSequences["\""] });
		Assert.Equal(8, AppSettings.GetAllCommentingSchemes().Length);

		AppSettings.DeleteCommentingScheme("Mine");
		// Deleting a built-in scheme's name, even in upper case, removes nothing, so the count
		// below goes back to exactly seven.
		AppSettings.DeleteCommentingScheme(AppSettings.APPSETTING_XMLSTYLESCHEMENAME.ToUpper());
		Assert.Null(AppSettings.GetCommentingScheme("Mine"));
		Assert.Equal(7, AppSettings.GetAllCommentingSchemes().Length);
	}

	[Fact]
	public void UnreadableSchemeIsRefusedWithTheCodesMessage()
	{
		string data = Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes("Name\n1\n//"));
		// Throws<Exception> matches the exact type, so a subclass thrown by the constructor would
		// fail this test.
		Exception e = Assert.Throws<Exception>(() => new CommentingScheme(data));
		Assert.Equal(string.Format(new IntegrationResources()["ERROR_LOADINGCOMMENTINGSCHEME"], data), e.Message);
	}

	[Fact]
	public void ContentOptionsFollowTheSavedBits()
	{
		// The bitmask is stored as its decimal string, the OR of the two option bits.
		AppSettings.SaveSetting(AppSettings.APPSETTING_COMMENTCONTENTOPTIONS, Convert.ToString(AppSettings.OPTION_OWNER | AppSettings.OPTION_CALIBERSERVER));
		ArrayList on = new ArrayList();
		foreach (CommentContentOption option in AppSettings.GetCommentContentOptions())
			if (option.Setting) on.Add(option.Name);
		Assert.Equal(new object[] { "Owner", "Server" }, on.ToArray());
		// A mask that shares any set bit reads as on: Owner is saved and Status is not, yet the
		// pair still gives true.
		Assert.True(AppSettings.GetOptionSetting(AppSettings.OPTION_OWNER | AppSettings.OPTION_STATUS));
		Assert.False(AppSettings.GetOptionSetting(AppSettings.OPTION_STATUS));
	}
}
