/*
 * Class factories for the reply class TIdReplySMTP and four SMTP reply exceptions. EIdSMTPReply
 * derives from EIdException and is the base of EIdSMTPReplyInvalidClass and
 * EIdSMTPReplyInvalidReplyString, and the factories of those two classes derive from its factory.
 * EIdSMTPReplyError instead derives from EIdReplyRFCError and adds CreateError for errors that
 * carry an enhanced code. Every factory records its type handle and parent factory, keeps a shared
 * instance in Instance, and builds new objects through its Create overloads.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Classes;
using IdException;
using IdReply;
using IdReplyRFC;

namespace IdReplySMTP
{
	public partial class EIdSMTPReplyInvalidClass : EIdSMTPReply
	{
		[ComVisible(false), CLSCompliant(false)]
		public partial class EIdSMTPReplyInvalidClass_CFC : EIdSMTPReply.EIdSMTPReply_CFC
		{
			/// <summary>
			/// This class is declared before its parent EIdSMTPReply, which C# allows.
			/// EIdSMTPReply_CFC.Instance is read only when this constructor actually runs.
			/// </summary>
			public EIdSMTPReplyInvalidClass_CFC() : base()
			{
				FInstanceTypeHandle = typeof(EIdSMTPReplyInvalidClass).TypeHandle;
				FClassParent = EIdSMTPReply.EIdSMTPReply_CFC.Instance;
			}
			
			static EIdSMTPReplyInvalidClass_CFC()
			{
				Instance = new EIdSMTPReplyInvalidClass_CFC();
				RuntimeHelpers.RunClassConstructor(typeof(EIdSMTPReplyInvalidClass).TypeHandle);
			}
			
			public override object Create(string AMsg)
			{
				return new IdReplySMTP.EIdSMTPReplyInvalidClass(AMsg);
			}
			
			public override object Create()
			{
				return new IdReplySMTP.EIdSMTPReplyInvalidClass();
			}
			
			public override object Create(string message, Exception innerException)
			{
				return new IdReplySMTP.EIdSMTPReplyInvalidClass(message, innerException);
			}
		}
	}
	
	public partial class EIdSMTPReply : EIdException
	{
		[ComVisible(false), CLSCompliant(false)]
		public partial class EIdSMTPReply_CFC : EIdException.EIdException_CFC
		{
			public EIdSMTPReply_CFC() : base()
			{
				FInstanceTypeHandle = typeof(EIdSMTPReply).TypeHandle;
				FClassParent = EIdException.EIdException_CFC.Instance;
			}
			
			static EIdSMTPReply_CFC()
			{
				Instance = new EIdSMTPReply_CFC();
				// Both subclass factories copy this Instance into FClassParent, so whatever it
				// holds when their constructors run is the parent they record.
				RuntimeHelpers.RunClassConstructor(typeof(EIdSMTPReply).TypeHandle);
			}
			
			public override object Create(string AMsg)
			{
				return new IdReplySMTP.EIdSMTPReply(AMsg);
			}
			
			public override object Create()
			{
				return new IdReplySMTP.EIdSMTPReply();
			}
			
			public override object Create(string message, Exception innerException)
			{
				return new IdReplySMTP.EIdSMTPReply(message, innerException);
			}
		}
	}
	
	public partial class EIdSMTPReplyInvalidReplyString : EIdSMTPReply
	{
		[ComVisible(false), CLSCompliant(false)]
		public partial class EIdSMTPReplyInvalidReplyString_CFC : EIdSMTPReply.EIdSMTPReply_CFC
		{
			public EIdSMTPReplyInvalidReplyString_CFC() : base()
			{
				FInstanceTypeHandle = typeof(EIdSMTPReplyInvalidReplyString).TypeHandle;
				FClassParent = EIdSMTPReply.EIdSMTPReply_CFC.Instance;
			}
			
			static EIdSMTPReplyInvalidReplyString_CFC()
			{
				Instance = new EIdSMTPReplyInvalidReplyString_CFC();
				RuntimeHelpers.RunClassConstructor(typeof(EIdSMTPReplyInvalidReplyString).TypeHandle);
			}
			
			public override object Create(string AMsg)
			{
				return new IdReplySMTP.EIdSMTPReplyInvalidReplyString(AMsg);
			}
			
			public override object Create()
			{
				return new IdReplySMTP.EIdSMTPReplyInvalidReplyString();
			}
			
			public override object Create(string message, Exception innerException)
			{
				return new IdReplySMTP.EIdSMTPReplyInvalidReplyString(message, innerException);
			}
		}
	}
	
	public partial class TIdReplySMTP : TIdReplyRFC
	{
		[ComVisible(false), CLSCompliant(false)]
		public partial class TIdReplySMTP_CFC : TIdReplyRFC.TIdReplyRFC_CFC
		{
			public TIdReplySMTP_CFC() : base()
			{
				FInstanceTypeHandle = typeof(TIdReplySMTP).TypeHandle;
				// The parent is the TIdReplyRFC factory, following TIdReplySMTP's own base class
				// rather than the EIdSMTPReply chain used by the exceptions above.
				FClassParent = TIdReplyRFC.TIdReplyRFC_CFC.Instance;
			}
			
			static TIdReplySMTP_CFC()
			{
				Instance = new TIdReplySMTP_CFC();
				RuntimeHelpers.RunClassConstructor(typeof(TIdReplySMTP).TypeHandle);
			}
			
			/// <summary>
			/// Collection is passed straight to the TIdReplySMTP constructor; the overload below
			/// also passes a TIdReplies set of reply texts.
			/// </summary>
			public override object Create(TCollection Collection)
			{
				return new IdReplySMTP.TIdReplySMTP(Collection);
			}
			
			public override object Create(TCollection ACollection, IdReply.TIdReplies AReplyTexts)
			{
				return new IdReplySMTP.TIdReplySMTP(ACollection, AReplyTexts);
			}
		}
	}
	
	public partial class EIdSMTPReplyError : EIdReplyRFCError, IDisposable
	{
		[ComVisible(false), CLSCompliant(false)]
		public partial class EIdSMTPReplyError_CFC : EIdReplyRFCError.EIdReplyRFCError_CFC
		{
			public EIdSMTPReplyError_CFC() : base()
			{
				FInstanceTypeHandle = typeof(EIdSMTPReplyError).TypeHandle;
				// The parent is the EIdReplyRFCError factory, matching this exception's base class
				// rather than EIdSMTPReply.
				FClassParent = EIdReplyRFCError.EIdReplyRFCError_CFC.Instance;
			}
			
			static EIdSMTPReplyError_CFC()
			{
				Instance = new EIdSMTPReplyError_CFC();
				RuntimeHelpers.RunClassConstructor(typeof(EIdSMTPReplyError).TypeHandle);
			}
			
			/// <summary>
			/// Virtual, as in the POP3 reply error: no base error factory takes an SMTP enhanced
			/// code. AEnhancedType defaults to ectOther when omitted.
			/// </summary>
			public virtual object CreateError([In] int AErrCode, TIdSMTPEnhancedCode AEnhanced, [In] string AReplyMessage, [DefaultParameterValue(IdReplySMTP.TIdSMTPEnhancedCodeType.ectOther), In] TIdSMTPEnhancedCodeType AEnhancedType)
			{
				// Arguments arrive in the order numeric code, enhanced code, message, type. The
				// POP3 CreateError differs: it takes a string code and puts the message before the
				// enhanced code.
				return new IdReplySMTP.EIdSMTPReplyError(AErrCode, AEnhanced, AReplyMessage, AEnhancedType);
			}
			
			public override object Create(string AMsg)
			{
				return new IdReplySMTP.EIdSMTPReplyError(AMsg);
			}
			
			public override object Create()
			{
				return new IdReplySMTP.EIdSMTPReplyError();
			}
			
			public override object Create(string message, Exception innerException)
			{
				return new IdReplySMTP.EIdSMTPReplyError(message, innerException);
			}
		}
	}
}
