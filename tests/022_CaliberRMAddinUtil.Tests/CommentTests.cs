/*
 * Checks how comments are generated from requirements with the built-in schemes and how they are
 * found again in documents. It covers the generated text and its synch key, region and block
 * wrapping, escaping and line wrapping, the listed sections, finding keys with their line numbers,
 * and telling current, stale and missing requirements apart. Comment stores the options mask
 * before building, so the mask passed in decides which fields appear, and it sets "\n" line ends
 * so the assertions can split on "\n".
 */
using System;
using System.Collections;
using CaliberRMAddin.Util;
using Starbase.CaliberRM.Interop;
using Xunit;

public class CommentTests
{
	private readonly Session session;

	public CommentTests()
	{
		session = TestServer.Login();
		Logger.Initialize(TestServer.LogDirectory);
	}

	/// <summary>
	/// Returns the first scheme with the given name and throws when none matches, so a wrong name
	/// fails at once rather than giving null.
	/// </summary>
	private static CommentingScheme BuiltIn(string name)
	{
		foreach (CommentingScheme scheme in AppSettings.GetAllCommentingSchemes())
			if (scheme.Name == name) return scheme;
		throw new Exception("no scheme " + name);
	}

	private string Comment(CommentingScheme scheme, Requirement req, long options)
	{
		AppSettings.SaveSetting(AppSettings.APPSETTING_COMMENTCONTENTOPTIONS, options.ToString());
		// Separator lines end in "\n", the others in "\r\n"; an editor keeps one kind.
		return CaliberRMAddinUtil.BuildCommentTextFromRequirement(scheme, req, session, session.CaliberServer).Replace("\r\n", "\n");
	}

	private static string KeyOf(string comment)
	{
		// The key value starts one character past the end of the opening tag and runs up to the
		// next double quote.
		int start = comment.IndexOf(CaliberRMAddinUtil.COMMENTTAG_BEGINNING) + CaliberRMAddinUtil.COMMENTTAG_BEGINNING.Length + 1;
		return comment.Substring(start, comment.IndexOf('"', start) - start);
	}

	[Fact]
	public void LineSchemePrefixesEveryLineAndCarriesTheRequirementsKey()
	{
		Requirement login = TestServer.Get(session, 2, 1, 2);
		string comment = Comment(BuiltIn(AppSettings.APPSETTING_CSTYLESCHEMENAME), login, AppSettings.OPTION_SERIALNUMBER | AppSettings.OPTION_VERSION | AppSettings.OPTION_OWNER | AppSettings.OPTION_STATUS);

		Assert.StartsWith("\n//<CaliberRMComment key=\"", comment);
		Assert.EndsWith("//</CaliberRMComment>\n", comment);
		// The first and last characters are the wrapping newlines. Dropping them means every inner
		// line, tag lines included, must start with the prefix.
		foreach (string line in comment.Substring(1, comment.Length - 2).Split('\n'))
			Assert.StartsWith("//", line);
		Assert.Contains("//Requirement: Customer login - FR2\n", comment);
		// The labels are padded so the values line up in one column.
		Assert.Contains("//Version:  1.2\n//Owner:    alice\n//Status:   Approved\n", comment);
		Assert.DoesNotContain("Priority", comment);

		SynchKey key = new SynchKey(KeyOf(comment));
		// The key fields are checked in this order: id, major version, minor version, baseline id
		// and project id.
		Assert.Equal(new int[] { 2, 1, 2, 1, 1 }, new int[] { key.RequirementIDNumber, key.RequirementMajorVersion, key.RequirementMinorVersion, key.BaselineIDNumber, key.ProjectIDNumber });
		Assert.Equal(TestServer.Host, key.CaliberServerHost);
	}

	[Fact]
	public void BlockSchemeWithRegionWrapsTheCommentInARegionAndBlockMarkers()
	{
		string comment = Comment(BuiltIn(AppSettings.APPSETTING_CSSTYLE2SCHEMENAME), TestServer.Get(session, 4, 2, 0), AppSettings.OPTION_OWNER);

		string[] lines = comment.Split('\n');
		Assert.Equal("#region Web Shop Requirement: Shopping cart - FR4", lines[1]);
		Assert.StartsWith("/* <CaliberRMComment key=", lines[2]);
		// The separator under the opening tag is a line of 80 equals signs.
		Assert.Equal(new string('=', 80), lines[3]);
		Assert.Equal("Owner:    bob", lines[7]);
		// The comment ends in a newline, so the last split element is empty, and the closing tag
		// and #endregion are the two elements before it.
		Assert.Equal("</CaliberRMComment> */", lines[lines.Length - 3]);
		Assert.Equal("#endregion", lines[lines.Length - 2]);
	}

	[Fact]
	public void RegionTitleEscapesAndLongLinesFollowTheScheme()
	{
		CommentingScheme scheme = BuiltIn(AppSettings.APPSETTING_VBSTYLESCHEMENAME);
		// A space in the region title becomes an underscore, and lines are wrapped at 30
		// characters.
		scheme.RegionTitleEscapeSequences[" "] = "_";
		scheme.MaximumLineLength = 30;
		string comment = Comment(scheme, TestServer.Get(session, 2, 1, 2), AppSettings.OPTION_DESCRIPTION);

		Assert.Contains("#Region \"Web_Shop Requirement: Customer_login - FR2\"\n", comment);
		foreach (string line in comment.Split('\n'))
			if (!line.StartsWith("#") && !line.Contains("CaliberRMComment")) Assert.True(line.Length <= 30, line);
		Assert.Contains("'Customers log in with their\n'e-mail address and a\n'password.\n", comment);
	}

	[Fact]
	public void SectionsListAttributesTracesReferencesAndResponsibilities()
	{
		string comment = Comment(BuiltIn(AppSettings.APPSETTING_CSTYLE2SCHEMENAME), TestServer.Get(session, 2, 1, 2),
			AppSettings.OPTION_ATTRIBUTEVALUES | AppSettings.OPTION_TRACESFROM | AppSettings.OPTION_TRACESTO | AppSettings.OPTION_REFERENCES | AppSettings.OPTION_RESPONSIBILITIES | AppSettings.OPTION_VALIDATIONTEXT);

		Assert.Contains("Status: Approved\nPriority: High\nEffort: 3\nReviewed: True\n", comment);
		Assert.Contains("Traces from\n===========\nSell online\n", comment);
		// A trace marked suspect gets "(suspect)" after its name.
		Assert.Contains("Traces to\n=========\nShopping cart (suspect)\n", comment);
		Assert.Contains("References\n==========\ndocs/login.txt (key reference)\n", comment);
		Assert.Contains("Responsibilities\n================\nDevelopers: alice, bob\n", comment);
		Assert.Contains("Validation text: Log in as alice, then as a wrong user\n", comment);
	}

	[Fact]
	public void SynchKeysAreFoundWithTheirLinesAndStaleOnesToldFromCurrentOnes()
	{
		CommentingScheme scheme = BuiltIn(AppSettings.APPSETTING_CSSTYLESCHEMENAME);
		// The first comment follows the namespace brace directly. Next comes a tag whose key
		// cannot be parsed and must be skipped, then the second comment after the class.
		string text = ("namespace Shop {" + Comment(scheme, TestServer.Get(session, 2, 1, 0), AppSettings.OPTION_OWNER)
			+ "  // <CaliberRMComment key=\"not a key\"></CaliberRMComment>\n"
			+ "  class Login { }" + Comment(scheme, TestServer.Get(session, 4, 2, 0), AppSettings.OPTION_OWNER) + "}\n");
		GenericIDEDocument doc = new GenericIDEDocument(null, "Shop.cs", text, null, null, null);

		ArrayList keys = CaliberRMAddinUtil.GetSynchKeysFromDocument(doc);

		Assert.Equal(2, keys.Count);
		SynchKey stale = (SynchKey)keys[0], current = (SynchKey)keys[1];
		Assert.Equal(new long[] { 2, 14 }, new long[] { stale.LineNumber, current.LineNumber });
		// CommentText includes the region wrapper around the tags and matches the document text
		// exactly, so it can be found and replaced.
		Assert.StartsWith("#region Web Shop Requirement: Login - FR2\n//<CaliberRMComment", stale.CommentText);
		Assert.EndsWith("//</CaliberRMComment>\n#endregion\n", stale.CommentText);
		Assert.Contains(stale.CommentText, text);

		// For a stale key, IsOutOfDate fills NewRequirement with the server's newer version; a
		// current key leaves it null.
		Assert.True(stale.IsOutOfDate(session, new Hashtable()));
		Assert.Equal("Customer login", stale.NewRequirement.Name);
		Assert.Equal(2, stale.NewRequirement.RequirementID.MinorVersionNumber);
		Assert.False(current.IsOutOfDate(session, new Hashtable()));
		Assert.Null(current.NewRequirement);
	}

	[Fact]
	public void DeletedRequirementOrBaselineIsMissingAndAnotherServersKeyIsNeverStale()
	{
		Requirement dropped = TestServer.Get(session, 5, 1, 0);
		Requirement fresh = null;
		// Requirement 5 has been deleted, so its state is Missing and no fresh copy comes back.
		Assert.Equal(RequirementState.Missing, CaliberRMAddinUtil.GetRequirementStateFromServer(session, dropped, new Hashtable(), ref fresh));
		Assert.Null(fresh);

		Requirement old = TestServer.Get(session, 2, 1, 0);
		Assert.Equal(RequirementState.OutOfDate, CaliberRMAddinUtil.GetRequirementStateFromServer(session, old, new Hashtable(), ref fresh));
		// A key naming another server host is not reported stale by this session.
		SynchKey elsewhere = new SynchKey(old.RequirementID, old.Project, new CaliberServerFactory().Create("no-such-server.invalid"));
		Assert.False(elsewhere.IsOutOfDate(session, new Hashtable()));

		// This key points at a baseline id the server does not have. It is not reported stale and
		// gets no new requirement.
		SynchKey noSuchBaseline = new SynchKey(new RequirementIDFactoryClass().Create1(2, 1, 0, 99), old.Project, session.CaliberServer);
		Assert.False(noSuchBaseline.IsOutOfDate(session, new Hashtable()));
		Assert.Null(noSuchBaseline.NewRequirement);
	}

	[Fact]
	public void VersionsKeepTheirMinorDigits()
	{
		// The minor number is printed as an integer, so 2 and 10 give "2.10", not a decimal
		// fraction.
		Assert.Equal("2.10", CaliberRMAddinUtil.FormatRequirementVersion(2, 10));
		Assert.Equal("1.0", CaliberRMAddinUtil.FormatRequirementVersion(1, 0));
	}
}
