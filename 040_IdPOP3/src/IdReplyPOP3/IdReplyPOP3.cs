/*
 * Class factories for the reply object TIdReplyPOP3 and for EIdPOP3ReplyInvalidEnhancedCode. The
 * reply factory creates replies from a collection, with or without reply texts. Through
 * IsEndMarker it also decides whether a received line closes a reply, using the position returned
 * by TIdReplyPOP3.FindCodeTextDelin.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Classes;
using IdReply;

namespace IdReplyPOP3
{
	public partial class TIdReplyPOP3 : TIdReply
	{
		[ComVisible(false), CLSCompliant(false)]
		public partial class TIdReplyPOP3_CFC : TIdReply.TIdReply_CFC
		{
			public TIdReplyPOP3_CFC() : base()
			{
				FInstanceTypeHandle = typeof(TIdReplyPOP3).TypeHandle;
				FClassParent = TIdReply.TIdReply_CFC.Instance;
			}
			
			static TIdReplyPOP3_CFC()
			{
				Instance = new TIdReplyPOP3_CFC();
				RuntimeHelpers.RunClassConstructor(typeof(TIdReplyPOP3).TypeHandle);
			}
			
			public override object Create(TCollection Collection)
			{
				return new IdReplyPOP3.TIdReplyPOP3(Collection);
			}
			
			/// <summary>
			/// Runs on the factory rather than on a reply, so a line can be classified before any
			/// reply object exists.
			/// </summary>
			public override bool IsEndMarker([In] string ALine)
			{
				int i;
				
				i = TIdReplyPOP3.FindCodeTextDelin(this, ALine);
				if (i == 0)
				{
					// With no delimiter the line holds only the code, so it ends the reply.
					return true;
				}
				else
				{
					// A nonzero i is used as a 1-based position, so the character tested is
					// ALine[i - 1]. For i = 4 the check reads ALine[3]: a '-' there returns false,
					// and the line does not end the reply, while any other character returns true.
					return !(ALine[i - 1] == '-');
				}
			}
			
			public override object Create(TCollection ACollection, IdReply.TIdReplies AReplyTexts)
			{
				return new IdReplyPOP3.TIdReplyPOP3(ACollection, AReplyTexts);
			}
		}
	}
	
	public partial class EIdPOP3ReplyInvalidEnhancedCode : EIdPOP3ReplyException
	{
		[ComVisible(false), CLSCompliant(false)]
		public partial class EIdPOP3ReplyInvalidEnhancedCode_CFC : EIdPOP3ReplyException.EIdPOP3ReplyException_CFC
		{
			/// <summary>
			/// The parent is the EIdPOP3ReplyException factory, matching this exception's base
			/// class.
			/// </summary>
			public EIdPOP3ReplyInvalidEnhancedCode_CFC() : base()
			{
				FInstanceTypeHandle = typeof(EIdPOP3ReplyInvalidEnhancedCode).TypeHandle;
				FClassParent = EIdPOP3ReplyException.EIdPOP3ReplyException_CFC.Instance;
			}
			
			static EIdPOP3ReplyInvalidEnhancedCode_CFC()
			{
				Instance = new EIdPOP3ReplyInvalidEnhancedCode_CFC();
				RuntimeHelpers.RunClassConstructor(typeof(EIdPOP3ReplyInvalidEnhancedCode).TypeHandle);
			}
			
			public override object Create(string AMsg)
			{
				return new IdReplyPOP3.EIdPOP3ReplyInvalidEnhancedCode(AMsg);
			}
			
			public override object Create()
			{
				return new IdReplyPOP3.EIdPOP3ReplyInvalidEnhancedCode();
			}
			
			public override object Create(string message, Exception innerException)
			{
				return new IdReplyPOP3.EIdPOP3ReplyInvalidEnhancedCode(message, innerException);
			}
		}
	}
}
