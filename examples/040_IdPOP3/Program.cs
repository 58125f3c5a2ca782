// Example of 040: plays the mail client that uses the Internet components. Creates each component (owned by one
// owner), hash and exception class through its class factory, then reads the server replies in the file given on
// the command line: a line "pop3" or "smtp" starts a reply of that protocol, created through its factory in a reply
// collection, which takes lines until its class says that one ends the reply. A reply whose code is an error (POP3
// "-ERR", SMTP 400 and up) is raised as the protocol's reply error, made by that error's factory; an SMTP code that is
// no number is reported.
using System;
using System.ComponentModel;
using System.IO;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using IdReply;
using IdReplyPOP3;
using IdReplySMTP;

public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length != 1) {
			Console.WriteLine("usage: IdPOP3.Example.exe <replies file>");
			return 1;
		}
		var owner = new Component();
		foreach (var factory in new IdBaseComponent.TIdBaseComponent.TIdBaseComponent_CFC[] {
			IdPOP3.TIdPOP3.TIdPOP3_CFC.Instance, IdSMTP.TIdSMTP.TIdSMTP_CFC.Instance, IdQotd.TIdQOTD.TIdQOTD_CFC.Instance,
			IdTime.TIdTime.TIdTime_CFC.Instance, IdWhois.TIdWhois.TIdWhois_CFC.Instance,
			IdUserPassProvider.TIdUserPassProvider.TIdUserPassProvider_CFC.Instance })
			Created(factory.Create(owner));
		Console.WriteLine("owner holds {0} components", TComponentHelper.GetSiteObject(owner).Components.Count);
		foreach (var factory in new IdHash.TIdHash.TIdHash_CFC[] {
			IdHashMessageDigest.TIdHashMessageDigest4.TIdHashMessageDigest4_CFC.Instance,
			IdHashMessageDigest.TIdHashMessageDigest5.TIdHashMessageDigest5_CFC.Instance, IdHashSHA1.TIdHashSHA1.TIdHashSHA1_CFC.Instance })
			Created(factory.Create());
		foreach (var factory in new IdException.EIdException.EIdException_CFC[] {
			IdPOP3.EIdPOP3Exception.EIdPOP3Exception_CFC.Instance, IdPOP3.EIdDoesNotSupportAPOP.EIdDoesNotSupportAPOP_CFC.Instance,
			IdPOP3.EIdUnrecognizedReply.EIdUnrecognizedReply_CFC.Instance, EIdPOP3ReplyException.EIdPOP3ReplyException_CFC.Instance,
			EIdPOP3ReplyInvalidEnhancedCode.EIdPOP3ReplyInvalidEnhancedCode_CFC.Instance, EIdSMTPReply.EIdSMTPReply_CFC.Instance,
			EIdSMTPReplyInvalidClass.EIdSMTPReplyInvalidClass_CFC.Instance,
			EIdSMTPReplyInvalidReplyString.EIdSMTPReplyInvalidReplyString_CFC.Instance })
			Created(factory.Create("example"));

		string[] lines = File.ReadAllLines(args[0]);
		for (int n = 0; n < lines.Length; ) {
			string protocol = lines[n++];
			TIdReply.TIdReply_CFC replyClass = protocol == "pop3" ? TIdReplyPOP3.TIdReplyPOP3_CFC.Instance
				: (TIdReply.TIdReply_CFC)TIdReplySMTP.TIdReplySMTP_CFC.Instance;
			var replies = new TIdReplies(replyClass);
			Created(replyClass.Create(replies));
			int count = 0;
			string line;
			do {
				line = lines[n++];
				count++;
			} while (!replyClass.IsEndMarker(line) && n < lines.Length);
			int delimiter = TIdReply.FindCodeTextDelin(replyClass, line);
			string code = delimiter == 0 ? line : line.Substring(0, delimiter - 1);
			string text = delimiter == 0 ? "" : line.Substring(delimiter);
			Console.WriteLine("{0} reply of {1} line(s) ends with code {2}: {3}", protocol, count, code, text);
			try {
				if (protocol == "pop3" && code == "-ERR")
					throw (Exception)EIdReplyPOP3Error.EIdReplyPOP3Error_CFC.Instance.CreateError(code, text, "", TIdPOP3EnhancedCodeType.ectOther);
				int number = 0;
				if (protocol == "smtp" && !int.TryParse(code, out number))
					Console.WriteLine("  code {0} is no number", code);
				else if (protocol == "smtp" && number >= 400)
					throw (Exception)EIdSMTPReplyError.EIdSMTPReplyError_CFC.Instance.CreateError(number, new TIdSMTPEnhancedCode(), text,
						TIdSMTPEnhancedCodeType.ectOther);
			}
			catch (IdReplyRFC.EIdReplyRFCError e) {
				Console.WriteLine("  raised {0}, code {1}: {2}", e.GetType().Name, e.ErrorCode, e.Message);
			}
			catch (EIdReplyPOP3Error e) {
				Console.WriteLine("  raised {0}, code {1}: {2}", e.GetType().Name, e.ErrorCode, e.Message);
			}
		}
		return 0;
	}

	static void Created(object instance)
	{
		Component owner = instance is Component c ? TComponentHelper.get_Owner(c) : null;
		TCollection collection = (instance as TCollectionItem)?.Collection;
		Console.WriteLine("created {0} (class parent {1}){2}", instance.GetType().Name,
			TObjectHelper.ClassName(TObjectHelper.ClassParent(TObjectHelper.ClassOf(instance.GetType()))),
			owner != null ? ", owned" : collection != null ? ", item " + ((TCollectionItem)instance).Index + " of its collection" : "");
	}
}
