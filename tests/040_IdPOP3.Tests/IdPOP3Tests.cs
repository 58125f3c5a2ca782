/*
 * Checks the class-factory objects of the Id components, exceptions, hashes and replies, then
 * reply parsing and an example program. Each factory is a singleton Instance whose Create
 * overloads build its class. AssertFactoryOf ties a factory to its InstanceType, and the factory's
 * ClassParent to the base type, so the factory hierarchy mirrors the class hierarchy. ReplyTests
 * check POP3 end markers and run a temp file of SMTP exchanges through Program.Main with Console
 * output captured. They also throw exceptions built by CreateError.
 */
using System;
using System.ComponentModel;
using System.IO;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using IdBaseComponent;
using IdException;
using IdHash;
using IdHashMessageDigest;
using IdHashSHA1;
using IdPOP3;
using IdQotd;
using IdReply;
using IdReplyPOP3;
using IdReplyRFC;
using IdReplySMTP;
using IdSMTP;
using IdSMTPBase;
using IdTime;
using IdUserPassProvider;
using IdWhois;
using Xunit;

public class ClassFactoryTests
{
	// Each factory builds its own class, and its class parent is the factory of the class's base.
	static void AssertFactoryOf(ClassReference factory, object created)
	{
		// Example: the TIdSMTPBase factory's ClassParent is the TIdMessageClient factory, checked
		// further down. Assert.Same compares Type objects, so a factory that built a derived class
		// would fail here.
		Assert.Same(factory.InstanceType, created.GetType());
		Assert.Same(factory.InstanceType.BaseType, TObjectHelper.ClassParent(factory).InstanceType);
	}

	[Fact]
	public void ComponentsAreCreatedThroughTheirFactoriesOwnedByTheOwner()
	{
		// Each factory creates once with this owner and once without. Only the owned instances
		// join the owner's component list, so its count ends equal to the number of factories,
		// six.
		var owner = new Component();
		var factories = new TIdBaseComponent.TIdBaseComponent_CFC[] {
			TIdPOP3.TIdPOP3_CFC.Instance, TIdSMTP.TIdSMTP_CFC.Instance, TIdQOTD.TIdQOTD_CFC.Instance,
			TIdTime.TIdTime_CFC.Instance, TIdWhois.TIdWhois_CFC.Instance, TIdUserPassProvider.TIdUserPassProvider_CFC.Instance };
		foreach (var factory in factories) {
			var owned = (Component)factory.Create(owner);
			AssertFactoryOf(factory, owned);
			Assert.Same(owner, TComponentHelper.get_Owner(owned));
			var free = (Component)factory.Create();
			AssertFactoryOf(factory, free);
			Assert.Null(TComponentHelper.get_Owner(free));
		}
		Assert.Equal(factories.Length, TComponentHelper.GetSiteObject(owner).Components.Count);
	}

	[Fact]
	public void TheAbstractSMTPBaseIsNotCreated()
	{
		// The abstract SMTP base is not built through its factory: Create throws a
		// MemberAccessException or a subclass of it, yet the factory still reports its parent
		// class.
		Assert.ThrowsAny<MemberAccessException>(() => TIdSMTPBase.TIdSMTPBase_CFC.Instance.Create(new Component()));
		Assert.Same(typeof(IdMessageClient.TIdMessageClient), TObjectHelper.ClassParent(TIdSMTPBase.TIdSMTPBase_CFC.Instance).InstanceType);
	}

	[Fact]
	public void ExceptionsAreCreatedThroughTheirFactoriesWithMessageAndCause()
	{
		var cause = new InvalidOperationException();
		var factories = new EIdException.EIdException_CFC[] {
			EIdPOP3Exception.EIdPOP3Exception_CFC.Instance, EIdDoesNotSupportAPOP.EIdDoesNotSupportAPOP_CFC.Instance,
			EIdUnrecognizedReply.EIdUnrecognizedReply_CFC.Instance, EIdPOP3ReplyException.EIdPOP3ReplyException_CFC.Instance,
			EIdPOP3ReplyInvalidEnhancedCode.EIdPOP3ReplyInvalidEnhancedCode_CFC.Instance, EIdReplyPOP3Error.EIdReplyPOP3Error_CFC.Instance,
			EIdSMTPReply.EIdSMTPReply_CFC.Instance, EIdSMTPReplyInvalidClass.EIdSMTPReplyInvalidClass_CFC.Instance,
			EIdSMTPReplyInvalidReplyString.EIdSMTPReplyInvalidReplyString_CFC.Instance, EIdSMTPReplyError.EIdSMTPReplyError_CFC.Instance };
		// Each exception factory is tried three ways: message only, message with an inner
		// exception, and no arguments.
		foreach (var factory in factories) {
			var e = (Exception)factory.Create("failed");
			AssertFactoryOf(factory, e);
			Assert.Equal("failed", e.Message);
			e = (Exception)factory.Create("failed", cause);
			AssertFactoryOf(factory, e);
			Assert.Same(cause, e.InnerException);
			AssertFactoryOf(factory, factory.Create());
		}
	}

	[Fact]
	public void HashesAreCreatedThroughTheirFactories()
	{
		foreach (var factory in new TIdHash.TIdHash_CFC[] {
			TIdHashMessageDigest4.TIdHashMessageDigest4_CFC.Instance, TIdHashMessageDigest5.TIdHashMessageDigest5_CFC.Instance,
			TIdHashSHA1.TIdHashSHA1_CFC.Instance })
			AssertFactoryOf(factory, factory.Create());
	}

	[Fact]
	public void RepliesAreCreatedThroughTheirFactoriesIntoTheirCollection()
	{
		foreach (var factory in new TIdReply.TIdReply_CFC[] { TIdReplyPOP3.TIdReplyPOP3_CFC.Instance, TIdReplySMTP.TIdReplySMTP_CFC.Instance }) {
			var replies = new TIdReplies(factory);
			var texts = new TIdReplies(factory);
			// Both items are created into replies. The second overload's extra collection, texts,
			// stays empty, so the second item lands in replies at index 1 after the first at 0.
			var first = (TCollectionItem)factory.Create(replies);
			var second = (TCollectionItem)factory.Create(replies, texts);
			AssertFactoryOf(factory, first);
			AssertFactoryOf(factory, second);
			Assert.Same(replies, second.Collection);
			Assert.Equal(new[] { 0, 1 }, new[] { first.Index, second.Index });
			Assert.Equal(0, texts.Count);
		}
	}
}

public class ReplyTests
{
	/// <summary>
	/// A POP3 line ends a reply unless a hyphen follows its status code, as in +OK-capabilities. A
	/// bare +OK also ends one.
	/// </summary>
	[Theory]
	[InlineData("+OK-capabilities follow", false)]
	[InlineData("+OK 2 messages", true)]
	[InlineData("-ERR no such message", true)]
	[InlineData("+OK", true)]
	public void POP3ReplyEndsAtALineWhoseCodeIsNotFollowedByAHyphen(string line, bool ends)
	{
		Assert.Equal(ends, TIdReplyPOP3.TIdReplyPOP3_CFC.Instance.IsEndMarker(line));
	}

	[Fact]
	public void ExampleReadsAMultiLineSMTPReplyAsOneAndReportsACodeThatIsNoNumber()
	{
		string file = Path.GetTempFileName();
		File.WriteAllLines(file, new[] { "smtp", "250-mail.example.org greets you", "250-SIZE 10240000", "250 HELP",
			"smtp", "OK mailbox ready", "smtp", "550 mailbox unavailable" });
		var output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try {
			// Main returns 0 although one block raises. The output records each outcome: the
			// multi-line reply read as one reply with its last line's code, the non-numeric code,
			// and the 550 reported as a raised EIdSMTPReplyError.
			Assert.Equal(0, Program.Main(new[] { file }));
		}
		finally {
			Console.SetOut(console);
			File.Delete(file);
		}
		Assert.Contains("smtp reply of 3 line(s) ends with code 250: HELP", output.ToString());
		Assert.Contains("code OK is no number", output.ToString());
		Assert.Contains("raised EIdSMTPReplyError, code 550: mailbox unavailable", output.ToString());
	}

	[Fact]
	public void POP3ErrorReplyRaisesTheReplyErrorWithItsCode()
	{
		// CreateError only builds the exception, so the lambda throws it for ThrowsAny to catch as
		// EIdReplyError. IsType then narrows to the exact class, which holds the code string -ERR.
		EIdReplyError e = Assert.ThrowsAny<EIdReplyError>(new Action(() => throw (Exception)EIdReplyPOP3Error.EIdReplyPOP3Error_CFC.Instance
			.CreateError("-ERR", "no such message", "", TIdPOP3EnhancedCodeType.ectOther)));
		var error = Assert.IsType<EIdReplyPOP3Error>(e);
		Assert.Equal("-ERR", error.ErrorCode);
		Assert.Equal("no such message", error.Message);
	}

	[Fact]
	public void SMTPErrorReplyRaisesTheReplyErrorWithItsCode()
	{
		var enhanced = new TIdSMTPEnhancedCode();
		// Same pattern for SMTP, but the code is numeric, 550, and an empty enhanced-code object
		// is passed.
		EIdReplyRFCError e = Assert.ThrowsAny<EIdReplyRFCError>(new Action(() => throw (Exception)EIdSMTPReplyError.EIdSMTPReplyError_CFC.Instance
			.CreateError(550, enhanced, "mailbox unavailable", TIdSMTPEnhancedCodeType.ectOther)));
		var error = Assert.IsType<EIdSMTPReplyError>(e);
		Assert.Equal(550, error.ErrorCode);
		Assert.Equal("mailbox unavailable", error.Message);
	}
}
