/*
 * Class factories for EIdPOP3ReplyException and EIdReplyPOP3Error. The first derives from
 * EIdException and offers only the three standard exception constructors. The second derives from
 * EIdReplyError and adds CreateError, which builds the error from a reply code, the reply message,
 * an enhanced code and that code's type. As with the other factories, each static constructor
 * stores the shared factory in Instance before it runs the outer type's static constructor.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using IdException;
using IdReply;

namespace IdReplyPOP3
{
	public partial class EIdPOP3ReplyException : EIdException
	{
		[ComVisible(false), CLSCompliant(false)]
		public partial class EIdPOP3ReplyException_CFC : EIdException.EIdException_CFC
		{
			public EIdPOP3ReplyException_CFC() : base()
			{
				FInstanceTypeHandle = typeof(EIdPOP3ReplyException).TypeHandle;
				FClassParent = EIdException.EIdException_CFC.Instance;
			}
			
			static EIdPOP3ReplyException_CFC()
			{
				Instance = new EIdPOP3ReplyException_CFC();
				RuntimeHelpers.RunClassConstructor(typeof(EIdPOP3ReplyException).TypeHandle);
			}
			
			public override object Create(string AMsg)
			{
				return new IdReplyPOP3.EIdPOP3ReplyException(AMsg);
			}
			
			public override object Create()
			{
				return new IdReplyPOP3.EIdPOP3ReplyException();
			}
			
			public override object Create(string message, Exception innerException)
			{
				return new IdReplyPOP3.EIdPOP3ReplyException(message, innerException);
			}
		}
	}
	
	public partial class EIdReplyPOP3Error : EIdReplyError
	{
		[ComVisible(false), CLSCompliant(false)]
		public partial class EIdReplyPOP3Error_CFC : EIdReplyError.EIdReplyError_CFC
		{
			public EIdReplyPOP3Error_CFC() : base()
			{
				FInstanceTypeHandle = typeof(EIdReplyPOP3Error).TypeHandle;
				FClassParent = EIdReplyError.EIdReplyError_CFC.Instance;
			}
			
			static EIdReplyPOP3Error_CFC()
			{
				Instance = new EIdReplyPOP3Error_CFC();
				RuntimeHelpers.RunClassConstructor(typeof(EIdReplyPOP3Error).TypeHandle);
			}
			
			/// <summary>
			/// CreateError is a new virtual method, not an override, so callers reach it only
			/// through a reference typed as this factory or a subclass. An omitted AEnhancedType
			/// becomes ectOther.
			/// </summary>
			public virtual object CreateError([In] string AErrorCode, [In] string AReplyMessage, [DefaultParameterValue(""), In] string AEnhancedCode, [DefaultParameterValue(IdReplyPOP3.TIdPOP3EnhancedCodeType.ectOther), In] TIdPOP3EnhancedCodeType AEnhancedType)
			{
				return new IdReplyPOP3.EIdReplyPOP3Error(AErrorCode, AReplyMessage, AEnhancedCode, AEnhancedType);
			}
			
			public override object Create(string AMsg)
			{
				return new IdReplyPOP3.EIdReplyPOP3Error(AMsg);
			}
			
			public override object Create()
			{
				return new IdReplyPOP3.EIdReplyPOP3Error();
			}
			
			public override object Create(string message, Exception innerException)
			{
				return new IdReplyPOP3.EIdReplyPOP3Error(message, innerException);
			}
		}
	}
}
